/*
 * Shows the monthly card: its price on the buy button, its privilege text, the remaining days
 * while the card is owned, and a 30-slot calendar of daily login rewards. Init clones the slot
 * named 0 into 29 more under reward/grid and binds each one to a Reward object. The view redraws
 * from CActivityMode on open and whenever the mode raises code 6. Buying goes through PayUtils and
 * claiming goes through CActivityControl.
 */
using com.game.module.test;
using Proto;

using UnityEngine;
using Assets.Scripts.com.game.module.Mall;
using Assets.Scripts.com.game.utils;

namespace Assets.Scripts.com.game.module.CActivity
{

    public class MonthlyCardView : BaseView<MonthlyCardView>
    {
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool IsLazyUI
        {
            get { return true; }
        }

        GameObject buy;

        GameObject reward_0;

        GameObject rewards;

        UILabel priviliage;

        UILabel daysLeft;

        UILabel lab_buy;

        UIGrid grid_rewards;

        /// <summary>
        /// Wraps one calendar slot; each of the three reward states shows its own child, either the
        /// claim button, the yiling sprite or the target label.
        /// </summary>
        class Reward
        {
            private GameObject claim;
            private UILabel target;
            private UISprite yiling;
            private ItemContainer ic;

            public Reward()
            {

            }

            public void InitReward(GameObject go)
            {
                claim = NGUITools.FindChild(go, "claim");
                target = NGUITools.FindInChild<UILabel>(go, "target");
                yiling = NGUITools.FindInChild<UISprite>(go, "yiling");
                ic = NGUITools.FindChild(go, "icon").AddMissingComponent<ItemContainer>().initContainer();

                NGUITools.FindInChild<Button>(claim).onClick = OnClaim;
            }

            void OnClaim(GameObject go)
            {
                // Every slot sends the same request with no day, so which slot is pressed does not
                // change it.
                Singleton<CActivityControl>.Instance.ClaimMonthlyCardDailyReward();
            }

            public void SetReward(CActivityMode.MonthlyCardDailyReward reward)
            {
                // All slots show the same goods, taken from the mode's dailyRewardGoodInfo rather
                // than from the slot's reward.
                PCustomDataType.PGoodsSimple goodInfo = Singleton<CActivityMode>.Instance.dailyRewardGoodInfo;
                ic.SetItem(goodInfo.id, goodInfo.count);
                claim.SetActive(reward.state == CActivityMode.DailyRewardState.NotClaimedYet);
                NGUITools.SetActive(yiling, reward.state == CActivityMode.DailyRewardState.Claimed);
                NGUITools.SetActive(target, reward.state == CActivityMode.DailyRewardState.Inavailable);
                target.text = "登录第" + reward.day + "日";
            }
        }

        /// <summary>
        /// Fixed at 30 slots; UpdateMonthlyCard reads the first 30 entries of the mode's reward
        /// list.
        /// </summary>
        Reward[] rewardList = new Reward[30];
        // Use this for initialization
        protected override void Init()
        {
            priviliage = FindInChild<UILabel>("priviliage");
            daysLeft = FindInChild<UILabel>("daysLeft");

            buy = FindChild("buy");
            lab_buy = NGUITools.FindInChild<UILabel>(buy, "label");
            NGUITools.FindInChild<Button>(buy).onClick = OnBuy;

            rewards = FindChild("reward/grid");
            reward_0 = NGUITools.FindChild(rewards, "0");
            grid_rewards = NGUITools.FindInChild<UIGrid>(rewards);

            for (int i = 0; i < 30; ++i)
            {
                GameObject go;
                // Slot 0 is the template already under the grid, and the other slots are copies of
                // it named by their index.
                if (i == 0)
                {
                    go = reward_0;
                }
                else
                {
                    go = NGUITools.AddChild(rewards, reward_0);
                    go.name = i.ToString();
                }
                rewardList[i] = new Reward();
                rewardList[i].InitReward(go);
            }
            // Repositioned once all 30 slots exist.
            grid_rewards.Reposition();
        }

        void OnBuy(GameObject go)
        {
            var data = Singleton<CActivityMode>.Instance.monthCardData;
            // Nothing happens until card data has arrived.
            if (data == null)
                return;
            // GameUtils.GetMoney converts the reward to an amount, which is passed as text with
            // the price to the payment flow.
            int money = GameUtils.GetMoney(data.reward);
            PayUtils.GoToPay(3, data.price, money.ToString(), "月卡");
        }

        protected override void HandleAfterOpenView()
        {
            UpdateMonthlyCard();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<CActivityMode>.Instance.dataUpdated += DataUpdate;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<CActivityMode>.Instance.dataUpdated -= DataUpdate;
        }

        private void DataUpdate(object sender, int code)
        {
            switch (code)
            {
                case 6:
                    // Only code 6 redraws; other codes from the mode are ignored.
                    UpdateMonthlyCard();
                    break;
                default:
                    break;
            }
        }



        private void UpdateMonthlyCard()
        {
            lab_buy.text = Singleton<CActivityMode>.Instance.price + "元购买";
            priviliage.text = Singleton<CActivityMode>.Instance.priviliage;

            for (int i = 0; i < 30; ++i)
            {
                // Needs at least 30 entries in MonthlyCardDailyRewardlist.
                rewardList[i].SetReward(Singleton<CActivityMode>.Instance.MonthlyCardDailyRewardlist[i]);
            }

            byte days = Singleton<CActivityMode>.Instance.remainDays;
            // daysLeft is only written and shown while the card is owned, and the buy button shows
            // only while it is not.
            if (Singleton<CActivityMode>.Instance.doIHaveMonthlyCard)
            {
                daysLeft.text = "剩余天数：[129f31]" + days + "天";
            }

            NGUITools.SetActive(daysLeft, Singleton<CActivityMode>.Instance.doIHaveMonthlyCard);

            buy.SetActive(!Singleton<CActivityMode>.Instance.doIHaveMonthlyCard);
        }
    }
}
