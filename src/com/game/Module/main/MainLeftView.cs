/*
 * Builds the left panel of the main screen: a slide-out task area with task, team, guild robber
 * and year monster tabs, plus a map name and line widget. Init hands child GameObjects to several
 * singleton views so they draw inside this panel, and wires the tabs so that pressing one that is
 * already on opens the matching full view. After the view opens, HandleAfterOpenView refreshes the
 * map widget and then picks which tabs show for the current map type. Registered model events and
 * a one-second Update keep the task guide, team tips, line label and map widget position current.
 */
using Assets.Scripts.com.game.module.Map;
using Assets.Scripts.com.game.module.Task;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.Guide;
using com.game.module.map;
using com.game.module.Task;
using com.game.module.Team;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Guild;
using Com.Game.Module.SystemSetting;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace com.game.module.main
{
    public class MainLeftView : BaseView<MainLeftView>
    {
        public bool isAutoRoad;
        /// <summary>
        /// True while the task panel is slid in; FunctionMenuSwitch flips it, and Hide and Show
        /// call that only when the state differs.
        /// </summary>
        private bool isOpen = true;
        private UIToggle togTask;
        private UILabel lab_map;
        private UILabel map_line;
        private Button btn_map;
        private GameObject mapGo;
        private Button btnLeft;
        private GameObject panel;
        private UIToggle togTeam;
        private GameObject teamTips;
        private GameObject task;
        private GameObject container;
        private UIToggle togRobber;
        private GameObject goRobber;
        private UIToggle togYearMonster;
        private GameObject goYearMonster;
        private float nextTime;
        /// <summary>
        /// While false, Show returns early, so the panel stays hidden until FirstMapShowHide(true)
        /// is called.
        /// </summary>
        private bool firstMapShow = true;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public UIToggle TogTask
        {
            get
            {
                return this.togTask;
            }
        }

        protected override void Init()
        {
            this.task = base.FindChild("task");
            this.panel = base.FindChild("task/panel");
            this.btnLeft = NGUITools.FindInChild<Button>(base.gameObject, "task/btnLeft");
            this.btnLeft.onClick = new UIWidgetContainer.VoidDelegate(this.FunctionMenuSwitch);
            // These singletons are given child objects of this panel, so their open and close
            // calls act on parts of this view.
            Singleton<TaskNavigator>.Instance.Init(base.FindChild("task/panel/task"));
            Singleton<GuildTaskShowView>.Instance.gameObject = base.FindChild("guildTask");
            Singleton<MainTeam>.Instance.gameObject = base.FindChild("task/panel/team");
            this.togTask = base.FindInChild<UIToggle>("task/panel/btnTask");
            // Opens the full task list only on press-down while the task tab is already on, not on
            // release.
            this.togTask.onPress = (o, s) =>
            {
                if (s && this.togTask.value)
                {
                    Singleton<TaskView>.Instance.OpenView(TaskView.TaskTogView.taken);
                }
            };
            this.togTeam = base.FindInChild<UIToggle>("task/panel/btnTeam");
            // Turning the team tab on shows the embedded team panel, and turning it off hides it.
            this.togTeam.onStateChange = state =>
            {
                if (state)
                {
                    Singleton<MainTeam>.Instance.OpenView();
                }
                else
                {
                    Singleton<MainTeam>.Instance.CloseView();
                }
            };
            // With a current team the press opens team info; without one it opens the team
            // selection view.
            this.togTeam.onPress = (o, s) =>
            {
                if (s && this.togTeam.value)
                {
                    if (Singleton<TeamMode>.Instance.MyTeamInfo != null)
                    {
                        Singleton<TeamInfoView>.Instance.OpenView();
                    }
                    else
                    {
                        Singleton<TeamSelectView>.Instance.OpenView(false, 0u);
                    }
                }
            };
            this.teamTips = base.FindChild("task/panel/btnTeam/tips");
            this.togRobber = base.FindInChild<UIToggle>("task/panel/tog_Robber");
            this.goRobber = base.FindChild("task/panel/robber");
            Singleton<GuildRobberFightView>.Instance.gameObject = this.goRobber;
            this.togRobber.onPress = (o, s) =>
            {
                if (s && this.togRobber.value)
                {
                    Singleton<GuildRobberFightView>.Instance.OpenView();
                }
            };
            this.mapGo = base.FindChild("map");
            this.lab_map = base.FindInChild<UILabel>("map/name");
            // The map button does nothing while MapId is 99999, the same guard that
            // OnChangeLineBtnClick uses.
            base.FindInChild<Button>("map").onClick = o =>
            {
                if (MapParser.Instance.MapId == 99999u)
                {
                    return;
                }
                ViewManager.CloseAllView(false, null);
                Singleton<MapView>.Instance.OpenView();
            };
            this.map_line = base.FindInChild<UILabel>("map/line/lineName");
            base.FindInChild<Button>("map/line").onClick = new UIWidgetContainer.VoidDelegate(this.OnChangeLineBtnClick);
            this.togYearMonster = base.FindInChild<UIToggle>("task/panel/tog_YearMonster");
            this.goYearMonster = base.FindChild("task/panel/yearMonster");
            Singleton<NewYearMonsterScoreView>.Instance.gameObject = this.goYearMonster;
            this.togYearMonster.onPress = (o, s) =>
            {
                if (s && this.togYearMonster.value)
                {
                    Singleton<NewYearMonsterScoreView>.Instance.OpenView();
                }
            };
        }

        public override void Clear()
        {
            Singleton<TaskNavigator>.Instance.Clear();
            base.Clear();
        }

        /// <summary>
        /// Each call flips isOpen and rotates the arrow 180 degrees, so calls must stay in step
        /// with the real panel state; the arrow tweens over 0.15 s to (159, 79.5) when open or to
        /// (-109.5, 79.5) when closed.
        /// </summary>
        private void FunctionMenuSwitch(GameObject go)
        {
            this.isOpen = !this.isOpen;
            Vector3 position = this.panel.transform.localPosition;
            this.btnLeft.transform.Rotate(new Vector3(0f, 0f, 180f));
            if (this.isOpen)
            {
                position.x = 0f;
                TweenPosition.Begin(this.btnLeft.gameObject, 0.15f, new Vector3(106f, 53f, 0f) * 1.5f);
            }
            else
            {
                // A closed panel slides to x -394.5 over 0.2 s, and an open one returns to x 0,
                // keeping y and z.
                position.x = -394.5f;
                TweenPosition.Begin(this.btnLeft.gameObject, 0.15f, new Vector3(-73f, 53f, 0f) * 1.5f);
            }
            TweenPosition.Begin(this.panel, 0.2f, position);
        }

        public void OnEnterBattle()
        {
            // Entering battle hides the panel except on guild robber and year monster maps.
            if (!MapParser.Instance.IsGuildRobber && !MapParser.Instance.IsYearMonsterMap)
            {
                this.Hide();
            }
        }

        private void SetDefaultShow()
        {
            // On event maps only the robber or year monster tab is shown, selected and its score
            // view opened; then the task list and team panel are hidden.
            if (MapParser.Instance.IsGuildRobber || MapParser.Instance.IsYearMonsterMap)
            {
                this.task.SetActive(true);
                Singleton<MainTeam>.Instance.OpenView();
                this.togTask.gameObject.SetActive(false);
                if (MapParser.Instance.IsGuildRobber)
                {
                    this.togYearMonster.gameObject.SetActive(false);
                    this.goYearMonster.SetActive(false);
                    this.togRobber.gameObject.SetActive(true);
                    this.togRobber.ForceSetValueTrue();
                    Singleton<GuildRobberFightView>.Instance.OpenView();
                }
                else
                {
                    ExtendUtils.SetActive_EX(this.goRobber, false);
                    this.togRobber.gameObject.SetActive(false);
                    this.togYearMonster.gameObject.SetActive(true);
                    this.togYearMonster.ForceSetValueTrue();
                    Singleton<NewYearMonsterScoreView>.Instance.OpenView();
                }
                base.FindChild("task/panel/task").SetActive(false);
                // MainTeam is opened first and its object hidden afterwards, which leaves the team
                // panel inactive on these maps.
                Singleton<MainTeam>.Instance.gameObject.SetActive(false);
            }
            else if (MapParser.Instance.MapId == 42000u)
            {
                // Map 42000 hides the task area and shows the guild task view instead.
                this.task.SetActive(false);
                Singleton<GuildTaskShowView>.Instance.OpenView();
            }
            else
            {
                this.SetCommonDefaultShow();
            }
        }

        private void SetCommonDefaultShow()
        {
            // Resets every event tab and view so that an earlier event map leaves nothing showing,
            // then turns the task tab on.
            this.task.SetActive(true);
            this.UpdateTaskGuideStatu();
            Singleton<MainTeam>.Instance.OpenView();
            this.togRobber.gameObject.SetActive(false);
            this.goRobber.SetActive(false);
            this.togYearMonster.gameObject.SetActive(false);
            this.goYearMonster.SetActive(false);
            Singleton<GuildRobberFightView>.Instance.CloseView();
            Singleton<NewYearMonsterScoreView>.Instance.CloseView();
            Singleton<GuildTaskShowView>.Instance.CloseView();
            this.togTask.gameObject.SetActive(true);
            this.togTask.ForceSetValueTrue();
            // A zero-delay timer runs the navigator open in a timer callback, after which its
            // visibility follows the task tab.
            vp_Timer.In(0f, () =>
            {
                Singleton<TaskNavigator>.Instance.OpenView();
                Singleton<TaskNavigator>.Instance.SetActive(this.togTask.value);
            }, null);
        }

        public void FirstMapShowHide(bool val)
        {
            // The flag is stored before Show runs so that Show's early return sees the new value.
            this.firstMapShow = val;
            if (val)
            {
                this.Show();
            }
            else
            {
                this.Hide();
            }
        }

        public void Hide()
        {
            // Collapses only if open, so repeated Hide calls never slide the panel back in; the
            // arrow button is hidden either way.
            if (this.isOpen)
            {
                this.FunctionMenuSwitch(null);
            }
            this.btnLeft.SetActive(false);
        }

        public void Show()
        {
            // Does nothing while firstMapShow is false, which leaves the arrow button hidden.
            if (!this.firstMapShow)
            {
                return;
            }
            if (!this.isOpen)
            {
                this.FunctionMenuSwitch(null);
            }
            this.btnLeft.SetActive(true);
        }

        public void SetActive(bool active)
        {
            // An active view is switched off and on before tweening; e.g. true fades the task area
            // in while sliding it from x -190 to 0 over 0.5 s, and false does the reverse.
            if (base.gameObject.activeSelf)
            {
                base.gameObject.SetActive(false);
                base.gameObject.SetActive(true);
            }
            if (active)
            {
                TweenUtils.AddTweenAlphaComponent(this.task, 0f, 1f, 0.5f, true);
                Vector3 position = this.task.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(this.task, new Vector3(-190f, position.y, position.z), new Vector3(0f, position.y, position.z), 0.5f, true, UITweener.Method.EaseIn);
            }
            else
            {
                TweenUtils.AddTweenAlphaComponent(this.task, 1f, 0f, 0.5f, true);
                Vector3 position = this.task.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(this.task, new Vector3(0f, position.y, position.z), new Vector3(-190f, position.y, position.z), 0.5f, true, UITweener.Method.EaseIn);
            }
        }

        private void OnChangeLineBtnClick(GameObject go)
        {
            if (MapParser.Instance.MapId == 99999u)
            {
                return;
            }
            // Sends the line request to SystemSettingMode with argument 2; on map 99999 it returns
            // early, like the map button.
            Singleton<SystemSettingMode>.Instance.RequestMy_instance(2u);
        }

        public void SetMapState(bool state)
        {
            this.mapGo.SetActive(state);
        }

        protected override void HandleAfterOpenView()
        {
            // Map info is refreshed before SetDefaultShow, which then chooses the tabs for that
            // same map.
            this.UpdateMapInfo();
            this.SetDefaultShow();
        }

        protected override void HandleBeforeCloseView()
        {
            // Closes the embedded team and guild task views, which use this panel's objects.
            Singleton<MainTeam>.Instance.CloseView();
            Singleton<GuildTaskShowView>.Instance.CloseView();
        }

        private void UpdateMapInfo()
        {
            this.lab_map.text = MapParser.Instance.GetMapName(MapParser.Instance.MapId);
            SysMapVo mapVo = BaseDataMgr.instance.GetDataById<SysMapVo>(MapParser.Instance.MapId);
            // The line widget shows only when role has more than one entry and role[1] is nonzero;
            // e.g. {1} hides it, {1, 0} hides it, {1, 3} shows it.
            bool showLine = mapVo.role.Length != 1;
            if (mapVo.role.Length != 1)
            {
                showLine = showLine && mapVo.role[1] != 0u;
            }
            // The line number is written as a Chinese numeral followed by 线, the same format
            // MapDataUpdate writes.
            this.map_line.text = VoUtils.GetChineseNum((int) Singleton<MapMode>.Instance.Line) + "线";
            this.map_line.transform.parent.gameObject.SetActive(showLine);
            // The map widget is hidden during boss challenges and challenge battles.
            this.SetMapState(!MapParser.Instance.isChallengeBoss && !MapParser.Instance.isChallengeBattle);
        }

        private void UpdateTaskGuideStatu()
        {
            TaskVo mainTask = Singleton<TaskModel>.Instance.CurrentMainTaskVo;
            // Pending ShowTaskGuide timers are cancelled first, so at most one delayed guide is
            // queued; an active guide hides the navigator's own guide, and otherwise a main task
            // schedules ShowTaskGuide after 0.5 s.
            vp_Timer.CancelAll("ShowTaskGuide");
            if (Singleton<GuideModel>.Instance.IsShowGuide)
            {
                Singleton<TaskNavigator>.Instance.ShowGuide(false);
            }
            else if (mainTask != null)
            {
                vp_Timer.In(0.5f, new vp_Timer.Callback(this.ShowTaskGuide), null);
            }
        }

        public override void Update()
        {
            if (Time.time > this.nextTime)
            {
                // Once per second this refreshes the team apply tip and lets TaskNavigator update.
                this.nextTime = Time.time + 1f;
                this.teamTips.SetActive(Singleton<TeamMode>.Instance.IsShowApplyTips);
                Singleton<TaskNavigator>.Instance.Udpate();
            }
        }

        public void ShowTaskGuide()
        {
            // Acts only at level 1 or below: the guide shows when the pet is not flying and
            // WelcomeView is not open, and is hidden otherwise.
            if (MeVo.instance.Level <= 1)
            {
                Singleton<TaskNavigator>.Instance.ShowGuide(!Singleton<MainTopRightView>.Instance.PetFlying && !Singleton<WelcomeView>.Instance.IsOpened);
            }
        }

        public override void RegisterUpdateHandler()
        {
            // Each handler added here is removed in CancelUpdateHandler; the two lists must match
            // or a closed view keeps receiving events.
            Singleton<TaskModel>.Instance.dataUpdated += new DataUpateHandler(this.TaskDataUpdate);
            Singleton<GuideModel>.Instance.dataUpdated += new DataUpateHandler(this.GuideDataUpdate);
            Singleton<MapMode>.Instance.dataUpdated += new DataUpateHandler(this.MapDataUpdate);
            Singleton<CMessageModel>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TaskModel>.Instance.dataUpdated -= new DataUpateHandler(this.TaskDataUpdate);
            Singleton<GuideModel>.Instance.dataUpdated -= new DataUpateHandler(this.GuideDataUpdate);
            Singleton<MapMode>.Instance.dataUpdated -= new DataUpateHandler(this.MapDataUpdate);
            Singleton<CMessageModel>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
        }

        private bool IsShowBossName
        {
            get
            {
                // True on boss-type maps, where the map widget is placed by its anchor instead of
                // at a fixed position.
                return MapParser.Instance.IsDarkBoss || MapParser.Instance.IsZorkDoorBoss || MapParser.Instance.IsFalseWildLeaderMap || MapParser.Instance.IsWorldLeader || MapParser.Instance.IsSYMK;
            }
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            if (sender == Singleton<CMessageModel>.Instance)
            {
                // Code 251 anchors the map widget 30 units down on boss maps; elsewhere the anchor
                // is turned off and the widget is placed at (24.75, 135.6).
                if (code == 251)
                {
                    UIAnchor anchor = NGUITools.FindInChild<UIAnchor>(this.mapGo, null);
                    if (this.IsShowBossName)
                    {
                        anchor.unitOffset = Vector3.down * 20f * 1.5f;
                        anchor.enabled = true;
                    }
                    else
                    {
                        anchor.enabled = false;
                        this.mapGo.transform.localPosition = new Vector3(16.5f, 90.4f, 0f) * 1.5f;
                    }
                }
                else if (code == 252)
                {
                    UIAnchor anchor = NGUITools.FindInChild<UIAnchor>(this.mapGo, null);
                    if (this.IsShowBossName)
                    {
                        // Code 252 instead offsets it 750 units up on boss maps, with the same
                        // fixed position as the fallback.
                        anchor.unitOffset = Vector3.up * 500f * 1.5f;
                        anchor.enabled = true;
                    }
                    else
                    {
                        anchor.enabled = false;
                        this.mapGo.transform.localPosition = new Vector3(16.5f, 90.4f, 0f) * 1.5f;
                    }
                }
            }
        }

        private void TaskDataUpdate(object sender, int code)
        {
            switch (code)
            {
                // Code 7 clicks the main task after 0.4 s, code 6 rechecks the task guide, and
                // other codes are ignored.
                case 7:
                    vp_Timer.In(0.4f, () => Singleton<TaskNavigator>.Instance.OnClickTask(TaskType.Main), null);
                    break;
                case 6:
                    this.UpdateTaskGuideStatu();
                    break;
            }
        }

        private void MapDataUpdate(object sender, int code)
        {
            // Rewrites the line label for every map event code, whatever the code is.
            this.map_line.text = VoUtils.GetChineseNum((int) Singleton<MapMode>.Instance.Line) + "线";
        }

        private void GuideDataUpdate(object sender, int code)
        {
            // Only guide code 1 rechecks the task guide.
            if (code == 1)
            {
                this.UpdateTaskGuideStatu();
            }
        }

        private void OnGuildDataUpdate(object sender, int code)
        {
            // When the guild robber open code arrives, the open sequence runs again so that map
            // info and tabs are rebuilt.
            if (code == Singleton<GuildMode>.Instance.UPDATE_GUILD_ROBBER_ISPOEN)
            {
                this.HandleAfterOpenView();
            }
        }

        public void OnChangeScene()
        {
            // Places the map widget the same way as code 251 in DataUpdated, applied on scene
            // change.
            UIAnchor anchor = NGUITools.FindInChild<UIAnchor>(this.mapGo, null);
            if (this.IsShowBossName)
            {
                anchor.unitOffset = Vector3.down * 20f * 1.5f;
                anchor.enabled = true;
            }
            else
            {
                anchor.enabled = false;
                this.mapGo.transform.localPosition = new Vector3(16.5f, 90.4f, 0f) * 1.5f;
            }
        }
    }
}
