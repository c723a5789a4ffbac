/*
 * Holds the robber treasure map's client state and relays server messages to views. Phase,
 * forenotice, result and bubble messages are passed on through dataUpdatedWithParam with the codes
 * below. Bubble drops also spawn balloons, and giftId keeps the boss reward list that the control
 * updates.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using UnityEngine;
using subbleBossBubbleMsg = Proto.BubbleBossBubbleMsg_139_1;
using com.u3d.bases.display.vo;
using com.u3d.bases.display.character;
using com.game.manager;
using com.game;
using com.game.module.test;
using com.game.module.main;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class RobberTreasureBattleMode : BaseMode<RobberTreasureBattleMode>
{
    /// <summary>
    /// Event codes for dataUpdatedWithParam; views switch on these values.
    /// </summary>
    public const int UpdateResultReward = 1;
    public const int UpdateResultFail = 2;
    public const int UpdateResultSucc = 3;
    public const int UpdateTeamMemberInfo = 4;
    public const int DropBubbleInfo = 5;
    public const int DestroyBubbleInfo = 6;
    public const int UpdateMapPhaseInfo = 7;
    public const int UpdateMapDungeonForenoticeInfo = 8;

    private const uint mapId = 21001;//盗宝积分副本地图ID
    private SysMapVo robberTreasure;
    //boss血量下面的奖励ID
    public List<PCustomDataType.PKeyValue> giftId = new List<PCustomDataType.PKeyValue>();
    /// <summary>
    /// Loaded from the map data on first access and cached after that.
    /// </summary>
    public SysMapVo RobberMap
    {
        get
        {
            if (robberTreasure == null)
                robberTreasure = BaseDataMgr.instance.GetDataById<SysMapVo>(mapId);
            return robberTreasure;
        }
    }

    #region phase
    public void UpdateMapDungeonForenotice(Proto.MapDungeonForenoticeMsg_4_63 msg)
    {
        DataUpdateWithParam(UpdateMapDungeonForenoticeInfo, msg);
    }
    public void UpdateMapPhase(Proto.MapPhaseMsg_4_58 msg)
    {
        DataUpdateWithParam(UpdateMapPhaseInfo, msg);
    }

    #endregion


    #region updateHint
    internal void ResultFail()
    {
        DataUpdateWithParam(UpdateResultFail, null);
    }

    internal void ResultSuccuss()
    {
        DataUpdateWithParam(UpdateResultSucc, null);
    }

    #endregion

    #region BubbleBoss
    public void StartBubbleDrop(subbleBossBubbleMsg msg)
    {
        DataUpdateWithParam(DropBubbleInfo, msg);
        ShowBubble(msg.list);
    }
    /// <summary>
    /// Each bubble needs at least one entry in goodsList, since the first item's id is passed on.
    /// </summary>
    public void ShowBubble(List<PCustomDataType.PBubble> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            BalloonDrop(list[i].type, list[i].fromX, list[i].fromY, new Vector3(list[i].toX * 0.2f, list[i].toY * 0.2f, 0), list[i].bubbleId, list[i].goodsList[0].id, list[i].startTime, list[i].speed, list[i].disappearTime);
        }
    }
    /// <summary>
    /// Keeps the given list itself, not a copy. An empty list leaves the robber entry as it is.
    /// </summary>
    public void UpdateGift(List<PCustomDataType.PKeyValue> id)
    {
        giftId = id;
        if (giftId.Count > 0)
        {
            Singleton<MainView>.Instance.ShowRobber();
        }
    }
    /// <summary>
    /// The start point is the centre of grid cell (x, y) at 0.2 units per cell: x = 10 gives (10 +
    /// 0.5) * 0.2 = 2.1. The target pos is scaled without the half-cell offset, so toX = 10 gives
    /// 2.0.
    /// </summary>
    private void BalloonDrop(uint color, uint x, uint y, Vector3 pos, ushort id, uint goodsid, uint startTime, uint speed, uint tod)
    {
        float a = (x + 0.5f) * 0.2f;
        float b = (y + 0.5f) * 0.2f;
        Vector3 v = new Vector3(a, b, 0);
        DisplayCreater.CreateBalloon(new DisplayVo()
        {
            Type = 1200,
            Name = "Balloon : " + color,
            X = v.x,
            Y = v.y
        }, pos, color, id, goodsid, startTime, speed, tod, true);
    }

    #endregion

    #region BubbleDestroy
    /// <summary>
    /// Forwards the catch message to listeners under DestroyBubbleInfo.
    /// </summary>
    public void DestroyBubble(Proto.BubbleBossBubbleCatchMsg_139_2 msg)
    {
        DataUpdateWithParam(DestroyBubbleInfo, msg);
    }
    #endregion
}
