using System;
using com.game.manager;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.module.Mall;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Trade
{
    // Buying in the mall: the mall view (MallShopView, its goods list MallView) asks for the page's
    // goods (15_2) and selects the first, whose purchase dialog (MallPuyView) sends the buy (15_1)
    // when its buy button is pressed; MallControl hands the reply to MallMode and the dialog shows
    // what is left. Answers come from trade.script.
    [Collection("AppNet")]
    public class MallBuyTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Trade/trade.script");
        private MallMode mode;
        private MallPuyView dialog;

        public MallBuyTests()
        {
            ServerSession.Listen<RoleControl>();
            mode = ServerSession.Fresh<MallMode>();
            ServerSession.Fresh<MallControl>();
            ServerSession.Fresh<MallShopView>();
            Internal.Fresh("com.game.module.Mall.MallView");
            dialog = ServerSession.Fresh<MallPuyView>();
            session.PushMoney(0, 100);

            MallShopView.Instance.OpenView(MallShopView.OpenType.Gift);
            // The goods list opens with the mall and asks for page 1.
            object list = Internal.Instance("com.game.module.Mall.MallView");
            session.StepUntil(() => (bool) Internal.Get(list, "IsOpened"));
            Assert.False(mode.limit.ContainsKey(1));
            session.StepUntil(() => dialog.IsOpened && dialog.plGoods != null);
        }

        public void Dispose()
        {
            session.Dispose();
        }

        private string LimitShown
        {
            get { return dialog.FindInChild<UILabel>("window/limit/limit").text; }
        }

        [Fact]
        public void BuyPressedInTheDialogIsAnsweredAndTheDialogShowsOneLessLeft()
        {
            Assert.Equal(7u, dialog.plGoods.id);
            Assert.Equal("Potion pack", dialog.FindInChild<UILabel>("window/name").text);
            Assert.Equal("[25a750]3/3", LimitShown);

            UICamera.Click(dialog.btnBuy.gameObject);
            session.StepUntil(() => mode.GetLimitGoods(1, 7).count == 2);

            Assert.Equal("[25a750]2/3", LimitShown);
            Assert.True(dialog.btnBuy.isEnabled);
        }

        [Fact]
        public void BuyIsNotSentWithoutTheMoneyAndARefusedBuyShowsItsErrorAndKeepsTheCount()
        {
            // The big pack's row of the goods list.
            Transform grid = MallShopView.Instance.FindChild("mall/scrollView/grid").transform;
            GameObject row = null;
            for (int i = 0; i < grid.childCount; i++)
            {
                if (grid.GetChild(i).name == "8")
                {
                    row = grid.GetChild(i).gameObject;
                }
            }
            UICamera.Click(row);
            Assert.Equal(8u, dialog.plGoods.id);
            Assert.Equal("[25a750]1/1", LimitShown);

            // 20 diamonds for a 30-diamond pack: nothing goes out.
            session.PushMoney(0, 20);
            UICamera.Click(dialog.btnBuy.gameObject);
            session.Step(30);
            Assert.Empty(session.Shown);

            // Enough now: the stand-in refuses it as sold out.
            session.PushMoney(0, 100);
            UICamera.Click(dialog.btnBuy.gameObject);
            session.StepUntil(() => session.Shown.Count > 0);

            Assert.Equal(new[] { "This goods is sold out" }, session.Shown);
            Assert.Equal(1u, mode.GetLimitGoods(1, 8).count);
            Assert.Equal("[25a750]1/1", LimitShown);
        }
    }
}
