using System;
using System.Collections.Generic;
using com.game;
using com.game.module.map;
using com.game.module.main;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Activity;
using Com.Game.Module.Role;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    // The five-star rating reward: the activity view asks for it as it opens (29_52); a reward to
    // take shows the rating tab (hidden at first) and its page with the goods; the page's button
    // opens the rating page and takes the reward (29_53), after which the tab is gone.
    [Collection("AppNet")]
    public class FiveStarRatingTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Welfare/leftjobs.script");
        private ActivityMode mode;
        private ActivityView view;
        private List<int> codes;

        public FiveStarRatingTests()
        {
            mode = ServerSession.Fresh<ActivityMode>();
            ServerSession.Fresh<ActivityControl>();
            view = ServerSession.Fresh<ActivityView>();
            codes = session.Record(mode);
            view.OpenView(ActivityView.ActivityType.LEVEL);
            session.StepUntil(() => codes.Contains(17));
        }

        public void Dispose()
        {
            session.Dispose();
        }

        [Fact]
        public void RewardToTakeShowsItsTabAndTakingItRemovesTheTab()
        {
            GameObject tab = view.FindChild("left/grid/904tab_zy");
            Assert.True(tab.activeSelf);
            Assert.Equal(100001u, view.FindChild("right_hp/0").GetComponent<ItemContainer>().GoodsId);

            UICamera.Click(tab);
            Assert.True(view.FindChild("right_hp").activeSelf);
            Button get = view.FindInChild<Button>("right_hp/btn_get");
            UICamera.Click(get.gameObject);
            session.StepUntil(() => mode.hpflState == 2);

            Assert.False(tab.activeSelf);
            Assert.False(view.FindChild("right_hp").activeSelf);
            Assert.Empty(session.Shown);
        }
    }

    // The sprite deed: the server pushes the deed activity's end and the growth card held (153_1)
    // to SpriteDeedControl (created at the start); the main view's deed button shows the whole
    // days left of the activity and opens the deed screen.
    [Collection("AppNet")]
    public class SpriteDeedTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Welfare/leftjobs.script");
        private SpriteDeedDModel mode;

        public SpriteDeedTests()
        {
            mode = ServerSession.Fresh<SpriteDeedDModel>();
            ServerSession.Listen<SpriteDeedControl>();
            session.StepUntil(() => mode.DeedSpriteId != 0);
            ServerTime.Instance.SetServerTime(1800000000u);
            MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainTopRightView>.Instance.IsOpened);
        }

        public void Dispose()
        {
            ServerTime.Instance.SetServerTime((uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            MapParser.Instance.MapId = 0;
            session.Dispose();
        }

        [Fact]
        public void PushedDeedShowsTheDaysLeftOnTheMainViewsButton()
        {
            UILabel days = Singleton<MainTopRightView>.Instance.FindInChild<UILabel>("container/content/horizontal/btn_spriteDeed/lab_time");
            session.StepUntil(() => days.text != null && days.text.Length > 0);

            Assert.Equal("[00ff00]3天", days.text);
            Assert.True(days.transform.parent.gameObject.activeSelf);
            Assert.Equal(100002u, mode.DeedSpriteGoodsId);
            Assert.True(mode.HasDeedSprite());
        }

        /// <summary>
        /// The deed button opens the deed screen: the activity's end, the growth card held and till
        /// when, and the growth card on offer; its buy (153_2) makes the offered card the one held.
        /// </summary>
        [Fact]
        public void DeedButtonOpensTheDeedScreenWhoseBuyHoldsTheGrowthCard()
        {
            SpriteDeedView view = ServerSession.Fresh<SpriteDeedView>();
            UICamera.Click(Singleton<MainTopRightView>.Instance.btn_spriteDeed.gameObject);
            session.StepUntil(() => view.IsOpened);
            UILabel card = view.FindInChild<UILabel>("lab_card");
            Assert.Equal("活动结束：2027-01-18", view.FindInChild<UILabel>("lab_actTime").text);
            Assert.Equal("已拥有：Large potion，有效期至2027-01-22", card.text);
            Assert.Equal("Growth card", view.FindInChild<UILabel>("card/lab_name").text);

            UICamera.Click(view.FindChild("btn_buy"));
            session.StepUntil(() => mode.DeedSpriteId == 109000101);
            Assert.Equal("已拥有：Growth card，有效期至2027-01-29", card.text);
            UICamera.Click(view.FindChild("btn_close"));
            Assert.False(view.IsOpened);
        }
    }

    // The New-Year tribute and purchase, pushed on connecting (29_116, 29_112), list their
    // entries (475, 476) in the New-Year view, which opens on the first; each page's buy button
    // asks for it (29_117 with the tribute's id, 29_113). The server refuses both here: the error
    // shows and the offer stays as it was. No purchase is let through.
    [Collection("AppNet")]
    public class NewYearPurchaseTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Welfare/leftjobs.script");
        private NewYearActivityMode mode;
        private NewYearActivityView view;

        public NewYearPurchaseTests()
        {
            mode = ServerSession.Fresh<NewYearActivityMode>();
            ServerSession.Fresh<NewYearActivityControl>();
            session.StepUntil(() => mode.ThayerGiftCanBuy && mode.ThayerCanBuy);
            ServerSession.Fresh<NewYearThayerGiftView>();
            ServerSession.Fresh<NewYearThayerLight>();
            view = ServerSession.Fresh<NewYearActivityView>();
            view.OpenView();
            session.StepUntil(() => Singleton<NewYearThayerGiftView>.Instance.IsOpened);
        }

        public void Dispose()
        {
            session.Dispose();
        }

        private void Refused(Button buy, string error)
        {
            Assert.True(buy.isEnabled);
            UICamera.Click(buy.gameObject);
            session.StepUntil(() => session.Shown.Count > 0);

            Assert.Equal(new[] { error }, session.Shown);
            Assert.True(buy.isEnabled);
        }

        [Fact]
        public void RefusedTributeShowsTheErrorAndStaysOnOffer()
        {
            Refused(Singleton<NewYearThayerGiftView>.Instance.FindInChild<Button>("btn_buy"), "This tribute cannot be bought");
            Assert.Equal(7501u, mode.GetThayerGiftId().id);
        }

        [Fact]
        public void RefusedPurchaseShowsTheErrorAndStaysToBuy()
        {
            GameObject entry = view.FindChild("list/sv_/grid_/476");
            UICamera.Click(entry);
            session.StepUntil(() => Singleton<NewYearThayerLight>.Instance.IsOpened);

            Refused(Singleton<NewYearThayerLight>.Instance.FindInChild<Button>("btn_buy"), "This purchase cannot be made");
            Assert.True(mode.ThayerCanBuy);
        }
    }

    // The New-Year monster: the dungeon pushed on connecting (154_1) lists the monster's entry
    // (471) in the New-Year view; its page shows the tries left, and its challenge button closes
    // the view and takes the player to the dungeon's map (4_1 with the lair, config SysGiftDungeon),
    // the year monster's map.
    [Collection("AppNet")]
    public class NewYearMonsterTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Welfare/leftjobs.script");
        private byte job = MeVo.instance.job;
        private byte sex = MeVo.instance.sex;

        public void Dispose()
        {
            MeVo.instance.job = job;
            MeVo.instance.sex = sex;
            AppMap.Instance.me = null;
            Singleton<MapMode>.Instance.Clear();
            MapParser.Instance.CacheMapTypes(true);
            session.Dispose();
        }

        [Fact]
        public void MonsterPageShowsTheTriesAndItsChallengeGoesToTheMonstersMap()
        {
            // The hero the scene change puts on the map, as login sets it.
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
            ServerSession.Fresh<MapControl>();
            Singleton<MapMode>.Instance.Clear();
            NewYearActivityMode mode = ServerSession.Fresh<NewYearActivityMode>();
            ServerSession.Fresh<NewYearActivityControl>();
            session.StepUntil(() => mode.cacheMsg_monster != null);
            NewYear_MonsterView page = ServerSession.Fresh<NewYear_MonsterView>();
            NewYearActivityView view = ServerSession.Fresh<NewYearActivityView>();
            view.OpenView();
            session.StepUntil(() => view.IsOpened);
            GameObject entry = view.FindChild("list/sv_/grid_/471");
            UICamera.Click(entry);
            session.StepUntil(() => page.IsOpened);

            Assert.Equal("3", page.FindInChild<UILabel>("lab_remainTimes").text);
            Button challenge = page.FindInChild<Button>("btn_challenge");
            Assert.True(challenge.isEnabled);
            UICamera.Click(challenge.gameObject);
            session.StepUntil(() => Singleton<MapMode>.Instance.CurMapId == 99737);

            Assert.False(view.IsOpened);
            Assert.True(MapParser.Instance.IsYearMonsterMap);
            Assert.Empty(session.Shown);
        }
    }
}
