// Stand-in for Unity's SceneManager (UnityEngine.SceneManagement), not the real engine. Scenes are builders registered with EngineHost.RegisterScene.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public bool isLoaded => name != null;
        public string path => "Assets/Scenes/" + name + ".unity";
        public bool IsValid() => name != null;
        public int rootCount => GetRootGameObjects().Length;
        public GameObject[] GetRootGameObjects()
        {
            List<GameObject> r = new List<GameObject>();
            foreach (GameObject g in EngineHost.SceneObjects()) if (g.transform.parent == null) r.Add(g);
            return r.ToArray();
        }
        public static bool operator ==(Scene a, Scene b) => a.name == b.name;
        public static bool operator !=(Scene a, Scene b) => a.name != b.name;
        public override bool Equals(object o) => o is Scene s && s == this;
        public override int GetHashCode() => name?.GetHashCode() ?? 0;
    }

    public static class SceneManager
    {
        static Scene active;
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        internal static void ResetState() { active = default; }
        internal static void SetActive(string name, int index)
        {
            Scene old = active;
            if (old.name != null) sceneUnloaded?.Invoke(old);
            active = new Scene { name = name, buildIndex = index };
            activeSceneChanged?.Invoke(old, active);
        }
        internal static void RaiseLoaded() => sceneLoaded?.Invoke(active, LoadSceneMode.Single);

        public static int sceneCount => active.name == null ? 0 : 1;
        public static int sceneCountInBuildSettings => EngineHost.sceneOrder.Count;
        public static Scene GetActiveScene() => active;
        public static Scene GetSceneAt(int index) => active;
        public static void LoadScene(string sceneName) => EngineHost.RequestLoad(sceneName, false);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => EngineHost.RequestLoad(sceneName, false);
        public static void LoadScene(int sceneBuildIndex) => EngineHost.RequestLoad(NameOf(sceneBuildIndex), false);
        public static AsyncOperation LoadSceneAsync(string sceneName) => EngineHost.RequestLoad(sceneName, true);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => EngineHost.RequestLoad(sceneName, true);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => EngineHost.RequestLoad(NameOf(sceneBuildIndex), true);
        static string NameOf(int index) => index >= 0 && index < EngineHost.sceneOrder.Count ? EngineHost.sceneOrder[index] : "#" + index;
    }
}
