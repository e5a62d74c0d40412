// Stand-in for the Unity engine's player loop: the objects of the scene, the lifecycle messages
// (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy), coroutines, Invoke and Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        class InvokeEntry { public MonoBehaviour owner; public string method; public float due; public float rate; }

        internal static void Register(GameObject g) { objects.Add(g); }
        internal static IEnumerable<GameObject> AllObjects() { return objects.Where(g => !g.destroyed).ToArray(); }
        /// <summary>The objects at the top of the scene's hierarchy.</summary>
        public static GameObject[] Roots { get { return objects.Where(g => !g.destroyed && g.transform.parent == null).ToArray(); } }

        /// <summary>Runs one frame: the next tap, Start, Update, invokes, coroutines, LateUpdate, then the destroys that are due.</summary>
        public static void Frame(float deltaTime)
        {
            Time.Advance(deltaTime);
            Input.NextFrame();
            var live = ActiveBehaviours();
            foreach (var b in live)
            {
                if (!b.started && Alive(b)) { b.started = true; Call(b, "Start", null); }
            }
            foreach (var b in live) if (Alive(b)) Call(b, "Update", null);

            foreach (var inv in invokes.ToArray())
            {
                if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
                if (Time.time < inv.due) continue;
                if (inv.rate < 0) invokes.Remove(inv); else inv.due = Time.time + inv.rate;
                Call(inv.owner, inv.method, null);
            }

            foreach (var co in coroutines.ToArray())
            {
                if (co.done) { coroutines.Remove(co); continue; }
                if (co.Owner.destroyed || !co.Owner.gameObject.activeInHierarchy) { co.done = true; coroutines.Remove(co); continue; }
                if (!co.Ready()) continue;
                if (!Step(co)) coroutines.Remove(co);
            }

            foreach (var b in live) if (Alive(b)) Call(b, "LateUpdate", null);

            foreach (var d in pendingDestroy.ToArray())
            {
                if (Time.time < d.Value) continue;
                pendingDestroy.Remove(d);
                DestroyNow(d.Key);
            }
            Time.frameCount++;
        }

        static bool Alive(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        static List<Behaviour> ActiveBehaviours()
        {
            var res = new List<Behaviour>();
            foreach (var g in objects.ToArray())
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                foreach (var c in g.components.ToArray())
                    if (c is Behaviour b && b.enabled && b.awoken && !b.destroyed) res.Add(b);
            }
            return res;
        }

        internal static void Wake(Component c)
        {
            if (!(c is Behaviour b) || b.destroyed) return;
            if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
            if (b.enabled && !b.enabledCalled && !b.destroyed && b.gameObject.activeInHierarchy) { b.enabledCalled = true; Call(b, "OnEnable", null); }
        }
        internal static void WakeTree(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (var c in g.components.ToArray()) Wake(c);
            foreach (var t in g.transform.children.ToArray()) WakeTree(t.gameObject);
        }
        static void SleepTree(GameObject g)
        {
            foreach (var c in g.components.ToArray())
            {
                if (c is Behaviour b && b.enabledCalled)
                {
                    b.enabledCalled = false;
                    Call(b, "OnDisable", null);
                }
            }
            foreach (var t in g.transform.children.ToArray()) if (t.gameObject.activeSelf) SleepTree(t.gameObject);
        }
        internal static void ActiveChanged(GameObject g, bool was)
        {
            bool now = g.activeInHierarchy;
            if (was == now) return;
            if (now) WakeTree(g); else SleepTree(g);
        }
        internal static void EnableChanged(Behaviour b)
        {
            if (b.enabled) Wake(b);
            else if (b.enabledCalled) { b.enabledCalled = false; Call(b, "OnDisable", null); }
        }

        internal static void ScheduleDestroy(Object o, float delay) { pendingDestroy.Add(new KeyValuePair<Object, float>(o, Time.time + delay)); }
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                if (g.activeInHierarchy) SleepTree(g);
                DestroyTree(g);
                g.transform.parentRaw?.children.Remove(g.transform);
                g.transform.parentRaw = null;
            }
            else if (o is Component c)
            {
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                if (c is Behaviour b && b.enabledCalled) { b.enabledCalled = false; Call(b, "OnDisable", null); }
                if (c is Behaviour b2 && b2.awoken) Call(b2, "OnDestroy", null);
                c.destroyed = true;
                c.gameObject?.components.Remove(c);
            }
            else o.destroyed = true;
        }
        static void DestroyTree(GameObject g)
        {
            foreach (var t in g.transform.children.ToArray()) DestroyTree(t.gameObject);
            foreach (var c in g.components.ToArray())
            {
                if (c is Behaviour b && b.awoken) Call(b, "OnDestroy", null);
                c.destroyed = true;
            }
            g.destroyed = true;
            objects.Remove(g);
        }

        internal static MethodInfo FindMethod(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out var m)) return m;
            for (var x = t; x != null && m == null; x = x.BaseType)
                m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .Where(mi => mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethod)
                     .OrderBy(mi => mi.GetParameters().Length).FirstOrDefault();
            methods[(t, name)] = m;
            return m;
        }

        /// <summary>Calls a message method by name (private ones too), as Unity does; false when there is none.
        /// An exception is logged and does not stop the frame.</summary>
        public static bool Call(Behaviour target, string name, object value)
        {
            var m = FindMethod(target.GetType(), name);
            if (m == null) return false;
            var ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { value ?? (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) };
            try
            {
                var r = m.Invoke(target, args);
                if (r is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e, name);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
            return true;
        }

        internal static Type FindType(string name)
        {
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
                var t = types.FirstOrDefault(x => x.Name == name || x.FullName == name);
                if (t != null) return t;
            }
            return null;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var co = new Coroutine { Owner = owner, Root = routine, MethodName = methodName };
            if (routine == null) { co.done = true; return co; }
            co.stack.Push(routine);
            if (Step(co)) coroutines.Add(co);
            return co;
        }
        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var co in coroutines.ToArray())
                if (co.Owner == (object)owner && which(co)) { co.done = true; coroutines.Remove(co); }
        }
        /// <summary>Runs the coroutine to its next yield; false when it has finished.</summary>
        static bool Step(Coroutine co)
        {
            while (true)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); co.done = true; return false; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; return false; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.Wait(y);
                return true;
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.time + time, rate = rate });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Any(i => i.owner == (object)owner && (method == null || i.method == method));
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour Owner;
        internal IEnumerator Root;
        internal string MethodName;
        internal bool done;
        object waitingFor;
        float resumeAt;

        internal void Wait(object y)
        {
            waitingFor = y;
            resumeAt = y is WaitForSeconds w ? Time.time + w.seconds : Time.time;
        }
        internal bool Ready()
        {
            switch (waitingFor)
            {
                case WaitForSeconds _: return Time.time >= resumeAt;
                case WWW www: return www.isDone;
                case AsyncOperation op: return op.isDone;
                case Coroutine c: return c.done;
                // WaitForEndOfFrame and WaitForFixedUpdate fall to this case, so such a coroutine
                // resumes in the coroutine pass of the next Frame call; in Unity,
                // WaitForEndOfFrame resumes at the end of the same frame after rendering, and
                // WaitForFixedUpdate resumes after the next physics step.
                default: return true;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; } = true;
        /// <summary>
        /// Progress is only ever 0 or 1, and nothing reads allowSceneActivation; in Unity, progress
        /// rises in steps, and a load with allowSceneActivation false holds at 0.9 without
        /// finishing.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public bool allowSceneActivation = true;
        public int priority;
    }

    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale = 1f;
        public static int frameCount { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
        /// <summary>
        /// This always equals time and is never reset; Unity's timeSinceLevelLoad counts from the
        /// last scene load.
        /// </summary>
        public static float timeSinceLevelLoad { get { return time; } }
        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }
    }
}
