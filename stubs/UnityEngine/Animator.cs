// Stand-in for the Unity engine's Animator and RuntimeAnimatorController (the engine itself is not rebuilt).
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>Stand-in only: a controller state, the GameObjects it shows, its timed exit and events.</summary>
    public class AnimatorStandInState
    {
        public string name;
        public GameObject[] shows;
        public string next;
        public float nextAfter;
        internal readonly List<Ev> events = new List<Ev>();

        internal class Ev
        {
            public float time;
            public string method;
            public object arg;
        }
    }

    /// <summary>
    /// Stand-in only API, filled by the host: states (first added is the default), transitions on
    /// a trigger and/or a bool, timed exits and events.
    /// </summary>
    public class RuntimeAnimatorController : Object
    {
        internal class Transition
        {
            public string from, to, trigger, boolName;
            public bool boolValue;
        }

        internal readonly List<AnimatorStandInState> states = new List<AnimatorStandInState>();
        internal readonly List<Transition> transitions = new List<Transition>();

        public AnimatorStandInState AddState(string name, params GameObject[] shows)
        {
            AnimatorStandInState s = new AnimatorStandInState { name = name, shows = shows };
            states.Add(s);
            return s;
        }

        /// <summary>`from` null = any state. Both conditions must hold when both are given.</summary>
        public void AddTransition(string from, string to, string trigger = null, string boolName = null, bool boolValue = true)
        {
            transitions.Add(new Transition { from = from, to = to, trigger = trigger, boolName = boolName, boolValue = boolValue });
        }

        public void SetNext(string state, string next, float seconds)
        {
            AnimatorStandInState s = Find(state);
            s.next = next;
            s.nextAfter = seconds;
        }

        public void AddEvent(string state, float time, string method, object arg = null)
        {
            AnimatorStandInState s = Find(state);
            s.events.Add(new AnimatorStandInState.Ev { time = time, method = method, arg = arg });
            s.events.Sort((a, b) => a.time.CompareTo(b.time));
        }

        internal AnimatorStandInState Find(string name)
        {
            return states.Find(s => s.name == name);
        }

        /// <summary>For Instantiate: a copy whose states show the copied hierarchy's objects.</summary>
        internal RuntimeAnimatorController CopyFor(Dictionary<Object, Object> map)
        {
            RuntimeAnimatorController c = new RuntimeAnimatorController();
            c.transitions.AddRange(transitions);
            foreach (AnimatorStandInState s in states)
            {
                AnimatorStandInState n = c.AddState(s.name, System.Array.ConvertAll(s.shows, g =>
                {
                    Object o;
                    return map.TryGetValue(g, out o) ? (GameObject)o : g;
                }));
                n.next = s.next;
                n.nextAfter = s.nextAfter;
                n.events.AddRange(s.events);
            }
            return c;
        }
    }

    public enum AnimatorUpdateMode { Normal, UnscaledTime }

    /// <summary>
    /// Keeps parameters; with a controller, runs its states in the frame's engine update (after the
    /// scripts' Update, so a trigger and bools set in the same frame are seen together).
    /// </summary>
    public class Animator : Behaviour
    {
        public float speed = 1f;
        public RuntimeAnimatorController runtimeAnimatorController;
        /// <summary>UnscaledTime: timed exits and events run on unscaled time (GUI while paused).</summary>
        public AnimatorUpdateMode updateMode;

        /// <summary>Runtime state per instance, so copies made from one prefab never share it.</summary>
        class Run
        {
            public Dictionary<string, object> values = new Dictionary<string, object>();
            public HashSet<string> triggers = new HashSet<string>();
            public string state;
            public float time;
            public int gen;
        }

        static readonly ConditionalWeakTable<Animator, Run> runs = new ConditionalWeakTable<Animator, Run>();

        Run R
        {
            get { return runs.GetValue(this, k => new Run()); }
        }

        /// <summary>Stand-in only: the current state's name (null before the first update).</summary>
        public string CurrentState
        {
            get { return R.state; }
        }

        /// <summary>A stable hash of the name (FNV-1a).</summary>
        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name)
                h = (h ^ c) * 16777619;
            return (int)h;
        }

        public void SetTrigger(string name)
        {
            R.triggers.Add(name);
        }

        public void SetBool(string name, bool value)
        {
            R.values[name] = value;
        }

        public bool GetBool(string name)
        {
            object v;
            return R.values.TryGetValue(name, out v) && v is bool && (bool)v;
        }

        public void SetFloat(string name, float value)
        {
            R.values[name] = value;
        }

        /// <summary>Enters the state now; no restart if it is the current one.</summary>
        public void Play(string stateName)
        {
            if (R.state != stateName)
                Enter(stateName);
        }

        public void CrossFade(string stateName, float transitionDuration)
        {
            Play(stateName);
        }

        void Enter(string stateName)
        {
            Run r = R;
            r.state = stateName;
            r.time = 0f;
            r.gen++;
            RuntimeAnimatorController c = runtimeAnimatorController;
            if (c == null)
                return;
            AnimatorStandInState s = c.Find(stateName);
            if (s != null)
            {
                List<GameObject> shown = new List<GameObject>(s.shows);
                foreach (AnimatorStandInState o in c.states)
                    foreach (GameObject go in o.shows)
                        if (go && !shown.Contains(go))
                            go.SetActive(false);
                foreach (GameObject go in shown)
                    if (go)
                        go.SetActive(true);
            }
            EngineHost.Print("[GUI] " + gameObject.name + ": " + stateName);
        }

        internal override void EngineDisable()
        {
            R.state = null;
        }

        internal override void EngineUpdate(float dt)
        {
            RuntimeAnimatorController c = runtimeAnimatorController;
            if (c == null || c.states.Count == 0)
                return;
            Run r = R;
            if (r.state == null)
                Enter(c.states[0].name);
            foreach (RuntimeAnimatorController.Transition t in c.transitions)
            {
                if (t.from != null ? t.from != r.state : t.to == r.state)
                    continue;
                if (t.trigger != null && !r.triggers.Contains(t.trigger))
                    continue;
                if (t.boolName != null && GetBool(t.boolName) != t.boolValue)
                    continue;
                if (t.trigger != null)
                    r.triggers.Remove(t.trigger);
                Enter(t.to);
                break;
            }
            AnimatorStandInState s = c.Find(r.state);
            if (s == null || !this)
                return;
            int gen = r.gen;
            float from = r.time;
            r.time += (updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : dt) * speed;
            foreach (AnimatorStandInState.Ev e in s.events.ToArray())
            {
                if (e.time >= from && e.time < r.time)
                    Messages.Send(gameObject, e.method, e.arg, e.arg != null);
                if (r.gen != gen || !this)
                    return;
            }
            if (s.next != null && r.time >= s.nextAfter)
                Enter(s.next);
        }
    }
}
