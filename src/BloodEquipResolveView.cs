/*
 * Lists every bag entry of the blood-equipment type in a horizontally scrolling grid, lets the
 * player toggle any number of them, and asks the blood controller to break the chosen ones down.
 * The selection is a list of bag entry ids (PGoods.id, the key of GoodsMode.AllDic). Show redraws
 * the grid from that list, OnItemBtnClick edits it, and ShowBloodClip sums the fragment yield for
 * it. Opening the view empties the selection. A BloodMode update with code 4371 also empties it,
 * while a GoodsMode goods update only prunes it; both then redraw the grid.
 */
using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.module.Blood;
using PCustomDataType;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BloodEquipResolveView : BaseView<BloodEquipResolveView>
{
    /// <summary>
    /// Item id of the blood fragment. Its table row names the yield label, and drop rows carrying
    /// this id are what ShowBloodClip adds up.
    /// </summary>
    private const uint BLOOD_CLIP_ITEM_ID = 900045;
    /// <summary>
    /// Goods type value that marks blood equipment; only bag entries of this type are listed, and
    /// only these may stay selected after a goods update.
    /// </summary>
    private const int BLOOD_EQUIP_TYPE = 8;

    /// <summary>
    /// Selected bag entry ids (PGoods.id, not goodsId). Each id appears at most once because
    /// OnItemBtnClick toggles membership instead of appending.
    /// </summary>
    private List<uint> selectPosList = new List<uint>();

    private Button btn_close;
    private Button btn_OK;
    private UILabel lab_none;
    private GameObject go_title;
    private UILabel lab_title;
    private GameObject temp_const;
    private UIScrollView sv_;
    private UIGrid grid_;
    /// <summary>
    /// Loads the shared goods-selector prefab, so every child path looked up in Init must exist in
    /// that asset.
    /// </summary>
    public override string url
    {
        get { return "UI/Role/BagGoodsSelecterView.assetbundle"; }
    }
    public override ViewLayer layerType
    {
        get { return ViewLayer.MiddleLayer; }
    }
    public override ShowTweenType isShowTween
    {
        get { return ShowTweenType.NORMAL; }
    }

    public override bool isDestroy
    {
        get { return true; }
    }

    private GameObject go_resolve;
    private UILabel lab_bloodClipName;
    private UILabel lab_bloodClipNum;
    private UILabel lab_resolveDesc;

    protected override void Init()
    {
        base.Init();
        this.btn_close = this.FindInChild<Button>("btn_close");
        this.btn_OK = FindInChild<Button>("root/btn_OK");
        this.lab_none = FindInChild<UILabel>("root/lab_none");
        this.go_title = FindChild("root/go_title");
        this.lab_title = FindInChild<UILabel>("root/go_title/lab_title");
        // Template cloned by Show whenever the grid has fewer children than there are entries to
        // list.
        this.temp_const = FindChild("root/temp_const");
        this.sv_ = FindInChild<UIScrollView>("root/list/sv_");
        this.grid_ = FindInChild<UIGrid>("root/list/sv_/grid_");

        this.go_resolve = FindChild("root/go_resolve");
        this.lab_bloodClipName = FindInChild<UILabel>("root/go_resolve/lab_bloodClipName");
        this.lab_bloodClipNum = FindInChild<UILabel>("root/go_resolve/lab_bloodClipNum");
        this.lab_resolveDesc = FindInChild<UILabel>("root/go_resolve/lab_resolveDesc");
    }
    protected override void AfterInit()
    {
        base.AfterInit();
        this.sv_.movement = UIScrollView.Movement.Horizontal;
        // Turns on the fragment-yield panel inside the shared prefab for this view.
        go_resolve.SetActive_EX(true);
        btn_close.onClick = OnClickClose;
        btn_OK.onClick = OnOKBtnClick;
    }
    protected override void DisposeLangText()
    {
        base.DisposeLangText();
        this.lab_title.text = "[62432b]血脉装备分解";
        // Reads the fragment's display name from the item table and falls back to a literal name
        // if the row is missing.
        SysItemVo item_For_BloodClip = BaseDataMgr.instance.GetDataById<SysItemVo>(BLOOD_CLIP_ITEM_ID);
        this.lab_bloodClipName.text = string.Format("[62432b]{0}",item_For_BloodClip != null ? item_For_BloodClip.name : "血脉碎片");
        this.lab_none.text = "[62432b]没有满足条件的物品";

        btn_OK.label.text = "确认分解";
        lab_resolveDesc.text = "[62432b]点击选择要分解的装备(可多选)";
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        // Cleared before ShowBloodClip and Show so that a selection from a previous opening is
        // neither counted nor marked.
        selectPosList.Clear();
        ShowBloodClip();
        Show(true);
    }

    protected override void HandleBeforeCloseView()
    {
        base.HandleBeforeCloseView();
    }

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        // Both models route to the same DataUpdated; CancelUpdateHandler must remove exactly these
        // two handlers.
        Singleton<BloodMode>.Instance.dataUpdated += DataUpdated;
        Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
        Singleton<BloodMode>.Instance.dataUpdated -= DataUpdated;
        Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
    }
    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
        if (sender == Singleton<BloodMode>.Instance)
        {
            switch (code)
            {
                // This BloodMode code drops the whole selection instead of pruning it, then
                // rebuilds the grid.
                case 4371:
                    this.selectPosList.Clear();
                    this.Show(true);
                    break;
                default:
                    break;
            }
        }
        if (sender == Singleton<GoodsMode>.Instance)
        {
            // Keeps the selected entries that still exist and are still blood-type, drops the
            // rest, then redraws so the marks match what survived.
            if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                ClearSelectList();
                this.Show(true);
            }
        }
        // Runs for every update, including unrelated senders and codes, so the yield label always
        // follows the current bag.
        ShowBloodClip();
    }
    /// <summary>
    /// Turns the selection into one key/count pair per bag entry id, using the entry's full stack
    /// count. Ids no longer in AllDic are skipped silently. Example: entries 12 (count 1) and 15
    /// (count 3) become [{12,1},{15,3}]. The selection is not cleared here; it changes only when a
    /// data update arrives.
    /// </summary>
    private void OnOKBtnClick(GameObject go)
    {
        if (this.selectPosList.Count > 0)
        {
            Dictionary<uint, PGoods> allGoodsDic = Singleton<GoodsMode>.Instance.AllDic;
            List<PKeyValue> partsList = new List<PKeyValue>();

            foreach (uint pos in this.selectPosList)
            {
                if (allGoodsDic.ContainsKey(pos))
                {
                    PGoods good = allGoodsDic[pos];

                    // Linear search; if the same id were met twice, its counts would be added into
                    // the existing pair.
                    PKeyValue pk = partsList.Find(x => x.key == good.id);
                    if (pk != null)
                    {
                        pk.val += good.count;
                    }
                    else
                    {
                        partsList.Add(new PKeyValue() { key = good.id, val = good.count });
                    }
                }
            }
            Singleton<BloodControl>.Instance.Request_14_57(partsList);
        }
        else
        {
            // With an empty selection, only an error message is shown and no request is sent.
            MessageManager.ShowError("请选择至少一件要分解的装备");
        }
    }

    /// <summary>
    /// Toggles the clicked entry in the selection and keeps its go_mark child in step. A click on
    /// an object with no container or no GoodsInfo only recomputes the yield.
    /// </summary>
    private void OnItemBtnClick(GameObject go)
    {
        ItemContainer container = go.GetComponent<ItemContainer>();
        if (container != null && container.GoodsInfo != null)
        {
            if (this.selectPosList.Contains(container.GoodsInfo.id))
            {
                go.transform.Find("go_mark").gameObject.SetActive_EX(false);
                this.selectPosList.Remove(container.GoodsInfo.id);
            }
            else
            {
                this.selectPosList.Add(container.GoodsInfo.id);
                go.transform.Find("go_mark").gameObject.SetActive_EX(true);
            }
        }
        ShowBloodClip();
    }

    /// <summary>
    /// For each selected entry still in the bag, it finds the equipment row by goodsId and fetches
    /// the drop rows named by its destroy field. It adds the second column of each row whose first
    /// column is the fragment id. Each entry counts once, whatever its stack size. Example: two
    /// entries whose drops each contain one fragment row of 5 give 10.
    /// </summary>
    private void ShowBloodClip()
    {
        uint bloodClipCount = 0;
        if (selectPosList.Count > 0)
        {
            Dictionary<uint, PGoods> allGoodsDic = Singleton<GoodsMode>.Instance.AllDic;
            foreach (uint pos in this.selectPosList)
            {
                if (allGoodsDic.ContainsKey(pos))
                {
                    PGoods good = allGoodsDic[pos];
                    SysEquipVo sev = com.game.manager.BaseDataMgr.instance.GetDataById<SysEquipVo>(good.goodsId);
                    uint[][] dropIndexes = com.game.manager.BaseDataMgr.instance.GetDropItems((uint)sev.destroy, true);
                    if (dropIndexes != null)
                    {
                        foreach (uint[] item in dropIndexes)
                        {
                            if (item[0] == BLOOD_CLIP_ITEM_ID)
                            {
                                bloodClipCount += item[1];
                            }
                        }
                    }
                }
            }
        }
        // Prefixed with a green colour tag; shows 0 when nothing is selected.
        lab_bloodClipNum.text = "[00ff00]"+bloodClipCount;
    }
    /// <summary>
    /// Walks backwards so that RemoveAt never shifts an index that is still to be visited. A null
    /// AllDic empties the selection outright.
    /// </summary>
    private void ClearSelectList()
    {
        Dictionary<uint, PGoods> goods = Singleton<GoodsMode>.Instance.AllDic;
        if (goods == null)
        {
            selectPosList.Clear();
            return;
        }
        if (this.selectPosList != null)
        {
            for (int i = selectPosList.Count - 1; i >= 0; i--)
            {
                if (!goods.ContainsKey(selectPosList[i]))
                {
                    selectPosList.RemoveAt(i);
                }
                else if (goods[selectPosList[i]].type != BLOOD_EQUIP_TYPE)
                {
                    selectPosList.RemoveAt(i);
                }
            }
        }
    }
    /// <summary>
    /// Uses grid children as a pool. Blood-type entries take existing children in order, the
    /// template is cloned when the children run out, and surplus children are hidden afterwards.
    /// </summary>
    private void Show(bool restSV = true)
    {
        int poolIndex = 0;

        Dictionary<uint, PGoods> goods = Singleton<GoodsMode>.Instance.AllDic;

        if (goods != null)
        {
            // Slot order follows the dictionary's enumeration order.
            foreach (var item in goods)
            {
                if (item.Value.type == BLOOD_EQUIP_TYPE)
                {
                    PGoods good = item.Value;
                    Transform go;
                    if (poolIndex < this.grid_.transform.childCount)
                    {
                        go = this.grid_.transform.GetChild(poolIndex);
                        go.gameObject.SetActive_EX(true);
                    }
                    else
                    {
                        GameObject temp_go = GameObject.Instantiate(this.temp_const);
                        go = temp_go.transform;
                        UtilsHelper.AddChild(this.grid_.transform, go, true);
                    }
                    poolIndex++;

                    // AddMissingComponent keeps a single container on a reused child. Every field
                    // is set again on each pass because a pooled child may have shown a different
                    // entry before.
                    ItemContainer container = go.gameObject.AddMissingComponent<ItemContainer>();
                    container.initContainer();
                    container.setGoods(good.goodsId, good.id, true);
                    container.GoodsInfo = good;
                    container.SetBind(good.bind);
                    container.updateGoodsSprite();
                    // The icon is given a higher depth than the quality frame (1004 over 1003), so
                    // NGUI draws it on top.
                    container.FindInChild<UISprite>("icon").depth = 1004;
                    UISprite sp = container.FindInChild<UISprite>("pzk");
                    sp.depth = 1003;
                    sp.SetDimensions(70, 70);
                    container.FindChild("refine").SetActive(false);
                    container.isEnabled = true;
                    // Broken items are left with whatever mask colour the container already has.
                    if (!container.IsBroken)
                    {
                        container.setMaskColor(Color.white);
                    }
                    // The mark is restored from the selection, so a redraw keeps the player's
                    // choices visible.
                    go.transform.Find("go_mark").gameObject.SetActive_EX(this.selectPosList.Contains(good.id));
                    // Assigned rather than added, so repeated calls to Show never stack click
                    // handlers.
                    go.gameObject.GetComponent<Button>().onClick = this.OnItemBtnClick;
                }
            }
        }

        // Hides children from the end down to the first unused slot.
        int end = this.grid_.transform.childCount;
        while (poolIndex < end)
        {
            this.grid_.transform.GetChild(--end).gameObject.SetActive_EX(false);
        }
        grid_.Reposition();
        // The empty-state label shows only when no entry was listed.
        lab_none.gameObject.SetActive_EX(poolIndex == 0);
    }
}
