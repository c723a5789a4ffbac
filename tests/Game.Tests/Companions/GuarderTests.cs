/*
 * Tests the guardian control and mode directly against a scripted server: a new GuarderControl
 * hooks its handlers up, the mode's info is reset, and its update codes are recorded. Each test
 * asks for the owned list first and then sends wear requests, waiting on the equip update or on a
 * new message.
 */
using System;
using System.Collections.Generic;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using Com.Game.Module.GratiaGiftShop;
using Com.Game.Module.Guard;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Companions
{
    // Guardians (module 170) through GuarderControl and GuarderMode, answered by the server
    // stand-in from companions.script.
    [Collection("AppNet")]
    public class GuarderTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Companions/companions.script");
        private GuarderControl control;
        /// <summary>
        /// The mode is the shared singleton, not a fresh one, so the constructor resets its info
        /// instead.
        /// </summary>
        private GuarderMode mode = Singleton<GuarderMode>.Instance;
        private List<int> codes;

        public GuarderTests()
        {
            // The Control registers its handlers on the AppNet.main just made.
            control = new GuarderControl();
            // Resetting with null means the list is set only by this test's answer; the waits on
            // GetGuarderList() != null depend on that.
            mode.InitGuarderInfo(null);
            codes = server.Record(mode);
        }

        public void Dispose()
        {
            server.Dispose();
        }

        [Fact]
        public void OwnedListArrivesAndWearingThenRestingMovesTheGuardianAndItsSkill()
        {
            control.RequestInfo();
            server.StepUntil(() => mode.GetGuarderList() != null);
            Assert.Equal(2, mode.GetGuarderList().Count);
            Assert.Equal(3u, mode.GetGuardLvl(164003));
            Assert.Equal(40u, mode.GetGuardExp(164003));
            Assert.Null(mode.GetGuarderOnBody());

            // Guardian 501 is worn in pos 1, which adds its skill 30001 to MeVo's list; sending 0
            // in the same pos rests it, sets its pos back to 0 and empties the skill list.
            control.RequestWearGuard(1, 501);
            server.StepUntil(() => codes.Contains(GuarderMode.EQUIP_GUARDER));
            Assert.Equal(501u, mode.GetGuarderOnBody().id);
            Assert.Equal(new List<uint> { 30001 }, MeVo.instance.guarderSkillList);

            codes.Clear();
            control.RequestWearGuard(1, 0);
            server.StepUntil(() => codes.Contains(GuarderMode.EQUIP_GUARDER));
            Assert.Null(mode.GetGuarderOnBody());
            Assert.Equal(0, mode.GetPGuraderByOId(501).pos);
            Assert.Empty(MeVo.instance.guarderSkillList);
        }

        [Fact]
        public void WearingAGuardianNotOwnedIsRefusedWithItsErrorAndChangesNothing()
        {
            control.RequestInfo();
            server.StepUntil(() => mode.GetGuarderList() != null);
            // The message count is taken before the request, so the wait ends only on a message
            // raised by the refusal.
            int shown = MessageManager.messages.Count;

            control.RequestWearGuard(1, 999);
            server.StepUntil(() => MessageManager.messages.Count > shown);
            Assert.Equal("This guardian is not yours", MessageManager.messages[MessageManager.messages.Count - 1]);
            Assert.DoesNotContain(GuarderMode.EQUIP_GUARDER, codes);
            Assert.Null(mode.GetGuarderOnBody());
        }
    }
}
