// Stand-in for NGUI's tweens: UITweener, TweenScale, TweenWidth (a UI library; drawing left out).
using System.Collections.Generic;
using UnityEngine;

/// <summary>Runs while enabled, on unscaled time: moves its factor from 0 to 1 (or back) over duration, then runs onFinished.</summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, PingPong }

    public Style style = Style.Once;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float mFactor;
    int mDirection = 1;

    public float tweenFactor
    {
        get { return mFactor; }
        set { mFactor = Mathf.Clamp(value, 0f, 1f); Sample(mFactor); }
    }

    /// <summary>Sets the value the tween drives for a factor from 0 to 1.</summary>
    protected abstract void Sample(float factor);

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    public void Play(bool forward)
    {
        mDirection = forward ? 1 : -1;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        tweenFactor = mDirection > 0 ? 0f : 1f;
    }

    protected void Update()
    {
        float f = mFactor + (duration > 0f ? Time.unscaledDeltaTime / duration : 1f) * mDirection;
        if (style == Style.PingPong && (f > 1f || f < 0f))
        {
            f = f > 1f ? 2f - f : -f;
            mDirection = -mDirection;
        }
        tweenFactor = f;
        if (style == Style.Once && (mDirection > 0 ? mFactor >= 1f : mFactor <= 0f))
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }
}

/// <summary>Tweens the local scale from 'from' to 'to'.</summary>
public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Sample(float factor)
    {
        transform.localScale = Vector3.Lerp(from, to, factor);
    }
}

/// <summary>Tweens a widget's width from 'from' to 'to'.</summary>
public class TweenWidth : UITweener
{
    public int from = 100;
    public int to = 100;

    protected override void Sample(float factor)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) w.width = (int)System.Math.Round(Mathf.Lerp(from, to, factor));
    }

    /// <summary>Tweens the widget from its current width to 'width' over duration.</summary>
    public static TweenWidth Begin(UIWidget widget, float duration, int width)
    {
        TweenWidth tw = widget.GetComponent<TweenWidth>();
        if (tw == null) tw = widget.gameObject.AddComponent<TweenWidth>();
        tw.from = widget.width;
        tw.to = width;
        tw.duration = duration;
        tw.PlayForward();
        tw.ResetToBeginning();
        if (duration <= 0f)
        {
            tw.tweenFactor = 1f;
            tw.enabled = false;
        }
        return tw;
    }
}
