/*
 * Shows a slide-in tip for one equipment star tier that has no special-attribute choice. It lists
 * the star total, each fixed attribute with its value, and the combat power computed from them.
 * OpenView stores the tier data and the claim button's enabled state, and HandleAfterOpenView
 * fills the labels and slides the panel in. The mask or the claim button slides it out and closes
 * the view when the tween ends; the claim button also sends a claim request for the tier.
 * changeFinish blocks overlapping slides.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using com.game.module.test;
using Assets.Scripts.com.game.consts;

public class EquipStarGetTipsView : BaseView<EquipStarGetTipsView>
{
    private TweenPosition View;

    private UILabel lab_star;

    private UILabel lab_fight;

    private UIGrid gri_attr;

    private SysEquipStarVo vo;

    /// <summary>
    /// Enables the claim button; the caller decides whether the tier can be claimed.
    /// </summary>
    private bool canGet;

    private Button btn_get;

    private byte set;

    private byte curSet;

    /// <summary>
    /// False while a slide is running, so taps during a slide are ignored.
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
        get { return "UI/EquipStarTips/EquipStarGetTipsView.assetbundle"; }
    }

    protected override void Init()
    {
        FindInChild<Button>(@"mask").onClick = go => ViewTween(false);

        View = FindInChild<TweenPosition>(@"sc_/view");
        lab_star = FindInChild<UILabel>(@"sc_/view/star");
        lab_fight = FindInChild<UILabel>(@"sc_/view/fight");
        gri_attr = FindInChild<UIGrid>(@"sc_/view/attr");

        btn_get = FindInChild<Button>(@"sc_/view/btn_queding");

        btn_get.onClick = go => ViewTween(false, true);
    }

    public void OpenView(SysEquipStarVo vo, bool canGet)
    {
        this.vo = vo;
        this.canGet = canGet;

        OpenView();
    }

    protected override void HandleAfterOpenView()
    {
        lab_star.text = "[bea98e]装备累计[129f31]" + vo.star + "星[bea98e]激活";

        var attrList = new List<PCustomDataType.PKeyValue>();
        var attrItem = VoUtils.GetGameObjList(gri_attr, vo.attribute.Length);

        // Each attribute row is read as [propertyId, value]. The pairs are shown and also gathered
        // for the combat-power total.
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

        lab_fight.text = "[ebd9c2]战斗力 " +PlayerConst.GetFightPointByKeyValue(attrList);

        btn_get.isEnabled = canGet;

        ViewTween(true);
    }

    /// <summary>
    /// Slides in when openTween is true, otherwise slides out and closes. sen marks the claim
    /// button path.
    /// </summary>
    private void ViewTween(bool openTween, bool @sen = false)
    {
        if(!changeFinish)
            return;

        changeFinish = false;
        if (!openTween)
        {
            // The old finish handlers are cleared so that the open callback does not fire again at
            // close time.
            View.onFinished.Clear();
            EventDelegate.Add(View.onFinished, () =>
                {
                    CloseView();
                    changeFinish = true;

                    // Sent only from the claim button, after closing, with 0 as the selection
                    // index.
                    if (sen)
                    {
                        // 领取奖励，发送信息
                        Singleton<EquipStarControl>.Instance.Sen_14_51(0, (byte)vo.id);
                    }
                });

            View.style = UITweener.Style.Once;
            // x moves from 245 to 760 to slide out; opening reverses it.
            View.from = new Vector3(245, 0, 0);
            View.to = new Vector3(760, 0, 0);
            View.Begin();
        }
        else
        {
            View.onFinished.Clear();
            EventDelegate.Add(View.onFinished, () => changeFinish = true);

            View.style = UITweener.Style.Once;
            View.from = new Vector3(760, 0, 0);
            View.to = new Vector3(245, 0, 0);
            View.Begin();
        }
    }
}
