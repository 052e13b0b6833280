// Stand-in for UnityEngine.SceneManagement: a load happens at the end of the frame; single mode destroys what
// is not DontDestroyOnLoad and calls the host's builder for the scene; an async load is done one frame later.
using UnityEngine.Events;
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal readonly int handle;
        private readonly string sceneName;

        internal Scene(int handle, string name)
        {
            this.handle = handle;
            sceneName = name;
        }

        public string name { get { return sceneName; } }
        public bool IsValid() { return handle != 0; }

        public override bool Equals(object other) { return other is Scene && ((Scene)other).handle == handle; }
        public override int GetHashCode() { return handle; }
    }

    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Engine.QueueSceneLoad(sceneName, mode, false); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Engine.QueueSceneLoad(sceneName, mode, true); }

        /// <summary>
        /// Before the first load this gives the default Scene with handle 0, which IsValid reports
        /// as invalid; in Unity a valid active scene always exists while the game runs.
        /// </summary>
        public static Scene GetActiveScene() { return Engine.ActiveScene; }

        public static Scene GetSceneByName(string name)
        {
            foreach (Scene s in Engine.LoadedScenes)
            {
                if (s.name == name) return s;
            }
            return default(Scene);
        }

        internal static void RaiseSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            if (sceneLoaded != null) sceneLoaded(scene, mode);
        }
    }
}
