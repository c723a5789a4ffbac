using System;
using Assets.Scripts.com.game.module.DungeonTeam;
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Social
{
    [Collection("AppNet")]
    public class TeamConfirmTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Social/social.script");
        private TeamConfirmControl control;

        public TeamConfirmTests()
        {
            control = new TeamConfirmControl();
            // The ready check shows on the wild map the team gathers on.
            MapParser.Instance.IsWildMap = true;
        }

        public void Dispose()
        {
            MapParser.Instance.IsWildMap = false;
            server.Dispose();
        }

        /// <summary>
        /// Confirming entry to a team dungeon (49-5) while a teammate has not: the ready-check
        /// view opens with the members' answers.
        /// </summary>
        [Fact]
        public void ConfirmWithATeammatePendingOpensTheReadyCheck()
        {
            control.SendConfirmMsg(20001, 1);
            Assert.True(control.m_isConfirm);
            TeamConfirmModel model = Singleton<TeamConfirmModel>.Instance;
            server.StepUntil(() => model.msg.mapId == 20001);
            Assert.False(model.CheckAllReady(model.msg.members));
            Assert.Equal("Bo", model.msg.members[1].name);
            Game.Tests.UI.UITest.StepUntil(() => Singleton<DungeonTeamConfirmView>.Instance.IsOpened);
            Assert.True(Singleton<DungeonTeamConfirmView>.Instance.IsOpened);
        }

        /// <summary>
        /// A dungeon not every member may enter is refused with code 1205.
        /// </summary>
        [Fact]
        public void ConfirmForADungeonNotEveryoneMayEnterIsRefused()
        {
            control.SendConfirmMsg(20002, 1);
            server.StepUntil(() => MessageManager.messages.Count >= 1);
            Assert.Equal("Not every member of the team may enter this dungeon", MessageManager.messages[0]);
            Assert.False(Singleton<DungeonTeamConfirmView>.Instance.IsOpened);
        }
    }
}
