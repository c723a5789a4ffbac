using System;
using System.Collections.Generic;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.GoodsLimitsShop;
using Game.Tests.Guild;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Trade
{
    // The limited discount shop (GoodsLimitsShopView, opened from the mall or the main view's top
    // right): opening asks for the shop (5_40) and fills its slots; a slot's buy button asks to
    // confirm and then buys the slot (5_41), after which the shop is asked for again.
    // GoodsLimitsShopControl hands the replies to GoodsLimitsShopMode. Answers come from
    // limitshop.script.
    [Collection("AppNet")]
    public class GoodsLimitsShopTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Trade/limitshop.script");
        private GoodsLimitsShopMode mode;
        private GoodsLimitsShopView view;
        private List<int> codes;
        private uint mapId;

        public GoodsLimitsShopTests()
        {
            mode = ServerSession.Fresh<GoodsLimitsShopMode>();
            ServerSession.Fresh<GoodsLimitsShopControl>();
            view = ServerSession.Fresh<GoodsLimitsShopView>();
            codes = session.Record(mode);
            // A new cycle of the shop (its first sight makes it pop up by itself, but only in the
            // main city): the player stands on another map.
            PlayerPrefs.SetInt(MeVo.instance.Id + "firstLimitShop", 0);
            mapId = MeVo.instance.mapId;
            MeVo.instance.mapId = 99999;
            // The prefab's slots "1" to "3".
            GuildPrefab.Shape(view.url, "Items/1", "Items/2", "Items/3");
            view.OpenView();
            session.StepUntil(() => view.IsOpened && codes.Count == 1);
        }

        public void Dispose()
        {
            session.Dispose();
            MeVo.instance.mapId = mapId;
        }

        private GameObject Slot(int n)
        {
            return view.FindChild("Items/" + n);
        }

        private void Buy(int slot)
        {
            UICamera.Click(Slot(slot).FindChild("btn_get"));
            session.PressConfirmOk();
        }

        [Fact]
        public void SlotsShowTheOffersAndOneBoughtIsAnsweredAndTheShopAskedForAgain()
        {
            Assert.True(mode.IsOpen);
            Assert.Equal("[FFFFFF]Small potion", Slot(1).FindInChild<UILabel>("ItemName").text);
            Assert.Equal("20", Slot(1).FindInChild<UILabel>("price/old_price").text);
            Assert.Equal("8", Slot(1).FindInChild<UILabel>("price/cur_price").text);
            Assert.True(Slot(1).FindInChild<Button>("btn_get").isEnabled);

            Buy(1);
            session.StepUntil(() => codes.Count == 3);

            Assert.Equal(new[] { mode.UPDATE_LIMITSHOP, mode.UPDATE_LIMITSHOPBUY, mode.UPDATE_LIMITSHOP }, codes);
            Assert.Empty(session.Shown);
        }

        [Fact]
        public void SoldOutSlotCannotBeBoughtAndARefusedBuyShowsItsError()
        {
            Assert.False(Slot(2).FindInChild<Button>("btn_get").isEnabled);
            Assert.True(Slot(2).FindChild("buy").activeSelf);
            Assert.False(Slot(3).FindChild("buy").activeSelf);

            Buy(3);
            session.StepUntil(() => session.Shown.Count > 0);

            Assert.Equal(new[] { "Not enough diamonds for this offer" }, session.Shown);
            Assert.Equal(new[] { mode.UPDATE_LIMITSHOP }, codes);
        }
    }
}
