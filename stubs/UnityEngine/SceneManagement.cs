// Stand-in for Unity's UnityEngine.SceneManagement: a load takes effect at the end of the frame; build indexes follow
// the order in which scene names are first seen.
using System;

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
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        internal static void ResetListeners() { sceneLoaded = null; }

        internal static void RaiseLoaded()
        {
            if (sceneLoaded != null) sceneLoaded(GetActiveScene(), LoadSceneMode.Single);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.activeScene, buildIndex = Engine.SceneIndex(Engine.activeScene) };
        }

        public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName); }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= Engine.sceneNames.Count)
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded.");
                return;
            }
            Engine.RequestLoad(Engine.sceneNames[sceneBuildIndex]);
        }
    }
}
