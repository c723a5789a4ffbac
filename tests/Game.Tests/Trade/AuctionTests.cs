using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Auction;
using com.game;
using com.game.module.main;
using com.game.module.test;
using Com.Game.Module.Functions;
using Game.Tests.Net;
using Kit;
using UnityEngine;
using Xunit;

namespace Game.Tests.Trade
{
    // The auction house (AuctionControl, its requests built by Module_71): the main screen's
    // auction button opens it on its buy tab (SubAuctionView); a guild lot's buy-out
    // button (SubGuildAuctionView) buys it outright (71_5), after which the guild tab asks for the
    // lots again; the trade records (AuctionRecordView, opened from the sell tab) ask for the
    // records (71_8) and list the sales and buys. Answers come from auction.script.
    [Collection("AppNet")]
    public class AuctionTests : IDisposable
    {
        private const string Module = "Assets.Scripts.com.game.module.Auction.";

        private ServerSession session = new ServerSession("../Trade/auction.script");
        private AuctionMode mode;

        public AuctionTests()
        {
            mode = ServerSession.Fresh<AuctionMode>();
            ServerSession.Fresh<AuctionControl>();
            ServerSession.Fresh<GuildAuctionModel>();
            ServerSession.Fresh<GuildAuctionControl>();
        }

        public void Dispose()
        {
            MapParser.Instance.MapId = 0;
            session.Dispose();
        }

        [Fact]
        public void MainScreenAuctionButtonOpensTheHouseOnItsBuyTab()
        {
            object house = Internal.Fresh(Module + "AuctionView");
            object buy = Internal.Fresh(Module + "SubAuctionView");
            MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainTopRightView>.Instance.IsOpened);

            Button auction = Singleton<MainTopRightView>.Instance.btnAuction;
            UICamera.Click(auction.gameObject);
            session.StepUntil(() => (bool)Internal.Get(buy, "IsOpened"));
            Internal.Call(house, "CloseView");
        }

        [Fact]
        public void GuildLotBoughtOutIsAnsweredAndTheTabAsksForTheLotsAgain()
        {
            List<int> codes = new List<int>();
            DataUpateHandlerWithParam record = (sender, code, param) => codes.Add(code);
            GuildAuctionModel.Instance.dataUpdatedWithParam += record;
            try
            {
                object house = Internal.Fresh(Module + "AuctionView");
                object tab = Internal.Fresh(Module + "SubGuildAuctionView");
                Internal.Call(house, "OpenAuctionView", 401, 0u);
                session.StepUntil(() => codes.Contains(GuildAuctionControl.CODE_162_1));
                session.Step(2);

                codes.Clear();
                GameObject root = (GameObject)Internal.Get(tab, "gameObject");
                // Row 0 is the hidden template; the large potion's lot is the second clone.
                UICamera.Click(root.transform.Find("bg_right/auction/Grid").GetChild(2).Find("go_bidding/btn_buy").gameObject);
                session.StepUntil(() => mode.curBuyAuction != null && codes.Contains(GuildAuctionControl.CODE_162_1));

                Assert.Equal(42u, mode.curBuyAuction.id);
                Assert.Equal(new[] { "成功购买" }, session.Shown);
            }
            finally
            {
                GuildAuctionModel.Instance.dataUpdatedWithParam -= record;
            }
        }

        [Fact]
        public void RecordsOpenedListTheSalesAndTheBuys()
        {
            object view = Internal.Fresh(Module + "AuctionRecordView");
            Internal.Call(view, "OpenView");
            session.StepUntil(() => mode.listRecordBuy != null);

            GameObject root = (GameObject)Internal.Get(view, "gameObject");
            Func<string, string> label = path => root.transform.Find(path).GetComponent<UILabel>().text;
            Assert.Equal("Iron sword", label("recordSell/0/name"));
            Assert.Equal("120", label("recordSell/0/price"));
            Assert.Equal("Small potion", label("recordBuy/0/name"));
            Assert.Equal("Large potion", label("recordBuy/1/name"));
            Assert.Equal("45", label("recordBuy/1/price"));
        }
    }
}
