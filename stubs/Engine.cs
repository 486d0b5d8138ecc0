// A plain stand-in for the Unity engine: the frame loop, touches and physics, run by the host in example/.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Touch> touches = new List<Touch>();
        static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();

        // the player starts afresh with this scene: no objects, no touches
        public static void Start(string sceneName)
        {
            scene.Clear();
            touches.Clear();
            overlaps.Clear();
            Time.timeScale = 1;
            SceneManagement.SceneManager.active.name = sceneName;
        }

        // an object outside the scene, for Instantiate
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name);
            scene.Remove(prefab);
            return prefab;
        }

        // a touch that begins in the next frame
        public static void Tap(Vector2 position)
        {
            touches.Add(new Touch { phase = TouchPhase.Began, position = position });
        }

        public static void Frame()
        {
            foreach (MonoBehaviour item in Components<MonoBehaviour>().Where(b => !b.awoken))
            {
                item.awoken = true;
                item.Send("Awake");
            }
            foreach (MonoBehaviour item in Components<MonoBehaviour>().Where(b => !b.started))
            {
                item.started = true;
                item.Send("Start");
            }
            foreach (MonoBehaviour item in Components<MonoBehaviour>().Where(b => b.started))
                item.Send("Update");

            // colliders are 1 x 1 squares: a pair that begins to overlap gets OnTriggerEnter on both sides
            List<Collider> colliders = Components<Collider>();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (Mathf.Abs(colliders[i].transform.position.x - colliders[j].transform.position.x) < 1
                        && Mathf.Abs(colliders[i].transform.position.y - colliders[j].transform.position.y) < 1)
                        now.Add((colliders[i], colliders[j]));
            foreach ((Collider a, Collider b) in now.Except(overlaps).ToList())
            {
                foreach (MonoBehaviour item in a.gameObject.components.OfType<MonoBehaviour>().ToList())
                    item.Send("OnTriggerEnter", b);
                foreach (MonoBehaviour item in b.gameObject.components.OfType<MonoBehaviour>().ToList())
                    item.Send("OnTriggerEnter", a);
            }
            overlaps = now;
            touches.Clear();
        }

        internal static List<T> Components<T>()
        {
            return scene.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// In this stub each frame lasts a fixed one sixtieth of timeScale, unlike Unity, which
        /// measures the real length of the last frame.
        /// </summary>
        public static float deltaTime { get { return timeScale / 60f; } }
    }

    public static class Input
    {
        public static Touch[] touches { get { return Engine.touches.ToArray(); } }
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public enum TouchPhase { Began }

    // an orthographic camera of unit scale: screen x and y are world x and y
    public class Camera : Component
    {
        /// <summary>
        /// This stub takes the first active camera, unlike Unity, which looks for the camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main { get { return Engine.Components<Camera>().FirstOrDefault(); } }

        public Ray ScreenPointToRay(Vector2 position)
        {
            return new Ray { origin = position };
        }
    }

    public struct Ray
    {
        public Vector2 origin;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        // the collider under the point that is nearest the camera
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            // This stub matches only x and y within half a unit, unlike Unity, which casts a ray
            // through 3D colliders of any shape and size.
            hit = new RaycastHit { collider = Engine.Components<Collider>()
                .Where(c => Mathf.Abs(c.transform.position.x - ray.origin.x) <= 0.5f && Mathf.Abs(c.transform.position.y - ray.origin.y) <= 0.5f)
                .OrderBy(c => c.transform.position.z).FirstOrDefault() };
            return hit.collider != null;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }
}
