using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Extension helpers for views: a null-safe SetActive, scroll-view reset and move, and the grid
/// filler (GFLoader) that makes one item a data row from a template. The GameObject and Component
/// extensions views use to find and set up their widgets take '/'-separated paths relative to
/// the object; no path means the object itself.
/// </summary>
public static class ExtendUtils
{
    /// <summary>
    /// Sets the active flag only when go exists and the flag differs.
    /// </summary>
    public static void SetActive_EX(this GameObject go, bool active)
    {
        if (go != null && go.activeSelf != active)
        {
            go.SetActive(active);
        }
    }

    /// <summary>
    /// A copy of prefab made a child of parent (NGUITools.AddChild).
    /// </summary>
    public static GameObject AddChild(this GameObject parent, GameObject prefab)
    {
        return NGUITools.AddChild(parent, prefab);
    }

    /// <summary>
    /// Back to the start of the content.
    /// </summary>
    public static void _Reset_(this UIScrollView sv)
    {
        if (sv == null) return;
        sv.ResetPosition();
    }

    /// <summary>
    /// Back to the start of the content, then the panel placed at pos.
    /// </summary>
    public static void _Reset_(this UIScrollView sv, Vector3 pos)
    {
        if (sv == null) return;
        sv.ResetPosition();
        sv.transform.localPosition = pos;
        sv.panel.clipOffset = new Vector2(-pos.x, -pos.y);
    }

    /// <summary>
    /// Springs the panel to pos; a larger strength gets there sooner.
    /// </summary>
    public static void _MoveTo(this UIScrollView sv, Vector3 pos, float strength = 8f)
    {
        if (sv == null) return;
        SpringPanel.Begin(sv.gameObject, pos, strength);
    }

    /// <summary>
    /// The grid's filler, made or found again: count items from template (the first at
    /// firstIndex), perStep of them a frame.
    /// </summary>
    public static GFLoader BuildGFLoader(this GameObject grid, GameObject template, int count, int firstIndex = 0, int perStep = 1,
        Action<GameObject, int, int, bool> onItemCreateHander = null, Action onCompleteHandler = null)
    {
        GFLoader loader = grid.GetComponent<GFLoader>();
        if (loader == null)
        {
            loader = grid.AddComponent<GFLoader>();
        }
        loader.Setup(template, count, firstIndex, perStep, onItemCreateHander, onCompleteHandler);
        return loader;
    }

    /// <summary>
    /// Destroys the items a filler made on this grid, and the filler.
    /// </summary>
    public static void RecycleGFLoader(this GameObject grid)
    {
        GFLoader loader = grid != null ? grid.GetComponent<GFLoader>() : null;
        if (loader == null) return;
        loader.Recycle();
        // At once, so a filler built again in the same frame is a new one.
        UnityEngine.Object.DestroyImmediate(loader);
    }

    /// <summary>
    /// The colour and config-string helpers of ColorConst and StringUtils, in the extension form
    /// some callers use.
    /// </summary>
    public static string GreenText(this string str)
    {
        return com.game.consts.ColorConst.GreenText(str);
    }

    public static string RedText(this string str)
    {
        return com.game.consts.ColorConst.RedText(str);
    }

    public static int[][] GetArrayStringToInt2(this string str)
    {
        return com.game.utils.StringUtils.GetArrayStringToInt2(str);
    }

    public static int[][][] GetArrayStringToInt3(this string str)
    {
        return com.game.utils.StringUtils.GetArrayStringToInt3(str);
    }

    public static int[] GetStringToInt(this string str)
    {
        return com.game.utils.StringUtils.GetStringToInt(str);
    }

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

    /// <summary>
    /// Extension form of GameUtils.CreateItemrenders: fills the grid with one T per data row.
    /// </summary>
    public static void CreateItemrenders<T, K>(this UIGrid grid, List<K> dataList, Action<T, K, int> InitCallBack, GameObject itemTemplete = null, int asynCount = int.MaxValue,
        int minCount = 0, Action OnCreateComplete = null, int interval = 1, bool immediately = true) where T : ItemRender
    {
        Assets.Scripts.com.game.utils.GameUtils.CreateItemrenders<T, K>(grid, dataList, InitCallBack, itemTemplete, asynCount, minCount, OnCreateComplete, interval, immediately);
    }
}

/// <summary>
/// Fills a grid from a template: after Boot, perStep items a frame are made (or reused) and each
/// is handed to the item callback with its data index, the first index and whether it was just
/// made (so the caller repositions the grid and hooks its handlers). The completion callback runs
/// once every item is shown. Items past count are hidden.
/// </summary>
public class GFLoader : MonoBehaviour
{
    private GameObject template;
    private int count;
    private int firstIndex;
    private int perStep;
    private Action<GameObject, int, int, bool> onItem;
    private Action onComplete;
    private readonly List<GameObject> items = new List<GameObject>();
    private int next = -1;
    private bool reposition;

    public void Setup(GameObject template, int count, int firstIndex, int perStep, Action<GameObject, int, int, bool> onItem, Action onComplete)
    {
        this.template = template;
        this.count = count < 0 ? 0 : count;
        this.firstIndex = firstIndex;
        this.perStep = perStep < 1 ? 1 : perStep;
        this.onItem = onItem;
        this.onComplete = onComplete;
        next = -1;
    }

    /// <summary>
    /// Starts filling. With reposition, items that already exist are reported as new, so the
    /// caller lays them out again.
    /// </summary>
    public void Boot(bool reposition = true)
    {
        this.reposition = reposition;
        for (int i = count; i < items.Count; i++)
        {
            ExtendUtils.SetActive_EX(items[i], false);
        }
        if (template != null) ExtendUtils.SetActive_EX(template, false);
        next = 0;
        Step();
    }

    private void Update()
    {
        Step();
    }

    private void Step()
    {
        if (next < 0) return;
        int end = Math.Min(count, next + perStep);
        for (; next < end; next++)
        {
            bool made = false;
            GameObject go;
            if (next < items.Count && items[next] != null)
            {
                go = items[next];
            }
            else
            {
                go = UnityEngine.Object.Instantiate(template);
                go.transform.parent = transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                if (next < items.Count) items[next] = go; else items.Add(go);
                made = true;
            }
            go.name = next.ToString();
            ExtendUtils.SetActive_EX(go, true);
            if (onItem != null) onItem(go, next, firstIndex, made || reposition);
        }
        if (next >= count)
        {
            next = -1;
            if (onComplete != null) onComplete();
        }
    }

    public void Recycle()
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i] != null) UnityEngine.Object.Destroy(items[i]);
        }
        items.Clear();
        next = -1;
    }
}
