using System;
using System.Collections.Generic;
using com.game.module.test;
using Com.Game.Module.HangUp;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Copy
{
    // Picking a hang-up spot as the program joins it: the hang-up screen asks for the player's
    // hang-up info on opening (HangUpControl.Sen_8_80) and, for the monster spot pressed, how
    // many players hang up on its map (Sen_8_82); HangUpMode keeps both for the screen's labels.
    // The screen's spot list needs 3D previews and row templates the placeholder lacks, so the
    // test goes through the control. Answered by the server stand-in from copy.script.
    [Collection("AppNet")]
    public class HangUpTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Copy/copy.script");

        public HangUpTests()
        {
            ServerSession.Fresh<HangUpControl>();
        }

        public void Dispose()
        {
            session.Dispose();
        }

        [Fact]
        public void InfoAndThePlayersOnASpotsMapAreKept()
        {
            HangUpMode mode = ServerSession.Fresh<HangUpMode>();
            List<int> codes = session.Record(mode);
            Singleton<HangUpControl>.Instance.Sen_8_80();
            Singleton<HangUpControl>.Instance.Sen_8_82(26101);
            session.StepUntil(() => codes.Contains(mode.UPDATE_INFO) && codes.Contains(mode.UPDATE_ROLECOUNT));

            Assert.Equal(40u, mode.liveness);
            Assert.Equal(7200u, mode.time);
            Assert.Equal(26101u, mode.lastMap);
            Assert.Equal(26101u, mode.mapId);
            Assert.Equal(7u, mode.num);
        }
    }
}
