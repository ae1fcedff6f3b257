// Stand-in for the Unity engine: the world, the frame loop, messages by name, coroutines and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine { public MonoBehaviour owner; public IEnumerator body; public int wake; }

        public static List<GameObject> objects = new List<GameObject>();
        public static List<(string name, Action build)> scenes = new List<(string, Action)>();
        public static int activeScene;
        internal static int? pendingScene;
        internal static List<GameObject> doomed = new List<GameObject>();
        static List<Routine> routines = new List<Routine>();
        static int frame;

        public static void Reset()
        {
            objects.Clear(); scenes.Clear(); doomed.Clear(); routines.Clear();
            pendingScene = null;
            Physics2D.touching.Clear();
            Input.held.Clear(); Input.down.Clear(); Input.axes.Clear();
            Input.touches = new Touch[0];
        }

        public static void Load(int index)
        {
            foreach (var g in objects.Where(g => !g.kept)) g.destroyed = true;
            objects.RemoveAll(g => g.destroyed);
            Physics2D.touching.Clear();
            activeScene = index;
            int kept = objects.Count;
            scenes[index].build();
            foreach (var g in objects.Skip(kept).Where(g => g.transform.parent == null).ToList()) Wake(g);
        }

        public static void Frame()
        {
            frame++;
            foreach (var b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            Each("FixedUpdate");
            Physics2D.Step();
            Each("Update");
            foreach (var r in routines.ToList())
                if (r.owner == null || !r.owner.gameObject.activeInHierarchy || frame >= r.wake && !Step(r)) routines.Remove(r);
            Each("LateUpdate");
            Input.down.Clear();
            foreach (var g in doomed) Remove(g);
            doomed.Clear();
            if (pendingScene is int next)
            {
                pendingScene = null;
                Load(next);
            }
        }

        public static void Send(GameObject g, string message, params object[] args)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) Send(b, message, args);
        }

        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            if (!b.gameObject.activeInHierarchy) return;
            // Invoke needs exactly the arguments sent, or a TargetParameterCountException escapes
            // this catch; Unity also calls message methods such as OnCollisionEnter2D declared
            // without their parameter.
            try { b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
        }

        internal static void Wake(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
                Send(b, "OnEnable");
            }
            foreach (var c in g.transform.children.ToList()) Wake(c.gameObject);
        }

        internal static void Run(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            if (Step(r)) routines.Add(r);
        }

        static bool Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return false;
            }
            // Any other yield, a nested IEnumerator included, waits one frame, where Unity would
            // run the nested coroutine; WaitForSeconds(1) waits 50 frames, and the 1e-4 keeps
            // float error just above 50 from making 51.
            r.wake = frame + (r.body.Current is WaitForSeconds w ? (int)Math.Ceiling(w.seconds / Time.deltaTime - 1e-4) : 1);
            return true;
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static void Each(string message)
        {
            foreach (var b in Behaviours().Where(b => b.started)) Send(b, message);
        }

        static void Remove(GameObject g)
        {
            g.destroyed = true;
            objects.Remove(g);
            foreach (var c in g.transform.children.ToList()) Remove(c.gameObject);
            g.transform.parent = null;
        }
    }
}
