// Stand-in for NGUI's NGUITools, UITable and UIScrollView (a UI library; drawing left out).
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
    /// <summary>Instantiates prefab under parent (local position zero, scale one, the parent's layer).</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)Object.Instantiate(prefab);
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
        return go;
    }

    public static void SetActive(GameObject go, bool state)
    {
        if (go != null) go.SetActive(state);
    }
}

/// <summary>Lays its children out by name in one column, top down, by their widget sizes.</summary>
public class UITable : MonoBehaviour
{
    public void Reposition()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            list.Add(transform.GetChild(i));
        }
        list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        float y = 0f;
        foreach (Transform t in list)
        {
            UIWidget w = t.GetComponent<UIWidget>();
            float cw = w != null ? w.width : 0f, ch = w != null ? w.height : 0f;
            t.localPosition = new Vector3(cw / 2f, y - ch / 2f, 0f);
            y -= ch;
        }
    }
}

/// <summary>Scroll area (nothing scrolls here).</summary>
public class UIScrollView : MonoBehaviour
{
    public void ResetPosition()
    {
    }
}
