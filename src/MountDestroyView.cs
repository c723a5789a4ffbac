/*
 * Lists the player's mounts from MountMode's current mount info as a grid of selectable slots and
 * previews what destroying the selected ones would yield. Selections come from a slot click or
 * from one of four quality toggles. Both paths go through AddItem and RemoveItem, which keep the
 * chosen ids in chooseList and a running reward total per item id in targetDic. UpdateEquipGo then
 * draws up to four of those totals into the preview slots. Opening the view and a MountMode update
 * with UPDATE_CODE_6 both clear the selection before the grid is rebuilt, so the totals start from
 * zero.
 */
using System;
using System.Collections.Generic;
using com.game.manager;
using com.game.data;
using com.game.utils;
using com.game.module.test;
using com.game.consts;
using com.game.Public.Message;
using Com.Game.Module.Role;
using com.game;
using com.u3d.bases.display.character;
using com.u3d.bases.display;
using com.game.module.Role;
using com.game.Public;
using com.game.vo;
using Com.Game.Module.Tips;
using com.game.Public.UICommon;
using com.game.Public.Confirm;
using com.game.cmd;
using UnityEngine;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class MountDestroyView : BaseView<MountDestroyView>
{
    /// <summary>
    /// The four preview slots filled by UpdateEquipGo; reward ids after the fourth key have no slot
    /// and are not shown.
    /// </summary>
    ItemContainer[] equipGo = new ItemContainer[4];
    UIGrid equipGrid;
    UIGrid wingGrid;
    Button btn_destroy;
    /// <summary>
    /// 常驻的Item
    /// </summary>
    ItemContainer equipIC;

    /// <summary>
    /// Pool of grid slots that starts with the template slot. UpdateEquipBag clones more as the
    /// mount list grows and hides surplus ones instead of destroying them, so indexes at or past
    /// equipListInBag.Count are hidden slots.
    /// </summary>
    List<ItemContainer> equipList;


    #region 战灵分解

    private UIToggle tog_all;
    private UIToggle tog_red;
    private UIToggle tog_pur;
    private UIToggle tog_blue;
  

    /// <summary>
    /// 保存背包中装备信息
    /// </summary>
    List<PCustomDataType.PMount> equipListInBag;

    /// <summary>
    /// 显示当前选中数量
    /// </summary>
    private UILabel lab_num;

    //选中的战灵UI
    List<uint> chooseList = new List<uint>();

    //将要分解得到的灵力值
    Dictionary<uint, uint> targetDic = new Dictionary<uint, uint>();
    #endregion

    public override string url
    {
        get
        {
            return "UI/Mount/MountDestroyView.assetbundle";
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.MiddleLayer;
        }
    }

    protected override void Init()
    {
        FindInChild<Button>("btn_close").onClick = o => { CloseView(); };
        // The grid's first child is both the first slot and the template that UpdateEquipBag
        // clones.
        equipIC = FindChild("equip/grid/0").AddMissingComponent<ItemContainer>().initContainer();
        equipGrid = FindInChild<UIGrid>("equip/grid");
        btn_destroy = FindInChild<Button>("btn_destroy");  

        for (int i = 0; i < 4; i++)
        {
            equipGo[i] = FindChild("items/" + i).AddMissingComponent<ItemContainer>().initContainer();
        }

        equipList = new List<ItemContainer> { equipIC };

        //分解
        tog_all = FindInChild<UIToggle>("type/ckb_all");
        tog_blue = FindInChild<UIToggle>("type/ckb_blue");
        tog_pur = FindInChild<UIToggle>("type/ckb_purple");
        tog_red = FindInChild<UIToggle>("type/ckb_red");
        // One handler serves all four toggles and tells them apart through UIToggle.current.
        tog_red.onStateChange = tog_pur.onStateChange = tog_blue.onStateChange = tog_all.onStateChange = OnStateChange;
        lab_num = FindInChild<UILabel>("num");
    }

    private void OnStateChange(bool b)
    {
        // A zero GoodsId on the first slot means no mount has been loaded into the grid, so there
        // is nothing to select.
        if (equipList[0].GoodsId == 0) return;
        List<ItemContainer> tempList;
        if (UIToggle.current == tog_red)
        {
            // Quality groups are red for 6, purple for 4, and blue for everything up to 3. The all
            // toggle takes the whole list, so quality 5 is reached only through it.
            tempList = equipList.FindAll(i => i.MountVo.qlty == 6);
        }
        else if (UIToggle.current == tog_blue)
        {
            tempList = equipList.FindAll(i => i.MountVo.qlty <= 3);
        }
        else if (UIToggle.current == tog_pur)
        {
            tempList = equipList.FindAll(i => i.MountVo.qlty == 4);
        }
        else
        {
            tempList = equipList;
        }
        // Drops pooled slots that are hidden because the bag holds fewer mounts than the pool;
        // with 7 slots and 5 mounts only indexes 0 to 4 remain.
        tempList = tempList.FindAll(i => equipList.IndexOf(i) < equipListInBag.Count);

        // Checking adds only unchosen slots and unchecking removes only chosen ones, so no slot's
        // rewards are counted twice in targetDic.
        for (int i = 0; i < tempList.Count; i++)
        {
            if (!chooseList.Contains(tempList[i].Id))
            {
                if (b) AddItem(tempList[i]);
            }
            else
            {
                if (!b) RemoveItem(tempList[i], tempList[i].Id);
            }
        }
        UpdateEquipGo();
    }

    private void UpdateEquipGo()
    {
        List<uint> targetKeys = new List<uint>(targetDic.Keys);
        for (int i = 0; i < equipGo.Length; i++)
        {
            if (i < targetKeys.Count)
            {
                equipGo[i].SetActive(true);
                equipGo[i].setGoods(targetKeys[i]);
                equipGo[i].setItemCount(targetDic[targetKeys[i]], true);
                equipGo[i].updateGoodsSprite();
            }
            else
            {
                equipGo[i].SetActive(false);
            }
        }
    }

    void UpdateEquipBag()
    {
        equipListInBag = MountMode.Instance.m_CurMountInfo.mountList;

        // Walks the longer of the two lists: indexes with a mount fill or create a slot, and the
        // rest are hidden.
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
                    GameObject hammerItem = NGUITools.AddChild(equipGrid.gameObject, equipIC.gameObject);
                    ic = hammerItem.GetComponent<ItemContainer>();
                    equipList.Add(ic);
                    equipList[i].initContainer();
                }
                ic.SetActive(true);
                // Clears any selection marker left from a previous round; callers clear chooseList
                // and targetDic alongside this.
                ic.FindChild("choose").SetActive(false);
                ic.setGoods(equipListInBag[i].mountId, equipListInBag[i].mountId);
                // ic is declared inside the loop, so each click handler captures its own slot.
                ic.onClick = o =>
                {
                    OnEquipClick(ic);
                };

                ic.spriteIcon.SetItemIcon(ic.MountVo.icon);
                ic.spriteEffectBackground.SetCommon(UIUtils.getItemFrameBorder((int)ic.MountVo.qlty));
            }
            else
            {
                equipList[i].SetActive(false);
            }
        }
        lab_num.text = 0 + "/" + equipListInBag.Count;
        equipGrid.Reposition();
    }

    void OnEquipClick(ItemContainer ic, bool needUpdate = true)
    {
        if (!chooseList.Contains(ic.Id))
        {
            AddItem(ic);
        }
        else
        {
            RemoveItem(ic, ic.Id);
        }
        if (needUpdate) UpdateEquipGo();
    }

    void AddItem(ItemContainer ic)
    {
        chooseList.Add(ic.Id);
        ic.FindChild("choose").SetActive(true);
        // Each destroy entry is a pair of reward id and amount. Amounts for the same id add up
        // across mounts, so two mounts that each give 5 of one id leave 10 under that id.
        for (int i = 0; i < ic.MountVo.destroy.Length; i++)
        {
            if (targetDic.ContainsKey(ic.MountVo.destroy[i][0]))
            {
                targetDic[ic.MountVo.destroy[i][0]] += ic.MountVo.destroy[i][1];
            }
            else
            {
                targetDic[ic.MountVo.destroy[i][0]] = ic.MountVo.destroy[i][1];
            }
        }
        lab_num.text = chooseList.Count + "/" + equipListInBag.Count;
    }

    void RemoveItem(ItemContainer ic, uint pk)
    {
        chooseList.Remove(pk);
        ic.FindChild("choose").SetActive(false);
        for (int i = 0; i < ic.MountVo.destroy.Length; i++)
        {
            if (targetDic.ContainsKey(ic.MountVo.destroy[i][0]))
            {
                targetDic[ic.MountVo.destroy[i][0]] -= ic.MountVo.destroy[i][1];
            }
            // Totals that fall to zero are removed so UpdateEquipGo shows no empty reward slot.
            if (targetDic[ic.MountVo.destroy[i][0]] == 0) targetDic.Remove(ic.MountVo.destroy[i][0]);
        }
        lab_num.text = chooseList.Count + "/" + equipListInBag.Count;
    }

    /// <summary>
    /// 打开面板后
    /// </summary>
    protected override void HandleAfterOpenView()
    {
        // Clearing happens before the rebuild, which also unmarks every slot, so the markers and
        // totals stay in step.
        chooseList.Clear();
        targetDic.Clear();
        UpdateEquipBag();
        UpdateEquipGo();
    }

    public override void RegisterUpdateHandler()
    {
        MountMode.Instance.dataUpdated += DataUpdated;
    }

    public override void CancelUpdateHandler()
    {
        MountMode.Instance.dataUpdated -= DataUpdated;
    }

    public override void DataUpdated(object sender, int code)
    {
        // Only UPDATE_CODE_6 resets the view; other MountMode codes leave the current selection as
        // it is.
        if (code == MountMode.Instance.UPDATE_CODE_6)
        {
            chooseList.Clear();
            targetDic.Clear();
            UpdateEquipBag();
            UpdateEquipGo();
        }

    }
}
