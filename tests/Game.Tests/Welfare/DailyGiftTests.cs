/*
 * Runs the daily gift flow against a scripted server session loaded from welfare.script. The
 * constructor makes new mode, control, activity view and page objects, asks for the gift list as
 * entering the world does, and waits until the list arrives. It then clicks through the main
 * view's welfare button and the daily gift tab, so each test starts on the open page with the list
 * loaded. Dispose ends the session and sets MapId back to 0.
 */
using System;
using Assets.Scripts.com.game.module.CActivity;
using com.game;
using com.game.module.main;
using Com.Game.Module.Activity;
using Com.Game.Module.DaysGift;
using com.game.module.test;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    // Daily gifts: the gift list asked on entering the world (29_102, by CActivityControl and
    // DaysGiftControl alike) and the activity view's daily gift page, whose treasure box and gift
    // buttons take a gift (29_104). welfare.script has the free box and one free gift waiting.
    [Collection("AppNet")]
    public class DailyGiftTests : IDisposable
    {
        /// <summary>
        /// The field initializer runs before the constructor, so the session exists before the
        /// first request is sent.
        /// </summary>
        private ServerSession session = new ServerSession("../Welfare/welfare.script");
        private CActivityMode mode;
        private DailyGiftView page;

        public DailyGiftTests()
        {
            mode = ServerSession.Fresh<CActivityMode>();
            ServerSession.Fresh<CActivityControl>();
            ServerSession.Fresh<ActivityView>();
            page = ServerSession.Fresh<DailyGiftView>();
            // As on entering the world.
            Singleton<CActivityControl>.Instance.RequestForDailyGiftlist();
            // A non-null DailyGiftlist means the answer to 29_102 has been handled.
            session.StepUntil(() => mode.DailyGiftlist != null);
            // The main view's welfare button, then the activity view's daily gift tab.
            MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainTopRightView>.Instance.IsOpened);
            UICamera.Click(Singleton<MainTopRightView>.Instance.btnLoginReward.gameObject);
            session.StepUntil(() => Singleton<ActivityView>.Instance.IsOpened);
            UICamera.Click(Singleton<ActivityView>.Instance.FindChild("left/grid/tog_dailyGift"));
            session.StepUntil(() => page.IsOpened);
        }

        public void Dispose()
        {
            session.Dispose();
            MapParser.Instance.MapId = 0;
        }

        [Fact]
        public void GiftListAskedAtEntryFillsThePageAndTheBoxIsTaken()
        {
            // Before any claim the free tip is on and the list holds a single gift, so only row 0
            // is shown and row 1 stays hidden.
            Assert.True(mode.freeDailyGiftTip);
            Assert.Single(mode.DailyGiftlist);
            Assert.Equal("免费", page.FindInChild<UILabel>("gift/0/buy/label").text);
            Assert.False(page.FindChild("gift/1").activeSelf);
            GameObject claim = page.FindChild("claim");
            Assert.True(claim.activeSelf);

            UICamera.Click(claim);
            // The tip turning off marks the answer to the box claim as handled.
            session.StepUntil(() => !mode.freeDailyGiftTip);

            Assert.False(claim.activeSelf);
            Assert.Equal("icon_baoxiang_2", page.FindInChild<UISprite>("background/baoxiang").spriteName);
            // Shown stays empty because the server answered without an error.
            Assert.Empty(session.Shown);
        }

        [Fact]
        public void TakenGiftShowsTakenAndASecondClaimIsRefused()
        {
            UILabel label = page.FindInChild<UILabel>("gift/0/buy/label");
            UICamera.Click(page.FindChild("gift/0/buy"));
            // The label changing is the sign that the take was answered.
            session.StepUntil(() => label.text == "已购买");

            UICamera.Click(page.FindChild("gift/0/buy"));
            // The second press is refused by the script, whose message is the only one shown, and
            // the label keeps its taken text.
            session.StepUntil(() => session.Shown.Count > 0);
            Assert.Equal(new[] { "Today's gift is already taken" }, session.Shown);
            Assert.Equal("已购买", label.text);
        }

        [Fact]
        public void DaysGiftInfoAtEntryOpensTheActivityWithItsRedPoint()
        {
            DaysGiftMode days = ServerSession.Fresh<DaysGiftMode>();
            ServerSession.Fresh<DaysGiftControl>();

            // GetInfo sends the same request as entering the world, and GiftsList filling up
            // signals the answer.
            Singleton<DaysGiftControl>.Instance.GetInfo();
            session.StepUntil(() => days.GiftsList.Count > 0);

            Assert.True(days.IsActivityOpen);
            Assert.True(days.IsShowRedPoint);
            Assert.False(days.IsGiftClear);
        }
    }
}
