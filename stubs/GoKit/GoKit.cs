// Stand-in for the GoKit tweening library (path tweens and shake only; own code, run on the engine's coroutines).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Starts tweens; they run on scaled time from a hidden runner object.</summary>
public static class Go
{
    static GoRunner runner;
    internal static readonly List<GoTween> Shakes = new List<GoTween>();

    internal static void Reset() { Shakes.Clear(); }

    /// <summary>Moves target as the config says over duration seconds.</summary>
    public static GoTween to(Transform target, float duration, GoTweenConfig config)
    {
        return Start(new GoTween(target, duration, config));
    }

    internal static GoTween Start(GoTween tween)
    {
        if (runner == null)
        {
            GameObject go = new GameObject("GoKit Runner");
            UnityEngine.Object.DontDestroyOnLoad(go);
            runner = go.AddComponent<GoRunner>();
        }
        runner.StartCoroutine(tween.Run());
        return tween;
    }
}

internal class GoRunner : MonoBehaviour
{
}

/// <summary>What a tween does: the path to follow and what to call at the end.</summary>
public class GoTweenConfig
{
    internal GoSpline Path;
    public Action<GoTween> onCompleteHandler;

    public GoTweenConfig positionPath(GoSpline path)
    {
        Path = path;
        return this;
    }
}

/// <summary>One running tween: a path move, or a shake around a base position.</summary>
public class GoTween
{
    readonly Transform target;
    readonly GoTweenConfig config;
    internal float duration, elapsed;
    internal Vector3 basePosition, magnitude;
    internal bool done;

    internal GoTween(Transform target, float duration, GoTweenConfig config)
    {
        this.target = target;
        this.duration = duration;
        this.config = config;
    }

    internal Transform Target { get { return target; } }

    internal IEnumerator Run()
    {
        do
        {
            yield return null;
        }
        while (Step(Time.deltaTime));
    }

    bool Step(float dt)
    {
        if (done || target == null)
        {
            done = true;
            return false;
        }
        elapsed += dt;
        float k = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1f;
        if (config == null)
        {
            float f = 1f - k, s = elapsed * 60f;
            target.localPosition = basePosition + new Vector3(magnitude.x * f * Mathf.Sin(s * 1.3f),
                magnitude.y * f * Mathf.Sin(s * 1.7f + 1f), magnitude.z * f * Mathf.Sin(s * 2.1f + 2f));
        }
        else if (config.Path != null)
        {
            target.position = config.Path.GetPoint(k);
        }
        if (k < 1f)
        {
            return true;
        }
        done = true;
        Go.Shakes.Remove(this);
        if (config != null && config.onCompleteHandler != null)
        {
            config.onCompleteHandler(this);
        }
        return false;
    }
}

/// <summary>A path through nodes, walked as straight segments at even speed.</summary>
public class GoSpline
{
    readonly List<Vector3> nodes;
    readonly float[] ends;

    public GoSpline(IList<Vector3> nodes)
    {
        this.nodes = new List<Vector3>(nodes);
        ends = new float[this.nodes.Count];
        for (int i = 1; i < ends.Length; i++)
        {
            ends[i] = ends[i - 1] + (this.nodes[i] - this.nodes[i - 1]).magnitude;
        }
    }

    /// <summary>The point at fraction t (0..1) of the path length.</summary>
    internal Vector3 GetPoint(float t)
    {
        if (nodes.Count < 2)
        {
            return nodes.Count == 1 ? nodes[0] : Vector3.zero;
        }
        float d = Mathf.Clamp01(t) * ends[ends.Length - 1];
        int i = 1;
        while (i < ends.Length - 1 && ends[i] < d)
        {
            i++;
        }
        float len = ends[i] - ends[i - 1];
        return Vector3.Lerp(nodes[i - 1], nodes[i], len > 0 ? (d - ends[i - 1]) / len : 1f);
    }

    /// <summary>Editor drawing: nothing to draw here.</summary>
    public void drawGizmos(float resolution)
    {
    }
}

/// <summary>GoKit's Transform extension.</summary>
public static class GoKitTweenExtensions
{
    /// <summary>Offsets the local position, fading over duration, then puts it back. A new shake of
    /// a shaking transform restarts that shake around the same base.</summary>
    public static void shake(this Transform self, float duration, Vector3 magnitude)
    {
        Go.Shakes.RemoveAll(s => s.Target == null || s.done);
        GoTween tween = Go.Shakes.Find(s => s.Target == self);
        if (tween != null)
        {
            tween.elapsed = 0;
            tween.duration = duration;
            tween.magnitude = magnitude;
            return;
        }
        tween = new GoTween(self, duration, null);
        tween.basePosition = self.localPosition;
        tween.magnitude = magnitude;
        Go.Shakes.Add(tween);
        Go.Start(tween);
    }
}
