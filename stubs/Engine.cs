// Stand-in for the Unity engine's own side: scenes registered by name as code that builds their
// objects, and a clock that runs frames of 1/30 s (Start, coroutines, Invoke, Update, scene loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 1f / 30;

        // The objects of the scene that is loaded, and the sounds played since the list was cleared.
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly List<string> played = new List<string>();

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<(MonoBehaviour script, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        internal static readonly List<(MonoBehaviour script, string name, int frame)> invokes = new List<(MonoBehaviour, string, int)>();
        internal static AsyncOperation loading;
        internal static int frame;

        public static void AddScene(string name, Action build) => scenes[name] = build;

        public static void Start(string scene)
        {
            loading = null;
            played.Clear();
            Load(scene);
        }

        // Runs as many frames as fit in the time given.
        public static void Run(float seconds)
        {
            for (int n = Frames(seconds); n > 0; n--)
            {
                Frame();
            }
        }

        // Mouse events (OnMouseDown, OnMouseUp, OnMouseExit) need no receiver.
        public static void Mouse(GameObject target, string message) => Send(target, message);

        internal static int Frames(float seconds) => (int)Math.Round(seconds / frameTime);

        // Calls the method, whatever its access, on each script of an active object; false when none has it.
        internal static bool Send(GameObject target, string name, params object[] args)
        {
            bool found = false;
            foreach (MonoBehaviour script in target.active ? target.components.OfType<MonoBehaviour>().ToList() : new List<MonoBehaviour>())
            {
                found |= Call(script, name, args);
            }
            return found;
        }

        static bool Call(MonoBehaviour script, string name, params object[] args)
        {
            MethodInfo method = script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
            // An IEnumerator Start runs as a coroutine: to its first yield now, then a step each frame.
            if (method != null && method.Invoke(script, args) is IEnumerator routine && routine.MoveNext())
            {
                coroutines.Add((script, routine));
            }
            return method != null;
        }

        static void Load(string scene)
        {
            foreach (GameObject o in objects)
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            scenes[scene]();
        }

        static void Frame()
        {
            frame++;
            foreach (MonoBehaviour script in Scripts().Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            foreach (var due in invokes.Where(i => i.frame <= frame && i.script.gameObject.active).ToList())
            {
                invokes.Remove(due);
                Call(due.script, due.name);
            }
            foreach (MonoBehaviour script in Scripts())
            {
                Call(script, "Update");
            }
            foreach (var c in coroutines.Where(c => c.script.gameObject.active).ToList())
            {
                if (!c.routine.MoveNext())
                {
                    coroutines.Remove(c);
                }
            }
            if (loading != null && (loading.progress += 0.25f) >= 1)
            {
                AsyncOperation done = loading;
                loading = null;
                Load(done.scene);
                done.isDone = true;
            }
        }

        static List<MonoBehaviour> Scripts() =>
            objects.Where(o => o.active).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
    }
}
