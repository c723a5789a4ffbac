using System;
using Assets.Scripts.com.game.module.MagicCrystalExchange;
using com.game.module.main;
using com.game.module.test;
using Game.Tests.Net;
using PCustomDataType;
using UnityEngine;
using Xunit;

namespace Game.Tests.Trade
{
    // The magic-crystal exchange (ExchangeView), opened as the money bar's more list uses the magic
    // crystal (SysMoneyBar 900004, guide 309) on its daily tab; a view with the money bar is the
    // timed exchange from the events screen's row. A tab asks for its exchanges (17_1) and lists
    // them, a row's button exchanges (17_2).
    // MagicExchangeControl hands the replies to MagicExchangeMode. Answers come from
    // trade.script; the tab is the SysExchangeCrystalTypeVo row of data/config.txt.
    [Collection("AppNet")]
    public class MagicExchangeTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Trade/trade.script");
        private MagicExchangeMode mode;
        private object view;

        public MagicExchangeTests()
        {
            mode = ServerSession.Fresh<MagicExchangeMode>();
            ServerSession.Fresh<MagicExchangeControl>();
            view = Internal.Fresh("Assets.Scripts.com.game.module.MagicCrystalExchange.ExchangeView");
        }

        /// <summary>Opens the exchange from the money bar, on its daily tab.</summary>
        private void Open()
        {
            Game.Tests.Welfare.EventsScreenTests.JoinDailyRow(session, "97");
            MoneyView money = Singleton<MoneyView>.Instance;
            session.StepUntil(() => money.IsOpened);
            UICamera.Click(money.FindChild("btn_more"));
            MoneyMoreView more = Singleton<MoneyMoreView>.Instance;
            session.StepUntil(() => more.IsOpened);
            UICamera.Click(more.FindChild("view/ScrollView/Grid/0/btn_Use"));
            session.StepUntil(() => (bool)Internal.Get(view, "IsOpened") && mode.GetExchangeInfo(1) != null);
            session.Step(2);
        }

        public void Dispose()
        {
            session.Dispose();
        }

        private GameObject Row(int i)
        {
            return ((GameObject)Internal.Get(view, "gameObject")).transform.Find("right/ScrollView/Grid/" + i).gameObject;
        }

        private static PDailyExchange Shown(GameObject row)
        {
            return (PDailyExchange)Internal.Get(row.GetComponent("ExchangeItem"), "vo");
        }

        private static Button Exchange(GameObject row)
        {
            return row.transform.Find("btn").GetComponent<Button>();
        }

        [Fact]
        public void TabListsItsExchangesAndTheLastOneLeftTodayIsExchanged()
        {
            Open();
            Assert.Equal(11, Shown(Row(0)).id);
            Assert.Equal(12, Shown(Row(1)).id);
            Assert.Equal("今日剩余1次", Row(0).transform.Find("label").GetComponent<UILabel>().text);
            Assert.True(Exchange(Row(0)).isEnabled);

            UICamera.Click(Exchange(Row(0)).gameObject);
            session.StepUntil(() => Shown(Row(0)).count == 0);

            Assert.False(Exchange(Row(0)).isEnabled);
            Assert.Equal(12, mode.GetExchangeInfo(1)[0].id);
        }

        [Fact]
        public void RefusedExchangeShowsItsErrorAndKeepsTheCount()
        {
            Open();
            Assert.Equal(12, Shown(Row(1)).id);
            UICamera.Click(Exchange(Row(1)).gameObject);
            session.StepUntil(() => session.Shown.Count > 0);

            Assert.Equal(new[] { "Not enough magic crystals" }, session.Shown);
            Assert.Equal(3, Shown(Row(1)).count);
            Assert.True(Exchange(Row(1)).isEnabled);
        }
    }
}
