using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;

/// <summary>
/// 更好图鉴卡提示: a monster-book card that enters the bag is checked against the cards the
/// album holds (asked from the server with 129_1, request type 2). A card is better when its
/// book has no card in its grid or a card of lower quality there; better cards are kept in
/// betterCards and raise UPDATE_BETTER_BOOK with ShowTips set.
/// </summary>
public class MonsterBookPutOnMode : BaseMode<MonsterBookPutOnMode>
{
    public const int UPDATE_BETTER_BOOK = 1;

    private List<PGoods> checkList = new List<PGoods>();

    public List<PGoods> betterCards = new List<PGoods>();

    /// <summary>
    /// A new card: queued, and the album is asked for.
    /// </summary>
    public void CheckIsBetterBook(PGoods goods)
    {
        if (!checkList.Contains(goods))
        {
            checkList.Add(goods);
        }
        Singleton<IllustratedHandbookControl>.Instance.GetMonsterBooksInfo(2);
    }

    /// <summary>
    /// The album's answer: every queued card is compared with it.
    /// </summary>
    public void CheckIsBetterBook(List<PMonsterBook> books)
    {
        foreach (PGoods goods in checkList)
        {
            SysMonsterBookBase card = BaseDataMgr.instance.GetDataById<SysMonsterBookBase>(goods.goodsId);
            if (card != null && IsBetter(card, books) && !betterCards.Contains(goods))
            {
                betterCards.Add(goods);
            }
        }
        checkList.Clear();
        ShowTips = betterCards.Count > 0;
        DataUpdate(UPDATE_BETTER_BOOK);
    }

    private bool IsBetter(SysMonsterBookBase card, List<PMonsterBook> books)
    {
        foreach (PMonsterBook book in books)
        {
            if (book.bookId != card.bookid)
            {
                continue;
            }
            foreach (PGoods held in book.card)
            {
                SysMonsterBookBase heldCard = BaseDataMgr.instance.GetDataById<SysMonsterBookBase>(held.goodsId);
                if (heldCard != null && heldCard.bookgrid == card.bookgrid)
                {
                    return heldCard.quality < card.quality;
                }
            }
        }
        return true;
    }
}
