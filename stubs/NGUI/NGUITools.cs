// Stand-in for the game's modified NGUI NGUITools: the static helpers the game calls to find,
// add, show and hide UI objects.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
    // The component T on the object at path ('/'-separated) under root; a null or empty path
    // means root itself. Null when the object or the component is missing.
    public static T FindInChild<T>(GameObject root, string path = null) where T : Component
    {
        GameObject go = FindChild(root, path);
        if (go == null) return null;
        return go.GetComponent<T>();
    }

    // The object at path ('/'-separated) under root; a null or empty path means root itself.
    public static GameObject FindChild(GameObject root, string path)
    {
        if (root == null) return null;
        if (string.IsNullOrEmpty(path)) return root;
        Transform t = root.transform.Find(path);
        return t != null ? t.gameObject : null;
    }

    // A new empty object under parent.
    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject();
        Attach(parent, go);
        return go;
    }

    // A copy of prefab under parent, at the parent's origin with unit scale and the parent's layer.
    // Under a placeholder parent a missing prefab gives a blank placeholder row, as the missing art's
    // template row would be.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        if (prefab == null && parent != null && parent.isPlaceholder) prefab = GameObject.CreatePlaceholder("GameObject");
        GameObject go = Object.Instantiate(prefab);
        Attach(parent, go);
        return go;
    }

    static void Attach(GameObject parent, GameObject go)
    {
        if (go == null || parent == null) return;
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
    }

    // The child at index of parent; missing children up to index are made as copies of the first
    // child, named by their index. A placeholder parent without children makes a blank first one.
    public static GameObject AddMissingChild(GameObject parent, int index)
    {
        Transform t = parent.transform;
        if (t.childCount == 0 && parent.isPlaceholder) t.Find("0");
        while (t.childCount <= index)
        {
            GameObject template = t.GetChild(0).gameObject;
            GameObject go = AddChild(parent, template);
            go.name = (t.childCount - 1).ToString();
            go.transform.localPosition = template.transform.localPosition;
            go.transform.localScale = template.transform.localScale;
        }
        return t.GetChild(index).gameObject;
    }

    public static T AddMissingComponent<T>(GameObject go) where T : Component
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        return comp;
    }

    public static void RemoveComponent<T>(GameObject go) where T : Component
    {
        if (go == null) return;
        T comp = GetExisting<T>(go);
        if (comp != null) Object.Destroy(comp);
    }

    // The component T the object has, or null. Unlike GetComponent, never adds a blank one to a
    // placeholder object.
    internal static T GetExisting<T>(GameObject go) where T : Component
    {
        T[] comps = go.GetComponents<T>();
        return comps.Length > 0 ? comps[0] : null;
    }

    public static void SetActive(GameObject go, bool state)
    {
        if (go != null) go.SetActive(state);
    }

    public static void SetActive(Component comp, bool state)
    {
        if (comp != null) comp.gameObject.SetActive(state);
    }

    public static bool GetActive(GameObject go)
    {
        return go != null && go.activeInHierarchy;
    }

    // Sets the layer of go and of everything under it.
    public static void SetLayer(GameObject go, int layer)
    {
        if (go == null) return;
        go.layer = layer;
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; ++i)
            SetLayer(t.GetChild(i).gameObject, layer);
    }

    // A disabled button keeps its look greyed and its collider off, so it takes no click.
    public static void SetButtonEnabled(Component btn, bool enabled)
    {
        if (btn == null) return;
        Collider col = GetExisting<Collider>(btn.gameObject);
        if (col != null) col.enabled = enabled;
        foreach (UISprite sp in btn.GetComponentsInChildren<UISprite>(true))
            sp.IsGray = !enabled;
    }

    public static void SetSpriteGray(UISprite sprite, bool gray)
    {
        if (sprite != null) sprite.IsGray = gray;
    }

    public static int GetActiveChildrenCount(GameObject go)
    {
        int count = 0;
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; ++i)
            if (t.GetChild(i).gameObject.activeSelf) ++count;
        return count;
    }

    // The direct children of go, in order.
    public static List<GameObject> GetChildren(GameObject go)
    {
        List<GameObject> list = new List<GameObject>();
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; ++i)
            list.Add(t.GetChild(i).gameObject);
        return list;
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        Transform t = go.transform;
        while (t != null)
        {
            T comp = GetExisting<T>(t.gameObject);
            if (comp != null) return comp;
            t = t.parent;
        }
        return null;
    }

    // The first camera that draws the layer.
    public static Camera FindCameraForLayer(int layer)
    {
        int mask = 1 << layer;
        foreach (Camera cam in Object.FindObjectsOfType<Camera>())
            if ((cam.cullingMask & mask) != 0) return cam;
        return null;
    }

    // Reads "rrggbb" (hex) at offset as an opaque colour.
    public static Color ParseColor(string text, int offset)
    {
        int r = System.Convert.ToInt32(text.Substring(offset, 2), 16);
        int g = System.Convert.ToInt32(text.Substring(offset + 2, 2), 16);
        int b = System.Convert.ToInt32(text.Substring(offset + 4, 2), 16);
        return new Color(r / 255f, g / 255f, b / 255f);
    }
}

// Widget bounds for the layout code of this stand-in (scroll view, table).
static class NGUIMath
{
    // The rectangles of the active widgets under content, in relativeTo's space.
    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
    {
        bool any = false;
        Bounds b = new Bounds(Vector3.zero, Vector3.zero);
        foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>())
        {
            Vector2 p = w.pivotOffset;
            Vector3 min = new Vector3(-p.x * w.width, -p.y * w.height, 0f);
            Vector3 max = new Vector3(min.x + w.width, min.y + w.height, 0f);
            Vector3 a = relativeTo.InverseTransformPoint(w.transform.TransformPoint(min));
            Vector3 c = relativeTo.InverseTransformPoint(w.transform.TransformPoint(max));
            if (!any)
            {
                b = new Bounds(a, Vector3.zero);
                any = true;
            }
            else b.Encapsulate(a);
            b.Encapsulate(c);
        }
        return b;
    }
}
