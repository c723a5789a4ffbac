using System;
using com.game;
using com.game.manager;
using Com.Game.Module.Friend;
using Com.Game.Module.Role;
using com.game.module.Mail;
using com.game.module.main;
using com.game.module.test;
using com.game.module.Mall;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Trade
{
    // The mall from the main view's mall button with the friends the start brings (7_1, sent with
    // the announcements asked on entering the scene): the purchase dialog builds its gift panel's
    // friend rows in the missing prefab's blank grid, and its buy button buys (15_1). Answers come
    // from trade.script.
    [Collection("AppNet")]
    public class MallStartFriendsTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Trade/trade.script");

        public void Dispose()
        {
            MapParser.Instance.MapId = 0;
            session.Dispose();
            ServerSession.Fresh<FriendMode>();
        }

        [Fact]
        public void MallOpenedByItsButtonWithTheStartsFriendsListsThemAndBuys()
        {
            ServerSession.Listen<RoleControl>();
            FriendMode friends = ServerSession.Fresh<FriendMode>();
            ServerSession.Fresh<FriendControl>();
            MallMode mode = ServerSession.Fresh<MallMode>();
            ServerSession.Fresh<MallControl>();
            ServerSession.Fresh<MallShopView>();
            Internal.Fresh("com.game.module.Mall.MallView");
            MallPuyView dialog = ServerSession.Fresh<MallPuyView>();
            // The mall's prefab as the missing art gives it, with no row in the gift panel's grid.
            AssetManager.Instance.ReleaseCachedAssets(MallShopView.Instance.url);
            session.PushMoney(0, 100);
            // As on entering the scene.
            Singleton<MailMode>.Instance.GetGongGaoInfo();
            session.StepUntil(() => friends.friendsList.Count == 1);

            MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainTopRightView>.Instance.IsOpened);
            UICamera.Click(Singleton<MainTopRightView>.Instance.btnShangCheng.gameObject);
            session.StepUntil(() => dialog.IsOpened && dialog.plGoods != null);

            Assert.Equal("Bo", dialog.FindInChild<UILabel>("window/gift/friendList/list/grid/0/title").text);
            UICamera.Click(dialog.btnBuy.gameObject);
            session.StepUntil(() => mode.GetLimitGoods(1, 7).count == 2);
        }
    }
}
