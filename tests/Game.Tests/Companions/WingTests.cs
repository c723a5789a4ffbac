/*
 * Tests wing info, activation and advancing through WingControl, reached by reflection, and the
 * shared WingMode singleton, with replies from companions.script. The constructor empties the
 * mode's wing list, starts recording codes and sends request1. It then waits for UPDATE_CODE_1, so
 * every test starts from grade 2, star 3 and exp 50. Each later request is followed by a wait on
 * its own update code.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using com.game.module.test;
using com.game.Public.Message;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Companions
{
    // Wings (module 51) through WingControl (internal: reached through Internal) and WingMode,
    // answered by the server stand-in from companions.script.
    [Collection("AppNet")]
    public class WingTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Companions/companions.script");
        private object control;
        private WingMode mode = Singleton<WingMode>.Instance;
        private List<int> codes;

        public WingTests()
        {
            control = Internal.New("Assets.Scripts.com.game.module.Alchemy.Wing.WingControl");
            // The singleton keeps its list between tests, and emptying it lets the refused
            // activation assert an empty list.
            mode.wingList.Clear();
            codes = server.Record(mode);
            Internal.Call(control, "request1");
            server.StepUntil(() => codes.Contains(mode.UPDATE_CODE_1));
        }

        public void Dispose()
        {
            server.Dispose();
        }

        [Fact]
        public void WingInfoThenActivateAndAdvanceUpdateTheWing()
        {
            Assert.Equal(2, mode.winginfo.grade);
            Assert.Equal(3, mode.winginfo.star);
            Assert.Equal(50u, mode.winginfo.exp);

            Internal.Call(control, "requset13", 2001u);
            server.StepUntil(() => codes.Contains(mode.UPDATE_CODE_13));
            Assert.Equal(new List<uint> { 2001 }, mode.wingList);

            // In the scripted reply, advancing with false takes the exp from 50 to 80 and the star
            // from 3 to 4.
            Internal.Call(control, "request2", false);
            server.StepUntil(() => codes.Contains(mode.UPDATE_CODE_2));
            Assert.Equal(80u, mode.winginfo.exp);
            Assert.Equal(4, mode.winginfo.star);
        }

        [Fact]
        public void ActivatingAWingNotYetEarnedIsRefusedWithItsError()
        {
            int shown = MessageManager.messages.Count;
            // Wing 2999 is refused: the reply shows an error message, leaves the list unchanged
            // and raises no UPDATE_CODE_13.
            Internal.Call(control, "requset13", 2999u);
            server.StepUntil(() => MessageManager.messages.Count > shown);
            Assert.Equal("This wing cannot be activated yet", MessageManager.messages[MessageManager.messages.Count - 1]);
            Assert.Empty(mode.wingList);
            Assert.DoesNotContain(mode.UPDATE_CODE_13, codes);
        }
    }
}
