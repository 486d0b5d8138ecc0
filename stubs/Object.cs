// A plain stand-in for the Unity engine: objects, components and the scene, with only the members
// that the game's scripts call, and what the host in example/ needs to play the engine's part.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        // a copy of a prefab, put into the scene: its fields copied, named original.name + "(Clone)"
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.tag = original.tag;
            copy.transform.position = position;
            foreach (Component item in original.components.Where(c => !(c is Transform)))
                copy.Add((Component)item.MemberwiseClone());
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // The object leaves Engine.scene at once, while Unity waits until the end of the
            // frame. A component passed here is not removed, unlike Unity, which destroys the
            // component.
            Engine.scene.Remove(obj as GameObject);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public bool activeSelf = true;
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Add(new T());
        }

        internal Component Add(Component component)
        {
            component.gameObject = this;
            if (component is MonoBehaviour behaviour)
                behaviour.awoken = behaviour.started = false;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            // Only the flag is set. Unity would also call OnEnable or OnDisable on the object's
            // scripts.
            activeSelf = value;
        }

        public static GameObject Find(string name)
        {
            return Engine.scene.FirstOrDefault(o => o.activeSelf && o.name == name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;

        public void Translate(float x, float y, float z)
        {
            position = new Vector3(position.x + x, position.y + y, position.z + z);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        internal void Send(string message, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null || !gameObject.activeSelf || !Engine.scene.Contains(gameObject))
                return;
            // as in Unity: an exception in a script goes to the log, and the frame goes on
            try
            {
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (System.Exception e)
            {
                Debug.Log(e.GetType().Name + ": " + e.Message);
            }
        }
    }

    public class Collider : Component { }

    public class HideInInspector : System.Attribute { }
}
