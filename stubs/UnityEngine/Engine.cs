// Stand-in for the Unity engine: the player loop. It holds the loaded scene's objects, sends the
// script messages (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate ...), runs coroutines
// and Invoke timers, copies objects for Instantiate, destroys at the end of the frame and loads
// scenes by the builders the host registers. Frames are simulated, 60 per second of real time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side of the stand-in: scene builders, prefabs and running frames.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        static readonly List<(string name, bool additive)> loads = new List<(string, bool)>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
        static List<GameObject> collecting;
        static double fixedAccum;
        static int frame, created;

        /// <summary>Set by Application.Quit; the host ends then.</summary>
        public static bool quit;
        /// <summary>Every line that Debug.Log and print wrote, in order.</summary>
        public static readonly List<string> log = new List<string>();
        /// <summary>Where the log lines go as they happen (the console by default).</summary>
        public static Action<string> output = Console.WriteLine;

        sealed class Timer { public MonoBehaviour owner; public string method; public double due; public float rate; }
        sealed class Routine { public MonoBehaviour owner; public IEnumerator it; public int kind; public double until; public int frame; }
        const int NextFrame = 0, Seconds = 1, Fixed = 2, EndOfFrame = 3;

        public static void RegisterScene(string name, Action builder) => builders[name] = builder;

        /// <summary>Clears the loaded scene, time and input: a fresh start of the program.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) Kill(go, false);
            objects.Clear(); behaviours.Clear(); timers.Clear(); routines.Clear(); destroys.Clear(); loads.Clear(); log.Clear();
            Physics.Reset();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.values.Clear();
            RenderSettings.skybox = null;
            QualitySettings.SetQualityLevel(2);
            Application.targetFrameRate = -1;
            Random.InitState(Environment.TickCount);
            fixedAccum = 0; frame = created = 0; quit = false;
        }

        /// <summary>Loads a scene at once, as the program's first scene.</summary>
        public static void Load(string name) { loads.Add((name, false)); ProcessLoads(); }

        /// <summary>Marks an object of the scene being built, with its children, as a prefab: it only serves Instantiate.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            return go;
        }

        /// <summary>The scene's object of that name, active or not.</summary>
        public static GameObject Named(string name) => objects.Find(g => g.name == name && !g.destroyed);

        /// <summary>Runs frames for that much real time.</summary>
        public static void Run(float seconds)
        {
            int n = (int)Math.Round(seconds * 60);
            for (int i = 0; i < n && !quit; i++) Frame();
        }

        public static void Frame()
        {
            frame++;
            Time.BeginFrame();
            StartPending();

            fixedAccum += Time.frameDelta;
            while (fixedAccum >= Time.fixedDeltaTime - 1e-7)
            {
                fixedAccum -= Time.fixedDeltaTime;
                Time.inFixed = true;
                CallAll("FixedUpdate");
                Physics.Step();
                Time.inFixed = false;
                Resume(Fixed);
            }

            CallAll("Update");
            Resume(NextFrame);
            Resume(Seconds);
            RunTimers();
            CallAll("LateUpdate");
            Resume(EndOfFrame);

            for (int i = 0; i < destroys.Count; i++)
            {
                if (destroys[i].due > Time.now + 1e-6) continue;
                Object o = destroys[i].obj;
                destroys.RemoveAt(i--);
                if (o is GameObject g) Kill(g, true);
                else if (o is Component c) KillComponent(c, true);
                else if (o != null) o.destroyed = true;
            }
            ProcessLoads();
            Input.EndFrame();
        }

        static void StartPending()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                List<MonoBehaviour> pending = behaviours.FindAll(b => !b.started && b.awoken && !b.destroyed && b.isActiveAndEnabled);
                if (pending.Count == 0) break;
                // Objects start in the order they were created (a stable sort keeps each object's components in order).
                pending = new List<MonoBehaviour>(System.Linq.Enumerable.OrderBy(pending, b => b.go.serial));
                foreach (MonoBehaviour b in pending)
                {
                    if (b.started || b.destroyed || !b.isActiveAndEnabled) continue;
                    b.started = true;
                    object r = Call(b, "Start");
                    if (r is IEnumerator e) StartCoroutine(b, e);
                }
            }
        }

        static void CallAll(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && !b.destroyed && b.isActiveAndEnabled) Call(b, message);
        }

        // ---- objects ----

        internal static void Register(GameObject go)
        {
            go.serial = created++;
            objects.Add(go);
            collecting?.Add(go);
        }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour b) behaviours.Add(b);
            Physics.Added(c);
            // Scene building and copying wake their objects once all fields are set.
            if (collecting == null && !c.go.isPrefab && c is Behaviour be && c.go.activeInHierarchy) Wake(be);
        }

        static void Wake(Behaviour b)
        {
            if (b.awoken || b.destroyed || b.go.isPrefab) return;
            b.awoken = true;
            Call(b, "Awake");
            if (b.m_Enabled && !b.destroyed && b.go.activeInHierarchy) Call(b, "OnEnable");
        }

        static void WakeAll(List<GameObject> list)
        {
            foreach (GameObject go in list)
                if (!go.destroyed && !go.isPrefab && go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray()) if (c is Behaviour b) Wake(b);
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (go.isPrefab || collecting != null && collecting.Contains(go)) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is Behaviour b) || b.destroyed) continue;
                if (nowActive) { if (!b.awoken) Wake(b); else if (b.m_Enabled) Call(b, "OnEnable"); }
                else
                {
                    if (b.awoken && b.m_Enabled) Call(b, "OnDisable");
                    routines.RemoveAll(r => r.owner == b);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.m_Active) ActivationChanged(child.gameObject, nowActive);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj is null) return;
            destroys.Add((obj, Time.now + t));
        }

        static void Kill(GameObject go, bool messages)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject, messages);
            foreach (Component c in go.components.ToArray()) KillComponent(c, messages);
            go.transform.m_Parent?.children.Remove(go.transform);
            go.destroyed = true;
            objects.Remove(go);
        }

        static void KillComponent(Component c, bool messages)
        {
            if (c.destroyed) return;
            if (messages && c is Behaviour b && b.awoken && b.isActiveAndEnabled) Call(b, "OnDisable");
            c.destroyed = true;
            if (!(c is Transform)) c.go.components.Remove(c);
            if (c is MonoBehaviour m)
            {
                behaviours.Remove(m);
                routines.RemoveAll(r => r.owner == m);
                timers.RemoveAll(r => r.owner == m);
            }
        }

        // ---- Instantiate ----

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original is null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source is null) { Object copy = original.Copy(); copy.name = original.name + "(Clone)"; return copy; }

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var outer = collecting;
            var created = new List<GameObject>();
            collecting = created;
            GameObject root;
            try
            {
                root = CopyObject(source, null, map);
                foreach (var pair in map)
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            }
            finally { collecting = outer; }

            root.name = source.name + "(Clone)";
            root.transform.localPosition = position ?? source.transform.position;
            root.transform.localRotation = rotation ?? source.transform.rotation;
            outer?.AddRange(created);
            if (outer == null) WakeAll(created);
            return original is GameObject ? root : map[original];
        }

        static GameObject CopyObject(GameObject s, Transform parent, Dictionary<Object, Object> map)
        {
            var c = new GameObject(s.name) { tag = s.tag, layer = s.layer };
            c.m_Active = s.m_Active;
            if (s.transform is RectTransform srt) c.AddComponent<RectTransform>().sizeDelta = srt.sizeDelta;
            s.transform.CopyTo(c.transform);
            c.transform.m_Parent = parent;
            parent?.children.Add(c.transform);
            map[s] = c;
            map[s.transform] = c.transform;
            foreach (Component comp in s.components)
                if (!(comp is Transform)) map[comp] = c.AddComponent(comp.GetType());
            foreach (Transform child in s.transform.children) CopyObject(child.gameObject, c.transform, map);
            return c;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(to, MapValue(f.GetValue(from), map));
                }
        }

        static object MapValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object r) ? r : o;
            if (v is Array a)
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(MapValue(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList l && v.GetType().IsGenericType)
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in l) n.Add(MapValue(e, map));
                return n;
            }
            return v;
        }

        // ---- messages ----

        static MethodInfo[] Methods(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out MethodInfo[] found)) return found;
            var list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition())) list.Add(m);
            return methodCache[(type, name)] = list.ToArray();
        }

        /// <summary>Calls a message with no parameter; returns what it returned.</summary>
        internal static object Call(Behaviour b, string name)
        {
            foreach (MethodInfo m in Methods(b.GetType(), name))
                if (m.GetParameters().Length == 0) return Invoke(b, m, null);
            return null;
        }

        static object Invoke(Behaviour b, MethodInfo m, object[] args)
        {
            try { return m.Invoke(b, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        /// <summary>SendMessage: every component of the object that has the method, public or not.</summary>
        internal static bool Send(GameObject go, string name, object value, bool hasValue, bool requireReceiver)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour b) || b.destroyed) continue;
                MethodInfo best = null;
                foreach (MethodInfo m in Methods(b.GetType(), name))
                {
                    ParameterInfo[] p = m.GetParameters();
                    if (p.Length == 1 && hasValue && (value == null || p[0].ParameterType.IsInstanceOfType(value))) { best = m; break; }
                    if (p.Length == 0 && best == null) best = m;
                }
                if (best == null) continue;
                received = true;
                Invoke(b, best, best.GetParameters().Length == 1 ? new[] { value } : null);
            }
            if (!received && requireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
            return received;
        }

        // ---- coroutines and timers ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator it)
        {
            var r = new Routine { owner = owner, it = it };
            Step(r);
            // The returned Coroutine holds no link to its routine, unlike Unity's handle, which
            // can be passed to StopCoroutine or yielded to wait for completion.
            return new Coroutine();
        }

        static void Step(Routine r)
        {
            bool more;
            try { more = r.it.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more || r.owner.destroyed) return;
            object y = r.it.Current;
            r.frame = frame;
            // Only WaitForSeconds, WaitForFixedUpdate and WaitForEndOfFrame are recognised here.
            // Any other yielded value resumes the routine on the next frame, including a nested
            // Coroutine or an AsyncOperation. In Unity, yielding a Coroutine waits until that
            // coroutine finishes.
            r.kind = y is WaitForSeconds ? Seconds : y is WaitForFixedUpdate ? Fixed : y is WaitForEndOfFrame ? EndOfFrame : NextFrame;
            if (y is WaitForSeconds w) r.until = Time.now + w.seconds;
            routines.Add(r);
        }

        static void Resume(int kind)
        {
            foreach (Routine r in routines.ToArray())
            {
                if (r.kind != kind || !routines.Contains(r)) continue;
                if (kind == NextFrame && r.frame == frame) continue;
                if (kind == Seconds && (r.until > Time.now + 1e-6 || r.frame == frame)) continue;
                routines.Remove(r);
                Step(r);
            }
        }

        internal static void AddTimer(MonoBehaviour owner, string method, float time, float rate)
            => timers.Add(new Timer { owner = owner, method = method, due = Time.now + time, rate = rate });

        internal static void CancelTimers(MonoBehaviour owner, string method)
            => timers.RemoveAll(t => t.owner == owner && (method == null || t.method == method));

        static void RunTimers()
        {
            while (true)
            {
                Timer next = null;
                foreach (Timer t in timers) if (t.due <= Time.now + 1e-6 && (next == null || t.due < next.due)) next = t;
                if (next == null) return;
                if (next.rate > 0) next.due += next.rate; else timers.Remove(next);
                if (!next.owner.destroyed) Call(next.owner, next.method);
            }
        }

        // ---- scenes ----

        internal static void LoadScene(string name, bool additive) => loads.Add((name, additive));

        static void ProcessLoads()
        {
            while (loads.Count > 0)
            {
                var (name, additive) = loads[0];
                loads.RemoveAt(0);
                if (!builders.TryGetValue(name, out Action build)) { Debug.LogError("Scene '" + name + "' couldn't be loaded."); continue; }
                if (!additive)
                {
                    foreach (GameObject go in objects.ToArray())
                        if (go.transform.parent is null && !go.dontDestroy) Kill(go, true);
                    Time.LevelLoaded();
                }
                var created = new List<GameObject>();
                collecting = created;
                try { build(); }
                finally { collecting = null; }
                objects.RemoveAll(g => g.isPrefab);
                WakeAll(created);
            }
        }
    }

    public static class Time
    {
        /// <summary>
        /// Unlike Unity, where Time.fixedDeltaTime is a settable property with 0.02 as its default,
        /// here it is a constant, so scripts cannot change the physics step.
        /// </summary>
        public const float fixedDeltaTime = 0.02f;
        internal static double now, levelStart;
        static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        internal static bool inFixed;

        public static float timeScale = 1;

        /// <summary>
        /// Every frame is simulated as exactly 1/60 second times timeScale, whatever the real time
        /// taken; Unity measures each frame's duration instead, so deltaTime varies there.
        /// </summary>
        internal static float frameDelta => timeScale / 60f;

        /// <summary>Inside FixedUpdate it is the fixed step, as in Unity.</summary>
        public static float deltaTime => inFixed ? fixedDeltaTime : frameDelta;
        /// <summary>
        /// Counts simulated seconds from the last non-additive load, since only ProcessLoads calls
        /// LevelLoaded; it does not count real time.
        /// </summary>
        public static float timeSinceLevelLoad => (float)(now - levelStart);
        /// <summary>The real clock since the start, unscaled and not simulated.</summary>
        public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;

        internal static void BeginFrame() { now += frameDelta; }
        internal static void LevelLoaded() => levelStart = now;
        internal static void Reset() { now = levelStart = 0; clock.Restart(); timeScale = 1; inFixed = false; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            string line = message?.ToString() ?? "Null";
            Engine.log.Add(line);
            Engine.output?.Invoke(line);
        }

        public static void LogError(object message) => Log("Error: " + message);
        /// <summary>
        /// Only the exception's type name and message are logged, with no stack trace, unlike
        /// Unity's console entry.
        /// </summary>
        public static void LogException(Exception e) => Log("Exception: " + e.GetType().Name + ": " + e.Message);
        /// <summary>
        /// Both draw calls do nothing in this stub, whereas Unity draws the ray or line in the
        /// Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0) { }
    }

    public static class Application
    {
        /// <summary>
        /// In this stub, setting targetFrameRate has no effect, because Run always advances 60
        /// simulated frames per second of requested time.
        /// </summary>
        public static int targetFrameRate = -1;

        /// <summary>
        /// Here Quit only sets a flag that stops Engine.Run after the current frame. Unity closes
        /// the player instead.
        /// </summary>
        public static void Quit() => Engine.quit = true;
        /// <summary>
        /// The URL is only written to the log, whereas Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
        public static void LoadLevel(string name) => Engine.LoadScene(name, false);
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    /// <summary>
    /// Unity's AsyncOperation lives in UnityEngine and reports isDone and progress. This empty
    /// class has no members, so nothing can poll it.
    /// </summary>
    public class AsyncOperation { }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Engine.LoadScene(sceneName, mode == LoadSceneMode.Additive);

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            // The load is queued exactly as LoadScene does it and runs at the end of the current
            // frame, all at once. Unlike Unity, no frames pass while it loads and no progress is
            // reported.
            Engine.LoadScene(sceneName, false);
            return new AsyncOperation();
        }
    }
}
