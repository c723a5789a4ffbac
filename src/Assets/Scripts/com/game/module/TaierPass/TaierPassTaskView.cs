/*
 * Task tab of the pass: it lists tasks from TaierPassMode in a grid and labels the week tabs.
 * UpdateTaskInfo sorts tasks by id and shows at most one row per task type, taking tasks with
 * state 1 first and then those with state 0, so a state-1 task takes the row for its type.
 * updateTogState steps back from the pass expiry in seven-day units to decide which week tab is
 * expired, current or locked, and sets each tab's name and look through UpdateName. Both run when
 * the view opens, and again on the matching mode update codes.
 */
using com.game;
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.TaierPass;
using com.game.data;
using com.game.manager;
using com.game.module;
using com.game.module.test;
using com.game.module.Task;
using com.game.module.SystemData;
using com.game.Public.Confirm;
using com.game.utils;
using Proto;
using UnityEngine;
using System.Linq;
namespace Assets.Scripts.com.game.module.TaierPass
{
    public class TaierPassTaskView : BaseView<TaierPassTaskView>
    {
        private GameObject tog_first_hhhd;

        private GameObject tog_second_hhhd;


        private GameObject tog_third_hhhd;


        /// <summary>
        /// One week in seconds; all week boundaries are found by subtracting multiples of this from
        /// the expiry timestamp.
        /// </summary>
        private const uint WeekTime = 7 * 24 * 60 * 60;
        private UIScrollView scrollview;
        private UIGrid grid;

        private GameObject itemMode;

        /// <summary>
        /// Task types that already have a row in the current fill; used to keep one row per type.
        /// </summary>
        private List<uint> ShowRewardType = new List<uint>();
        private Dictionary<uint, TaierPassTaskItem> ItemDic = new Dictionary<uint, TaierPassTaskItem>();
        public override global::com.game.module.test.ViewLayer layerType
        {
            get { return global::com.game.module.test.ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        public override bool IsShowMoney
        {
            get { return false; }
        }
        protected override void Init()
        {
            base.Init();
            tog_first_hhhd = FindChild("function/1/tip");

            tog_second_hhhd = FindChild("function/1/tip");
            tog_second_hhhd = FindChild("function/1/tip");
            scrollview = FindInChild<UIScrollView>("task");
            grid = FindInChild<UIGrid>("task/grid");

            itemMode = FindChild("task/grid/0");
        }
        private void UpdateTaskInfo()
        {
            ShowRewardType.Clear();
            ItemDic.Clear();
            Dictionary<uint, SysGiftPassportData> dict = Singleton<TaierPassMode>.Instance.SysGiftPassportList;

            // Rebuilt from entries ordered by id, so both passes below walk tasks in id order and
            // the lowest id of a type wins within each state.
            dict = dict.OrderBy(entry => entry.Value.id).ToDictionary(pair => pair.Key, pair => pair.Value);
            int i = 0;
            foreach (KeyValuePair<uint, SysGiftPassportData> pair in dict)
            {
                // First pass: tasks with state 1. Example: if types A and B each have a state-0
                // task and a state-1 task, the two state-1 tasks take rows 0 and 1, and the second
                // pass skips both types.
                if (pair.Value.state == 1)
                {
                    if (!ShowRewardType.Contains(pair.Value.vo.type))
                    {
                        // Rows reuse grid children named by the running index i and clone the "0"
                        // template when one is missing. A new TaierPassTaskItem wrapper is made on
                        // every fill.
                        GameObject item = NGUITools.FindChild(grid.gameObject, i.ToString());
                        if (item == null)
                        {
                            item = grid.gameObject.AddChild(itemMode);
                            item.name = i.ToString();
                        }
                        TaierPassTaskItem Titem = new TaierPassTaskItem();
                        Titem.initInfo(item, pair.Value);
                        ItemDic.Add(pair.Key, Titem);
                        ShowRewardType.Add(pair.Value.vo.type);
                        i++;
                    }
                }
            }
            // Second pass: state-0 tasks, only for types that have no row yet. Tasks with any
            // other state are not shown.
            foreach (KeyValuePair<uint, SysGiftPassportData> pair in dict)
            {
                if (pair.Value.state == 0)
                {
                    if (!ShowRewardType.Contains(pair.Value.vo.type))
                    {
                        GameObject item = NGUITools.FindChild(grid.gameObject, i.ToString());
                        if (item == null)
                        {
                            item = grid.gameObject.AddChild(itemMode);
                            item.name = i.ToString();
                        }
                        TaierPassTaskItem Titem = new TaierPassTaskItem();
                        Titem.initInfo(item, pair.Value);
                        ItemDic.Add(pair.Key, Titem);
                        ShowRewardType.Add(pair.Value.vo.type);
                        i++;
                    }
                }
            }
            // Children from index i onward are left over from a longer earlier list, so they are
            // hidden.
            for (int j = i; j < grid.transform.childCount; j++)
            {
                NGUITools.FindChild(grid.gameObject, j.ToString()).SetActive(false);
            }
            grid.Reposition();
        }
        public void updateTogState()
        {
            uint endTime = Singleton<TaierPassMode>.Instance.expire;
            int serverTime = ServerTime.Instance.Timestamp;
            // A totalWeek of 3 or more shows the third tab and splits the span before expiry into
            // three weeks; otherwise it uses two.
            FindChild("function/3").SetActive(Singleton<TaierPassMode>.Instance.totalWeek >= 3);
            if (Singleton<TaierPassMode>.Instance.totalWeek < 3)
            {
                // Example for a two-week pass with expiry E: ten days before E (864000 seconds) is
                // earlier than E minus 604800, so it counts as week one. Its label spans the dates
                // of E minus two weeks and E minus one week, with one added to the start day
                // number. Once server time reaches E, no branch matches and the tabs keep their
                // last labels.
                if (serverTime < endTime - WeekTime)
                {
                    //第一周
                    string weekName = string.Empty;
                    DateTime old= TimeUtil.GetTime(endTime - WeekTime * 2);
                    DateTime next = TimeUtil.GetTime(endTime - WeekTime);
                    weekName = string.Format("第一周（{0}.{1}-{2}.{3}）", old.Month, old.Day + 1, next.Month, next.Day);
                    UpdateName(FindChild("function/1"), 2, weekName);
                    UpdateName(FindChild("function/2"), 3, "第二周");
                }
                else if (serverTime < endTime)
                {
                    //第二周
                    string weekName = string.Empty;
                    DateTime old = TimeUtil.GetTime(endTime -WeekTime);
                    DateTime next = TimeUtil.GetTime(endTime);
                    weekName = string.Format("第二周（{0}.{1}-{2}.{3}）", old.Month, old.Day + 1, next.Month, next.Day);
                    UpdateName(FindChild("function/1"), 1, "已过期");
                    UpdateName(FindChild("function/2"), 2, weekName);
                }
            }
            else
            {
                if (serverTime < endTime - WeekTime * 2)
                {
                    //第一周
                    string weekName = string.Empty;
                    DateTime old = TimeUtil.GetTime( endTime - WeekTime * 3);
                    DateTime next = TimeUtil.GetTime(endTime - WeekTime * 2);
                    weekName = string.Format("第一周（{0}.{1}-{2}.{3}）", old.Month, old.Day + 1, next.Month, next.Day);
                    UpdateName(FindChild("function/1"), 2, weekName);
                    UpdateName(FindChild("function/2"), 3, "第二周");
                    UpdateName(FindChild("function/3"), 3, "第三周");
                }
                else if (serverTime < endTime - WeekTime)
                {
                    //第二周
                    string weekName = string.Empty;
                    DateTime old = TimeUtil.GetTime(endTime - WeekTime * 2);
                    DateTime next = TimeUtil.GetTime(endTime - WeekTime);
                    weekName = string.Format("第二周（{0}.{1}-{2}.{3}）", old.Month, old.Day + 1, next.Month, next.Day);
                    UpdateName(FindChild("function/1"), 1, "已过期");
                    UpdateName(FindChild("function/2"), 2, weekName);
                    UpdateName(FindChild("function/3"), 3, "第三周");
                }
                else if (serverTime < endTime)
                {
                    //第三周
                    string weekName = string.Empty;
                    DateTime old = TimeUtil.GetTime(endTime - WeekTime );
                    DateTime next = TimeUtil.GetTime(endTime);
                    weekName = string.Format("第三周（{0}.{1}-{2}.{3}）", old.Month, old.Day + 1, next.Month, next.Day);
                    UpdateName(FindChild("function/1"), 1, "已过期");
                    UpdateName(FindChild("function/2"), 1, "已过期");
                    UpdateName(FindChild("function/3"), 2, weekName);
                }
            }
        }
        /// <summary>
        /// State 1 gives an expired tab with a grey tint, 2 the current week, and 3 a locked week,
        /// which also shows the "suo" child. Any other value only sets the name text and hides the
        /// lock.
        /// </summary>
        private void UpdateName(GameObject tog, byte state, string desc)
        {
            GameObject su = NGUITools.FindChild(tog, "suo");
            UISprite bg = NGUITools.FindInChild<UISprite>(tog, "bg");
            NGUITools.FindInChild<UILabel>(tog, "name").text = desc;
            su.SetActive(state == 3);
            switch (state)
            {
                case 1://过期
                    bg.spriteName = "anniu1";
                    bg.color = new Color(174 / 255f, 174 / 255f, 174 / 255f);
                    break;
                case 2://正在开启
                    bg.spriteName = "anniu2";
                    bg.color = new Color(255, 255, 255);
                    break;
                case 3://未开启
                    bg.spriteName = "anniu1";
                    bg.color = new Color(255, 255, 255);
                    break;
                default:
                    break;
            }
        }
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            UpdateTaskInfo();
            updateTogState();
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<TaierPassMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<TaierPassMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            // Code 1 refreshes both tasks and tabs; codes 2 and 3 refresh tasks only.
            if (code == 1)
            {
                UpdateTaskInfo();
                updateTogState();
            }
            else if (code == 2 || code == 3)
            {
                UpdateTaskInfo();
            }
        }

    }
}
