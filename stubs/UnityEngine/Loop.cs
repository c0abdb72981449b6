// Stand-in for the Unity engine: the frame loop (Engine), Time, coroutines, yield instructions, AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner; internal IEnumerator root; internal string method;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait; internal float waitUntil; internal int yieldFrame; internal bool done;
    }

    // A load or other job that finishes across frames; the engine polls it once a frame.
    public class AsyncOperation : YieldInstruction
    {
        internal Func<bool> poll;
        bool _done;
        float _progress;
        public bool isDone => _done;
        public float progress { get => _done ? 1 : _progress; internal set => _progress = value; }
        /// <summary>
        /// The priority is stored but nothing in Engine reads it, unlike Unity, where it sets the
        /// order of pending asynchronous operations.
        /// </summary>
        public int priority { get; set; }
        public AsyncOperation() { }
        // Finishes on a later frame once poll answers true (no poll: on the next frame).
        internal AsyncOperation Begin(Func<bool> poll = null) { int f = Time.frameCount; this.poll = poll ?? (() => Time.frameCount > f); Engine.operations.Add(this); return this; }
        internal Action onFinish;
        internal void Finish() { if (_done) return; _done = true; onFinish?.Invoke(); }
    }

    // The host's frame loop: the start calls Engine.Run, tests call Engine.RunFrame and Engine.Reset.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        internal static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        internal sealed class Invocation { public MonoBehaviour owner; public string method; public float at; }
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static float fixedAccum;
        static readonly Stopwatch clock = new Stopwatch();

        /// <summary>Seconds of game time per frame (default 0.02, one FixedUpdate per frame).</summary>
        public static float FrameStep { get; set; } = 0.02f;
        /// <summary>True once Application.Quit was called; the loop stops after OnApplicationQuit.</summary>
        public static bool QuitRequested { get; internal set; }
        public static bool HasQuit { get; private set; }

        /// <summary>Runs frames until Application.Quit or until `frames` frames ran (0 or less: no limit).
        /// realTime paces each frame to FrameStep of wall-clock time. Returns the frames run.</summary>
        public static int Run(int frames = 0, bool realTime = false)
        {
            int n = 0; clock.Restart();
            while (!HasQuit && (frames <= 0 || n < frames))
            {
                RunFrame(); n++;
                if (realTime) { var wait = n * FrameStep * 1000 - clock.Elapsed.TotalMilliseconds; if (wait > 1) System.Threading.Thread.Sleep((int)wait); }
            }
            return n;
        }

        public static void RunFrame()
        {
            if (HasQuit) return;
            float step = FrameStep;
            Time.frameCount++;
            // Each frame advances time, deltaTime, unscaledDeltaTime and realtimeSinceStartup by
            // the same fixed FrameStep, with no time scale. This holds even when Run paces frames
            // to the wall clock. In Unity, deltaTime follows the measured frame time and
            // realtimeSinceStartup follows real elapsed time.
            Time.unscaledDeltaTime = Time.deltaTime = step; Time.realtimeSinceStartup += step; Time.time += step;
            foreach (var op in operations.ToArray()) { bool d; try { d = op.poll(); } catch (Exception e) { Debug.LogException(e); d = true; } if (d) { operations.Remove(op); op.Finish(); } }
            RunStarts();
            fixedAccum += Time.deltaTime;
            while (Time.fixedDeltaTime > 0 && fixedAccum >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccum -= Time.fixedDeltaTime;
                foreach (var b in behaviours.ToArray()) if (b.on && b.started) Send(b, "FixedUpdate");
                StepCoroutines(c => c.wait is WaitForFixedUpdate);
            }
            RunStarts();
            foreach (var b in behaviours.ToArray()) if (b.on && b.started) Send(b, "Update");
            foreach (var i in invokes.ToArray())
            {
                if (Object.IsNull(i.owner)) { invokes.Remove(i); continue; }
                if (Time.time < i.at || !invokes.Contains(i)) continue;
                invokes.Remove(i);
                Call(i.owner, i.method, null);
            }
            StepCoroutines(c => !(c.wait is WaitForEndOfFrame || c.wait is WaitForFixedUpdate) && c.yieldFrame < Time.frameCount && Ready(c));
            RunStarts();
            foreach (var b in behaviours.ToArray()) if (b.on && b.started) Send(b, "LateUpdate");
            StepCoroutines(c => c.wait is WaitForEndOfFrame);
            foreach (var d in destroyQueue.ToArray()) if (d.at <= Time.time) { destroyQueue.Remove(d); if (!Object.IsNull(d.obj)) DestroyNow(d.obj); }
            if (QuitRequested)
            {
                foreach (var b in behaviours.ToArray()) if (!b.destroyed) Send(b, "OnApplicationQuit");
                HasQuit = true;
            }
        }

        /// <summary>For tests sharing a process: destroys every object at once, drops coroutines, loads and timers, and resets Time and the quit flag.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray()) if (go.transform.parent == null && !go.destroyed) DestroyNow(go);
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); operations.Clear(); destroyQueue.Clear(); invokes.Clear();
            Time.time = Time.deltaTime = Time.unscaledDeltaTime = Time.realtimeSinceStartup = fixedAccum = 0;
            Time.frameCount = 0; Time.fixedDeltaTime = 0.02f;
            QuitRequested = HasQuit = false;
        }

        static void RunStarts()
        {
            foreach (var b in behaviours.ToArray())
            {
                if (!b.on || b.started || b.destroyed) continue;
                b.started = true;
                var m = Messages(b.GetType(), "Start");
                if (m == null) continue;
                var r = Invoke(b, m, null);
                if (r is IEnumerator e) StartCoroutine(b, e, "Start");
            }
        }

        internal static int hold; // > 0 while Instantiate builds a copy: its scripts wake once it is whole
        internal static void Refresh(MonoBehaviour b)
        {
            if (hold > 0 || b.destroyed || b.gameObject == null) return;
            bool act = b.gameObject.activeInHierarchy;
            if (act && !b.awoken) { b.awoken = true; Send(b, "Awake"); if (b.destroyed) return; }
            bool on = act && b.enabled && b.awoken;
            if (on && !b.on) { b.on = true; Send(b, "OnEnable"); }
            else if (!on && b.on) { b.on = false; Send(b, "OnDisable"); }
            if (!act) StopCoroutines(c => c.owner == b);
        }

        internal static void QueueDestroy(Object obj, float t) { if (!destroyQueue.Exists(d => ReferenceEquals(d.obj, obj))) destroyQueue.Add((obj, Time.time + t)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                var all = go.GetComponentsInChildren<Component>(true);
                foreach (var c in all) if (c is MonoBehaviour m && m.on) { m.on = false; Send(m, "OnDisable"); }
                foreach (var c in all) if (c is MonoBehaviour m && m.awoken) Send(m, "OnDestroy");
                go.transform.parent?.children.Remove(go.transform);
                MarkDestroyed(go);
            }
            else if (obj is Transform) Debug.LogError("Can't destroy Transform component. Destroy the GameObject instead.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour m) { if (m.on) { m.on = false; Send(m, "OnDisable"); } if (m.awoken) Send(m, "OnDestroy"); Forget(m); }
                c.gameObject?.comps.Remove(c); c.destroyed = true;
            }
            else obj.destroyed = true;
        }
        static void MarkDestroyed(GameObject go)
        {
            foreach (var ch in go.transform.children.ToArray()) MarkDestroyed(ch.gameObject);
            foreach (var c in go.comps) { c.destroyed = true; if (c is MonoBehaviour m) Forget(m); }
            go.destroyed = true; objects.Remove(go);
        }
        static void Forget(MonoBehaviour m) { behaviours.Remove(m); StopCoroutines(c => c.owner == m); invokes.RemoveAll(i => i.owner == m); }

        // Messages are found by name on the behaviour's class and its bases, private ones too, as the engine does.
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo FindMethod(Type t, string name)
        {
            if (cache.TryGetValue((t, name), out var m)) return m;
            for (var b = t; b != null && m == null && b != typeof(MonoBehaviour); b = b.BaseType)
                foreach (var mi in b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition) { m = mi; if (mi.GetParameters().Length == 0) break; }
            return cache[(t, name)] = m;
        }
        static MethodInfo Messages(Type t, string name) { var m = FindMethod(t, name); return m != null && m.GetParameters().Length == 0 ? m : null; }
        static void Send(MonoBehaviour b, string name) { var m = Messages(b.GetType(), name); if (m != null) Invoke(b, m, null); }
        internal static void Call(MonoBehaviour b, string name, object arg)
        {
            var m = FindMethod(b.GetType(), name);
            if (m != null) Invoke(b, m, m.GetParameters().Length == 1 ? new[] { arg } : null);
        }
        static object Invoke(MonoBehaviour b, MethodInfo m, object[] args)
        {
            try { return m.Invoke(b, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time) => invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + time });

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (owner.destroyed || owner.gameObject == null || !owner.gameObject.activeInHierarchy)
            { Debug.LogError($"Coroutine couldn't be started because the game object '{owner.name}' is inactive!"); return null; }
            var c = new Coroutine { owner = owner, root = routine, method = method };
            c.stack.Push(routine); coroutines.Add(c);
            Step(c);
            return c;
        }
        internal static void StopCoroutines(Predicate<Coroutine> which)
        {
            foreach (var c in coroutines.ToArray()) if (which(c)) { c.done = true; coroutines.Remove(c); }
        }
        static bool Ready(Coroutine c)
        {
            switch (c.wait)
            {
                case WaitForSeconds _: return Time.time >= c.waitUntil;
                case Coroutine o: return o.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }
        static void StepCoroutines(Func<Coroutine, bool> ready)
        {
            foreach (var c in coroutines.ToArray()) if (!c.done && ready(c)) Step(c);
        }
        static void Step(Coroutine c)
        {
            c.wait = null;
            while (c.stack.Count > 0 && !c.done)
            {
                var top = c.stack.Peek(); bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; c.stack.Clear(); break; }
                if (!more) { c.stack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator e2) { c.stack.Push(e2); continue; }
                c.wait = y; c.yieldFrame = Time.frameCount;
                if (y is WaitForSeconds w) c.waitUntil = Time.time + w.seconds;
                return;
            }
            c.done = true; coroutines.Remove(c);
        }
    }
}
