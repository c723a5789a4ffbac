/*
 * Routes the monster book network replies: it registers one handler for each of four command ids,
 * reads each reply from its stream, and pushes results into the book views or models held as
 * singletons. Three of the handlers show a nonzero reply code as the error description from
 * BaseDataMgr. GetMonsterBooksInfo sends the info request and records its type in
 * IllustratedHandbookModel, which Func_129_1 reads when the reply arrives to choose where the data
 * goes.
 */
using com.game;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Proto;
using System.IO;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class IllustratedHandbookControl : BaseControl<IllustratedHandbookControl>
{
	protected override void NetListener()
	{
		base.NetListener();
		AppNet.main.addCMD(33025u, new NetMsgCallback(this.Func_129_1));
		AppNet.main.addCMD(33026u, new NetMsgCallback(this.Func_129_2));
		AppNet.main.addCMD(33027u, new NetMsgCallback(this.Func_129_3));
		AppNet.main.addCMD(33028u, new NetMsgCallback(this.Func_129_4));
	}

	private void Func_129_3(INetData receiveData)
	{
		MonsterBookUpStarMsg_129_3 monsterBookUpStarMsg_129_ = new MonsterBookUpStarMsg_129_3();
		monsterBookUpStarMsg_129_.read(receiveData.GetMemoryStream());
		// On success isSucc decides: 1 stores the new star and level on the selected book and
		// refreshes it; any other value leaves the book unchanged, refreshes the goods count and
		// shows a message.
		if (monsterBookUpStarMsg_129_.code == 0)
		{
			if (monsterBookUpStarMsg_129_.isSucc == 1)
			{
				Singleton<IllustratedBooksView>.Instance.m_curItem.bookInfo.star = monsterBookUpStarMsg_129_.star;
				Singleton<IllustratedBooksView>.Instance.m_curItem.bookInfo.level = monsterBookUpStarMsg_129_.level;
				Singleton<IllustratedBooksView>.Instance.m_curItem.UpdateInfo();
				Singleton<IllustratedPromoteView>.Instance.OpenChildView();
			}
			else
			{
				Singleton<IllustratedPromoteLevelView>.Instance.UpdateGoodsNum();
				MessageManager.Show("升星失败", MessageManager.ShowType.FAST);
			}
		}
		else
		{
			MessageManager.Show(BaseDataMgr.instance.GetErrorCodeVo(monsterBookUpStarMsg_129_.code).desc, MessageManager.ShowType.FAST);
		}
	}

	private void Func_129_4(INetData receiveData)
	{
		MonsterBookBreakThroughMsg_129_4 monsterBookBreakThroughMsg_129_ = new MonsterBookBreakThroughMsg_129_4();
		monsterBookBreakThroughMsg_129_.read(receiveData.GetMemoryStream());
		// A successful breakthrough reply changes nothing here.
		if (monsterBookBreakThroughMsg_129_.code == 0)
		{
		}
		else
		{
			MessageManager.Show(BaseDataMgr.instance.GetErrorCodeVo(monsterBookBreakThroughMsg_129_.code).desc, MessageManager.ShowType.FAST);
		}
	}

	private void Func_129_2(INetData receiveData)
	{
		MonsterBookUpLevelMsg_129_2 monsterBookUpLevelMsg_129_ = new MonsterBookUpLevelMsg_129_2();
		monsterBookUpLevelMsg_129_.read(receiveData.GetMemoryStream());
		if (monsterBookUpLevelMsg_129_.code == 0)
		{
			Singleton<IllustratedBooksView>.Instance.m_curItem.bookInfo.exp = monsterBookUpLevelMsg_129_.exp;
			// Exp is always stored, but level is only raised, never lowered, and the item
			// refreshes only when it rises.
			if (monsterBookUpLevelMsg_129_.level > Singleton<IllustratedBooksView>.Instance.m_curItem.bookInfo.level)
			{
				Singleton<IllustratedBooksView>.Instance.m_curItem.bookInfo.level = monsterBookUpLevelMsg_129_.level;
				Singleton<IllustratedBooksView>.Instance.m_curItem.UpdateInfo();
			}
			Singleton<IllustratedPromoteView>.Instance.OpenChildView();
			Singleton<IllustratedPromoteStarView>.Instance.ClearAddItemIcon();
			Singleton<IllustratedPromoteStarView>.Instance.SetGetExpInfo(monsterBookUpLevelMsg_129_.dailyExp, 0uL);
		}
		else
		{
			MessageManager.Show(BaseDataMgr.instance.GetErrorCodeVo(monsterBookUpLevelMsg_129_.code).desc, MessageManager.ShowType.FAST);
		}
	}

	private void Func_129_1(INetData receiveData)
	{
		MonsterBookInfoMsg_129_1 monsterBookInfoMsg_129_ = new MonsterBookInfoMsg_129_1();
		monsterBookInfoMsg_129_.read(receiveData.GetMemoryStream());
		// Type 1 sends the list to the handbook model, which the handbook view listens to; any
		// other type sends it to MonsterBookPutOnMode.
		if (Singleton<IllustratedHandbookModel>.Instance.m_129requestType == 1u)
		{
			Singleton<IllustratedHandbookModel>.Instance.UpdateMonsterBookInfo(monsterBookInfoMsg_129_);
		}
		else
		{
			Singleton<MonsterBookPutOnMode>.Instance.CheckIsBetterBook(monsterBookInfoMsg_129_.list);
		}
	}

	public void GetMonsterBooksInfo(uint type)
	{
		MemoryStream buffer = Module_129.write_129_1();
		AppNet.gameNet.send(buffer);
		// One field holds the type, so if two requests of different types are sent before replies
		// arrive, both replies follow the later type.
		Singleton<IllustratedHandbookModel>.Instance.m_129requestType = type;
	}
}
