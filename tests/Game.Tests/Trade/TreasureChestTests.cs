using System;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.module.test;
using Com.Game.Module.GoodsLimitsShop;
using Com.Game.Module.Role;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Trade
{
    // The treasure chest of the limited shop (an item of type 1 subtype 14): the bag opens it in
    // GoodsSelectTipsView with the chest's stack id, the view lists the chest's drop to choose
    // from, and its get button sends the choice (5_42 through GoodsLimitsShopControl); the server
    // takes the chest from the bag. Answers come from treasurechest.script.
    [Collection("AppNet")]
    public class TreasureChestTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Trade/treasurechest.script");
        private GoodsSelectTipsView view;

        public TreasureChestTests()
        {
            ServerSession.Fresh<GoodsMode>();
            ServerSession.Fresh<GoodsLimitsShopControl>();
            view = ServerSession.Fresh<GoodsSelectTipsView>();
            ServerSession.Listen<GoodsControl>().RequestGoodsInfo(1);
            session.StepUntil(() => GoodsMode.Instance.getGoodsCountInBag(191300) == 1);
            // As the bag does for a chest pressed in it (GoodsView).
            view.OpenView(191300, 601);
            session.StepUntil(() => view.IsOpened);
        }

        public void Dispose()
        {
            session.Dispose();
            ServerSession.Fresh<GoodsMode>();
        }

        private void Choose(uint goodsId)
        {
            UICamera.Click(view.FindChild("root/go_award/list/sv_/grid_/" + goodsId));
        }

        private void PressGet()
        {
            UICamera.Click(view.FindChild("root/btn_get"));
        }

        [Fact]
        public void ChestListsItsDropAndTheChoiceSentTakesTheChestFromTheBag()
        {
            Assert.EndsWith("Small potion", view.FindInChild<UILabel>("root/go_award/list/sv_/grid_/100001/lab_name").text);
            Assert.EndsWith("Large potion", view.FindInChild<UILabel>("root/go_award/list/sv_/grid_/100002/lab_name").text);

            Choose(100001);
            PressGet();
            session.StepUntil(() => GoodsMode.Instance.getGoodsCountInBag(191300) == 0);

            Assert.False(view.IsOpened);
            Assert.Empty(session.Shown);
        }

        [Fact]
        public void GetWithNoChoiceAsksForOneAndARefusedChoiceShowsItsError()
        {
            PressGet();
            Assert.Equal(new[] { "请先选择一件物品哦！" }, session.Shown);
            Assert.True(view.IsOpened);

            Choose(100002);
            PressGet();
            session.StepUntil(() => session.Shown.Count == 2);

            Assert.Equal("Treasure chest: this one is not in the chest", session.Shown[1]);
            Assert.Equal(1, (int)GoodsMode.Instance.getGoodsCountInBag(191300));
        }
    }
}
