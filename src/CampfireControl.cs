/*
 * Routes the campfire protocol between server and client: NetListener binds ten incoming command
 * ids to handlers, each of which reads a fresh message from the packet stream and hands it to the
 * CampfireMode singleton, while the public requset methods build outgoing packets through
 * Module_142 and send them on the game connection. Replies that carry a result code go to
 * ErrorCodeManager when the code is nonzero, and only a zero code reaches the mode or the success
 * message. The mode then raises its own update codes for the views, so this class keeps no state
 * of its own.
 */
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Proto;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class CampfireControl : BaseControl<CampfireControl>
{
	/// <summary>
	/// Handlers for commands that are only pushed by the server (state, add info, quiz state) have
	/// no matching request method in this class.
	/// </summary>
	protected override void NetListener()
	{
		AppNet.main.addCMD(36353u, Fun_142_1);
		AppNet.main.addCMD(36354u, Fun_142_2);
		AppNet.main.addCMD(36355u, Fun_142_3);
		AppNet.main.addCMD(36356u, Fun_142_4);
		AppNet.main.addCMD(36357u, Fun_142_5);
		AppNet.main.addCMD(36358u, Fun_142_6);
		AppNet.main.addCMD(36359u, Fun_142_7);
		AppNet.main.addCMD(36360u, Fun_142_8);
		AppNet.main.addCMD(36361u, Fun_142_9);
		AppNet.main.addCMD(36362u, Fun_142_10);
	}

	/// <summary>
	/// Replaces the mode's whole state message, which also sets the guild tips flag and raises
	/// update code 1.
	/// </summary>
	private void Fun_142_1(INetData data)
	{
		CampfireStateMsg_142_1 campfireStateMsg_142_ = new CampfireStateMsg_142_1();
		campfireStateMsg_142_.read(data.GetMemoryStream());
		Singleton<CampfireMode>.Instance.UpdateTime(campfireStateMsg_142_);
	}

	public void requset2(byte id)
	{
		AppNet.gameNet.send(Module_142.write_142_2(id));
	}

	private void Fun_142_2(INetData data)
	{
		CampfireBuyMsg_142_2 campfireBuyMsg_142_ = new CampfireBuyMsg_142_2();
		campfireBuyMsg_142_.read(data.GetMemoryStream());
		// A buy reply only produces feedback: a nonzero code shows the mapped error, zero shows a
		// normal notice, and CampfireMode is not touched.
		if (campfireBuyMsg_142_.code != 0)
		{
			ErrorCodeManager.ShowError((int)campfireBuyMsg_142_.code);
		}
		else
		{
			MessageManager.Show("助兴成功", MessageManager.ShowType.NORMAL);
		}
	}

	private void Fun_142_3(INetData data)
	{
		CampfireAddInfoMsg_142_3 campfireAddInfoMsg_142_ = new CampfireAddInfoMsg_142_3();
		campfireAddInfoMsg_142_.read(data.GetMemoryStream());
		Singleton<CampfireMode>.Instance.UpdateInfo(campfireAddInfoMsg_142_);
	}

	public void requset4()
	{
		AppNet.gameNet.send(Module_142.write_142_4());
	}

	private void Fun_142_4(INetData data)
	{
		CampfireQuizMsg_142_4 campfireQuizMsg_142_ = new CampfireQuizMsg_142_4();
		campfireQuizMsg_142_.read(data.GetMemoryStream());
		Singleton<CampfireMode>.Instance.UpdateQuizInfo(campfireQuizMsg_142_);
	}

	/// <summary>
	/// Sends the chosen answer for the quiz numbered quizNo; the answer reply later marks the
	/// selection in the mode.
	/// </summary>
	public void requset5(uint quizNo, byte answer)
	{
		AppNet.gameNet.send(Module_142.write_142_5(quizNo, answer));
	}

	private void Fun_142_5(INetData data)
	{
		CampfireQuizAnswerMsg_142_5 campfireQuizAnswerMsg_142_ = new CampfireQuizAnswerMsg_142_5();
		campfireQuizAnswerMsg_142_.read(data.GetMemoryStream());
		// Only a successful answer reaches the mode, so a rejected answer leaves isSelect and the
		// stored answer unchanged.
		if (campfireQuizAnswerMsg_142_.code != 0)
		{
			ErrorCodeManager.ShowError((int)campfireQuizAnswerMsg_142_.code);
		}
		else
		{
			Singleton<CampfireMode>.Instance.UpdateQuizAnswerInfo(campfireQuizAnswerMsg_142_);
		}
	}

	public void requset6()
	{
		AppNet.gameNet.send(Module_142.write_142_6());
	}

	private void Fun_142_6(INetData data)
	{
		CampfireJoinInfoMsg_142_6 campfireJoinInfoMsg_142_ = new CampfireJoinInfoMsg_142_6();
		campfireJoinInfoMsg_142_.read(data.GetMemoryStream());
		Singleton<CampfireMode>.Instance.UpdateJoinInfo(campfireJoinInfoMsg_142_);
	}

	public void requset7()
	{
		AppNet.gameNet.send(Module_142.write_142_7());
	}

	private void Fun_142_7(INetData data)
	{
		CampfireRollInfoMsg_142_7 campfireRollInfoMsg_142_ = new CampfireRollInfoMsg_142_7();
		campfireRollInfoMsg_142_.read(data.GetMemoryStream());
		Singleton<CampfireMode>.Instance.UpdateRollInfo(campfireRollInfoMsg_142_);
	}

	public void requset8()
	{
		AppNet.gameNet.send(Module_142.write_142_8());
	}

	private void Fun_142_8(INetData data)
	{
		CampfireRollMsg_142_8 campfireRollMsg_142_ = new CampfireRollMsg_142_8();
		campfireRollMsg_142_.read(data.GetMemoryStream());
		// A failed roll leaves the previous rollNum list in place and raises no update.
		if (campfireRollMsg_142_.code != 0)
		{
			ErrorCodeManager.ShowError((int)campfireRollMsg_142_.code);
		}
		else
		{
			Singleton<CampfireMode>.Instance.UpdateFireRollInfo(campfireRollMsg_142_);
		}
	}

	public void requset9()
	{
		AppNet.gameNet.send(Module_142.write_142_9());
	}

	private void Fun_142_9(INetData data)
	{
		CampfireRollRankMsg_142_9 campfireRollRankMsg_142_ = new CampfireRollRankMsg_142_9();
		campfireRollRankMsg_142_.read(data.GetMemoryStream());
		Singleton<CampfireMode>.Instance.UpdateRollRankInfo(campfireRollRankMsg_142_);
	}

	private void Fun_142_10(INetData data)
	{
		CampfireQuizStateMsg_142_10 campfireQuizStateMsg_142_ = new CampfireQuizStateMsg_142_10();
		campfireQuizStateMsg_142_.read(data.GetMemoryStream());
		Singleton<CampfireMode>.Instance.UpdateDiceStage(campfireQuizStateMsg_142_);
	}
}
