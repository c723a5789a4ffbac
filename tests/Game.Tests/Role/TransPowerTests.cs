using System;
using com.game.module.test;
using com.game.Public.Message;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Role
{
    [Collection("AppNet")]
    public class TransPowerTests : IDisposable
    {
        private ServerSession client = new ServerSession("../Role/role.script");

        public TransPowerTests()
        {
            ServerSession.Listen<TransPowerControl>();
        }

        public void Dispose()
        {
            client.Dispose();
        }

        /// <summary>
        /// An invitation (145_2, sent from the guild member list) is answered; the invited player's
        /// acceptance (145_7) makes them the partner kept in TransPowerMode.
        /// </summary>
        [Fact]
        public void AcceptedInvitationMakesThePartner()
        {
            TransPowerMode.Instance.id = 0;
            TransPowerControl.Instance.requset2(2001);
            client.StepUntil(() => TransPowerMode.Instance.id == 2001);
            Assert.Contains("邀请成功", MessageManager.messages);
        }

        /// <summary>
        /// A refused invitation shows the error code's text.
        /// </summary>
        [Fact]
        public void RefusedInvitationShowsTheErrorText()
        {
            TransPowerControl.Instance.requset2(2009);
            client.StepUntil(() => MessageManager.messages.Contains("Power transfer: no transfers left today"));
        }
    }
}
