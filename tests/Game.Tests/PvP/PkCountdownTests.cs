using System;
using com.game.module.map;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.PvP
{
    /// <summary>
    /// The cross-server team duel's fight-start countdown as the server pushes it (93_7):
    /// CrossTeamDuelControl runs PkStartCountdownControl, which locks the player's input and the
    /// AI for the count's seconds and then hands them back.
    /// </summary>
    [Collection("AppNet")]
    public class PkCountdownTests : IDisposable
    {
        private ServerSession session = new ServerSession("../PvP/countdown.script");

        public void Dispose()
        {
            MapMode.DisableInput = false;
            MapMode.AIPause = false;
            session.Dispose();
        }

        [Fact]
        public void PushedCountdownLocksTheControlsForItsSeconds()
        {
            Internal.New("com.game.module.CrossTeamDuel.CrossTeamDuelControl");
            session.StepUntil(() => MapMode.DisableInput);
            Assert.True(MapMode.AIPause);
            float locked = UnityEngine.Time.time;

            session.StepUntil(() => !MapMode.DisableInput);
            Assert.False(MapMode.AIPause);
            Assert.InRange(UnityEngine.Time.time - locked, 1.9f, 2.2f);
        }
    }
}
