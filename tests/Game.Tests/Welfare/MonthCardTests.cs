using System;
using Assets.Scripts.com.game.module.CActivity;
using com.game.module.test;
using Com.Game.Module.Activity;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    /// <summary>
    /// The activity view opened on its monthly card page, filled from the card the server sends
    /// on connecting (45_33; nothing in the client asks for it): 25 days left, today's reward
    /// waiting in the first slot.
    /// </summary>
    internal sealed class MonthCardPage : IDisposable
    {
        public ServerSession session;
        public CActivityMode mode;
        public MonthlyCardView view;

        public MonthCardPage(string script)
        {
            session = new ServerSession(script);
            mode = ServerSession.Fresh<CActivityMode>();
            ServerSession.Fresh<CActivityControl>();
            session.StepUntil(() => mode.monthCardData != null);
            ServerSession.Fresh<ActivityView>();
            view = ServerSession.Fresh<MonthlyCardView>();
            Singleton<ActivityView>.Instance.OpenView(ActivityView.ActivityType.MonthlyCard);
            session.StepUntil(() => view.IsOpened);
        }

        public GameObject Claim
        {
            get { return view.FindChild("reward/grid/0/claim"); }
        }

        public void Dispose()
        {
            session.Dispose();
        }
    }

    // Taking today's reward from the first slot (45_34): a day less is left and no slot offers a
    // reward any more.
    [Collection("AppNet")]
    public class MonthCardTests : IDisposable
    {
        private MonthCardPage page = new MonthCardPage("../Welfare/monthcard.script");

        public void Dispose()
        {
            page.Dispose();
        }

        [Fact]
        public void TodaysRewardTakenFromItsSlotLeavesADayLess()
        {
            Assert.True(page.mode.monthlyCardTip);
            Assert.Equal("剩余天数：[129f31]25天", page.view.FindInChild<UILabel>("daysLeft").text);
            Assert.True(page.Claim.activeSelf);

            UICamera.Click(page.Claim);
            page.session.StepUntil(() => page.mode.remainDays == 24);

            Assert.False(page.mode.monthlyCardTip);
            Assert.Equal("剩余天数：[129f31]24天", page.view.FindInChild<UILabel>("daysLeft").text);
            Assert.False(page.Claim.activeSelf);
            Assert.Empty(page.session.Shown);
        }
    }

    // A refused reward (monthcard_refused.script, code 2915): its error is shown and the slot
    // still offers it.
    [Collection("AppNet")]
    public class MonthCardRefusedTests : IDisposable
    {
        private MonthCardPage page = new MonthCardPage("../Welfare/monthcard_refused.script");

        public void Dispose()
        {
            page.Dispose();
        }

        [Fact]
        public void RefusedRewardShowsTheErrorAndTheSlotStillOffersIt()
        {
            UICamera.Click(page.Claim);
            page.session.StepUntil(() => page.session.Shown.Count > 0);

            Assert.Equal(new[] { "Today's monthly card reward is already taken" }, page.session.Shown);
            Assert.Equal(25, page.mode.remainDays);
            Assert.True(page.Claim.activeSelf);
        }
    }

    // The growth fund page (opened as the activity view's growth-fund tab opens it) with the
    // level 10 and level 20 funds of page 1 to claim (monthcard.script): claiming the second row
    // (29_12 3) leaves the first to claim, so the page's tip stays.
    [Collection("AppNet")]
    public class GrowthFundTests : IDisposable
    {
        private MonthCardPage page = new MonthCardPage("../Welfare/monthcard.script");

        public void Dispose()
        {
            page.Dispose();
        }

        [Fact]
        public void ClaimingOneFundKeepsTheTipWhileAnotherWaits()
        {
            page.session.StepUntil(() => page.mode.GrowthFundList[0] != null);
            GrowthFundView view = Singleton<GrowthFundView>.Instance;
            view.OpenView();
            page.session.StepUntil(() => view.IsOpened);

            UICamera.Click(view.FindChild("buy/grid/1/claimOrBuy"));
            page.session.StepUntil(() => page.mode.GrowthFundList[0][1].state == 2);

            Assert.True(page.mode.growthFundTips[0]);
            Assert.True(view.FindChild("function/1/tip").activeSelf);
            Assert.Empty(page.session.Shown);
        }
    }
}
