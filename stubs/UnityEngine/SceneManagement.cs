// A plain stand-in for the Unity engine: scenes by name and build index, single and additive loads.
// A load takes effect at the end of the frame; the host's builder for the name makes the scene.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Host.Load(sceneName, mode == LoadSceneMode.Additive);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Host.Load(sceneBuildIndex);
        }

        public static void UnloadSceneAsync(string sceneName)
        {
            Host.Unload(sceneName);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Host.ActiveScene() };
        }

        internal static void Loaded(string sceneName, LoadSceneMode mode)
        {
            sceneLoaded?.Invoke(new Scene { name = sceneName }, mode);
        }
    }
}
