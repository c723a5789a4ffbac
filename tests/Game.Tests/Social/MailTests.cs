using System;
using Assets.Scripts.com.game.consts;
using com.game;
using com.game.module.Mail;
using com.game.module.main;
using com.game.module.map;
using com.game.module.test;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Social
{
    [Collection("AppNet")]
    public class MailTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Social/social.script");

        public MailTests()
        {
            // The control registers its handlers on this test's AppNet.main.
            new MailControl();
        }

        public void Dispose()
        {
            Singleton<MapMode>.Instance.Clear();
            MapParser.Instance.MapId = 0;
            AppMap.Instance.me = null;
            server.Dispose();
        }

        /// <summary>
        /// The first map change once the announcements came opens the mail box by itself; while it
        /// is open it stops a walk (MeAIController.CheckViewOpen, a view that closes with the
        /// others), and its close button closes it.
        /// </summary>
        [Fact]
        public void FirstMapChangeOpensTheMailBoxAndItsCloseButtonClosesIt()
        {
            MailMode mode = Singleton<MailMode>.Instance;
            mode.NoticeList.Clear();
            mode.IsFirst = true;
            mode.GetGongGaoInfo();
            server.StepUntil(() => mode.NoticeList.Count == 2);
            MailView view = ServerSession.Fresh<MailView>();
            ServerSession.Fresh<MapControl>();
            ServerSession.Fresh<MainView>();
            Singleton<MapMode>.Instance.Clear();
            // The role the start chose (job 1, sex 1), whose display the scene makes.
            com.game.vo.MeVo.instance.job = 1;
            com.game.vo.MeVo.instance.sex = 1;
            AppMap.Instance.me = null;
            Singleton<MapMode>.Instance.changeScene(10000u);
            server.StepUntil(() => view.IsOpened);
            Assert.True(view.IsCloseCantrol);

            UICamera.Click(view.FindChild("btn_close"));
            Assert.False(view.IsOpened);
            Assert.DoesNotContain(view, ViewManager.openViewList);
        }

        /// <summary>
        /// The announcements asked for on entering the scene (10-54) arrive unread and light the
        /// mail red dot once the main view starts it; opening the mail view lists them and marks
        /// them read, and asks for the mails (10-12): the unread one keeps the dot lit. Pressing
        /// its row reads it (10-13), showing its text and goods with the claim button; claiming
        /// (10-14) hides the button and the dot goes out.
        /// </summary>
        [Fact]
        public void MailViewShowsAnnouncementsAndMailsAndAMailIsReadAndItsAttachmentClaimed()
        {
            MailMode mode = Singleton<MailMode>.Instance;
            mode.NoticeList.Clear();
            mode.StartTips();

            mode.GetGongGaoInfo();
            server.StepUntil(() => mode.NoticeList.Count == 2);
            Assert.True(mode.IsOpenFirstGongGao);
            Assert.True(mode.ShowTips);

            MailView view = Singleton<MailView>.Instance;
            // The main view's mail entry (guide 17) opens it.
            UIGuideConst.openByUIGuideID(UIGuideConst.UI_GUIDE_MAIL);
            Game.Tests.UI.UITest.StepUntil(() => view.IsOpened);
            Assert.Equal("系统公告\n活动公告", view.FindInChild<UILabel>("notice/label").text);
            Assert.False(mode.IsOpenFirstGongGao);

            server.StepUntil(() => mode.MailInfoVo.MailIdList.Count == 1);
            Assert.True(mode.ShowTips);
            // Titles over 9 characters keep their first 8.
            Assert.Equal("Welcome ...", view.FindInChild<UILabel>("list/grid/item/title").text);

            UICamera.Click(view.FindChild("list/grid/item"));
            server.StepUntil(() => mode.CurMail != null && mode.CurMail.id == 501);
            Assert.Equal("Welcome, hero: two large potions for the road.", view.FindInChild<UILabel>("content/text").text);
            Assert.Equal("Large potion", view.FindInChild<UILabel>("content/goods/grid/item/name").text);
            Assert.True(view.FindChild("content/btn_get").activeSelf);
            Assert.True(mode.ShowTips);

            UICamera.Click(view.FindChild("content/btn_get"));
            server.StepUntil(() => mode.GetMail(501).type == (uint)MailConst.attachStatus.HasGetAttachment);
            Assert.False(view.FindChild("content/btn_get").activeSelf);
            Assert.False(mode.ShowTips);
            view.CloseView();
        }
    }
}
