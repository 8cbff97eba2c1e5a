// Stand-in for NGUI's EventDelegate, UIButton, UIToggle, UISlider and UICamera (a UI library; input comes from the host).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>A call wired in the inspector: a target behaviour's method by name, or a callback.</summary>
[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    public MonoBehaviour target;
    public string methodName;
    Callback mCallback;

    public EventDelegate(Callback call) { mCallback = call; }
    public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

    public void Execute()
    {
        if (mCallback != null)
        {
            mCallback();
            return;
        }
        if (target == null || string.IsNullOrEmpty(methodName)) return;
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (m != null)
            {
                m.Invoke(target, null);
                return;
            }
        }
        Debug.LogWarning("EventDelegate: " + target.GetType().Name + " has no method " + methodName + "()");
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray())
        {
            if (d != null) d.Execute();
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        EventDelegate d = list.Find(e => e != null && e.mCallback == callback);
        if (d == null) list.Add(d = new EventDelegate(callback));
        return d;
    }
}

/// <summary>Runs onClick on OnClick while enabled; isEnabled follows the collider when there is one.</summary>
public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    bool mEnabled = true;

    public bool isEnabled
    {
        get
        {
            Collider c = GetComponent<Collider>();
            return enabled && (c != null ? c.enabled : mEnabled);
        }
        set
        {
            mEnabled = value;
            Collider c = GetComponent<Collider>();
            if (c != null) c.enabled = value;
        }
    }

    void OnClick()
    {
        if (isEnabled) EventDelegate.Execute(onClick);
    }
}

/// <summary>
/// Checkbox: OnClick flips value; a change runs onChange with UIToggle.current set. In a group (not 0)
/// one toggle is on: turning one on turns the others off, and a tap on the one that is on leaves it on.
/// </summary>
public class UIToggle : MonoBehaviour
{
    public static UIToggle current;

    public int group;
    public bool startsActive;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    bool mValue, mSet;

    public bool value
    {
        get { return mValue; }
        set
        {
            mSet = true;
            if (mValue == value) return;
            if (value && group != 0)
            {
                foreach (GameObject go in GameObject.All)
                    foreach (UIToggle other in go.GetComponents<UIToggle>())
                        if (other != this && other.group == group) other.value = false;
            }
            mValue = value;
            UIToggle prev = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = prev;
        }
    }

    void Start()
    {
        if (!mSet) value = startsActive;
    }

    void OnClick()
    {
        if (enabled && !(group != 0 && mValue)) value = !value;
    }
}

/// <summary>Slider: keeps a value from 0 to 1.</summary>
public class UISlider : MonoBehaviour
{
    float mValue;

    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp(value, 0f, 1f); }
    }
}

/// <summary>The UI camera; the host's touches and taps come in through its static calls.</summary>
public class UICamera : MonoBehaviour
{
    public static int currentTouchID = -1;

    /// <summary>Stand-in only: a touch goes down or up on go ("OnPress" with the state).</summary>
    public static void Press(GameObject go, bool pressed, int touchId = 0)
    {
        currentTouchID = touchId;
        go.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>Stand-in only: a tap on go ("OnClick").</summary>
    public static void Click(GameObject go)
    {
        go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
    }
}
