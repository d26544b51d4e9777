// Stand-in for the Unity engine's player loop (a host program, not rebuilt): the scenes in build
// order, frames of 0.02 s with the script messages, Invoke, coroutines, destroys and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 0.02f;
        const double epsilon = 1e-4;

        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();
        static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
        static KeyValuePair<string, Action>[] scenes;
        static int? pendingLevel;

        public static double time { get; private set; }
        public static int loadedLevel { get; private set; }
        internal static string loadedScene { get { return scenes[loadedLevel].Key; } }

        /// <summary>An Invoke, an InvokeRepeating (rate of 0 or more) or a coroutine.</summary>
        internal class Timer
        {
            internal readonly MonoBehaviour owner;
            internal readonly string method;
            internal readonly float rate;
            internal IEnumerator routine;
            internal double due;

            internal Timer(MonoBehaviour owner, string method, float delay, float rate)
            {
                this.owner = owner;
                this.method = method;
                this.rate = rate;
                due = time + delay;
            }
        }

        /// <summary>Takes the scenes in build order, each with the code that makes its objects, and
        /// loads the first one in place of whatever is there; its Awake and Start run in one frame.</summary>
        public static void Start(params KeyValuePair<string, Action>[] buildOrder)
        {
            scenes = buildOrder;
            pendingLevel = null;
            Load(0);
            Frame();
        }

        internal static void LoadLevel(int index) { pendingLevel = index; }

        internal static void LoadLevel(string name) { LoadLevel(Array.FindIndex(scenes, s => s.Key == name)); }

        static void Load(int index)
        {
            foreach (GameObject o in objects) o.destroyed = true;
            Sweep();
            timers.Clear();
            doomed.Clear();
            loadedLevel = index;
            scenes[index].Value();
        }

        public static void Wait(float seconds)
        {
            for (double end = time + seconds - epsilon; time < end;) Frame();
        }

        public static void Frame()
        {
            time += frameTime;
            Send("Awake", b => !b.awoken && (b.awoken = true));
            Send("Start", b => b.enabled && !b.started && (b.started = true));
            Send("FixedUpdate", b => b.enabled && b.started);
            Send("Update", b => b.enabled && b.started);
            foreach (Timer t in timers.ToList())
            {
                if (!timers.Contains(t) || t.due > time + epsilon) continue;
                if (!t.owner) timers.Remove(t);
                else if (t.routine != null) Step(t);
                else
                {
                    if (t.rate < 0) timers.Remove(t);
                    else t.due += t.rate;
                    Call(t.owner, t.method);
                }
            }
            foreach (KeyValuePair<Object, double> d in doomed.Where(d => d.Value <= time + epsilon).ToList())
            {
                doomed.Remove(d);
                d.Key.destroyed = true;
                Component component = d.Key as Component;
                if (component != null) component.gameObject.components.Remove(component);
            }
            Sweep();
            if (pendingLevel != null) Load(pendingLevel.Value);
            pendingLevel = null;
            Input.EndFrame();
        }

        static void Send(string message, Func<MonoBehaviour, bool> take)
        {
            foreach (MonoBehaviour b in objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
                if (b.gameObject.activeInHierarchy && take(b)) Call(b, message);
        }

        /// <summary>Removes the destroyed objects and their children, after their OnDestroy.</summary>
        static void Sweep()
        {
            foreach (GameObject o in objects.Where(o => !o.alive).ToList())
            {
                objects.Remove(o);
                foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().Where(b => b.awoken)) Call(b, "OnDestroy");
            }
        }

        internal static void Destroy(Object obj, float delay)
        {
            doomed.Add(new KeyValuePair<Object, double>(obj, time + delay));
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Timer t = new Timer(owner, null, 0f, -1f) { routine = routine };
            timers.Add(t);
            Step(t);
        }

        /// <summary>Runs a coroutine to its next yield: WaitForSeconds waits that long, anything else a frame.</summary>
        static void Step(Timer t)
        {
            bool more = false;
            Guard(t.owner, () => more = t.routine.MoveNext());
            if (!more) timers.Remove(t);
            else t.due = time + (t.routine.Current is WaitForSeconds ? ((WaitForSeconds)t.routine.Current).seconds : frameTime);
        }

        /// <summary>Calls a script message by name, private ones included; a missing one is skipped.</summary>
        internal static void Call(Component c, string name, params object[] args)
        {
            Tuple<Type, string> key = Tuple.Create(c.GetType(), name);
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
                methods[key] = m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) Guard(c, () => m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null));
        }

        /// <summary>As in Unity, an exception in a script is logged and the frame goes on.</summary>
        static void Guard(Component c, Action action)
        {
            try { action(); }
            catch (Exception e) { Console.WriteLine("exception in " + c.GetType().Name + ": " + e.Message); }
        }
    }
}
