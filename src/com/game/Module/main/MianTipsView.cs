/*
 * Drives a small on-screen tips button that sends a dig request when clicked. Update hides it at
 * once when the player leaves the idle state or the map is changing. Otherwise, at most once per
 * second and from level 15, it mirrors DiggerModle.ShowTips onto the button. When the button turns
 * visible, WaBaoGuideCheck marks the first time in local storage, and on later times it schedules
 * an automatic click three seconds later.
 */
using Proto;
using com.game.module.test;
using com.game.vo;
using com.game.data;
using com.game.module.Mall;
using UnityEngine;
using com.game.Public.LocalVar;
using com.game.consts;
using Assets.Scripts.com.game.module.WaBao;




namespace com.game.module.main
{
public class MianTipsView : BaseView<MianTipsView>
{
    public Button btn_wabao;
    private float nextShowTipsTime = 0;


    public MianTipsView()
        : base()
    { }
   

    public override bool IsCloseCantrol
    {
        get { return false; }
    }

    public override bool waiting
    {
         get { return false; }
    }

    public override bool isFastestAssetBundleLoad
    {
        get { return false; }

    }
    protected override void Init()
    {
        btn_wabao = FindInChild<Button>("WabaoTips");
        btn_wabao.onClick = WabaoClick;
        btn_wabao.SetActive(false);
    }

    public void SetActive(bool active)
    {
        btn_wabao.SetActive(active);
    }

    public override void Update()
    {
        if (btn_wabao.gameObject.activeSelf)
        {
            // Clearing ShowTips here stops the next once-per-second check from showing the button
            // again right away.
            if (AppMap.Instance.me.ActionEventController.curActionState != EntityCtrlState.Idle || MapParser.Instance.IsChange)
            {
                Singleton<DiggerModle>.Instance.ShowTips = false;
                SetActive(false);
                return;
            }
        }
        if (Time.time > nextShowTipsTime)
        {
            if (MeVo.instance.Level >= 15)
            {
                // Compares against the previous visibility, so the guide check runs only on a
                // hidden-to-shown change and not every second.
                bool oldActiveInHierarchy = btn_wabao.gameObject.activeInHierarchy;
                btn_wabao.SetActive(Singleton<DiggerModle>.Instance.ShowTips);
                if (oldActiveInHierarchy == false && Singleton<DiggerModle>.Instance.ShowTips)
                {
                    WaBaoGuideCheck();
                }
            }
            nextShowTipsTime = Time.time + 1f;
        }
    }

    void AutoClickWaBao()
    {
        // Re-checked when the timer fires: the button may have been hidden during the three
        // seconds, and below level 40 the scheduled click does nothing.
        if (MeVo.instance.Level >= 40 && btn_wabao != null && btn_wabao.gameObject.activeInHierarchy)
        {
            WabaoClick(btn_wabao.gameObject);
        }
    }

    void WaBaoGuideCheck()
    {

        bool flag = LocalVarManager.GetBool("wa_bao");

        if (!flag)
        {
            //第一次挖宝
            LocalVarManager.SetBool("wa_bao", true);
        }
        else
        {
            //拉住寻路
            vp_Timer.CancelAll("AutoClickWaBao");
            // The CancelAll before it leaves only one delayed auto click pending when the button
            // reappears.
            vp_Timer.In(3f, AutoClickWaBao);
        }
    }

    
    //===================点击===================

    void WabaoClick(UnityEngine.GameObject go)
    {
        Singleton<DiggerModle>.Instance.Request67_2();
    }

}
}
