/*
 * Tests the clan war tab with new model, control and view instances and replies from
 * guildwar.script. The view gets a placeholder game object as its root and then opens, and the
 * constructor waits until the rank reply sets the guild rank to 3. The model holds the war state,
 * rank, area and ranking, and the view's labels and the Apply button read from it. UpdateMsg_55_1
 * and UpdateMsg_55_10 are called by reflection to set that state without a reply from the server.
 * Tab buttons swap the child view and its title, while sign-up and entering both go through Apply.
 * Dispose resets IsGuildWar, which one test turns on.
 */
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
            // The placeholder gives the view a root to find its children under before OpenView
            // binds them.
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
            // The button is looked up on each access, so its label and enabled state are read
            // fresh after every update.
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
            // CanJoin turns true once the sign-up reply has arrived, and area 2 and ranking 5 come
            // with that same reply.
            session.StepUntil(() => mode.CanJoin());

            Assert.Equal(2, mode.GetCurArea());
            Assert.Equal(5u, mode.GetCurRanking());
            // Once signed up, the label changes and the button is disabled.
            Assert.Equal("已报名", Apply.label.text);
            Assert.False(Apply.isEnabled);
        }

        [Fact]
        public void RankTabPressedAsksForTheRankAndShowsTheReply()
        {
            // An empty 55_10 message clears the rank first, so the label shows the unranked text
            // until the real reply comes in.
            Internal.Call(mode, "UpdateMsg_55_10", new Proto.GuildWarRankMsg_55_10());
            UILabel myRank = view.FindInChild<UILabel>("go_child/view/FamilyWarGuildRankInfoView/go_mine/lab_myRank");

            // The click sends the rank request, and before any stepping the label still reflects
            // the empty message.
            UICamera.Click(view.FindInChild<Button>("go_funcs/btn_RankInfo").gameObject);
            Assert.Equal("[e9c984]本家族排名:[-]未上榜", myRank.text);
            session.StepUntil(() => mode.GetGuildRank() == 3);

            Assert.Equal("本周排行", view.FindInChild<UILabel>("go_child/view/title").text);
            Assert.Equal("[e9c984]本家族排名:[-]3", myRank.text);
            Assert.Equal("[e9c984]本周家族积分:[-]120",
                view.FindInChild<UILabel>("go_child/view/FamilyWarGuildRankInfoView/go_mine/lab_myScore").text);
        }

        [Fact]
        public void AreaTabShowsNoAreaUntilTheSignUpReplyNamesIt()
        {
            UILabel myArea = view.FindInChild<UILabel>("go_child/view/FamilyWarGuildAreaInfoView/go_mine/lab_myArea");

            UICamera.Click(view.FindInChild<Button>("go_funcs/btn_AreaInfo").gameObject);
            Assert.Equal("第1轮战区信息", view.FindInChild<UILabel>("go_child/view/title").text);
            // Before sign-up, the area label shows the no-area text.
            Assert.Equal("[e9c984]本家族战区:[-]暂无", myArea.text);

            UICamera.Click(Apply.gameObject);
            session.StepUntil(() => mode.CanJoin());

            Assert.Equal("[e9c984]本家族战区:[-]A", myArea.text);
        }

        [Fact]
        public void AwardTabListsTheTurnsClanRewardsByPlace()
        {
            // The award tab lists two places for the current turn.
            UICamera.Click(view.FindInChild<Button>("go_funcs/btn_AwardInfo").gameObject);

            Assert.Equal("奖励", view.FindInChild<UILabel>("go_child/view/title").text);
            Transform grid = view.FindInChild<UIGrid>("go_child/view/FamilyWarGuildAwardView/list/sv_/grid_").transform;
            Assert.Equal(2, grid.childCount);
            Assert.Equal("[925d3c]第1名", grid.GetChild(0).gameObject.FindInChild<UILabel>("lab_desc").text);
            Assert.Equal("[925d3c]第2名", grid.GetChild(1).gameObject.FindInChild<UILabel>("lab_desc").text);
        }

        [Fact]
        public void PersonalAwardTabListsTheTiersAndKillRewardsFromConfig()
        {
            UICamera.Click(view.FindInChild<Button>("go_funcs/btn_AwardInfo").gameObject);
            // btn_2 switches to the personal awards, which are built from config rather than from
            // a reply.
            UICamera.Click(view.FindInChild<Button>("go_child/view/go_funcs/btn_2").gameObject);

            GameObject award = view.FindChild("go_child/view/FamilyWarPersonAwardView");
            Assert.Equal(1, award.FindInChild<UIGrid>("list/sv_/tab_/go_join/grid_").transform.childCount);
            Transform tiers = award.FindInChild<UIGrid>("list/sv_/tab_/go_fight/list/grid_fight").transform;
            Assert.Equal(2, tiers.childCount);
            // The first tier holds two reward items.
            Assert.Equal(2, tiers.GetChild(0).gameObject.FindInChild<UIGrid>("list/grid2_").transform.childCount);
            Transform kills = award.FindInChild<UIGrid>("list/sv_/tab_/go_kill/list/grid_fight").transform;
            Assert.Equal(2, kills.childCount);
            Assert.Equal("[925d3c]累计击杀10人", kills.GetChild(0).gameObject.FindInChild<UILabel>("lab_desc").text);
            Assert.Equal("[925d3c]累计击杀20人", kills.GetChild(1).gameObject.FindInChild<UILabel>("lab_desc").text);
        }

        [Fact]
        public void EnterPressedWhileOnTheWarMapIsRefusedBeforeSending()
        {
            // A 55_1 message is built locally with the Day2 state and the Alright choice, which
            // turns Apply into the enter button.
            Proto.GuildWarStateMsg_55_1 fight = new Proto.GuildWarStateMsg_55_1();
            fight.state = (byte)Proto.GuildWarState.Day2;
            fight.canJoin = (int)Proto.GuildWarChoice.Alright;
            Internal.Call(mode, "UpdateMsg_55_1", fight);
            Assert.Equal("进入", Apply.label.text);
            // With the player already on the war map, the press is refused locally.
            MapParser.Instance.IsGuildWar = true;

            UICamera.Click(Apply.gameObject);
            // Ten steps give any reply room to arrive, and the shown messages hold only the
            // refusal.
            session.Step(10);

            Assert.Equal(new[] { "已在活动场景中" }, session.Shown);
        }
    }
}
