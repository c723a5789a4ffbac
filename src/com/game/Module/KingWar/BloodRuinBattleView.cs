/*
 * Tracks three star goals during a blood-ruin battle and repaints each star only when its goal
 * changes. TryOpen, called with the BattleView, resets all stars to lit and opens the panel on
 * blood-ruin maps, and closes it elsewhere. Update re-checks the goals every frame until
 * BloodRuinMode raises code 2, which sets stop and freezes the stars.
 */
using com.game.data;
using com.game.module.map;
using com.game.module.test;
using com.game.module.main;
using UnityEngine;
using com.game.module.battle;
using com.game;
using Assets.Scripts.com.game.module.BloodRuin;

namespace Com.Game.Module.KingWar
{
    public class BloodRuinBattleView : BaseView<BloodRuinBattleView>, BattleViewNode
    {
        private bool stop = false;
        private UISprite star1;
        private UISprite star2;
        private UISprite star3;
        private UILabel label1;
        private UILabel label2;
        private UILabel label3;
        public BloodRuinBattleView()
        {
     
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool IsLazyUI
        {
            get { return false; }
        }

        protected override void Init()
        {
            star1 = FindInChild<UISprite>("panel/item1/star");
            label1 = FindInChild<UILabel>("panel/item1/lab");

            star2 = FindInChild<UISprite>("panel/item2/star");
            label2 = FindInChild<UILabel>("panel/item2/lab");

            star3 = FindInChild<UISprite>("panel/item3/star");
            label3 = FindInChild<UILabel>("panel/item3/lab");
        }

        /// <summary>
        /// Lit goals use sprite "star02" and a yellow label; unlit goals use "star01" and grey.
        /// </summary>
        private void UpdateItemState(bool state, UISprite sp, UILabel lab)
        {
            sp.spriteName = state ? "star02" : "star01";
            lab.color = state ? new Color(1f, 0.8705882f, 0.41960785f) : new Color(0.8980392f, 0.8980392f, 0.89411765f);   
        }

        public override void Update()
        {
            if (stop) return;
            UpdateState();     
        }

        /// <summary>
        /// Cached last-painted states. They start true to match InitState, so only a change
        /// triggers a repaint.
        /// </summary>
        private bool star1Lit = false;
        private bool star2Lit = false;
        private bool star3Lit = false;
        
        private void UpdateState()
        {
            bool aliveGoalMet = !AppMap.Instance.me.IsDie;
            ulong hp = AppMap.Instance.me.CurHp;
            ulong maxHp = AppMap.Instance.me.MaxHp;
            // The HP goal holds while HP is at least half of max: with max 100, hp 50 passes (50 ≤
            // 50) and hp 49 fails (51 ≤ 49 is false).
            bool hpGoalMet = maxHp - hp <= hp;
            // The time goal holds while MapMode.PassTime is at most 12.
            bool timeGoalMet = MapMode.PassTime <= 12;

            if (aliveGoalMet != star1Lit)
            {
                star1Lit = aliveGoalMet;
                UpdateItemState(star1Lit, star1, label1);
            }
            if (hpGoalMet != star2Lit)
            {
                star2Lit = hpGoalMet;
                UpdateItemState(star2Lit, star2, label2);
            }

            if (timeGoalMet != star3Lit)
            {
                star3Lit = timeGoalMet;
                UpdateItemState(star3Lit, star3, label3);
            }
        }

        private void InitState()
        {
            UpdateItemState(true, star1, label1);
            UpdateItemState(true, star2, label2);
            UpdateItemState(true, star3, label3);
        }


        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<BloodRuinMode>.Instance.dataUpdated += DataUpdate;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<BloodRuinMode>.Instance.dataUpdated -= DataUpdate;
        }


        /// <summary>
        /// Only code 2 sent by BloodRuinMode itself stops updates; stop is cleared again on the
        /// next TryOpen.
        /// </summary>
        private void DataUpdate(object sender, int code)
        {
            if (sender == Singleton<BloodRuinMode>.Instance && code == 2)
            {
                stop = true;
            }
        }

        #region BattleViewNode 成员

        /// <summary>
        /// Resets the cache and the painted stars together so that Update's change checks start
        /// from a consistent lit state. It then closes the battle's top view and shows the exit
        /// button before opening.
        /// </summary>
        public bool TryOpen(BattleView battle)
        {
            if (MapParser.Instance.IsBloodRuin)
            {
                star1Lit = star2Lit = star3Lit = true;
                stop = false;
                InitState();
                battle.CloseTopView(false);
                Singleton<MainTopRightView>.Instance.SetShowExit(true);
                OpenView();
                return true;
            }
            else
            {
                CloseView();
                return false;
            }
            
        }
        #endregion
    }
}
