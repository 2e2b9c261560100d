// Host control surface of the Unity stand-in (not a Unity API): frame loop, lifecycle, scenes and simulated input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Drives the stand-in engine: frames with a fixed deltaTime, world reset, scene builders, taps and drags.</summary>
    public static partial class EngineHost
    {
        /// <summary>Fixed deltaTime per frame (scaled by Time.timeScale).</summary>
        public static float FrameDeltaTime = 1f / 60f;
        /// <summary>Frames run since Reset.</summary>
        public static int Frame { get; private set; }
        /// <summary>Every Debug.Log/LogWarning/LogError line (also printed to stdout).</summary>
        public static List<string> Log = new List<string>();

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
        static readonly List<Component> tickers = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<(Object obj, double due)> destroyQueue = new List<(Object, double)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<string> sceneOrder = new List<string>();
        static string pendingLoad;
        static bool inFrame, building;
        static (Vector2 p, Vector2 delta, TouchPhase phase)? pointerEvent;

        static partial void TickLibraries();
        static partial void ResetLibraries();
        static partial void UIPointerDown(Vector2 p);
        static partial void UIPointerUp(Vector2 p);
        static partial void UIPointerDrag(Vector2 p, Vector2 delta);

        class InvokeEntry { public MonoBehaviour owner; public string method; public double due; public bool cancelled; }

        // ================= host API =================

        /// <summary>Destroys every object, clears coroutines/invokes/log, resets Time, PlayerPrefs, Input and Random(0); scene builders stay.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
            objects.Clear(); behaviours.Clear(); tickers.Clear(); startQueue.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear();
            inFrame = building = false; pointerEvent = null; pendingLoad = null;
            Frame = 0;
            Time.ResetClock();
            PlayerPrefs.DeleteAll();
            // The random generator is reseeded with 0 on every reset, unlike Unity, which picks a
            // seed at startup, so random sequences repeat identically from run to run here.
            Random.InitState(0);
            Input.ResetState();
            Application.ResetState();
            SceneManagement.SceneManager.ResetState();
            Camera.ResetState();
            Log.Clear();
            ResetLibraries();
        }

        /// <summary>Runs N frames: UI pointer events, Start, Update, Invokes, coroutines, animators, libraries, LateUpdate,
        /// WaitForEndOfFrame coroutines, due Destroys, then a requested scene load.</summary>
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) RunFrame();
        }

        /// <summary>Step(ceil(seconds / FrameDeltaTime)) in game-time frames.</summary>
        public static void RunSeconds(float seconds) => Step((int)Math.Ceiling(seconds / FrameDeltaTime - 1e-4));

        /// <summary>Registers the builder SceneManager.LoadScene(name) runs (index = order of registration).</summary>
        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
            if (!sceneOrder.Contains(name)) sceneOrder.Add(name);
        }

        /// <summary>Press (one frame) and release (next frame) at a screen point, through Input and the UI event handlers.</summary>
        public static void Tap(Vector2 screenPoint)
        {
            PointerFrame(screenPoint, Vector2.zero, TouchPhase.Began);
            PointerFrame(screenPoint, Vector2.zero, TouchPhase.Ended);
        }

        /// <summary>Press at from, move to `to` over `frames` frames, release there.</summary>
        public static void Drag(Vector2 from, Vector2 to, int frames = 10)
        {
            PointerFrame(from, Vector2.zero, TouchPhase.Began);
            Vector2 last = from;
            for (int i = 1; i <= frames; i++)
            {
                Vector2 p = Vector2.LerpUnclamped(from, to, (float)i / frames);
                PointerFrame(p, p - last, TouchPhase.Moved);
                last = p;
            }
            PointerFrame(to, Vector2.zero, TouchPhase.Ended);
        }

        /// <summary>Holds a key down for one frame (Input.GetKeyDown/GetKey true during it).</summary>
        public static void PressKey(KeyCode key)
        {
            Input.keysDown.Add(key);
            Step(1);
        }

        /// <summary>A GameObject that is an asset, not a scene object: no lifecycle on it or under it, not found by Find.</summary>
        public static GameObject NewPrefab(string name)
        {
            GameObject go = new GameObject(name);
            go.isAsset = true;
            return go;
        }

        static void PointerFrame(Vector2 p, Vector2 delta, TouchPhase phase)
        {
            Input.SetPointer(p, delta, phase);
            pointerEvent = (p, delta, phase);
            Step(1);
        }

        // ================= frame loop =================

        static void RunFrame()
        {
            inFrame = true;
            Frame++;
            // The clock moves by the fixed FrameDeltaTime however long the frame really took,
            // unlike Unity, where deltaTime follows the measured duration of the previous frame.
            Time.Advance(FrameDeltaTime);
            if (pointerEvent.HasValue)
            {
                var e = pointerEvent.Value; pointerEvent = null;
                Guard(() =>
                {
                    if (e.phase == TouchPhase.Began) UIPointerDown(e.p);
                    else if (e.phase == TouchPhase.Moved) UIPointerDrag(e.p, e.delta);
                    else UIPointerUp(e.p);
                });
            }
            RunStarts();
            // No FixedUpdate pass runs anywhere in the frame, unlike Unity, which calls
            // FixedUpdate on its physics timestep, zero or more times per frame, before Update.
            RunMethod("Update");
            RunInvokes();
            RunCoroutines(false);
            foreach (Component c in tickers.ToArray()) if (!c.destroyed && !c.go.isAsset && c.go.activeInHierarchy) c.TickInternal();
            tickers.RemoveAll(c => c.destroyed);
            Guard(() => TickLibraries());
            RunMethod("LateUpdate");
            RunCoroutines(true);
            RunDestroys();
            inFrame = false;
            Input.EndFrame();
            if (pendingLoad != null) { string n = pendingLoad; pendingLoad = null; LoadSceneNow(n); }
        }

        static void RunStarts()
        {
            while (startQueue.Count > 0)
            {
                MonoBehaviour[] batch = startQueue.ToArray();
                startQueue.Clear();
                foreach (MonoBehaviour mb in batch)
                {
                    mb.startQueued = false;
                    if (mb.started || mb.destroyed || mb.go.isAsset || !mb.isActiveAndEnabled) continue;
                    mb.started = true;
                    if (Call(mb, "Start") is IEnumerator e) StartCoroutine(mb, e, "Start");
                }
            }
        }

        static void RunMethod(string method)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.started || mb.destroyed || mb.go.isAsset || !mb.isActiveAndEnabled) continue;
                MethodInfo m = FindMethod(mb.GetType(), method);
                if (m != null) Invoke(mb, m, null);
            }
        }

        /// <summary>A script's exception is logged (as Unity does) and the frame goes on.</summary>
        static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            if (coroutines.Count == 0) return;
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { c.Finish(); continue; }
                if (c.Ready(endOfFrame)) c.Advance();
            }
            coroutines.RemoveAll(c => c.done);
        }

        static void RunInvokes()
        {
            if (invokes.Count == 0) return;
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (e.cancelled || e.owner.destroyed) { e.cancelled = true; continue; }
                if (Time.timeD < e.due - 1e-6) continue;
                e.cancelled = true;
                MethodInfo m = FindMethod(e.owner.GetType(), e.method);
                if (m != null) Invoke(e.owner, m, null);
                else Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
            }
            invokes.RemoveAll(e => e.cancelled);
        }

        static void RunDestroys()
        {
            if (destroyQueue.Count == 0) return;
            foreach (var d in destroyQueue.ToArray())
                if (Time.timeD >= d.due - 1e-6) { destroyQueue.Remove(d); DestroyNow(d.obj); }
        }

        // ================= objects and lifecycle =================

        internal static void Register(GameObject go) => objects.Add(go);
        internal static void AddTicker(Component c) => tickers.Add(c);

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject go in objects.ToArray()) if (!go.destroyed && !go.isAsset) yield return go;
        }

        internal static IEnumerable<Object> FindAll(Type type, bool includeInactive)
        {
            foreach (GameObject go in SceneObjects())
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.components.ToArray()) if (type.IsInstanceOfType(c)) yield return c;
            }
        }

        internal static void AddBehaviour(MonoBehaviour mb)
        {
            if (mb.go.isAsset) return;
            behaviours.Add(mb);
            if (!building && mb.go.activeInHierarchy) AwakeAndEnable(mb);
        }

        internal static void ComponentAdded(Component c)
        {
            if (!building && !c.go.isAsset && c.go.activeInHierarchy) c.OnActivatedInternal();
        }

        /// <summary>Registers the behaviours of a freshly cloned hierarchy and runs Awake/OnEnable on it if active.</summary>
        internal static void Adopt(GameObject root)
        {
            if (root.isAsset) return;
            foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>(true)) behaviours.Add(mb);
            Activate(root);
        }

        internal static void Activate(GameObject go)
        {
            if (building || go.isAsset || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb)
                {
                    AwakeAndEnable(mb);
                    if (!go.activeInHierarchy) return;
                }
                else c.OnActivatedInternal();
            foreach (Transform ch in go.transform.children.ToArray())
                if (ch.gameObject.activeSelf) Activate(ch.gameObject);
        }

        static void AwakeAndEnable(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && !mb.onEnableCalled && !mb.destroyed && mb.go.activeInHierarchy)
            {
                mb.onEnableCalled = true;
                Call(mb, "OnEnable");
                QueueStart(mb);
            }
        }

        static void QueueStart(MonoBehaviour mb)
        {
            if (mb.started || mb.startQueued) return;
            mb.startQueued = true;
            startQueue.Add(mb);
        }

        internal static void Deactivate(GameObject go)
        {
            if (go.isAsset) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb)
                {
                    if (mb.onEnableCalled) { mb.onEnableCalled = false; Call(mb, "OnDisable"); }
                    StopCoroutines(mb, _ => true);
                }
                else c.OnDeactivatedInternal();
            foreach (Transform ch in go.transform.children.ToArray())
                if (ch.gameObject.activeSelf) Deactivate(ch.gameObject);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.go == null || mb.go.isAsset || building || mb.destroyed) return;
            if (mb.enabled)
            {
                if (mb.awoken && !mb.onEnableCalled && mb.go.activeInHierarchy)
                {
                    mb.onEnableCalled = true;
                    Call(mb, "OnEnable");
                    QueueStart(mb);
                }
            }
            else if (mb.onEnableCalled) { mb.onEnableCalled = false; Call(mb, "OnDisable"); }
        }

        internal static void QueueDestroy(Object obj, float t) => destroyQueue.Add((obj, Time.timeD + t));

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            switch (obj)
            {
                case GameObject go:
                    if (go.destroying) return;
                    go.destroying = true;
                    if (go.activeInHierarchy) Deactivate(go);
                    CallOnDestroy(go);
                    go.transform.parentField?.children.Remove(go.transform);
                    MarkDestroyed(go);
                    break;
                case Transform _:
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    break;
                case Component c:
                    if (c is MonoBehaviour mb)
                    {
                        if (mb.onEnableCalled) { mb.onEnableCalled = false; Call(mb, "OnDisable"); }
                        if (mb.awoken) Call(mb, "OnDestroy");
                        ForgetBehaviour(mb);
                    }
                    c.go.components.Remove(c);
                    c.destroyed = true;
                    c.OnDestroyedInternal();
                    break;
                default:
                    // Any other Object is only flagged destroyed here; no OnDisable or OnDestroy
                    // message is sent, unlike Unity, which sends both to a ScriptableObject when
                    // it is destroyed.
                    obj.destroyed = true;
                    break;
            }
        }

        static void CallOnDestroy(GameObject go)
        {
            if (go.isAsset) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
            foreach (Transform ch in go.transform.children.ToArray()) CallOnDestroy(ch.gameObject);
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (Transform ch in go.transform.children.ToArray()) MarkDestroyed(ch.gameObject);
            foreach (Component c in go.components)
            {
                if (c is MonoBehaviour mb) ForgetBehaviour(mb);
                c.destroyed = true;
                c.OnDestroyedInternal();
            }
            go.destroyed = true;
            objects.Remove(go);
        }

        static void ForgetBehaviour(MonoBehaviour mb)
        {
            behaviours.Remove(mb);
            StopCoroutines(mb, _ => true);
            CancelInvokes(mb, null);
        }

        // ================= reflection calls =================

        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>Finds a parameterless method by name on the type or its bases, private ones too (cached per type).</summary>
        static MethodInfo FindMethod(Type type, string name)
        {
            var key = (type, name);
            if (methodCache.TryGetValue(key, out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo c in t.GetMethods(AnyInstance))
                    if (c.Name == name && c.GetParameters().Length == 0 && !c.IsGenericMethodDefinition) { m = c; break; }
            methodCache[key] = m;
            return m;
        }

        static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
        }

        internal static object Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            return m == null ? null : Invoke(mb, m, null);
        }

        // ================= coroutines and invokes =================

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (mb.destroyed || mb.go == null || mb.go.isAsset || !mb.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = mb, root = routine, methodName = methodName };
            c.stack.Push(routine);
            coroutines.Add(c);
            c.Advance();
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in coroutines) if (c.owner == (object)mb && !c.done && match(c)) c.Finish();
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float time)
            => invokes.Add(new InvokeEntry { owner = mb, method = method, due = Time.timeD + time });

        internal static void CancelInvokes(MonoBehaviour mb, string method)
        {
            foreach (InvokeEntry e in invokes) if (e.owner == (object)mb && (method == null || e.method == method)) e.cancelled = true;
        }

        internal static bool IsInvoking(MonoBehaviour mb, string method)
        {
            foreach (InvokeEntry e in invokes) if (!e.cancelled && e.owner == (object)mb && (method == null || e.method == method)) return true;
            return false;
        }

        // ================= scenes =================

        /// <summary>Inside a frame the load happens at its end (Unity loads on the next frame); outside, at once.</summary>
        internal static void RequestLoad(string name)
        {
            if (inFrame) pendingLoad = name;
            else LoadSceneNow(name);
        }

        static void LoadSceneNow(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.dontDestroyOnLoad) DestroyNow(go);
            SceneManagement.SceneManager.SetActive(name, sceneOrder.IndexOf(name));
            building = true;
            try { build(); }
            catch (Exception e) { Debug.LogException(e); }
            finally { building = false; }
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null) Activate(go);
            SceneManagement.SceneManager.RaiseLoaded();
        }
    }
}
