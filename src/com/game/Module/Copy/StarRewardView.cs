/*
 * Popup listing the three star-total rewards of one copy section: it shows the section's star
 * count, and for each reward tier its star threshold, up to three goods, and a claim button that
 * depends on the tier's status. OpenView(pointId) stores the section before the base open, because
 * HandleAfterOpenView draws from it. Claims go to CopyMode, and its UPDATE_ALLSTARS_REWARD update
 * redraws the list.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using System.Collections.Generic;
using UnityEngine;
using XLua;

namespace Com.Game.Module.Copy
{
    public class StarRewardView : BaseView<StarRewardView>
    {
        private Button btn_close;
        private UILabel labStar;

        /// <summary>
        /// The section id that every CopyPointMode lookup uses; it is set by OpenView(uint).
        /// </summary>
        private uint copyPointId = 0u;

        public const int ALL_STAR_REWARD_NUM = 3;

        private List<GameObject> rewards = new List<GameObject>();

        /// <summary>
        /// The getter always reports false, while the setter still passes the value to the base
        /// view.
        /// </summary>
        public override bool waiting { get { return false; } set { base.waiting = value; } }

        protected override void Init()
        {
            btn_close = this.FindInChild<Button>("btn_close");
            labStar = this.FindInChild<UILabel>("star/Label");

            UIWidgetContainer maskHolder = this.FindInChild<UIWidgetContainer>("bg/mask");
            // Clicks on the background mask and on the close button go through the same guard
            // below.
            maskHolder.onClick = CloseView;
            btn_close.onClick = CloseView;

            rewards.Clear();
            for (int i = 0; i < ALL_STAR_REWARD_NUM; ++i)
            {
                // The slots are looked up as children named "rewards/0" to "rewards/2"; onGetClick
                // later reads these names back.
                GameObject oneReward = this.FindChild("rewards/" + i);
                rewards.Add(oneReward);
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<CopyMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<CopyMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Only CopyMode's all-stars reward update triggers a redraw; other codes and senders
            // are ignored.
            if (sender == Singleton<CopyMode>.Instance && code == Singleton<CopyMode>.Instance.UPDATE_ALLSTARS_REWARD)
            {
                ShowRewardInfo();
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            ShowRewardInfo();
        }

        /// <summary>
        /// 打开星级奖励界面
        /// </summary>
        public void OpenView(uint pointId)
        {
            copyPointId = pointId;
            base.OpenView();
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
        }

        private void ShowRewardInfo()
        {
            labStar.text = "X" + Singleton<CopyPointMode>.Instance.getSectionTotalStars(copyPointId).ToString();

            List<CopyBoxAwardStatus> rewardStatus = Singleton<CopyPointMode>.Instance.getStarAwardStatusList(copyPointId);

            for (int i = 0; i < ALL_STAR_REWARD_NUM; ++i)
            {
                StringUtils.SingleKeyAndKeyPairArrayData rewardInfo = Singleton<CopyPointMode>.Instance.getStarRewradInfo(copyPointId, i);

                // rewardStatus is read with indexes 0 to 2, so the status list has to hold at
                // least three entries.
                ShowRewardItem(rewards[i], rewardStatus[i], rewardInfo, i);
            }
        }

        private void ShowRewardItem(GameObject go, CopyBoxAwardStatus status, StringUtils.SingleKeyAndKeyPairArrayData rewardData, int phase)
        {
            UILabel labName = NGUITools.FindInChild<UILabel>(go, "name");
            UISprite stateBg = NGUITools.FindInChild<UISprite>(go, "geted");
            Button btn = NGUITools.FindInChild<Button>(go, "btn_get");


            // The tier's key goes into the localised title, for example as the star count needed.
            labName.text = string.Format(LanguageManager.GetWord("StarRewardView_100"), rewardData.key);

            // A claimed tier shows the claimed stamp and hides the button. The button can be
            // clicked only when the status is Enough, and other statuses leave it visible but
            // disabled.
            NGUITools.SetActive(stateBg, status == CopyBoxAwardStatus.Get);
            btn.SetActive(!(status == CopyBoxAwardStatus.Get));
            btn.isEnabled = (status == CopyBoxAwardStatus.Enough ? true : false);
            btn.label.text = (status == CopyBoxAwardStatus.Get ? LanguageManager.GetWord("StarRewardView_200") : LanguageManager.GetWord("StarRewardView_300"));
            btn.onClick = onGetClick;


            StringUtils.SingleKeyAndKeyPairArrayData info = Singleton<CopyPointMode>.Instance.getStarRewradInfo(copyPointId, phase);
            List<KeyValuePair<string, string>> kvList = info.kvList;

    
            for (int i = 1; i <= 3; ++i)
            {
                ItemContainer itemContainer = NGUITools.FindChild(go, "items/" + i).AddMissingComponent<ItemContainer>().initContainer();
                // Slots items/1 to items/3 show kvList entries 0 to 2 as a goods id and count, and
                // spare slots are hidden. Example: two entries fill slots 1 and 2 and hide slot 3.
                if (i < kvList.Count + 1)
                {
                    itemContainer.SetActive(true);
                    itemContainer.setGoods(uint.Parse(kvList[i - 1].Key), 0, true);
                    itemContainer.setItemCount(uint.Parse(kvList[i - 1].Value), true, false, false, 1);

                    itemContainer.updateGoodsSprite();
                }
                else
                    itemContainer.SetActive(false);
  
            }

        }


        private void onGetClick(GameObject go)
        {
            // The phase is taken from the name of the button's parent slot plus one. Example: the
            // button under "rewards/1" claims phase 2.
            int phase = int.Parse(go.transform.parent.name) + 1;
            Singleton<CopyMode>.Instance.ApplyGetAllstarsReward(copyPointId, (byte)phase);
            // The waiting overlay is tied to the clicked button while the claim request is
            // pending.
            Singleton<Waiting.WaitingView>.Instance.DelayOpenView(go.GetComponent<Button>());
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        private void CloseView(GameObject go)
        {
            // Clicks close the view only while the close button is active, so a hidden close
            // button also blocks closing from the mask.
            if (btn_close.gameObject.activeSelf)
                CloseView();
        }
    }
}
