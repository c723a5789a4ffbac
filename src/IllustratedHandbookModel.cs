/*
 * Holds the pending book-info request type and forwards book replies to listeners through
 * DataUpdateWithParam, tagged 1 for book info and 2 for exp.
 */
using com.game.module.test;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class IllustratedHandbookModel : BaseMode<IllustratedHandbookModel>
{
	public const byte UPDATE_BOOKS_INFO = 1;

	public const byte UPDATE_BOOK_EXP = 2;

	public uint m_129requestType;

	public void UpdateMonsterBookInfo(Proto.MonsterBookInfoMsg_129_1 msg)
	{
		DataUpdateWithParam(1, msg);
	}

	public void UpdateMonsterBookExp(Proto.MonsterBookUpLevelMsg_129_2 msg)
	{
		DataUpdateWithParam(2, msg);
	}
}
