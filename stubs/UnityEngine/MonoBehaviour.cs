// Stand-in for the Unity engine's MonoBehaviour, coroutines and invokes (the engine itself is not rebuilt).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Waits on scaled time (it stalls while Time.timeScale is 0).</summary>
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A running coroutine; yielding it waits until it ends.</summary>
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal bool done;
        internal Coroutine wait;
        internal float wakeTime;
        internal int readyFrame;
    }

    public class MonoBehaviour : Behaviour
    {
        sealed class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public float due, rate;
        }

        static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        internal bool started;

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new Pending { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
        }

        public void CancelInvoke() { invokes.RemoveAll(p => ReferenceEquals(p.owner, this)); }
        public void CancelInvoke(string methodName) { invokes.RemoveAll(p => ReferenceEquals(p.owner, this) && p.method == methodName); }
        public bool IsInvoking(string methodName) { return invokes.Exists(p => ReferenceEquals(p.owner, this) && p.method == methodName); }

        /// <summary>Runs the routine to its first yield now; an inactive object starts nothing.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) { return Run(routine, null); }

        public Coroutine StartCoroutine(string methodName)
        {
            return Run(Messages.Invoke(this, methodName, null, false, true) as IEnumerator, methodName);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in routines.ToArray())
            {
                if (ReferenceEquals(c.owner, this) && c.routine == routine) c.done = true;
            }
        }

        public void StopCoroutine(string methodName) { StopRoutines(gameObject, this, methodName); }

        Coroutine Run(IEnumerator routine, string method)
        {
            if (routine == null) return null;
            if (destroyed || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = this, routine = routine, method = method };
            routines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopRoutines(GameObject go, MonoBehaviour owner, string method)
        {
            foreach (Coroutine c in routines)
            {
                if (ReferenceEquals(c.owner.go, go) && (ReferenceEquals(owner, null) || ReferenceEquals(c.owner, owner))
                    && (method == null || c.method == method)) c.done = true;
            }
        }

        static void Advance(Coroutine c)
        {
            bool more = false;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (System.Exception e)
            {
                EngineHost.Report(e);
            }
            if (c.done) return;
            if (!more)
            {
                c.done = true;
                foreach (Coroutine w in routines.ToArray())
                {
                    if (ReferenceEquals(w.wait, c) && !w.done) Advance(w);
                }
                return;
            }
            // Only a Coroutine, a WaitForSeconds or an IEnumerator is given meaning; any other
            // yielded value resumes on the next frame, which matches Unity for null, but Unity's
            // WaitForEndOfFrame and WaitForFixedUpdate would wait for the end of the frame or the
            // next physics step instead.
            object y = c.routine.Current;
            c.wait = y as Coroutine;
            WaitForSeconds s = y as WaitForSeconds;
            c.wakeTime = s != null ? Time.time + s.seconds : 0f;
            c.readyFrame = Time.frameCount + 1;
            IEnumerator inner = y as IEnumerator;
            if (inner != null) c.wait = c.owner.Run(inner, null);
        }

        internal override void Kill()
        {
            if (awoken) Messages.Call(this, "OnDestroy", null, false);
            CancelInvoke();
            StopRoutines(go, this, null);
            destroyed = true;
        }

        /// <summary>The frame's due invokes (scaled time), then the coroutines that can go on.</summary>
        internal static void RunScheduled()
        {
            foreach (Pending p in invokes.ToArray())
            {
                if (!invokes.Contains(p) || p.due > Time.time) continue;
                if (p.rate > 0f) p.due += p.rate;
                else invokes.Remove(p);
                if (!p.owner.destroyed) Messages.Invoke(p.owner, p.method, null, false, true);
            }
            foreach (Coroutine c in routines.ToArray())
            {
                if (!c.done && Time.frameCount >= c.readyFrame && Time.time >= c.wakeTime && (c.wait == null || c.wait.done)) Advance(c);
            }
            routines.RemoveAll(c => c.done);
        }

        internal static void ClearScheduled()
        {
            invokes.Clear();
            routines.Clear();
        }
    }
}
