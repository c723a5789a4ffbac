/*
 * Sends the module 169 brave challenge requests and passes the server replies into
 * BraveChallengeModel. NetListener binds the reply handlers for the info, challenge and
 * reward-claim commands. A challenge or claim reply with a nonzero code shows that error instead
 * of updating the model. When an info reply has entries without names, random names are filled in
 * locally and sent back before the model is updated.
 */
using System.Collections.Generic;
using com.game;
using com.game.module.test;
using com.game.module.login.rolecreate;
using com.net.interfaces;

/// <summary>
/// 勇者挑战服务
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class BraveChallengeControl : BaseControl<BraveChallengeControl>
{

	#region <协议相关>

    protected override void NetListener()
    {
        base.NetListener();
        AppNet.main.addCMD(43265u, Func_169_1);
        AppNet.main.addCMD(43266u, Func_169_2);
        AppNet.main.addCMD(43268u, Func_169_4);
        AppNet.main.addCMD(43269u, Func_169_5);
    }
    public void Init()
    {

    }
	//169_1:勇者挑战信息
	public void Request_169_1()
	{
        // Dropping the cached info first makes the next info reply count as an initial load. The
        // view then rebuilds and rescrolls instead of refreshing in place.
        Singleton<BraveChallengeModel>.Instance.Clear169_1();
		var bytes = Proto.Module_169.write_169_1();
		AppNet.gameNet.send( bytes );
	}
	private void Func_169_1( INetData receiveData )
	{
		var msg = new Proto.BraveChallengeInfoMsg_169_1();
		msg.read( receiveData.GetMemoryStream() );

		if(msg.list != null)
		{
            // A single nameless entry is enough to rename every entry in the list, including ones
            // that already had names. Each new name is paired with its stage for the 169_3
            // request.
            if (msg.list.Find(x => string.IsNullOrEmpty(x.name)) != null)
			{
			    var nameList = new List<PCustomDataType.PKeyString>();
			    foreach (var item in msg.list)
			    {
			        var name = Singleton<RoleRandomNameMode>.Instance.getRandomName(item.sex, 0);
			        item.name = name;
			        nameList.Add(new PCustomDataType.PKeyString { key = item.stage,val = name});
			    }
			    if (nameList.Count > 0)
			    {
			        Request_169_3(nameList); 
			        //这里不要return了,因为发了169_3是服务器那边拿到了随机好了的名字给你，让你以后发给我，我再转发给所有人
			    }
			    
			}
		}
		
        Singleton<BraveChallengeModel>.Instance.UpdateMsg_169_1(msg);
	}

	//169_2:勇者挑战挑战
	public void Request_169_2(byte stage)
	{
		var bytes = Proto.Module_169.write_169_2(stage);
		AppNet.gameNet.send( bytes );
	}
	private void Func_169_2( INetData receiveData )
	{
		var msg = new Proto.BraveChallengeChallengeMsg_169_2();
		msg.read( receiveData.GetMemoryStream() );

		if (msg.code == 0)
		{
            Singleton<BraveChallengeModel>.Instance.UpdateMsg_169_2(msg);
            // The battle reply has to be cached first, because SetBeChallengerInfo builds the
            // opponent from that cached message.
            Singleton<BraveChallengeModel>.Instance.SetBeChallengerInfo();
		}
        else
        {
            com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
        }
	}
	
	//169_3:设置随机名字
	public void Request_169_3(List<PCustomDataType.PKeyString> nameList)
	{
		var bytes = Proto.Module_169.write_169_3(nameList);
		AppNet.gameNet.send(bytes);
	}
	private void Func_169_3(INetData receiveData)
	{
	}

	//169_4:领取勇者挑战奖励
	public void Request_169_4(byte stage)
	{
		var bytes = Proto.Module_169.write_169_4(stage);
		AppNet.gameNet.send( bytes );
	}
	private void Func_169_4( INetData receiveData )
	{
		var msg = new Proto.BraveChallengeRewardMsg_169_4();
		msg.read( receiveData.GetMemoryStream() );
	    if (msg.code == 0)
	    {
	        // Only the claimed stage's reward state changes; the model ignores a stage that is not
	        // in its cached list.
	        Singleton<BraveChallengeModel>.Instance.UpdateMsg_169_4(msg.stage, msg.rewardState);
	    }
        else
        {
            com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
        }

	}

    //169_5:设置宠物休息
    public void Request_169_5(byte rest)
    {
        var bytes = Proto.Module_169.write_169_5(rest);
        AppNet.gameNet.send(bytes);
    }
    private void Func_169_5(INetData receiveData)
    {
    }

    #endregion
	//<协议相关>

}
