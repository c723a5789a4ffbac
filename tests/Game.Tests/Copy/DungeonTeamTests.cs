using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.DungeonTeam;
using com.game;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Dungeon;
using Com.Game.Module.TeamCopy;
using Game.Tests.Net;
using PCustomDataType;
using UnityEngine;
using Xunit;

namespace Game.Tests.Copy
{
    // The team dungeons as the program joins them: the dungeon hub (the events screen's daily row
    // 62, whose join opens it by its guide id) opens on its team tab (DungeonTeamView), which lists the dungeons of the config
    // (DungeonTeamMode); pressing one shows its details, and its match button matches into the
    // chosen difficulty's map (TeamCopyMode, 49_2); the tab asks for the attempts left
    // (DungeonTeamControl, 49_9) as it opens. Entering without a team is refused; the leader
    // of a full team enters through the ready check (TeamConfirmControl, 49_5). Answered by the
    // server stand-in from dungeonteam.script.
    [Collection("AppNet")]
    public class DungeonTeamTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Copy/dungeonteam.script");
        private DungeonTeamView view;
        private TeamCopyMode match;

        public DungeonTeamTests()
        {
            ServerSession.Listen<RoleControl>();
            ServerSession.Fresh<DungeonTeamMode>();
            ServerSession.Fresh<DungeonTeamControl>();
            ServerSession.Fresh<TeamCopyControl>();
            match = ServerSession.Fresh<TeamCopyMode>();
            ServerSession.Fresh<TeamCopyMatchView>();
            Internal.Fresh("com.game.module.Team.TeamMode");
            ServerSession.Fresh<DungeonView>();
            view = ServerSession.Fresh<DungeonTeamView>();
            Game.Tests.Welfare.EventsScreenTests.JoinDailyRow(session, "62");
            session.StepUntil(() => view.IsOpened);
            // The player presses the first dungeon of the list.
            UICamera.Click(view.FindChild("maps/grid/0"));
        }

        public void Dispose()
        {
            Singleton<DungeonView>.Instance.CloseView();
            Singleton<DungeonTeamConfirmView>.Instance.CloseView();
            MapParser.Instance.IsWildMap = false;
            session.Dispose();
        }

        // As the team info (50_2) leaves it: I (1001) lead a full team of four players.
        private void LeadAFullTeam()
        {
            MeVo.instance.Id = 1001;
            PTeam team = new PTeam();
            for (uint i = 1; i <= 4; i++)
            {
                PTeamMember m = new PTeamMember();
                m.id = i == 1 ? 1001ul : 2000000000ul + i;
                m.pos = i;
                team.list.Add(m);
            }
            Internal.Set(Internal.Instance("com.game.module.Team.TeamMode"), "<MyTeamInfo>k__BackingField", team);
            // The team gathers on a wild map.
            MapParser.Instance.IsWildMap = true;
            ServerSession.Fresh<TeamConfirmControl>();
            ServerSession.Fresh<TeamConfirmModel>();
            ServerSession.Fresh<DungeonTeamConfirmView>();
        }

        [Fact]
        public void DungeonPressedShowsItsDetailsAndItsMatchMatchesIntoItsMap()
        {
            Assert.Equal("Sunken crypt", view.FindChild("maps/grid/0").FindInChild<UILabel>("name").text);
            Assert.Equal("Clear the crypt together.", view.FindInChild<UILabel>("desc").text);
            Assert.Equal("LV.0", view.FindChild("maps/grid/0").FindInChild<UILabel>("level").text);
            // Both difficulties of the crypt can be picked.
            Assert.True(view.FindChild("diff/1").activeSelf);

            Button go = view.FindInChild<Button>("btn_match");
            UICamera.Click(go.gameObject);
            session.StepUntil(() => match.isMatching);
            Assert.Equal(99501u, match.mapId);
        }

        [Fact]
        public void TabShowsTheAttemptsLeftOfADifficultyClearedOnce()
        {
            UILabel left = view.FindInChild<UILabel>("timesLeft");
            session.StepUntil(() => left.text != "");
            Assert.Equal("剩余次数：2", left.text);

            // The hard crypt has not been cleared: its first clear does not count.
            UICamera.Click(view.FindChild("diff/1"));
            Assert.Equal("首次通关不计次数", left.text);
        }

        [Fact]
        public void EnteringWithoutATeamIsRefused()
        {
            Button enter = view.FindInChild<Button>("btn_enter");
            UICamera.Click(enter.gameObject);
            Assert.Equal("请先组队", session.LastMessage);
            Assert.False(match.isMatching);
        }

        [Fact]
        public void LeaderOfAFullTeamEntersThroughTheReadyCheck()
        {
            LeadAFullTeam();
            Button enter = view.FindInChild<Button>("btn_enter");
            UICamera.Click(enter.gameObject);

            DungeonTeamConfirmView check = Singleton<DungeonTeamConfirmView>.Instance;
            session.StepUntil(() => check.IsOpened);
            Assert.True(Singleton<TeamConfirmControl>.Instance.m_isConfirm);
            List<PTeamMember> members = Singleton<TeamConfirmModel>.Instance.msg.members;
            Assert.Equal(99501u, Singleton<TeamConfirmModel>.Instance.msg.mapId);
            Assert.Equal("Bo", members[1].name);
            Assert.Empty(session.Shown);
        }

        [Fact]
        public void DungeonNotEveryMemberMayEnterIsRefused()
        {
            LeadAFullTeam();
            int level = MeVo.instance.Level;
            session.PushLevel(99);
            try
            {
                // The hard crypt (99502, level 99).
                UICamera.Click(view.FindChild("diff/1"));
                Button enter = view.FindInChild<Button>("btn_enter");
                UICamera.Click(enter.gameObject);
                session.StepUntil(() => session.Shown.Count > 0);
            }
            finally
            {
                MeVo.instance.Level = level;
            }

            Assert.Equal(new[] { "Not every member of the team may enter this dungeon" }, session.Shown);
            Assert.False(Singleton<DungeonTeamConfirmView>.Instance.IsOpened);
        }
    }
}
