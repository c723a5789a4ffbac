using System;
using System.Collections.Generic;
using com.game.module.test;
using Com.Game.Module.Activity;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    // Return-landing rewards: the activity asked for when the activity view opens (29_59) shows
    // its tab, whose page has two rows a day (the landing reward, then the payment one); a row's
    // button takes its reward (29_60 with the activity, the day and the kind) and the row is
    // marked done.
    [Collection("AppNet")]
    public class ReturnLandingTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Welfare/loginlimit.script");
        private ActivityMode mode;
        private ActivityRewardView page;

        public ReturnLandingTests()
        {
            mode = ServerSession.Fresh<ActivityMode>();
            ServerSession.Fresh<ActivityControl>();
            ActivityView view = ServerSession.Fresh<ActivityView>();
            List<int> codes = session.Record(mode);
            view.OpenView(ActivityView.ActivityType.LEVEL);
            session.StepUntil(() => codes.Contains(ActivityMode.UPDATE_RETURN_LANDING));
            // The level tab, chosen a frame after opening (vp_Timer), is left for this one.
            session.Step(2);
            GameObject tab = view.FindChild("left/grid/901tab_hg");
            Assert.True(tab.activeSelf);
            UICamera.Click(tab);
            page = ((Dictionary<int, ActivityRewardView>) Internal.Get(view, "viewDic"))[10000];
        }

        public void Dispose()
        {
            session.Dispose();
        }

        [Fact]
        public void LandingRewardIsTakenAndTheUnpaidOneStaysShut()
        {
            Assert.Equal(4, page.itemDic.Count);
            Assert.True(page.itemDic[0].btn_get.isEnabled);
            // Nothing paid: day 1's payment reward is not open.
            Assert.False(page.itemDic[1].btn_get.isEnabled);
            Assert.True(mode.CheckReturnLandingGiftTips());

            UICamera.Click(page.itemDic[0].btn_get.gameObject);
            session.StepUntil(() => page.statusList[0] == StatusReward.OK);

            Assert.Equal(2, mode.ReturnLandingList[0].list[0].landStatus);
            Assert.Equal(StatusReward.NotToTime, page.statusList[1]);
            // Day 2's landing reward still waits.
            Assert.True(mode.ReturnTips);
            Assert.Empty(session.Shown);
        }

        [Fact]
        public void RefusedRewardShowsTheErrorAndStaysToTake()
        {
            UICamera.Click(page.itemDic[2].btn_get.gameObject);
            session.StepUntil(() => session.Shown.Count > 0);

            Assert.Equal(new[] { "This return reward is already taken" }, session.Shown);
            Assert.Equal(1, mode.ReturnLandingList[0].list[1].landStatus);
            Assert.Equal(StatusReward.Get, page.statusList[2]);
        }
    }
}
