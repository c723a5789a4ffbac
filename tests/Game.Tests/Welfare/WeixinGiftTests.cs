/*
 * Checks the two WeChat pages that the server pushes unasked in the scripted wechat session. The
 * constructor waits until both messages have reached the mode, and each test then opens the
 * activity view and presses a WeChat tab. The gift page fills its header, rule and way; the follow
 * page shows its description and hides the shared header.
 */
using System;
using Com.Game.Module.Activity;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    // The WeChat pages the server pushes unasked: the gift page (29_17) shows its tab under the
    // gift's title, and pressing it shows the header, rule and way; the follow page (29_68)
    // shows its tab and its description.
    [Collection("AppNet")]
    public class WeixinGiftTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Welfare/wechat.script");
        private ActivityMode mode;
        private ActivityView view;

        public WeixinGiftTests()
        {
            mode = ServerSession.Fresh<ActivityMode>();
            ServerSession.Fresh<ActivityControl>();
            view = ServerSession.Fresh<ActivityView>();
            // Both pushes arrive without a request, so the constructor only waits for them.
            session.StepUntil(() => mode.WeixinGift != null && mode.AttentionWXmsg != null);
        }

        public void Dispose()
        {
            session.Dispose();
        }

        [Fact]
        public void PushedGiftShowsItsTabAndPage()
        {
            // The view opens on the level page, and the WeChat tabs are shown there as well.
            view.OpenView(ActivityView.ActivityType.LEVEL);
            session.StepUntil(() => view.IsOpened);
            GameObject tab = view.FindChild("left/grid/903tab_wx");
            Assert.True(tab.activeSelf);
            // The tab's label carries the pushed gift's title.
            Assert.Equal("WeChat gift", view.FindInChild<UILabel>("left/grid/903tab_wx/name").text);

            UICamera.Click(tab);

            // The page is filled in the same frame as the click, so no step is needed.
            Assert.Equal("Follow us on WeChat", view.FindInChild<UILabel>("desc/label").text);
            Assert.Equal("One gift a role.", view.FindInChild<UILabel>("right_wx/rule").text);
            Assert.Equal("Send your code to our account.", view.FindInChild<UILabel>("right_wx/way").text);
            // Viewing the gift page sets isWeiXinSee.
            Assert.True(mode.isWeiXinSee);
        }

        [Fact]
        public void PushedFollowPageShowsItsTabAndDescription()
        {
            view.OpenView(ActivityView.ActivityType.LEVEL);
            session.StepUntil(() => view.IsOpened);
            GameObject tab = view.FindChild("left/grid/909tab_gzwx");
            Assert.True(tab.activeSelf);

            UICamera.Click(tab);

            Assert.Contains("Scan to follow.", view.FindInChild<UILabel>("right_gzwx/desc/specialdesc").text);
            // The follow page hides the desc header that the gift page shows.
            Assert.False(view.FindChild("desc").activeSelf);
        }
    }
}
