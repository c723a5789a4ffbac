using System;
using com.game.module.test;
using Com.Game.Module.Activity;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    // Activity notices: the notice tabs asked for on entering the world (29_40 kind 1) give the
    // activity view one tab a notice, named by its order; the first is selected on opening and
    // each tab shows its notice's title and text.
    [Collection("AppNet")]
    public class ActivityNoticeTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Welfare/welfare.script");
        private ActivityMode mode;
        private ActivityView view;

        public ActivityNoticeTests()
        {
            mode = ServerSession.Fresh<ActivityMode>();
            ServerSession.Fresh<ActivityControl>();
            view = ServerSession.Fresh<ActivityView>();
            // As on entering the world.
            mode.ApplyGetGongGao(1);
            session.StepUntil(() => mode.isGongGao);
        }

        public void Dispose()
        {
            session.Dispose();
        }

        [Fact]
        public void EachNoticeHasATabShowingItsTitleAndText()
        {
            view.OpenView(ActivityView.ActivityType.LEVEL);
            session.StepUntil(() => view.IsOpened);
            UILabel title = view.FindInChild<UILabel>("right_gonggao/desc/label");
            UILabel text = view.FindInChild<UILabel>("right_gonggao/panel/gonggao");

            Assert.Equal("Drops", view.FindInChild<UILabel>("left/grid/1/name").text);
            Assert.Equal("Weekend drops", title.text);
            Assert.Equal("Double drops all weekend.", text.text);
            Assert.True(view.FindChild("right_gonggao").activeSelf);

            UICamera.Click(view.FindChild("left/grid/2"));

            Assert.Equal("Arena night", title.text);
            Assert.Equal("The arena opens at eight.", text.text);
        }

        [Fact]
        public void ReopenedViewKeepsOneWorkingTabANotice()
        {
            view.OpenView(ActivityView.ActivityType.LEVEL);
            session.StepUntil(() => view.IsOpened);
            float x = view.FindChild("left/grid/2").transform.localPosition.x;
            UICamera.Click(view.FindChild("btn_close"));
            session.StepUntil(() => !view.IsOpened);
            view.OpenView(ActivityView.ActivityType.LEVEL);
            session.StepUntil(() => view.IsOpened);
            session.Step(2);

            UICamera.Click(view.FindChild("left/grid/2"));

            Assert.Equal("Arena night", view.FindInChild<UILabel>("right_gonggao/desc/label").text);
            // In the old tabs' place: none are left in the grid before it.
            Assert.Equal(x, view.FindChild("left/grid/2").transform.localPosition.x);
        }
    }
}
