// Stand-in for the Unity engine (UnityEngine): the frame loop (Engine.RunFrame/Reset; physics after FixedUpdate), life-cycle calls by reflection, coroutines, Invoke, Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // Entry point for the host and the tests: one RunFrame call runs one frame.
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> tracked = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<(Object obj, float due)> destroyQueue = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static event Action BeforeFrame;

        class InvokeEntry { public MonoBehaviour mb; public string name; public float due, rate; }

        public static void RunFrame()
        {
            Application.isPlaying = true;
            BeforeFrame?.Invoke();
            SceneManager.Poll();
            // FixedUpdate runs exactly once each frame, whatever fixedDeltaTime is, where Unity
            // runs it zero or more times to keep pace with fixed steps; a script first started
            // later in this frame gets no FixedUpdate until the next frame, while Unity calls
            // Start before the first FixedUpdate.
            foreach (MonoBehaviour mb in Running()) Call(mb, "FixedUpdate");
            Physics.Step();
            ResumeCoroutines(c => c.waitOn is WaitForFixedUpdate);
            foreach (MonoBehaviour mb in tracked.ToArray())
                if (mb.running && !mb.started && !mb.destroyed) { mb.started = true; Call(mb, "Start"); }
            foreach (MonoBehaviour mb in Running()) Call(mb, "Update");
            RunInvokes();
            ResumeCoroutines(c => c.waitOn == null || c.waitOn is Coroutine || c.waitOn is AsyncOperation);
            foreach (MonoBehaviour mb in Running()) Call(mb, "LateUpdate");
            ResumeCoroutines(c => c.waitOn is WaitForEndOfFrame);
            foreach (var d in destroyQueue.ToArray())
                if (d.due <= Time.time) { destroyQueue.Remove(d); if (d.obj) d.obj.DestroyNow(); }
            Time.Advance();
        }

        // Destroys every object and clears scene, time, input and loaded assets, so that a test can start clean. Objects that
        // scripts make while they are torn down (OnDisable/OnDestroy asking for a singleton) go too, as with the process.
        public static void Reset()
        {
            for (int round = 0; objects.Count > 0 && round < 10; round++)
                foreach (GameObject go in objects.ToArray()) if (go.transform.parentT == null) go.DestroyNow();
            objects.Clear(); tracked.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear();
            Time.Reset(); Input.Reset(); Physics.Reset(); Random.Reset(); Resources.Reset(); SceneManager.Reset(); PlayerPrefs.Reset();
            Application.isPlaying = false;
        }

        // ---- objects ----
        internal static void Add(GameObject go) => objects.Add(go);
        internal static void Remove(GameObject go) => objects.Remove(go);
        internal static GameObject[] SceneObjects() => objects.ToArray();
        internal static void ScheduleDestroy(Object obj, float t) => destroyQueue.Add((obj, Time.time + t));
        internal static void Track(MonoBehaviour mb) => tracked.Add(mb);
        internal static void Untrack(MonoBehaviour mb) => tracked.Remove(mb);
        static IEnumerable<MonoBehaviour> Running() => tracked.ToArray().Where(mb => mb.running && mb.started && !mb.destroyed);

        // Runs the life cycle of the scripts on go and below it after its active state (or parent) changed.
        internal static void Refresh(GameObject go)
        {
            if (go == null) return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray()) mb.Sync();
            foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        // ---- calls by reflection (any visibility, cached per type) ----
        static MethodInfo Find(Type type, string name)
        {
            lock (methods)
            {
                if (methods.TryGetValue((type, name), out var m)) return m;
                for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.ContainsGenericParameters)
                        .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
                return methods[(type, name)] = m;
            }
        }
        // Life-cycle call: Start may be a coroutine.
        internal static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Find(mb.GetType(), name);
            if (m == null || m.GetParameters().Length != 0) return;
            if (Invoke(mb, m, null) is IEnumerator e && !mb.destroyed && mb.gameObject.activeInHierarchy) StartCoroutine(mb, e, null);
        }
        internal static object Invoke(MonoBehaviour mb, string name, object arg, bool withArg)
        {
            MethodInfo m = Find(mb.GetType(), name);
            if (m == null) { Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called."); return null; }
            return Invoke(mb, m, withArg ? arg : null);
        }
        internal static bool CallMessage(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = Find(mb.GetType(), name);
            if (m == null) return false;
            object result = Invoke(mb, m, arg);
            if (result is IEnumerator e && !mb.destroyed && mb.gameObject.activeInHierarchy) StartCoroutine(mb, e, null);
            return true;
        }
        static object Invoke(MonoBehaviour mb, MethodInfo m, object arg)
        {
            try { return m.Invoke(m.IsStatic ? null : mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return null;
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var co = new Coroutine { owner = owner, root = routine, methodName = methodName };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }
        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in coroutines)
                if (co.owner == (object)owner && (which == null || which(co))) co.done = true;
        }
        static void ResumeCoroutines(Func<Coroutine, bool> phase)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && Time.frameCount >= co.waitFrame && phase(co) && Ready(co)) Step(co);
            coroutines.RemoveAll(c => c.done);
        }
        static bool Ready(Coroutine co) => co.waitOn switch
        {
            Coroutine c => c.done,
            AsyncOperation op => op.isDone,
            null => Time.time >= co.waitTime,
            _ => true,
        };
        // Runs the coroutine up to its next yield and records what it waits for.
        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                if (co.stack.Count == 0)
                {
                    co.done = true;
                    foreach (Coroutine w in coroutines.ToArray()) if (!w.done && w.waitOn == co) Step(w); // a waiting parent goes on at once
                    return;
                }
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; return; }
                if (co.done) return;
                if (!moved) { co.stack.Pop(); continue; }
                object y = top.Current;
                co.waitOn = null; co.waitTime = 0; co.waitFrame = Time.frameCount + 1;
                switch (y)
                {
                    case IEnumerator nested: co.stack.Push(nested); continue;
                    case Coroutine c: if (c.done) continue; co.waitOn = c; co.waitFrame = 0; return;
                    case AsyncOperation op: if (op.isDone) continue; co.waitOn = op; return;
                    case WaitForSeconds w: co.waitTime = Time.time + w.seconds; return;
                    case WaitForEndOfFrame _: co.waitOn = y; co.waitFrame = Time.frameCount; return;
                    case WaitForFixedUpdate _: co.waitOn = y; return;
                    default: return;
                }
            }
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate) =>
            invokes.Add(new InvokeEntry { mb = mb, name = name, due = Time.time + Math.Max(0, time), rate = rate });
        internal static void CancelInvokes(MonoBehaviour mb, string name) => invokes.RemoveAll(i => i.mb == (object)mb && (name == null || i.name == name));
        internal static bool IsInvoking(MonoBehaviour mb, string name) => invokes.Any(i => i.mb == (object)mb && (name == null || i.name == name));
        static void RunInvokes()
        {
            foreach (InvokeEntry i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || Time.time < i.due) continue;
                if (i.mb.destroyed) { invokes.Remove(i); continue; }
                if (i.rate > 0) i.due += i.rate; else invokes.Remove(i);
                Invoke(i.mb, i.name, null, false);
            }
        }
    }

    public static class Time
    {
        const float step = 1f / 30f;
        static float scaled, unscaled;
        public static float timeScale { get; set; } = 1;
        /// <summary>
        /// Every frame lasts a fixed 1/30 s times timeScale, and Advance adds it once per RunFrame;
        /// in Unity, deltaTime is measured from the real frame.
        /// </summary>
        public static float deltaTime => step * timeScale;
        public static float unscaledDeltaTime => step;
        public static float fixedDeltaTime { get; set; } = step;
        public static float time => scaled;
        public static float unscaledTime => unscaled;
        /// <summary>
        /// Advances only with frames, by 1/30 s each and ignoring timeScale, not with the clock as
        /// Unity's realtimeSinceStartup does.
        /// </summary>
        public static float realtimeSinceStartup => unscaled;
        public static int frameCount { get; private set; }
        internal static void Advance() { scaled += deltaTime; unscaled += step; frameCount++; }
        internal static void Reset() { scaled = unscaled = 0; frameCount = 0; timeScale = 1; fixedDeltaTime = step; }
    }
}
