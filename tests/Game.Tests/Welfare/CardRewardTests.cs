using System;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.module.cardReward;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    // The card draw, started by using a card-draw gift from its detail (GoodsMode.UseGoods): the
    // view opens and the draw is asked for (147_1); once the four prizes are shown and shuffled, pressing a
    // card turns it (147_2) and the finish button ends the draw (147_3), which closes the view.
    [Collection("AppNet")]
    public class CardRewardTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Welfare/welfare.script");
        private CardRewardMode mode;
        private CardRewardView view;
        private int level = MeVo.instance.Level;
        private byte job = MeVo.instance.job;
        private byte sex = MeVo.instance.sex;

        public CardRewardTests()
        {
            mode = ServerSession.Fresh<CardRewardMode>();
            // The goods anew: a bag registers on them as it is made and as it opens and lets go
            // once, so an earlier test's destroyed bag would take their updates first.
            ServerSession.Fresh<GoodsMode>();
            ServerSession.Fresh<CardRewardControl>();
            view = ServerSession.Fresh<CardRewardView>();
            ServerSession.Listen<GoodsControl>();
            ServerSession.Listen<RoleControl>();
            session.PushLevel(1);
            // The hero as login leaves it: job and sex pick the role row of the bag's model.
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
            Singleton<GoodsControl>.Instance.RequestGoodsInfo(1);
            session.StepUntil(() => Singleton<GoodsMode>.Instance.GetPGoodsById(77) != null);
            // The gift's use button on its detail, which its cell in the bag opens.
            Game.Tests.UI.UITest.OpenMainViewInTheCity(session);
            GoodsDetailView detail = Game.Tests.UI.UITest.PressBagCell(session, 77);
            UICamera.Click(detail.FindChild("background/Grid/btn_use"));
            // The prizes are shown, turned over and shuffled before the cards can be pressed.
            session.StepUntil(() => view.IsOpened && Back(3).onClick != null);
        }

        public void Dispose()
        {
            session.Dispose();
            ServerSession.Fresh<GoodsMode>();
            MeVo.instance.Level = level;
            MeVo.instance.job = job;
            MeVo.instance.sex = sex;
        }

        private UIWidgetContainer Back(int card)
        {
            return view.FindInChild<UIWidgetContainer>("cards/" + (card - 1) + "/back/bg");
        }

        [Fact]
        public void PressedCardShowsTheFirstPrizeAndFinishingClosesTheView()
        {
            Assert.Equal(4, mode.goodsList.Count);

            UICamera.Click(Back(2).gameObject);
            session.StepUntil(() => mode.curGet.times == 1);
            session.Step(30);

            Assert.Equal("Small potion", view.FindInChild<UILabel>("cards/1/front/name").text);
            // The cards not turned show the next card's price.
            Assert.Equal("10", view.FindInChild<UILabel>("cards/0/back/price").text);
            GameObject finish = view.FindChild("btn_over");
            Assert.True(finish.activeSelf);

            UICamera.Click(finish);
            session.StepUntil(() => !view.IsOpened);
            Assert.Empty(session.Shown);
        }

        [Fact]
        public void DrawFinishedAndStartedAgainShufflesTheFourCardsAnew()
        {
            UICamera.Click(Back(2).gameObject);
            session.StepUntil(() => mode.curGet.times == 1);
            UICamera.Click(view.FindChild("btn_over"));
            session.StepUntil(() => !view.IsOpened);

            GoodsDetailView detail = Game.Tests.UI.UITest.PressBagCell(session, 77);
            UICamera.Click(detail.FindChild("background/Grid/btn_use"));
            // The new view's four cards are shuffled and can be pressed.
            session.StepUntil(() => view.IsOpened && Back(1).onClick != null && Back(4).onClick != null);
            Assert.Equal("免费", view.FindInChild<UILabel>("cards/1/back/price").text);
        }

        [Fact]
        public void RefusedCardShowsTheErrorAndCannotBePressedAgain()
        {
            UICamera.Click(Back(3).gameObject);
            session.StepUntil(() => session.Shown.Count > 0);

            Assert.Equal(new[] { "Not enough diamonds to turn this card" }, session.Shown);
            Assert.Null(Back(3).onClick);
            Assert.False(view.FindChild("btn_over").activeSelf);
        }
    }
}
