using System;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using Com.Game.Module.Role;
using Game.Tests.Net;
using Game.Tests.UI;
using PCustomDataType;
using UnityEngine;
using Xunit;

namespace Game.Tests.Items
{
    // The bag jobs of GoodsControl / GoodsMode / the goods views against goods.script.
    [Collection("AppNet")]
    public class GoodsTests : IDisposable
    {
        private ServerSession test = new ServerSession("../Items/goods.script");
        private GoodsMode mode = Singleton<GoodsMode>.Instance;

        public GoodsTests()
        {
            // The control's handlers on this test's Main.
            ServerSession.Listen<GoodsControl>();
            MeVo.instance.Level = 20;
            uint before = mode.goodsUpdate;
            Singleton<GoodsControl>.Instance.RequestGoodsInfo(1);
            test.StepUntil(() => mode.goodsUpdate != before);
        }

        public void Dispose()
        {
            test.Dispose();
        }

        private GoodsBatchUseView OpenBatchUse(uint id)
        {
            GoodsBatchUseView view = Singleton<GoodsBatchUseView>.Instance;
            view.OpenView();
            UITest.StepUntil(() => view.IsOpened);
            Assert.True(view.IsOpened);
            view.SetGoodsInfo(mode.GetPGoodsById(id));
            return view;
        }

        [Fact]
        public void UsePressedInTheBatchUseViewUsesTheStackAndItLeavesTheBag()
        {
            GoodsBatchUseView view = OpenBatchUse(501);
            Assert.Equal("Small potion", view.FindInChild<UILabel>("lab_name").text);
            Assert.Equal("5", view.FindInChild<UILabel>("lab_count").text);

            UICamera.Click(view.FindChild("btn_use"));
            test.StepUntil(() => mode.GetPGoodsById(501) == null);

            Assert.Equal(0u, mode.getGoodsCountInBag(100001));
            Assert.Contains(LanguageManager.GetWord("Goods.UseSuccess"), MessageManager.messages);
            Assert.False(view.IsOpened);
        }

        [Fact]
        public void RefusedUseShowsTheErrorAndKeepsTheStack()
        {
            GoodsBatchUseView view = OpenBatchUse(502);
            UICamera.Click(view.FindChild("btn_use"));
            test.StepUntil(() => MessageManager.messages.Count > 0);

            Assert.Equal("This item cannot be used now", test.LastMessage);
            Assert.Equal(1u, mode.getGoodsCountInBag(100002));
        }

        [Fact]
        public void OpeningBagSlotsRaisesTheCapacityAndARefusalLeavesIt()
        {
            System.Collections.Generic.List<int> codes = test.Record(mode);
            mode.capacity = GoodsMode.CapacityStart;
            Singleton<GoodsControl>.Instance.OpenBagItem(50);
            test.StepUntil(() => test.LastMessage != null);
            Assert.Equal("No more bag slots can be opened", test.LastMessage);
            Assert.Equal(55, mode.capacity);

            Singleton<GoodsControl>.Instance.OpenBagItem(5);
            test.StepUntil(() => codes.Contains(mode.UPDATE_BAG_COUNT));
            Assert.Equal(60, mode.capacity);
            Assert.Equal(120u, Singleton<GoodsControl>.Instance.bagCD);
        }
    }
}
