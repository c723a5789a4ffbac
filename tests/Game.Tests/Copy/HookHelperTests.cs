using System;
using com.game.module.test;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Copy
{
    // The auto-battle helper as the program joins it: HookHelperControl asks for the helper's
    // state (its Init) and HookHelperModel keeps it; switching a feature on (the helper screen's
    // feature toggles, 171_8) merges the change; a refused renewal (171_2) shows its error.
    // Answered by the server stand-in from copy.script.
    [Collection("AppNet")]
    public class HookHelperTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Copy/copy.script");
        private HookHelperModel mode;

        public HookHelperTests()
        {
            ServerSession.Fresh<HookHelperControl>();
            mode = ServerSession.Fresh<HookHelperModel>();
        }

        public void Dispose()
        {
            session.Dispose();
        }

        [Fact]
        public void StateIsKeptAndSwitchingAFeatureOnMergesIt()
        {
            Singleton<HookHelperControl>.Instance.Init();
            session.StepUntil(() => mode.IsOpen());
            Assert.True(mode.IsOpen(1, false));
            Assert.False(mode.IsOpen(2, false));

            Singleton<HookHelperControl>.Instance.Request_171_8(2, 1);
            session.StepUntil(() => mode.IsOpen(2, false));
            Assert.True(mode.IsOpen(1, false));
        }

        [Fact]
        public void ARefusedRenewalShowsItsError()
        {
            Singleton<HookHelperControl>.Instance.Requet_171_2();
            session.StepUntil(() => session.LastMessage == "Not enough diamonds to renew the helper");
        }
    }
}
