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

/// <summary>Lays its children out by name: rows of 'columns' (0 = one row), widget sizes plus padding.</summary>
public class UITable : MonoBehaviour
{
    public int columns = 1;
    public Vector2 padding;

    public void Reposition()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            list.Add(transform.GetChild(i));
        }
        list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        float x = 0f, y = 0f, rowHeight = 0f;
        for (int i = 0; i < list.Count; i++)
        {
            UIWidget w = list[i].GetComponent<UIWidget>();
            float cw = w != null ? w.width : 0f, ch = w != null ? w.height : 0f;
            list[i].localPosition = new Vector3(x + cw / 2f, y - ch / 2f, 0f);
            x += cw + padding.x;
            rowHeight = System.Math.Max(rowHeight, ch);
            if (columns > 0 && (i + 1) % columns == 0)
            {
                x = 0f;
                y -= rowHeight + padding.y;
                rowHeight = 0f;
            }
        }
    }
}

/// <summary>Scroll area: keeps its drag amount (0,0 = top left).</summary>
public class UIScrollView : MonoBehaviour
{
    public Vector2 dragAmount;

    public void ResetPosition()
    {
        dragAmount = new Vector2(0f, 0f);
    }
}
