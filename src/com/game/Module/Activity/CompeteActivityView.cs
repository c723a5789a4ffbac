/*
 * Drives the competitive ranking window: a left list of ranking entries, optionally headed by a
 * cloned boss entry, and a right panel showing the goal rewards, rank rewards, player rank,
 * description and countdown for the selected entry. Opening the view builds the list and selects
 * an entry. Each LeftItem calls back into OnSelectItem, which stores selectVo and rebuilds the
 * right panel from SysListActivityVo rows filtered by its rankType. The boss toggle swaps the
 * right panel for the NewServerCelebration_BossView sub-view. While handlers are registered,
 * updates from ActivityMode and NewServerActivityMode refresh the reward lists or the boss red
 * dot.
 */
using Assets.Scripts.com.game.module.Activity;
using Assets.Scripts.com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using com.game.utils;
using com.net;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.SystemData;
using com.game.consts;
using com.game.module.test;
using Com.Game;
using com.game.vo;
using com.u3d.bases.debug;

namespace Com.Game.Module.Activity
{
    public class CompeteActivityView : BaseView<CompeteActivityView>
    {
        /// <summary>
        /// 左侧列表
        /// </summary>
        private UIGrid grid_left;

        /// <summary>
        /// 右侧
        /// </summary>
        private Button btn_go;
        private UILabel lab_time;
        private UILabel lab_desc;
        private UILabel lab_myRank;
        private UIGrid grid_reward;
        private UIGrid grid_ranking;

        private GameObject go_child;
        private UIToggle tog_boss;
        private GameObject go_reward;

        /// <summary>
        /// Holds only the ranking entries built from GetCompeteRank; the boss entry is never added
        /// here.
        /// </summary>
        private List<LeftItem> leftItems;

        //当前选中项的Vo
        private CompeteRankVo selectVo;
        /// <summary>
        /// Toggle of the entry last shown on the right; LeftItem switches it back on when a locked
        /// entry is clicked.
        /// </summary>
        public UIToggle curTog;

        //界面地址
        public override string url
        {
            get { return "UI/Activity/CompeteActivityView.assetbundle"; }
        }

        //是否释放
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override bool IsHideMainView
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override ShowTweenType isShowTween
        {
            get { return ShowTweenType.NORMAL; }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            base.Init();


            grid_left = this.FindInChild<UIGrid>("left/grid_left");
            // Grid sorting is turned off so the list keeps its transform order, which
            // UpdateLeftItems relies on when it moves the boss entry to the front.
            grid_left.sorted = false;

            go_reward = FindChild("reward");

            btn_go = this.FindInChild<Button>("reward/btn_go");
            lab_time = this.FindInChild<UILabel>("reward/diban/lab_time");
            lab_desc = this.FindInChild<UILabel>("reward/diban/lab_desc");
            lab_myRank = this.FindInChild<UILabel>("reward/diban/lab_myRank");
            grid_reward = this.FindInChild<UIGrid>("reward/items/grid");
            grid_ranking = this.FindInChild<UIGrid>("reward/ranking/grid");

            btn_go.onClick = OnGo;

            go_child = FindChild("go_child");

            // Binds the boss sub-view to its child object in this layout and closes it, so it
            // stays hidden until the boss toggle turns on.
            Singleton<NewServerCelebration_BossView>.Instance.gameObject = NGUITools.FindChild(go_child, "NewServerCelebration_BossView");
            Singleton<NewServerCelebration_BossView>.Instance.CloseView();
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            // Both models feed DataUpdated, and CancelUpdateHandler removes the same two handlers
            // when the view stops listening.
            Singleton<ActivityMode>.Instance.dataUpdated += DataUpdated;
            Singleton<NewServerActivityMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<ActivityMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<NewServerActivityMode>.Instance.dataUpdated -= DataUpdated;
        }

        private void OnGo(GameObject go)
        {

            // Does nothing until an entry has been selected; otherwise it opens the panel given by
            // the entry's panelId.
            if (selectVo != null)
            {
                UIGuideConst.openByUIGuideID((int)selectVo.panelId);
            }
        }

        private void OnBossToggleChange(bool state)
        {
            // The reward panel and the boss sub-view are shown one at a time: turning the boss
            // toggle on hides the rewards, and turning it off restores them.
            if (state)
            {
                Singleton<NewServerCelebration_BossView>.Instance.OpenView();
                go_reward.SetActive_EX(false);
                //show boss
            }
            else
            {
                //hide boss
                go_reward.SetActive_EX(true);
                Singleton<NewServerCelebration_BossView>.Instance.CloseView();
            }
        }

        public void UpdateLeftItems()
        {
            List<CompeteRankVo> voList = Singleton<ActivityMode>.Instance.GetCompeteRank();
            // The loop below indexes voList by positions in itemList, so grid objects and entries
            // are paired by position.
            List<GameObject> itemList = VoUtils.GetGameObjList(grid_left, voList.Count);

            // The list is reused across openings and cleared, so it holds only the current
            // entries.
            if (leftItems == null)
                leftItems = new List<LeftItem>();
            else
                leftItems.Clear();

            for (int i = 0; i < itemList.Count; i++)
            {
                GameObject go = itemList[i];
                LeftItem item = NGUITools.AddMissingComponent<LeftItem>(go);
                leftItems.Add(item);

                item.UpdateData(voList[i]);
            }

            // The boss entry is added only when CheckOpenState(485) passes and
            // NewServerActivityMode does not report 485 as out of time.
            if (OpenLevelLimitManager.CheckOpenState(485) && !Singleton<NewServerActivityMode>.Instance.IsOutTime(485))
            {
                // Clones the first grid child as a template, so at least one ranking entry must
                // already exist. The clone keeps the template's UIToggle and child objects.
                var bossItem = UnityEngine.Object.Instantiate<GameObject>(grid_left.transform.GetChild(0).gameObject);

                LeftItem leftItem = bossItem.GetComponent<LeftItem>();

                // Removes the copied LeftItem so the boss entry does not act as a ranking entry;
                // Unity removes the component at the end of the frame.
                if (leftItem != null)
                {
                    GameObject.Destroy(leftItem);
                }

                UtilsHelper.AddChild(grid_left.transform, bossItem.transform, true);
                // Placed first in the hierarchy so it sits at the top of the list after
                // Reposition.
                bossItem.transform.SetAsFirstSibling();

                bossItem.name = "boss";
                // The lock marker is hidden and the in-progress marker is shown whatever the
                // template's state was; the red dot follows ShowTip(485).
                bossItem.FindChild("suo").SetActive(false);
                bossItem.FindChild("doing").SetActive(true);
                if (Singleton<NewServerActivityMode>.Instance.ShowTip(485))
                {
                    bossItem.FindChild("hhhd").SetActive_EX(true);
                }
                else
                {
                    bossItem.FindChild("hhhd").SetActive_EX(false); 
                }

                // Every label in the clone, in both its highlighted and normal states, gets the
                // same boss title.
                UILabel[] labs = bossItem.GetComponentsInChildren<UILabel>();
                if (labs != null)
                {
                    foreach (var item in labs)
                    {
                        item.text = "全民BOSS";
                    }
                }
                tog_boss = bossItem.GetComponent<UIToggle>();
                // Boss selection is routed to OnBossToggleChange instead of LeftItem.OnSelectItem.
                tog_boss.onStateChange = OnBossToggleChange;
            }

            // Lays out the rebuilt list and scrolls the parent scroll view back to the start.
            grid_left.Reposition();
            grid_left.transform.parent.gameObject.FindInChild<UIScrollView>().ResetPosition();
        }

        private void UpdateInfo()
        {
            // Both lists read selectVo, so callers must set it first.
            UpdateRewardItem();

            UpdateRankItem();

        }

        private void UpdateRankItem()
        {
            // Rank rewards are the config rows for this ranking type with a non-zero rank; the
            // goal rewards built below use rank 0.
            List<SysListActivityVo> list =
               BaseDataMgr.instance.GetDataListByType<SysListActivityVo>()
               .FindAll(o => o.type == selectVo.rankType && o.rank != 0);

            List<GameObject> itemList = VoUtils.GetGameObjList(grid_ranking, list.Count);
            for (int i = 0; i < itemList.Count; i++)
            {
                RankRewardItem item = NGUITools.AddMissingComponent<RankRewardItem>(itemList[i]);
                item.UpdateData(list[i], selectVo);
            }

            grid_ranking.Reposition();
            grid_ranking.transform.parent.gameObject.FindInChild<UIScrollView>().ResetPosition();
        }

        private void UpdateRewardItem()
        {
            List<SysListActivityVo> goalList =
               BaseDataMgr.instance.GetDataListByType<SysListActivityVo>()
               .FindAll(o => o.type == selectVo.rankType && o.rank == 0);

            // goalReward pairs a config unikey with a state value. The same lookup gives each
            // RewardItem its state after sorting.
            List<PCustomDataType.PKeyValue> goalReward = selectVo.info.goalReward;

            // Orders rows by state: val 1 first, then val 0, then rows whose key is missing or has
            // any other value. For example, states 2, 1, missing and 0 sort as 1, 0, then 2 and
            // missing in either order, because List.Sort is not stable.
            goalList.Sort(delegate(SysListActivityVo o1, SysListActivityVo o2)
            {
                PCustomDataType.PKeyValue kv1 = goalReward.Find(o => o.key == o1.unikey);
                PCustomDataType.PKeyValue kv2 = goalReward.Find(o => o.key == o2.unikey);

                //可领，未领
                if (kv1 != null && kv1.val == 1)
                {
                    return (kv2 != null && kv2.val == 1) ? 0 : -1;
                }
                else if (kv2 != null && kv2.val == 1)
                {
                    return 1;
                }
                else if (kv1 != null && kv1.val == 0)
                {
                    return (kv2 != null && kv2.val == 0) ? 0 : -1;
                }
                else if (kv2 != null && kv2.val == 0)
                {
                    return 1;
                }
                //未达标
                else
                {
                    return 0;
                }
            });

            List<GameObject> itemList = VoUtils.GetGameObjList(grid_reward, goalList.Count);
            for (int i = 0; i < itemList.Count; i++)
            {
                RewardItem item = NGUITools.AddMissingComponent<RewardItem>(itemList[i]);
                PCustomDataType.PKeyValue kv = goalReward.Find(o => o.key == goalList[i].unikey);
                // A missing key is passed as state 0. info.state 2 marks the whole activity as
                // over, which disables every claim button.
                item.UpdateData(goalList[i], kv != null ? kv.val : 0, selectVo.info.state == 2);
            }

            grid_reward.Reposition();
            grid_reward.transform.parent.gameObject.FindInChild<UIScrollView>().ResetPosition();
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();

            // UpdateLeftItems must run first because the selection below reads leftItems.
            UpdateLeftItems();
            //select item
            bool success = false;
            // Picks the first entry whose state is 1; Select turns its toggle on, and the toggle
            // callback reaches OnSelectItem.
            for (int i = 0; i < leftItems.Count; i++)
            {
                if (leftItems[i].vo.info.state == 1)
                {
                    leftItems[i].Select();
                    success = true;
                    break;
                }
            }

            // Without a state-1 entry, the boss entry is preferred over the first ranking entry.
            // If leftItems is empty, nothing is selected, even when a boss entry exists.
            if (!success && leftItems.Count > 0)
            {
                if (tog_boss != null)
                {
                    // After the toggle is set, the boss panel is opened by a direct call to
                    // OnBossToggleChange.
                    tog_boss.ForceSetValueTrue();
                    OnBossToggleChange(true);
                }
                else
                {
                    leftItems[0].Select();
                }
            }
        }

        public void OnSelectItem(CompeteRankVo vo, UIToggle curTog)
        {
            // Selecting a ranking entry always brings back the reward panel, which the boss toggle
            // may have hidden.
            go_reward.SetActive_EX(true);

            selectVo = vo;

            UpdateInfo();

            // myRank 0 shows the not-ranked text; 5 becomes "第5名".
            lab_myRank.text = vo.myRank == 0 ? "未上榜" : string.Format("第{0}名", vo.myRank);
            lab_desc.text = string.Format("按照{0}进行全服排行", vo.desc);

            UpdateRemainTime();

            // Kept so that LeftItem can switch the selection back to this toggle when a locked
            // entry is clicked.
            this.curTog = curTog;
        }

        private void UpdateRemainTime()
        {
            if (selectVo != null)
            {
                // Seconds left: an endTime of 1000 against a server time of 940 gives 60, which
                // GetTimeDdHhmmss formats. A negative result shows the ended text instead.
                int remain = selectVo.endTime - ServerTime.Instance.Timestamp;
                if (remain >= 0)
                {
                    lab_time.text = TimeUtil.GetTimeDdHhmmss(remain);
                }
                else
                {
                    lab_time.text = "已结束";
                }
            }
            else
            {
                // With nothing selected, the label is cleared.
                lab_time.text = string.Empty;
            }
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);

            if (sender == Singleton<ActivityMode>.Instance)
            {
                //全服拼战 
                if (code == 203 && selectVo != null)
                {
                    // Code 203 rebuilds both reward lists, but only when an entry is selected,
                    // because they read selectVo.
                    UpdateInfo();
                }
            }
            else if (sender == Singleton<NewServerActivityMode>.Instance)
            {
                //开服狂欢更新
                if (code == 16 || code == 9)
                {
                    // Codes 16 and 9 only refresh the boss entry's red dot, and only if the boss
                    // entry was created.
                    if (tog_boss != null)
                    {
                        tog_boss.FindChild("hhhd").SetActive_EX(Singleton<NewServerActivityMode>.Instance.ShowTip(485));
                    }
                }
            }
        }

        public override void Update()
        {
            // Runs every frame so the countdown stays current.
            UpdateRemainTime();
        }

        protected override void HandleBeforeCloseView()
        {
            // The boss sub-view is closed explicitly before the base close handling runs.
            Singleton<NewServerCelebration_BossView>.Instance.CloseView();

            base.HandleBeforeCloseView();
        }
    }
}
