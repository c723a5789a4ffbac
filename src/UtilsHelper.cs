using UnityEngine;

/// <summary>
/// Small helpers: parenting a transform with a given local placement, and bit flags kept in a
/// uint.
/// </summary>
public static class UtilsHelper
{
    public static void AddChild(this Transform parent, GameObject child, bool ignoreLayer = true)
    {
        AddChild(parent, child.transform, ignoreLayer);
    }

    /// <summary>
    /// Puts child under parent at the given local scale (one when not given), position and
    /// angles (zero when not given); unless ignoreLayer, the child takes the parent's layer.
    /// </summary>
    public static void AddChild(this Transform parent, Transform child, bool ignoreLayer = true, Vector3? localScale = null,
        Vector3? localPos = null, Vector3? localAngle = null)
    {
        if (parent == null || child == null) return;
        child.parent = parent;
        if (!ignoreLayer) child.gameObject.layer = parent.gameObject.layer;
        child.localScale = localScale ?? Vector3.one;
        child.localPosition = localPos ?? Vector3.zero;
        child.localEulerAngles = localAngle ?? Vector3.zero;
    }

    /// <summary>
    /// As AddChild, but scale, position and angles are in world space (scene nodes).
    /// </summary>
    public static void AddChildW(Transform parent, Transform child, bool active, Vector3 scale, Vector3 pos, Vector3 angle)
    {
        if (parent == null || child == null) return;
        child.parent = parent;
        child.localScale = scale;
        child.position = pos;
        child.eulerAngles = angle;
        child.gameObject.SetActive(active);
    }

    /// <summary>
    /// True when bit index (0 is the lowest) of value is set.
    /// </summary>
    public static bool IsBitOne(uint value, int index)
    {
        return (value & (1u << index)) != 0;
    }

    /// <summary>
    /// value with bit index set or cleared.
    /// </summary>
    public static uint SetBit(uint value, int index, bool one)
    {
        return one ? value | (1u << index) : value & ~(1u << index);
    }
}
