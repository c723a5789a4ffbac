/*
 * Shows the entry panel for one blood ruin stage: its position within its layer and its three
 * reward tiers, with a button that checks the feature's open state and then loads the stage's map.
 * The stage record must come through OpenView(SysAdventure), which stores it before the base open
 * runs, because HandleAfterOpenView reads it to fill the label and grids.
 */
using UnityEngine;
using com.game.data;
using com.game.module.map;
using com.game.module.test;

namespace Assets.Scripts.com.game.module.BloodRuin
{
    /// <summary>
    /// 进入副本界面
    /// </summary>
    public class BloodRuinEnterView : BaseView<BloodRuinEnterView>
    {
        public override string url
        {
            get { return "UI/BloodRuin/BloodRuinEnterView.assetbundle"; }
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
        private UIGrid grid_reward1;
        private UIGrid grid_reward2;
        private UIGrid grid_reward3;
        private Button btn_challenge;
        private UILabel lab_level;

        private SysAdventure data;

        protected override void Init()
        {
            base.Init();
            grid_reward1 = FindInChild<UIGrid>("panel/grid_reward1");
            grid_reward2 = FindInChild<UIGrid>("panel/grid_reward2");
            grid_reward3 = FindInChild<UIGrid>("panel/grid_reward3");

            btn_challenge = FindInChild<Button>("panel/btn_challenge");
            btn_challenge.onClick = OnChallenge;

            lab_level = FindInChild<UILabel>("panel/title0");
        }

        private void UpdateView()
        {
            // GetLevel gives the stage's position from 1 to 15 within its layer; for example,
            // order 17 gives 2.
            lab_level.text = string.Format("第{0}关", BloodRuinMode.Instance.GetLevel(data));

            UpdateReward(data.reward_1, grid_reward1);
            UpdateReward(data.reward_2, grid_reward2);
            UpdateReward(data.reward_3, grid_reward3);
        }

        /// <summary>
        /// Sizes the grid to one child per reward row, then fills each child; a row's first value
        /// goes to setGoods and its second to setItemCount, so every row needs at least two
        /// entries.
        /// </summary>
        private void UpdateReward(uint[][] rewardData, UIGrid grid)
        {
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
            // Stops here when the feature is not open yet, so no scene change is attempted.
            if (!OpenLevelLimitManager.CheckOpenState(TabIndex.BloodRuin, true)) return;

            MapMode.Instance.changeScene(data.map_id, true, 0, 0, 0, null, false, false, true);
        }

        /// <summary>
        /// Takes the stage to show; opening through the parameterless base OpenView would leave
        /// data as it was, null or the previously shown stage, when UpdateView runs.
        /// </summary>
        public void OpenView(SysAdventure data)
        {
            this.data = data;
            // 界面没有，先创建出来
            base.OpenView();
        }

        /// <summary>
        /// Refills the panel on each open, so a reopened view shows the stage passed most recently.
        /// </summary>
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
            base.RegisterUpdateHandler();
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
        }
    }
}
