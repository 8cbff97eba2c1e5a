using System.Reflection;
using UnityEngine;

/// <summary>Short helpers to build objects as the inspector would lay them out.</summary>
static class Ui
{
    /// <summary>A new object under parent (made under it before any component, so a template stays one).</summary>
    public static GameObject Go(GameObject parent, string name, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.parent = parent.transform;
        if (!active)
            go.SetActive(false);
        return go;
    }

    public static T Add<T>(GameObject parent, string name, bool active = true) where T : Component
    {
        return Go(parent, name, active).AddComponent<T>();
    }

    public static UILabel Label(GameObject parent, string name, string text = null, bool active = true)
    {
        UILabel l = Add<UILabel>(parent, name, active);
        if (text != null)
            l.text = text;
        return l;
    }

    public static UISprite Sprite(GameObject parent, string name, string sprite = null, bool active = true)
    {
        UISprite s = Add<UISprite>(parent, name, active);
        s.spriteName = sprite ?? name;
        return s;
    }

    public static EventDelegate D(MonoBehaviour target, string method)
    {
        return new EventDelegate(target, method);
    }

    /// <summary>A tappable sprite (collider) whose UIButton runs the delegates on a click.</summary>
    public static GameObject Button(GameObject parent, string name, params EventDelegate[] calls)
    {
        GameObject go = Sprite(parent, name).gameObject;
        go.AddComponent<BoxCollider>();
        go.AddComponent<UIButton>().onClick.AddRange(calls);
        return go;
    }

    /// <summary>Sets a serialized field, private ones too (as the inspector does).</summary>
    public static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    public static AnimationClip Clip(string name, float length)
    {
        return new AnimationClip { name = name, length = length };
    }
}
