/*
 * Routes server messages for the robber treasure map to the client. NetListener binds module 139
 * bubble and reward commands, and module 4 map phase, forenotice and NPC commands, to handlers.
 * Each handler reads its message from the stream and hands it to RobberTreasureBattleMode, NpcMgr
 * or the map's balloon list. The two send methods write module 139 requests whose replies come
 * back through Fun_139_2 and Fun_139_4.
 */
using System.Collections.Generic;
using com.net;
using com.net.interfaces;
using System.IO;
using com.game.module.test;
using com.game;
using com.game.module.main;
using com.game.module.map;
using com.game.Public.Message;
using com.game.vo;
using Module_139 = Proto.Module_139;
using Proto;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class RobberTreasureBattleControl : BaseControl<RobberTreasureBattleControl>
{
    /// <summary>
    /// Calls the base first, so that its commands are bound before these are added.
    /// </summary>
    protected override void NetListener()
    {
        base.NetListener();
        AppNet.main.addCMD((ushort)Module_139.BUBBLE_BOSS_BUBBLE, Fun_139_1);
        AppNet.main.addCMD((ushort)Module_139.BUBBLE_BOSS_BUBBLE_CATCH, Fun_139_2);
        AppNet.main.addCMD((ushort)Module_139.BUBBLE_BOSS_HP_RATE_REWARDS, Fun_139_3);
        AppNet.main.addCMD((ushort)Module_139.BUBBLE_BOSS_GET_HP_RATE_REWARDS, Fun_139_4);
        AppNet.main.addCMD((ushort)Module_4.MAP_PHASE, Fun_4_58);
        AppNet.main.addCMD((ushort)Module_4.MAP_DUNGEON_FORENOTICE, Fun_4_63);
        AppNet.main.addCMD((ushort)Module_4.MAP_NPC_UPDATE, Fun_4_64);

    }

    #region 139_4
    /// <summary>
    /// Asks the server to claim the reward with this id; the reply is handled by Fun_139_4.
    /// </summary>
    public void Send_139_4(uint id)
    {
        MemoryStream stream = Module_139.write_139_4(id);
        AppNet.gameNet.send(stream);
    }
    /// <summary>
    /// On a nonzero code it shows the error and keeps the gift list unchanged. On success it
    /// removes the gift whose key equals the returned id, removing the robber entry from MainView
    /// only if such a gift was found. It then passes the list to UpdateGift, which shows the robber
    /// again while gifts remain.
    /// </summary>
    private void Fun_139_4(INetData receiveData)
    {
        BubbleBossGetHpRateRewardsMsg_139_4 msg = new BubbleBossGetHpRateRewardsMsg_139_4();
        msg.read(receiveData.GetMemoryStream());
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }
        PCustomDataType.PKeyValue temp = Singleton<RobberTreasureBattleMode>.Instance.giftId.Find(o => o.key == msg.id);
        if (temp != null)
        {
            Singleton<MainView>.Instance.DeleteRobber();
            Singleton<RobberTreasureBattleMode>.Instance.giftId.Remove(temp);
        }
        Singleton<RobberTreasureBattleMode>.Instance.UpdateGift(Singleton<RobberTreasureBattleMode>.Instance.giftId);
    }
    #endregion

    #region 139_3
    /// <summary>
    /// Replaces the whole gift list with the list from the server.
    /// </summary>
    private void Fun_139_3(INetData receiveData)
    {
        BubbleBossHpRateRewardsMsg_139_3 msg = new BubbleBossHpRateRewardsMsg_139_3();
        msg.read(receiveData.GetMemoryStream());
        Singleton<RobberTreasureBattleMode>.Instance.UpdateGift(msg.list);
    }
    #endregion

    #region 4_64
    private void Fun_4_64(INetData receiveData)
    {
        MapNpcUpdateMsg_4_64 msg = new MapNpcUpdateMsg_4_64();
        msg.read(receiveData.GetMemoryStream());
        // NpcMgr takes the NPC id as a string.
        Singleton<NpcMgr>.Instance.UpdateNPCState(msg.id.ToString(), msg.state);
    }
    #endregion

    #region 4_63
    private void Fun_4_63(INetData receiveData)
    {
        MapDungeonForenoticeMsg_4_63 msg = new MapDungeonForenoticeMsg_4_63();
        msg.read(receiveData.GetMemoryStream());
        Singleton<RobberTreasureBattleMode>.Instance.UpdateMapDungeonForenotice(msg);
    }
    #endregion

    #region 4_58
    private void Fun_4_58(INetData receiveData)
    {
        MapPhaseMsg_4_58 msg = new MapPhaseMsg_4_58();
        msg.read(receiveData.GetMemoryStream());
        Singleton<RobberTreasureBattleMode>.Instance.UpdateMapPhase(msg);
    }
    #endregion

    #region 139_2
    /// <summary>
    /// Reply to a balloon catch; a balloon missing from AppMap's list is ignored. The catching
    /// player sees the balloon fly to them, and everyone else sees it disposed.
    /// </summary>
    private void Fun_139_2(INetData receiveData)
    {
        BubbleBossBubbleCatchMsg_139_2 msg = new BubbleBossBubbleCatchMsg_139_2();
        msg.read(receiveData.GetMemoryStream());
        if (msg.code == 0)
        {
            BalloonDisplay balloon = AppMap.Instance.balloonList.Find(g => g.balloonID == msg.bubbleId);
            if (balloon != null)
            {
                if (msg.catchRole != MeVo.instance.Id)
                {
                    balloon.Dispose();
                }
                else
                {
                    balloon.FlyToMe();
                }
            }
        }
        else
        {
            ErrorCodeManager.ShowError(msg.code);
        }
    }
    #endregion

    #region 139_1
    /// <summary>
    /// The mode notifies listeners first and then spawns the balloons.
    /// </summary>
    private void Fun_139_1(INetData receiveData)
    {

        BubbleBossBubbleMsg_139_1 msg = new BubbleBossBubbleMsg_139_1();
        msg.read(receiveData.GetMemoryStream());
        Singleton<RobberTreasureBattleMode>.Instance.StartBubbleDrop(msg);
    }
    #endregion

    /// <summary>
    /// Reports a broken balloon by its id; the outcome arrives through Fun_139_2.
    /// </summary>
    public void SendBreakBalloonInfo(ushort id)
    {
        MemoryStream stream = Module_139.write_139_2(id);
        AppNet.gameNet.send(stream);
    }
}
