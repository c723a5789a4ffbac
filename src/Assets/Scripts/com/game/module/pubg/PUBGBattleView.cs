/*
 * Drives the in-battle HUD shown on the PUBG map: a slide-out side panel with your stats, the
 * member ranking and the reward targets, plus pop-ups for revive, being removed from the map and
 * the end of a round. TryOpen opens the view only on a PUBG map, and Init caches every widget by
 * its hierarchy path and wires up the buttons. While the view is registered, PUBGMode's
 * dataUpdated event reaches DataUpdate, which refreshes the labels, the layout and the reward list
 * for the current round. Update runs a tick once per second that advances the countdown fields;
 * each of these uses -1 to mean idle and fires its action when it reaches 0.
 */
namespace Assets.Scripts.com.game.module.pubg
{
    using global::com.game;
    using global::com.game.data;
    using global::com.game.manager;
    using global::com.game.module.battle;
    using global::com.game.module.main;
    using global::com.game.module.map;
    using global::com.game.module.SystemData;
    using global::com.game.module.test;
    using global::com.game.utils;
    using global::com.game.vo;
    using Com.Game.Module.Role;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// The BattleView passed to TryOpen decides, through that call, whether this view replaces its
    /// top view.
    /// </summary>
    public class PUBGBattleView : BaseView<PUBGBattleView>, BattleViewNode, IView
    {
        private Button btnLeft;
        private GameObject panel;
        private GameObject container;
        private GameObject rankItem;
        private GameObject down;
        private GameObject top;
        private GameObject revive;
        private GameObject over;
        private GameObject tips;
        private GameObject desc;
        private GameObject rankView;
        private GameObject taskView;
        private GameObject go_downTime;
        private UIGrid grid_rank;
        private UIGrid grid_reward;
        private Button btn_allRank;
        private Button btn_remove;
        private Button btn_return;
        private Button btn_revive;
        private Button btn_exit;
        private Button btn_beKilled;
        private UILabel lab_score;
        private UILabel lab_rank;
        private UILabel lab_kill;
        private UILabel lab_num;
        private UILabel lab_reviveTime;
        private UILabel lab_exitTime;
        private UILabel lab_desc;
        private UILabel lab_time;
        private UILabel lab_beKilldRank;
        private UILabel lab_taskNum;
        private UILabel lab_downTme;
        private UILabel lab_downTimeDesc;
        private UIToggle tog_rank;
        private UIToggle tog_reward;
        private GameObject[] simpleRank = new GameObject[3];
        /// <summary>
        /// True while the side panel is slid in; FunctionMenuSwitch flips it, and Show and Hide
        /// read it so that they switch only when the state really changes.
        /// </summary>
        private bool isOpen = true;
        private int tipsVpId;
        /// <summary>
        /// Seconds left on the revive pop-up; Revive arms it at 6 and the Update tick counts it
        /// down, with -1 meaning no countdown.
        /// </summary>
        private int reviveTime = -1;
        /// <summary>
        /// Seconds left before an automatic exit from the map; Exit arms it at 6 and ExitOnClick
        /// resets it to -1.
        /// </summary>
        private int exitTime = -1;
        /// <summary>
        /// Set by Revive when the round is 3; when the revive countdown runs out, this decides
        /// whether the player exits the map or returns in place.
        /// </summary>
        private bool beKilld;
        /// <summary>
        /// Intro text chosen by UpdateInfo for the current round and shown when the view opens.
        /// </summary>
        private string ready = string.Empty;
        /// <summary>
        /// Preparation length in seconds, taken from SysPubgVo for the current round; it stays at
        /// 10 until UpdateInfo has run once.
        /// </summary>
        private int readyTime = 10;
        /// <summary>
        /// Time.time of the last one-second tick; Update compares against it so that the counters
        /// advance at most once per second.
        /// </summary>
        private float time = Time.time;
        private int last;
        /// <summary>
        /// Seconds since the battle started, reseeded by UpdateInfo and counted up by the tick; -1
        /// means the preparation phase is over and input was enabled again.
        /// </summary>
        private float startTime;
        /// <summary>
        /// Seconds left until battleInfo.endTime, shown as the mm:ss clock; a value of 0 or less
        /// clears the clock.
        /// </summary>
        private float downTime;
        /// <summary>
        /// Seconds left on the end-of-round countdown armed by Over, with -1 meaning idle.
        /// </summary>
        private int OverTime = -1;

        /// <summary>
        /// Shows the "over" pop-up instead of the revive pop-up and arms a 6-second countdown: the
        /// tick labels 6 down to 1, then calls ExitOnClick on the seventh tick.
        /// </summary>
        public void Exit()
        {
            this.tips.SetActive(true);
            // Re-enables the UIAnchor so that the pop-up is anchored again as it appears.
            this.tips.GetComponent<UIAnchor>().enabled = true;
            this.revive.SetActive(false);
            this.over.SetActive(true);
            this.exitTime = 6;
            Debug.LogError("踢出地图" + TimeUtil.GetTime(ServerTime.Instance.Timestamp));
        }

        /// <summary>
        /// Handles the exit button, the beKilled button and the end of both countdowns. Clearing
        /// exitTime first stops the tick from firing again before the scene changes to map 10000.
        /// </summary>
        private void ExitOnClick(GameObject go)
        {
            this.exitTime = -1;
            Debug.LogError("踢出地图" + TimeUtil.GetTime(ServerTime.Instance.Timestamp));
            Singleton<MapMode>.Instance.changeScene(10000, true, 0f, 0f, 0, null, false, false, true);
        }

        /// <summary>
        /// Each call flips isOpen, turns the arrow button by 180 degrees and tweens the panel to x
        /// = 0 (open) or x = -263 (closed) over 0.2 s, keeping its y. Because the rotation is
        /// relative, the arrow stays in step only if every toggle goes through this method.
        /// </summary>
        private void FunctionMenuSwitch(GameObject go)
        {
            this.isOpen = !this.isOpen;
            Vector3 localPosition = this.panel.transform.localPosition;
            this.btnLeft.transform.Rotate(new Vector3(0f, 0f, 180f));
            if (this.isOpen)
            {
                localPosition.x = 0f;
                // The button's target is scaled by 1.5: (68, 48) becomes (102, 72) when open, and
                // (-76, 48) becomes (-114, 72) when closed.
                TweenPosition.Begin(this.btnLeft.gameObject, 0.15f, (new Vector3(68f, 48f, 0f) * 1.5f));
            }
            else
            {
                localPosition.x = -263f;
                TweenPosition.Begin(this.btnLeft.gameObject, 0.15f, (new Vector3(-76f, 48f, 0f) * 1.5f));
            }
            TweenPosition.Begin(this.panel, 0.2f, localPosition);
        }

        /// <summary>
        /// Collapses the panel before hiding the arrow, so that a later Show starts from a known
        /// closed state.
        /// </summary>
        public void Hide()
        {
            if (this.isOpen)
            {
                this.FunctionMenuSwitch(null);
            }
            this.btnLeft.SetActive(false);
        }

        /// <summary>
        /// Looks up every widget by its path under the view's root and wires the callbacks; the
        /// paths must match the prefab's hierarchy.
        /// </summary>
        protected override void Init()
        {
            this.btnLeft = NGUITools.FindInChild<Button>(base.gameObject, "container/btnLeft");
            this.btnLeft.onClick = new UIWidgetContainer.VoidDelegate(this.FunctionMenuSwitch);
            this.panel = base.FindChild("container/panel");
            this.down = base.FindChild("container/panel/task/down");
            this.top = base.FindChild("container/panel/task/top");
            // Row "0" of the member list is the template that UpdateRank clones when it needs more
            // rows.
            this.rankItem = base.FindChild("container/panel/task/top/ScrollView/members/0");
            this.container = base.FindChild("container");
            this.grid_rank = base.FindInChild<UIGrid>("container/panel/task/top/ScrollView/members");
            for (int i = 0; i < 3; i++)
            {
                this.simpleRank[i] = base.FindChild("container/panel/task/top/" + i);
            }
            uint[] center = BaseDataMgr.instance.GetDataById<SysPubgSafeVo>(1).center;
            this.lab_score = base.FindInChild<UILabel>("container/panel/task/top/score");
            this.lab_rank = base.FindInChild<UILabel>("container/panel/task/top/rank");
            this.lab_kill = base.FindInChild<UILabel>("container/panel/task/down/kill");
            this.lab_num = base.FindInChild<UILabel>("container/panel/task/down/name");
            this.revive = base.FindChild("Tips/revive");
            this.over = base.FindChild("Tips/over");
            this.tips = base.FindChild("Tips");
            this.lab_reviveTime = base.FindInChild<UILabel>("Tips/revive/return/Label");
            this.lab_exitTime = base.FindInChild<UILabel>("Tips/over/exit/Label");
            this.btn_exit = base.FindInChild<Button>("Tips/over/exit");
            this.btn_return = base.FindInChild<Button>("Tips/revive/return");
            this.btn_revive = base.FindInChild<Button>("Tips/revive/revive");
            this.btn_beKilled = base.FindInChild<Button>("Tips/revive/beKilled");
            this.lab_beKilldRank = base.FindInChild<UILabel>("Tips/revive/rank");
            this.btn_revive.onClick = new UIWidgetContainer.VoidDelegate(this.ReviveOnClick);
            this.btn_return.onClick = new UIWidgetContainer.VoidDelegate(this.ReturnOnClick);
            // The chained assignment gives the beKilled button and the exit button the same
            // handler, ExitOnClick.
            this.btn_beKilled.onClick = this.btn_exit.onClick = new UIWidgetContainer.VoidDelegate(this.ExitOnClick);
            this.desc = base.FindChild("desc");
            this.lab_desc = base.FindInChild<UILabel>("desc/desc");
            this.lab_time = base.FindInChild<UILabel>("title/time");
            this.tog_rank = base.FindInChild<UIToggle>("container/panel/btnRank");
            this.tog_rank.onStateChange = new UIToggle.OnStateChange(this.OnRank);
            this.rankView = base.FindChild("container/panel/rank");
            this.taskView = base.FindChild("container/panel/task");
            this.lab_taskNum = base.FindInChild<UILabel>("container/panel/rank/score");
            this.grid_reward = base.FindInChild<UIGrid>("container/panel/rank/scrollView/grid");
            this.go_downTime = base.FindChild("downTime");
            this.lab_downTme = base.FindInChild<UILabel>("downTime/time");
            this.lab_downTimeDesc = base.FindInChild<UILabel>("downTime/desc");
        }

        /// <summary>
        /// When the toggle is on, the reward view is shown in place of the task view, and the other
        /// way round when it is off. Only the grid that has just become visible is repositioned, so
        /// its layout is recomputed while it is active.
        /// </summary>
        private void OnRank(bool state)
        {
            this.rankView.SetActive(state);
            this.taskView.SetActive(!state);
            if (state)
            {
                this.grid_reward.Reposition();
            }
            else
            {
                this.grid_rank.Reposition();
            }
        }

        /// <summary>
        /// Hides the pop-ups, sets the round layout, refreshes all data and shows the intro text
        /// for 10 seconds. The timer id is kept so that HandleBeforeCloseView can cancel the hide
        /// callback if the view closes first.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            this.tips.SetActive(false);
            this.SetPos();
            this.UpdateInfo();
            this.lab_desc.text = this.ready;
            this.desc.SetActive(true);
            this.tipsVpId = vp_Timer.In(10f, new vp_Timer.Callback(() => this.desc.SetActive(false)), null);
        }

        /// <summary>
        /// Resets the pop-ups and the countdown banner, then cancels the intro timer if one was
        /// started.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            this.revive.SetActive(false);
            this.desc.SetActive_EX(false);
            this.go_downTime.SetActive_EX(false);
            if (this.tipsVpId != 0)
            {
                vp_Timer.CancelById(this.tipsVpId);
            }
        }

        /// <summary>
        /// Pairs with CancelUpdateHandler; removing a new delegate for the same instance method
        /// works because delegate equality compares target and method.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<PUBGMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdate);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<PUBGMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdate);
        }

        /// <summary>
        /// Code 2 does a full refresh: the data, the top/down layout and the reward list for the
        /// round. Code 1 refreshes only the data. Code 4 shows a fixed message for 5 seconds. Any
        /// other code is ignored.
        /// </summary>
        private void DataUpdate(object sender, int code)
        {
            if (code == 2)
            {
                this.UpdateInfo();
                this.SetPos();
                if (Singleton<PUBGMode>.Instance.battleInfo.round == 3)
                {
                    this.SetRankReward();
                }
                else
                {
                    this.SetScoreReward();
                }
            }
            else if (code == 1)
            {
                this.UpdateInfo();
            }
            else if (code == 4)
            {
                this.desc.SetActive(true);
                this.lab_desc.text = "热血高校周围出现了毒雾，接触毒雾将快速扣除生命！";
                vp_Timer.In(5f, new vp_Timer.Callback(() => this.desc.SetActive(false)), null);
            }
        }

        /// <summary>
        /// Arms a 6-second end-of-round countdown; the tick shows it in the downTime banner and
        /// then opens PUBGOverView.
        /// </summary>
        public void Over()
        {
            this.OverTime = 6;
        }

        /// <summary>
        /// In round 3 only the beKilled button is shown, and the rank label shows roleNum. In any
        /// other round the return and revive buttons are shown, and the label shows myRank. In both
        /// cases a 6-second countdown starts; at 0 the tick exits the map or returns, depending on
        /// beKilld.
        /// </summary>
        public void Revive()
        {
            this.beKilld = (Singleton<PUBGMode>.Instance.battleInfo.round == 3) ? true : false;
            this.tips.SetActive(true);
            this.tips.GetComponent<UIAnchor>().enabled = true;
            this.revive.SetActive(true);
            this.over.SetActive(false);
            this.btn_beKilled.SetActive(this.beKilld);
            this.btn_return.SetActive(!this.beKilld);
            this.btn_revive.SetActive(!this.beKilld);
            this.reviveTime = 6;
            NGUITools.FindInChild<UILabel>(this.revive, "rank").text = "排名" + (this.beKilld ? Singleton<PUBGMode>.Instance.battleInfo.roleNum : Singleton<PUBGMode>.Instance.battleInfo.myRank);
        }

        /// <summary>
        /// Stops the revive countdown, asks RoleMode to relife with type 4 and closes the pop-up.
        /// </summary>
        private void ReturnOnClick(GameObject go)
        {
            this.reviveTime = -1;
            Singleton<RoleMode>.Instance.ReLife(4);
            this.tips.SetActive(false);
        }

        /// <summary>
        /// The pop-up and countdown close only when the player's diamonds cover revive_cost[0] of
        /// the current map. ReLife(1) is requested in either case, so with too few diamonds the
        /// countdown keeps running.
        /// </summary>
        private void ReviveOnClick(GameObject go)
        {
            if (MeVo.instance.diamond >= MapParser.Instance.MapVo.revive_cost[0])
            {
                this.reviveTime = -1;
                this.tips.SetActive(false);
            }
            Singleton<RoleMode>.Instance.ReLife(1);
        }

        /// <summary>
        /// On a PUBG map, this closes the battle's top view, shows the exit button at the top
        /// right, opens this view and returns true. On any other map it does nothing and returns
        /// false.
        /// </summary>
        public bool TryOpen(BattleView battle)
        {
            if (MapParser.Instance.IsPUBGMap)
            {
                battle.CloseTopView(false);
                Singleton<MainTopRightView>.Instance.SetShowExit(true);
                this.OpenView();
                base.gameObject.SetActive(true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// All counters move on the same one-second tick, in this order: preparation, revive, exit,
        /// end of round, round clock.
        /// </summary>
        public override void Update()
        {
            if ((Time.time - this.time) >= 1f)
            {
                this.time = Time.time;
                // Preparation phase example: readyTime 10 and startTime 7 show 3, then 2, then 1.
                // On the next tick startTime is 10 and reaches readyTime, so input comes back and
                // startTime becomes -1. Until then MapMode.DisableInput stays true.
                if (this.startTime != -1f)
                {
                    if (this.startTime >= this.readyTime)
                    {
                        MapMode.DisableInput = false;
                        this.startTime = -1f;
                        if (this.go_downTime.activeSelf)
                        {
                            this.go_downTime.SetActive(false);
                        }
                    }
                    else
                    {
                        MapMode.DisableInput = true;
                        if (!this.go_downTime.activeSelf)
                        {
                            this.go_downTime.SetActive(true);
                        }
                        this.lab_downTimeDesc.text = "即将开始";
                        this.lab_downTme.text = "djs_" + (this.readyTime - this.startTime);
                        // Replays the scale tween on the number, so it pulses on each tick.
                        NGUITools.FindInChild<TweenScale>(this.lab_downTme.gameObject, null).Replay(true);
                        this.startTime += 1f;
                    }
                }
                // Shows 6 down to 1 in the label. On the tick that finds 0 it either exits the map
                // (round-3 death) or returns through ReturnOnClick.
                if (this.reviveTime != -1)
                {
                    if (this.reviveTime == 0)
                    {
                        this.reviveTime = -1;
                        if (this.beKilld)
                        {
                            this.ExitOnClick(null);
                        }
                        else
                        {
                            this.ReturnOnClick(null);
                        }
                    }
                    else
                    {
                        this.lab_reviveTime.text = "安全区复活(" + this.reviveTime + "s)";
                        this.reviveTime--;
                    }
                }
                if (this.exitTime != -1)
                {
                    if (this.exitTime == 0)
                    {
                        this.exitTime = -1;
                        this.ExitOnClick(null);
                    }
                    else
                    {
                        this.lab_exitTime.text = "继续(" + this.exitTime + "s)";
                        this.exitTime--;
                    }
                }
                // While counting down, this also keeps the description banner visible with a fixed
                // message. At 0 it hides the banner and opens PUBGOverView.
                if (this.OverTime != -1)
                {
                    if (this.OverTime == 0)
                    {
                        this.OverTime = -1;
                        if (this.go_downTime.activeSelf)
                        {
                            this.go_downTime.SetActive(false);
                        }
                        Singleton<PUBGOverView>.Instance.OpenView();
                        this.desc.SetActive_EX(false);
                    }
                    else if (this.OverTime != -1)
                    {
                        if (!this.go_downTime.activeSelf)
                        {
                            this.go_downTime.SetActive(true);
                        }
                        this.lab_downTimeDesc.text = "即将结束";
                        this.lab_downTme.text = "djs_" + this.OverTime;
                        NGUITools.FindInChild<TweenScale>(this.lab_downTme.gameObject, null).Replay(true);
                        this.desc.SetActive_EX(true);
                        this.lab_desc.text = "积分前10的玩家才能晋级下场比赛，抓紧最后的时间吧！";
                        this.OverTime--;
                    }
                }
                if (this.downTime > 0f)
                {
                    // Every time the remaining time lands on a multiple of 10 (130, 120, …) it is
                    // read again from endTime and the server clock instead of being decremented,
                    // which corrects drift. The check uses exact float equality, so it only
                    // matches while the value is whole.
                    if ((this.downTime % 10f) == 0f)
                    {
                        this.downTime = Singleton<PUBGMode>.Instance.battleInfo.endTime - ServerTime.Instance.Timestamp;
                    }
                    else
                    {
                        this.downTime--;
                    }
                    this.lab_time.text = string.Empty;
                    // Formats the time as mm:ss with zero padding: 125 s gives 2 and 5, so
                    // "02:05". Minutes are not capped, so 6000 s shows as "100:00".
                    int value = ((int) this.downTime) / 60;
                    string minutes = (value >= 10) ? (value + string.Empty) : ("0" + value);
                    value = ((int) this.downTime) % 60;
                    string seconds = (value >= 10) ? (value + string.Empty) : ("0" + value);
                    this.lab_time.text = minutes + ":" + seconds;
                }
                else
                {
                    this.lab_time.text = string.Empty;
                }
            }
        }

        /// <summary>
        /// If the object is already active it is switched off and on again, which re-runs its
        /// components' OnDisable and OnEnable. The container is then tweened over 0.5 s with
        /// ease-in between x = -285 and x = 0: inward when active is true, outward otherwise. Its y
        /// and z are kept.
        /// </summary>
        public void SetActive(bool active)
        {
            if (base.gameObject.activeSelf)
            {
                base.gameObject.SetActive(false);
                base.gameObject.SetActive(true);
            }
            if (active)
            {
                Vector3 localPosition = this.container.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(this.container, new Vector3(-285f, localPosition.y, localPosition.z), new Vector3(0f, localPosition.y, localPosition.z), 0.5f, true, UITweener.Method.EaseIn);
            }
            else
            {
                Vector3 position = this.container.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(this.container, new Vector3(0f, position.y, position.z), new Vector3(-285f, position.y, position.z), 0.5f, true, UITweener.Method.EaseIn);
            }
        }

        /// <summary>
        /// In round 3 the top block (score, rank, member list) is hidden and the down block moves
        /// up to (0, 180), which is (0, 120) scaled by 1.5. In other rounds both blocks show, with
        /// the down block at its origin. Nothing changes while battleInfo is null.
        /// </summary>
        private void SetPos()
        {
            if (Singleton<PUBGMode>.Instance.battleInfo != null)
            {
                if (Singleton<PUBGMode>.Instance.battleInfo.round == 3)
                {
                    this.top.SetActive(false);
                    this.down.SetActive(true);
                    this.down.transform.localPosition = new Vector3(0f, 120f, 0f) * 1.5f;
                }
                else
                {
                    this.top.SetActive(true);
                    this.down.SetActive(true);
                    this.down.transform.localPosition = Vector3.zero;
                }
            }
        }

        /// <summary>
        /// Makes grid_reward hold one row per RankList entry. Each row shows the first two drops of
        /// the entry's SysDrop, using [0] as the goods id and [1] as the count, at 0.6 scale, and
        /// its id as the target rank. Every drop_list must have at least two entries of two values
        /// each, or the indexing throws.
        /// </summary>
        private void SetRankReward()
        {
            SysPubgRankReward reward = new SysPubgRankReward();
            List<GameObject> gameObjList = VoUtils.GetGameObjList(this.grid_reward, Singleton<PUBGMode>.Instance.RankList.Count);
            for (int i = 0; i <= (Singleton<PUBGMode>.Instance.RankList.Count - 1); i++)
            {
                reward = Singleton<PUBGMode>.Instance.RankList[i];
                SysDrop dataById = BaseDataMgr.instance.GetDataById<SysDrop>(reward.drop);
                ItemContainer container = NGUITools.FindChild(gameObjList[i], "0").AddMissingComponent<ItemContainer>().initContainer();
                container.SetActive(true);
                container.setGoods(dataById.drop_list[0][0], 0, true);
                container.setItemCount(dataById.drop_list[0][1], true, false, false, 1);
                container.updateGoodsSprite();
                container.gameObject.transform.localScale = Vector3.one * 0.6f;
                ItemContainer container2 = NGUITools.FindChild(gameObjList[i], "1").AddMissingComponent<ItemContainer>().initContainer();
                container2.SetActive(true);
                container2.setGoods(dataById.drop_list[1][0], 0, true);
                container2.setItemCount(dataById.drop_list[1][1], true, false, false, 1);
                container2.updateGoodsSprite();
                container2.gameObject.transform.localScale = Vector3.one * 0.6f;
                NGUITools.FindInChild<UILabel>(gameObjList[i], "target_score").text = "目标排名:" + reward.id;
            }
            this.lab_taskNum.text = "当前排名:" + Singleton<PUBGMode>.Instance.battleInfo.myRank;
            this.grid_reward.Reposition();
        }

        /// <summary>
        /// Same row layout as SetRankReward, but built from GoalList: each row's id is a target
        /// score, and the summary label shows myScore instead of myRank.
        /// </summary>
        private void SetScoreReward()
        {
            SysPubgGoalReward reward = new SysPubgGoalReward();
            List<GameObject> gameObjList = VoUtils.GetGameObjList(this.grid_reward, Singleton<PUBGMode>.Instance.GoalList.Count);
            for (int i = 0; i <= (Singleton<PUBGMode>.Instance.GoalList.Count - 1); i++)
            {
                reward = Singleton<PUBGMode>.Instance.GoalList[i];
                SysDrop dataById = BaseDataMgr.instance.GetDataById<SysDrop>(reward.drop);
                ItemContainer container = NGUITools.FindChild(gameObjList[i], "0").AddMissingComponent<ItemContainer>().initContainer();
                container.SetActive(true);
                container.setGoods(dataById.drop_list[0][0], 0, true);
                container.setItemCount(dataById.drop_list[0][1], true, false, false, 1);
                container.updateGoodsSprite();
                container.gameObject.transform.localScale = Vector3.one * 0.6f;
                ItemContainer container2 = NGUITools.FindChild(gameObjList[i], "1").AddMissingComponent<ItemContainer>().initContainer();
                container2.SetActive(true);
                container2.setGoods(dataById.drop_list[1][0], 0, true);
                container2.setItemCount(dataById.drop_list[1][1], true, false, false, 1);
                container2.updateGoodsSprite();
                container2.gameObject.transform.localScale = Vector3.one * 0.6f;
                NGUITools.FindInChild<UILabel>(gameObjList[i], "target_score").text = "目标积分:" + reward.id;
            }
            this.lab_taskNum.text = "当前积分:" + Singleton<PUBGMode>.Instance.battleInfo.myScore;
            this.grid_reward.Reposition();
        }

        /// <summary>
        /// Mirror of Hide: opens the panel if it is collapsed, then shows the arrow button.
        /// </summary>
        public void Show()
        {
            if (!this.isOpen)
            {
                this.FunctionMenuSwitch(null);
            }
            this.btnLeft.SetActive(true);
        }

        /// <summary>
        /// Copies battleInfo into the labels and reseeds the tick's counters from the server clock.
        /// For example, with the server at 1000 and the battle started at 995, startTime is 5, so a
        /// 10-second preparation shows 5 seconds left. It then rebuilds the member ranking and the
        /// reward list for the round.
        /// </summary>
        private void UpdateInfo()
        {
            if (Singleton<PUBGMode>.Instance.battleInfo != null)
            {
                // The round number is used directly as the SysPubgVo id that supplies the
                // preparation length.
                this.readyTime = (int) BaseDataMgr.instance.GetDataById<SysPubgVo>(Singleton<PUBGMode>.Instance.battleInfo.round).prepare;
                this.ready = (Singleton<PUBGMode>.Instance.battleInfo.round == 3) ? "争斗开始！死亡将会退场，活到最后将成为热血高校的霸主！" : " 击败别人获得积分，积分前10的玩家才能晋级！燃烧吧，战斗民族的热血！";
                this.lab_desc.text = this.ready;
                this.startTime = ServerTime.Instance.Timestamp - Singleton<PUBGMode>.Instance.battleInfo.startTime;
                this.downTime = Singleton<PUBGMode>.Instance.battleInfo.endTime - ServerTime.Instance.Timestamp;
                this.lab_kill.text = Singleton<PUBGMode>.Instance.battleInfo.killNum.ToString();
                this.lab_num.text = Singleton<PUBGMode>.Instance.battleInfo.roleNum.ToString();
                this.lab_score.text = Singleton<PUBGMode>.Instance.battleInfo.myScore.ToString();
                this.lab_rank.text = Singleton<PUBGMode>.Instance.battleInfo.myRank.ToString();
                this.UpdateRank();
                if (Singleton<PUBGMode>.Instance.battleInfo.round == 3)
                {
                    this.SetRankReward();
                }
                else
                {
                    this.SetScoreReward();
                }
            }
        }

        /// <summary>
        /// Walks up to the larger of the entry count and the existing row count. Each row named by
        /// its index is reused, or the template is cloned when none exists. Rows past the data are
        /// hidden rather than destroyed, so they can be reused on the next refresh. extra[1] goes
        /// to the kill label and extra[0] to the score label.
        /// </summary>
        private void UpdateRank()
        {
            if ((Singleton<PUBGMode>.Instance.battleInfo != null) && (Singleton<PUBGMode>.Instance.battleInfo.battleRanks.Count != 0))
            {
                int i = 0;
                while ((i < Singleton<PUBGMode>.Instance.battleInfo.battleRanks.Count) || (i < this.grid_rank.transform.childCount))
                {
                    GameObject item = this.grid_rank.FindChild(i.ToString());
                    if (item == null)
                    {
                        item = NGUITools.AddChild(this.grid_rank.gameObject, this.rankItem);
                    }
                    if (i >= Singleton<PUBGMode>.Instance.battleInfo.battleRanks.Count)
                    {
                        item.SetActive(false);
                    }
                    else
                    {
                        item.SetActive(true);
                        item.name = i.ToString();
                        NGUITools.FindInChild<UILabel>(item, "name").text = Singleton<PUBGMode>.Instance.battleInfo.battleRanks[i].name;
                        NGUITools.FindInChild<UILabel>(item, "kill").text = Singleton<PUBGMode>.Instance.battleInfo.battleRanks[i].extra[1].ToString();
                        NGUITools.FindInChild<UILabel>(item, "score").text = Singleton<PUBGMode>.Instance.battleInfo.battleRanks[i].extra[0].ToString();
                        NGUITools.FindInChild<UILabel>(item, "rank").text = Singleton<PUBGMode>.Instance.battleInfo.battleRanks[i].rank.ToString();
                    }
                    i++;
                }
                this.grid_rank.Reposition();
            }
        }

        /// <summary>
        /// Marks both items of a row as reached when myRank is at or better than the row's target:
        /// rank 3 marks the rows with id 5 and id 3, but not the row with id 1. Rows are found by
        /// their index name in grid_reward.
        /// </summary>
        private void UpdateRankReward()
        {
            if (Singleton<PUBGMode>.Instance.RankList != null)
            {
                for (int i = 0; i < Singleton<PUBGMode>.Instance.RankList.Count; i++)
                {
                    GameObject row = this.grid_reward.FindChild(i.ToString());
                    if (Singleton<PUBGMode>.Instance.battleInfo.myRank <= Singleton<PUBGMode>.Instance.RankList[i].id)
                    {
                        NGUITools.FindChild(row, "0/get").SetActive(true);
                        NGUITools.FindChild(row, "1/get").SetActive(true);
                    }
                    else
                    {
                        NGUITools.FindChild(row, "0/get").SetActive(false);
                        NGUITools.FindChild(row, "1/get").SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Marks both items of a row as reached once myScore meets its target: a score of 120 marks
        /// the row with id 100 but not the row with id 200. Rows are found by their index name in
        /// grid_reward.
        /// </summary>
        private void UpdateScoreReward()
        {
            if (Singleton<PUBGMode>.Instance.GoalList != null)
            {
                for (int i = 0; i < Singleton<PUBGMode>.Instance.GoalList.Count; i++)
                {
                    GameObject row = this.grid_reward.FindChild(i.ToString());
                    if (Singleton<PUBGMode>.Instance.battleInfo.myScore >= Singleton<PUBGMode>.Instance.GoalList[i].id)
                    {
                        NGUITools.FindChild(row, "0/get").SetActive(true);
                        NGUITools.FindChild(row, "1/get").SetActive(true);
                    }
                    else
                    {
                        NGUITools.FindChild(row, "0/get").SetActive(false);
                        NGUITools.FindChild(row, "1/get").SetActive(false);
                    }
                }
            }
        }

        public override bool IsLazyUI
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
                return ViewLayer.NoneLayer;
            }
        }
    }
}
