/*
 * Covers opening a card pack from the bag against a scripted session. The constructor hooks the
 * goods and role controls, resets the draw view, sets level 20 and loads the bag until goods 732
 * arrives. PressUse opens a fresh detail view on a stack and presses use. For pack 731 the draw
 * view opens, its shuffle runs, a card is flipped and closing the view sends the follow-up. Pack
 * 732 is refused and no cards are dealt.
 */
using System;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.module.test;
using Com.Game.Module.Role;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Items
{
    // The card pack (5_31 from the detail view's use button, the draw view, 5_32 as it closes)
    // against drawgift.script.
    [Collection("AppNet")]
    public class DrawGiftTests : IDisposable
    {
        private ServerSession test = new ServerSession("../Items/drawgift.script");
        private GoodsMode mode = ServerSession.Fresh<GoodsMode>();

        public DrawGiftTests()
        {
            ServerSession.Listen<GoodsControl>();
            // A fresh draw view, so each test starts with the view closed and hadShuffle not yet
            // set.
            ServerSession.Fresh<DrawGiftView>();
            ServerSession.Listen<RoleControl>();
            test.PushLevel(20);
            Singleton<GoodsControl>.Instance.RequestGoodsInfo(1);
            test.StepUntil(() => mode.GetPGoodsById(732) != null);
        }

        public void Dispose()
        {
            test.Dispose();
            ServerSession.Fresh<GoodsMode>();
        }

        private void PressUse(uint id)
        {
            // A new detail view for each press, so the second round of the repeat test does not
            // reuse the one already closed.
            GoodsDetailView view = ServerSession.Fresh<GoodsDetailView>();
            view.OpenView(mode.GetPGoodsById(id));
            test.StepUntil(() => view.IsOpened);
            Button use = view.FindInChild<Button>("background/Grid/btn_use");
            UICamera.Click(use.gameObject);
        }

        [Fact]
        public void UsingTheCardPackDealsTheCardsAndTheFlippedOneIsTaken()
        {
            DrawGiftView draw = Singleton<DrawGiftView>.Instance;
            PressUse(731);
            test.StepUntil(() => draw.IsOpened);
            // The use reply shows the GoodsMode_600 word before any card is flipped.
            Assert.Contains(LanguageManager.GetWord("GoodsMode_600"), test.Shown);

            // The cards are shuffled (about four seconds), then the second one is flipped.
            test.StepUntil(() => (bool)Internal.Get(draw, "hadShuffle"));
            // Card index 2 is the one flipped: its back, Beimian, takes the click, and its front's
            // label then shows the dealt item.
            Button card = draw.FindInChild<Button>("cards/2/Beimian");
            UICamera.Click(card.gameObject);
            Assert.Equal("Large potion", draw.FindInChild<UILabel>("cards/2/kapai/itemName").text);

            Button ok = draw.FindInChild<Button>("win/bottom/btn_close");
            Assert.True(ok.gameObject.activeSelf);
            UICamera.Click(ok.gameObject);
            // Closing is confirmed when the GoodsMode_700 word appears; after that the draw view
            // must be closed.
            test.StepUntil(() => test.Shown.Contains(LanguageManager.GetWord("GoodsMode_700")));
            Assert.False(draw.IsOpened);
        }

        [Fact]
        public void ASecondCardPackDealsCardsThatCanBeFlippedAgain()
        {
            DrawGiftView draw = Singleton<DrawGiftView>.Instance;
            // The same singleton view runs twice, so whatever the first close leaves behind has to
            // let the second round deal, shuffle and flip again.
            for (int i = 0; i < 2; i++)
            {
                PressUse(731);
                test.StepUntil(() => draw.IsOpened && (bool)Internal.Get(draw, "hadShuffle"));
                UICamera.Click(draw.FindInChild<Button>("cards/2/Beimian").gameObject);
                Assert.Equal("Large potion", draw.FindInChild<UILabel>("cards/2/kapai/itemName").text);
                UICamera.Click(draw.FindInChild<Button>("win/bottom/btn_close").gameObject);
                test.StepUntil(() => !draw.IsOpened);
            }
        }

        [Fact]
        public void RefusedCardPackShowsTheErrorAndDealsNoCards()
        {
            PressUse(732);
            // The refusal ends the wait as soon as one message shows, and the draw view never
            // opens.
            test.StepUntil(() => test.Shown.Count > 0);

            Assert.Equal(new[] { "This card pack cannot be opened now" }, test.Shown);
            Assert.False(Singleton<DrawGiftView>.Instance.IsOpened);
        }
    }
}
