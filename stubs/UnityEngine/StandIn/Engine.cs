// The stand-in engine's player loop: what Unity does around the game's scripts. It keeps the live objects,
// runs Awake/OnEnable/Start/Update/FixedUpdate/LateUpdate, coroutines, Invoke, Destroy at the end of the
// frame, scene loads through the host's scene builders, and prefabs through the host's prefab builders.
// A frame is 1/30 s; the host decides how many frames run.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine.StandIn
{
    public static class Engine
    {
        public const float FrameSeconds = 1f / 30f;

        private static readonly List<GameObject> liveObjects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly List<KeyValuePair<Object, float>> timedDestroys = new List<KeyValuePair<Object, float>>();
        private static readonly List<PendingLoad> pendingLoads = new List<PendingLoad>();
        private static readonly List<GameObject> deferred = new List<GameObject>();
        private static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        private static readonly Dictionary<string, Func<Object>> assetBuilders = new Dictionary<string, Func<Object>>();
        private static readonly Dictionary<string, Object> assetCache = new Dictionary<string, Object>();
        private static readonly List<Scene> loadedScenes = new List<Scene>();
        private static int deferDepth;
        private static int assetDepth;
        private static int nextSceneHandle = 1;
        private static Scene? buildingScene;
        private static float fixedAccumulator;

        /// <summary>Steps the stand-in systems (physics, animation) hook into.</summary>
        public static readonly List<Action> FixedStepHooks = new List<Action>();
        /// <summary>Run once a frame right after the scripts' Update (navigation agents).</summary>
        public static readonly List<Action> UpdateHooks = new List<Action>();
        public static readonly List<Action> AnimationHooks = new List<Action>();
        /// <summary>Called by Reset, so that the stand-ins clear their static state.</summary>
        public static readonly List<Action> ResetHooks = new List<Action>();

        /// <summary>Every line written through Debug, in order (the tests read it).</summary>
        public static readonly List<string> Log = new List<string>();
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static bool EchoLog = true;

        public static Scene ActiveScene { get; internal set; }
        internal static readonly Scene DontDestroyScene = new Scene(-1, "DontDestroyOnLoad");

        public static string DataPath { get; private set; }
        public static string ResourcesRoot { get; set; }
        public static SystemLanguage SystemLanguage = SystemLanguage.English;
        public static bool QuitRequested { get; private set; }
        public static readonly List<string> OpenedUrls = new List<string>();

        static Engine()
        {
            ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
            DataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".duum");
        }

        // ---------------------------------------------------------------- setup

        /// <summary>Starts the engine afresh: no objects, time at zero, the data folder given.</summary>
        public static void Reset(string dataPath)
        {
            foreach (GameObject go in liveObjects.ToArray()) MarkDestroyed(go);
            liveObjects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            timedDestroys.Clear();
            pendingLoads.Clear();
            deferred.Clear();
            sceneBuilders.Clear();
            assetBuilders.Clear();
            assetCache.Clear();
            loadedScenes.Clear();
            FixedStepHooks.Clear();
            UpdateHooks.Clear();
            AnimationHooks.Clear();
            Log.Clear();
            Exceptions.Clear();
            OpenedUrls.Clear();
            deferDepth = 0;
            assetDepth = 0;
            buildingScene = null;
            fixedAccumulator = 0f;
            QuitRequested = false;
            ActiveScene = default(Scene);
            DataPath = Path.GetFullPath(dataPath);
            Directory.CreateDirectory(DataPath);
            Time.ResetClock();
            // The generator gets the same fixed seed on every reset, so runs repeat one random
            // sequence, whereas Unity seeds it differently each time the game starts.
            Random.InitState(20171);
            PlayerPrefs.Reload();
            foreach (Action hook in ResetHooks.ToArray()) hook();
        }

        public static void RegisterScene(string name, Action builder) { sceneBuilders[name] = builder; }

        /// <summary>A prefab (or other asset) that Resources.Load returns for a path; built once, on first load.</summary>
        public static void RegisterAsset(string path, Func<Object> builder) { assetBuilders[path] = builder; }

        internal static Object LoadAsset(string path)
        {
            Object cached;
            if (assetCache.TryGetValue(path, out cached)) return cached;
            Func<Object> builder;
            if (!assetBuilders.TryGetValue(path, out builder)) return null;
            Object asset = BuildAsset(builder);
            assetCache[path] = asset;
            return asset;
        }

        /// <summary>Runs a builder whose GameObjects are assets (prefabs): not in a scene, no lifecycle.</summary>
        public static T BuildAsset<T>(Func<T> builder)
        {
            assetDepth++;
            try
            {
                return builder();
            }
            finally
            {
                assetDepth--;
            }
        }

        // ---------------------------------------------------------------- object registry

        internal static void RegisterGameObject(GameObject go)
        {
            if (assetDepth > 0)
            {
                go.isAsset = true;
                return;
            }
            liveObjects.Add(go);
            go.sceneOfRoot = buildingScene ?? ActiveScene;
            if (deferDepth > 0) deferred.Add(go);
        }

        internal static void ComponentAdded(Component c)
        {
            if (c.isAssetFlag) return;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null) behaviours.Add(mb);
            if (deferDepth > 0)
            {
                deferred.Add(c.gameObject);
                return;
            }
            if (c.gameObject.activeInHierarchy) ActivateComponent(c);
        }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            bool wantGameObject = type == typeof(GameObject);
            foreach (GameObject go in liveObjects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (wantGameObject)
                {
                    yield return go;
                    continue;
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
                }
            }
        }

        internal static GameObject FindGameObject(string path)
        {
            bool fromRoot = path.StartsWith("/");
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject go in liveObjects.ToArray())
            {
                if (go.destroyed || go.name != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
                Transform t = go.transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0; i--)
                {
                    t = t.parent;
                    if (t == null || t.name != parts[i])
                    {
                        match = false;
                        break;
                    }
                }
                if (match && (!fromRoot || t.parent == null)) return go;
            }
            return null;
        }

        /// <summary>The live root objects, scene by scene (the host's show command reads them).</summary>
        public static GameObject[] Roots()
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in liveObjects)
            {
                if (!go.destroyed && go.transform.parent == null) roots.Add(go);
            }
            return roots.ToArray();
        }

        // ---------------------------------------------------------------- activation

        internal static void BeginDefer() { deferDepth++; }

        internal static void EndDefer()
        {
            if (--deferDepth > 0) return;
            GameObject[] batch = deferred.ToArray();
            deferred.Clear();
            foreach (GameObject go in batch)
            {
                if (!go.destroyed && go.activeInHierarchy) ActivateTree(go);
            }
        }

        internal static void Activate(GameObject go)
        {
            if (go.isAsset) return;
            if (deferDepth > 0)
            {
                deferred.Add(go);
                return;
            }
            ActivateTree(go);
        }

        private static void ActivateTree(GameObject go)
        {
            if (go.destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                ActivateComponent(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                ActivateTree(child.gameObject);
            }
        }

        private static void ActivateComponent(Component c)
        {
            if (c.destroyed || c.isAssetFlag) return;
            if (!c.awoken)
            {
                c.awoken = true;
                c.EngineAwake();
            }
            Behaviour b = c as Behaviour;
            if (b != null && b.enabledFlag && !b.enableCalled && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.enableCalled = true;
                b.EngineEnable();
            }
        }

        internal static void Deactivate(GameObject go)
        {
            if (go.isAsset) return;
            foreach (Component c in go.components.ToArray())
            {
                DisableComponent(c);
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null) mb.StopAllCoroutines();
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Deactivate(child.gameObject);
            }
        }

        private static void DisableComponent(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b != null && b.enableCalled)
            {
                b.enableCalled = false;
                b.EngineDisable();
            }
        }

        internal static void BehaviourEnabledChanged(Behaviour b)
        {
            if (b.isAssetFlag || b.destroyed || b.gameObject == null) return;
            if (b.enabledFlag)
            {
                if (b.gameObject.activeInHierarchy) Activate(b.gameObject);
            }
            else
            {
                DisableComponent(b);
            }
        }

        // ---------------------------------------------------------------- destroy

        private static bool IsAsset(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null) return go.isAsset;
            Component c = obj as Component;
            return c != null && c.isAssetFlag;
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj == null) return;
            if (IsAsset(obj))
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss (" + obj.name + ")");
                return;
            }
            if (delay > 0f)
            {
                timedDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
                return;
            }
            if (obj.destroyPending) return;
            obj.destroyPending = true;
            destroyQueue.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                if (go.activeInHierarchy) Deactivate(go);
                DestroyTree(go);
                go.transform.DetachForDestroy();
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                if (c is Transform)
                {
                    Debug.LogError("Destroying the Transform component is not allowed.");
                    return;
                }
                DisableComponent(c);
                c.EngineDestroy();
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null) behaviours.Remove(mb);
                return;
            }
            obj.destroyed = true;
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                if (c.destroyed) continue;
                c.EngineDestroy();
                c.destroyed = true;
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null) behaviours.Remove(mb);
            }
            go.destroyed = true;
            liveObjects.Remove(go);
        }

        private static void MarkDestroyed(GameObject go)
        {
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component) go = ((Component)target).gameObject;
            if (go == null || go.isAsset) return;
            // The object's root is marked even when the object given is a child. In Unity,
            // DontDestroyOnLoad works only for root objects and logs a warning for children, and a
            // kept object is moved into a separate scene; here only the root's scene tag changes.
            go.transform.root.gameObject.sceneOfRoot = DontDestroyScene;
        }

        // ---------------------------------------------------------------- invoke

        private sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float repeat;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.time + delay, repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(e => e.owner == (object)owner && (method == null || e.method == method));
        }

        private static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (e.due > Time.time || !invokes.Contains(e)) continue;
                if (e.owner.destroyed)
                {
                    invokes.Remove(e);
                    continue;
                }
                if (e.repeat > 0f) e.due += e.repeat;
                else invokes.Remove(e);
                if (e.owner.gameObject.activeInHierarchy) e.owner.Messages.Call(e.method);
            }
        }

        // ---------------------------------------------------------------- scenes

        private sealed class PendingLoad
        {
            public string name;
            public LoadSceneMode mode;
            public AsyncOperation operation;
        }

        internal static AsyncOperation QueueSceneLoad(string name, LoadSceneMode mode, bool async)
        {
            PendingLoad load = new PendingLoad { name = name, mode = mode, operation = async ? new AsyncOperation() : null };
            pendingLoads.Add(load);
            return load.operation;
        }

        private static void RunSceneLoads()
        {
            while (pendingLoads.Count > 0)
            {
                PendingLoad load = pendingLoads[0];
                if (load.operation != null && !load.operation.allowSceneActivation) return;
                pendingLoads.RemoveAt(0);
                LoadSceneNow(load.name, load.mode);
                if (load.operation != null) load.operation.Finish();
            }
        }

        /// <summary>Loads a scene at once through its builder (the host's start uses it for the first scene).</summary>
        public static void LoadSceneNow(string name, LoadSceneMode mode)
        {
            Action builder;
            if (!sceneBuilders.TryGetValue(name, out builder))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: the host has no builder for it");
                return;
            }
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject root in Roots())
                {
                    if (root.sceneOfRoot.handle != DontDestroyScene.handle) DestroyNow(root);
                }
                loadedScenes.Clear();
            }
            Scene scene = new Scene(nextSceneHandle++, name);
            loadedScenes.Add(scene);
            if (mode == LoadSceneMode.Single || !ActiveScene.IsValid()) ActiveScene = scene;
            buildingScene = scene;
            BeginDefer();
            try
            {
                builder();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                buildingScene = null;
                EndDefer();
            }
            SceneManager.RaiseSceneLoaded(scene, mode);
        }

        internal static Scene[] LoadedScenes { get { return loadedScenes.ToArray(); } }

        // ---------------------------------------------------------------- the frame

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count && !QuitRequested; i++) Frame();
        }

        public static void RunSeconds(float seconds) { RunFrames(Mathf.CeilToInt(seconds / FrameSeconds)); }

        private static bool ShouldRun(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.awoken && mb.enabledFlag && mb.gameObject.activeInHierarchy;
        }

        private static void RunStarts()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started || !ShouldRun(mb)) continue;
                mb.started = true;
                mb.Messages.Call("Start");
            }
        }

        private static void RunCoroutines(Coroutine.Phase phase)
        {
            coroutines.RemoveAll(c => c.done);
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.Ready(phase)) c.Step();
            }
        }

        public static void Frame()
        {
            Time.BeginFrame(FrameSeconds);
            RunStarts();

            fixedAccumulator += Time.deltaTime;
            while (Time.fixedDeltaTime > 0f && fixedAccumulator >= Time.fixedDeltaTime - 1E-06f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (mb.started && ShouldRun(mb) && mb.Messages.FixedUpdate != null) mb.Messages.FixedUpdate();
                }
                foreach (Action hook in FixedStepHooks.ToArray()) hook();
                Time.inFixedStep = false;
                RunCoroutines(Coroutine.Phase.FixedUpdate);
            }

            RunStarts();
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started && ShouldRun(mb) && mb.Messages.Update != null) mb.Messages.Update();
            }
            foreach (Action hook in UpdateHooks.ToArray()) hook();
            RunCoroutines(Coroutine.Phase.Update);
            RunInvokes();
            foreach (Action hook in AnimationHooks.ToArray()) hook();
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started && ShouldRun(mb) && mb.Messages.LateUpdate != null) mb.Messages.LateUpdate();
            }
            RunCoroutines(Coroutine.Phase.EndOfFrame);

            foreach (KeyValuePair<Object, float> timed in timedDestroys.ToArray())
            {
                if (timed.Value <= Time.time)
                {
                    timedDestroys.Remove(timed);
                    Destroy(timed.Key, 0f);
                }
            }
            while (destroyQueue.Count > 0)
            {
                Object obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(obj);
            }
            RunSceneLoads();
        }

        // ---------------------------------------------------------------- application

        internal static void RequestQuit() { QuitRequested = true; }

        /// <summary>Quits as the OS would: OnApplicationQuit on every script, then every object is destroyed.</summary>
        public static void Quit()
        {
            QuitRequested = true;
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.destroyed && mb.awoken) mb.Messages.Call("OnApplicationQuit");
            }
            foreach (GameObject root in Roots()) DestroyNow(root);
            PlayerPrefs.Save();
        }

        internal static void OpenUrl(string url)
        {
            // Nothing is opened: the address is only recorded in OpenedUrls and logged, unlike
            // Unity, where OpenURL passes it to the system to open.
            OpenedUrls.Add(url);
            Debug.Log("Application.OpenURL: " + url);
        }

        internal static void WriteLog(string line)
        {
            Log.Add(line);
            if (Log.Count > 200000) Log.RemoveRange(0, 100000);
            if (EchoLog) Console.WriteLine(line);
        }
    }
}
