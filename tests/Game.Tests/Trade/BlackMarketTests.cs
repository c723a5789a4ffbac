using System;
using System.Collections;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Trade
{
    // The black market (BlackMarketView, opened through its Show from a function link): Show asks
    // for the coins (70_1) and the offers (70_2), whose answer opens the panel; pressing an offer
    // and confirming buys it (70_3). BlackMarketControl hands the replies to BlackMarketMode
    // (all three are internal to the game). Answers come from trade.script.
    [Collection("AppNet")]
    public class BlackMarketTests : IDisposable
    {
        private const string Module = "Assets.Scripts.com.game.module.BlackMarket.";

        private ServerSession session = new ServerSession("../Trade/trade.script");
        private object mode;
        private object view;

        public BlackMarketTests()
        {
            mode = Internal.Fresh(Module + "BlackMarketMode");
            Internal.Fresh(Module + "BlackMarketControl");
            view = Internal.Fresh(Module + "BlackMarketView");
            Internal.Call(view, "Show");
            session.StepUntil(() => (bool)Internal.Get(view, "IsOpened") && Offers.Count == 2);
        }

        public void Dispose()
        {
            // Closing the market brings the bag back (GoodsView): it is let open, then closed
            // with the rest.
            Internal.Call(view, "CloseView");
            session.Step(5);
            session.Dispose();
        }

        private IList Offers
        {
            get { return (IList)Internal.Get(mode, "posInfo"); }
        }

        /// <summary>The shown row of the offer at index i (rows are rebuilt on every update).</summary>
        private GameObject Row(int i)
        {
            GameObject root = (GameObject)Internal.Get(view, "gameObject");
            Transform grid = root.transform.Find("window/part1/ScrollView/Grid");
            for (int c = grid.childCount - 1; c >= 0; c--)
            {
                GameObject row = grid.GetChild(c).gameObject;
                if (row.name == i.ToString() && row.activeSelf)
                {
                    return row;
                }
            }
            return null;
        }

        private static string Text(GameObject row, string path)
        {
            return row.transform.Find(path).GetComponent<UILabel>().text;
        }

        [Fact]
        public void OffersAreListedAndOneBoughtIsMarkedSoldOut()
        {
            GameObject root = (GameObject)Internal.Get(view, "gameObject");
            Assert.Equal("200", root.transform.Find("window/bottom/moneyValue").GetComponent<UILabel>().text);
            Assert.Contains("Small potionX5", Text(Row(0), "mz"));
            Assert.Equal("50", Text(Row(0), "price"));
            Assert.Contains("Large potionX2", Text(Row(1), "mz"));

            UICamera.Click(Row(0));
            session.PressConfirmOk();
            session.StepUntil(() => !(bool)Internal.Get(Offers[0], "canBuy"));

            Assert.True(Row(0).transform.Find("sellout").gameObject.activeSelf);
            Assert.False(Row(1).transform.Find("sellout").gameObject.activeSelf);
        }

        [Fact]
        public void RefusedBuyShowsItsErrorAndTheOfferStaysOnSale()
        {
            UICamera.Click(Row(1));
            session.PressConfirmOk();
            session.StepUntil(() => session.Shown.Count > 0);

            Assert.Equal(new[] { "Not enough black-market coins" }, session.Shown);
            Assert.True((bool)Internal.Get(Offers[1], "canBuy"));
        }
    }
}
