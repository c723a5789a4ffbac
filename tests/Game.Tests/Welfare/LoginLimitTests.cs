using System;
using System.Collections.Generic;
using com.game.module.test;
using Com.Game.Module.Activity;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    // Limited-time login rewards: the activities asked for when the activity view opens (29_43)
    // each get a tab of their own, whose page shows a row a day still to take; a row's button
    // takes that day (29_44 with the activity and the day) and the row is marked taken.
    [Collection("AppNet")]
    public class LoginLimitTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Welfare/loginlimit.script");
        private ActivityMode mode;
        private ActivityRewardView page;

        public LoginLimitTests()
        {
            mode = ServerSession.Fresh<ActivityMode>();
            ServerSession.Fresh<ActivityControl>();
            ActivityView view = ServerSession.Fresh<ActivityView>();
            List<int> codes = session.Record(mode);
            view.OpenView(ActivityView.ActivityType.LEVEL);
            session.StepUntil(() => codes.Contains(ActivityMode.UPDATE_LOGIN_LIMIT_TIME));
            // The level tab, chosen a frame after opening (vp_Timer), is left for the activity's.
            session.Step(2);
            UIToggle tab = ((Dictionary<uint, UIToggle>) Internal.Get(view, "ActivityTabList"))[1001];
            UICamera.Click(tab.gameObject);
            page = ((Dictionary<int, ActivityRewardView>) Internal.Get(view, "viewDic"))[1001];
        }

        public void Dispose()
        {
            session.Dispose();
        }

        [Fact]
        public void DayIsTakenFromItsRowAndMarked()
        {
            // Day 1 is taken already: no row.
            Assert.Equal(2, page.itemDic.Count);
            Assert.True(page.itemDic[1].btn_get.isEnabled);
            Assert.False(page.itemDic[2].btn_get.isEnabled);
            Assert.True(mode.CheckActTips(1001));

            UICamera.Click(page.itemDic[1].btn_get.gameObject);
            session.StepUntil(() => mode.loginActivityList[1001].status[1].state == 2);
            session.Step(2);

            Assert.Equal(StatusReward.hadGet, page.statusList[1]);
            Assert.False(mode.CheckActTips(1001));
            Assert.Empty(session.Shown);
        }

        [Fact]
        public void DayNotOpenYetTakesNoPressAndStaysAsItWas()
        {
            // Its button is disabled: the press asks nothing (the server would refuse it).
            UICamera.Click(page.itemDic[2].btn_get.gameObject);
            session.Step(5);

            Assert.Empty(session.Shown);
            Assert.Equal(0u, mode.loginActivityList[1001].status[2].state);
            Assert.Equal(StatusReward.NotToTime, page.statusList[2]);
        }
    }
}
