using System;
using System.Collections.Generic;
using com.game.module.test;
using Com.Game.Module.TeamCopy;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Copy
{
    // Matching into a team copy as the program joins it: the team screens' match button
    // (TeamCopyMode.Match) asks for a match, TeamCopyControl opens the matching view on the
    // answer, and cancelling it is answered; a refused match shows its error. Answered by the
    // server stand-in from copy.script.
    [Collection("AppNet")]
    public class TeamCopyTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Copy/copy.script");
        private TeamCopyMode mode;

        public TeamCopyTests()
        {
            ServerSession.Fresh<TeamCopyControl>();
            mode = ServerSession.Fresh<TeamCopyMode>();
            ServerSession.Fresh<TeamCopyMatchView>();
        }

        public void Dispose()
        {
            session.Dispose();
        }

        [Fact]
        public void MatchingOpensTheMatchingViewAndCancellingIsAnswered()
        {
            List<int> codes = session.Record(mode);
            mode.Match(40101);
            session.StepUntil(() => mode.isMatching && Singleton<TeamCopyMatchView>.Instance.IsOpened);

            mode.CancelMatch();
            Assert.False(mode.isMatching);
            session.StepUntil(() => codes.Contains(3));
        }

        [Fact]
        public void ARefusedMatchShowsItsErrorAndOpensNothing()
        {
            mode.Match(40199);
            session.StepUntil(() => session.LastMessage == "This team copy is not open now");
            Assert.False(mode.isMatching);
            Assert.False(Singleton<TeamCopyMatchView>.Instance.IsOpened);
        }
    }
}
