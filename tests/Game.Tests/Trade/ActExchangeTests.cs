using System;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Exchange;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Trade
{
    // The timed activity exchange (ActExchangeView, opened by the events screen's daily row 97): opening asks
    // for the exchanges (16_1) and shows one a row; the row's exchange button, once confirmed,
    // exchanges (16_2). ExchangeControl hands the replies to ExchangeMode. Answers come from
    // trade.script.
    [Collection("AppNet")]
    public class ActExchangeTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Trade/trade.script");
        private ExchangeMode mode;
        private object view;
        private uint gold = MeVo.instance.gold;

        public ActExchangeTests()
        {
            ServerSession.Listen<RoleControl>();
            mode = ServerSession.Fresh<ExchangeMode>();
            ServerSession.Fresh<ExchangeControl>();
            view = Internal.Fresh("Com.Game.Module.Exchange.ActExchangeView");
        }

        public void Dispose()
        {
            session.Dispose();
            MeVo.instance.gold = gold;
        }

        private void Open()
        {
            Game.Tests.Welfare.EventsScreenTests.JoinDailyRow(session, "97");
            session.StepUntil(() => (bool)Internal.Get(view, "IsOpened") && Row("name").text == "Potion trade");
        }

        /// <summary>The first row (the list's template) or a widget of it.</summary>
        private Transform Item(string path)
        {
            return ((GameObject)Internal.Get(view, "gameObject")).transform.Find("all/scrollView/grid/item/" + path);
        }

        private UILabel Row(string path)
        {
            return Item(path).GetComponent<UILabel>();
        }

        private Button Exchange
        {
            get { return Item("btn_exchange").GetComponent<Button>(); }
        }

        [Fact]
        public void ExchangeIsListedAndOneConfirmedIsTakenAndCounted()
        {
            session.PushMoney(100, 0);
            Open();
            Assert.Equal("30", Row("num0").text);
            Assert.Equal("1", Row("numdest").text);
            Assert.Equal(Color.white, Exchange.label.color);

            UICamera.Click(Exchange.gameObject);
            session.PressConfirmOk();
            session.StepUntil(() => mode.DoActExchangeId == 3);

            Assert.Equal(new[] { "兑换成功" }, session.Shown);
            Assert.Equal(4, mode.ActExchanges[0].count);
        }

        [Fact]
        public void RefusedExchangeShowsItsErrorAndOneBeyondTheGoldIsGreyedOut()
        {
            // Two for 60 of 100 gold: the stand-in refuses more than one.
            session.PushMoney(100, 0);
            Open();
            UICamera.Click(Item("btn_next").gameObject);
            Assert.Equal("2", Item("inp_exchnum").GetComponent<UIInput>().value);
            UICamera.Click(Exchange.gameObject);
            session.PressConfirmOk();
            session.StepUntil(() => session.Shown.Count > 0);

            Assert.Equal(new[] { "This exchange is not open any more" }, session.Shown);
            Assert.Equal(5, mode.ActExchanges[0].count);

            // Three cost 90, more than the 50 gold left.
            session.PushMoney(50, 0);
            UICamera.Click(Item("btn_next").gameObject);
            Assert.Equal(Color.gray, Exchange.label.color);
            Assert.Equal(Color.red, Row("num0").color);
        }
    }
}
