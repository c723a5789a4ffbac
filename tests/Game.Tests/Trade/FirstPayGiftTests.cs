using System;
using com.game;
using com.game.module.main;
using com.game.module.Mall;
using com.game.module.test;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Trade
{
    // The first-recharge gift (FristPayGiftView, opened by the main view's first-recharge button): opening
    // asks for the gift's state (29_76) and shows the day that can be claimed; its button claims it
    // (29_77) once the server reports a recharge, and otherwise goes to the mall's pay page.
    // Nothing is paid here: whether the player has recharged is the server's answer. MallControl
    // hands the replies to MallMode. Answers come from firstpay.script / firstpay_unpaid.script.
    [Collection("AppNet")]
    public class FirstPayGiftTests : IDisposable
    {
        private ServerSession session;
        private MallMode mode;
        private FristPayGiftView view;

        private void Open(string script)
        {
            session = new ServerSession("../Trade/" + script);
            mode = ServerSession.Fresh<MallMode>();
            ServerSession.Fresh<MallControl>();
            ServerSession.Fresh<MallShopView>();
            view = ServerSession.Fresh<FristPayGiftView>();
            // The hero as login sets him, with the models' action data the start loads: a day's
            // title shows over his clone.
            ActionMgr.initActData(Resources.Load<TextAsset>("actiondata").bytes);
            com.game.vo.MeVo.instance.job = 1;
            com.game.vo.MeVo.instance.sex = 1;
            // The player's way in: the main view's first-recharge button.
            MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainTopRightView>.Instance.IsOpened);
            UICamera.Click(Singleton<MainTopRightView>.Instance.btnShouChong.gameObject);
            session.StepUntil(() => view.IsOpened && (Shown("领取奖励") || Shown("前往充值")));
            PlayerLoop.Step();
        }

        private bool Shown(string label)
        {
            return view.FindInChild<Button>("go_root/btn_get").label.text == label;
        }

        public void Dispose()
        {
            session.Dispose();
            MapParser.Instance.MapId = 0;
        }

        [Fact]
        public void DayReachedIsShownAndItsButtonClaimsIt()
        {
            Open("firstpay.script");
            Assert.Equal(MallMode.FirstPayStatus.CANGET, mode.firstPayStatus);
            Assert.True(Shown("领取奖励"));

            UICamera.Click(view.FindChild("go_root/btn_get"));
            session.StepUntil(() => mode.GetFristPayGiftKV(1).type == 2);
            PlayerLoop.Step();

            Assert.True(view.FindChild("go_root/go_geted").activeSelf);
            Assert.False(view.FindChild("go_root/btn_get").activeSelf);
        }

        [Fact]
        public void WithNoRechargeTheButtonGoesToThePayPageAndClaimsNothing()
        {
            Open("firstpay_unpaid.script");
            Assert.True(Shown("前往充值"));
            // The day shows its reward (day 1: two small potions) and title; day 2 its own reward.
            Transform cells = view.FindChild("go_root/grid_item").transform;
            Assert.Equal(100001u, cells.GetChild(0).GetComponent<ItemContainer>().GoodsId);
            Assert.Equal("首充", view.FindInChild<UILabel>("go_root/go_model_root/lab_title").text);
            UICamera.Click(view.FindChild("go_root/go_days/btn_day_2"));
            Assert.Equal(100002u, cells.GetChild(0).GetComponent<ItemContainer>().GoodsId);

            UICamera.Click(view.FindChild("go_root/btn_get"));
            session.StepUntil(() => MallShopView.Instance.IsOpened);

            Assert.False(view.IsOpened);
            Assert.Equal(MallMode.FirstPayStatus.CANNOT, mode.firstPayStatus);
            Assert.Empty(session.Shown);
        }
    }
}
