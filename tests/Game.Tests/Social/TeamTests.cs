using System;
using com.game.module.test;
using com.game.Public.Message;
using Game.Tests.Net;
using PCustomDataType;
using Xunit;

namespace Game.Tests.Social
{
    // The team module's classes are internal to the game: reached through Internal.
    [Collection("AppNet")]
    public class TeamTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Social/social.script");
        private object control;
        private object mode = Internal.Instance("com.game.module.Team.TeamMode");

        public TeamTests()
        {
            control = Internal.New("com.game.module.Team.TeamControl");
        }

        public void Dispose()
        {
            server.Dispose();
        }

        private PTeam MyTeam
        {
            get { return (PTeam) Internal.Get(mode, "MyTeamInfo"); }
        }

        /// <summary>
        /// Creating a team on the main city (50-1) makes it: the team info (50-2) becomes my team
        /// and the team info view opens on it; leaving (50-3) takes the team away again.
        /// </summary>
        [Fact]
        public void CreatedTeamBecomesMyTeamAndLeavingClearsIt()
        {
            Internal.Call(control, "CreateTeam", 10000u, false);
            server.StepUntil(() => MyTeam != null);
            Assert.True((bool) Internal.Get(mode, "isCreateTram"));
            Assert.Equal(77u, MyTeam.teamId);
            Assert.Equal("Hero", Assert.Single(MyTeam.list).name);
            object select = Internal.Instance("com.game.module.Team.TeamInfoView");
            Game.Tests.UI.UITest.StepUntil(() => (bool) Internal.Get(select, "IsOpened"));
            Assert.True((bool) Internal.Get(select, "IsOpened"));

            Internal.Call(control, "QuitTeam");
            server.StepUntil(() => MyTeam == null);
        }

        /// <summary>
        /// Creating a team while in one is refused with code 1203: no team info follows.
        /// </summary>
        [Fact]
        public void CreatingATeamWhileInOneIsRefused()
        {
            Internal.Set(mode, "isCreateTram", false);
            Internal.Call(control, "CreateTeam", 10001u, false);
            server.StepUntil(() => MessageManager.messages.Count >= 1);
            Assert.Equal("You are already in a team", MessageManager.messages[0]);
            Assert.False((bool) Internal.Get(mode, "isCreateTram"));
            Assert.Null(MyTeam);
        }
    }
}
