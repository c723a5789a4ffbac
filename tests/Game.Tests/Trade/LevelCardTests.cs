using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Tips;
using com.game;
using Com.Game.Module.Activity;
using Com.Game.Module.Role;
using com.game.module.main;
using com.game.module.Mall;
using com.game.module.test;
using com.game.vo;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Trade
{
    // The level card discount: when the player reaches level 59 (RoleMode's PLAYER_UPGRADE_INFO),
    // the main view's top right (MainTopRightView.HintBuyLevelCard) opens the level card pop-up
    // (MainActiveThingView) unless the discount goods list asked for at the start (15_10) names
    // the card (100039). Its buy button sends the discount buy (15_11) and closes the pop-up;
    // MallControl hands the answer to MallMode, which marks the card bought and queues the card
    // in the bag for use (GoodsMindUseView). The level-ups are pushed as the server pushes them
    // (3_10, through RoleControl). Answers come from levelcard*.script.
    [Collection("AppNet")]
    public class LevelCardTests : IDisposable
    {
        private ServerSession session;
        private MallMode mode;
        private MainActiveThingView popup;
        private int startLevel = MeVo.instance.Level;

        private void Start(string script)
        {
            session = new ServerSession("../Trade/" + script);
            mode = ServerSession.Fresh<MallMode>();
            ServerSession.Fresh<MallControl>();
            ServerSession.Fresh<GoodsMode>();
            ServerSession.Listen<GoodsControl>();
            ServerSession.Fresh<GoodsMindUseView>();
            popup = ServerSession.Fresh<MainActiveThingView>();
            ServerSession.Listen<RoleControl>();
            session.PushLevel(58);
            ActivityMode activity = ServerSession.Fresh<ActivityMode>();
            ServerSession.Fresh<ActivityControl>();
            List<int> codes = session.Record(activity);
            // The start asks for the discount goods already bought and the level gifts taken
            // (AppFacde.InitAfterIntoScene); the top right's level-up handler counts the latter
            // before it looks at the level card.
            object before = mode.MallDiscountGoodsMsgList;
            mode.ApplyMallDiscountGoodsMsg();
            activity.ApplyLevelGiftInfo();
            // In the main city, where the main view shows its top right.
            MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainTopRightView>.Instance.IsOpened && mode.MallDiscountGoodsMsgList != before && codes.Contains(ActivityMode.LEVEL_GIFT_INFO));
            session.Step(2);
        }

        public void Dispose()
        {
            MapParser.Instance.MapId = 0;
            MeVo.instance.Level = startLevel;
            session.Dispose();
        }

        private void LevelUpTo(int level)
        {
            session.PushLevel(level);
            session.Step(2);
        }

        private GameObject BuyButton
        {
            get { return popup.gameObject.transform.Find("btn_FirstDay").gameObject; }
        }

        [Fact]
        public void LevelCardOfferedAtLevel59IsBoughtAndQueuedForUse()
        {
            Start("levelcard.script");
            LevelUpTo(59);

            Assert.True(popup.IsOpened);
            Assert.Equal(MainActiveThingView.Type.LevelCard, popup.type);
            Assert.Equal("Level card", popup.FindInChild<UILabel>("name").text);
            Assert.Equal("1抢购", BuyButton.transform.Find("label").GetComponent<UILabel>().text);

            UICamera.Click(BuyButton);
            Assert.False(popup.IsOpened);
            session.StepUntil(() => Singleton<GoodsMindUseView>.Instance.IsOpened);

            Assert.Equal(new uint[] { 100039 }, mode.MallDiscountGoodsMsgList);
            Assert.Empty(session.Shown);
        }

        [Fact]
        public void RefusedBuyShowsItsErrorAndLeavesTheCardUnbought()
        {
            Start("levelcard_refused.script");
            LevelUpTo(59);
            UICamera.Click(BuyButton);
            session.StepUntil(() => session.Shown.Count > 0);

            Assert.Equal(new[] { "Not enough diamonds" }, session.Shown);
            Assert.Empty(mode.MallDiscountGoodsMsgList);
            Assert.False(Singleton<GoodsMindUseView>.Instance.IsOpened);
        }

        [Fact]
        public void OfferOpensOnlyAtLevel59AndClosesAt65()
        {
            Start("levelcard.script");
            LevelUpTo(58);
            Assert.False(popup.IsOpened);
            LevelUpTo(59);
            Assert.True(popup.IsOpened);
            LevelUpTo(65);
            Assert.False(popup.IsOpened);
        }

        [Fact]
        public void CardBoughtBeforeIsNotOffered()
        {
            Start("levelcard_bought.script");
            LevelUpTo(59);

            Assert.False(popup.IsOpened);
        }
    }
}
