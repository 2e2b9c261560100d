// Stand-in for Unity's SceneManager (UnityEngine.SceneManagement), not the real engine. Scenes are builders registered with EngineHost.RegisterScene.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        public string name { get; internal set; }
        /// <summary>Order in which the scene's builder was registered.</summary>
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Forgets the active scene and every sceneLoaded handler (their objects are gone).</summary>
        internal static void ResetState() { active = default; sceneLoaded = null; }
        internal static void SetActive(string name, int index) => active = new Scene { name = name, buildIndex = index };
        internal static void RaiseLoaded()
        {
            if (sceneLoaded == null) return;
            foreach (UnityAction<Scene, LoadSceneMode> h in sceneLoaded.GetInvocationList())
            {
                try { h(active, LoadSceneMode.Single); }
                catch (System.Exception e) { Debug.LogException(e); }
            }
        }

        public static Scene GetActiveScene() => active;
        /// <summary>Destroys every object not kept by DontDestroyOnLoad, runs the scene's builder, then raises sceneLoaded.</summary>
        public static void LoadScene(string sceneName) => EngineHost.RequestLoad(sceneName);
    }
}
