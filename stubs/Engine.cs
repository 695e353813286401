// Stand-in for the Unity engine's player loop, with the host's calls: the example and the tests play
// the host here, adding scene builders and running frames (Awake, Start, Update, then coroutines
// and invokes, then a pending scene load). Not Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine
{
    public static class Engine
    {
        const double Epsilon = 1e-4;
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly List<string> sceneOrder = new List<string>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static double time;
        static int frame;
        internal static string pendingLoad;
        internal static AsyncOperation pendingAsync;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public string method;
            public float repeat;
            public double due;
            public int frame;
        }

        /// <summary>Registers what the scene of that name holds, made when it is loaded.</summary>
        public static void AddScene(string name, Action build)
        {
            if (!builders.ContainsKey(name)) sceneOrder.Add(name);
            builders[name] = build;
        }

        /// <summary>Runs one frame of deltaTime unscaled seconds.</summary>
        public static void Frame(float deltaTime = 1 / 60f)
        {
            LoadPending();
            frame++;
            Time.deltaTime = deltaTime * Time.timeScale;
            time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            // Awake runs here on the next frame for each behaviour added since the last one,
            // whereas Unity runs it at once when an active object's component is added or the
            // object is instantiated.
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken))
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => b.enabled && !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started))
                if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
            foreach (Routine r in routines.ToArray())
            {
                if (!routines.Contains(r) || r.frame >= frame || time + Epsilon < r.due) continue;
                if (r.steps == null)
                {
                    if (r.repeat > 0) { r.due += r.repeat; r.frame = frame; } else routines.Remove(r);
                    Call(r.owner, r.method);
                }
                else if (r.owner.gameObject.activeInHierarchy) Step(r);
                else routines.Remove(r);
            }
            Input.EndFrame();
            LoadPending();
        }

        /// <summary>Runs frames of 1/60 s for that many unscaled seconds.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Frame();
        }

        /// <summary>Empties the scene, the scenes, the saved prefs, the input and the clock.</summary>
        public static void Reset()
        {
            builders.Clear();
            sceneOrder.Clear();
            objects.Clear();
            routines.Clear();
            time = 0;
            frame = 0;
            pendingLoad = null;
            pendingAsync = null;
            Time.timeScale = 1;
            Time.deltaTime = 0;
            Time.timeSinceLevelLoad = 0;
            Application.loadedLevelName = "";
            Application.platform = RuntimePlatform.Android;
            Screen.width = 800;
            Screen.height = 480;
            PlayerPrefs.DeleteAll();
            Input.Reset();
            GSSAndroidInApp.AndroidInAppPurchases.paysInTest = false;
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
        }

        static void LoadPending()
        {
            if (pendingAsync != null && pendingAsync.allowSceneActivation)
            {
                pendingLoad = pendingAsync.scene;
                pendingAsync = null;
            }
            if (pendingLoad == null) return;
            string name = pendingLoad;
            pendingLoad = null;
            objects.Clear();
            routines.Clear();
            Application.loadedLevelName = name;
            Time.timeSinceLevelLoad = 0;
            Action build;
            if (builders.TryGetValue(name, out build)) build();
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine r = new Routine { owner = owner, steps = steps };
            routines.Add(r);
            Step(r);
        }

        internal static void StopCoroutine(IEnumerator steps)
        {
            routines.RemoveAll(r => r.steps == steps);
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            routines.Add(new Routine { owner = owner, method = method, repeat = repeat, due = time + delay, frame = frame });
        }

        static void Step(Routine r)
        {
            if (!r.steps.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            WaitForSeconds wait = r.steps.Current as WaitForSeconds;
            // Only WaitForSeconds delays; any other yielded value resumes the routine on the next
            // frame, whereas Unity waits for, say, a yielded AsyncOperation to finish.
            r.due = time + (wait == null ? 0 : wait.seconds);
            r.frame = frame;
        }

        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            for (; type != null; type = type.BaseType)
            {
                MethodInfo m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
                if (m != null) return m;
            }
            return null;
        }

        /// <summary>Calls the method of that name, if there is one; an exception in it is thrown as it is.</summary>
        internal static bool Call(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m = Method(b.GetType(), name, args.Length);
            if (m == null) return false;
            try
            {
                m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                // The exception leaves Frame and stops the run, unlike Unity, which logs an
                // exception from a script callback and goes on with the frame.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }
    }
}
