// Stand-in for the Unity engine's legacy Animation, AnimationClip, AnimationState and AnimationEvent (the engine itself is not rebuilt).
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>A named clip: a length in seconds and the events sent while it plays.</summary>
    public class AnimationClip : Object
    {
        public float length = 1f;
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

        public void AddEvent(AnimationEvent evt)
        {
            events.Add(evt);
            events.Sort((a, b) => a.time.CompareTo(b.time));
        }
    }

    /// <summary>A message sent to the animated object when the clip's time passes `time`.</summary>
    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public string stringParameter;
        public float floatParameter;
        public int intParameter;
        public Object objectReferenceParameter;

        /// <summary>Sends the event; the argument is the parameter that was set (an int when none was).</summary>
        internal void Send(GameObject go)
        {
            object arg = objectReferenceParameter != null ? (object)objectReferenceParameter
                : !string.IsNullOrEmpty(stringParameter) ? (object)stringParameter
                : floatParameter != 0f ? (object)floatParameter : (object)intParameter;
            Messages.Send(go, functionName, arg, true);
        }
    }

    /// <summary>Play state of one clip on one Animation.</summary>
    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float speed = 1f;
        public float time;

        public float length
        {
            get { return clip.length; }
        }

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }
    }

    /// <summary>
    /// Legacy animation player: one clip plays at a time (fades are instant) until its length over its
    /// speed has passed, then the queued clip starts.
    /// </summary>
    public class Animation : Behaviour
    {
        /// <summary>Default clip, played by Play() and, with playAutomatically, when enabled.</summary>
        public AnimationClip clip;
        public bool playAutomatically = true;
        /// <summary>Stand-in only: advance on unscaled time (plays while timeScale is 0).</summary>
        public bool UseUnscaledTime;

        readonly List<KeyValuePair<string, AnimationClip>> clips = new List<KeyValuePair<string, AnimationClip>>();

        /// <summary>Runtime state per instance, so copies made from one prefab never share it.</summary>
        class Run
        {
            public Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
            public AnimationState cur;
            public Queue<string> queue = new Queue<string>();
            public bool auto;
            public int gen;
        }

        static readonly ConditionalWeakTable<Animation, Run> runs = new ConditionalWeakTable<Animation, Run>();

        Run R
        {
            get { return runs.GetValue(this, k => new Run()); }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            clips.Add(new KeyValuePair<string, AnimationClip>(newName, clip));
            R.states.Remove(newName);
        }

        public AnimationClip GetClip(string name)
        {
            AnimationState s = this[name];
            return s != null ? s.clip : null;
        }

        public AnimationState this[string name]
        {
            get
            {
                Run r = R;
                AnimationState s;
                if (name == null)
                    return null;
                if (r.states.TryGetValue(name, out s))
                    return s;
                AnimationClip c = null;
                foreach (KeyValuePair<string, AnimationClip> kv in clips)
                    if (kv.Key == name)
                        c = kv.Value;
                if (c == null && clip != null && clip.name == name)
                    c = clip;
                if (c == null)
                    return null;
                s = new AnimationState { name = name, clip = c };
                r.states[name] = s;
                return s;
            }
        }

        public bool IsPlaying(string name)
        {
            AnimationState s = R.cur;
            return s != null && s.name == name;
        }

        public bool Play()
        {
            return clip != null && Play(clip.name);
        }

        /// <summary>Stops the other clip and plays this one from the start (no rewind if it is playing).</summary>
        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            if (s == null)
                return false;
            R.queue.Clear();
            Begin(s);
            return true;
        }

        void Begin(AnimationState s)
        {
            Run r = R;
            if (r.cur != s)
            {
                if (r.cur != null)
                    r.cur.time = 0f;
                s.time = 0f;
                r.cur = s;
                r.gen++;
            }
        }

        public void CrossFade(string animation)
        {
            Play(animation);
        }

        /// <summary>Starts the clip once the current one has ended (at once if none plays).</summary>
        public AnimationState CrossFadeQueued(string animation)
        {
            Run r = R;
            if (r.cur == null)
                Play(animation);
            else
                r.queue.Enqueue(animation);
            return this[animation];
        }

        public void Stop()
        {
            Run r = R;
            if (r.cur != null)
                r.cur.time = 0f;
            r.cur = null;
            r.queue.Clear();
            r.gen++;
        }

        internal override void EngineEnable()
        {
            R.auto = true;
        }

        internal override void EngineDisable()
        {
            Stop();
        }

        internal override void EngineUpdate(float dt)
        {
            Run r = R;
            if (r.auto)
            {
                r.auto = false;
                if (playAutomatically && r.cur == null)
                    Play();
            }
            if (UseUnscaledTime)
                dt = Time.unscaledDeltaTime;
            AnimationState s = r.cur;
            if (s != null)
            {
                int gen = r.gen;
                float from = s.time;
                s.time += dt * s.speed;
                bool end = s.speed > 0f && s.time >= s.length;
                foreach (AnimationEvent e in s.clip.events.ToArray())
                {
                    if (e.time >= from && (e.time < s.time || end && e.time <= s.length))
                        e.Send(gameObject);
                    if (r.gen != gen || !this)
                        return;
                }
                if (end)
                {
                    s.time = 0f;
                    r.cur = null;
                    r.gen++;
                }
            }
            if (r.cur == null && r.queue.Count > 0)
                Begin(this[r.queue.Dequeue()]);
        }
    }
}
