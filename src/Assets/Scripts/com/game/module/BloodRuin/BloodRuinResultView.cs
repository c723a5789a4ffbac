/*
 * Shows the outcome of one blood ruin attempt: the star count, the reward tiers with the earned
 * ones marked and, on a three-star clear, the equipment position the stage unlocks. Opening it
 * closes every other view and stores the stage id and stars from the result message; UpdateView
 * then reads that stage's SysAdventure record. Claiming sends the reward request through
 * BloodRuinControl, and retrying asks BloodRuinMode to restart the same stage. A claim below three
 * stars asks for confirmation first.
 */
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Confirm;

namespace Assets.Scripts.com.game.module.BloodRuin
{
    /// <summary>
    /// 副本结算界面
    /// </summary>
    public class BloodRuinResultView : BaseView<BloodRuinResultView>
    {
        public override string url
        {
            get { return "UI/BloodRuin/BloodRuinResultView.assetbundle"; }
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
        private Button btn_challenge;
        private Button btn_reward;
        private UISprite star2;
        private UISprite star3;

        /// <summary>
        /// Gift icons by row: GetGiftName uses entries 0 to 2 for rows not earned and entries 3 to
        /// 5 for earned rows.
        /// </summary>
        private string[] iconsName = new string[] { "400004", "400003", "400005", "400014", "400013", "400015" };

        private uint layer;
        private byte star;

        private UIGrid starGrid;
        private GameObject reward;
        private GameObject unLock;

        private UISprite posIcon;
        private UILabel posLabel;
        protected override void Init()
        {
            base.Init();
            reward = FindChild("panel/reward");
            unLock = FindChild("panel/unlock");
            grid_reward1 = NGUITools.FindInChild<UIGrid>(reward, "grid");

            btn_challenge = NGUITools.FindInChild<Button>(reward, "btn_challenge");
            btn_reward = NGUITools.FindInChild<Button>(reward, "btn_reward");
            btn_challenge.onClick = OnChallenge;
            btn_reward.onClick = OnGetReward;

            starGrid = FindInChild<UIGrid>("panel/starGrid");
            star2 = starGrid.FindInChild<UISprite>("star2");
            star3 = starGrid.FindInChild<UISprite>("star3");

            posIcon = NGUITools.FindInChild<UISprite>(unLock, "item/posIcon");
            posLabel = NGUITools.FindInChild<UILabel>(unLock, "tip/pos");
        }

        private void UpdateView()
        {
            UpdateStar();
            SysAdventure data = BaseDataMgr.instance.GetDataById<SysAdventure>(layer);

            // Star 1 picks reward_1, star 2 picks reward_2, and any other value picks reward_3;
            // the full reward_3 list decides how many rows are drawn.
            uint[][] rewardData = star == 1 ? data.reward_1 : star == 2 ? data.reward_2 : data.reward_3;

            UpdateReward(rewardData, data.reward_3, grid_reward1);

            uint unlockNum = 0;
            // At three stars the retry button is hidden and the claim button is moved. The claim
            // button gets a countdown labelled 直接领取 with a count of 10, whose click also claims,
            // and its plain Button component is then removed.
            if (star == 3)
            {
                btn_challenge.SetActive(false);
                btn_reward.transform.localPosition = new Vector3(-3.46f, -184.5f, 0);
                var delay = btn_reward.gameObject.AddMissingComponent<ButtonCountDown>();
                delay.SetInitLabel(btn_reward.label, btn_reward.background, btn_reward.highLight, btn_reward.disable, "直接领取", 10);
                delay.onClick = OnGetReward;
                btn_reward.gameObject.RemoveComponent<Button>();

                // Only a three-star clear reads the unlock value, so lower results never show the
                // unlock block.
                unlockNum = data.unlock;
            }
            else
            {
                btn_challenge.SetActive(true);
                btn_reward.transform.localPosition = new Vector3(-81.5f, -184.5f, 0);
                btn_reward.gameObject.RemoveComponent<ButtonDelay>();
            }
            // With an unlock, the reward block moves down to y = −68.7×1.5 = −103.05; without one,
            // it sits at 22.45×1.5 = 33.675.
            if (unlockNum != 0)
            {
                unLock.SetActive_EX(true);
                reward.transform.localPosition = new Vector2(0, -68.7f) * 1.5f;
                // The unlock icon sprite is "pos" followed by the number, and the label shows that
                // position's equipment name in brackets.
                posIcon.spriteName = "pos" + unlockNum;
                posLabel.text = string.Format("【{0}】", VoUtils.GetEquipPosName((int)unlockNum));
                
            }
            else
            {
                unLock.SetActive_EX(false);
                reward.transform.localPosition = new Vector2(0, 22.45f) * 1.5f;
            }
        }

        private void UpdateItemState(bool state, UISprite sp)
        {
            sp.gameObject.SetActive_EX(state);
        }
        
        private void UpdateStar()
        {
            // Three stars leave the star sprites untouched; two stars hide the third, and one star
            // hides the second and third; the grid is then re-laid out.
            if (star == 2)
            {
                UpdateItemState(false, star3);
            }
            else if( star == 1)
            {
                UpdateItemState(false, star2);
                UpdateItemState(false, star3);
            }
            starGrid.Reposition();
        }

        private void UpdateReward(uint[][] rewardData, uint[][] allRewardData, UIGrid grid)
        {
            // Draws one row per reward_3 entry, and each row hides star i+2 through star3. Row 0
            // therefore shows one star and row 2 shows all three. A row is marked "get" and stays
            // in colour when its index is below the earned tier's length. For example, two stars
            // with a two-entry reward_2 marks rows 0 and 1 and greys row 2.
            var items = VoUtils.GetGameObjList(grid, allRewardData.Length);
            for (int i = 0; i < items.Count; i++)
            {
                GameObject item = items[i];
                ItemContainer box = NGUITools.FindChild(item, "item").AddMissingComponent<ItemContainer>().initContainer();
                box.setGoods(allRewardData[i][0], 0, true);
                box.setItemCount(allRewardData[i][1], true, false, false);

                box.updateGoodsSprite();

                UIGrid starGrid = NGUITools.FindInChild<UIGrid>(item, "starGrid");
                for (int j = i + 2; j <= 3; j++)
                {
                    starGrid.FindChild("star" + j).SetActive(false);
                }
                starGrid.Reposition();

                bool state = rewardData.Length > i;
                NGUITools.FindChild(item, "get").SetActive_EX(state);
                NGUITools.FindInChild<UISprite>(item, "gift").SetItemIcon(GetGiftName(i, state));

                box.spriteIcon.IsGray = !state;
            }
        }
        private string GetGiftName(int index, bool isOpend)
        {
            if (isOpend)
            {
                // Earned rows use the second half of iconsName, so index must be 0 to 2 to stay
                // inside the six entries.
                index += 3;
            }
            return iconsName[index];
        }

        private void OnChallenge(GameObject go)
        {
            // Restarts the stage id this view was opened with, not necessarily the current one,
            // then closes the view.
            BloodRuinMode.Instance.RetryBloodRuin(layer);
            CloseView();
        }

        private void OnGetReward(GameObject go)
        {
            // Below three stars, a confirm box offers claiming now (直接领奖) or retrying for three
            // stars (冲击3星); the retry path does not claim.
            if (star < 3)
            {
                ConfirmMgr.Instance.ShowCommonAlert("3星通关可领取最佳奖励，确定领取奖励吗？", "OK_CANCEL", () =>
                {
                    BloodRuinControl.Instance.RequestReward();
                    CloseView();
                }, "直接领奖", () =>
                {
                    OnChallenge(null);
                }, "冲击3星");
            }
            else
            {
                BloodRuinControl.Instance.RequestReward();
                CloseView();
            }
         
        }

        public void OpenView(uint layer, byte star)
        {
            // Every other view is closed first, and layer and star are set before base.OpenView so
            // that UpdateView reads them.
            ViewManager.CloseAllView(false);
            this.layer = layer;
            this.star = star;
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
