/*
 * Shows the screening options as a set of toggles, each bound to one flag on the SystemSettingMode
 * singleton. Init loads every toggle from its stored flag and then attaches a handler that writes
 * each new state straight back, so while the view is open the checkboxes and the stored settings
 * stay in step.
 */
using com.game.module.test;
using UnityEngine;
using com.game.consts;
using com.game.Public.Message;
using com.game.utils;

namespace Com.Game.Module.SystemSetting
{
    /// <summary>
    /// 屏蔽设置
    /// </summary>
    public class SystemScreeningView : SimpleView
    {
        UIToggle tog_screenPlayerEffect;     //玩家特效
        UIToggle tog_screenWing;             //翅膀
        UIToggle tog_screenTitle;            //称号
        UIToggle tog_screenRide;             //坐骑
        UIToggle tog_screenPet;              //宠物
        UIToggle tog_criteShake;             //暴击震动
        UIToggle tog_screenMonster;          //怪物显示
        UIToggle tog_screenDress;            //时装
        UIToggle tog_screenSceneEffect;      //场景特效
        private const string screenDress = "screenDress";
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }


        protected override void Init()
        {
            base.Init();
            // Each toggle is found by its direct child name under this view.
            tog_screenPlayerEffect = FindInChild<UIToggle>("tog_playerEffect");
            tog_screenWing = FindInChild<UIToggle>("tog_wing");
            tog_screenTitle = FindInChild<UIToggle>("tog_title");
            tog_screenRide = FindInChild<UIToggle>("tog_ride");
            tog_screenPet = FindInChild<UIToggle>("tog_pet");
            tog_criteShake = FindInChild<UIToggle>("tog_shake");
            tog_screenMonster = FindInChild<UIToggle>("tog_monster");
            tog_screenDress = FindInChild<UIToggle>("tog_dress");
            tog_screenSceneEffect = FindInChild<UIToggle>("tog_sceneEffect");

            // Values are copied before any handler is attached, so filling the toggles does not
            // write back to the model.
            tog_screenPlayerEffect.value = SystemSettingMode.Instance.sysScreenPlayerEffect;
            tog_screenWing.value = SystemSettingMode.Instance.sysScreenWing;
            tog_screenTitle.value = SystemSettingMode.Instance.sysScreenTitle;
            tog_screenRide.value = SystemSettingMode.Instance.sysScreenRide;
            tog_screenPet.value = SystemSettingMode.Instance.sysScreenPet;
            tog_criteShake.value = SystemSettingMode.Instance.CritShake;
            tog_screenMonster.value = SystemSettingMode.Instance.sysScreenMonster;
            tog_screenDress.value = SystemSettingMode.Instance.sysScreenDress;
            tog_screenSceneEffect.value = SystemSettingMode.Instance.sysScreenSceneEffect;

            // Each handler stores the new state as given, with no checks, so any toggle can be
            // switched either way at any time.
            tog_screenPlayerEffect.onStateChange = delegate(bool state)
            {
                SystemSettingMode.Instance.sysScreenPlayerEffect = state;
            };
            tog_screenWing.onStateChange = delegate(bool state)
            {
                SystemSettingMode.Instance.sysScreenWing = state;
            };
            tog_screenTitle.onStateChange = delegate(bool state)
            {
                SystemSettingMode.Instance.sysScreenTitle = state;
            };
            tog_screenRide.onStateChange = delegate(bool state)
            {
                SystemSettingMode.Instance.sysScreenRide = state;
            };
            tog_screenPet.onStateChange = delegate(bool state)
            {
                SystemSettingMode.Instance.sysScreenPet = state;
            };
            // Unlike the others, this toggle writes CritShake rather than a sysScreen field.
            tog_criteShake.onStateChange = delegate(bool state)
            {
                SystemSettingMode.Instance.CritShake = state;
            };
            tog_screenMonster.onStateChange = delegate(bool state)
            {
                SystemSettingMode.Instance.sysScreenMonster = state;
            };
            tog_screenDress.onStateChange = delegate(bool state)
            {
                SystemSettingMode.Instance.sysScreenDress = state;
            };
            tog_screenSceneEffect.onStateChange = delegate(bool state)
            {
                SystemSettingMode.Instance.sysScreenSceneEffect = state;
            };
        }
    }

}
