/*
 * Instantiates copies of a template GameObject under a parent, either at once through Add or
 * spread across frames through AddAsyn, which only queues a task that Update later turns into an
 * object. Each task carries the template, the parent, an optional existing object to reuse and a
 * GameObject callback, and the generic overloads wrap a component-typed callback into that form.
 * Each created or reused object goes into itemList, which GetPoolItem and GetPoolItemAsyn index to
 * reuse earlier items before creating new ones. Update fires createIntervalCallBack after each
 * batch and createCompleteCallBack once the queue empties.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using XLua;

using Object = UnityEngine.Object;

[Hotfix(HotfixFlag.Stateless)]
public class ItemAsynCreater : MonoBehaviour
{

    /// <summary>
    /// 创建节点的父物体
    /// </summary>
    private GameObject _parent;
    /// <summary>
    /// Falls back to this component's own GameObject when no parent has been set.
    /// </summary>
    public GameObject parent
    {
        get
        {
            if (_parent == null)
            {
                return this.gameObject;
            }
            return this._parent;
        }
        set { this._parent = value; }
    }

    private GameObject _itemTemplete;
    /// <summary>
    /// 创建节点的模板
    /// </summary>
    public GameObject itemTemplete
    {
        get { return this._itemTemplete; }
        // The template is deactivated on assignment so it stays hidden, and CreateItem activates
        // each copy itself.
        set
        {
            this._itemTemplete = value;
            if (_itemTemplete != null)
            {
                _itemTemplete.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 创建完成后的回调
    /// </summary>
    public Action createCompleteCallBack;


    /// <summary>
    /// 创建完成后的阶段性回调
    /// </summary>
    public Action createIntervalCallBack;

    /// <summary>
    /// 已创建的节点列表
    /// </summary>
    public List<GameObject> itemList = new List<GameObject>();



    /// <summary>
    /// 创建间隔(单位:帧)
    /// </summary>
    public int interval = 1;

    /// <summary>
    /// 单次创建数量
    /// </summary>
    public int asynCount = 1;

    #region 私有的属性
    /// <summary>
    /// Counts Update calls while tasks are waiting, and is reset to 1 after each batch.
    /// </summary>
    private int frame = 1;
    /// <summary>
    /// 创建的节点任务队列
    /// </summary>
    private Queue<AsynTaskData> itemQueue = new Queue<AsynTaskData>();


    /// <summary>
    /// Set once the UIGrid lookup has run, so a missing UIGrid is looked up only once rather than
    /// on every access.
    /// </summary>
    private bool hasInitGrid;
    private UIGrid _grid;
    #endregion

    /// <summary>
    /// 初始化
    /// </summary>
    private void Awake()
    {

    }

    public virtual void AddAsyn<T>(Action<T> onComplete) where T : Component
    {
        this.AddAsyn((GameObject e) =>
        {
            T arg = e.AddMissingComponent<T>();
            onComplete(arg);
        });
    }

    public virtual void AddAsyn<T>(Action<T, System.Object> onComplete, System.Object data = null) where T : Component
    {
        this.AddAsyn((GameObject e) =>
        {
            T component = e.AddMissingComponent<T>();
            onComplete(component, data);
        });
    }

    /// <summary>
    /// Init runs on the ItemRender only when IsInitial is false, so a reused object is not
    /// initialised again; itemObj, when given, is reused instead of creating a new copy.
    /// </summary>
    public virtual void AddAsyn<T, K>(Action<T, K, int> onComplete, K data, int index, GameObject itemObj = null) where T : ItemRender
    {
        this.AddAsyn((GameObject e) => {
            var component = e.AddMissingComponent<T>();
            if (!component.IsInitial)
            {
                component.Init();
            }
            onComplete(component, data, index);
        },
        itemObj);
    }

    /// <summary>
    /// Template and parent are read now and stored in the task, so changing itemTemplete or parent
    /// afterwards does not affect tasks already queued. Nothing is created until Update dequeues
    /// the task.
    /// </summary>
    protected void AddAsyn(Action<GameObject> onComplete, GameObject itemObj = null)
    {
        AsynTaskData data = new AsynTaskData();
        data.itemTemplate = itemTemplete;
        data.itemObj = itemObj;
        data.parent = parent;
        data.createComplete = onComplete;

        itemQueue.Enqueue(data);

    }

    public virtual T Add<T>() where T : Component
    {
        // Passing no callback makes creation immediate, with the new object returned directly.
        var obj = this.Add(null);
        return obj.AddMissingComponent<T>();
    }

    public virtual void Add<T>(Action<T> onComplete) where T : Component
    {
        this.Add((GameObject e) =>
        {
            T arg = e.AddMissingComponent<T>();
            onComplete(arg);
        });
    }

    public virtual void Add<T>(Action<T, System.Object> onComplete, System.Object data = null) where T : Component
    {
        this.Add((GameObject e) =>
        {
            T component = e.AddMissingComponent<T>();
            onComplete(component, data);
        });
    }

    protected GameObject Add(Action<GameObject> onComplete)
    {
        AsynTaskData data = new AsynTaskData();
        data.itemTemplate = itemTemplete;
        data.parent = parent;
        data.createComplete = onComplete;

        return CreateItem(data);

    }

    protected GameObject CreateItem(AsynTaskData task)
    {
        GameObject item = null;
        // A task whose parent is null is placed under this component's GameObject.
        if (task.parent == null)
        {
            task.parent = this.gameObject;
        }
        if (task.itemObj == null)
        {
            item = NGUITools.AddChild(task.parent, task.itemTemplate);
            itemList.Add(item);
        }
        else
        {

            // An existing object is moved under the task's parent and added to itemList only if
            // not already listed, so reusing the same object twice does not duplicate its entry.
            item = task.itemObj;

            if (task.parent != item.transform.parent)
            {
                item.transform.parent = task.parent.transform;
            }

            if (!itemList.Contains(item))
            {
                itemList.Add(item);
            }
        }
        // Copies of the hidden template start inactive, so each item is activated here before the
        // callback sees it.
        item.SetActive(true);

        if (task.createComplete != null)
        {
            task.createComplete(item);
            // Cleared after the call so the task no longer references the closure.
            task.createComplete = null;
        }
        return item;
    }

    /// <summary>
    /// update
    /// </summary>
    public void Update()
    {
        if (itemQueue.Count == 0)
        {
            return;
        }
        // Creation runs only on Updates where frame is a multiple of interval. With interval 3,
        // frame goes 1, 2, then 3 triggers a batch and resets to 1, giving one batch every third
        // Update while tasks wait.
        if (this.frame % this.interval != 0)
        {
            this.frame++;
            return;
        }
        this.frame = 1;

        // Dequeues at most asynCount tasks: with asynCount 2 and 5 queued, i starts at 2, the loop
        // runs twice and 3 tasks remain.
        int i = Math.Min(asynCount, itemQueue.Count);
        while (--i > -1)
        {
            AsynTaskData task = itemQueue.Dequeue();
            CreateItem(task);
        }
        //单帧创建完成的回调
        if (createIntervalCallBack != null)
        {
            createIntervalCallBack();
        }
        // Both callbacks are cleared once the queue empties, so each registration fires for a
        // single run of queued tasks.
        if (itemQueue.Count == 0)
        {
            createIntervalCallBack = null;
            //全部创建完成的回调
            if (createCompleteCallBack != null)
            {
                createCompleteCallBack();
                createCompleteCallBack = null;
            }

        }
    }

    public void SetItemListActive(bool active)
    {
        foreach (GameObject item in itemList)
        {
            item.SetActive(active);
        }
    }

    public void GetPoolItemAsyn<T>(int index, Action<T> onComplete) where T : Component
    {
        // An index below the list count reuses the existing item and calls back immediately;
        // otherwise one new item is queued and the callback waits for Update.
        if (itemList.Count > index)
        {
            T component = itemList[index].GetComponent<T>();
            component.gameObject.SetActive(true);
            onComplete(component);
        }
        else
        {
            this.AddAsyn<T>((T e) =>
            {
                e.gameObject.SetActive(true);
                onComplete(e);
            });
        }
    }

    public T GetPoolItem<T>(int index) where T : Component
    {
        T component;
        if (itemList.Count > index)
        {
            component = itemList[index].GetComponent<T>();
        }
        else
        {
            // Beyond the list, exactly one new item is created and appended at the end, whatever
            // index was asked for.
            component = Add<T>();
        }
        component.gameObject.SetActive(true);
        return component;
    }

    public void Clear()
    {
        // Only drops references, queued tasks and the completion callback; the created GameObjects
        // stay in the scene.
        itemQueue.Clear();
        itemList.Clear();
        createCompleteCallBack = null;
    }

    /// <summary>
    /// 重新排序
    /// </summary>
    public void Reposition()
    {
        // Does nothing when this GameObject has no UIGrid.
        if (grid != null)
        {
            grid.Reposition();
        }
    }

    public UIGrid grid
    {
        get
        {
            if (!hasInitGrid)
            {
                this._grid = this.GetComponent<UIGrid>();
                this.hasInitGrid = true;
            }
            return _grid;
        }
    }
}
