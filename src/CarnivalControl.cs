/*
 * Handles the carnival activity protocol: requests for info, task rewards and star rewards go out
 * through Module_146, and the four bound commands read replies and pushes into CarnivalModel or
 * adjust the views. Info replies carry no kind of their own, so RequestCarnivalInfo records the
 * caller's type in a field that the info handler later reads to choose which model method runs.
 */
using com.game;
using com.game.module.main;
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Proto;
using System.IO;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class CarnivalControl : BaseControl<CarnivalControl>
{
	/// <summary>
	/// Set by every RequestCarnivalInfo call and read when the info reply arrives, so each reply is
	/// interpreted with the type of the most recent request.
	/// </summary>
	private int type;

	protected override void NetListener()
	{
		base.NetListener();
		AppNet.main.addCMD(37377u, Fun_146_1);
		AppNet.main.addCMD(37378u, Fun_146_2);
		AppNet.main.addCMD(37379u, Fun_146_3);
		AppNet.main.addCMD(37380u, Fun_146_4);
	}

	private void Fun_146_4(INetData receiveData)
	{
		ActCarnivalStateMsg_146_4 actCarnivalStateMsg_146_ = new ActCarnivalStateMsg_146_4();
		actCarnivalStateMsg_146_.read(receiveData.GetMemoryStream());
		// State 1 keeps the activity running and, only while the view is open, refreshes it with a
		// type 5 info request; every other state turns the top-right carnival entry off and closes
		// an open view with an error notice.
		if (actCarnivalStateMsg_146_.state == 1)
		{
			if (Singleton<CarnivalView>.Instance.IsOpened)
			{
				RequestCarnivalInfo(5);
			}
			return;
		}
		Singleton<CarnivalModel>.Instance.isEnd = false;
		Singleton<MainTopRightView>.Instance.ChangeCarnivalState(false);
		if (Singleton<CarnivalView>.Instance.IsOpened)
		{
			Singleton<CarnivalView>.Instance.CloseView();
			MessageManager.ShowError("活动已关闭！");
		}
	}

	private void Fun_146_3(INetData receiveData)
	{
		ActCarnivalStarRewardMsg_146_3 actCarnivalStarRewardMsg_146_ = new ActCarnivalStarRewardMsg_146_3();
		actCarnivalStarRewardMsg_146_.read(receiveData.GetMemoryStream());
		if (actCarnivalStarRewardMsg_146_.code == 0)
		{
			Singleton<CarnivalModel>.Instance.UpdateCarnivalInfo(actCarnivalStarRewardMsg_146_);
		}
		else
		{
			ErrorCodeManager.ShowError((int)actCarnivalStarRewardMsg_146_.code);
		}
	}

	private void Fun_146_2(INetData receiveData)
	{
		ActCarnivalRewardMsg_146_2 actCarnivalRewardMsg_146_ = new ActCarnivalRewardMsg_146_2();
		actCarnivalRewardMsg_146_.read(receiveData.GetMemoryStream());
		if (actCarnivalRewardMsg_146_.code == 0)
		{
			Singleton<CarnivalModel>.Instance.UpdateCarnivalInfo(actCarnivalRewardMsg_146_);
		}
		else
		{
			ErrorCodeManager.ShowError((int)actCarnivalRewardMsg_146_.code);
		}
	}

	private void Fun_146_1(INetData receiveData)
	{
		ActCarnivalInfoMsg_146_1 actCarnivalInfoMsg_146_ = new ActCarnivalInfoMsg_146_1();
		actCarnivalInfoMsg_146_.read(receiveData.GetMemoryStream());
		// Type 1 updates the full info, 4 checks the activity state and 5 updates the current day;
		// any other type drops the reply.
		if (type == 1)
		{
			Singleton<CarnivalModel>.Instance.UpdateCarnivalInfo(actCarnivalInfoMsg_146_);
		}
		else if (type == 4)
		{
			Singleton<CarnivalModel>.Instance.CheckCarnivalState(actCarnivalInfoMsg_146_);
		}
		else if (type == 5)
		{
			Singleton<CarnivalModel>.Instance.UpdateCurDayInfo(actCarnivalInfoMsg_146_);
		}
	}

	public void RequestCarnivalInfo(int type = 1)
	{
		this.type = type;
		MemoryStream memoryStream = Module_146.write_146_1();
		AppNet.gameNet.send(memoryStream);
	}

	public void GetTaskReward(uint taskID)
	{
		MemoryStream memoryStream = Module_146.write_146_2(taskID);
		AppNet.gameNet.send(memoryStream);
	}

	public void GetStarReward(uint taskID)
	{
		MemoryStream memoryStream = Module_146.write_146_3(taskID);
		AppNet.gameNet.send(memoryStream);
	}
}
