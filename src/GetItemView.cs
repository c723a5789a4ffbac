/*
 * Shows queued goods (PGoods) as short floating labels, released one at a time. SetPGoods adds
 * goods to a queue, and Update moves one every 0.4 seconds into a pooled GetItemit row, which
 * drifts upward and then hides itself. Once the queue is empty and no row is active, the view
 * closes, and closing empties the queue and hides all rows. Goods are neither queued nor shown
 * while GoodsControl is still on its first goods update.
 */
using com.game;
using com.game.module;
using com.game.module.battle;
using com.game.module.loading;
using com.game.module.map;
using com.game.module.test;
using com.game.module.TurnPlate;
using com.game.module.Warehouse;
using Com.Game.Module.Role;
using PCustomDataType;
using System.Collections.Generic;
using UnityEngine;

internal class GetItemView : BaseView<GetItemView>
{
    private ItemContainer item;
    private UILabel labName;
    private Queue<PGoods> items = new Queue<PGoods>();
    private List<GetItemit> itemObjs = new List<GetItemit>();
    private GameObject itemMode;
    /// <summary>
    /// When set, OpenView discards the pending goods instead of opening.
    /// </summary>
    public static bool CanNotOpen;
    private float nextTime;

    /// <summary>
    /// Returns at once while the map is changing scene, so neither the queue nor the close check
    /// advance until the change ends.
    /// </summary>
    public override void Update()
    {
        if (Singleton<MapMode>.Instance.IsChangingScene)
        {
            return;
        }
        bool busy = false;
        if (this.items.Count > 0)
        {
            busy = true;
            if (Time.time > this.nextTime)
            {
                // Throttles to one release per 0.4 seconds; e.g. three queued goods appear at
                // about t, t+0.4 and t+0.8.
                this.nextTime = Time.time + 0.4f;
                // Reuses the first inactive row and clones itemMode only when every pooled row is
                // active, so the pool grows to the largest number of rows visible at once.
                GetItemit item = this.itemObjs.Find(delegate (GetItemit it) {
                    return !it.gameObject.activeSelf;
                });
                if (item == null)
                {
                    GameObject go = NGUITools.AddChild(base.gameObject, this.itemMode);
                    go.transform.localPosition = this.itemMode.transform.localPosition;
                    item = NGUITools.AddMissingComponent<GetItemit>(go);
                    this.itemObjs.Add(item);
                }
                item.SetPGood(this.items.Dequeue(), this.itemMode.transform.localPosition);
            }
        }
        // The view stays open while any row is still rising, even after the queue is drained; the
        // truthiness check also skips rows whose objects were destroyed.
        foreach (GetItemit it in this.itemObjs)
        {
            if (it && it.gameObject.activeSelf)
            {
                busy = true;
                break;
            }
        }
        if (!busy)
        {
            this.CloseView();
        }
    }

    public override string url
    {
        get
        {
            return "UI/GetItem/GetItemView.assetbundle";
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.TopLayer;
        }
    }

    public override ViewType viewType
    {
        get
        {
            return ViewType.CityView;
        }
    }

    public override bool isDestroy
    {
        get
        {
            return false;
        }
    }
    protected override void Init()
    {
        this.itemMode = base.FindChild("obj");
        this.itemMode.SetActive(false);
    }

    public override void OpenView()
    {
        // Both clearing branches drop the pending goods instead of showing them. The last branch
        // opens only when the view is not already open, so repeated calls while open do nothing.
        if (((Singleton<WarehouseView>.Instance.IsOpened || Singleton<GiftLuckyRouletteView>.Instance.IsOpened) || Singleton<StartLoadingView>.Instance.IsOpened) || CanNotOpen)
        {
            this.items.Clear();
        }
        else if (Singleton<MapMode>.Instance.IsChangingScene)
        {
            this.items.Clear();
        }
        else if (!Singleton<GoodsControl>.Instance.isFirstUpdateGoodsInfo && !base.IsOpened)
        {
            base.OpenView();
        }
    }

    protected override void HandleBeforeCloseView()
    {
        base.HandleBeforeCloseView();
        this.ClearPGoods();
    }

    public void SetPGoods(PGoods pGood)
    {
        if (!Singleton<GoodsControl>.Instance.isFirstUpdateGoodsInfo)
        {
            // Caps the queue at 11: at 11 the oldest is dropped before enqueueing, so it stays at
            // 11; at 10 nothing is dropped and it becomes 11.
            if (this.items.Count > 10)
            {
                this.items.Dequeue();
            }
            this.items.Enqueue(pGood);
        }
    }

    public void ClearPGoods()
    {
        this.items.Clear();
        foreach (GetItemit it in this.itemObjs)
        {
            it.gameObject.SetActive(false);
        }
    }
}
internal class GetItemit : MonoBehaviour
{
    private ItemContainer item;
    private UILabel labName;
    private bool isInit;

    private void init()
    {
        // Runs on first use only, because rows are cloned lazily and then reused many times.
        this.item = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(base.gameObject, "item")).initContainer();
        this.item.setTipsActive(false);
        this.labName = NGUITools.FindInChild<UILabel>(base.gameObject, "name");
        this.isInit = true;
    }

    public void SetPGood(PCustomDataType.PGoods pGood, Vector3 position)
    {
        if (!this.isInit)
        {
            this.init();
        }
        base.gameObject.transform.localPosition = position;
        base.gameObject.SetActive(true);
        this.item.setGoods(pGood.goodsId, 0, true);
        this.item.SetBind(pGood.bind);
        this.item.updateGoodsSprite();
        string name;
        string colorCode;
        com.game.consts.GoodsConst.GetNameColor(pGood.goodsId, out name, out colorCode);
        // [-] ends the NGUI colour that colorCode starts, so only the name is coloured; e.g. a
        // count of 5 ends the text with X5.
        this.labName.text = colorCode + name + "[-]" + "X" + pGood.count;
    }

    private void Update()
    {
        // Rises 100 units per second and hides once local y passes 50; from y = 0 that takes about
        // half a second, after which Update in GetItemView can reuse the row.
        if (base.gameObject.activeInHierarchy)
        {
            base.gameObject.transform.localPosition = new Vector3(base.gameObject.transform.localPosition.x, base.gameObject.transform.localPosition.y + (100f * Time.deltaTime), base.gameObject.transform.localPosition.z);
            if (base.gameObject.transform.localPosition.y > 50f)
            {
                base.gameObject.SetActive(false);
            }
        }
    }
}
