// Stand-in for the Unity player: the build list, scene loads, the frame loop and the message calls
// (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy, coroutines, Invoke).
// The host registers the scenes and drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Where everything the engine prints goes.
        /// </summary>
        public static Action<string> Output = Console.WriteLine;
        public static bool QuitRequested { get; internal set; }

        internal static readonly List<GameObject> AllObjects = new List<GameObject>();
        internal static readonly Scene DontDestroyScene = new Scene("DontDestroyOnLoad", -1);
        internal static Scene ActiveScene = new Scene("", -1);
        internal static Scene SceneForNewObjects => _loading ? _loadingScene : ActiveScene;
        internal static readonly List<(string name, Action build)> BuildList = new List<(string, Action)>();

        private static readonly List<Component> _components = new List<Component>();
        private static readonly List<MonoBehaviour> _pendingStart = new List<MonoBehaviour>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<(MonoBehaviour owner, string method, float time)> _invokes = new List<(MonoBehaviour, string, float)>();
        private static readonly List<Object> _destroyQueue = new List<Object>();
        private static bool _loading;
        private static Scene _loadingScene;
        private static int _pendingLoad = -1;
        private static AsyncOperation _asyncLoad;
        private static float _fixedTimeLeft;

        public static void AddScene(string name, Action build)
        {
            BuildList.Add((name, build));
        }

        public static IEnumerable<GameObject> Objects => AllObjects.ToArray();
        internal static IEnumerable<Component> Components => _components;

        internal static void Print(string line)
        {
            Output(line);
        }

        /// <summary>
        /// One frame of the player loop with dt seconds of real time.
        /// </summary>
        public static void Frame(float dt)
        {
            Time.unscaledTime += dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            RunStarts();
            _fixedTimeLeft += Time.deltaTime;
            float frameDelta = Time.deltaTime;
            // The fixed-step loop has no cap, so one long frame runs as many FixedUpdate steps as
            // fit, unlike Unity, which limits them with Time.maximumDeltaTime.
            while (_fixedTimeLeft >= Time.fixedDeltaTime - 1e-5f)
            {
                _fixedTimeLeft -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                CallAll("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
                RunStarts();
            }
            Time.deltaTime = frameDelta;
            CallAll("Update");
            RunInvokes();
            RunCoroutines();
            foreach (Component c in _components.ToArray())
            {
                if (c is IFrameTick tick && ((Behaviour)c).isActiveAndEnabled)
                {
                    tick.FrameTick(Time.deltaTime);
                }
            }
            CallAll("LateUpdate");
            foreach (Camera cam in _components.OfType<Camera>().Where(x => x.isActiveAndEnabled).ToArray())
            {
                foreach (MonoBehaviour mb in cam.GetComponents<MonoBehaviour>().Where(x => x.isActiveAndEnabled))
                {
                    // OnRenderImage gets two new empty RenderTextures and nothing is drawn, unlike
                    // Unity, which passes the camera's rendered image and the target to write to.
                    Messages.Call(mb, "OnRenderImage", new RenderTexture(), new RenderTexture());
                }
            }
            EndOfFrame();
            Time.frameCount++;
        }

        private static void EndOfFrame()
        {
            ProcessDestroyQueue();
            // An async load completes once AsyncOperation.LoadTime seconds of unscaled time have
            // passed, whatever the scene holds, unlike Unity, where the time depends on the actual
            // loading.
            if (_asyncLoad != null && Time.unscaledTime - _asyncLoad._startTime >= AsyncOperation.LoadTime)
            {
                _pendingLoad = _asyncLoad._sceneIndex;
            }
            if (_pendingLoad >= 0)
            {
                int index = _pendingLoad;
                _pendingLoad = -1;
                DoLoad(index);
                if (_asyncLoad != null)
                {
                    _asyncLoad.isDone = true;
                    _asyncLoad = null;
                }
                ProcessDestroyQueue();
            }
        }

        internal static void RequestLoad(int index)
        {
            if (index < 0 || index >= BuildList.Count)
            {
                throw new ArgumentException("Scene with build index " + index + " is not in the build list");
            }
            _pendingLoad = index;
        }

        internal static AsyncOperation RequestLoadAsync(int index)
        {
            RequestLoad(index);
            _pendingLoad = -1;
            return _asyncLoad = new AsyncOperation { _sceneIndex = index, _startTime = Time.unscaledTime };
        }

        private static void DoLoad(int index)
        {
            foreach (GameObject go in AllObjects.Where(o => o.transform.parent == null && o._scene != DontDestroyScene).ToArray())
            {
                DestroyNow(go);
            }
            _loadingScene = new Scene(BuildList[index].name, index);
            _loading = true;
            try
            {
                BuildList[index].build();
            }
            finally
            {
                _loading = false;
            }
            ActiveScene = _loadingScene;
            Print("[scene] " + ActiveScene.name + " loaded");
            var awake = AllObjects.Where(o => o.scene == ActiveScene && o.activeInHierarchy)
                .SelectMany(o => o._components)
                .OrderBy(c => c.GetType().GetCustomAttribute<DefaultExecutionOrder>(true)?.order ?? 0)
                .ToList();
            foreach (Component c in awake)
            {
                Activate(c);
            }
        }

        internal static void ComponentAdded(Component c)
        {
            _components.Add(c);
            if (!_loading && c.gameObject.activeInHierarchy)
            {
                Activate(c);
            }
        }

        internal static void HierarchyActiveChanged(GameObject go, bool nowActive)
        {
            if (_loading)
            {
                return;
            }
            var list = new List<Component>();
            Collect(go, list);
            foreach (Component c in list)
            {
                if (nowActive)
                {
                    Activate(c);
                }
                else
                {
                    Deactivate(c);
                }
            }
        }

        private static void Collect(GameObject go, List<Component> list)
        {
            list.AddRange(go._components);
            foreach (Transform child in go.transform._children)
            {
                if (child.gameObject.activeSelf)
                {
                    Collect(child.gameObject, list);
                }
            }
        }

        internal static void EnabledChanged(Behaviour b, bool value)
        {
            if (value)
            {
                Activate(b);
            }
            else
            {
                Deactivate(b);
            }
        }

        private static void Activate(Component c)
        {
            if (!c || !c.gameObject.activeInHierarchy)
            {
                return;
            }
            var mb = c as MonoBehaviour;
            if (mb != null && !mb._awoken)
            {
                mb._awoken = true;
                Messages.Call(mb, "Awake");
            }
            if (c is Behaviour b && b && b.enabled && !b._onEnabled && c.gameObject.activeInHierarchy)
            {
                b._onEnabled = true;
                if (mb == null)
                {
                    b.EngineEnabled();
                    return;
                }
                Messages.Call(mb, "OnEnable");
                if (!mb._started)
                {
                    _pendingStart.Add(mb);
                }
            }
        }

        private static void Deactivate(Component c)
        {
            if (c is Behaviour b && b._onEnabled)
            {
                b._onEnabled = false;
                if (b is MonoBehaviour mb)
                {
                    Messages.Call(mb, "OnDisable");
                }
            }
        }

        /// <summary>
        /// Start for the behaviours enabled since, as Unity runs it before a frame's input and updates.
        /// </summary>
        public static void RunStarts()
        {
            while (_pendingStart.Count > 0)
            {
                MonoBehaviour mb = _pendingStart[0];
                _pendingStart.RemoveAt(0);
                if (mb && !mb._started && mb.isActiveAndEnabled)
                {
                    mb._started = true;
                    Messages.Call(mb, "Start");
                }
            }
        }

        /// <summary>
        /// FixedUpdate, Update and LateUpdate run in the order components were added;
        /// DefaultExecutionOrder, which Unity also applies to these calls, is used here only when a
        /// scene load wakes its components.
        /// </summary>
        private static void CallAll(string message)
        {
            foreach (Component c in _components.ToArray())
            {
                if (c is MonoBehaviour mb && mb._started && mb.isActiveAndEnabled && Messages.Has(mb.GetType(), message))
                {
                    Messages.Call(mb, message);
                    RunStarts();
                }
            }
        }

        internal static void QueueDestroy(Object obj)
        {
            _destroyQueue.Add(obj);
        }

        private static void ProcessDestroyQueue()
        {
            while (_destroyQueue.Count > 0)
            {
                Object obj = _destroyQueue[0];
                _destroyQueue.RemoveAt(0);
                if (obj is GameObject go)
                {
                    DestroyNow(go);
                }
                else if (obj is Component c && c)
                {
                    Deactivate(c);
                    if (c is MonoBehaviour mb && mb._awoken)
                    {
                        Messages.Call(mb, "OnDestroy");
                    }
                    c._destroyed = true;
                    c.gameObject._components.Remove(c);
                    _components.Remove(c);
                }
            }
        }

        private static void DestroyNow(GameObject go)
        {
            if (!go)
            {
                return;
            }
            if (go.activeInHierarchy)
            {
                HierarchyActiveChanged(go, false);
            }
            foreach (Transform child in go.transform._children.ToArray())
            {
                DestroyNow(child.gameObject);
            }
            foreach (Component c in go._components)
            {
                if (c is MonoBehaviour mb && mb._awoken)
                {
                    Messages.Call(mb, "OnDestroy");
                }
                c._destroyed = true;
                _components.Remove(c);
            }
            go.transform.parent?._children.Remove(go.transform);
            go._destroyed = true;
            AllObjects.Remove(go);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { _owner = owner, _methodName = methodName };
            co._stack.Push(routine);
            _coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in _coroutines.Where(c => c._owner == owner && which(c)).ToArray())
            {
                co._done = true;
                _coroutines.Remove(co);
            }
        }

        private static void Step(Coroutine co)
        {
            co._lastFrame = Time.frameCount;
            co._resumeAt = -1f;
            co._waitFor = null;
            while (!co._done && co._stack.Count > 0)
            {
                IEnumerator top = co._stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Messages.LogException(e);
                    moved = false;
                    co._stack.Clear();
                }
                if (!moved)
                {
                    if (co._stack.Count > 0)
                    {
                        co._stack.Pop();
                    }
                    continue;
                }
                switch (top.Current)
                {
                    case WaitForSeconds w:
                        co._resumeAt = Time.time + w._seconds;
                        return;
                    case IEnumerator nested:
                        co._stack.Push(nested);
                        continue;
                    case Coroutine other:
                        co._waitFor = () => other._done;
                        return;
                    case AsyncOperation op:
                        co._waitFor = () => op.isDone;
                        return;
                    // Null or any other yielded value resumes on a later frame; Unity gives some
                    // yield instructions, such as waiting for the end of the frame or for a fixed
                    // step, timing of their own.
                    default:
                        return;
                }
            }
            co._done = true;
            _coroutines.Remove(co);
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine co in _coroutines.ToArray())
            {
                if (!co._owner || !co._owner.gameObject.activeInHierarchy)
                {
                    co._done = true;
                    _coroutines.Remove(co);
                }
                else if (!co._done && co._lastFrame < Time.frameCount && Time.time >= co._resumeAt && (co._waitFor == null || co._waitFor()))
                {
                    Step(co);
                }
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay)
        {
            _invokes.Add((owner, method, Time.time + delay));
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            _invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }

        private static void RunInvokes()
        {
            foreach (var inv in _invokes.ToArray())
            {
                if (!inv.owner)
                {
                    _invokes.Remove(inv);
                }
                else if (Time.time >= inv.time)
                {
                    _invokes.Remove(inv);
                    Messages.Call(inv.owner, inv.method);
                }
            }
        }
    }

    /// <summary>
    /// Something the loop advances once a frame with the scaled delta time.
    /// </summary>
    internal interface IFrameTick
    {
        void FrameTick(float dt);
    }

    /// <summary>
    /// Finds message methods by name, any access, the most derived one winning, and calls them.
    /// </summary>
    internal static class Messages
    {
        private static readonly Dictionary<(Type, string), MethodInfo> _cache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            if (_cache.TryGetValue((type, name), out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 2);
            }
            return _cache[(type, name)] = found;
        }

        internal static bool Has(Type type, string name)
        {
            return Find(type, name) != null;
        }

        internal static object Call(MonoBehaviour target, string name, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null)
            {
                return null;
            }
            try
            {
                var values = new object[m.GetParameters().Length];
                Array.Copy(args ?? values, values, Math.Min(values.Length, (args ?? values).Length));
                return m.Invoke(target, values);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
                return null;
            }
        }

        internal static void LogException(Exception e)
        {
            string at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            // The exception is printed on one line with only its first stack frame, unlike Unity's
            // console, which keeps the whole trace.
            Engine.Print("[exception] " + e.GetType().Name + ": " + e.Message + " " + at);
        }
    }
}
