/*
 * Loads the hero's bag with the 5_1 request, opens the main view in the city, clicks through to
 * the auction's sell tab and then drives its slots, its sell button and its confirm dialog. The
 * auction views are made and read by type name through Internal rather than by type. The count
 * label and the stall are polled with StepUntil until the server's answers land. Dispose replaces
 * GoodsMode, which the test swapped for a listening copy.
 */
using System;
using System.Linq;
using Assets.Scripts.com.game.module.Auction;
using com.game;
using com.game.module.main;
using com.game.module.test;
using Com.Game.Module.Role;
using Game.Tests.Net;
using Proto;
using UnityEngine;
using Xunit;

namespace Game.Tests.Trade
{
    // The auction house's sell tab, answered by default.script as on a player's start: its slots
    // tick one at a time, a sale with nothing chosen is refused, and a moon herb put on sale (71_30)
    // leaves the bag and shows in the stall (71_4), and so does the second one, beside the first.
    [Collection("AppNet")]
    public class AuctionSellTests : IDisposable
    {
        /// <summary>
        /// This is the namespace prefix for the auction view types that are made by name below.
        /// </summary>
        private const string Module = "Assets.Scripts.com.game.module.Auction.";

        private ServerSession session = new ServerSession("../../../stubs/GameServer/default.script");

        public AuctionSellTests()
        {
            ServerSession.Fresh<AuctionMode>();
            ServerSession.Fresh<AuctionControl>();
        }

        public void Dispose()
        {
            session.Dispose();
            ServerSession.Fresh<GoodsMode>();
        }

        [Fact]
        public void MoonHerbPutOnSaleLeavesTheBagAndShowsInTheStall()
        {
            ServerSession.Listen<GoodsControl>();
            GoodsMode bag = ServerSession.Fresh<GoodsMode>();
            AppNet.gameNet.send(Module_5.write_5_1(1));
            // Two moon herbs (100011) must be in the bag before the sell tab can list them.
            session.StepUntil(() => bag.getGoodsCountInBag(100011) == 2);
            object house = Internal.Fresh(Module + "AuctionView");
            object sell = Internal.Fresh(Module + "SubSellView");
            object tips = Internal.Fresh(Module + "AuctionSellTipsView");
            Game.Tests.UI.UITest.OpenMainViewInTheCity(session);
            UICamera.Click(Singleton<MainTopRightView>.Instance.btnAuction.gameObject);
            session.StepUntil(() => (bool)Internal.Get(house, "IsOpened"));
            UICamera.Click((GameObject)Internal.Call(house, "FindChild", "menu/1"));
            session.StepUntil(() => (bool)Internal.Get(sell, "IsOpened"));
            Transform view = ((GameObject)Internal.Get(sell, "gameObject")).transform;
            Func<int, GameObject> slot = i => view.Find("itemsMy/grid/" + i).gameObject;

            UICamera.Click(slot(0));
            UICamera.Click(slot(1));
            // Clicking slot 1 unticks slot 0, so only one slot is ticked at a time.
            Assert.Equal(new[] { false, true }, new[] { 0, 1 }.Select(i => slot(i).GetComponent<UIToggle>().value));
            // Slot 1 holds no goods in this bag (AuctionTabsTests shows it empty), so the sale has
            // nothing to sell and is refused with the prompt checked below.
            UICamera.Click(view.Find("btnSell").gameObject);
            Assert.Equal(new[] { "请先选择物品" }, session.Shown);

            // Ticks slot 0, presses sell, waits for the confirm dialog and accepts it. The second
            // call works as well, since the herb that is left stays in slot 0.
            Action sellOne = () =>
            {
                UICamera.Click(slot(0));
                UICamera.Click(view.Find("btnSell").gameObject);
                session.StepUntil(() => (bool)Internal.Get(tips, "IsOpened"));
                UICamera.Click(((GameObject)Internal.Get(tips, "gameObject")).transform.Find("btnOK").gameObject);
            };
            sellOne();
            session.StepUntil(() => view.Find("count").GetComponent<UILabel>().text == "上架数量：1");
            // The bag drops from 2 herbs to 1.
            Assert.Equal(1u, bag.getGoodsCountInBag(100011));
            Transform row = view.Find("scrollView/itemsStall/0");
            Assert.True(row.gameObject.activeSelf);
            Assert.Equal(100011u, row.GetComponent<AuctionItemView>().Data.goodsId);

            // The second herb sold is listed beside the first.
            sellOne();
            session.StepUntil(() => view.Find("count").GetComponent<UILabel>().text == "上架数量：2");
            Assert.Equal(0u, bag.getGoodsCountInBag(100011));
            // The second stall row, child 1, carries the listing id 3002 from the script's answer.
            Assert.Equal(3002u, view.Find("scrollView/itemsStall").GetChild(1).GetComponent<AuctionItemView>().Data.id);
            Internal.Call(house, "CloseView");
        }
    }
}
