using System;
using System.Collections.Generic;
using com.game;
using com.game.module.map;
using com.game.vo;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Role
{
    // A power-transfer session through TransPowerControl, TransPowerMode and the confirm dialog,
    // answered by the server stand-in from transfer.script. The session holds the player's
    // display still, so the display is made first, as entering a scene makes it.
    [Collection("AppNet")]
    public class TransPowerSessionTests : IDisposable
    {
        private ServerSession client = new ServerSession("../Role/transfer.script");

        public TransPowerSessionTests()
        {
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
            ServerSession.Fresh<MapControl>().CreateMe(() => { });
            ServerSession.Fresh<TransPowerMode>();
            ServerSession.Listen<TransPowerControl>();
        }

        public void Dispose()
        {
            AppMap.Instance.me = null;
            client.Dispose();
        }

        /// <summary>
        /// An invitation (145_3) asks the player; OK sends the acceptance (145_4) and the session
        /// the server starts (145_5, 145_6) puts the inviter, the session type and the hooked
        /// state in TransPowerMode.
        /// </summary>
        [Fact]
        public void AcceptedInvitationStartsTheSession()
        {
            TransPowerMode mode = TransPowerMode.Instance;
            List<int> codes = client.Record(mode);
            client.PressConfirmOk();
            client.StepUntil(() => codes.Contains(TransPowerMode.UPDATE_STATE));

            Assert.Equal(2002ul, mode.id);
            Assert.Equal(2, mode.type);
            Assert.True(mode.IsHook);
            Assert.Equal(new List<int> { TransPowerMode.UPDATE_START, TransPowerMode.UPDATE_STATE }, codes);
        }
    }
}
