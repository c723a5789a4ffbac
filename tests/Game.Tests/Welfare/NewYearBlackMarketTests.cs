using System;
using com.game.module.test;
using Com.Game.Module.Activity;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    // The New-Year black market, opened from its entry (474) in the New-Year view on the market
    // the server sends on connecting (newyear.script): the page asks for the market again (29_114
    // op 0) and shows its goods; a good's button buys it (29_115), the refresh button asks for new
    // goods (op 1).
    [Collection("AppNet")]
    public class NewYearBlackMarketTests : IDisposable
    {
        private NewYearPage page = new NewYearPage("../Welfare/newyear.script");
        private NewYear_BlackMarketView market;
        private Transform goods;

        public NewYearBlackMarketTests()
        {
            market = Singleton<NewYear_BlackMarketView>.Instance;
            // The market's entry is listed once its end time (29_114, on connecting) has come.
            page.session.StepUntil(() => !page.mode.IsOutTime(474));
            GameObject entry = page.view.FindChild("list/sv_/grid_/474");
            UICamera.Click(entry);
            page.session.StepUntil(() => market.IsOpened);
            goods = market.FindChild("list/sv_/grid_").transform;
            page.session.StepUntil(() => goods.childCount == 2);
        }

        public void Dispose()
        {
            page.Dispose();
        }

        private Button Buy(string good)
        {
            return goods.Find(good + "/btn_buy").GetComponent<Button>();
        }

        [Fact]
        public void GoodBoughtCountsAgainstTheStockAndTheOwnBuys()
        {
            Assert.Equal("3/3", goods.Find("7401/lab_num").GetComponent<UILabel>().text);
            Assert.True(Buy("7401").isEnabled);
            Assert.False(Buy("7402").isEnabled);

            UICamera.Click(Buy("7401").gameObject);
            page.session.StepUntil(() => page.mode.GetBlackMarketGoodsRemainBuyTimes(7401) == 2);

            Assert.Equal(4u, page.mode.GetBlackMarketGoodsList().Find(x => x.id == 7401).remainTimes);
            Assert.Equal("2/3", goods.Find("7401/lab_num").GetComponent<UILabel>().text);
            Assert.Empty(page.session.Shown);
        }

        [Fact]
        public void RefusedRefreshShowsTheErrorAndKeepsTheGoods()
        {
            Button refresh = market.FindInChild<Button>("refresh/btn_refresh");
            UICamera.Click(refresh.gameObject);
            page.session.StepUntil(() => page.session.Shown.Count > 0);

            Assert.Equal(new[] { "Not enough diamonds to refresh the market" }, page.session.Shown);
            Assert.Equal(2, page.mode.GetBlackMarketGoodsList().Count);
        }
    }
}
