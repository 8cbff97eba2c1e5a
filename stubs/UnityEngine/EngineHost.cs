// Stand-in only (Unity has no such type): the entry through which the host drives the UnityEngine stand-in
// (frames, scenes, prefabs, output), and the messages sent by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
        static int pendingScene = -1;
        internal static bool inFrame;
        internal static int suspend;
        internal static readonly List<Object> pendingDestroys = new List<Object>();

        /// <summary>Where Print writes (Console.Out when null).</summary>
        public static TextWriter Output;
        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>
        /// Unity's persistentDataPath is a per-user data folder chosen by the platform; here it
        /// defaults to a PersistentData folder beside the program, and the host may assign another
        /// path.
        /// </summary>
        public static string PersistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");

        public static void Print(string line) { (Output ?? Console.Out).WriteLine(line); }

        /// <summary>A script's exception is printed and the frame goes on, as in Unity.</summary>
        internal static void Report(Exception e)
        {
            Print("[Exception] " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e));
        }

        public static void Seed(int seed) { Random.InitState(seed); }

        /// <summary>A template: it and all made under it never run; Instantiate copies it into the world.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject g = new GameObject(name);
            g.prefabRoot = true;
            return g;
        }

        /// <summary>build creates the scene's objects; they wake when it returns.</summary>
        public static void RegisterScene(int index, string name, Action build)
        {
            scenes[index] = new KeyValuePair<string, Action>(name, build);
        }

        public static void LoadScene(int index) { Load(Find(index, null)); }
        public static void LoadScene(string name) { Load(Find(-1, name)); }

        static int Find(int index, string name)
        {
            foreach (KeyValuePair<int, KeyValuePair<string, Action>> s in scenes)
            {
                if (name != null ? s.Value.Key == name : s.Key == index) return s.Key;
            }
            Debug.LogError("Level '" + (name ?? index.ToString()) + "' couldn't be loaded: it is not registered.");
            return -1;
        }

        /// <summary>Application.LoadLevel: takes effect at the end of the (next) frame.</summary>
        internal static void RequestLoad(int index, string name)
        {
            int i = Find(index, name);
            if (i >= 0) pendingScene = i;
        }

        /// <summary>One frame of dt unscaled seconds, in Unity's order.</summary>
        public static void Step(float dt)
        {
            // Unity advances frames on its own clock; here a frame happens only when the host
            // calls Step, and dt is whatever the host passes rather than measured time.
            inFrame = true;
            Time.Advance(dt);
            for (bool any = true; any; )
            {
                any = false;
                ForEach(c =>
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb.started || !mb.Running) return;
                    mb.started = any = true;
                    Messages.Call(mb, "Start", null, false);
                });
            }
            // Unlike Unity, which runs FixedUpdate on a fixed timestep zero or more times per
            // frame, this stub runs FixedUpdate and the physics step once per frame with
            // Time.deltaTime, and skips both when that delta is zero.
            if (Time.deltaTime > 0f)
            {
                Each("FixedUpdate");
                Physics.Step(Time.deltaTime);
            }
            Each("Update");
            ForEach(c => { if (c.Running) c.EngineUpdate(Time.deltaTime); });
            MonoBehaviour.RunScheduled();
            Each("LateUpdate");
            Renderer.StepVisibility();
            inFrame = false;
            EndFrame();
        }

        static void ForEach(Action<Component> action)
        {
            foreach (GameObject g in GameObject.All)
            {
                foreach (Component c in g.components.ToArray())
                {
                    try
                    {
                        action(c);
                    }
                    catch (Exception e)
                    {
                        Report(e);
                    }
                }
            }
        }

        static void Each(string method)
        {
            ForEach(c =>
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.started && mb.Running) Messages.Invoke(mb, method, null, false, true);
            });
        }

        static void EndFrame()
        {
            while (pendingDestroys.Count > 0)
            {
                Object o = pendingDestroys[0];
                pendingDestroys.RemoveAt(0);
                if (!Object.Dead(o)) o.DestroyNow();
            }
            int s = pendingScene;
            pendingScene = -1;
            Load(s);
        }

        /// <summary>Destroys what isn't kept, builds the scene, wakes it, then sends OnLevelWasLoaded(index).</summary>
        static void Load(int index)
        {
            if (index < 0) return;
            bool outer = inFrame;
            inFrame = true;
            foreach (GameObject g in GameObject.All.Where(x => x.transform.parentT == null && !x.keep)) g.DestroyNow();
            suspend++;
            scenes[index].Value();
            suspend--;
            foreach (GameObject g in GameObject.All.Where(x => x.transform.parentT == null)) g.Wake();
            foreach (GameObject g in GameObject.All) Messages.Send(g, "OnLevelWasLoaded", index, true);
            inFrame = outer;
            if (!outer) EndFrame();
        }

        /// <summary>Destroys everything (prefabs too) and forgets the scenes; time starts again at 0.</summary>
        public static void Reset()
        {
            inFrame = true;
            foreach (GameObject g in GameObject.live.ToArray().Where(x => !x.destroyed && x.transform.parentT == null)) g.DestroyNow();
            inFrame = false;
            GameObject.live.Clear();
            pendingDestroys.Clear();
            scenes.Clear();
            pendingScene = -1;
            suspend = 0;
            MonoBehaviour.ClearScheduled();
            Resources.Clear();
            Time.Reset();
            Physics.Reset();
            Advertisements.Advertisement.Reset();
            global::Everyplay.Reset();
            global::Unibiller.Reset();
            global::Go.Reset();
            global::UIAtlas.Reset();
            QuitRequested = false;
        }
    }

    /// <summary>Calls a method by name on behaviours (any visibility; with the argument if it takes one).</summary>
    internal static class Messages
    {
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> cache = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();

        /// <summary>To every behaviour of an active go, disabled ones too; an IEnumerator result runs as a coroutine.</summary>
        internal static object Send(GameObject go, string method, object arg, bool hasArg)
        {
            object result = null;
            if (Object.Dead(go)) return null;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour && !c.destroyed && go.activeInHierarchy) result = Call((MonoBehaviour)c, method, arg, hasArg) ?? result;
            }
            return result;
        }

        internal static object Call(MonoBehaviour mb, string method, object arg, bool hasArg)
        {
            object r = Invoke(mb, method, arg, hasArg, false);
            return r is IEnumerator ? mb.StartCoroutine((IEnumerator)r) : r;
        }

        /// <summary>The method's result (no coroutine started); exact takes only a method without parameters.</summary>
        internal static object Invoke(MonoBehaviour mb, string method, object arg, bool hasArg, bool exact)
        {
            MethodInfo zero = null, one = null;
            foreach (MethodInfo m in Methods(mb.GetType(), method))
            {
                Type p = m.GetParameters().Length == 0 ? null : m.GetParameters()[0].ParameterType;
                if (p == null) zero = zero ?? m;
                else if (one == null || (arg != null && p.IsInstanceOfType(arg))) one = m;
            }
            MethodInfo f = exact ? zero : hasArg ? one ?? zero : zero ?? one;
            try
            {
                if (f == zero) return f == null ? null : f.Invoke(mb, null);
                Type t = f.GetParameters()[0].ParameterType;
                arg = !hasArg || arg == null ? null : t.IsInstanceOfType(arg) ? arg : Convert.ChangeType(arg, t);
                return f.Invoke(mb, new object[] { arg ?? (t.IsValueType ? Activator.CreateInstance(t) : null) });
            }
            catch (Exception e)
            {
                EngineHost.Report(e);
                return null;
            }
        }

        static MethodInfo[] Methods(Type type, string name)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
            MethodInfo[] found;
            if (cache.TryGetValue(key, out found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && !m.ContainsGenericParameters && m.GetParameters().Length <= 1) list.Add(m);
                }
            }
            return cache[key] = list.ToArray();
        }
    }
}
