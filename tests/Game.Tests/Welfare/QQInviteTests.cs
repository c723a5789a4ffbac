using System;
using Com.Game.Module.Activity;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    // The QQ friend invite page: asking for it (29_39, as the main view's invite button does)
    // opens the invite view with the server's text and rewards. Its invite button needs the
    // store app installed; with none it shows an error and stays open.
    [Collection("AppNet")]
    public class QQInviteTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Welfare/qqinvite.script");
        private object view;

        public QQInviteTests()
        {
            ServerSession.Fresh<ActivityMode>();
            ServerSession.Fresh<ActivityControl>();
            view = Internal.Fresh("Assets.Scripts.com.game.module.main.QQInviteFriendView");
        }

        public void Dispose()
        {
            session.Dispose();
        }

        [Fact]
        public void ReplyOpensTheInvitePageAndInviteNeedsTheStoreApp()
        {
            ActivityMode.Instance.ApplyQQInviteInfo();
            session.StepUntil(() => (bool)Internal.Get(view, "IsOpened"));
            Assert.Equal("Invite three friends.", ((UILabel)Internal.Get(view, "content")).text);

            Assert.Equal(0, session.MessageCount);
            GameObject invite = ((Button)Internal.Get(view, "goBtn")).gameObject;
            UICamera.Click(invite);

            Assert.Equal(1, session.MessageCount);
            Assert.True((bool)Internal.Get(view, "IsOpened"));
        }
    }
}
