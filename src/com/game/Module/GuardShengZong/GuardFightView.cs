/*
 * Battle overlay for the guard map that shows boss HP, enemy count and wave progress from
 * GuardMode. As a BattleViewNode, TryOpen opens it together with the battle top view on the guard
 * map and closes it on any other map. Once open, it redraws when opened and whenever GuardMode
 * raises its HP and enemy-count update code.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.battle;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Proto;
using UnityEngine;
using com.game.module.Guide;

namespace Com.Game.Module.GuardShengZong
{
    /// <summary>
    /// 守护圣宗战斗界面
    /// </summary>
    public class GuardFightView : BaseView<GuardFightView>, BattleViewNode
    {
        UILabel guardHp;
        UILabel guardEnemy;
        UILabel guardWave;

        public GuardFightView() { }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }
        public override bool IsLazyUI
        {
            get { return true; }
        }

        protected override void Init()
        {
            guardHp = FindInChild<UILabel>("hpInfo");
            guardEnemy = FindInChild<UILabel>("enemyNum");
            guardWave = FindInChild<UILabel>("waveNum");
  
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            if (!IsOpened)
                return;
        }

        protected override void HandleAfterOpenView()
        {
            UpdateGuardInfo();
        }        

        public override void RegisterUpdateHandler()
        {
            Singleton<GuardMode>.Instance.dataUpdated += UpdateGuardHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuardMode>.Instance.dataUpdated -= UpdateGuardHandle;
        }

        private void UpdateGuardHandle(object sender, int type) 
        {
            // Only the HP and enemy-count code triggers a redraw; other GuardMode codes are
            // ignored.
            if (Singleton<GuardMode>.Instance.UPDATE_GUARD_HP_ENEMYNUM == type)
            {
                UpdateGuardInfo();
            }
        }

        /// <summary>
        /// Returns true only when it opened the view, so the caller knows the guard map took this
        /// node.
        /// </summary>
        public bool TryOpen(BattleView battle)
        {
            if (com.game.MapParser.Instance.IsGuardMap)
            {
                battle.OpenTopView();
                OpenView();
                return true;
            }
            else
            {
                CloseView();
            }
            return false;
        }

        private void UpdateGuardInfo()
        {
            // Without a boss, or outside the guard map, the whole panel is hidden; the wave text
            // is still written in both cases.
            if (com.game.MapParser.Instance.IsGuardMap && Singleton<GuardMode>.Instance.guardBoss != null)
            {
                gameObject.SetActive(true);
                // HP reads as current/max after the localized prefix, e.g. 3500/5000.
                guardHp.text = LanguageManager.GetWord("BattleView_100") + Singleton<GuardMode>.Instance.guardBoss.CurHp + "/" + Singleton<GuardMode>.Instance.guardBoss.Hp;
                guardEnemy.text = LanguageManager.GetWord("BattleView_200") + Singleton<GuardMode>.Instance.enemyNum;
            }
            else
            {
                this.gameObject.SetActive(false);
            }
            // Wave progress reads as current/max, e.g. 2/10.
            guardWave.text = LanguageManager.GetWord("BattleView_300") + Singleton<GuardMode>.Instance.curWave + "/" + Singleton<GuardMode>.Instance.maxWave;
        }
    }
}
