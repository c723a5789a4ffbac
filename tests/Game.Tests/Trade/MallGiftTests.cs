/*
 * Each test starts with the mall opened in gift mode and the purchase dialog built, with VIP 8,
 * 30000 fight point and two online friends, Lily and Tom. A test opens the gift panel from the
 * dialog, picks a friend row and presses buy, and the script answers the gift. The giveMax that
 * MallMode's GetLimitGoods(1, 7) returns then shows whether a gift was used up. Dispose resets
 * VIP, fight point and FriendMode, which the constructor filled.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.module.Mall;
using com.game.vo;
using Com.Game.Module.Friend;
using com.game.manager;
using Game.Tests.Net;
using PCustomDataType;
using UnityEngine;
using Xunit;

namespace Game.Tests.Trade
{
    // Giving mall goods to a friend: the purchase dialog (MallPuyView) shows its gift button for
    // goods that may be given; the gift panel (MallGiftView) lists the friends, and its buy button
    // sends the gift (15_3), which MallControl hands to MallMode. Answers come from mallgift.script.
    [Collection("AppNet")]
    public class MallGiftTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Trade/mallgift.script");
        private MallMode mode;
        private MallPuyView dialog;

        public MallGiftTests()
        {
            ServerSession.Listen<RoleControl>();
            mode = ServerSession.Fresh<MallMode>();
            ServerSession.Fresh<MallControl>();
            ServerSession.Fresh<MallShopView>();
            Internal.Fresh("com.game.module.Mall.MallView");
            dialog = ServerSession.Fresh<MallPuyView>();
            session.PushMoney(0, 100);
            MeVo.instance.vip = 8;
            MeVo.instance.FightPoint = 30000;
            // The gift panel lists the friends known when the dialog is built, one row each, in the
            // missing prefab's blank grid.
            ServerSession.Fresh<FriendMode>().friendsList = new List<PRelationInfo>
            {
                new PRelationInfo { roleId = 5001, name = "Lily", isOnline = 1 },
                new PRelationInfo { roleId = 5002, name = "Tom", isOnline = 1 },
            };
            // Drops the cached asset at MallShopView's url, so the open below loads that asset
            // again.
            AssetManager.Instance.ReleaseCachedAssets(MallShopView.Instance.url);

            MallShopView.Instance.OpenView(MallShopView.OpenType.Gift);
            object list = Internal.Instance("com.game.module.Mall.MallView");
            session.StepUntil(() => (bool) Internal.Get(list, "IsOpened"));
            // The dialog is ready only once it is open and plGoods is set, and the tests read its
            // children right away.
            session.StepUntil(() => dialog.IsOpened && dialog.plGoods != null);
        }

        public void Dispose()
        {
            session.Dispose();
            MeVo.instance.vip = 0;
            MeVo.instance.FightPoint = 0;
            ServerSession.Fresh<FriendMode>();
        }

        /// <summary>
        /// The panel is looked up on every use, because the tests check whether it is active as it
        /// opens and closes.
        /// </summary>
        private GameObject Gift
        {
            get { return dialog.FindChild("window/gift"); }
        }

        /// <summary>
        /// Opens the gift panel, opens the friend picker, presses the given row of the grid and
        /// then presses buy, in that order.
        /// </summary>
        private void GiveTo(string row)
        {
            UICamera.Click(dialog.btnGift.gameObject);
            UICamera.Click(Gift.FindChild("friend"));
            UICamera.Click(Gift.FindChild("friendList/list/grid/" + row));
            UICamera.Click(Gift.FindChild("btn_buy"));
        }

        [Fact]
        public void FriendChosenInTheGiftPanelIsGivenTheGoodsAndOneGiftLessIsLeft()
        {
            Assert.True(dialog.btnGift.gameObject.activeSelf);
            GiveTo("0");
            Assert.Equal("Lily", Gift.FindInChild<UILabel>("friend/label").text);
            // giveMax goes from 5 to 4 once the gift is accepted; the refusal test below shows it
            // staying at 5.
            session.StepUntil(() => mode.GetLimitGoods(1, 7).giveMax == 4);

            Assert.Equal(new[] { "赠送成功" }, session.Shown);
            // A successful gift closes the panel.
            Assert.False(Gift.activeSelf);
        }

        [Fact]
        public void GiftNeedsVipEightAndAFriendAndARefusedGiftShowsItsErrorAndKeepsTheCount()
        {
            MeVo.instance.vip = 7;
            UICamera.Click(dialog.btnGift.gameObject);
            // Below VIP 8 the gift button does not open the panel.
            Assert.False(Gift.activeSelf);

            MeVo.instance.vip = 8;
            UICamera.Click(dialog.btnGift.gameObject);
            UICamera.Click(Gift.FindChild("btn_buy"));
            session.Step(30);
            // Step(30) lets both messages through: the first comes from the press at VIP 7, the
            // second from buying with no friend chosen.
            Assert.Equal(new[] { "当前不能赠送", "请选择要赠送的好友" }, session.Shown);

            GiveTo("1");
            session.StepUntil(() => session.Shown.Count > 2);
            // Row 1 is Tom. The script refuses that gift, its error is the third message shown,
            // and giveMax stays at 5.
            Assert.Equal("Not given: your friend cannot take more gifts", session.Shown[2]);
            Assert.Equal(5u, mode.GetLimitGoods(1, 7).giveMax);
        }

        [Fact]
        public void FriendListShownIsTheCurrentOneAndTheRowPressedIsGiven()
        {
            // Ann is inserted after the dialog was built, in front of Lily.
            Singleton<FriendMode>.Instance.friendsList.Insert(0, new PRelationInfo { roleId = 5003, name = "Ann", isOnline = 1 });
            GiveTo("1");
            // Row 1 now shows Lily, so the rows follow the friend list as it stands now, not as it
            // was when the dialog was built.
            Assert.Equal("Lily", Gift.FindInChild<UILabel>("friendList/list/grid/1/title").text);
            session.StepUntil(() => mode.GetLimitGoods(1, 7).giveMax == 4);
        }
    }
}
