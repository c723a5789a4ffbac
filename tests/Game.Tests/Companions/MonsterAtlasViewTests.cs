using System;
using System.Collections.Generic;
using com.game.module.test;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.module.main;
using Com.Game.Module.MonsterAtlas;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Companions
{
    // The monster atlas view: the atlas asked for at the start (159_1), the view opened on its
    // first tab with the money bar (MoneyView, as every view that shows money), an entry pressed
    // opens its tip, whose button levels the entry (159_2). Answers come from atlasview.script.
    [Collection("AppNet")]
    public class MonsterAtlasViewTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Companions/atlasview.script");
        private MonsterAtlasMode mode;
        private MonsterAtlasView view;
        private List<int> codes;

        public MonsterAtlasViewTests()
        {
            mode = ServerSession.Fresh<MonsterAtlasMode>();
            ServerSession.Fresh<MonsterAtlasControl>();
            view = ServerSession.Fresh<MonsterAtlasView>();
            // Recording starts before 159_1 is sent, so every code the mode raises after it is
            // captured, including the UPDATE_UPLVL later tests wait for.
            codes = server.Record(mode);
            Singleton<MonsterAtlasControl>.Instance.Send_159_1();
            // The view opens only once both entries are in, so it is built from the full list.
            server.StepUntil(() => mode.Atlaslist.Count == 2);
            view.OpenView();
            server.StepUntil(() => view.IsOpened);
            // Tab "0" holds the grid entries and the essence label that the tests read.
            UICamera.Click(view.FindChild("Info/toggle/grid/0"));
        }

        public void Dispose()
        {
            server.Dispose();
        }

        private MonsterAtlasSimpleTipsView Tip
        {
            // Read from the view each time, so it reflects the tip the latest click opened.
            get { return view._MonsterAtlasSimpleTipsView; }
        }

        [Fact]
        public void TheAtlasOpensTheMoneyBarWhoseGoldPlusListsTheWaysToGetGoldAndClosesItWithIt()
        {
            MoneyView bar = Singleton<MoneyView>.Instance;
            GoodsGuideToGetView guide = Singleton<GoodsGuideToGetView>.Instance;
            server.StepUntil(() => bar.IsOpened);

            UICamera.Click(bar.FindChild("huangjin"));
            server.StepUntil(() => guide.IsOpened);
            // The guide is checked by the first way it lists for the gold item.
            Assert.Equal(549u, guide.GetGoodsData(com.game.consts.GoodsConst.GOLD_GOODS_ID)[0].id);

            guide.CloseView();
            view.CloseView();
            // Closing the atlas also closes the money bar it opened.
            Assert.False(bar.IsOpened);
        }

        [Fact]
        public void EntryPressedShowsItsTipAndItsButtonLevelsIt()
        {
            Assert.Equal("500", view.FindInChild<UILabel>("Info/item").text);
            UICamera.Click(view.FindChild("Info/Items/Grid/0"));
            Assert.Equal("升级", Tip.FindInChild<Button>("btn_Lvl").label.text);
            // The first number is the essence held, matching the "500" on Info/item, and the
            // second is what the next level needs.
            Assert.Equal("500/400", Tip.FindInChild<UILabel>("exp/Label").text);

            UICamera.Click(Tip.FindChild("btn_Lvl"));
            server.StepUntil(() => codes.Contains(MonsterAtlasMode.UPDATE_UPLVL));
            // The level, essence and power shown afterwards come from the 159_2 answer, so "300"
            // appears both on Info/item and in the tip's "300/600".
            Assert.Equal(2, mode.Atlaslist.Find(o => o.id == 7004).lvl);
            Assert.Equal("300", view.FindInChild<UILabel>("Info/item").text);
            Assert.Equal("150", view.FindInChild<UILabel>("Info/Items/Grid/0/power").text);
            Assert.Equal("300/600", Tip.FindInChild<UILabel>("exp/Label").text);
        }

        [Fact]
        public void SetPanelListsTheSetLevelsAndMarksTheOneReached()
        {
            UICamera.Click(view.FindChild("Info/btn_suit"));
            MonsterAtlasSuitSimpleView suit = view._MonsterAtlasSuitSimpleView;
            Assert.Equal("Beasts图鉴套装", suit.FindInChild<UILabel>("title").text);
            Assert.StartsWith("[62432b]集齐Lv.1", suit.FindInChild<UILabel>("Items/0/desc").text);
            Assert.EndsWith("图鉴可激活[00cc2e]Bat hunter", suit.FindInChild<UILabel>("Items/0/desc").text);
            // Only the first set level's toggle is on, which marks it as the level reached.
            Assert.True(suit.FindInChild<UIToggle>("Items/0").value);
            Assert.False(suit.FindInChild<UIToggle>("Items/1").value);
            Assert.EndsWith("[00cc2e]Bat master", suit.FindInChild<UILabel>("Items/1/desc").text);
        }

        [Fact]
        public void ASetColourWithMoreLevelsPutsItsNewRowBelowTheRowsShown()
        {
            UICamera.Click(view.FindChild("Info/btn_suit"));
            MonsterAtlasSuitSimpleView suit = view._MonsterAtlasSuitSimpleView;
            // Toggle "30" picks a set colour with a third level, so a third row appears.
            UICamera.Click(suit.FindChild("toggle/30"));
            Assert.EndsWith("Drake master", suit.FindInChild<UILabel>("Items/2/desc").text);
            float y1 = suit.FindChild("Items/1").transform.localPosition.y;
            // The new row is placed 82 units below the row above it.
            Assert.Equal(y1 - 82, suit.FindChild("Items/2").transform.localPosition.y);
        }

        [Fact]
        public void AtlasOpenedAgainAfterClosingShowsItsEssence()
        {
            UICamera.Click(view.FindChild("btn_close"));
            Assert.False(view.IsOpened);
            view.OpenView();
            server.StepUntil(() => view.IsOpened);
            Assert.Equal("500", view.FindInChild<UILabel>("Info/item").text);
        }

        [Fact]
        public void TooLittleEssenceIsToldAndNothingIsSent()
        {
            UICamera.Click(view.FindChild("Info/Items/Grid/1"));
            UICamera.Click(Tip.FindChild("btn_Lvl"));
            // A fixed ten steps are taken because there is no answer to wait for.
            server.Step(10);

            // The shortage message is the only one shown, no upgrade code is raised and the
            // essence stays at 500.
            Assert.Equal(new List<string> { "图鉴精华不足" }, server.Shown);
            Assert.DoesNotContain((int) MonsterAtlasMode.UPDATE_UPLVL, codes);
            Assert.Equal(500u, mode.essence);
        }
    }
}
