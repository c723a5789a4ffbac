/*
 * Confirms a sweep of the last fully cleared blood ruin stage, showing its layer and position, the
 * challenges left and its reward_2 tier. OpenView picks the stage from BloodRuinMode's progress
 * before opening. While open, the view redraws on each UPDATE_INFO event. The sweep button checks
 * the feature's open state before asking CopyPointMode for a fast fight.
 */
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using Com.Game.Module.Copy;

namespace Assets.Scripts.com.game.module.BloodRuin
{
    /// <summary>
    /// 扫荡界面
    /// </summary>
    public class BloodRuinSweepView : BaseView<BloodRuinSweepView>
    {
        public override string url
        {
            get { return "UI/BloodRuin/BloodRuinSweepView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }
        public override ShowTweenType isShowTween
        {
            get { return ShowTweenType.NORMAL; }
        }
        public override bool IsShowMoney
        {
            get { return true; }
        }
        public override bool isDestroy
        {
            get { return true; }
        }
        private UIGrid grid_reward2;
        private Button btn_challenge;
        private UILabel lab_level;

        private UILabel lab_tips;
        private SysAdventure data;

        protected override void Init()
        {
            base.Init();
            grid_reward2 = FindInChild<UIGrid>("panel/grid_reward2");

            btn_challenge = FindInChild<Button>("panel/btn_challenge");
            btn_challenge.onClick = OnChallenge;

            lab_level = FindInChild<UILabel>("panel/layer");
            lab_tips = FindInChild<UILabel>("panel/tips");
        }

        private void UpdateView()
        {
            // The layer shown is the stage id divided by 1000, and the position comes from
            // GetLevel; for example, order 17 shows position 2.
            lab_level.text = string.Format("第{0}重第{1}关", data.id / 1000, BloodRuinMode.Instance.GetLevel(data));


            lab_tips.text = "扫荡会消耗今日挑战次数: " + BloodRuinMode.Instance.RemainTimes + "/" + BloodRuinMode.Instance.MaxTimes;
            // The tip is coloured by comparing 1 against the remaining count.
            lab_tips.SetLabelColorByEnough(1, BloodRuinMode.Instance.RemainTimes);

            // A sweep shows only the reward_2 tier.
            UpdateReward(data.reward_2, grid_reward2);
        }

        private void UpdateReward(uint[][] rewardData, UIGrid grid)
        {
            // Same layout as the entry view: one grid child per reward row, with the first value
            // as the goods and the second as the count.
            var items = VoUtils.GetGameObjList(grid, rewardData.Length);
            for (int i = 0; i < items.Count; i++)
            {
                ItemContainer box = items[i].AddMissingComponent<ItemContainer>().initContainer();
                box.setGoods(rewardData[i][0], 0, true);
                box.setItemCount(rewardData[i][1], true, false, false);

                box.updateGoodsSprite();
            }
        }

        private void OnChallenge(GameObject go)
        {
            // Nothing is sent when the feature is not open.
            if (!OpenLevelLimitManager.CheckOpenState(TabIndex.BloodRuin, true)) return;
            CopyPointMode.Instance.ApplyFastFight(1, 1, false);
        }
        public override void OpenView()
        {
            // At three stars the current stage is the one swept; otherwise the stage whose order
            // is one less than the current stage is used.
            if (BloodRuinMode.Instance.CurStar == 3)
            {
                data = BaseDataMgr.instance.GetDataById<SysAdventure>(BloodRuinMode.Instance.CurLayer);
            }
            else
            {
                data = BaseDataMgr.instance.GetDataById<SysAdventure>(BloodRuinMode.Instance.CurLayer);
                data = BaseDataMgr.instance.GetDataListByType<SysAdventure>().Find(o => o.order == data.order - 1);
            }
            // 界面没有，先创建出来
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            UpdateView();
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
        }

        public override void RegisterUpdateHandler()
        {
            // Subscribes to the mode's event directly instead of calling the base handler, so each
            // UPDATE_INFO redraws the counts.
            BloodRuinMode.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            BloodRuinMode.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            switch (code)
            {
                case BloodRuinMode.UPDATE_INFO:
                    UpdateView();
                    break;
            }
        }
    }
}
