// Stand-in for the game's modified NGUI UIGrid and UITable: containers that place their children
// in order (cells of cellWidth x cellHeight for the grid, stacked by size for the table) on
// Reposition, on Start, and in the Update after repositionNow is set.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
        CellSnap,
        // Columns of maxPerLine rows (one row when maxPerLine is 0), filled top to bottom.
        FixedRows,
    }

    public delegate void OnReposition();

    public Arrangement arrangement = Arrangement.Horizontal;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    // Cells per line (0: no limit).
    public int maxPerLine;
    // Children in name order instead of child order.
    public bool sorted;
    public bool animateSmoothly;
    public bool repositionNow;
    public OnReposition onReposition;

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (repositionNow) Reposition();
    }

    // The children to place: in child order, or by name when sorted; inactive ones skipped.
    List<Transform> GetChildList()
    {
        Transform t = transform;
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform c = t.GetChild(i);
            if (c.gameObject.activeSelf) list.Add(c);
        }
        if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        return list;
    }

    public void Reposition()
    {
        repositionNow = false;
        List<Transform> list = GetChildList();
        for (int i = 0; i < list.Count; ++i)
        {
            Transform c = list[i];
            Vector3 pos = c.localPosition;
            switch (arrangement)
            {
                case Arrangement.Horizontal:
                    {
                        int x = maxPerLine > 0 ? i % maxPerLine : i;
                        int y = maxPerLine > 0 ? i / maxPerLine : 0;
                        pos = new Vector3(cellWidth * x, -cellHeight * y, pos.z);
                        break;
                    }
                case Arrangement.Vertical:
                    {
                        int x = maxPerLine > 0 ? i / maxPerLine : 0;
                        int y = maxPerLine > 0 ? i % maxPerLine : i;
                        pos = new Vector3(cellWidth * x, -cellHeight * y, pos.z);
                        break;
                    }
                case Arrangement.FixedRows:
                    {
                        int rows = maxPerLine > 0 ? maxPerLine : 1;
                        pos = new Vector3(cellWidth * (i / rows), -cellHeight * (i % rows), pos.z);
                        break;
                    }
                case Arrangement.CellSnap:
                    if (cellWidth > 0f) pos.x = Mathf.Round(pos.x / cellWidth) * cellWidth;
                    if (cellHeight > 0f) pos.y = Mathf.Round(pos.y / cellHeight) * cellHeight;
                    break;
            }
            c.localPosition = pos;
        }
        if (onReposition != null) onReposition();
    }
}

public class UITable : UIWidgetContainer
{
    public delegate void OnReposition();

    public Vector2 padding = Vector2.zero;
    public bool repositionNow;
    public OnReposition onReposition;

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (repositionNow) Reposition();
    }

    // Stacks the active children downward in child order, each as tall as the widgets under it,
    // with padding around every child.
    public void Reposition()
    {
        repositionNow = false;
        Transform t = transform;
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform c = t.GetChild(i);
            if (c.gameObject.activeSelf) list.Add(c);
        }
        float y = 0f;
        foreach (Transform c in list)
        {
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(c, c);
            Vector3 pos = c.localPosition;
            pos.x = padding.x - b.min.x;
            pos.y = y - padding.y - b.max.y;
            c.localPosition = pos;
            y -= b.size.y + padding.y * 2f;
        }
        if (onReposition != null) onReposition();
    }
}
