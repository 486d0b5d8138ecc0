// A plain stand-in for the Unity engine's scene loading: the next scene's own scripts are not in this code.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        internal static Scene active;

        public static Scene GetActiveScene()
        {
            return active;
        }

        // every object that DontDestroyOnLoad did not keep leaves the scene
        public static void LoadSceneAsync(string sceneName)
        {
            Engine.scene.RemoveAll(o => !o.kept);
            active.name = sceneName;
        }
    }
}
