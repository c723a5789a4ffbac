using System;
using System.Collections.Generic;
using com.game.consts;
using com.game.module.test;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    // The gift lottery: the lotteries asked on entering the world (29_96), the lottery view, opened
    // by the events screen's daily row 335, which picks the lottery on its tab and asks for its
    // draw info (29_97), and its draw buttons
    // (29_98); a good draw asks for the draw info again. The module's classes are internal to the
    // game, so they are reached by name. welfare.script has lottery 3001 running.
    [Collection("AppNet")]
    public class GiftLotteryTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Welfare/welfare.script");
        private object mode = Internal.Fresh("com.game.module.giftlottery.GiftLotteryMode");
        private object view;
        private List<int> codes = new List<int>();

        public GiftLotteryTests()
        {
            object control = Internal.Fresh("com.game.module.giftlottery.GiftLotteryControl");
            view = Internal.Fresh("com.game.module.giftlottery.GiftLotteryView");
            Internal.Call(mode, "AddListener", (DataUpateHandler) ((sender, code) => codes.Add(code)));
            // As on entering the world.
            Internal.Call(control, "RequestGiftLotteryBasicInfo");
            session.StepUntil(() => codes.Contains(1));
            EventsScreenTests.JoinDailyRow(session, "335");
            session.StepUntil(() => (bool) Internal.Get(view, "IsOpened") && codes.Contains(2));
            codes.Clear();
        }

        public void Dispose()
        {
            session.Dispose();
        }

        private GameObject Child(string path)
        {
            return (GameObject) Internal.Call(view, "FindChild", path);
        }

        [Fact]
        public void LotteryOnItsTabShowsMyNumbersAndADrawAsksTheInfoAgain()
        {
            Assert.Equal(3001u, Internal.Get(mode, "curId"));
            Assert.Equal(ColorConst.RedText("3") + ColorConst.Color1Text("，") + ColorConst.RedText("9"), Child("left/mynum/NumScrollView/num").GetComponent<UILabel>().text);

            UICamera.Click(Child("middle/btn_one"));
            session.StepUntil(() => codes.Contains(2));

            Assert.Equal(new List<int> { 3, 2 }, codes);
            Assert.Empty(session.Shown);
        }

        [Fact]
        public void RefusedDrawShowsTheErrorAndAsksNothingMore()
        {
            UICamera.Click(Child("middle/btn_ten"));
            session.StepUntil(() => session.Shown.Count > 0);
            session.Step(5);

            Assert.Equal(new[] { "Not enough draws are left" }, session.Shown);
            Assert.Empty(codes);
        }
    }
}
