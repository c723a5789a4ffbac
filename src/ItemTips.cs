/*
 * Goods tips view on the middle layer whose tip label is moved into a scroll view so long text can
 * scroll. It opens with its own sequence that initializes on first use and raises the scroll panel
 * above the outer panel.
 */
using UnityEngine;
using Proto;
using com.game.module.test;
using Assets.Scripts.com.game.module.Tips;

using com.game.Public.Message;
using com.game.data;
 

internal class ItemTips : GoodsTipsView
{
    UIScrollView scrollview;
    UIPanel panel; 
    UIPanel ScrollPanel;


    public ItemTips()
    {
    }


    public override ViewLayer layerType
    {
        get { return ViewLayer.MiddleLayer; }
    }

    protected override void Init()
    {
        base.Init();
        panel = this.FindInChild<UIPanel>(null);
        scrollview = this.FindInChild<UIScrollView>("background/scrollView");
       

        ScrollPanel = NGUITools.FindInChild<UIPanel>(scrollview.gameObject, null);
        // Reparenting the tip label under the scroll view puts it inside the scrollable area.
        lblGoodsTip.transform.parent = scrollview.transform;
    }

    public override void OpenView()
    {
        if (!isInit)
        {
            isInit = true;
            Init();
        }

        gameObject.SetActive(true);
        HandleAfterOpenView();
        // One above the outer panel, so the scroll contents draw on top. This is reapplied on
        // every open.
        ScrollPanel.depth = panel.depth + 1;
    }
}
