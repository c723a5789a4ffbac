/*
 * Base MonoBehaviour for list item views: subclasses override UpdateData and Init and find their
 * children by path under this object.
 */
using UnityEngine;

/// <summary>
/// 具有集合功能的UI组件基类
/// </summary>
public class ItemRender : MonoBehaviour
{

    public ItemRender()
	{
	}

    public bool IsInitial
    {
        get;
        set;
    }

    public virtual void UpdateData(object obj)
    {
    }

    /// <summary>
    /// An override must call this base Init for IsInitial to become true.
    /// </summary>
    public virtual void Init()
    {
        IsInitial = true;
    }

    protected GameObject FindChild(string path)
    {
        return NGUITools.FindChild(gameObject, path);
    }

    protected T FindInChild<T>(string path) where T : Component
    {
        return NGUITools.FindInChild<T>(gameObject, path);
    }
}
