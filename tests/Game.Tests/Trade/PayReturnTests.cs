using System;
using Assets.Scripts.com.game.consts;
using com.game.module.Mall;
using com.game.module.test;
using Game.Tests.Guild;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Trade
{
    // The recharge return (the mall's pay page, PayView, opened on its return panel by guide 524):
    // opening asks for the recharge activities (29_14) and lists the tiers of the return with the
    // player's recharge against each; a reached tier's button claims it (29_16). MallControl hands
    // the replies to MallMode. Nothing is paid here: the tiers reached are the server's answer.
    // Answers come from payreturn.script.
    [Collection("AppNet")]
    public class PayReturnTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Trade/payreturn.script");
        private MallMode mode;
        private GameObject grid;

        public PayReturnTests()
        {
            mode = ServerSession.Fresh<MallMode>();
            ServerSession.Fresh<MallControl>();
            ServerSession.Fresh<MallShopView>();
            Internal.Fresh("com.game.module.Mall.MallMainView");
            Internal.Fresh("com.game.module.Mall.PayView");
            // The return panel's first row is the template the others are cloned from.
            GuildPrefab.Shape(MallShopView.Instance.url, "MallView/pay/payReturn/scrollView/grid/0");

            UIGuideConst.openByUIGuideID(524);
            session.StepUntil(() => mode.GetPayGiftInfo() != null);
            PlayerLoop.Step();
            grid = MallShopView.Instance.FindChild("MallView/pay/payReturn/scrollView/grid");
        }

        public void Dispose()
        {
            session.Dispose();
        }

        private GameObject Row(int i)
        {
            return grid.transform.Find(i.ToString()).gameObject;
        }

        [Fact]
        public void ReturnPanelListsTheTiersAndAReachedOneIsClaimed()
        {
            Assert.True(MallShopView.Instance.FindChild("MallView/pay/payReturn").activeSelf);
            Assert.Equal("[25a050]60/50", Row(0).FindInChild<UILabel>("count").text);
            Assert.Equal("领取", Row(0).FindInChild<Button>("btn_get").label.text);

            UICamera.Click(Row(0).FindChild("btn_get"));
            session.StepUntil(() => mode.GetPayGiftInfo().data[0].state == 2);
            PlayerLoop.Step();

            Assert.Equal(new[] { "领取成功" }, session.Shown);
            Assert.True(Row(0).FindChild("isGet").activeSelf);
            Assert.False(Row(0).FindChild("btn_get").activeSelf);
        }

        [Fact]
        public void TierNotReachedCannotBeClaimed()
        {
            Assert.Equal("[ff0000]60/100", Row(1).FindInChild<UILabel>("count").text);
            Button get = Row(1).FindInChild<Button>("btn_get");
            Assert.False(get.isEnabled);
            Assert.Equal("未达成", get.label.text);
            Assert.False(Row(1).FindChild("isGet").activeSelf);
        }

        [Fact]
        public void PayPageOpensAfterTheMallWasLastOpenedOnItsJusticeList()
        {
            UICamera.Click(MallShopView.Instance.FindChild("btn_close"));
            UIGuideConst.openByUIGuideID(518);
            session.StepUntil(() => MallShopView.Instance.IsOpened);
            UICamera.Click(MallShopView.Instance.FindChild("btn_close"));

            UIGuideConst.openByUIGuideID(524);
            session.StepUntil(() => MallShopView.Instance.IsOpened);
            Assert.Equal("充值", MallShopView.Instance.FindInChild<UILabel>("bg/title_bg/title").text);
        }
    }
}
