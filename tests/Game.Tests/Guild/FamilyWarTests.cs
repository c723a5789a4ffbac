using System;
using com.game;
using com.game.module.test;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Guild
{
    // The clan war tab of the guild hall (FamilyWarView, bound to the hall's child as GuildView
    // binds it): opening asks for the rank (55_10), the server answers with the war state (55_1)
    // and the rank; the sign-up button sends 55_2 and shows the clan signed up. FamilyWarControl
    // hands the replies to FamilyWarModel. Answers come from guildwar.script.
    [Collection("AppNet")]
    public class FamilyWarTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Guild/guildwar.script");
        private FamilyWarModel mode;
        private FamilyWarView view;

        public FamilyWarTests()
        {
            mode = ServerSession.Fresh<FamilyWarModel>();
            ServerSession.Fresh<FamilyWarControl>();
            view = ServerSession.Fresh<FamilyWarView>();
            view.gameObject = GameObject.CreatePlaceholder("FamilyWarView");
            view.OpenView();
            session.StepUntil(() => mode.GetGuildRank() == 3);
        }

        public void Dispose()
        {
            MapParser.Instance.IsGuildWar = false;
            session.Dispose();
        }

        private Button Apply
        {
            get { return view.FindInChild<Button>("btn_Apply"); }
        }

        [Fact]
        public void OpenedInSignUpShowsTheScheduleAndSignUpPressedShowsTheClanSignedUp()
        {
            Assert.Equal("<第1轮>", view.FindInChild<UILabel>("go_warInfo/lab_warTitle").text);
            Assert.Equal("[e9c984]报名:[-]Monday all day\n[e9c984]比赛:[-]Wednesday 20:00",
                view.FindInChild<UILabel>("go_warInfo/lab_warDesc").text);
            Assert.Equal("报名", Apply.label.text);
            Assert.True(Apply.isEnabled);

            UICamera.Click(Apply.gameObject);
            session.StepUntil(() => mode.CanJoin());

            Assert.Equal(2, mode.GetCurArea());
            Assert.Equal(5u, mode.GetCurRanking());
            Assert.Equal("已报名", Apply.label.text);
            Assert.False(Apply.isEnabled);
        }

        [Fact]
        public void EnterPressedWhileOnTheWarMapIsRefusedBeforeSending()
        {
            Proto.GuildWarStateMsg_55_1 fight = new Proto.GuildWarStateMsg_55_1();
            fight.state = (byte)Proto.GuildWarState.Day2;
            fight.canJoin = (int)Proto.GuildWarChoice.Alright;
            Internal.Call(mode, "UpdateMsg_55_1", fight);
            Assert.Equal("进入", Apply.label.text);
            MapParser.Instance.IsGuildWar = true;

            UICamera.Click(Apply.gameObject);
            session.Step(10);

            Assert.Equal(new[] { "已在活动场景中" }, session.Shown);
        }
    }
}
