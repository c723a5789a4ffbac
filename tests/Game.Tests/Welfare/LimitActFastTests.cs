using System;
using com.game.module.Experience;
using com.game.module.test;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    // The quick list of timed activities (opened from the main view's button) on the activity
    // times the server sends on connecting (limitact.script, 53_8): one row an activity running
    // or to come (config.txt), the running one first and flagged.
    [Collection("AppNet")]
    public class LimitActFastTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Welfare/limitact.script");
        private LimitActFastModel model;

        public LimitActFastTests()
        {
            ServerSession.Fresh<ExperienceMode>();
            model = ServerSession.Fresh<LimitActFastModel>();
            Internal.Fresh("com.game.module.Experience.ExperienceControl");
            session.StepUntil(() => model.OpeningActList.Count == 2);
        }

        public void Dispose()
        {
            session.Dispose();
        }

        [Fact]
        public void RunningActivityComesFirstAndIsFlagged()
        {
            LimitActFastView view = ServerSession.Fresh<LimitActFastView>();
            // As the main view's button does.
            model.SetClickedTrue();
            view.OpenView();
            session.StepUntil(() => view.IsOpened);

            Transform rows = view.FindChild("R/root/list/sv_/grid_").transform;
            Assert.Equal(2, rows.childCount);
            Assert.Equal("Treasure hunt", rows.GetChild(0).Find("lab_name").GetComponent<UILabel>().text);
            Assert.True(rows.GetChild(0).Find("flag").gameObject.activeSelf);
            Assert.Equal("Night raid", rows.GetChild(1).Find("lab_name").GetComponent<UILabel>().text);
            Assert.False(rows.GetChild(1).Find("flag").gameObject.activeSelf);
            Assert.Empty(session.Shown);
        }
    }
}
