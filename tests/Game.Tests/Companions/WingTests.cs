using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using com.game.module.test;
using com.game.Public.Message;
using Xunit;

namespace Game.Tests.Companions
{
    // Wings (module 51) through WingControl (internal: reached through Hidden) and WingMode,
    // answered by the server stand-in from companions.script.
    [Collection("AppNet")]
    public class WingTests : IDisposable
    {
        private CompanionsServer server = new CompanionsServer();
        private object control;
        private WingMode mode = Singleton<WingMode>.Instance;
        private List<int> codes = new List<int>();

        public WingTests()
        {
            control = Hidden.New("Assets.Scripts.com.game.module.Alchemy.Wing.WingControl");
            mode.wingList.Clear();
            mode.dataUpdated += Record;
            Hidden.Call(control, "request1");
            CompanionsServer.StepUntil(() => codes.Contains(mode.UPDATE_CODE_1));
        }

        public void Dispose()
        {
            mode.dataUpdated -= Record;
            server.Dispose();
        }

        private void Record(object sender, int code)
        {
            codes.Add(code);
        }

        [Fact]
        public void WingInfoThenActivateAndAdvanceUpdateTheWing()
        {
            Assert.Equal(2, mode.winginfo.grade);
            Assert.Equal(3, mode.winginfo.star);
            Assert.Equal(50u, mode.winginfo.exp);

            Hidden.Call(control, "requset13", 2001u);
            CompanionsServer.StepUntil(() => codes.Contains(mode.UPDATE_CODE_13));
            Assert.Equal(new List<uint> { 2001 }, mode.wingList);

            Hidden.Call(control, "request2", false);
            CompanionsServer.StepUntil(() => codes.Contains(mode.UPDATE_CODE_2));
            Assert.Equal(80u, mode.winginfo.exp);
            Assert.Equal(4, mode.winginfo.star);
        }

        [Fact]
        public void ActivatingAWingNotYetEarnedIsRefusedWithItsError()
        {
            int shown = MessageManager.messages.Count;
            Hidden.Call(control, "requset13", 2999u);
            CompanionsServer.StepUntil(() => MessageManager.messages.Count > shown);
            Assert.Equal("This wing cannot be activated yet", MessageManager.messages[MessageManager.messages.Count - 1]);
            Assert.Empty(mode.wingList);
            Assert.DoesNotContain(mode.UPDATE_CODE_13, codes);
        }
    }
}
