using System;
using System.Collections.Generic;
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
    // The guild auction (SubGuildAuctionView, reached by the main view's auction button and the
    // house's guild tab, menu/2): the tab asks for the guild's lots (162_1) and lists
    // them; a lot's bid button bids (162_3), after which the tab asks for the lots again.
    // GuildAuctionControl hands the replies to the view through GuildAuctionModel. Answers come
    // from trade.script.
    [Collection("AppNet")]
    public class GuildAuctionTests : IDisposable
    {
        private const string Module = "Assets.Scripts.com.game.module.Auction.";

        private ServerSession session = new ServerSession("../Trade/trade.script");
        private object house;
        private object tab;
        private List<int> codes = new List<int>();
        private DataUpateHandlerWithParam record;

        public GuildAuctionTests()
        {
            ServerSession.Fresh<GuildAuctionModel>();
            ServerSession.Fresh<GuildAuctionControl>();
            record = (sender, code, param) => codes.Add(code);
            GuildAuctionModel.Instance.dataUpdatedWithParam += record;
            house = Internal.Fresh(Module + "AuctionView");
            tab = Internal.Fresh(Module + "SubGuildAuctionView");
            MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainTopRightView>.Instance.IsOpened);
            UICamera.Click(Singleton<MainTopRightView>.Instance.btnAuction.gameObject);
            session.StepUntil(() => (bool)Internal.Get(house, "IsOpened"));
            UICamera.Click(((GameObject)Internal.Get(house, "gameObject")).transform.Find("menu/2").gameObject);
            session.StepUntil(() => codes.Contains(GuildAuctionControl.CODE_162_1));
            session.Step(2);
        }

        public void Dispose()
        {
            GuildAuctionModel.Instance.dataUpdatedWithParam -= record;
            Internal.Call(house, "CloseView");
            MapParser.Instance.MapId = 0;
            session.Dispose();
        }

        private string Label(int row, string path)
        {
            GameObject root = (GameObject)Internal.Get(tab, "gameObject");
            Transform grid = root.transform.Find("bg_right/auction/Grid");
            // Row 0 is the hidden template; the lots are its clones after it.
            return grid.GetChild(row + 1).Find(path).GetComponent<UILabel>().text;
        }

        [Fact]
        public void GuildTabListsTheLotsAndABidMakesItAskForThemAgain()
        {
            Assert.True((bool)Internal.Get(tab, "IsOpened"));
            Assert.Equal("[62432b]Small potion", Label(0, "itemName"));
            Assert.Equal("200", Label(0, "go_bidding/btn_buy/fixedPrice"));
            Assert.Equal("50", Label(0, "go_bidding/btn_auctionBuy/fixedPrice"));
            Assert.Equal("[62432b]Large potion", Label(1, "itemName"));

            codes.Clear();
            GameObject root = (GameObject)Internal.Get(tab, "gameObject");
            UICamera.Click(root.transform.Find("bg_right/auction/Grid").GetChild(1).Find("go_bidding/btn_auctionBuy").gameObject);
            session.StepUntil(() => codes.Contains(GuildAuctionControl.CODE_162_1));
            Assert.Equal(GuildAuctionControl.CODE_162_3, codes[0]);
        }
    }
}
