/*
 * In-battle countdown bar for mysterious-places maps. TryOpen opens it only when the current map
 * is such a map. On open it resolves the next floor config and the map entry with the same id, and
 * Update then refreshes the bar once per second until the countdown ends or no data exists.
 * Remaining time is measured from role creation against the last power row of that map entry.
 */
using com.game.manager;
using com.game.data;
using com.game.module.battle;
using com.game.module.login;
using com.game.module.map;
using com.game.module.SystemData;
using com.game.utils;
using UnityEngine;
namespace com.game.module.test
{
    public class MysteriousPlacesSliderView : BaseView<MysteriousPlacesSliderView>, BattleViewNode
    {
        #region 界面定义

        UISlider slider_;

        UILabel lab_tips;

        UISprite sp_icon; 

        #endregion
        #region 初始化
        public override bool IsLazyUI
        {
            get { return true; }
        }

        protected override void Init()
        {
            base.Init();
            slider_ = FindInChild<UISlider>("slider_");
            lab_tips = FindInChild<UILabel>("slider_/lab_tips");
            sp_icon = FindInChild<UISprite>("slider_/sp_icon");
        }
        #endregion


        #region 打开、关闭
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            slider_.gameObject.SetActive_EX(false);
            over = false;
            // Same next-floor lookup as the main view, with the map entry fetched by the floor id.
            nextCfg = Singleton<MysteriousPlacesMode>.Instance.GetNextFloorCfg();
            if (nextCfg != null)
            {
                nextMapVo = BaseDataMgr.instance.GetDataById<SysMapVo>(nextCfg.id);
            }
            else
            {
               nextMapVo = null;
            }
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
        }
        #endregion
        public bool TryOpen(BattleView battle)
        {
            if (MapParser.Instance.IsMySteriousPlacesMap)
            {
                OpenView();
                return true;
            }
            return false;
        }

        #region 新刷新
        SysMysteriousPlace nextCfg;
        SysMapVo nextMapVo;
        /// <summary>
        /// Set when the view object is built, so the first tick comes once a second has passed
        /// since then.
        /// </summary>
        float time = Time.time;
        bool over = false;
        public override void Update()
        { 
            if (!over && Time.time - time >= 1)
            {
                SetMagicValue();
                time = Time.time;
            }
        }

        private void SetMagicValue()//魔气多久后能消除并开始削弱怪物
        {
           
            // Without a creation time the bar stays hidden and over stays false, so the check
            // repeats every second.
            if (Singleton<LoginMode>.Instance.roleCreateTime == 0)
            {
                return;
            }
            // Elapsed seconds since role creation. The limit is the first value of the last power
            // row times 3600: with 2 there it is 7200, and at 1800 elapsed the bar is
            // (7200-1800)/7200 = 0.75 while the label counts down 5400 seconds.
            uint time = (uint)ServerTime.Instance.Timestamp - Singleton<LoginMode>.Instance.roleCreateTime;
            if (nextMapVo == null || nextMapVo.power.Length == 0 || time >= nextMapVo.power[nextMapVo.power.Length-1][0] * 3600)
            {
                over = true;
                slider_.gameObject.SetActive_EX(false);
                return;
            }
            slider_.gameObject.SetActive_EX(true);
            slider_.value = ((nextMapVo.power[nextMapVo.power.Length - 1][0] * 3600 - time)  / ((float)nextMapVo.power[nextMapVo.power.Length - 1][0] * 3600));
            lab_tips.text = "[129f31]" + TimeUtil.GetTimeHhmmss2((int)nextMapVo.power[nextMapVo.power.Length - 1][0] * 3600 - (int)time) + "[fff5df]后魔气耗尽，怪物实力将被削弱至最低";

        }
        #endregion
    }
}
