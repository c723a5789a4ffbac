/*
 * Runs the popup for decomposing atlas items. UpdateInfo lists the bag consumables of subtype 19
 * whose goodsId is already activated in MonsterAtlasMode, reusing or cloning grid cells, and
 * collects each good's id into GoodsId. The remove button sends the model's selectId, and
 * remove-all sends every listed id and hides. Goods updates rebuild the list, and the model's
 * remove event refreshes the essence label.
 */
using com.game.module.test;
using com.game.Public.Message;
using Com.Game.Module.Role;
using PCustomDataType;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.MonsterAtlas
{
public class MonsterAtlasRemoveSimpleView : SimpleView
{

    private UILabel item;
    private UIGrid grid;
    private GameObject itemMode;
    private Button btn_remove;
    private Button btn_removeAll;

    private List<uint> GoodsId = new List<uint>();
    protected override void Init()
    {
        var maskfun = FindInChild<UIWidgetContainer>("mask");
        // Closing through the mask also re-enables the effect on MonsterAtlasView.
        maskfun.onClick = (go) => { Singleton<MonsterAtlasView>.Instance.HideOrShowEffect(true); Hide(); };        
        item = FindInChild<UILabel>("item");
        grid = FindInChild<UIGrid>("Items/Grid");
        itemMode = FindChild("Items/Grid/0");
        btn_remove = FindInChild<Button>("btn_remove");
        btn_removeAll = FindInChild<Button>("btn_removeAll");
        btn_remove.onClick = OnRemoveClick;
        btn_removeAll.onClick = OnRemoveAllClick;
    }

    private void OnRemoveClick(GameObject go)
    {
        if (Singleton<MonsterAtlasMode>.Instance.selectId.Count > 0)
            Singleton<MonsterAtlasControl>.Instance.Send_159_3(Singleton<MonsterAtlasMode>.Instance.selectId);
        else
            MessageManager.Show("没有图鉴可分解", MessageManager.ShowType.NORMAL);

    }

    private void OnRemoveAllClick(GameObject go)
    {
        if (GoodsId.Count > 0)
            Singleton<MonsterAtlasControl>.Instance.Send_159_3(GoodsId);
        else
            MessageManager.Show("没有图鉴可分解", MessageManager.ShowType.NORMAL);
        // The popup hides whether or not a request was sent.
        Hide();
    }

    public override void Show()
    {
        base.Show();
        UpdateInfo();
    }

    public void UpdateGenerateEssence()
    {
        // For example, essence 200 with generateEssence 30 shows "200  +30", with the gain in
        // green. A gain of 0 adds nothing.
        var mark = Singleton<MonsterAtlasMode>.Instance.generateEssence > 0 ? ("  [00d124]+" + Singleton<MonsterAtlasMode>.Instance.generateEssence) : string.Empty;
        item.text = "[402d27]" + Singleton<MonsterAtlasMode>.Instance.essence + mark;
    }

    private void UpdateInfo()
    {
        GoodsId.Clear();
        // Each rebuild recreates the cell objects, so any earlier selection is dropped along with
        // GoodsId.
        Singleton<MonsterAtlasMode>.Instance.selectId.Clear();
        item.text = "[62432b]" + Singleton<MonsterAtlasMode>.Instance.essence;
        var id = Singleton<MonsterAtlasMode>.Instance.AtlasGoodsIdlist;
        var Relist = Singleton<GoodsMode>.Instance.GetPGoodsByTypeNew(GoodsMode.GoodsType.Consumable, 19).FindAll(o => id.Exists(a => a == o.goodsId));
        // Loops over the larger of the goods count and the existing child count, so surplus cells
        // get hidden. For example, 3 goods and 5 children show cells 0 to 2 and hide cells 3 and
        // 4.
        var count = Relist.Count > grid.gameObject.transform.childCount ? Relist.Count : grid.gameObject.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            if (i < Relist.Count)
            {
                var box = NGUITools.FindChild(grid.gameObject, i + string.Empty);
                if (box == null)
                {
                    // A missing cell is cloned from the "0" template and named by its index, so
                    // later lookups by index find it.
                    box = NGUITools.AddChild(grid.gameObject, itemMode);
                    box.name = i.ToString();
                }
                box.SetActive(true);
                var MonsterAtlasBagCell = new MonsterAtlasBagItem();
                MonsterAtlasBagCell.initItem(box, Relist[i]);
                // Stores the good's id field, not its goodsId, and this list is what remove-all
                // sends.
                GoodsId.Add(Relist[i].id);
            }
            else
            {
                NGUITools.FindChild(grid.gameObject, i + string.Empty).SetActive(false);
            }
        }
        grid.Reposition();
    }
    protected override void OnRegiest()
    {
        base.OnRegiest();
        Singleton<GoodsMode>.Instance.dataUpdated += DataUpdate;
        Singleton<MonsterAtlasMode>.Instance.dataUpdated += DataUpdate;
    }
    protected override void OnRemove()
    {
        base.OnRemove();
        Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdate;
        Singleton<MonsterAtlasMode>.Instance.dataUpdated -= DataUpdate;
    }

    private void DataUpdate(object send, int code)
    {
        // Handlers are told apart by sender, so a GoodsMode code is never read as a
        // MonsterAtlasMode code.
        if (send == Singleton<GoodsMode>.Instance)
        {
            if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                UpdateInfo();
            }
        }
        else if (send == Singleton<MonsterAtlasMode>.Instance)
        {
            if (code == MonsterAtlasMode.UPDATE_REMOVE)
            {
                // After a decompose, only the essence label changes here. The cell list is rebuilt
                // only through the GoodsMode branch.
                item.text = "[62432b]" + Singleton<MonsterAtlasMode>.Instance.essence;
            }
        }
    }
}
}
