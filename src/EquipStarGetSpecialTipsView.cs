/*
 * Shows a slide-in tip for one equipment star tier. It lists the tier's star total, its fixed
 * attributes, a combat-power figure computed from those same attributes, and a row of special
 * attributes the player can pick from. OpenView stores the tier data and whether the claim button
 * is enabled, then opens the view; HandleAfterOpenView fills the labels and slides the panel in.
 * Tapping the mask or the claim button slides the panel out, and the view closes only when that
 * tween finishes. The claim button then also sends the chosen special-attribute index with the
 * tier id. The changeFinish flag drops any tween request made while another is still running.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using com.game.module.test;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.consts;

public class EquipStarGetSpecialTipsView : BaseView<EquipStarGetSpecialTipsView>
{
    private TweenPosition View;

    private UILabel lab_star;

    private UILabel lab_fight;

    private UIGrid gri_attr;

    private SysEquipStarVo vo;

    private bool canGet;

    private Button btn_get;

    private byte set;

    private UIGrid gri_specialAttr;

    /// <summary>
    /// 1-based index of the chosen special attribute, sent with the claim request. Each toggle
    /// callback writes it, and it starts at the first entry.
    /// </summary>
    private byte cursellect = 1;

    private byte curSet;

    /// <summary>
    /// True while no slide is running. ViewTween ignores calls while it is false, so repeated taps
    /// during a slide do nothing.
    /// </summary>
    private bool changeFinish = true;

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.TopUILabyer;
        }
    }

    public override string url
    {
        get { return "UI/EquipStarTips/EquipStarGetSpecialTipsView.assetbundle"; }
    }

    protected override void Init()
    {
        FindInChild<Button>(@"mask").onClick = go => ViewTween(false);

        View = FindInChild<TweenPosition>(@"sc_/view");

        lab_star = FindInChild<UILabel>(@"sc_/view/star");

        lab_fight = FindInChild<UILabel>(@"sc_/view/fight");

        gri_attr = FindInChild<UIGrid>(@"sc_/view/attr");

        btn_get = FindInChild<Button>(@"sc_/view/btn_queding");

        gri_specialAttr = FindInChild<UIGrid>(@"sc_/view/special");

        btn_get.onClick = go => ViewTween(false, true);
    }

    public void OpenView(SysEquipStarVo vo, bool canGet)
    {
        this.vo = vo;
        this.canGet = canGet;

        // When set is zero, the current set is taken from RoleMode.
        curSet = set == 0 ? Singleton<RoleMode>.Instance.curSet : set;

        OpenView();
    }

    protected override void HandleAfterOpenView()
    {
        lab_star.text = "[bea98e]装备累计[129f31]" + vo.star + "星[bea98e]激活";

        // Collects every displayed pair so that the combat power is computed from exactly the
        // attributes shown.
        var attrList = new List<PCustomDataType.PKeyValue>();
        var attrItem = VoUtils.GetGameObjList(gri_attr, vo.attribute.Length);

        // Each attribute row is read as [propertyId, value], and one grid entry is requested per
        // row.
        for (int i = 0; i < vo.attribute.Length; i++)
        {
            var kv = new PCustomDataType.PKeyValue
            {
                key = vo.attribute[i][0],
                val = vo.attribute[i][1]
            };

            attrList.Add(kv);

            attrItem[i].FindInChild<UILabel>().text = PlayerConst.getPropertyNameById((PropertyConst)kv.key, false)
                + "    " + VoUtils.GetAttr(kv.val, kv.key);
        }

        lab_fight.text = "[ebd9c2]战斗力 "+PlayerConst.GetFightPointByKeyValue(attrList);

        btn_get.isEnabled = canGet;

        // 显示特殊属性
        UpdateSpecialAttr();

        ViewTween(true);
    }

    private void UpdateSpecialAttr()
    {
        // Special attribute rows are read with index 1 as the property id and index 2 as the
        // value. The icon at the same index comes from vo.icon.
        var specialList = VoUtils.GetGameObjList(gri_specialAttr, vo.select_attr.Length);

        // True when this tier's id is not above EquipStarMode.GetStar. For example, if GetStar is
        // 3 and vo.id is 2, the icons are locked and the stored choice is shown instead of being
        // selectable.
        var enough = vo.id <= Singleton<EquipStarMode>.Instance.GetStar;
        for (int i = 0; i < vo.select_attr.Length; i++)
        {          
            specialList[i].FindInChild<UILabel>("name").text = PlayerConst.getPropertyNameById((PropertyConst)vo.select_attr[i][1], false);

            specialList[i].FindInChild<UILabel>("value").text = VoUtils.GetAttr(vo.select_attr[i][2], (PropertyConst)vo.select_attr[i][1]);

            specialList[i].FindInChild<UISprite>("icon").SetSkillIcon(vo.icon[i]);

            // Copied per iteration so that each toggle's callback keeps its own 1-based index; for
            // example, the third icon sets cursellect to 3.
            var bit = (byte)(i + 1);
            var toggle = specialList[i].FindInChild<UIToggle>("icon");
            var icloider = specialList[i].FindInChild<BoxCollider>("icon");

            // The collider is enabled, and taps are recorded, only for a tier not yet reached. A
            // locked tier keeps its icons non-interactive.
            if (!enough){
                icloider.enabled = true;
                toggle.onStateChange = o =>
                {
                    if (o)
                        cursellect = bit;
                };
            }
            else{
                icloider.enabled = false;
            }
        }

        if (enough)
        {
            // selectList entries hold key = tier id and val = 1-based choice (see
            // EquipStarMode.UpdateStar), so val - 1 is the grid index; for example, val 2 selects
            // specialList[1].
            var kv = Singleton<EquipStarMode>.Instance.selectList.Find(o => o.key == vo.id);
            if (kv != null)
                specialList[(int)kv.val - 1].FindInChild<UIToggle>("icon").ForceSetValueTrue();
        }
        else
        {
            // For an unclaimed tier, the first icon is shown as selected.
            specialList[0].FindInChild<UIToggle>("icon").ForceSetValueTrue();
        }

        gri_specialAttr.Reposition();
    }

    /// <summary>
    /// Slides the panel in (openTween true) or out; an out slide closes the view when it finishes.
    /// sen is true only for the claim button.
    /// </summary>
    private void ViewTween(bool openTween, bool @sen = false)
    {
        if (!changeFinish)
            return;

        changeFinish = false;
        if (!openTween)
        {
            // The finish handlers are cleared first so that only this tween's callback runs, and
            // not one left over from the previous open or close.
            View.onFinished.Clear();
            EventDelegate.Add(View.onFinished, () =>
                {
                    CloseView();
                    changeFinish = true;

                    // Only the claim path sends the request, after the view has closed. Closing
                    // through the mask sends nothing.
                    if (sen)
                    {
                        // 领取奖励，发送信息
                        Singleton<EquipStarControl>.Instance.Sen_14_51(cursellect, (byte)vo.id);
                    }
                });

            View.style = UITweener.Style.Once;
            // x moves from 190 to 800, sliding the panel off to the side; the open tween runs the
            // same path in reverse.
            View.from = new Vector3(190, 0, 0);
            View.to = new Vector3(800, 0, 0);
            View.Begin();
        }
        else
        {
            View.onFinished.Clear();
            EventDelegate.Add(View.onFinished, () => changeFinish = true);

            View.style = UITweener.Style.Once;
            View.from = new Vector3(800, 0, 0);
            View.to = new Vector3(190, 0, 0);
            View.Begin();
        }
    }
}
