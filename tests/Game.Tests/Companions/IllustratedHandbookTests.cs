/*
 * Checks the monster-book album over a scripted server. The first test subscribes to the model's
 * update-with-parameter event, asks for album 1 and keeps the payload of the books-info update.
 * The second feeds two cards to the put-on mode and checks that only the one better than the
 * album's card is kept.
 */
using System;
using System.Collections.Generic;
using com.game.module.test;
using Game.Tests.Net;
using PCustomDataType;
using Proto;
using Xunit;

namespace Game.Tests.Companions
{
    // Monster-book album (module 129) through IllustratedHandbookControl, IllustratedHandbookModel
    // and MonsterBookPutOnMode, answered by the server stand-in from companions.script.
    [Collection("AppNet")]
    public class IllustratedHandbookTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Companions/companions.script");
        private IllustratedHandbookControl control;

        public IllustratedHandbookTests()
        {
            control = new IllustratedHandbookControl();
        }

        public void Dispose()
        {
            server.Dispose();
        }

        [Fact]
        public void AlbumAskedByTheBookViewReachesTheModel()
        {
            MonsterBookInfoMsg_129_1 album = null;
            // Only the books-info update's parameter is kept; any other update code the model
            // raises is ignored.
            DataUpateHandlerWithParam handler = (sender, code, param) =>
            {
                if (code == IllustratedHandbookModel.UPDATE_BOOKS_INFO)
                {
                    album = (MonsterBookInfoMsg_129_1) param;
                }
            };
            Singleton<IllustratedHandbookModel>.Instance.dataUpdatedWithParam += handler;
            // The handler is removed in finally even when StepUntil fails, because the model is a
            // singleton shared by later tests.
            try
            {
                control.GetMonsterBooksInfo(1);
                server.StepUntil(() => album != null);
            }
            finally
            {
                Singleton<IllustratedHandbookModel>.Instance.dataUpdatedWithParam -= handler;
            }
            // The album holds exactly one book: id 1, level 3, first card 129101, exp 20, with a
            // daily exp of 100.
            PMonsterBook book = Assert.Single(album.list);
            Assert.Equal(1u, book.bookId);
            Assert.Equal(3u, book.level);
            Assert.Equal(129101u, book.card[0].goodsId);
            Assert.Equal(20u, book.exp);
            Assert.Equal(100u, album.dailyExp);
        }

        [Fact]
        public void NewCardsAreComparedWithTheAlbumAndOnlyTheBetterOneIsKept()
        {
            MonsterBookPutOnMode mode = Singleton<MonsterBookPutOnMode>.Instance;
            // betterCards is cleared because the singleton may still hold cards from another test.
            mode.betterCards.Clear();
            List<int> codes = new List<int>();
            DataUpateHandler handler = (sender, code) => codes.Add(code);
            mode.dataUpdated += handler;
            try
            {
                // Quality 1 and 4 against the album's quality-2 card on the same grid.
                PGoods worse = new PGoods { id = 811, goodsId = 129104 };
                PGoods better = new PGoods { id = 812, goodsId = 129102 };
                mode.CheckIsBetterBook(worse);
                mode.CheckIsBetterBook(better);
                // The worse card is checked first; once the update arrives the list holds only the
                // better card, and ShowTips is set.
                server.StepUntil(() => codes.Contains(MonsterBookPutOnMode.UPDATE_BETTER_BOOK));
                Assert.Equal(new List<PGoods> { better }, mode.betterCards);
                Assert.True(mode.ShowTips);
            }
            finally
            {
                mode.dataUpdated -= handler;
            }
        }
    }
}
