// Stand-in for NGUI's widgets: UIRect, UIWidget, UILabel, UISprite, UIAtlas (a UI library; drawing left out).
using System.Collections.Generic;
using UnityEngine;

/// <summary>Base of the UI rectangles: anchors and the parent rect.</summary>
public abstract class UIRect : MonoBehaviour
{
    [System.Serializable]
    public class AnchorPoint
    {
        public Transform target;
        public int absolute;
    }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint();

    /// <summary>The nearest UIRect above this one, or null.</summary>
    public UIRect parent
    {
        get
        {
            for (Transform t = transform.parent; t != null; t = t.parent)
            {
                UIRect r = t.GetComponent<UIRect>();
                if (r != null) return r;
            }
            return null;
        }
    }

    public virtual void UpdateAnchors() {}
}

/// <summary>A rectangle with size and colour (centre pivot).</summary>
public class UIWidget : UIRect
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;

    public float alpha
    {
        get { return color.a; }
        set { Color c = color; c.a = value; color = c; }
    }

    /// <summary>Stretches the width between the anchor targets' edges plus the insets.</summary>
    public override void UpdateAnchors()
    {
        UIWidget l = leftAnchor.target != null ? leftAnchor.target.GetComponent<UIWidget>() : null;
        UIWidget r = rightAnchor.target != null ? rightAnchor.target.GetComponent<UIWidget>() : null;
        if (l == null || r == null) return;
        width = (r.width / 2 + rightAnchor.absolute) - (-l.width / 2 + leftAnchor.absolute);
    }
}

/// <summary>Text widget; a change of text on an active label is printed (the screen stand-in).</summary>
public class UILabel : UIWidget
{
    string mText = "";

    public string text
    {
        get { return mText; }
        set
        {
            if (value == null) value = "";
            if (value == mText) return;
            mText = value;
            if (enabled && gameObject.activeInHierarchy) EngineHost.Print("[Label " + gameObject.name + "] " + mText);
        }
    }
}

/// <summary>Size of one sprite in an atlas.</summary>
public class UISpriteData
{
    public string name;
    public int width = 100;
    public int height = 100;
}

/// <summary>Atlas of blank placeholder sprites; an unknown name is added at 100x100.</summary>
public class UIAtlas
{
    /// <summary>Stand-in only: the one atlas, which every sprite uses.</summary>
    public static readonly UIAtlas Default = new UIAtlas();

    public List<UISpriteData> spriteList = new List<UISpriteData>();

    internal static void Reset() { Default.spriteList.Clear(); }

    public UISpriteData GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name)) return null;
        UISpriteData d = spriteList.Find(s => s.name == name);
        if (d == null)
        {
            d = new UISpriteData { name = name };
            spriteList.Add(d);
        }
        return d;
    }
}

/// <summary>Widget showing one sprite of the atlas.</summary>
public class UISprite : UIWidget
{
    public string spriteName;

    public UISpriteData GetAtlasSprite()
    {
        return UIAtlas.Default.GetSprite(spriteName);
    }
}
