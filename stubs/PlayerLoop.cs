// Stand-in for the part of Unity's player that runs the scripts: the loaded scene's objects, the frame
// loop, coroutines and invokes, and the scenes in build order (UnityEngine.SceneManagement). The host
// registers the scenes, loads scene 0 and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Awake, then Start once before a script's first update; then each frame of 0.02 s, FixedUpdate (not
    /// while Time.timeScale is 0) and Update on the scripts of active objects, then the coroutines and
    /// invokes that are due in scaled time, and at the end a scene load asked for during the frame.
    /// </summary>
    public static class PlayerLoop
    {
        public const double frameTime = 0.02;
        /// <summary>Set by Application.Quit: the run is over.</summary>
        public static bool quit;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static double now;

        /// <summary>A coroutine (body) or a repeating invoke (method), due at a scaled time.</summary>
        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string method;
            public double due, rate;
        }

        public static void Run(double seconds)
        {
            for (long frames = (long)Math.Round(seconds / frameTime); frames > 0 && !quit; frames--)
                Frame();
        }

        public static void Frame()
        {
            now += frameTime * Time.timeScale;
            Prepare();
            if (Time.timeScale > 0)
                foreach (MonoBehaviour behaviour in Behaviours())
                    Send(behaviour, "FixedUpdate");
            foreach (MonoBehaviour behaviour in Behaviours())
                Send(behaviour, "Update");
            Input.lastFrame.Clear();
            Input.lastFrame.UnionWith(Input.keys);
            foreach (Routine routine in routines.ToList())
            {
                if (!routine.owner.gameObject.activeInHierarchy)
                    routines.Remove(routine);
                else if (routines.Contains(routine) && routine.due <= now + 1e-6)
                    Step(routine);
            }
            if (SceneManagement.SceneManager.pending >= 0)
                SceneManagement.SceneManager.LoadScene(SceneManagement.SceneManager.pending);
        }

        /// <summary>Calls Awake and Start on the scripts of active objects that have not had them.</summary>
        internal static void Prepare()
        {
            List<MonoBehaviour> fresh;
            while ((fresh = Behaviours().Where(b => !b.started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour behaviour in fresh.Where(b => !b.awoken))
                {
                    behaviour.awoken = true;
                    Send(behaviour, "Awake");
                }
                foreach (MonoBehaviour behaviour in fresh)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
        }

        internal static void Clear()
        {
            objects.Clear();
            routines.Clear();
        }

        internal static IEnumerable<GameObject> ActiveObjects()
        {
            return objects.Where(o => o.activeInHierarchy);
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return ActiveObjects().SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
        }

        internal static MethodInfo Method(MonoBehaviour behaviour, string name)
        {
            return behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        /// <summary>An exception in a script is logged, and play goes on, as in Unity.</summary>
        internal static object Call(MonoBehaviour behaviour, MethodInfo method, object value)
        {
            try
            {
                return method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
                return null;
            }
        }

        internal static bool Send(MonoBehaviour behaviour, string name, object value = null)
        {
            MethodInfo method = Method(behaviour, name);
            if (method != null)
                Call(behaviour, method, value);
            return method != null;
        }

        /// <summary>Runs the coroutine up to its first yield, as Unity does.</summary>
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        internal static void InvokeRepeating(MonoBehaviour owner, string method, float time, float repeatRate)
        {
            routines.Add(new Routine { owner = owner, method = method, due = now + time, rate = repeatRate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            routines.RemoveAll(r => r.owner == owner && r.method == method);
        }

        private static void Step(Routine routine)
        {
            if (routine.method != null)
            {
                routine.due += routine.rate;
                Send(routine.owner, routine.method);
                return;
            }
            bool more;
            try
            {
                more = routine.body.MoveNext();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                more = false;
            }
            if (!more)
                routines.Remove(routine);
            else
                routine.due = now + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The scenes in build order, each built in code by the host as Unity would load it from its file.</summary>
    public static class SceneManager
    {
        private static readonly List<(string name, Action build)> scenes = new List<(string name, Action build)>();
        internal static int loadedIndex, pending = -1;

        public static int sceneCountInBuildSettings { get { return scenes.Count; } }

        public static void AddScene(string name, Action build)
        {
            scenes.Add((name, build));
        }

        /// <summary>Replaces the scene's objects at once; static fields and PlayerPrefs live on.</summary>
        public static void LoadScene(int index)
        {
            PlayerLoop.Clear();
            pending = -1;
            loadedIndex = index;
            scenes[index].build();
            PlayerLoop.Prepare();
        }

        internal static int IndexOf(string name)
        {
            return scenes.FindIndex(s => s.name == name);
        }

        internal static string NameOf(int index)
        {
            return scenes[index].name;
        }
    }
}
