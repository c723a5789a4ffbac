/*
 * Shows the name, description and icon of a bag item and offers to move the item into the current
 * warehouse page. Callers open it through OpenTheView, which records the item and the open time
 * before OpenView. HandleAfterOpenView then reads that item, so opening the view any other way
 * leaves item unset. The Use button and a quick tap on the mask both pass the item id to
 * WarehouseControl.PutInWarehouse with WarehouseMode.curPage.
 */
using com.game.consts;
using com.game.module.test;
using com.game.module.Bag;
using com.game.module.Warehouse;
using UnityEngine;
using com.game.utils;
using com.game.manager;
using com.game.data;

public class WarehouseTipeView : BaseView<WarehouseTipeView>
{
    UILabel lab_desc;
    UILabel lab_name;
    GameObject icon;
    Button btn_use;

    BagItemView item;

    /// <summary>
    /// Time.time at the moment OpenTheView was called.
    /// </summary>
    float time;

    public override bool IsShowMoney
    {
        get
        {
            return true;
        }
    }

    public override string url
    {
        get
        {
            return "UI/Warehouse/WarehouseTipsView.assetbundle";
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.TopUILabyer;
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
            return true;
        }
    }

    protected override void Init()
    {
        lab_desc = FindInChild<UILabel>("desc");
        lab_name = FindInChild<UILabel>("name");
        btn_use = FindInChild<Button>("use");
        icon = FindChild("touxiang");

        FindInChild<UIWidgetContainer>("mask").onClick = delegate(GameObject o)
        {
            // A mask tap within 0.4 s of opening counts as a quick second tap on the cell and
            // deposits the item; a later tap only closes the view. E.g. opened at 12.0 and tapped
            // at 12.3 gives a deposit.
            if (Time.time - time <= 0.4)
            {
                Singleton<WarehouseControl>.Instance.PutInWarehouse(Singleton<WarehouseMode>.Instance.curPage, item.item.Id);
            }
            CloseView();
        };

        btn_use.onClick = delegate(GameObject o)
        {
            Singleton<WarehouseControl>.Instance.PutInWarehouse(Singleton<WarehouseMode>.Instance.curPage, item.item.Id);
            CloseView();
        };
    }
    protected override void HandleAfterOpenView()
    {
        // GoodsId is looked up as an item first and as equipment otherwise. The equipment branch
        // assumes the id exists in that table.
        SysItemVo tmp = BaseDataMgr.instance.GetDataById<SysItemVo>(item.item.GoodsId);
        if (tmp != null)
        {
            lab_desc.text = tmp.desc;
            lab_name.text = tmp.name;
            ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(icon).initContainer();
            ic.setGoods(item.item.GoodsId, 0, true);
            ic.updateGoodsSprite();
        }
        else
        {
            SysEquipVo equipTmp = BaseDataMgr.instance.GetDataById<SysEquipVo>(item.item.GoodsId);
            lab_desc.text = equipTmp.desc;
            lab_name.text = equipTmp.name;
            ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(icon).initContainer();
            ic.setGoods(item.item.GoodsId, 0, true);
            ic.updateGoodsSprite();
        }
        base.HandleAfterOpenView();
    }
    protected override void HandleBeforeCloseView()
    {
        base.HandleBeforeCloseView();
    }

    public void OpenTheView(BagItemView item)
    {
        time = Time.time;
        this.item = item;
        base.OpenView();
    }
}
