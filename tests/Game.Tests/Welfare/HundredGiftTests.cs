/*
 * Checks the hundred-fold rebate view against the scripted welfare session. The constructor opens
 * the view and waits until it is open and the offer has arrived; each test then sets the diamond
 * count with PushMoney, presses the buy button and answers the confirm. Enough diamonds buy the
 * offer and clear it, and too few open the mall instead. Dispose restores the saved diamonds and
 * job.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Activity;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Welfare
{
    // The hundred-fold rebate view (opened from the main view's button): it asks for the offer
    // (29_72, also asked on entering the world) and shows it; its buy button, once confirmed,
    // closes the view and buys the offer (29_73), after which no offer is left. welfare.script
    // has offer 801 at 50 diamonds.
    [Collection("AppNet")]
    public class HundredGiftTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Welfare/welfare.script");
        private ActivityMode mode;
        private HundredGiftView view;
        private List<int> codes;
        /// <summary>
        /// The real diamond count and job are saved before the tests change them and are put back
        /// in Dispose.
        /// </summary>
        private uint diamond = MeVo.instance.diamond;
        private int job = MeVo.instance.job;

        public HundredGiftTests()
        {
            ServerSession.Listen<RoleControl>();
            MeVo.instance.job = 1;
            mode = ServerSession.Fresh<ActivityMode>();
            ServerSession.Fresh<ActivityControl>();
            codes = session.Record(mode);
            view = ServerSession.Fresh<HundredGiftView>();
            view.OpenView();
            session.StepUntil(() => view.IsOpened && mode.hundredGift != null);
            // Two more frames let the view show the offer after it arrives.
            session.Step(2);
        }

        public void Dispose()
        {
            MeVo.instance.diamond = diamond;
            // job is saved as an int, and the field takes a byte, so it is cast back.
            MeVo.instance.job = (byte) job;
            session.Dispose();
        }

        [Fact]
        public void OfferShownAndBoughtWhenConfirmedLeavesNoOffer()
        {
            // 100 diamonds cover the 50-diamond price; the other test pushes 10, which does not.
            session.PushMoney(0, 100);
            Assert.Equal("Hundredfold", view.FindInChild<UILabel>("neikuang/down").text);
            Assert.Equal("50", view.FindInChild<UILabel>("neikuang/left").text);

            UICamera.Click(view.FindInChild<Button>("btn_pay").gameObject);
            // Codes are cleared after the click, so the wait below counts only what the confirmed
            // buy reports.
            codes.Clear();
            session.PressConfirmOk();
            session.StepUntil(() => codes.Contains(ActivityMode.UPDATE_HUNDRED_GIFT));

            Assert.False(view.IsOpened);
            Assert.Null(mode.hundredGift);
            Assert.Empty(session.Shown);
        }

        [Fact]
        public void TooFewDiamondsSendsThePlayerToTheMallAndBuysNothing()
        {
            session.PushMoney(0, 10);

            UICamera.Click(view.FindInChild<Button>("btn_pay").gameObject);
            session.PressConfirmOk();
            // The mall view is reached by its full name, and its IsOpened is read by name as well.
            object mall = Internal.Instance("com.game.module.Mall.MallMainView");
            session.StepUntil(() => (bool) Internal.Get(mall, "IsOpened"));
            session.Step(5);

            Assert.False(view.IsOpened);
            // The view closes either way, but here the offer is still there, so nothing was
            // bought.
            Assert.NotNull(mode.hundredGift);
        }
    }
}
