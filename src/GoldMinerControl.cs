/*
 * Sends the module-151 gold-mining requests to the game server and handles its replies. Each
 * public method builds a request stream with a Module_151 writer and passes it to
 * AppNet.gameNet.send. NetListener registers one handler per reply command on AppNet.main. Each
 * handler reads its reply message from the received stream. On a zero code the handler forwards
 * the data to GoldMinerModel.Instance, or to GoldMinerHelpView for an incoming assist request; any
 * nonzero code goes to ErrorCodeManager.ShowError instead.
 */
using System;
using UnityEngine;
using Proto;
using XLua;
using com.game.module.test;
using com.game;
using com.game.Public.Message;
using com.game.vo;

/// <summary>
/// XLua's Hotfix attribute marks this class so its methods can be replaced from Lua at runtime.
/// </summary>
[Hotfix]
public class GoldMinerControl : BaseControl<GoldMinerControl>
{
	/// <summary>
	/// Asks the server to assist the player with this role id, which is the only body field
	/// written. GoldMinerHelpView calls this with the role id from the assist message it was opened
	/// with.
	/// </summary>
	public void HelpOther(UInt64 roleId)
	{
		System.IO.MemoryStream stream = Module_151.write_151_7(roleId);
		
		AppNet.gameNet.send(stream);
	}

	/// <summary>
	/// Takes no parameters, so the request body is empty; the same holds for GetMyMinerInfo,
	/// RequestGuildHelp and RequestGetReward.
	/// </summary>
	public void StartMiner() {
		System.IO.MemoryStream stream = Module_151.write_151_2();

		AppNet.gameNet.send(stream);
	}

	public void GetMyMinerInfo() {
		System.IO.MemoryStream stream = Module_151.write_151_1();

		AppNet.gameNet.send(stream);
	}
	/// <summary>
	/// The byte is written unchanged as the whole request body.
	/// </summary>
	public void EmployMiners(byte mode)
	{
		System.IO.MemoryStream stream = Module_151.write_151_3(mode);
		
		AppNet.gameNet.send(stream);
	}
	public void RequestGuildHelp()
	{
		System.IO.MemoryStream stream = Module_151.write_151_5();
		
		AppNet.gameNet.send(stream);
	}
    public void RequestGetReward()
    {
        System.IO.MemoryStream stream = Module_151.write_151_4();
        
        AppNet.gameNet.send(stream);
    }

    /// <summary>
    /// Calls the base registration first, then binds each reply command number to its handler. A
    /// reply whose number is not registered here reaches none of these handlers.
    /// </summary>
    protected override void NetListener()
    {
        base.NetListener();
        AppNet.main.addCMD(38663, Fun_151_7);
        AppNet.main.addCMD(38659, Fun_151_3);
        AppNet.main.addCMD(38661, Fun_151_5);
        AppNet.main.addCMD(38662, Fun_151_6);
        AppNet.main.addCMD(38660, Fun_151_4);
        AppNet.main.addCMD(38658, Fun_151_2);
        AppNet.main.addCMD(38657, Fun_151_1);
        AppNet.main.addCMD(38664, Fun_151_8);
    }

    private void Fun_151_8(com.net.interfaces.INetData receiveData)
    {
        MinerMinerEndMsg_151_8 netData = new MinerMinerEndMsg_151_8();
        netData.read(receiveData.GetMemoryStream());

        // Code 0 means success here and in every other handler below. The role id carried by the
        // message is used to update the help list.
        if (netData.code == 0)
        {
            GoldMinerModel.Instance.UpdataMyHelpList(netData.roleId);
        }
        else
        {
            ErrorCodeManager.ShowError(netData.code);
        }
    }

    private void Fun_151_6(com.net.interfaces.INetData receiveData)
    {
        MinerLeaguerDigOreMsg_151_6 netData = new MinerLeaguerDigOreMsg_151_6();
        netData.read(receiveData.GetMemoryStream());
        if (netData.code == 0)
        {
            // The first miner entry decides the branch. If its role id is the local player's, the
            // push updates the player's own remaining time; otherwise the whole message updates
            // the help list.
            if (netData.minerInfo[0].roleId == MeVo.instance.Id)
            {
                GoldMinerModel.Instance.UpdateMySelfReaminTime(netData);
            }
            else {
				GoldMinerModel.Instance.UpdataMyHelpList(netData);
			}
		}
        else
        {
            ErrorCodeManager.ShowError(netData.code);
        }
    }

    private void Fun_151_5(com.net.interfaces.INetData receiveData)
    {
        MinerAssistMsg_151_5 netData = new MinerAssistMsg_151_5();
        netData.read(receiveData.GetMemoryStream());
        if (netData.code == 0)
        {
			// A nonzero role id means the reply carries another player's assist request, so the
			// help view opens with it. A zero role id means the player's own request went through,
			// so a fixed message is shown and the player's help info is refreshed.
			if (netData.roleId != 0)
			{
				GoldMinerHelpView.Instance.InitOpenView(netData);
			}
			else
			{
				ErrorCodeManager.ShowError("求助成功！");
				GoldMinerModel.Instance.UpdateMyHelpObjInfo();
			}
		}
        else
        {
            ErrorCodeManager.ShowError(netData.code);
        }
    }

    private void Fun_151_1(com.net.interfaces.INetData receiveData)
    {
        MinerInfoMsg_151_1 netData = new MinerInfoMsg_151_1();
        netData.read(receiveData.GetMemoryStream());
        if (netData.code == 0)
        {
            GoldMinerModel.Instance.UpdateMyMiner(netData);
        }
        else
        {
            ErrorCodeManager.ShowError(netData.code);
        }
    }

    private void Fun_151_2(com.net.interfaces.INetData receiveData)
    {
        MinerDigOreMsg_151_2 netData = new MinerDigOreMsg_151_2();
        netData.read(receiveData.GetMemoryStream());
        if (netData.code == 0)
        {
            GoldMinerModel.Instance.StartMiner(netData);
        }
        else
        {
            ErrorCodeManager.ShowError(netData.code);
        }
    }

    private void Fun_151_3(com.net.interfaces.INetData receiveData)
    {
        MinerUpMinersMsg_151_3 netData = new MinerUpMinersMsg_151_3();
        netData.read(receiveData.GetMemoryStream());
        if (netData.code == 0)
        {
            GoldMinerModel.Instance.UpdateMyMiner(netData);
        }
        else
        {
            ErrorCodeManager.ShowError(netData.code);
        }
    }

    private void Fun_151_4(com.net.interfaces.INetData receiveData) {
        MinerRewardMsg_151_4 netData = new MinerRewardMsg_151_4();
        netData.read(receiveData.GetMemoryStream());
        if (netData.code == 0)
        {
            GoldMinerModel.Instance.UpdateMyMinerState(netData);
        }
        else
        {
            ErrorCodeManager.ShowError(netData.code);
        }
    }

    private void Fun_151_7(com.net.interfaces.INetData receiveData) {
        MinerAssistSuccessMsg_151_7 netData = new MinerAssistSuccessMsg_151_7();
        netData.read(receiveData.GetMemoryStream());

        // On success three steps run in order: the assisted role is updated in the help list, a
        // fixed message is shown, then the help reward times are updated from the message.
        if (netData.code == 0)
        {
            GoldMinerModel.Instance.UpdataMyHelpList(netData.roleId);
            ErrorCodeManager.ShowError("协助成功");
            GoldMinerModel.Instance.UpdateHelpRewardTimes(netData);
        }
        else
        {
            ErrorCodeManager.ShowError(netData.code);
        }
    }
}
