/*
 * Tests taking goods off auction from the bag against a scripted session. The constructor hooks
 * the goods and role controls, sets level 20, loads the bag until goods 742 is present, and builds
 * a fresh auction sell tips view by reflection. PressOffSale opens the second detail view on a
 * stack, presses its auction button, waits for the tips and presses their off button. The tests
 * then check canAuction and whether the tips have closed.
 */
using System;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.module.test;
using Com.Game.Module.Role;
using Game.Tests.Net;
using PCustomDataType;
using Xunit;

namespace Game.Tests.Items
{
    // Goods on sale taken back from the bag: the detail view's auction button opens the auction
    // sell tips, whose off button sends 5_46 (GoodsControl.RemoveAuction), against
    // auctionback.script.
    [Collection("AppNet")]
    public class AuctionWithdrawTests : IDisposable
    {
        private ServerSession test = new ServerSession("../Items/auctionback.script");
        private GoodsMode mode = ServerSession.Fresh<GoodsMode>();
        /// <summary>
        /// Held as an object and read through Internal, so its IsOpened and btnOff are reached by
        /// name.
        /// </summary>
        private object tips;

        public AuctionWithdrawTests()
        {
            ServerSession.Listen<GoodsControl>();
            ServerSession.Listen<RoleControl>();
            test.PushLevel(20);
            Singleton<GoodsControl>.Instance.RequestGoodsInfo(1);
            // Both stacks the tests use, 741 and 742, come in this reply; the presence of 742 is
            // taken to mean the bag has loaded.
            test.StepUntil(() => mode.GetPGoodsById(742) != null);
            tips = Internal.Fresh("Assets.Scripts.com.game.module.Auction.AuctionSellTipsView");
        }

        public void Dispose()
        {
            test.Dispose();
            ServerSession.Fresh<GoodsMode>();
        }

        private void PressOffSale(PGoods goods)
        {
            GoodsDetail2View detail = ServerSession.Fresh<GoodsDetail2View>();
            detail.OpenView(goods);
            test.StepUntil(() => detail.IsOpened);
            Button auction = detail.FindInChild<Button>("background/Grid/btn_auction");
            // The test fails early if the stack's detail view does not show an auction button.
            Assert.True(auction.gameObject.activeSelf);
            UICamera.Click(auction.gameObject);
            test.StepUntil(() => (bool)Internal.Get(tips, "IsOpened"));

            Button off = (Button)Internal.Get(tips, "btnOff");
            UICamera.Click(off.gameObject);
        }

        [Fact]
        public void OffSalePressedInTheAuctionTipsTakesTheHerbsBack()
        {
            PGoods herbs = mode.GetPGoodsById(741);
            PressOffSale(herbs);
            // Success sets canAuction to 0 on the stack taken back, while the other stack, 742,
            // keeps a non-zero value.
            test.StepUntil(() => herbs.canAuction == 0);

            Assert.False((bool)Internal.Get(tips, "IsOpened"));
            Assert.NotEqual(0, mode.GetPGoodsById(742).canAuction);
        }

        [Fact]
        public void RefusedWithdrawalShowsTheErrorAndTheHerbsStayOnSale()
        {
            PGoods herbs = mode.GetPGoodsById(742);
            PressOffSale(herbs);
            test.StepUntil(() => test.Shown.Count > 0);

            Assert.Equal(new[] { "This item is no longer on sale" }, test.Shown);
            // On refusal, canAuction keeps its loaded value and the tips stay open.
            Assert.Equal(2000000000, herbs.canAuction);
            Assert.True((bool)Internal.Get(tips, "IsOpened"));
        }
    }
}
