using System;
using com.game;
using com.game.module.Experience;
using com.game.module.main;
using com.game.module.test;
using com.game.module.Tips;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    // The quick list of timed activities (opened by the main view's button) on the activity
    // times the server sends on connecting (limitact.script, 53_8): one row an activity running
    // or to come (config.txt), the running one first and flagged; an entry pressed jumps to the
    // events screen (ExperienceView) at that activity.
    [Collection("AppNet")]
    public class LimitActFastTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Welfare/limitact.script");
        private LimitActFastModel model;

        public LimitActFastTests()
        {
            ServerSession.Fresh<ExperienceMode>();
            model = ServerSession.Fresh<LimitActFastModel>();
            Internal.Fresh("com.game.module.Experience.ExperienceControl");
            session.StepUntil(() => model.OpeningActList.Count == 2);
        }

        public void Dispose()
        {
            session.Dispose();
            MapParser.Instance.MapId = 0;
        }

        [Fact]
        public void RunningActivityComesFirstAndIsFlagged()
        {
            LimitActFastView view = ServerSession.Fresh<LimitActFastView>();
            MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainRightView>.Instance.IsOpened);
            UICamera.Click(Singleton<MainRightView>.Instance.FindChild("btn_limitAct"));
            session.StepUntil(() => view.IsOpened);
            Assert.True(model.clicked);

            Transform rows = view.FindChild("R/root/list/sv_/grid_").transform;
            Assert.Equal(2, rows.childCount);
            Assert.Equal("Treasure hunt", rows.GetChild(0).Find("lab_name").GetComponent<UILabel>().text);
            Assert.True(rows.GetChild(0).Find("flag").gameObject.activeSelf);
            Assert.Equal("Night raid", rows.GetChild(1).Find("lab_name").GetComponent<UILabel>().text);
            Assert.False(rows.GetChild(1).Find("flag").gameObject.activeSelf);
            Assert.Empty(session.Shown);
        }

        /// <summary>
        /// Pressing an entry of the list closes it and opens the events screen on its timed tab at
        /// that activity, whose tips show; an activity not begun yet offers "not open" and its go
        /// shows the activity's details instead of joining.
        /// </summary>
        [Fact]
        public void PressedEntryOpensTheEventsScreenAtThatActivity()
        {
            LimitActFastView view = ServerSession.Fresh<LimitActFastView>();
            ExperienceView events = ServerSession.Fresh<ExperienceView>();
            ServerSession.Fresh<ActivityTipsView>();
            ActivityTips details = ServerSession.Fresh<ActivityTips>();
            MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainRightView>.Instance.IsOpened);
            UICamera.Click(Singleton<MainRightView>.Instance.FindChild("btn_limitAct"));
            session.StepUntil(() => view.IsOpened);

            Transform entry = view.FindChild("R/root/list/sv_/grid_").transform.GetChild(0);
            UICamera.Click(entry.gameObject);
            session.StepUntil(() => events.IsOpened);

            Assert.False(view.IsOpened);
            Assert.Equal("参加", EventsScreenTests.Row(events, "9101").Find("join").GetComponent<Button>().label.text);
            Assert.Equal("Treasure hunt", Singleton<ActivityTipsView>.Instance.FindInChild<UILabel>("lab_name").text);

            Transform join = EventsScreenTests.Row(events, "9102").Find("join");
            Assert.Equal("未开启", join.GetComponent<Button>().label.text);
            UICamera.Click(join.gameObject);
            session.StepUntil(() => details.IsOpened);
            Assert.Equal("Night raid", details.FindInChild<UILabel>("title").text);
            Assert.Empty(session.Shown);
        }
    }
}
