/*
 * Both main-view tests open MainView in map 10000 with a fresh MainTopLeftView and wait for the
 * scripted 32_1 answer to set VIPModel's level to 3. The gift test also makes fresh mall parts and
 * a fresh ChapterView, opens the chapter view from the head panel's VIP button and drives its gift
 * tab. The last test calls VIPControl.getReward directly. VIP is reset to 0 before and after each
 * test, and Dispose clears the map id.
 */
using System;
using Assets.Scripts.com.game.module.VIP;
using com.game.manager;
using Com.Game.Module.Role;
using com.game.module.Mall;
using com.game.module.main;
using com.game.module.test;
using com.game.vo;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Trade
{
    // The VIP level: the main screen's top-left panel (MainTopLeftView) asks for the VIP info
    // (32_1) when it is built, VIPControl hands the reply to VIPModel and the panel shows the
    // level. Answers come from trade.script.
    [Collection("AppNet")]
    public class VipTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Trade/trade.script");
        private VIPModel model;

        public VipTests()
        {
            model = ServerSession.Fresh<VIPModel>();
            ServerSession.Fresh<VIPControl>();
            MeVo.instance.vip = 0;
        }

        public void Dispose()
        {
            session.Dispose();
            com.game.MapParser.Instance.MapId = 0;
            MeVo.instance.vip = 0;
        }

        [Fact]
        public void MainScreenAsksForTheVipInfoAndShowsTheLevel()
        {
            ServerSession.Fresh<MainTopLeftView>();
            com.game.MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            // The reply also sets the hero's own VIP, which is checked below along with exp and
            // the reward state.
            session.StepUntil(() => model.vipLevel == 3);

            Assert.Equal(500u, model.exp);
            Assert.Equal(3u, MeVo.instance.vip);
            Assert.Equal(new byte[] { 1 }, model.rewardState);
            Assert.Equal("3", Singleton<MainTopLeftView>.Instance.FindInChild<UILabel>("juese/vip/value").text);
        }

        [Fact]
        public void HeadPanelVipButtonOpensTheGiftsWhereTheLevelsGiftIsBoughtAndAHigherOneIsRefused()
        {
            ServerSession.Listen<RoleControl>();
            MallMode mall = ServerSession.Fresh<MallMode>();
            ServerSession.Fresh<MallControl>();
            ChapterView view = ServerSession.Fresh<ChapterView>();
            ServerSession.Fresh<MainTopLeftView>();
            com.game.MapParser.Instance.MapId = 10000;
            mall.ApplyLimitInfo(3, true);
            Singleton<MainView>.Instance.OpenView();
            // The wait needs both answers: VIP level 3, and two mall goods on page 3 with sale
            // type 10.
            session.StepUntil(() => model.vipLevel == 3 && mall.GetMallGoodsByPageAndSaleType(3, 10).Count == 2);
            // The gift panel's tabs (VIP1 to VIP4) as the prefab holds them.
            GameObject prefab = null;
            AssetManager.Instance.LoadAsset<GameObject>(view.url, p => prefab = p);
            session.StepUntil(() => prefab != null);
            for (int i = 0; i < 4; i++)
            {
                prefab.transform.Find("go/gift/scrollview/scrollview/title/" + i);
            }

            UICamera.Click(Singleton<MainTopLeftView>.Instance.FindChild("juese/btn_vip"));
            session.StepUntil(() => view.IsOpened);
            // This is pressed first to reach the gift page under go/gift.
            UICamera.Click(view.FindChild("go/btn_change"));
            Button buy = view.FindInChild<Button>("go/gift/btn_buy");

            // VIP 4 is above the hero's VIP 3: its gift can't be bought.
            UICamera.Click(view.FindChild("go/gift/scrollview/scrollview/title/3"));
            Assert.Equal(VIPRewardState.cannotGet, model.GetVipRewardState(4));
            Assert.False(buy.isEnabled);

            UICamera.Click(view.FindChild("go/gift/scrollview/scrollview/title/2"));
            Assert.True(buy.isEnabled);
            // VIP 3's gift costs 30, as the price label shows.
            Assert.Equal("30", view.FindInChild<UILabel>("go/gift/price/now").text);
            UICamera.Click(buy.gameObject);
            // After the purchase the state of VIP 3 becomes cannotBuy, and the button reads as
            // bought.
            session.StepUntil(() => model.GetVipRewardState(3) == VIPRewardState.cannotBuy);
            Assert.Equal("已购买", buy.label.text);
            view.CloseView();
        }

        [Fact]
        public void RefusedGiftClaimShowsItsErrorAndLeavesTheGiftUnclaimed()
        {
            // Claims VIP 2's gift straight through VIPControl, with no view open, and the script
            // refuses the claim.
            Singleton<VIPControl>.Instance.getReward(2);
            session.StepUntil(() => session.Shown.Count > 0);

            Assert.Equal(new[] { "This VIP gift cannot be claimed yet" }, session.Shown);
            // The refusal leaves 2 out of rewardState.
            Assert.DoesNotContain((byte)2, model.rewardState);
        }
    }
}
