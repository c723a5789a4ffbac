/*
 * A tip popup that shows a fixed goods icon. Its close button only closes this view. Its confirm
 * button closes every view, then opens NewServerLimitGiftView if ShowGiftTip is set and open-level
 * check 501 passes. Otherwise it triggers UI guide 518.
 */
using com.game.module.test;
using Assets.Scripts.com.game.consts;
using UnityEngine;
using com.game.manager;

public class PetMagicSkillTipsView : BaseView<PetMagicSkillTipsView>
{
    private GameObject icon;

    public override string url
    {
        get { return "UI/Pet/PetMagicSkillTipsView.assetbundle"; }
    }

    public override bool isDestroy
    {
        get
        {
            return true;
        }
    }

    public override ViewLayer layerType
    {

        get
        {
            return ViewLayer.HighLayer;
        }
    }

    protected override void Init()
    {
        FindInChild<Button>("btn_close").onClick = delegate(GameObject o) { CloseView(); };
        FindInChild<Button>("btn_queding").onClick = delegate(GameObject o)
        {
            ViewManager.CloseAllView();
            if (Singleton<NewServerActivityMode>.Instance.ShowGiftTip == true && OpenLevelLimitManager.CheckOpenState(501, false) == true)
                Singleton<NewServerLimitGiftView>.Instance.OpenView();
            else
                Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(518);
        };

        icon = FindChild("icon");
    }

    protected override void HandleAfterOpenView()
    {
        // Adds an ItemContainer only if one is missing, then resets its goods and sprite on each
        // open.
        ItemContainer c = NGUITools.AddMissingComponent<ItemContainer>(icon).initContainer();
        c.setGoods(301002, 0);
        c.updateGoodsSprite();
    }
}
