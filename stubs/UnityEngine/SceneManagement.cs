// A stand-in for the Unity engine: scene loading. Scenes are built in code by the host's builders.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        // A load takes effect at the end of the frame.
        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        public static void LoadScene(string sceneName, LoadSceneMode mode) { Host.pendingLoads.Add((sceneName, mode)); }

        public static void LoadSceneAsync(string sceneName) { LoadScene(sceneName); }

        public static Scene GetActiveScene() { return Host.activeScene; }
    }
}
