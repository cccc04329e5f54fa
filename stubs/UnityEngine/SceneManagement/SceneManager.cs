// Stand-in for UnityEngine.SceneManagement (Unity engine): scenes are built by the builders registered with EngineLoop.RegisterScene.
namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Scene holds only a name here, unlike Unity's Scene with build index and load state; loads
    /// are queued on EngineLoop.
    /// </summary>
    public struct Scene
    {
        readonly string sceneName;

        internal Scene(string name) { sceneName = name; }

        public string name { get { return sceneName; } }
    }

    public static class SceneManager
    {
        internal static Scene active;

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (sceneName == null || !EngineLoop.builders.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return null;
            }
            var op = new AsyncOperation { sceneName = sceneName };
            EngineLoop.sceneLoads.Add(op);
            return op;
        }
    }
}
