using System;
using com.game.module.GiftLuckyRoulette;
using com.game.module.TurnPlate;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    // The lucky roulette: the wheels the server sends on connecting (29_34; nothing in the client
    // asks for them) fill the roulette view's tabs, the view asks for the winners of the wheel
    // shown (29_45) and its spin button spins it (29_36); the arrow turns to the prize and the
    // prize joins the wheel's log. roulette.script has wheels 601 and 602.
    [Collection("AppNet")]
    public class LuckyRouletteTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Welfare/roulette.script");
        private GiftLuckyRouletteMode mode;
        private GiftLuckyRouletteView view;

        public LuckyRouletteTests()
        {
            mode = ServerSession.Fresh<GiftLuckyRouletteMode>();
            ServerSession.Fresh<GiftLuckyRouletteControl>();
            session.StepUntil(() => mode.infoList.Count == 2);
            view = ServerSession.Fresh<GiftLuckyRouletteView>();
            view.OpenView();
            // The view stays hidden until the winners arrive.
            session.StepUntil(() => view.IsOpened && view.gameObject.activeSelf);
        }

        public void Dispose()
        {
            session.Dispose();
        }

        private void Spin()
        {
            GameObject spin = view.FindChild("btn_openOne");
            UICamera.Click(spin);
        }

        [Fact]
        public void WheelOnItsTabSpinsToThePrizeWhichJoinsTheLog()
        {
            Assert.Equal(601u, mode.currRouletteVO.id);
            Assert.Single(mode.dicLog[601]);

            Spin();
            session.StepUntil(() => mode.currReward != null);
            Assert.False(view.FindInChild<Button>("btn_openOne").isEnabled);
            // The arrow turns for five seconds.
            session.StepUntil(() => view.FindInChild<Button>("btn_openOne").isEnabled);

            Assert.Equal(100002u, mode.currReward.goodsid);
            Assert.Equal(100002u, mode.rewardLogList[0].goodsID);
            Assert.Equal(2u, mode.currRouletteVO.count);
            Assert.Empty(session.Shown);
        }

        [Fact]
        public void ClosedAndOpenedAgainTheViewShowsTheWinnersAnew()
        {
            UICamera.Click(view.FindChild("btn_close"));
            Assert.False(view.IsOpened);

            view.OpenView();
            session.StepUntil(() => view.IsOpened && view.gameObject.activeSelf);

            // The first wheel is shown again, and the first row made from the template (child 0)
            // shows its winner.
            Assert.Equal("剩余次数：3/5", view.FindInChild<UILabel>("lab_surplus").text);
            Transform row = view.FindChild("right_up/logGrid").transform.GetChild(1);
            Assert.Contains("Ann", row.FindInChild<UILabel>("name").text);
        }

        [Fact]
        public void RefusedSpinOnTheOtherWheelShowsTheError()
        {
            foreach (UIToggle tab in view.FindChild("menu_grid").GetComponentsInChildren<UIToggle>(true))
            {
                if (tab.FindInChild<UILabel>("background/label").text == "Second wheel")
                {
                    UICamera.Click(tab.gameObject);
                }
            }
            Assert.Equal(602u, mode.currRouletteVO.id);

            Spin();
            session.StepUntil(() => session.Shown.Count > 0);

            Assert.Equal(new[] { "This wheel has no prizes left" }, session.Shown);
            Assert.Null(mode.currReward);
        }
    }
}
