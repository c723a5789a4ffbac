using System;
using Assets.Scripts.com.game.module.Auction;
using com.game.module.main;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Functions;
using Com.Game.Module.Role;
using Game.Tests.Net;
using Kit;
using UnityEngine;
using Xunit;

namespace Game.Tests.Trade
{
    // The auction house's trade password (71_36-71_39), answered by default.script: the sell tab's
    // psw button sets it (AuctionPasswordSetting), the guild tab's buy-out then asks for it
    // (AuctionPswVerify) and a wrong one is refused; the psw button then changes it (AuctionPswChange,
    // AuctionPswModify) and cancels it (AuctionPswCancel), after which the buy-out goes through
    // unasked and the diamonds shown (MoneyView) fall by the lot's price.
    [Collection("AppNet")]
    public class AuctionPasswordTests : IDisposable
    {
        private const string Module = "Assets.Scripts.com.game.module.Auction.";

        private ServerSession session = new ServerSession("../../../stubs/GameServer/default.script");

        public void Dispose()
        {
            session.Dispose();
            MeVo.instance.gold = MeVo.instance.diamond = MeVo.instance.magicCrystal = 0;
        }

        private Transform Root(object view)
        {
            session.StepUntil(() => (bool)Internal.Get(view, "IsOpened"));
            return ((GameObject)Internal.Get(view, "gameObject")).transform;
        }

        /// <summary>Once the view is open (the test fails if it never opens), its inputs typed
        /// (path, text, ...) and its confirm pressed.</summary>
        private void Confirm(object view, params string[] inputs)
        {
            Transform root = Root(view);
            for (int i = 0; i < inputs.Length; i += 2)
            {
                root.Find(inputs[i]).GetComponent<UIInput>().value = inputs[i + 1];
            }
            UICamera.Click(root.Find("confirm").gameObject);
        }

        [Fact]
        public void PasswordSetIsAskedForRefusedWhenWrongThenChangedAndCancelled()
        {
            AuctionMode mode = ServerSession.Fresh<AuctionMode>();
            ServerSession.Fresh<AuctionControl>();
            ServerSession.Fresh<GuildAuctionModel>();
            ServerSession.Fresh<GuildAuctionControl>();
            object house = Internal.Fresh(Module + "AuctionView");
            object sell = Internal.Fresh(Module + "SubSellView");
            object guild = Internal.Fresh(Module + "SubGuildAuctionView");
            object setting = Internal.Fresh(Module + "AuctionPasswordSetting");
            object verify = Internal.Fresh(Module + "AuctionPswVerify");
            object change = Internal.Fresh(Module + "AuctionPswChange");
            object modify = Internal.Fresh(Module + "AuctionPswModify");
            object cancel = Internal.Fresh(Module + "AuctionPswCancel");
            MoneyView money = ServerSession.Fresh<MoneyView>();
            ServerSession.Listen<RoleControl>();
            // The hero's money as entering the world brings it: 100 diamonds.
            session.PushMoney(5000, 100, 50);
            Game.Tests.UI.UITest.OpenMainViewInTheCity(session);
            UICamera.Click(Singleton<MainTopRightView>.Instance.btnAuction.gameObject);
            Transform houseRoot = Root(house);

            UICamera.Click(houseRoot.Find("menu/1").gameObject);
            UICamera.Click(Root(sell).Find("psw").gameObject);
            Confirm(setting, "inp_1", "abc123", "inp_2", "abc123");
            session.StepUntil(() => mode.isSetPsw);

            UICamera.Click(houseRoot.Find("menu/2").gameObject);
            Transform lots = Root(guild).Find("bg_right/auction/Grid");
            session.StepUntil(() => lots.childCount == 3);
            UICamera.Click(lots.GetChild(2).Find("go_bidding/btn_buy").gameObject);
            Confirm(verify, "inp_2", "wrong1");
            session.StepUntil(() => session.Shown.Contains("The trade password is wrong"));

            UICamera.Click(houseRoot.Find("menu/1").gameObject);
            UICamera.Click(Root(sell).Find("psw").gameObject);
            UICamera.Click(Root(change).Find("btn_update").gameObject);
            Confirm(modify, "inp_0", "abc123", "inp_1", "xyz789", "inp_2", "xyz789");
            session.StepUntil(() => session.Shown.Contains("交易密码修改成功"));
            UICamera.Click(Root(sell).Find("psw").gameObject);
            UICamera.Click(Root(change).Find("btn_cancel").gameObject);
            Confirm(cancel, "inp_2", "xyz789");
            session.StepUntil(() => !mode.isSetPsw);

            // With none set the buy-out goes through unasked and takes the lot's 20 diamonds.
            UICamera.Click(houseRoot.Find("menu/2").gameObject);
            Assert.Equal("100", money.FindInChild<UILabel>("lingshi/value").text);
            UICamera.Click(lots.GetChild(2).Find("go_bidding/btn_buy").gameObject);
            session.StepUntil(() => money.FindInChild<UILabel>("lingshi/value").text == "80");

            Assert.Equal(new[] { "交易密码设置成功", "The trade password is wrong", "交易密码修改成功", "交易密码已取消", "成功购买" }, session.Shown);
            Internal.Call(house, "CloseView");
        }
    }
}
