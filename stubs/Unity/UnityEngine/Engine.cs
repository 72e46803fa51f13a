/*
 * Stand-in for the Unity player loop: the scene's objects, the behaviours' messages (Awake, OnEnable,
 * Start, FixedUpdate, Update, SendMessage), coroutines, Time and Input. The host (stubs/UnityPlayer)
 * runs the frames; a frame advances Time.time by a fixed step, runs pending Starts, then FixedUpdate
 * and Update of active behaviours, then the coroutines that are due.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
    public static class Engine
    {
        public const float FrameSeconds = 0.05f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> pendingStarts = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static int frame;

        /// <summary>Every exception a behaviour threw, as Unity logs them and goes on.</summary>
        public static readonly List<Exception> errors = new List<Exception>();

        public static IEnumerable<GameObject> Objects
        {
            get { return objects.ToArray(); }
        }

        /// <summary>Empties the scene, as a new start of the program does.</summary>
        public static void Reset()
        {
            objects.Clear();
            pendingStarts.Clear();
            coroutines.Clear();
            errors.Clear();
            Time.time = 0;
            Input.keys.Clear();
            PlayerPrefs.reload();
        }

        public static void RunFrame()
        {
            frame++;
            // Game time moves a fixed 0.05 s per frame, whatever the real time; Unity measures
            // each frame.
            Time.time += FrameSeconds;
            Input.nextFrame();
            foreach (MonoBehaviour mb in pendingStarts.ToArray())
            {
                if (mb.destroyed)
                {
                    pendingStarts.Remove(mb);
                }
                else if (mb.gameObject.activeInHierarchy)
                {
                    pendingStarts.Remove(mb);
                    mb.started = true;
                    call(mb, "Start");
                }
            }
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour && ((MonoBehaviour)c).started)
                    {
                        live.Add((MonoBehaviour)c);
                    }
                }
            }
            foreach (string message in new string[] { "FixedUpdate", "Update" })
            {
                foreach (MonoBehaviour mb in live)
                {
                    if (!mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy)
                    {
                        // FixedUpdate runs exactly once per frame here; Unity runs it on its own
                        // fixed step, zero or several times per frame.
                        call(mb, message);
                    }
                }
            }
            foreach (Coroutine co in coroutines.ToArray())
            {
                // Only destroying the owner drops a coroutine; in Unity, deactivating the owner's
                // GameObject stops its coroutines too.
                if (co.owner.destroyed)
                {
                    coroutines.Remove(co);
                }
                else if (co.frame < frame && co.isDue())
                {
                    step(co);
                }
            }
        }

        public static void RunSeconds(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameSeconds);
            for (int i = 0; i < frames; i++)
            {
                RunFrame();
            }
        }

        internal static void add(GameObject go)
        {
            go.inScene = true;
            objects.Add(go);
        }

        internal static void remove(GameObject go)
        {
            objects.Remove(go);
        }

        internal static void awake(MonoBehaviour mb)
        {
            mb.started = false;
            call(mb, "Awake");
            if (mb.gameObject.activeInHierarchy)
            {
                call(mb, "OnEnable");
            }
            pendingStarts.Add(mb);
        }

        internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine(owner, routine);
            step(co);
            if (!co.done)
            {
                coroutines.Add(co);
            }
            return co;
        }

        static void step(Coroutine co)
        {
            co.frame = frame;
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (more)
            {
                co.wait(co.routine.Current);
            }
            else
            {
                co.done = true;
                coroutines.Remove(co);
            }
        }

        // Calls a message on a behaviour, private or not, the most derived one first; an exception is
        // logged, as Unity does.
        internal static object call(Component target, string name, params object[] args)
        {
            if (args == null || args.Length == 1 && args[0] == null)
            {
                args = new object[0];
            }
            MethodInfo m = find(target.GetType(), name, args.Length);
            if (m == null && args.Length > 0)
            {
                m = find(target.GetType(), name, 0);
                args = new object[0];
            }
            if (m == null)
            {
                return null;
            }
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        static MethodInfo find(Type type, string name, int argc)
        {
            string key = type.FullName + ":" + name + ":" + argc;
            MethodInfo found;
            if (!methods.TryGetValue(key, out found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length == argc)
                        {
                            found = m;
                            break;
                        }
                    }
                }
                methods[key] = found;
            }
            return found;
        }
    }
}

namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        internal int frame;
        float resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        // null: the next frame; WaitForSeconds: when game time has passed; a WWW: when it is done,
        // which is at once.
        internal void wait(object current)
        {
            // A yielded Coroutine also resumes next frame here, where Unity waits for that
            // coroutine to finish.
            resumeAt = current is WaitForSeconds ? Time.time + ((WaitForSeconds)current).seconds : 0;
        }

        internal bool isDue()
        {
            return Time.time >= resumeAt;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        Escape,
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>The host presses a key; GetKeyDown is true for it in the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            keys.Add(key);
        }

        internal static void nextFrame()
        {
            down = new HashSet<KeyCode>(keys);
            keys.Clear();
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }
    }
}
