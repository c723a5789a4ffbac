/*
 * Shows the contents of a drop table. OpenView(dropID) stores the id and opens the view, and each
 * open resets the scroll view and rebuilds the grid with one ItemContainer for each drop_list row.
 */
using System.Collections.Generic;
using Proto;
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.vo;
using com.game.module.test;

public class DropShowView : BaseView<DropShowView>
{

    public override string url
    {
        get { return "UI/DropShowView/DropShowView.assetbundle"; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.TopUILabyer; }
    }

    public override bool isDestroy
    {
        get { return true; }
    }


    UIGrid grid;

    uint dropID;

    UIScrollView sv_;
    protected override void Init()
    {
        base.Init();
        sv_ = FindInChild<UIScrollView>("list/scrollview");
        grid = FindInChild<UIGrid>("list/scrollview/grid_rewards");
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        UpdateRewards();
    }

    private void UpdateRewards()
    {

        sv_._Reset_();
        SysDrop drop_ = BaseDataMgr.instance.GetDropVo(dropID);
        uint[][] drops = drop_.drop_list;
        // The grid's first child is the template, and the list is sized to the number of drop
        // rows.
        List<GameObject> goods = VoUtils.GetGameObjList(grid, grid.transform.GetChild(0).gameObject, drops.Length);
        for (int i = 0; i < goods.Count; i++)
        {
            var ic = NGUITools.AddMissingComponent<ItemContainer>(goods[i]).initContainer();
            // Column 0 of each row is the goods id and column 1 is its count.
            ic.setGoods(drops[i][0], drops[i][1]);
            ic.updateGoodsSprite();
            UISprite la = NGUITools.FindInChild<UISprite>(ic.gameObject, "bd");
            la.MakePixelPerfect();
            la.depth = ic.spriteIcon.depth + 1;
            // The corner badge shows only when column 2 is at least 10000, and it is drawn one
            // depth above the icon.
            la.gameObject.SetActive_EX(drops[i][2] >= 10000);
            la.transform.localPosition = new Vector3(-19.0f, 19.0f, 0.0f);
        }
    }

    /// <summary>
    /// The id stays set between opens, so a plain OpenView() shows the last table again, or id 0 if
    /// none was set yet.
    /// </summary>
    public void OpenView(uint dropID)
    {
        this.dropID = dropID;
        OpenView();
    }

}
