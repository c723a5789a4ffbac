/*
 * Shows the blood equipment worn in one slot, the item it combines into, and the consumable slots
 * that the combine needs, then sends the combine request. Opening or UpdatePos looks up the worn
 * PGoods by slot, and Show renders it. Show also loads the combine config that OnCompoundBtnClick
 * and the slot handlers read. For type 3 recipes the player fills slots by hand through a selecter
 * view or the one-key button, and the picks go into curConstList. Type 4 recipes show a fixed item
 * with its have/need count. Each refresh from BloodMode with the matching code re-reads the slot
 * and redraws.
 */
using Assets.Scripts.com.game.module.Blood;
using Assets.Scripts.com.game.module.BloodRuin;
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Role;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using PCustomDataType;
using System;
using System.Collections.Generic;
using UnityEngine;

public class BloodEquipCompoundView : BaseView<BloodEquipCompoundView>
{
    private GameObject go_root;
    private GameObject go_can;
    /// <summary>
    /// Consumables picked for type 3 recipes, indexed by slot position: key holds the bag instance
    /// id and val the goods template id, with val 0 meaning an empty slot.
    /// </summary>
    private List<PKeyValue> curConstList = new List<PKeyValue>();
    private GameObject go_nextEquip;
    private GameObject temp_nextEquip;
    private UILabel lab_nextEquipName;
    private Button btn_Compound;
    private GameObject go_const;
    private GameObject temp_goods;
    private UIGrid grid_const;
    private UILabel lab_constTitle;
    private Button btn_OnKey;
    private Button btn_Compound__;
    private GameObject go_curEquip;
    private GameObject temp_curEquip;
    private UILabel lab_curEquipName;
    private GameObject go_none;
    private UILabel lab_none;
    private GameObject temp_none;
    private UILabel lab_pos;

    /// <summary>
    /// Slot currently shown; reset to 0 on close.
    /// </summary>
    private byte pos;
    private PGoods goods;
    /// <summary>
    /// Combine config of the worn item, set by Show; null when the item has no combine entry, which
    /// also hides go_can.
    /// </summary>
    private SysBloodEquipCombine combineVo;

    public override bool IsLazyUI
    {
        get
        {
            return true;
        }
    }

    protected override void Init()
    {
        base.Init();

        go_root = FindChild("go_root");
        go_can = FindChild("go_root/go_can");
        go_nextEquip = FindChild("go_root/go_can/go_nextEquip");
        temp_nextEquip = FindChild("go_root/go_can/go_nextEquip/temp_nextEquip");
        lab_nextEquipName = FindInChild<UILabel>("go_root/go_can/go_nextEquip/lab_nextEquipName");
        btn_Compound = FindInChild<Button>("go_root/go_can/btn_Compound");
        go_const = FindChild("go_root/go_can/go_const");
        temp_goods = FindChild("go_root/go_can/go_const/temp_goods");
        temp_goods.SetActive(false);
        grid_const = FindInChild<UIGrid>("go_root/go_can/go_const/grid_const");
        lab_constTitle = FindInChild<UILabel>("go_root/go_can/go_const/title/lab_constTitle");
        btn_OnKey = FindInChild<Button>("go_root/go_can/btn_OnKey");
        btn_Compound__ = FindInChild<Button>("go_root/go_can/btn_Compound__");
        go_curEquip = FindChild("go_root/go_curEquip");
        temp_curEquip = FindChild("go_root/go_curEquip/temp_curEquip");
        lab_curEquipName = FindInChild<UILabel>("go_root/go_curEquip/lab_curEquipName");

        go_none = FindChild("go_none");
        lab_none = NGUITools.FindInChild<UILabel>(go_none, "lab_none");
        temp_none = NGUITools.FindChild(go_none, "temp_none");
        lab_pos = NGUITools.FindInChild<UILabel>(go_none, "lab_pos");
    }

    protected override void AfterInit()
    {
        base.AfterInit();
        btn_OnKey.onClick = OnOneKeyBtnClick;
        // Both compound buttons share one handler; Show makes only one of them visible, depending
        // on the recipe type.
        btn_Compound.onClick = btn_Compound__.onClick = OnCompoundBtnClick;
    }

    protected override void DisposeLangText()
    {
        base.DisposeLangText();

        lab_constTitle.text = "[fff5df]合成需消耗4阶同部位装备";
        lab_none.text = "[ffffff]暂未佩戴";
    }

    private PGoods Get(byte pos)
    {
        List<PGoods> list = Singleton<BloodMode>.Instance.equipList;
        // Returns the first equipped item whose pos matches, or null if BloodMode has no list yet
        // or nothing is worn there.
        if (list != null) return list.Find(x => x.pos == pos);
        return null;
    }

    public void OpenView(byte pos)
    {
        this.pos = pos;
        OpenView();
    }

    public void UpdatePos(byte pos)
    {
        this.pos = pos;
        // Switching slot drops the previous slot's picks so they are not applied to another
        // recipe.
        curConstList.Clear();
        goods = Get(pos);
        Show();
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        // curConstList is not cleared here; it is cleared on close and in UpdatePos.
        goods = Get(pos);
        Show();
    }

    protected override void HandleBeforeCloseView()
    {
        curConstList.Clear();
        pos = 0;
        combineVo = null;
        base.HandleBeforeCloseView();
    }

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        // A new delegate over the same method compares equal, so the matching -= in
        // CancelUpdateHandler removes this subscription.
        Singleton<BloodMode>.Instance.dataUpdated += new DataUpateHandler(DataUpdated);
    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
        Singleton<BloodMode>.Instance.dataUpdated -= new DataUpateHandler(DataUpdated);
    }

    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
        // Only code 4369 from BloodMode triggers a redraw; the current picks in curConstList are
        // kept.
        if (sender == Singleton<BloodMode>.Instance && code == 4369)
        {
            goods = Get(pos);
            Show();
        }
    }

    private void OnOneKeyBtnClick(GameObject go)
    {
        if (combineVo != null && combineVo.type == 3 && combineVo.formula != null)
        {
            // Rebuilds the picks from scratch. For every formula entry, each bag item with that
            // goods id is appended in dictionary order, so one entry can add several pairs or
            // none.
            curConstList.Clear();
            foreach (var item in combineVo.formula)
            {
                foreach (var goodsInfo in Singleton<GoodsMode>.Instance.AllDic.Values)
                {
                    if (goodsInfo.goodsId == item[0])
                    {
                        PKeyValue pair = new PKeyValue() { key = goodsInfo.id, val = goodsInfo.goodsId };
                        curConstList.Add(pair);
                    }
                }
            }
            Show();
            // Compares the number of pairs with the number of formula entries, not with the summed
            // required counts. For example, formula [[A,2],[B,1]] with one A and one B in the bag
            // gives 2 pairs, so no error is shown.
            if (curConstList.Count < combineVo.formula.Length)
            {
                MessageManager.ShowError("缺少满足条件的物品");
            }
        }
    }

    private void OnCompoundBtnClick(GameObject go)
    {
        // With nothing worn the click does nothing. With no combine config the checks are skipped
        // and the request is sent directly.
        if (goods != null)
        {
            if (combineVo != null)
            {
                if (combineVo.type == 3)
                {
                    if (combineVo.formula != null)
                    {
                        // flag stays true only if there are at least as many picks as formula
                        // entries, no pick is empty (val 0), and there are at least as many picks
                        // as the summed required counts.
                        bool flag = true;
                        if (curConstList.Count < combineVo.formula.Length)
                        {
                            flag = false;
                        }
                        foreach (PKeyValue goods2 in curConstList)
                        {
                            if (goods2.val == 0)
                            {
                                flag = false;
                                break;
                            }
                        }

                        // Sums the second value of each formula entry. For example, [[A,2],[B,1]]
                        // needs 3 picks, so 2 filled slots fail.
                        uint count = 0;
                        foreach (var item in combineVo.formula)
                        {
                            count += item[1];
                        }
                        if (curConstList.Count < count)
                        {
                            flag = false;
                        }

                        if (!flag)
                        {
                            MessageManager.ShowError("还有消耗品未放置");
                            return;
                        }

                        // After the slots pass, the bag is checked per formula entry. The first
                        // item short of its count opens the where-to-get view for that item and
                        // aborts.
                        foreach (var item in combineVo.formula)
                        {
                            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(item[0]) < item[1])
                            {
                                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(item[0]);
                                return;
                            }
                        }
                    }
                }
                else if (combineVo.type == 4)
                {
                    // Type 4 recipes have no hand-picked slots, so only the stock per formula
                    // entry is checked, using GetGoodsNum instead of the bag count.
                    foreach (var item in combineVo.formula)
                    {
                        int count = Singleton<GoodsMode>.Instance.GetGoodsNum(item[0]);
                        if (count < item[1])
                        {
                            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(item[0]);
                            return;
                        }
                    }
                }
            }

            // Sends the combine request for the worn item's slot; the refreshed data comes back
            // through DataUpdated.
            Singleton<BloodControl>.Instance.Request_14_58(goods.pos);
        }
    }

    private void Show()
    {
        // Exactly one of the two roots is visible: the equipment panel when something is worn,
        // otherwise the empty-slot panel.
        go_root.SetActive_EX(goods != null);
        go_none.SetActive_EX(goods == null);
        if (goods != null)
        {
            ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(temp_curEquip);
            container.initContainer();
            container.setGoods(goods.goodsId, goods.id, true);
            container.GoodsInfo = goods;
            container.SetBind(goods.bind);
            container.updateGoodsSprite();
            // Depths 1004 for the icon and 1003 for the frame keep the icon drawn above its
            // quality frame.
            container.FindInChild<UISprite>("icon").depth = 1000 + 4;
            UISprite pzk = container.FindInChild<UISprite>("pzk");
            pzk.depth = 1000 + 3;
            pzk.SetDimensions(70, 70);
            container.FindChild("refine").SetActive(false);
            container.isEnabled = true;
            if (container.IsBroken == false)
            {
                container.setMaskColor(Color.white);
            }
            container.transform.localScale = Vector3.one * 0.85f;

            SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goods.goodsId);
            lab_curEquipName.text = "[fff5df]" + equipVo.name;

            // The worn item's combine field selects the recipe, and the recipe's target[0] is the
            // id of the item it becomes.
            combineVo = BaseDataMgr.instance.GetDataById<SysBloodEquipCombine>(equipVo.combine);
            go_can.SetActive_EX(combineVo != null);
            if (combineVo != null)
            {
                SysEquipVo nextEquipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(combineVo.target[0]);
                lab_nextEquipName.text = "[fff5df]" + nextEquipVo.name;

                ItemContainer nextContainer = NGUITools.AddMissingComponent<ItemContainer>(temp_nextEquip);
                nextContainer.initContainer();
                nextContainer.setGoods(combineVo.target[0], 0, true);
                nextContainer.SetBind(0);
                nextContainer.updateGoodsSprite();
                nextContainer.FindInChild<UISprite>("icon").depth = 1000 + 4;
                UISprite nextPzk = nextContainer.FindInChild<UISprite>("pzk");
                nextPzk.depth = 1000 + 3;
                nextPzk.SetDimensions(70, 70);
                nextContainer.FindChild("refine").SetActive(false);
                nextContainer.isEnabled = true;
                if (nextContainer.IsBroken == false)
                {
                    nextContainer.setMaskColor(Color.white);
                }
                nextContainer.transform.localScale = Vector3.one * 0.85f;

                // Type 4 shows the alternate compound button and hides one-key fill. Any other
                // type shows the main compound button together with one-key fill.
                if (combineVo.type == 4)
                {
                    btn_Compound.gameObject.SetActive_EX(false);
                    btn_Compound__.gameObject.SetActive_EX(true);
                    btn_OnKey.gameObject.SetActive_EX(false);
                }
                else
                {
                    btn_Compound.gameObject.SetActive_EX(true);
                    btn_Compound__.gameObject.SetActive_EX(false);
                    btn_OnKey.gameObject.SetActive_EX(true);
                }

                ShowConst(combineVo);
            }
        }
        else
        {
            // The empty-slot text depends on whether the slot's activation stage has been passed,
            // and the position name and icon are taken from the slot number.
            lab_none.text = IsPassed(pos) ? "[fff5df]暂未佩戴" : "[fff5df]该部位暂未开启";
            lab_pos.text = "[fff5df]" + GoodsConst.GetEquipNameByPos(pos);
            NGUITools.FindInChild<UISprite>(temp_none, "pos").spriteName = VoUtils.GetEquipPosIcon(pos);
        }
    }

    private bool IsPassed(byte pos)
    {
        // A slot with no activation config counts as not passed.
        var cfg = BaseDataMgr.instance.GetDataById<SysBloodActivate>(pos);
        return cfg != null ? Singleton<BloodRuinMode>.Instance.IsPassed(cfg.id) : false;
    }

    private void OnConstItemBtnClick(GameObject go)
    {
        if (combineVo != null && combineVo.type == 3 && combineVo.formula != null)
        {
            // Lists the goods ids that any formula entry accepts, so the selecter can offer them.
            // The tapped slot's sibling index in the grid becomes the slot index passed back to
            // OnSelecterOKCB.
            List<uint> list = new List<uint>();
            foreach (var item in combineVo.formula)
            {
                list.Add(item[0]);
            }
            if (list.Count > 0)
            {
                Singleton<BagGoodsSelecterView>.Instance.OpenView(list, go.transform.GetSiblingIndex(), OnSelecterOKCB, curConstList);
            }
        }
    }

    private void OnSelecterOKCB(int index, List<PKeyValue> goods)
    {
        // An empty or null selection leaves the picks unchanged.
        if (goods != null && goods.Count > 0)
        {
            // Pads curConstList with empty pairs up to the chosen slot. For example, index 2 on an
            // empty list adds three zero pairs and then overwrites entry 2 with the first picked
            // item.
            while (index >= curConstList.Count)
            {
                curConstList.Add(new PKeyValue() { key = 0, val = 0 });
            }
            curConstList[index] = new PKeyValue() { key = goods[0].key, val = goods[0].val };
            Show();
        }
    }

    private PKeyValue GetListGoods(int index)
    {
        // Slots past the end of the picks read as an empty pair, so ShowConst can render unfilled
        // slots.
        if (curConstList.Count > index) return curConstList[index];
        return new PKeyValue() { key = 0, val = 0 };
    }

    private void ShowConst(SysBloodEquipCombine vo)
    {
        int index = 0;
        if (vo.formula != null)
        {
            // Slot count: type 4 always draws one slot, while other types draw as many slots as
            // the first formula entry's required count, e.g. [[A,3]] gives 3 slots.
            uint len = vo.type == 4 ? 1u : vo.formula[0][1];
            for (int i = 0; i < len; i++)
            {
                Transform t = null;
                // Grid children are reused by position, and new ones are cloned from temp_goods
                // only when the grid is short. The click handler is wired only at creation, and
                // reused children keep it.
                if (index < grid_const.transform.childCount)
                {
                    t = grid_const.transform.GetChild(index);
                    t.gameObject.SetActive_EX(true);
                }
                else
                {
                    GameObject go = GameObject.Instantiate(temp_goods);
                    t = go.transform;
                    go.SetActive(true);
                    UtilsHelper.AddChild(grid_const.transform, t);
                    go.GetComponent<Button>().onClick = OnConstItemBtnClick;
                }

                index++;

                t.Find("go_add").gameObject.SetActive_EX(vo.type == 3);

                if (vo.type == 4)
                {
                    // Type 4 slots are not clickable. They show formula[i][0] with a have/need
                    // count in green when enough and red when not, and the count is skipped for
                    // equipment ids.
                    t.GetComponent<Button>().isEnabled = false;
                    uint goodsId = vo.formula[i][0];
                    uint num = vo.formula[i][1];
                    int goodsHas = Singleton<GoodsMode>.Instance.GetGoodsNum(goodsId);
                    bool enouth = goodsHas >= num;

                    var temp = t.Find("temp_goods");
                    temp.gameObject.SetActive_EX(true);
                    ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(temp.gameObject);
                    container.initContainer();
                    container.setGoods(goodsId, 0, true);
                    container.SetBind(0);
                    container.updateGoodsSprite();
                    container.setTipsActive(true);
                    if (GoodsConst.IsEquip(goodsId) == false)
                    {
                        container.labelNumber.text = $"[{(enouth ? "00ff00" : "ff0000")}]{goodsHas}/{num}";
                    }
                }
                else
                {
                    // Type 3 slots are clickable. They show the picked item when val is non-zero,
                    // and otherwise the add background.
                    t.GetComponent<Button>().isEnabled = true;
                    PKeyValue pKeyValue = GetListGoods(i);
                    int goodsHas = Singleton<GoodsMode>.Instance.GetGoodsNum(pKeyValue.val);
                    var temp = t.Find("temp_goods");
                    temp.gameObject.SetActive_EX(pKeyValue.val != 0);

                    t.Find("go_add/bg").gameObject.SetActive_EX(pKeyValue.val == 0);
                    if (pKeyValue.val > 0)
                    {
                        ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(temp.gameObject);
                        container.initContainer();
                        container.setGoods(pKeyValue.val, 0, true);
                        container.SetBind(0);
                        container.updateGoodsSprite();
                        container.setTipsActive(true);
                        container.spriteIcon.depth = container.spriteEffectBackground.depth + 2;
                    }
                }
                t.transform.localScale = Vector3.one * 0.85f;
            }
        }

        // Hides every surplus child from the end backwards. For example, with 5 children and index
        // 2, children 4, 3 and 2 are hidden, and then the grid is repositioned over the active
        // ones.
        int lenChildCount = grid_const.transform.childCount;
        while (index < lenChildCount)
        {
            var child = grid_const.transform.GetChild(--lenChildCount);
            child.gameObject.SetActive_EX(false);
        }
        grid_const.Reposition();
    }
}
