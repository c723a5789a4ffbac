/*
 * Drives the in-battle HUD for void invasion copies: the clock, the kill task, the team list, the
 * fold button and the revive and result panels. The battle view calls TryOpen, which opens it only
 * on void invasion maps; HandleAfterOpenView then resets the panels and loads the end time and
 * revive allowance. Update ticks about once a second to run the auto-exit countdowns and the
 * clock. Events from TeamMode, MapMode and VoidInvasionMode refresh the team list, the end time
 * and task completion. Both ways out, exit and continue, clear the countdowns and request to quit
 * the copy.
 */
using com.game;
using com.game.module.battle;
using com.game.Public.Message;
using com.game.Public.Revive;
using com.game.module.test;
using com.game.module.Team;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.main;
using Proto;
using PCustomDataType;
using com.game.utils;
using com.game.module.SystemData;
using Com.Game.Module.Copy;
using com.game.module.map;

namespace Assets.Scripts.com.game.module.VoidInvasion
{
    public class VoidInvasionBattleView : BaseView<VoidInvasionBattleView>, BattleViewNode
    {
        private UILabel m_time;
        private UILabel m_collectNum;

        private GameObject panel;
        private GameObject fail;
        private GameObject success;
        private GameObject reward;
        private GameObject ballsParent;


        private Button btn_fold;
        private Button btn_failExit;
        private Button btn_failRetry;
        private Button btn_successGoOn;
        private UIGrid grid_reward;


        /// <summary>
        /// True while the task panel is slid aside; flipped on each OnFoldClick.
        /// </summary>
        private bool isFolded;


        /// <summary>
        /// Countdown seconds for the automatic exit from the success and fail panels; -1 means no
        /// countdown is running, and at 0 Update leaves the copy through OnContinueClick.
        /// </summary>
        private int successGoOnTimeLeft = -1;
        private int failExitTimeLeft = -1;
        private UILabel lab_successGoOnTimeLeft;
        private UILabel lab_failExitTimeLeft;
        private GameObject m_active;
        /// <summary>
        /// Seconds left until m_endTime, recomputed on each tick.
        /// </summary>
        private int timeLeft = -1;
        /// <summary>
        /// Time.time of the last one-second tick; starting at -1 makes the first Update tick almost
        /// at once.
        /// </summary>
        private float time = -1f;
        /// <summary>
        /// Server timestamp at which the copy ends, read from MapMode.EndTimestamp on open and
        /// again on MapMode code 2.
        /// </summary>
        private int m_endTime = -1;

        private GameObject LeftObj;


        private UIGrid m_teamGrid;//队伍grid
        private GameObject m_prefab;//队伍prefab
        private GameObject m_reviveObj;//战败复活界面
        private UILabel m_revive;//复活倒计时
        private UILabel m_reviveCost;//复活消耗
        /// <summary>
        /// Revives still allowed in this copy, loaded from the map's can_revive on open; Revive
        /// decrements it.
        /// </summary>
        private int reviveTimeLeft = 0;

        private UILabel m_stageTip;//关卡Tip

        private UILabel m_descTip;//关卡Tip的内容


        private UILabel m_taskContent;//击杀怪物数

        private GameObject m_noTeam;
        private GameObject m_teamMember;

        private GameObject m_completeObj;

        private UIToggle tog_task;

        /// <summary>
        /// Pool of team rows cloned from m_prefab; rows are reused across refreshes and not
        /// destroyed here.
        /// </summary>
        private List<GameObject> m_members = new List<GameObject>();


        public VoidInvasionBattleView() { }

        public override bool IsLazyUI
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        /// <summary>
        /// Caches widgets by path and sets the starting hidden state; the fail panel keeps only its
        /// exit button, moved to a fixed spot since the retry button is hidden.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            ballsParent = FindChild("dragonballs/balls");
            panel = FindChild("left/task/panel");
            fail = FindChild("fail");
            success = FindChild("success");
            reward = NGUITools.FindChild(success, "reward");

            m_time = FindInChild<UILabel>("center/Sprite/time");

            btn_fold = FindInChild<Button>("left/task/btnLeft");
            btn_fold.onClick = OnFoldClick;

            fail.SetActive(false);
            success.SetActive(false);

            LeftObj = FindChild("left");
            m_reviveObj = FindChild("Tips");
            m_reviveObj.SetActive(false);

            lab_successGoOnTimeLeft = NGUITools.FindInChild<UILabel>(success, "button_continue/label");
            lab_failExitTimeLeft = NGUITools.FindInChild<UILabel>(fail, "button_exit/label");
            btn_failExit = NGUITools.FindInChild<Button>(fail, "button_exit");
            btn_failExit.gameObject.transform.localPosition = new Vector3(-8.48f, -97.2f, 0);
            btn_failRetry = NGUITools.FindInChild<Button>(fail, "button_reTry");
            btn_failRetry.gameObject.SetActive(false);

            btn_successGoOn = NGUITools.FindInChild<Button>(success, "button_continue");
            tog_task = FindInChild<UIToggle>("left/task/panel/btnTask");

            grid_reward = NGUITools.FindInChild<UIGrid>(reward, null);

            btn_failExit.onClick = OnExitClick;
            btn_successGoOn.onClick = OnContinueClick;

            m_descTip = FindInChild<UILabel>("left/task/panel/task/taskDesc");
            m_stageTip = FindInChild<UILabel>("left/task/panel/task/stage");
            m_teamGrid = FindInChild<UIGrid>("left/task/panel/team/members/grid");
            // The grid child named 0 is the clone template and is hidden so it never shows as a
            // member row.
            m_prefab = NGUITools.FindChild(m_teamGrid.gameObject, "0");
            m_prefab.SetActive(false);

            m_revive = FindInChild<UILabel>("Tips/revive/return/Label");
            m_reviveCost = FindInChild<UILabel>("Tips/revive/revive/cost");

            m_active = FindChild("Tips/revive/return/active");

            m_taskContent = FindInChild<UILabel>("left/task/panel/task/taskContent");
            m_noTeam = FindChild("left/task/panel/team/no_team");
            m_teamMember = FindChild("left/task/panel/team/members");

            //查看队伍
            FindInChild<Button>("left/task/panel/team/no_team").onClick = (go) =>
            {
                Singleton<TeamSelectView>.Instance.OpenView(true);
            };

            m_completeObj = FindChild("left/task/panel/task/wancheng");
            m_completeObj.SetActive(false);
        }

        /// <summary>
        /// 复活
        /// </summary>
        public void Revive()
        {
            // With no team or a team of one, the fail panel opens with a 10-second exit countdown
            // that Update runs down. Otherwise one revive is spent and the revive view opens; with
            // none left, a message is shown instead.
            if(Singleton<TeamMode>.Instance.MyTeamInfo == null ||
                Singleton<TeamMode>.Instance.MyTeamInfo.list==null ||
                Singleton<TeamMode>.Instance.MyTeamInfo.list.Count <=1)
            {
                failExitTimeLeft = 10;
                fail.SetActive(true);
            }
            else
            {
                if (reviveTimeLeft == 0)
                {
                    MessageManager.Show("复活次数已用完");
                }
                else
                {
                    reviveTimeLeft--;
                    Singleton<ReviveView>.Instance.OpenView(0);
                }
            }
        }

        /// <summary>
        /// Shows either the no-team button or the member list. Row i reuses m_members[i] or clones
        /// a new one, and is placed at y = i * -18 (the third member at -36) before the grid
        /// repositions the rows.
        /// </summary>
        private void InitTeamMemberInfo()
        {
            m_noTeam.SetActive(Singleton<TeamMode>.Instance.MyTeamInfo == null);
            m_teamMember.SetActive(Singleton<TeamMode>.Instance.MyTeamInfo != null);
            if (Singleton<TeamMode>.Instance.MyTeamInfo != null)
            {
                List<PTeamMember> members = Singleton<TeamMode>.Instance.MyTeamInfo.list;


                for (int i = 0; i < members.Count; i++)
                {
                    GameObject item = null;
                    if (m_members.Count > i)
                    {
                        item = m_members[i];
                    }
                    else
                    {
                        GameObject obj = NGUITools.AddChild(m_teamGrid.gameObject, m_prefab);
                        m_members.Add(obj);
                        item = obj;
                    }
                    item.SetActive(true);
                    item.transform.localPosition = new Vector3(0, i * -18, 0);
                    NGUITools.FindInChild<UILabel>(item, "name").text = members[i].name;
                    NGUITools.FindInChild<UILabel>(item, "lvl").text = members[i].lvl.ToString() + "级";

                }
                // Pooled rows past the team size are hidden only when the pool is larger, e.g. 4
                // rows for a team of 2 hides rows 2 and 3. With no team the rows are left as they
                // are, but their whole container is hidden.
                if (m_members.Count > Singleton<TeamMode>.Instance.MyTeamInfo.list.Count)
                {
                    for (int j = 0; j < m_members.Count; j++)
                    {
                        m_members[j].SetActive(j < Singleton<TeamMode>.Instance.MyTeamInfo.list.Count);
                    }
                }
                m_teamGrid.Reposition();
            }
        }


        /// <summary>
        /// Writes the kill task as num out of 1 and shows the completion marker once num reaches 1;
        /// it is called with 0 on open and with 1 when the copy finishes.
        /// </summary>
        private void SetTaskContentColor(int num)
        {
            m_taskContent.text = "杀死" + Singleton<VoidInvasionMode>.Instance.GetMonsterName()
                + ":" + num + "/1";
            m_completeObj.gameObject.SetActive(num >= 1);
        }

        /// <summary>
        /// Clears every countdown so Update cannot fire again, hides the result and revive panels,
        /// requests to quit the copy and closes the view.
        /// </summary>
        private void OnExitClick(GameObject go)
        {
            timeLeft = -1;
            failExitTimeLeft = -1;
            successGoOnTimeLeft = -1;
            fail.SetActive(false);
            success.SetActive(false);
            m_reviveObj.SetActive(false);
            Singleton<CopyMode>.Instance.ApplyQuitCopy();
            this.CloseView();
        }

        /// <summary>
        /// Same reset as OnExitClick, except that the revive panel is left alone and the view
        /// closes before the quit request; Update calls this when a countdown reaches 0.
        /// </summary>
        private void OnContinueClick(GameObject go)
        {
            timeLeft = -1;
            failExitTimeLeft = -1;
            successGoOnTimeLeft = -1;
            fail.SetActive(false);
            success.SetActive(false);
            this.CloseView();
            Singleton<CopyMode>.Instance.ApplyQuitCopy();
        }

        /// <summary>
        /// Takes over the battle UI only on void invasion maps, closing the battle view's top view
        /// and showing the exit button; on other maps it returns false and changes nothing.
        /// </summary>
        public bool TryOpen(BattleView battle)
        {
            if (MapParser.Instance.IsVoidInvasion)
            {
                battle.CloseTopView();
                Singleton<MainTopRightView>.Instance.SetShowExit(true);
                this.OpenView();
                this.gameObject.SetActive(true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Resets the view for a new run: result and revive panels hidden, the task toggle on, the
        /// end time loaded and the task shown as 0 of 1.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            tog_task.value = true;
            FindInChild<UILabel>("center/Sprite/Label").text = "虚空入侵";
            base.HandleAfterOpenView();
            fail.SetActive(false);
            success.SetActive(false);
            m_reviveObj.SetActive(false);
            m_endTime = MapMode.EndTimestamp;

            SetTaskContentColor(0);

            NGUITools.SetActive(m_descTip, false);

            m_stageTip.text = "【任务目标】 击杀BOSS";

            // Revive cost and count are loaded only when the map has a revive cost; otherwise
            // reviveTimeLeft keeps its previous value.
            if (MapParser.Instance.MapVo.revive_cost.Length > 0)
            {
                m_reviveCost.text = MapParser.Instance.MapVo.revive_cost[0].ToString();
                reviveTimeLeft = MapParser.Instance.MapVo.can_revive;
            }

            InitTeamMemberInfo();
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            m_reviveObj.SetActive(false);
        }

        public override void OpenView()
        {
            base.OpenView();
        }

        private void UpdateRewards(GoodsRewardPopUpMsg_5_21 msg)
        {
            // Fills up to 7 reward slots named 0 to 6; slots past the reward count are hidden, and
            // rewards past the seventh are not shown.
            for (int i = 0; i < 7; i++)
            {
                ItemContainer amc = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(reward, i.ToString())).initContainer();
                if (i < msg.reward.Count)
                {
                    uint id = msg.reward[i].id;
                    uint num = msg.reward[i].count;
                    amc.setGoods(id, 0, true);
                    amc.setItemCount(num);
                    amc.updateGoodsSprite();
                    amc.gameObject.SetActive(true);
                }
                else
                {
                    amc.gameObject.SetActive(false);
                }
            }
            grid_reward.Reposition();
        }

        /// <summary>
        /// Each click flips the state and turns the button 180 degrees. The panel is tweened 181
        /// units and the button 140 units to the left when folding, or back to the right when
        /// unfolding, over 0.2 s.
        /// </summary>
        private void OnFoldClick(GameObject go)
        {
            isFolded = !isFolded;
            Vector3 pos = panel.transform.localPosition;
            Vector3 pos2 = btn_fold.transform.localPosition;
            btn_fold.gameObject.transform.Rotate(new Vector3(0, 0, 180));
            if (isFolded)
            {
                pos.x = pos.x - 181;
                pos2.x = pos2.x - 140;

            }
            else
            {
                pos.x = pos.x + 181;
                pos2.x = pos2.x + 140;
            }
            TweenPosition.Begin(panel, 0.2f, pos);
            TweenPosition.Begin(btn_fold.gameObject, 0.2f, pos2);
        }


        /// <summary>
        /// Must be paired with CancelUpdateHandler; otherwise the three modes keep these handlers
        /// attached after the view closes.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<TeamMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<MapMode>.Instance.dataUpdated += DataUpdate;
            Singleton<VoidInvasionMode>.Instance.dataUpdated += DataUpdate;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TeamMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<MapMode>.Instance.dataUpdated -= DataUpdate;
            Singleton<VoidInvasionMode>.Instance.dataUpdated -= DataUpdate;
        }

        /// <summary>
        /// TeamMode code 4 rebuilds the member list; other codes are ignored.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object prama)
        {
            switch (code)
            {
                case 4:
                    InitTeamMemberInfo();
                    break;
            }
        }


        /// <summary>
        /// MapMode code 2 reloads the end time, and VoidInvasionMode.CopyFinish marks the kill task
        /// complete. Both modes feed this one handler, so a code is handled the same way whichever
        /// mode raised it.
        /// </summary>
        private void DataUpdate(object sender, int code)
        {
            switch (code)
            {
                case 2:
                    m_endTime = MapMode.EndTimestamp;
                    break;
                case VoidInvasionMode.CopyFinish:
                    SetTaskContentColor(1);
                    break;
            }
        }

        public override void Update()
        {
            // The body runs only when more than one second has passed since the last tick.
            if (Time.time - time > 1)
            {
                time = Time.time;
                // A countdown started at 10 shows 9, 8, ... 0 on successive ticks and triggers
                // OnContinueClick on the tick after it shows 0, about 11 seconds in all. The 0
                // check comes before the decrement, so the 0 label stays visible for one tick.
                if (failExitTimeLeft == 0)
                {
                    OnContinueClick(null);
                }
                if (failExitTimeLeft > 0)
                {
                    lab_failExitTimeLeft.text = "离开(" + (--failExitTimeLeft) + "秒)";
                }
                if (successGoOnTimeLeft == 0)
                {
                    OnContinueClick(null);
                }
                if (successGoOnTimeLeft > 0)
                {
                    lab_successGoOnTimeLeft.text = "继续挑战(" + (--successGoOnTimeLeft) + "秒)";
                }

                // E.g. end 1000 and server time 940 give 60 seconds. Once the end has passed, the
                // clock label keeps its last value.
                timeLeft = m_endTime - ServerTime.Instance.Timestamp;

                if (timeLeft > 0)
                {
                    m_time.text = TimeUtil.GetTimeMmss(timeLeft);
                }
            }
        }

    }
}
