using System;
using Assets.Scripts.com.game.module.MagicCrystalExchange;
using com.game.module.test;
using Game.Tests.Net;
using PCustomDataType;
using UnityEngine;
using Xunit;

namespace Game.Tests.Trade
{
    // The magic-crystal exchange (ExchangeView, opened on a tab from an item's function link):
    // the tab asks for its exchanges (17_1) and lists them, a row's button exchanges (17_2).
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

        /// <summary>Opens the exchange on the tab of the type.</summary>
        private void Open(uint type)
        {
            Internal.Call(view, "OpenView", type, 0u);
            session.StepUntil(() => (bool)Internal.Get(view, "IsOpened") && mode.GetExchangeInfo(type) != null);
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
            Open(1);
            Assert.Equal(11, Shown(Row(0)).id);
            Assert.Equal(12, Shown(Row(1)).id);
            Assert.True(Exchange(Row(0)).isEnabled);

            UICamera.Click(Exchange(Row(0)).gameObject);
            session.StepUntil(() => Shown(Row(0)).count == 0);

            Assert.False(Exchange(Row(0)).isEnabled);
            Assert.Equal(12, mode.GetExchangeInfo(1)[0].id);
        }

        [Fact]
        public void RefusedExchangeShowsItsErrorAndKeepsTheCount()
        {
            Open(2);
            Assert.Equal(21, Shown(Row(0)).id);
            UICamera.Click(Exchange(Row(0)).gameObject);
            session.StepUntil(() => session.Shown.Count > 0);

            Assert.Equal(new[] { "Not enough magic crystals" }, session.Shown);
            Assert.Equal(2, Shown(Row(0)).count);
            Assert.True(Exchange(Row(0)).isEnabled);
        }
    }
}
