using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Tips;
using com.game;
using com.game.manager;
using com.game.module.Experience;
using com.game.module.main;
using com.game.module.map;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.module.Tips;
using com.game.vo;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    // The events screen (ExperienceView) opened as the main view's events button opens it, on the
    // liveness and find-back info asked on entering the world (events.script, 53_1, 118_1): the
    // daily tab's rows come from the daily activities (config.txt) with the tries the server
    // counts; a row's go button opens its activity's view, and the timetable button opens the
    // weekly timetable (WeekView) with its slots (config.txt). A timed activity starting (53_8)
    // pops up its start notice (ActivitysShowView) on a wild map, whose go jumps to the activity.
    [Collection("AppNet")]
    public class EventsScreenTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Welfare/events.script");
        private ExperienceView view;
        private int level = MeVo.instance.Level;
        private byte job = MeVo.instance.job;
        private byte sex = MeVo.instance.sex;

        public EventsScreenTests()
        {
            ServerSession.Listen<RoleControl>();
            session.PushLevel(30);
            ExperienceMode mode = ServerSession.Fresh<ExperienceMode>();
            object control = Internal.Fresh("com.game.module.Experience.ExperienceControl");
            Internal.Fresh("Assets.Scripts.com.game.module.Week.WeekView");
            view = ServerSession.Fresh<ExperienceView>();
            ServerSession.Fresh<GoldMinerView>();
            ServerSession.Fresh<ActivityTipsView>();
            // As on entering the world.
            Internal.Call(control, "RewardFindInfoMsgs");
            Internal.Call(control, "GetInfo");
            session.StepUntil(() => mode.Infos.ContainsKey(549) && mode.GetFindBackList() != null);
        }

        public void Dispose()
        {
            MeVo.instance.Level = level;
            MeVo.instance.job = job;
            MeVo.instance.sex = sex;
            AppMap.Instance.me = null;
            Singleton<MapMode>.Instance.Clear();
            session.Dispose();
        }

        internal static Transform Row(ExperienceView view, string name)
        {
            return view.FindChild("activitys/list/right/Grid/" + name).transform;
        }

        // In the main city, the main view's events button, which opens the events screen on its
        // daily tab.
        internal static void PressEventsButton(ServerSession session)
        {
            MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainTopRightView>.Instance.IsOpened);
            UICamera.Click(Singleton<MainTopRightView>.Instance.btnLilian.gameObject);
        }

        // As the main view's events button opens the events screen on its daily tab: the daily row
        // of the activity opens its tips, whose join opens the activity by its guide id.
        internal static void JoinDailyRow(ServerSession session, string id)
        {
            // (a fresh mode, whose list of opened rows is kept from its first reading; the rows
            // read the find-back list asked for on entering the world)
            ExperienceMode mode = ServerSession.Fresh<ExperienceMode>();
            Internal.Call(Internal.Fresh("com.game.module.Experience.ExperienceControl"), "RewardFindInfoMsgs");
            session.StepUntil(() => mode.GetFindBackList() != null);
            ExperienceView events = ServerSession.Fresh<ExperienceView>();
            ActivityTipsView tips = ServerSession.Fresh<ActivityTipsView>();
            PressEventsButton(session);
            session.StepUntil(() => events.IsOpened);
            // The rows are built over frames; the built one carries its ExperienceItem.
            Transform grid = events.FindChild("activitys/list/right/Grid").transform;
            GameObject row = null;
            session.StepUntil(() =>
            {
                foreach (Transform child in grid)
                    if (child.name == id && child.GetComponent<ExperienceItem>() != null) row = child.gameObject;
                return row != null;
            });
            UICamera.Click(row);
            session.StepUntil(() => tips.IsOpened);
            Button join = tips.FindInChild<Button>("join");
            UICamera.Click(join.gameObject);
        }

        [Fact]
        public void DailyRowsShowTheirTriesAndAGoOpensTheActivity()
        {
            PressEventsButton(session);
            session.StepUntil(() => view.IsOpened);

            Transform gold = Row(view, "549");
            Assert.Equal("Gold rush", gold.Find("title").GetComponent<UILabel>().text);
            Assert.Contains("3/5", gold.Find("v0").GetComponent<UILabel>().text);
            Assert.True(gold.Find("join").gameObject.activeSelf);
            // The first row is selected: its tips show beside the list.
            Assert.True(Singleton<ActivityTipsView>.Instance.IsOpened);

            // Below its level the row offers no go button, only the level it opens at.
            Transform abyss = Row(view, "9120");
            Assert.False(abyss.Find("join").gameObject.activeSelf);
            Assert.Equal("60级开启", abyss.Find("lvl").GetComponent<UILabel>().text);

            UICamera.Click(gold.Find("join").gameObject);
            session.StepUntil(() => Singleton<GoldMinerView>.Instance.IsOpened);
            Assert.Empty(session.Shown);
        }

        [Fact]
        public void StrongerTabRecommendsItsLevelsPowerAndAWayOpensItsScreen()
        {
            PressEventsButton(session);
            session.StepUntil(() => view.IsOpened);
            UICamera.Click(view.FindChild("left/ckb_stronger"));
            Com.Game.Module.stronger.strongerView stronger = Singleton<Com.Game.Module.stronger.strongerView>.Instance;
            session.StepUntil(() => stronger.IsOpened);
            // The recommended power of level 30: both rows of config.txt's guide (200 + 500).
            Assert.Equal("700", stronger.FindInChild<UILabel>("go_roleInfo/lab_maxPower").text);

            UICamera.Click(stronger.FindChild("go_funcs/0"));
            Transform pets = stronger.FindChild("go_child/ViewType1/list/sv_/grid_").transform.GetChild(0);
            Assert.Equal("Pets", pets.Find("lab_name").GetComponent<UILabel>().text);
            Assert.Equal("Weak", pets.Find("lab_dengji").GetComponent<UILabel>().text);
            // Its go opens the pet screen (guide 516), which a hero with no pet is refused.
            Internal.Fresh("Com.Game.Module.Pet.PetMode");
            UICamera.Click(pets.Find("btn_go").gameObject);
            Assert.Equal(new[] { LanguageManager.GetWord("PetView_100") }, session.Shown);
        }

        [Fact]
        public void TimetableButtonShowsTheWeeksSlots()
        {
            PressEventsButton(session);
            session.StepUntil(() => view.IsOpened);

            UICamera.Click(view.FindChild("activitys/btn_week"));
            Transform rows = view.FindChild("week/items/Grid").transform;
            session.StepUntil(() => rows.childCount == 2);

            Assert.Equal("[402d27]0天12小时0分", rows.GetChild(0).Find("0/Label").GetComponent<UILabel>().text);
            Assert.Contains("Clan war", rows.GetChild(0).Find("3/Label").GetComponent<UILabel>().text);
            Assert.Contains("Lords challenge", rows.GetChild(1).Find("7/Label").GetComponent<UILabel>().text);
            Assert.True(view.FindChild("week").activeSelf);
        }

        // Enters a map as the scene change does (4_1 answered by events.script), with the hero
        // the change puts on the map as login sets it, and asks for the activity times (53_8: the
        // server sends them as activities start; here asked with the client's own request).
        private ActivitysShowView EnterAndStartGoldRush(uint mapId)
        {
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
            ServerSession.Fresh<MapControl>();
            MapMode map = Singleton<MapMode>.Instance;
            map.Clear();
            ActivitysShowView notice = ServerSession.Fresh<ActivitysShowView>();
            // No map loaded yet, as after login (an earlier test may have left one).
            MapParser.Instance.ResetMap();
            map.changeScene(mapId);
            session.StepUntil(() => map.CurMapId == mapId);
            map.ChangeSceneOver();
            session.StepUntil(() => !MapParser.Instance.IsChange);
            Internal.Call(Internal.Instance("com.game.module.Experience.ExperienceControl"), "Request53_8");
            session.StepUntil(() => Singleton<ExperienceMode>.Instance.ShowList.ContainsKey(9103));
            return notice;
        }

        /// <summary>
        /// A timed activity starting while the player is on a wild map pops up its start notice;
        /// the notice's go opens the activity's view and tells the main view's timed button it was
        /// seen (187).
        /// </summary>
        [Fact]
        public void StartNoticeOnAWildMapGoesToTheActivity()
        {
            LimitActFastModel fast = ServerSession.Fresh<LimitActFastModel>();
            List<int> codes = session.Record(fast);
            ActivitysShowView notice = EnterAndStartGoldRush(99401);
            session.StepUntil(() => notice.IsOpened);
            Assert.Equal("Gold rush活动已开启", notice.FindInChild<UILabel>("anchor/desc").text);

            Button go = notice.FindInChild<Button>("anchor/btn_use");
            UICamera.Click(go.gameObject);
            session.StepUntil(() => Singleton<GoldMinerView>.Instance.IsOpened);
            Assert.True(fast.clicked);
            Assert.Contains(187, codes);
            Assert.False(notice.IsOpened);
        }

        /// <summary>
        /// In the main city the start notice does not pop up: the activity is only put aside.
        /// </summary>
        [Fact]
        public void StartNoticeStaysAsideInTheCity()
        {
            ActivitysShowView notice = EnterAndStartGoldRush(10000);
            session.Step(5);
            Assert.False(notice.IsOpened);
            Assert.Equal(9103u, Singleton<ExperienceMode>.Instance.ChangeMapShowActivitId);
        }
    }
}
