/*
 * Shows a guild-task panel in the main top bar with the player's task score, the reward tier that
 * score has reached and a countdown. It listens to GuildMode and MapMode updates and calls
 * ShowGoMTask or updateMTaskScore to refresh. ShowGoMTask sets the panel's visibility, and
 * updateMTaskScore fills the score label and the reward slots from the gift list. Update redraws
 * the countdown whenever the remaining time changes.
 */
using Com.Game.Module.Guild;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.utils;
using UnityEngine;
using System.Collections.Generic;

namespace com.game.module.main
{
    /// <summary>
    /// The view sits on ViewLayer.NoneLayer. Its panel refreshes through DataUpdated and on open,
    /// not through any layer stacking.
    /// </summary>
    class MainTopView : BaseView<MainTopView>
    {
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        private GameObject goMTask;
        private UILabel labelMTaskScore;
        private UILabel labelTime;
        private int mTaskTime = 0;
        /// <summary>
        /// Gift tiers for the task, loaded the first time the score label is visible. Each tier's
        /// type is the score needed to reach it.
        /// </summary>
        private List<SysGiftVo> mTaskGifts;
        /// <summary>
        /// The four reward slots built in Init. setReward fills them from a tier's goods.
        /// </summary>
        private List<ItemContainer> listItems = new List<ItemContainer>();

        protected override void Init()
        {
            goMTask = FindChild("guildMTask");
            labelMTaskScore = FindInChild<UILabel>("guildMTask/scoreInfo");
            labelTime = FindInChild<UILabel>("guildMTask/time");

            // Expects children "guildMTask/items/0" to "3". AddMissingComponent gives each one an
            // ItemContainer if it has none yet.
            for (int i = 0; i < 4; i++)
            {
                ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(FindChild("guildMTask/items/" + i));
                item.initContainer();
                listItems.Add(item);
            }
        }

        public override void RegisterUpdateHandler()
        {
            GuildMode.Instance.dataUpdated += DataUpdated;
            MapMode.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            GuildMode.Instance.dataUpdated -= DataUpdated;
            MapMode.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// A guild score update only refreshes the score. A guild info update, or the map update
        /// code 40000, also recomputes whether the panel shows.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == GuildMode.Instance)
            {
                if (code == GuildMode.Instance.UPDATE_MTASK_SCORE)
                {
                    updateMTaskScore();
                }
                else if (code == GuildMode.Instance.UPDATE_MTASK_INFO)
                {
                    ShowGoMTask();
                }
            }
            else if (sender == MapMode.Instance && code == 40000)
            {
                ShowGoMTask();
            }
        }
        void ShowGoMTask()
        {
            // The panel shows only while IsMTaskMatch is set and the current map is a guild map.
            goMTask.SetActive(GuildMode.Instance.IsMTaskMatch && MapParser.Instance.IsGuildMap);
            updateMTaskScore();
        }
        protected override void HandleAfterOpenView()
        {
            ShowGoMTask();
        }
        private void updateMTaskScore()
        {
            // Work is skipped while the label is hidden, so the gift list is not loaded until the
            // panel first becomes visible.
            if(labelMTaskScore.gameObject.activeInHierarchy)
            {
                if (mTaskGifts == null)
                {
                    mTaskGifts = BaseDataMgr.instance.GetGiftListByID(1000007);
                }
                uint progress = GuildMode.Instance.MTaskScore;
                for (int i = 0; i < mTaskGifts.Count; i++)
                {
                    SysGiftVo data = mTaskGifts[i];
                    // Finds the highest tier the score has reached. With types 100, 300 and 600
                    // and a score of 350, index 1 matches the second branch and the label shows
                    // 350 out of 600. With a score of 700, the last index matches the first
                    // branch. A score below 100 matches no tier and leaves the label unchanged.
                    if ((i + 1) == mTaskGifts.Count && data.type <= progress)
                    {
                        labelMTaskScore.text = string.Format(LanguageManager.GetWord("MainTopView_100"), progress);
                        setReward(data.goods);
                    }
                    else if (data.type <= progress && mTaskGifts[i + 1].type > progress)
                    {
                        labelMTaskScore.text = string.Format(LanguageManager.GetWord("MainTopView_200"), progress, mTaskGifts[i + 1].type);
                        setReward(data.goods);
                    }
                }
            }
        }
        private void setReward(uint[][][] goods)
        {
            if (listItems == null)
                return;

            for (int i = 0; i < listItems.Count; i++)
            {
                // Only goods[0] is used. Each entry holds a goods id at [0] and a count at [1].
                // Slots past the entry count are hidden, and entries past four are dropped.
                if (i >= goods[0].Length)
                {
                    listItems[i].SetActive(false);
                    continue;
                }
                uint[] item = goods[0][i];
                listItems[i].setGoods(item[0], 0, true);
                listItems[i].setItemCount(item[1], true);
                listItems[i].updateGoodsSprite();
                listItems[i].SetActive(true);
            }
        }
        public override void Update()
        {
            // The remaining time is the task end time minus the server timestamp.
            int surTime = GuildMode.Instance.MTaskTime - ServerTime.Instance.Timestamp;
            // The label text is rebuilt only when that value changes, not on every frame.
            if(labelTime.gameObject.activeInHierarchy && mTaskTime != surTime)
            {
                mTaskTime = surTime;
                labelTime.text = LanguageManager.GetWord("MainTopView_300") + TimeUtil.GetTimeMmss(surTime);
            }
        }


        public override void Clear()
        {
            listItems.Clear();
            // Resetting mTaskTime forces the next Update to redraw unless the remaining time is 0.
            // Dropping mTaskGifts makes the next visible score update reload it.
            mTaskTime = 0;
            if (mTaskGifts != null)
            {
                mTaskGifts.Clear();
                mTaskGifts = null;
            }
        }
    }
}
