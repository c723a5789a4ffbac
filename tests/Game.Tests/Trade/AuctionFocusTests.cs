using System;
using Assets.Scripts.com.game.module.Auction;
using Assets.Scripts.com.game.module.Tips;
using com.game.module.test;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Trade
{
    // The auction house's focus alert: the server tells of a followed goods put on sale (71_40);
    // AuctionControl hands it to AuctionMode, which opens the focus tips (AuctionFocusTipsView)
    // naming the goods. Answers come from auctionfocus.script.
    [Collection("AppNet")]
    public class AuctionFocusTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Trade/auctionfocus.script");

        public AuctionFocusTests()
        {
            ServerSession.Fresh<AuctionMode>();
            ServerSession.Fresh<AuctionControl>();
            ServerSession.Fresh<AuctionFocusTipsView>();
        }

        public void Dispose()
        {
            session.Dispose();
        }

        [Fact]
        public void FollowedGoodsOnSaleOpensTheFocusTipsNamingIt()
        {
            AuctionFocusTipsView tips = AuctionFocusTipsView.Instance;
            session.StepUntil(() => tips.IsOpened);
            PlayerLoop.Step();

            Assert.Equal("关注上架", tips.FindInChild<UILabel>("anchor/bg/title").text);
            Assert.Equal("Small potion", tips.FindInChild<UILabel>("anchor/name").text);
        }
    }
}
