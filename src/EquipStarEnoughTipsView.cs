/*
 * Top-layer tip that shows the accumulated star total across all equipment; confirming closes it
 * and opens the equipment star page in GoodsView.
 */
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.Role;

public class EquipStarEnoughTipsView : BaseView<EquipStarEnoughTipsView>
{

    private UILabel lab_tips;
    uint star;


    protected override void Init()
    {
        lab_tips = FindInChild<UILabel>("tip");
        FindInChild<Button>("btn_queding").onClick = (GameObject o) =>
        {
            CloseView();
            Singleton<GoodsView>.Instance.OpenEquipStar();
        };
    }
    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.TopLayer;
        }
    }
    public override string url
    {
        get { return "UI/EquipStarTips/EquipStarEnoughTipsView.assetbundle"; }
    }
    public void OpenView(uint star)
    {
        // HandleAfterOpenView builds the tip text from this field, so it is stored before the base
        // open.
        this.star = star;
        base.OpenView();
    }

    protected override void HandleAfterOpenView()
    {
        // Example: star = 30 produces the congratulation text with "30星" in red between the brown
        // segments.
        lab_tips.text = "[96612D]恭喜您全身装备累计达到[db0606]" + star + "星\n[96612D]有新的[c71ff7]星级加成[96612D]可激活";
    }
}
