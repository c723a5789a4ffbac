using System;
using System.Collections.Generic;
using com.game.module.Experience;
using com.game.module.test;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    // Daily liveness: the find-back info asked on entering the world (118_1), the liveness info
    // (53_1, asked again after a daily reward) and taking a liveness reward as the experience
    // view's reward boxes take it (53_3 with the box's SysLivenessVo key). ExperienceControl is internal to the
    // game, so it is reached by name. welfare.script has 60 liveness.
    [Collection("AppNet")]
    public class LivenessTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Welfare/welfare.script");
        private ExperienceMode mode;
        private object control;
        private List<int> codes;

        public LivenessTests()
        {
            mode = ServerSession.Fresh<ExperienceMode>();
            control = Internal.Fresh("com.game.module.Experience.ExperienceControl");
            codes = session.Record(mode);
            // As on entering the world.
            Internal.Call(control, "RewardFindInfoMsgs");
            Internal.Call(control, "GetInfo");
            session.StepUntil(() => codes.Contains(ExperienceMode.UPDATE_LIVENESS) && codes.Contains(ExperienceMode.UPDATE_FINDBACK));
        }

        public void Dispose()
        {
            session.Dispose();
        }

        [Fact]
        public void ReachedBoxOfTheExperienceViewIsTaken()
        {
            Assert.Equal(60, mode.CurLivenessValue);
            Assert.Empty(mode.RewardInfo);
            // As the main view's liveness button opens it.
            ExperienceView view = ServerSession.Fresh<ExperienceView>();
            view.OpenView(ExperienceViewType.RCHD);
            session.StepUntil(() => view.IsOpened);
            Assert.Equal("当前活跃度：60", view.FindInChild<UILabel>("activitys/liveness/active").text);
            GameObject box = view.FindChild("activitys/liveness/SliderScroll View/slider/items/20");
            Assert.False(view.FindChild("activitys/liveness/SliderScroll View/slider/items/100").GetComponent<BoxCollider>().enabled);

            UICamera.Click(box);
            session.StepUntil(() => codes.Contains(ExperienceMode.UPDATE_REWARD));

            Assert.True(mode.RewardInfo.ContainsKey(20));
            Assert.Empty(session.Shown);
        }

        [Fact]
        public void RefusedRewardShowsTheErrorAndIsNotMarked()
        {
            Internal.Call(control, "GetReward", (ushort) 100);
            session.StepUntil(() => session.Shown.Count > 0);

            Assert.Equal(new[] { "Not enough liveness for this reward" }, session.Shown);
            Assert.False(mode.RewardInfo.ContainsKey(100));
        }
    }
}
