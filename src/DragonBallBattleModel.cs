/*
 * Holds dragon-ball battle state, chiefly the indices of collected balls. Each server event is
 * forwarded to listeners through DataUpdateWithParam with one of the codes defined here. Success
 * and failure notices are delayed by vp_Timer for ShowSuccussTime and ShowFailTime seconds.
 * DragonMap lazily loads and caches the map data for id 17001.
 */
using System.Collections.Generic;
using System;
using System.Net.Sockets;
using System.Security.Policy;
using com.game.module.test;
using Proto;
using com.game.data;
using UnityEngine;
using com.game.manager;
using PCustomDataType;


/// <summary>
/// Marked for xLua hotfixing with the Stateless flag.
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class DragonBallBattleModel : BaseMode<DragonBallBattleModel>
{
    /// <summary>
    /// 初始化收集的龙珠个数
    /// </summary>
    public const int InitDragonBallNum = 6;

    // collected dragon ball indexes
    public System.Collections.Generic.List<ushort> m_balls = new System.Collections.Generic.List<ushort>();

    /// <summary>
    /// 更新团队成员状态
    /// </summary>
    /// <param name="dungeonList"></param>
    public void UpdateTeamMember(List<PTeamDungeon> dungeonList)
    {
        DataUpdateWithParam(UpdateTeamMemberInfo, dungeonList);
    }

    /// <summary>
    /// 结算奖励界面
    /// </summary>
    public const int UpdateResultReward = 1;

    /// <summary>
    /// 结算失败
    /// </summary>
    public const int UpdateResultFail = 2;

    /// <summary>
    /// 更新当前龙珠
    /// </summary>
    public const int UpdateOneDragonBall = 3;

    /// <summary>
    /// 收集齐七种龙珠
    /// </summary>
    public const int UpdateDragonSucc = 4;

    /// <summary>
    /// 清除龙珠数据
    /// </summary>
    public const int ClearDragonBallInfo = 5;

    /// <summary>
    /// 更新团队成员状态
    /// </summary>
    public const int UpdateTeamMemberInfo = 7;

    public GoodsRewardPopUpMsg_5_21 m_msgReward;


    /// <summary>
    /// 奖励
    /// </summary>
    /// <param name="msg"></param>
    public void ResultReward(GoodsRewardPopUpMsg_5_21 msg)
    {
        m_msgReward = msg;
        DataUpdateWithParam(UpdateResultReward, msg);
    }

    /// <summary>
    /// 失败
    /// </summary>
    public void ResultFail()
    {
        // ShowFailTime has no initializer, so unless it is set the delay is 0 seconds.
        vp_Timer.In(ShowFailTime, delegate ()
        {
            DataUpdateWithParam(UpdateResultFail);
        });
    }

    /// <summary>
    /// 更新当前龙珠
    /// </summary>
    /// <param name="msg"></param>
    public void UpdateOneDragon(DragonBallSnatchDragonBallUpdateMsg_138_3 msg)
    {
        // Duplicate indices are skipped, but listeners are notified either way.
        if (!m_balls.Contains(msg.ballIndex))
        {
            m_balls.Add(msg.ballIndex);
        }

        DataUpdateWithParam(UpdateOneDragonBall, msg.ballIndex);
    }

    /// <summary>
    /// 奖励显示多长时间 单位秒
    /// </summary>
    public int ShowSuccussTime = 3;

    /// <summary>
    /// 结算 获取召唤神龙的面板
    /// </summary>
    internal void ResultSuccuss()
    {
        vp_Timer.In(ShowSuccussTime, delegate ()
        {
            DataUpdateWithParam(UpdateDragonSucc);
        });
    }

    /// <summary>
    /// 失败显示时长
    /// </summary>
    public int ShowFailTime;


    public DragonBallBattleModel()
    {
    }

    SysMapVo dragonMap = null;

    public SysMapVo DragonMap
    {
        get
        {
            if (dragonMap == null)
            {
                const uint mapId = 17001;
                // The result is cached. If the lookup returns null, it is retried on the next
                // call.
                return dragonMap = BaseDataMgr.instance.GetDataById<SysMapVo>(mapId);
            }
            return dragonMap;
        }
    }

    /// <summary>
    /// 清除龙珠个数
    /// </summary>
    public void ClearDragonBall()
    {
        m_balls.Clear();

        DataUpdateWithParam(ClearDragonBallInfo);
    }



    public void InitDragonBallInfo(DragonBallSnatchDragonBallMsg_138_2 msg)
    {
        // Adopts the message's list itself, so later additions through UpdateOneDragon also change
        // that list.
        m_balls = msg.ballIndex;

        // Notifies with InitDragonBallNum, whose value 6 is the code listeners receive here.
        DataUpdateWithParam(InitDragonBallNum, msg.ballIndex);
    }

}
