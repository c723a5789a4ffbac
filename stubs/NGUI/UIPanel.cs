// Stand-in for NGUI's UIPanel: keeps its depth, alpha and clipping rectangle. A scroll view moves
// the panel and shifts clipOffset the other way, so the clipped area stays where it is.
using UnityEngine;

public class UIPanel : UIRect
{
    float mAlpha = 1f;

    public int depth;
    public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
    public Vector2 clipOffset;
    // Centre (x, y) and size (z, w) of the clipped area.
    public Vector4 baseClipRegion = new Vector4(0f, 0f, 300f, 200f);
    public Vector2 clipSoftness = new Vector2(4f, 4f);

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public Vector4 clipRange
    {
        get { return baseClipRegion; }
        set { baseClipRegion = value; }
    }

    // The clipped area with the offset applied; without clipping, the whole screen.
    public Vector4 finalClipRegion
    {
        get
        {
            if (clipping == UIDrawCall.Clipping.None)
                return new Vector4(0f, 0f, Screen.width, Screen.height);
            return new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, baseClipRegion.z, baseClipRegion.w);
        }
    }

    public Vector2 GetViewSize()
    {
        Vector4 cr = finalClipRegion;
        return new Vector2(cr.z, cr.w);
    }

    public float width { get { return GetViewSize().x; } }

    public float height { get { return GetViewSize().y; } }

    // The corners of the visible area in world space: bottom-left, top-left, top-right, bottom-right.
    public Vector3[] worldCorners
    {
        get
        {
            Vector4 cr = finalClipRegion;
            float x0 = cr.x - cr.z * 0.5f, x1 = cr.x + cr.z * 0.5f;
            float y0 = cr.y - cr.w * 0.5f, y1 = cr.y + cr.w * 0.5f;
            Transform t = transform;
            return new Vector3[]
            {
                t.TransformPoint(x0, y0, 0f),
                t.TransformPoint(x0, y1, 0f),
                t.TransformPoint(x1, y1, 0f),
                t.TransformPoint(x1, y0, 0f),
            };
        }
    }

    // Whether a rectangle given by four world-space corners overlaps the visible area.
    public bool IsVisible(Vector3 a, Vector3 b, Vector3 c, Vector3 d)
    {
        if (clipping == UIDrawCall.Clipping.None) return true;
        Vector4 cr = finalClipRegion;
        Transform t = transform;
        a = t.InverseTransformPoint(a);
        b = t.InverseTransformPoint(b);
        c = t.InverseTransformPoint(c);
        d = t.InverseTransformPoint(d);
        float minX = Mathf.Min(Mathf.Min(a.x, b.x), Mathf.Min(c.x, d.x));
        float maxX = Mathf.Max(Mathf.Max(a.x, b.x), Mathf.Max(c.x, d.x));
        float minY = Mathf.Min(Mathf.Min(a.y, b.y), Mathf.Min(c.y, d.y));
        float maxY = Mathf.Max(Mathf.Max(a.y, b.y), Mathf.Max(c.y, d.y));
        float hw = cr.z * 0.5f, hh = cr.w * 0.5f;
        return maxX >= cr.x - hw && minX <= cr.x + hw && maxY >= cr.y - hh && minY <= cr.y + hh;
    }
}

// Stand-in for NGUI's UIRoot: only the height the UI is laid out for is read.
public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;
}

// Stand-in for the game's modified NGUI UIAnchor: keeps the side it sticks to and its offset.
public class UIAnchor : MonoBehaviour
{
    public enum Side
    {
        BottomLeft,
        Left,
        TopLeft,
        Top,
        TopRight,
        Right,
        BottomRight,
        Bottom,
        Center,
    }

    public Side side = Side.Center;
    public Vector2 unitOffset;
}
