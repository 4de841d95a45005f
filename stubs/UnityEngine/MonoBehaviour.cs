// Stand-in for Unity's MonoBehaviour and coroutines: messages (Awake, OnEnable, Start, Update, ...) found by name, public or private, and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!go.activeInHierarchy)
            {
                Debug.LogError("No coroutine on inactive " + name);
                return null;
            }
            var c = new Coroutine(this, routine);
            Player.routines.Add(c);
            c.Step();
            return c;
        }

        public void StopAllCoroutines() { StopRoutines(); }

        internal void StopRoutines()
        {
            foreach (Coroutine c in Player.routines) if (c.owner == this) c.done = true;
        }

        internal object Send(string message, object arg = null)
        {
            MethodInfo m = Messages.Find(GetType(), message, arg);
            return m == null ? null : Messages.Call(m, this, arg);
        }

        internal override void Awaken() { Send("Awake"); }

        internal override void OnLive(bool on, bool deactivating)
        {
            Send(on ? "OnEnable" : "OnDisable");
            if (deactivating) StopRoutines();
        }

        internal void RunStart()
        {
            started = true;
            if (Send("Start") is IEnumerator routine) StartCoroutine(routine);
        }
    }

    internal static class Messages
    {
        private static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

        // The most derived method of that name taking no argument or one the value fits; with a value, the one-argument form wins.
        internal static MethodInfo Find(Type type, string name, object arg)
        {
            if (!cache.TryGetValue((type, name), out MethodInfo[] found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod));
                cache[(type, name)] = found = list.ToArray();
            }
            Func<MethodInfo, bool> oneArg = m => m.GetParameters().Length == 1
                && (arg == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(arg));
            return (arg != null ? found.FirstOrDefault(oneArg) : null)
                ?? found.FirstOrDefault(m => m.GetParameters().Length == 0) ?? found.FirstOrDefault(oneArg);
        }

        internal static object Call(MethodInfo m, object target, object arg)
        {
            try
            {
                return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
                return null;
            }
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    // What a coroutine can wait on until it is done, such as WWW.
    internal interface IAsyncWait
    {
        bool isDone { get; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        internal object wait;
        internal double resumeAt;
        internal int steppedFrame;
        internal bool done;
        private bool running;
        private Coroutine waiter;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

        // Runs the routine to its next yield; nested routines run at once and the parent resumes when they finish.
        internal void Step()
        {
            running = true;
            steppedFrame = Player.frameCount;
            while (!done)
            {
                bool more;
                try { more = routine.MoveNext(); }
                catch (Exception e) { Debug.LogError(e.ToString()); more = false; }
                if (!more) { Finish(); break; }
                wait = routine.Current;
                if (wait is IEnumerator nested) wait = owner.StartCoroutine(nested);
                if (wait is Coroutine inner)
                {
                    if (inner.done) continue;
                    inner.waiter = this;
                    break;
                }
                if (wait is WaitForSeconds w) resumeAt = Player.time + w.seconds - 1e-6;
                break;
            }
            running = false;
        }

        private void Finish()
        {
            done = true;
            Coroutine w = waiter;
            waiter = null;
            if (w != null && !w.done && !w.running) w.Step();
        }

        internal bool Ready(bool endOfFrame)
        {
            if (wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || steppedFrame == Player.frameCount || wait is Coroutine) return false;
            if (wait is WaitForSeconds) return Player.time >= resumeAt;
            return !(wait is IAsyncWait a) || a.isDone;
        }
    }
}
