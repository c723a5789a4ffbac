using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The GameObject and Component extensions views use to find and set up their widgets. Paths are
/// '/'-separated and relative to the object; no path means the object itself.
/// </summary>
public static partial class ExtendUtils
{
    public static T FindInChild<T>(this GameObject go, string path = null) where T : Component
    {
        return NGUITools.FindInChild<T>(go, path);
    }

    public static T FindInChild<T>(this Component comp, string path = null) where T : Component
    {
        return comp != null ? NGUITools.FindInChild<T>(comp.gameObject, path) : null;
    }

    public static GameObject FindChild(this GameObject go, string path)
    {
        return NGUITools.FindChild(go, path);
    }

    public static GameObject FindChild(this Component comp, string path)
    {
        return comp != null ? NGUITools.FindChild(comp.gameObject, path) : null;
    }

    /// <summary>
    /// Shows or hides the component's GameObject.
    /// </summary>
    public static void SetActive(this Component comp, bool vis)
    {
        NGUITools.SetActive(comp, vis);
    }

    public static bool GetActive(this GameObject go)
    {
        return NGUITools.GetActive(go);
    }

    public static T AddMissingComponent<T>(this GameObject go) where T : Component
    {
        return NGUITools.AddMissingComponent<T>(go);
    }

    public static T AddMissingComponent<T>(this Component comp) where T : Component
    {
        return NGUITools.AddMissingComponent<T>(comp.gameObject);
    }

    public static void RemoveComponent<T>(this GameObject go) where T : Component
    {
        NGUITools.RemoveComponent<T>(go);
    }

    public static List<GameObject> GetChildren(this GameObject go)
    {
        return NGUITools.GetChildren(go);
    }

    public static GameObject AddMissingChild(this GameObject go, int index)
    {
        return NGUITools.AddMissingChild(go, index);
    }

    public static void SetLayer(this GameObject go, int layer)
    {
        NGUITools.SetLayer(go, layer);
    }
}
