/*
 * Fills the bag as AuctionSellTests does, opens the auction house from the city's main view and
 * checks two tabs in turn: the sell tab's grid of slots, then the focus tab's wing panel and its
 * grade filter. Opening the house lands on the buy tab, so the test waits for SubAuctionView to
 * open before switching tabs with the menu buttons. Dispose replaces GoodsMode for the tests that
 * follow.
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
    // The auction house's sell and focus tabs, answered by default.script as on a player's start:
    // the sell tab's slots (the prefab's layout) show the bag's goods that may go on sale, and the
    // focus tab's wing type screens its pieces by the grades of its auction rows (SysAuctionVo).
    [Collection("AppNet")]
    public class AuctionTabsTests : IDisposable
    {
        private const string Module = "Assets.Scripts.com.game.module.Auction.";

        private ServerSession session = new ServerSession("../../../stubs/GameServer/default.script");

        public AuctionTabsTests()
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
        public void SellTabShowsTheBagsGoodsForSaleAndFocusTabTheWingGrades()
        {
            // The hero's bag as the start brings it: 2 moon herbs that may go on sale.
            ServerSession.Listen<GoodsControl>();
            ServerSession.Fresh<GoodsMode>();
            AppNet.gameNet.send(Module_5.write_5_1(1));
            session.StepUntil(() => Singleton<GoodsMode>.Instance.getGoodsCountInBag(100011) == 2);
            object house = Internal.Fresh(Module + "AuctionView");
            object buy = Internal.Fresh(Module + "SubAuctionView");
            object sell = Internal.Fresh(Module + "SubSellView");
            SubFocusOnView focus = ServerSession.Fresh<SubFocusOnView>();
            Game.Tests.UI.UITest.OpenMainViewInTheCity(session);
            UICamera.Click(Singleton<MainTopRightView>.Instance.btnAuction.gameObject);
            session.StepUntil(() => (bool)Internal.Get(buy, "IsOpened"));

            UICamera.Click((GameObject)Internal.Call(house, "FindChild", "menu/1"));
            session.StepUntil(() => (bool)Internal.Get(sell, "IsOpened"));
            Transform slots = ((GameObject)Internal.Get(sell, "gameObject")).transform.Find("itemsMy/grid");
            // The grid holds 15 slots whatever the bag holds, and only the first of them is filled
            // here.
            Assert.Equal(15, slots.childCount);
            Assert.Equal(100011u, slots.GetChild(0).GetComponent<ItemContainer>().GoodsId);
            // GoodsInfo.id is a value separate from the goods id; 511 comes from the script's bag
            // answer.
            Assert.Equal(511u, slots.GetChild(0).GetComponent<ItemContainer>().GoodsInfo.id);
            // An empty slot reports goods id 0.
            Assert.Equal(0u, slots.GetChild(1).GetComponent<ItemContainer>().GoodsId);

            UICamera.Click((GameObject)Internal.Call(house, "FindChild", "menu/3"));
            session.StepUntil(() => focus.IsOpened);
            // Choosing kind 2 activates the panel of the same name, 2.
            UICamera.Click(focus.FindChild("itemKindView/2"));
            Assert.True(focus.FindChild("2").activeSelf);
            Transform pieces = focus.FindChild("2/selectTypr/Grid").transform;
            // These are the four wing pieces, in grid order.
            Assert.Equal(new[] { "羽冠", "羽翎", "羽坠", "羽晶" }, Enumerable.Range(0, pieces.childCount).Select(i => pieces.GetChild(i).Find("name").GetComponent<UILabel>().text));
            Button grade = focus.FindInChild<Button>("2/gradeScreening");
            // The grade filter starts on the label it shows before any grade is chosen.
            Assert.Equal("全部", grade.label.text);

            UICamera.Click(grade.gameObject);
            Transform grades = focus.FindChild("2/GradeScreeningTips/items").transform;
            // Child 1 of the grade list is the first grade row, and its name comes from the grades
            // of the auction rows.
            Assert.Equal("Grade one", grades.GetChild(1).Find("name").GetComponent<UILabel>().text);
            UICamera.Click(grades.GetChild(1).gameObject);
            // Choosing a grade puts that grade's name on the filter button.
            Assert.Equal("Grade one", grade.label.text);
            Internal.Call(house, "CloseView");
        }
    }
}
