/*
 * Network side of the survival dungeon. GetInfo and GetRank send the info and ranking requests,
 * and the two registered handlers parse the replies and pass the record, entry count and rank list
 * into SurviveDungeonMode, which notifies views. GetRank shows a waiting overlay that the rank
 * reply closes.
 */
using System.IO;
using com.game.consts;
using com.game.module.test;
using com.net.interfaces;
using Proto;

namespace com.game.module.SurviveDungeon
{
class SurviveDungeonControl : com.game.module.test.BaseControl<SurviveDungeonControl>
{
    protected override void NetListener()
    {
        base.NetListener();
        AppNet.main.addCMD(2104, Fun_8_56);
        AppNet.main.addCMD(2105, Fun_8_57);
    }

    void Fun_8_56(INetData receiveData)
    {
        DungeonLiveInfoMsg_8_56 msg = new DungeonLiveInfoMsg_8_56();
        msg.read(receiveData.GetMemoryStream());
		
        Singleton<SurviveDungeonMode>.Instance.UpdateInfo(msg.record, msg.enterCount);
    }
    void Fun_8_57(INetData receiveData)
    {
		// The overlay is closed before the message is read.
		Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
        DungeonLiveRankMsg_8_57 msg = new DungeonLiveRankMsg_8_57();
        msg.read(receiveData.GetMemoryStream());
		
        Singleton<SurviveDungeonMode>.Instance.UpdateRank(msg.list);
    }

    internal void GetInfo()
    {
        MemoryStream stream = Module_8.write_8_56();
        AppNet.gameNet.send(stream);
		
    }

    internal void GetRank()
    {
        Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView(true, null);
		
        MemoryStream stream = Module_8.write_8_57();
        AppNet.gameNet.send(stream);
    }
}
}
