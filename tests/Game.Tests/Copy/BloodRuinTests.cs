using System;
using Assets.Scripts.com.game.module.BloodRuin;
using com.game.module.test;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Copy
{
    // The blood ruin as the program joins it: the server pushes the player's progress (8_74) to
    // BloodRuinControl and BloodRuinMode keeps it for the ruin's screens; claiming the star reward
    // (8_76, the screen's reward button) is confirmed. Answered by the server stand-in from
    // bloodruin.script.
    [Collection("AppNet")]
    public class BloodRuinTests : IDisposable
    {
        private ServerSession session;
        private BloodRuinMode mode;

        public BloodRuinTests()
        {
            mode = ServerSession.Fresh<BloodRuinMode>();
            session = new ServerSession("../Copy/bloodruin.script");
            ServerSession.Fresh<BloodRuinControl>();
        }

        public void Dispose()
        {
            session.Dispose();
        }

        [Fact]
        public void ProgressIsKeptAndTheStarRewardIsClaimed()
        {
            session.StepUntil(() => mode.CurLayer == 30101);
            Assert.Equal(2, mode.CurStar);
            Assert.Equal(3, mode.MaxTimes);
            Assert.Equal(2, mode.RemainTimes);

            Singleton<BloodRuinControl>.Instance.RequestReward();
            session.StepUntil(() => session.LastMessage == "奖励已领取");
        }
    }
}
