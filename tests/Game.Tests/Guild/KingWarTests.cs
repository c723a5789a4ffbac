using System;
using com.game;
using com.game.module.main;
using com.game.module.test;
using Com.Game.Module.KingWar;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Guild
{
    // The king war window (KingWarView, opened by the main view's btn_KingWar): opening asks for
    // the rulers (155_1), the task bingo (155_4) and the shop (155_12); the king tab's worship
    // button sends 155_3, the shop tab's buy button 155_13 and its refresh button 155_16.
    // KingWarControl hands the replies to KingWarMode. Answers come from guild.script.
    [Collection("AppNet")]
    public class KingWarTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Guild/guild.script");
        private KingWarMode mode;
        private KingWarView view;

        public KingWarTests()
        {
            mode = ServerSession.Fresh<KingWarMode>();
            ServerSession.Fresh<KingWarControl>();
            view = ServerSession.Fresh<KingWarView>();
        }

        private void Open(KingWarView.KingWarEnum tab)
        {
            MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainTopRightView>.Instance.IsOpened);
            UICamera.Click(Singleton<MainTopRightView>.Instance.btn_KingWar.gameObject);
            session.StepUntil(() => view.IsOpened && mode.RoleSurfaceInfoList.Count == 1 && mode.items.Count == 2);
            if (tab == KingWarView.KingWarEnum.shop)
            {
                UICamera.Click(view.FindChild("toggles/ckb_shop"));
                // A frame for the rows' Start, each row starting on (KingShopItem).
                session.Step(1);
            }
        }

        public void Dispose()
        {
            view.CloseView();
            MapParser.Instance.MapId = 0;
            session.Dispose();
        }

        private Button Worship
        {
            get { return view.FindInChild<Button>("KingInfoView/btn_worship"); }
        }

        [Fact]
        public void KingTabShowsTheKingAndWorshipPressedIsAnsweredAndShownAsDone()
        {
            Open(KingWarView.KingWarEnum.king);
            Assert.Equal("Arthur", view.FindInChild<UILabel>("KingInfoView/1/name").text);
            Assert.Equal("5", view.FindInChild<UILabel>("KingInfoView/worshipCost/cost").text);
            Assert.True(mode.KingWorshipTips);
            Assert.True(Worship.isEnabled);

            UICamera.Click(Worship.gameObject);
            session.StepUntil(() => mode.isWorship == 1);

            Assert.Equal(new[] { "膜拜成功" }, session.Shown);
            Assert.False(mode.KingWorshipTips);
            Assert.False(Worship.isEnabled);
            Assert.Equal("已膜拜", Worship.label.text);
        }

        [Fact]
        public void WorshipWithNoRulerIsRefusedBeforeSendingAndASoldOutShopBuyShowsItsError()
        {
            Open(KingWarView.KingWarEnum.king);
            mode.RoleSurfaceInfoList.Clear();
            UICamera.Click(Worship.gameObject);
            session.Step(30);
            Assert.Equal(new[] { "不能进行膜拜" }, session.Shown);
            Assert.Equal(0, mode.isWorship);

            // The shop tab opens on its last row, the large potion (one left), sold out at the server.
            UICamera.Click(view.FindChild("toggles/ckb_shop"));
            session.Step(2);
            Assert.Equal("1/1", view.FindInChild<UILabel>("KingShopView/itemInfo/num/input").text);
            UICamera.Click(view.FindChild("KingShopView/btn_buy"));
            session.StepUntil(() => session.Shown.Count > 1);
            Assert.Equal("King shop: this goods is sold out", session.Shown[1]);
            Assert.Equal(0, mode.count);
            Assert.Equal(1, mode.items[1].count);
        }

        [Fact]
        public void ShopTabListsTheGoodsAndOneBoughtLeavesOneLessToBuy()
        {
            Open(KingWarView.KingWarEnum.shop);
            Assert.Equal("Small potion", view.FindInChild<UILabel>("KingShopView/mall/scrollView/grid/0/name").text);
            Assert.Equal("100", view.FindInChild<UILabel>("KingShopView/mall/scrollView/grid/0/price").text);

            // One press chooses the row: the rows are one toggle group (KingWarView's layout).
            UICamera.Click(view.FindChild("KingShopView/mall/scrollView/grid/0"));
            Assert.Equal("1/3", view.FindInChild<UILabel>("KingShopView/itemInfo/num/input").text);
            UICamera.Click(view.FindChild("KingShopView/btn_buy"));
            session.StepUntil(() => mode.items[0].count == 2);

            Assert.Equal("1/2", view.FindInChild<UILabel>("KingShopView/itemInfo/num/input").text);
        }

        [Fact]
        public void RowChosenWhileABuyIsAnsweredStaysChosen()
        {
            Open(KingWarView.KingWarEnum.shop);
            UICamera.Click(view.FindChild("KingShopView/mall/scrollView/grid/0"));
            UICamera.Click(view.FindChild("KingShopView/btn_buy"));
            // The large potion (the second row, a copy of the first) is chosen before the small
            // potion's new count comes back.
            UICamera.Click(view.FindChild("KingShopView/mall/scrollView/grid").transform.GetChild(1).gameObject);
            session.StepUntil(() => mode.items[0].count == 2);

            Assert.Equal("Large potion", view.FindInChild<UILabel>("KingShopView/itemInfo/name").text);
            Assert.Equal("1/1", view.FindInChild<UILabel>("KingShopView/itemInfo/num/input").text);
        }

        [Fact]
        public void ShopRefreshConfirmedIsAnsweredAndCounted()
        {
            Open(KingWarView.KingWarEnum.shop);
            UICamera.Click(view.FindChild("KingShopView/mall/scrollView/grid/0"));
            UICamera.Click(view.FindChild("KingShopView/itemInfo/btn_refresh"));
            session.PressConfirmOk();
            session.StepUntil(() => mode.RefreshShopTime == 1);

            Assert.Equal(new[] { "刷新成功" }, session.Shown);
        }
    }
}
