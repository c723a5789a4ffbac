/*
 * Holds the boss-reminder state shared with BossRemindControl and the views. It keeps the latest
 * 136_1 focus reply per boss type, the latest drop log and a one-shot first-show gate.
 * OnBossInfoInit counts down five tracked boss types. Once all have reported, it sets fristShow
 * and asks the control to schedule the first popup. Clear restores everything so the cycle can run
 * again.
 */
using Com.Game.Module.Role;
using com.game.utils;
using Proto;
using System;
using System.Collections.Generic;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using com.game.vo;
using com.u3d.bases.debug;
using com.game.module.WorldLeader;
using com.game.module.map;
using Assets.Scripts.com.game.module.Blood;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class BossRemindMode : BaseMode<BossRemindMode>
{
    /// <summary>
    /// Values are cast to and from byte for protocol messages and for the SysBossFight group field,
    /// so declaration order fixes the numbers: None is 0 and GuildBoss is 7.
    /// </summary>
    public enum BossType
    {
        None,
        WorldLeader,
        BossHome,
        WorldBoss,
        BloodBoss,
        DarkBoss,
        ZorkDoor,
        GuildBoss,
    }

    /// <summary>
    /// Codes passed to DataUpdate let listeners tell a log refresh from a focus refresh.
    /// </summary>
    public const int UPDATE_LOG = 1;
    public const int Update = 0;

    public bool fristShow;

    public Dictionary<BossType, BossFocusInfoMsg_136_1> dic = new Dictionary<BossType, BossFocusInfoMsg_136_1>();

    public List<PCustomDataType.PBossLog> logList = new List<PCustomDataType.PBossLog>();

    private bool bossInfoOK;

    /// <summary>
    /// Types still waiting for their first info. BossHome and WorldBoss are not tracked.
    /// </summary>
    private List<BossType> bossInfoList = new List<BossType>()
    {
        BossType.WorldLeader,
        BossType.BloodBoss,
        BossType.DarkBoss,
        BossType.ZorkDoor,
        BossType.GuildBoss
    };

    /// <summary>
    /// Removing a type that is already gone or was never listed changes nothing. When the list
    /// empties, the first-show step fires once; bossInfoOK then blocks repeats until Clear.
    /// </summary>
    public void OnBossInfoInit(BossType type)
    {
        if (!bossInfoOK)
        {
            if (bossInfoList.Contains(type))
            {
                bossInfoList.Remove(type);
            }
            if (bossInfoList.Count == 0)
            {
                bossInfoOK = true;
                fristShow = true;

                Singleton<BossRemindControl>.Instance.FristShow();
            }
        }
    }

    public override void Clear()
    {
        bossInfoOK = false;
        // The list is rebuilt rather than emptied, so the same five types must report again.
        bossInfoList = new List<BossType>()
        {
            BossType.WorldLeader,
            BossType.BloodBoss,
            BossType.DarkBoss,
            BossType.ZorkDoor,
            BossType.GuildBoss
        };

        fristShow = false;
        dic.Clear();
        base.Clear();
    }

    public void UpdateLog(List<PCustomDataType.PBossLog> list)
    {
        logList = list;
        DataUpdate(UPDATE_LOG);
    }

    /// <summary>
    /// Each boss type keeps only its latest reply.
    /// </summary>
    public void UpdateMsg_136_1(BossFocusInfoMsg_136_1 msg)
    {
        if (dic.ContainsKey((BossType)msg.type))
        {
            dic[(BossType)msg.type] = msg;
        }
        else
        {
            dic.Add((BossType)msg.type, msg);
        }

        DataUpdate(Update);
    }

    public void Boot()
    {
    }

    private void OnSecondEvent()
    {
    }

    /// <summary>
    /// For ZorkDoor and GuildBoss, any non-empty list counts as focused and bossId is ignored. For
    /// other types, the boss id must appear in the stored list. A type with no reply is never
    /// focused.
    /// </summary>
    public bool GetFouceState(BossType type, uint bossId)
    {
        if (dic.ContainsKey(type))
        {
            if (type == BossType.ZorkDoor || type == BossType.GuildBoss)
            {
                return dic[type].list != null && dic[type].list.Count > 0;
            }
            else
            {
                BossFocusInfoMsg_136_1 msg = dic[type];
                if (msg.list != null)
                {
                    return msg.list.IndexOf(bossId) != -1;
                }
            }
        }

        return false;
    }

}
