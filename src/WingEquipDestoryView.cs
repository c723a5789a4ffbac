/*
 * Lets the player pick wing pieces from the bag to destroy, and previews what destroying them
 * yields. UpdateEquipBag fills a pooled list of item containers from GoodsMode. Clicks and the
 * color toggles go through AddItem and RemoveItem, which keep chooseList (the chosen instance ids)
 * and targetDic (drop item id to summed amount) in step. UpdateEquipGo shows the first four
 * preview entries. The destroy button sends chooseList to Equip1Control; when the view opens, or
 * Equip1Mode reports UPDATE_EQUIP_DESTORY, both collections are cleared and the bag is rebuilt.
 */
using System.Collections.Generic;
using com.game.module.test;
using com.game.Public.Message;
using Com.Game.Module.Equip;
using PCustomDataType;
using Com.Game.Module.Role;
using UnityEngine;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using XLua;

[Hotfix]
public class WingEquipDestoryView : BaseView<WingEquipDestoryView>
{
    private ItemContainer[] equipGo = new ItemContainer[4];
    private UIGrid equipGrid;
    private UIGrid wingGrid;
    private Button btn_destroy;
    private ItemContainer equipIC;
    /// <summary>
    /// Pool of containers, starting with the scene's template equipIC; it only grows, so it can be
    /// longer than the bag list, and the unused tail stays hidden.
    /// </summary>
    private List<ItemContainer> equipList;
    /// <summary>
    /// One entry per chosen piece, keyed by the container's Id with val always 1; a piece is in it
    /// at most once because every add is preceded by a Find on that key.
    /// </summary>
    private List<PKeyValue> chooseList = new List<PKeyValue>();
    private UIToggle tog_all;
    private UIToggle tog_red;
    private UIToggle tog_pur;
    private UIToggle tog_blue;
    private List<PGoods> equipListInBag;
    private UILabel lab_num;
    private Dictionary<uint, uint> targetDic = new Dictionary<uint, uint>();

    public override ViewLayer layerType
    {
        get { return ViewLayer.NoneLayer; }
    }

    protected override void Init()
    {
        equipIC = NGUITools.AddMissingComponent<ItemContainer>(FindChild("equip/grid/0")).initContainer();
        equipGrid = FindInChild<UIGrid>("equip/grid");
        btn_destroy = FindInChild<Button>("btn_destroy");
        btn_destroy.onClick = (o) =>
        {
            Singleton<Equip1Control>.Instance.EquipDestroy(chooseList, false);
        };
        for (int i = 0; i < 4; i++)
        {
            equipGo[i] = NGUITools.AddMissingComponent<ItemContainer>(FindChild("items/" + i)).initContainer();
        }
        equipList = new List<ItemContainer> { equipIC };
        tog_all = FindInChild<UIToggle>("type/ckb_all");
        tog_blue = FindInChild<UIToggle>("type/ckb_blue");
        tog_pur = FindInChild<UIToggle>("type/ckb_purple");
        tog_red = FindInChild<UIToggle>("type/ckb_red");
        // All four type toggles share one handler, which tells them apart by UIToggle.current.
        tog_red.onStateChange = tog_pur.onStateChange = tog_blue.onStateChange = tog_all.onStateChange = OnStateChange;
        lab_num = FindInChild<UILabel>("num");
    }
    #region 按类型选择装备
    private void OnStateChange(bool b)
    {
        // A first container with goods id 0 has never been given a bag item, so there is nothing
        // to filter.
        if (equipList[0].GoodsId == 0) return;
        List<ItemContainer> list;
        if (UIToggle.current == tog_red)
        {
            // Only the first equipListInBag.Count containers hold current items; red picks color
            // 5, purple color 4, and blue anything at 3 or below.
            list = equipList.GetRange(0, equipListInBag.Count).FindAll(i => i.EquipVo.color == 5);
        }
        else if (UIToggle.current == tog_blue)
        {
            list = equipList.GetRange(0, equipListInBag.Count).FindAll(i => i.EquipVo.color <= 3);
        }
        else if (UIToggle.current == tog_pur)
        {
            list = equipList.GetRange(0, equipListInBag.Count).FindAll(i => i.EquipVo.color == 4);
        }
        else
        {
            list = equipList.GetRange(0, equipListInBag.Count);
        }
        // Switching a toggle on adds only unchosen matches, and switching it off removes only
        // chosen ones, so no piece is counted twice; e.g. turning purple on with two purple
        // pieces, one already chosen, adds just the other.
        for (int i = 0; i < list.Count; i++)
        {
            PKeyValue spk = chooseList.Find(j => j.key == list[i].Id);
            if (spk == null)
            {
                if (b) AddItem(list[i]);
            }
            else
            {
                if (!b) RemoveItem(list[i], spk);
            }
        }
        UpdateEquipGo();
    }
    #endregion

    #region 更新装备列表
    private void UpdateEquipGo()
    {
        // Only the first four drop ids in the dictionary's key order get a slot; further ones are
        // still counted but not shown.
        List<uint> list = new List<uint>(targetDic.Keys);
        for (int i = 0; i < equipGo.Length; i++)
        {
            if (i < list.Count)
            {
                equipGo[i].SetActive(true);
                equipGo[i].setGoods(list[i]);
                equipGo[i].setItemCount(targetDic[list[i]]);
                equipGo[i].updateGoodsSprite();
            }
            else
            {
                equipGo[i].SetActive(false);
            }
        }
    }
    #endregion

    #region 更新装备袋
    private void UpdateEquipBag()
    {
        equipListInBag = Singleton<GoodsMode>.Instance.GetAllWingEquips();
        // Runs to the larger of the two counts so that pooled containers left over from a fuller
        // bag are hidden.
        for (int i = 0; i < equipListInBag.Count || i < equipList.Count; i++)
        {
            if (i < equipListInBag.Count)
            {
                ItemContainer ic;
                if (i < equipList.Count)
                {
                    ic = equipList[i];
                }
                else
                {
                    // A missing container is cloned from equipIC under the grid and initialised
                    // before use.
                    var go = NGUITools.AddChild(equipGrid.gameObject, equipIC.gameObject);
                    ic = go.GetComponent<ItemContainer>();
                    equipList.Add(ic);
                    equipList[i].initContainer();

                }
                ic.SetActive(true);
                // The choose mark is cleared because every caller empties chooseList before
                // rebuilding.
                ic.FindChild("choose").SetActive(false);
                ic.setGoods(equipListInBag[i].goodsId,equipListInBag[i].id,true);
                // ic is declared inside the loop body, so each lambda keeps its own container.
                ic.onClick = o =>
                {
                    OnEquipClick(ic);
                };
                ic.onPress = (go, state) =>
                {
                    if (state)
                    {
                        ic.TryOpenTips();
                    }
                    else
                    {
                        Singleton<OtherEquipTipsView>.Instance.CloseView();
                    }
                };
                ic.updateGoodsSprite();
            }
            else
            {
                equipList[i].SetActive(false);
            }
        }
        // Shown as chosen/total; it starts at 0 because nothing is chosen after a rebuild.
        lab_num.text = 0 + "/" + equipListInBag.Count;
        equipGrid.Reposition();
    }
    #endregion

    #region 选择或取消选择
    private void OnEquipClick(ItemContainer ic, bool needUpdate = true)
    {
        PKeyValue spk = chooseList.Find(i => i.key == ic.Id);
        if (spk == null)
        {
            AddItem(ic);
        }
        else
        {
            RemoveItem(ic, spk);
        }
        if (needUpdate)
        {
            UpdateEquipGo();
        }
    }

    private void AddItem(ItemContainer ic)
    {
        PKeyValue spk = new PKeyValue();
        spk.key = ic.Id;
        spk.val = 1;
        chooseList.Add(spk);
        // The preview sums what the chosen pieces give, read from each piece's destroy drop as
        // [item id, amount].
        uint[][] drops = com.game.manager.BaseDataMgr.instance.GetDropItems((uint)ic.EquipVo.destroy, true);
        for (int i = 0; drops != null && i < drops.Length; i++)
        {
            uint cnt;
            // TryGetValue leaves cnt at 0 for a new id, so amounts add up: two chosen pieces whose
            // drops each give 3 of item X make X show 6.
            targetDic.TryGetValue(drops[i][0], out cnt);
            targetDic[drops[i][0]] = cnt + drops[i][1];
        }
        ic.FindChild("choose").SetActive(true);
        lab_num.text = chooseList.Count + "/" + equipListInBag.Count;
    }

    private void RemoveItem(ItemContainer ic, PKeyValue pk)
    {
        chooseList.Remove(pk);
        uint[][] drops = com.game.manager.BaseDataMgr.instance.GetDropItems((uint)ic.EquipVo.destroy, true);
        for (int i = 0; drops != null && i < drops.Length; i++)
        {
            if (targetDic.ContainsKey(drops[i][0]))
            {
                // Subtracts what AddItem added; e.g. X at 6 falls to 3, and removing the last
                // piece brings it to 0, where the key is removed so no empty slot is shown.
                targetDic[drops[i][0]] -= drops[i][1];
                if (targetDic[drops[i][0]] == 0) targetDic.Remove(drops[i][0]);
            }
        }
        ic.FindChild("choose").SetActive(false);
        lab_num.text = chooseList.Count + "/" + equipListInBag.Count;
    }
    #endregion

    protected override void HandleAfterOpenView()
    {
        // Opening always starts with nothing chosen and an empty preview.
        chooseList.Clear();
        targetDic.Clear();
        UpdateEquipBag();
        UpdateEquipGo();
    }

    public override void RegisterUpdateHandler()
    {
        Singleton<Equip1Mode>.Instance.dataUpdated += DataUpdated;
    }

    public override void CancelUpdateHandler()
    {
        Singleton<Equip1Mode>.Instance.dataUpdated -= DataUpdated;
    }

    public override void DataUpdated(object sender, int code)
    {
        // After a destroy, the chosen pieces have left the bag, so the choice and the preview are
        // reset and the bag is read again.
        if (code == Singleton<Equip1Mode>.Instance.UPDATE_EQUIP_DESTORY)
        {
            chooseList.Clear();
            targetDic.Clear();
            UpdateEquipBag();
            UpdateEquipGo();
        }
    }
}
