using System;
using com.game.module.Mail;
using com.game.module.test;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Social
{
    [Collection("AppNet")]
    public class MailTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Social/social.script", false);

        public MailTests()
        {
            // The control registers its handlers on this test's AppNet.main.
            new MailControl();
        }

        public void Dispose()
        {
            server.Dispose();
        }

        /// <summary>
        /// The announcements asked for on entering the scene (10-54) arrive unread and light the
        /// mail red dot once the main view starts it; opening the mail view lists them and marks
        /// them read.
        /// </summary>
        [Fact]
        public void AnnouncementsArriveUnreadAndOpeningTheMailViewShowsAndReadsThem()
        {
            MailMode mode = Singleton<MailMode>.Instance;
            mode.NoticeList.Clear();
            mode.StartTips();

            mode.GetGongGaoInfo();
            server.StepUntil(() => mode.NoticeList.Count == 2);
            Assert.True(mode.IsOpenFirstGongGao);
            Assert.True(mode.ShowTips);

            MailView view = Singleton<MailView>.Instance;
            view.OpenView();
            Game.Tests.UI.UITest.StepUntil(() => view.IsOpened);
            Assert.Equal("系统公告\n活动公告", view.FindInChild<UILabel>("notice/label").text);
            Assert.False(mode.IsOpenFirstGongGao);
            Assert.False(mode.ShowTips);
        }
    }
}
