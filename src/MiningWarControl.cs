/*
 * Connects the mining-war screens to the server. NetListener registers one handler per command
 * number on AppNet.main. Each handler decodes the payload into its message type and, for most
 * replies, passes it to the MiningWarMode singleton, which holds the state. The public Sen_
 * methods build outgoing packets with Module_160 and send them on AppNet.gameNet. Handlers for
 * result replies check code first: a non-zero code shows the error and leaves the model alone,
 * while pushed lists, state, logs and tips carry no code and go straight through. A few replies
 * end in UI instead of the model: a success notice, a confirm dialog or MineAssistTipView.
 */
using Proto;
using com.game;
using com.net.interfaces;
using com.game.vo;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.module.test;
using UnityEngine;
using com.u3d.bases.display.character;

public class MiningWarControl : BaseControl<MiningWarControl>
{
	/// <summary>
	/// Each command number is 160 * 256 plus the handler's suffix, e.g. 40961 = 40960 + 1 for
	/// Fun_160_1 and 40978 = 40960 + 18; a new reply type needs its own line here or its handler is
	/// not reached.
	/// </summary>
	protected override void NetListener ()
	{
		AppNet.main.addCMD (40961, Fun_160_1);
		AppNet.main.addCMD (40962, Fun_160_2);
		AppNet.main.addCMD (40963, Fun_160_3);
		AppNet.main.addCMD (40964, Fun_160_4);
		AppNet.main.addCMD (40965, Fun_160_5);
		AppNet.main.addCMD (40966, Fun_160_6);
		AppNet.main.addCMD (40967, Fun_160_7);
		AppNet.main.addCMD (40968, Fun_160_8);
		AppNet.main.addCMD (40969, Fun_160_9);
		AppNet.main.addCMD (40970, Fun_160_10);
		AppNet.main.addCMD (40971, Fun_160_11);
		AppNet.main.addCMD (40972, Fun_160_12);
		AppNet.main.addCMD (40973, Fun_160_13);
		AppNet.main.addCMD (40974, Fun_160_14);
		AppNet.main.addCMD (40975, Fun_160_15);
		AppNet.main.addCMD (40976, Fun_160_16);
		AppNet.main.addCMD (40977, Fun_160_17);
		AppNet.main.addCMD (40978, Fun_160_18);
	}
	//驹龙挖矿主界面信息返回 40961
	private void Fun_160_1(INetData receiveData)
	{
		// The model replaces its whole info object with this message, so counters patched earlier
		// by other replies are overwritten.
		MiningWarInfoMsg_160_1 msg = new MiningWarInfoMsg_160_1();
		msg.read(receiveData.GetMemoryStream());
		Singleton<MiningWarMode>.Instance.UpdateInfo(msg);
	}
	//挖矿返回 40963
    private void Fun_160_3(INetData receiveData)
    {
		MiningWarDigMsg_160_3 msg = new MiningWarDigMsg_160_3();
		msg.read(receiveData.GetMemoryStream());
		// On a non-zero code the model keeps its previous remaining dig count and finish time.
		if(msg.code != 0)
		{
			ErrorCodeManager.ShowError(msg.code);
			return;
		}
		Singleton<MiningWarMode>.Instance.UpdateDig(msg);
    }

	//升级矿工 40962	type 1:单次 2：10次 3：一键
	public void Sen_160_2(byte opType)
	{
		// The byte goes into the packet unchanged; the reply is handled by Fun_160_2.
		var msg = Module_160.write_160_2(opType);
		AppNet.gameNet.send(msg);
	}
    private void Fun_160_2(INetData receiveData)
    {
		MiningWarUpMinerMsg_160_2 msg = new MiningWarUpMinerMsg_160_2();
		msg.read(receiveData.GetMemoryStream());
		if(msg.code != 0)
		{
			ErrorCodeManager.ShowError(msg.code);
			return;
		}
		// The model raises a level refresh on every successful reply and an extra level-up event
		// only when isSucc is 1.
		Singleton<MiningWarMode>.Instance.UpdateDisTimes(msg);
    }

	//开始挖矿 40963
    public void Sen_160_3()
    {
		// The reply arrives on Fun_160_3, which updates remaining dig times and the finish time.
		var msg = Module_160.write_160_3();
		AppNet.gameNet.send(msg);
    }

	//挖矿中角色信息 40964
    private void Fun_160_4(INetData receiveData)
    {
		MiningWarMinerListMsg_160_4 msg = new MiningWarMinerListMsg_160_4();
		msg.read(receiveData.GetMemoryStream());
		// The model replaces its miner list with this one and spawns each entry on the map.
		Singleton<MiningWarMode>.Instance.UpdateMinerList(msg);
    }

	//发起掠夺入口 40965
	public void Sen_160_5(ulong targetId)
	{
		// On success the reply's opponent data goes to ArenaMode, and the model stores targetId
		// and marks the next fight as a pillage.
		var msg = Module_160.write_160_5(targetId);
		AppNet.gameNet.send(msg);
	}
    private void Fun_160_5(INetData receiveData)
    {
		MiningWarPillageMsg_160_5 msg = new MiningWarPillageMsg_160_5();
		msg.read(receiveData.GetMemoryStream());
		if(msg.code != 0)
		{
			ErrorCodeManager.ShowError(msg.code);
			return;
		}
		Singleton<MiningWarMode>.Instance.UpdatePillageInfo(msg);
    }
	//掠夺返回 40966
	public void Sen_160_6(ulong targetId,byte isWin)
	{
		// Sends the outcome as a byte flag with the target; on success Fun_160_6 stores the
		// result, the remaining pillage count and the expanded reward list.
		var msg = Module_160.write_160_6(targetId,isWin);
		AppNet.gameNet.send(msg);
	}
    private void Fun_160_6(INetData receiveData)
    {
		MiningWarPillageResultMsg_160_6 msg = new MiningWarPillageResultMsg_160_6();
		msg.read(receiveData.GetMemoryStream());
		if(msg.code != 0)
		{
			ErrorCodeManager.ShowError(msg.code);
			return;
		}
		Singleton<MiningWarMode>.Instance.UpdatePillageResult(msg);
    }

	//追缴入口 40967
	public void Sen_160_7(ulong targetId,ulong replayId)
	{
		// Besides direct callers, Sen_160_16 and the assist dialog in Fun_160_16 also send this
		// request.
		var msg = Module_160.write_160_7(targetId,replayId);
		AppNet.gameNet.send(msg);
	}
    private void Fun_160_7(INetData receiveData)
    {
		MiningWarSeizeBackMsg_160_7 msg = new MiningWarSeizeBackMsg_160_7();
		msg.read(receiveData.GetMemoryStream());
		if(msg.code != 0)
		{
			ErrorCodeManager.ShowError(msg.code);
			return;
		}
		Singleton<MiningWarMode>.Instance.UpateSeizeBack(msg);
    }

	//追缴返回 40968
	public void Sen_160_8(ulong targetId,ulong replayId,byte isWin)
	{
		// On success the model keeps this result and clears the pillage result and reward list, so
		// a result view sees only one of the two.
		var msg = Module_160.write_160_8(targetId,replayId,isWin);
		AppNet.gameNet.send(msg);
	}
    private void Fun_160_8(INetData receiveData)
    {
		MiningWarSeizeBackResultMsg_160_8 msg = new MiningWarSeizeBackResultMsg_160_8();
		msg.read(receiveData.GetMemoryStream());
		if(msg.code != 0)
		{
			ErrorCodeManager.ShowError(msg.code);
			return;
		}
		Singleton<MiningWarMode>.Instance.UpdateSeizeBackResult(msg);
    }
	//请求跳过CD时间再挖矿 40969  2家族协助挖矿、3：元宝跳过时间直接挖矿
	public void Sen_160_9(byte opType)
	{
		// In the reply, an opType of 1 makes the model reset finishTime to 0; other values keep
		// it.
		var msg = Module_160.write_160_9(opType);
		AppNet.gameNet.send(msg);
	}
    private void Fun_160_9(INetData receiveData)
    {
		MiningWarRewardMsg_160_9 msg = new MiningWarRewardMsg_160_9();
		msg.read(receiveData.GetMemoryStream());
		if(msg.code != 0)
		{
			ErrorCodeManager.ShowError(msg.code);
			return;
		}
		Singleton<MiningWarMode>.Instance.UdpateRewardInfo(msg);
    }
	//被掠夺信息返回 40970
	public void Sen_160_10()
	{
		var msg = Module_160.write_160_10();
		AppNet.gameNet.send(msg);
	}
    private void Fun_160_10(INetData receiveData)
    {
		// No code is checked; the log list replaces the model's pillage list.
		MiningWarPillagedLogMsg_160_10 msg = new MiningWarPillagedLogMsg_160_10();
		msg.read(receiveData.GetMemoryStream());
		Singleton<MiningWarMode>.Instance.UpdatePillageLog(msg);
    }
	//请求战斗录像 40971
	public void Sen_160_11(ulong replayId)
	{
		var msg = Module_160.write_160_11(replayId);
		AppNet.gameNet.send(msg);
	}
    private void Fun_160_11(INetData receiveData)
    {
		MiningWarReplayMsg_160_11 msg = new MiningWarReplayMsg_160_11();
		msg.read(receiveData.GetMemoryStream());
		Singleton<MiningWarMode>.Instance.UpdateReplay(msg);
    }
	//添加角色 40972
    private void Fun_160_12(INetData receiveData)
    {
		MiningWarAddMinerMsg_160_12 msg = new MiningWarAddMinerMsg_160_12();
		msg.read(receiveData.GetMemoryStream());
		// Only the add list reaches the model, which appends each miner and spawns it on the map.
		Singleton<MiningWarMode>.Instance.UpdateAddMinerList(msg.add);
    }

	//删除角色 40973
    private void Fun_160_13(INetData receiveData)
    {
		MiningWarDelMinerMsg_160_13 msg = new MiningWarDelMinerMsg_160_13();
		msg.read(receiveData.GetMemoryStream());
		// The del list holds miner ids; ids the model does not know are skipped there.
		Singleton<MiningWarMode>.Instance.UpdateDelMinerList(msg.del);
    }

	//家族协助挖矿通知 40974
	public void Sen_160_14(ulong replayId)
	{
		// Only replayId is written into the packet.
		var msg = Module_160.write_160_14(replayId);
		AppNet.gameNet.send(msg);
	}
    private void Fun_160_14(INetData receiveData)
    {
		MiningWarInviteHelpMsg_160_14 msg = new MiningWarInviteHelpMsg_160_14();
		msg.read(receiveData.GetMemoryStream());
		if(msg.code != 0)
		{
			ErrorCodeManager.ShowError(msg.code);
			return;
		}
		// Success shows a fixed notice and leaves the model untouched.
		MessageManager.Show("向家族求助成功", MessageManager.ShowType.NORMAL);
    }

	//挖矿状态变更通知 40975
    private void Fun_160_15(INetData receiveData)
    {
		MiningWarStateMsg_160_15 msg = new MiningWarStateMsg_160_15();
		msg.read(receiveData.GetMemoryStream());
		Singleton<MiningWarMode>.Instance.UpdateState(msg);
    }

	//成员协助挖矿通知 40976
	public void Sen_160_16(ulong targetId,ulong replayId)
	{
		// When the target is the local player, the 160_7 seize-back packet is sent instead of the
		// 160_16 one, e.g. targetId equal to MeVo.instance.Id never reaches write_160_16.
		if(targetId == MeVo.instance.Id)
		{
			Sen_160_7(targetId,replayId);
		}
		else
		{
			var msg = Module_160.write_160_16(targetId,replayId);
			AppNet.gameNet.send(msg);
		}
	}
    private void Fun_160_16(INetData receiveData)
    {
		MiningWarAssistStateMsg_160_16 msg = new MiningWarAssistStateMsg_160_16();
		msg.read(receiveData.GetMemoryStream());
		// State 0 asks the player to help, and OK sends a seize-back for the message's own target
		// and replay ids; states 1 and 2 only show a notice, and any other state does nothing.
		if(msg.state == 0)
		{
			// The four placeholders are filled, in order, with assistName, targetName, point and
			// count.
			ConfirmMgr.Instance.ShowCommonAlert(string.Format("[60E263]{0}[-]被[60E263]{1}[-]残忍抢夺了！协助成功可获得[60E263]{2}[-]正义值,今日还可帮忙[60E263]{3}[-]次，是否进行协助？",msg.assistName,msg.targetName,msg.point,msg.count),"OK_CANCEL",delegate {
				Sen_160_7(msg.targetId,msg.replayId);
			});			
		}
		else if(msg.state == 1)
		{
			MessageManager.Show("已抢回", MessageManager.ShowType.NORMAL);
		}
		else if(msg.state == 2)
		{
			MessageManager.Show("已过期", MessageManager.ShowType.NORMAL);
		}
    }
	//协助挖矿信息查询 40977
	public void Sen_160_17()
	{
		var msg = Module_160.write_160_17();
		AppNet.gameNet.send(msg);
	}
    private void Fun_160_17(INetData receiveData)
    {
		MiningWarAssistInfoMsg_160_17 msg = new MiningWarAssistInfoMsg_160_17();
		msg.read(receiveData.GetMemoryStream());
		// Only stored in the model's msg field; no DataUpdate is raised.
		Singleton<MiningWarMode>.Instance.UpdateMiningWarCount(msg);
    }

	//成员协助挖矿通知 40978
    private void Fun_160_18(INetData receiveData)
    {
		MiningWarAssistTipsMsg_160_18 msg = new MiningWarAssistTipsMsg_160_18();
		msg.read(receiveData.GetMemoryStream());
		// The tip message goes straight to MineAssistTipView without passing through the model.
		Singleton<MineAssistTipView>.Instance.OpenView(msg);
    }
}
