using System;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.DungeonTeam;
using com.game.module.test;
using Com.Game.Module.Dungeon;
using Com.Game.Module.TeamCopy;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Copy
{
    // The team dungeons as the program joins them: the dungeon hub (opened through its guide id,
    // 62) opens on its team tab (DungeonTeamView), which lists the dungeons of the config
    // (DungeonTeamMode); pressing one shows its details, and its match button matches into the
    // chosen difficulty's map (TeamCopyMode, 49_2). Entering without a team is refused. Answered by
    // the server stand-in from dungeonteam.script.
    [Collection("AppNet")]
    public class DungeonTeamTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Copy/dungeonteam.script");
        private DungeonTeamView view;
        private TeamCopyMode match;

        public DungeonTeamTests()
        {
            ServerSession.Fresh<DungeonTeamMode>();
            ServerSession.Fresh<TeamCopyControl>();
            match = ServerSession.Fresh<TeamCopyMode>();
            ServerSession.Fresh<TeamCopyMatchView>();
            Internal.Fresh("com.game.module.Team.TeamMode");
            ServerSession.Fresh<DungeonView>();
            view = ServerSession.Fresh<DungeonTeamView>();
            UIGuideConst.openByUIGuideID(62);
            session.StepUntil(() => view.IsOpened);
            // The player presses the first dungeon of the list.
            view.FindChild("maps/grid/0").GetComponent<UIToggle>().value = true;
        }

        public void Dispose()
        {
            Singleton<DungeonView>.Instance.CloseView();
            session.Dispose();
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
            go.onClick(go.gameObject);
            session.StepUntil(() => match.isMatching);
            Assert.Equal(99501u, match.mapId);
        }

        [Fact]
        public void EnteringWithoutATeamIsRefused()
        {
            Button enter = view.FindInChild<Button>("btn_enter");
            enter.onClick(enter.gameObject);
            Assert.Equal("请先组队", session.LastMessage);
            Assert.False(match.isMatching);
        }
    }
}
