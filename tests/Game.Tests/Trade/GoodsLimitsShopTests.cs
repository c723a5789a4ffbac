using System;
using System.Collections.Generic;
using com.game;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.GoodsLimitsShop;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Trade
{
    // The limited discount shop (GoodsLimitsShopView, opened from the mall or the main view's top
    // right): opening asks for the shop (5_40) and fills its slots; a slot's buy button asks to
    // confirm and then buys the slot (5_41), after which the shop is asked for again.
    // GoodsLimitsShopControl hands the replies to GoodsLimitsShopMode. The shop's first sight in a
    // cycle pops it up by itself when the player stands in the main city (10000) on a half-safe
    // tile (MapParser.isHalf_Safe; data/mapdata.txt marks the one under the city's born point).
    // Answers come from limitshop.script.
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
            // A new cycle of the shop: its first sight makes it pop up by itself, but only in the
            // main city.
            PlayerPrefs.SetInt(MeVo.instance.Id + "firstLimitShop", 0);
            mapId = MeVo.instance.mapId;
        }

        public void Dispose()
        {
            Singleton<MapMode>.Instance.Clear();
            MapParser.Instance.MapId = 0;
            session.Dispose();
            AppMap.Instance.me = null;
            MeVo.instance.mapId = mapId;
            // No pop-up left pending for later tests' main view.
            ServerSession.Fresh<GoodsLimitsShopMode>();
        }

        /// <summary>Opens the shop from the mall, the player standing on another map.</summary>
        private void OpenShop()
        {
            MeVo.instance.mapId = 99999;
            view.OpenView();
            session.StepUntil(() => view.IsOpened && codes.Count == 1);
        }

        /// <summary>
        /// The server puts the player in the main city (4_1), on the born point or on tile (x, y);
        /// then the shop's info is asked for, as the main view's top right part does when it opens.
        /// </summary>
        private void EnterCityAndAskForTheShop(uint x, uint y)
        {
            EnterCity(session, x, y);
            Singleton<GoodsLimitsShopControl>.Instance.Sen_5_40();
        }

        /// <summary>The server puts the player in the main city (4_1), on the born point or on
        /// tile (x, y), and the scene change is over.</summary>
        internal static void EnterCity(ServerSession session, uint x, uint y)
        {
            ServerSession.Fresh<MapControl>();
            MapMode map = Singleton<MapMode>.Instance;
            map.Clear();
            List<int> changes = session.Record(map);
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
            AppMap.Instance.me = null;
            MapParser.Instance.MapId = 0;
            map.changeScene(10000, x == 0 && y == 0, x, y);
            session.StepUntil(() => changes.Contains(MapMode.UPDATE_CHANGE_SCENE_OVER));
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
            OpenShop();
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
            OpenShop();
            Assert.False(Slot(2).FindInChild<Button>("btn_get").isEnabled);
            Assert.True(Slot(2).FindChild("buy").activeSelf);
            Assert.False(Slot(3).FindChild("buy").activeSelf);

            Buy(3);
            session.StepUntil(() => session.Shown.Count > 0);

            Assert.Equal(new[] { "Not enough diamonds for this offer" }, session.Shown);
            Assert.Equal(new[] { mode.UPDATE_LIMITSHOP }, codes);

            // Closed by its button and opened again, it shows its offers in the new slots.
            UICamera.Click(view.FindChild("btn_close"));
            view.OpenView();
            session.StepUntil(() => view.IsOpened && codes.Count == 2);
            Assert.Equal("30", Slot(3).FindInChild<UILabel>("price/cur_price").text);
        }

        [Fact]
        public void InTheMainCityTheShopPopsUpByItselfWhereThePlayerStands()
        {
            EnterCityAndAskForTheShop(0, 0);
            session.StepUntil(() => view.IsOpened);

            Assert.False(mode.canShow);
        }

        [Fact]
        public void OffTheHalfSafeTileTheShopDoesNotPopUp()
        {
            EnterCityAndAskForTheShop(4, 5);
            session.StepUntil(() => codes.Contains(mode.UPDATE_LIMITSHOP));
            session.Step(5);

            Assert.True(mode.IsOpen);
            Assert.False(view.IsOpened);
            Assert.True(mode.canShow);
        }
    }
}
