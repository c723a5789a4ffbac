/*
 * Keeps the latest boss info message and owner id from the server and answers queries about
 * attempts, boss state and whether a boss can be challenged. Every info update stores the message
 * and recomputes ShowTips, which is true when any configured boss of group 4 passes IsCan and the
 * tip has not been clicked. It then raises DataUpdate with UPDATE_BLOODBOSS_INFO. SetClicked hides
 * the tip until Clear resets the clicked flag. Config rows are SysBossFight entries from
 * BaseDataMgr filtered on group 4.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.game.manager;
using PCustomDataType;
using com.game.data;
using Proto;
using com.game.module.test;
using com.game.module.SystemData;
using com.game.vo;
using com.game.Public.Message;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.module.Blood;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class BloodBossModel : BaseMode<BloodBossModel>
{
    /// <summary>
    /// Stays null until the first message arrives; the getters then fall back to 0 or null.
    /// </summary>
    private AbyssBossInfoMsg_163_1 bossInfo;
    private ulong belongerId;

    public const int UPDATE_BLOODBOSS_INFO = 0;
    public const int UPDATE_BLOODBOSS_BELONGER = 1;

    private uint costGoodsId = 0;//持有物品ID
    /// <summary>
    /// Once set, CalculteTipsState keeps ShowTips false until Clear resets it.
    /// </summary>
    bool clicked = false;
    public const int maxTimes = 1000;
    /// <summary>
    /// True only while UpdateBloodBossInfo runs, so it is true during both DataUpdate calls that
    /// method triggers and false afterwards.
    /// </summary>
    public bool isNumAdd;
    public uint GetCostGoodsId()
    {
        if (costGoodsId == 0)//代表没有初始化
        {
            SysMiscClient sysMiscClient = BaseDataMgr.instance.GetDataById<SysMiscClient>(1041);
            // If the config row is missing, costGoodsId stays 0 and the lookup is tried again on
            // the next call.
            if (sysMiscClient != null)
                costGoodsId = sysMiscClient.num[0][2];
        }

        return costGoodsId;
    }

    public override void Clear()
    {
        isNumAdd = false;
        clicked = false;
        ShowTips = false;
        base.Clear();
    }

    public void UpdateBloodBossInfo(AbyssBossInfoMsg_163_1 msg)
    {
        isNumAdd = true;//策划需求，只要重新刷新就可以进来取最大值
        if (bossInfo != null && msg != null)
        {
            if (bossInfo.remainTimes < msg.remainTimes)
            {
                isNumAdd = true;
            }
        }
        bossInfo = msg;
        // CalculteTipsState raises its own DataUpdate, so each message reaches listeners as
        // UPDATE_BLOODBOSS_INFO twice.
        CalculteTipsState();
        DataUpdate(UPDATE_BLOODBOSS_INFO);
        isNumAdd = false;
    }

    public void SetClicked()
    {
        // Acts only while the tip is showing, so repeated clicks raise no further updates.
        if (ShowTips)
        {
            clicked = true;
            ShowTips = false;
            DataUpdate(UPDATE_BLOODBOSS_INFO);
        }
    }

    public ulong GetBelongerID()
    {
        return belongerId;
    }

    public void BloodLvUp()
    {
        CalculteTipsState();
    }

    public int GetBuyTimes()
    {
        return bossInfo != null ? bossInfo.buyTimes : 0;
    }

    public ushort GetRemainTimes()
    {
        return (ushort)(bossInfo != null ? bossInfo.remainTimes : 0);
    }

    public uint GetMyFouceAndAliveBossId()
    {
        if (bossInfo != null && bossInfo.bossInfo != null)
        {
            foreach (var item in bossInfo.bossInfo)
            {
                // Returns the first boss in message order that has rebornTime 0 and is marked as
                // focused; returns 0 if there is none.
                if (item.rebornTime == 0 && Singleton<BossRemindMode>.Instance.GetFouceState(BossRemindMode.BossType.BloodBoss, item.bossId))
                {
                    return item.bossId;
                }
            }
        }
        return 0;
    }

    #region 血池特权逻辑

    private void CalculteTipsState()
    {
        List<SysBossFight> curList = GetCurList();
        ShowTips = false;
        foreach (var item in curList)
        {
            if (IsCan(item.monster) && !clicked)
            {
                ShowTips = true;
                // The first boss that qualifies is enough to show the tip.
                break;
            }
        }
        DataUpdate(UPDATE_BLOODBOSS_INFO);
    }

    public SysBossFight GetNextBloodFloorCfg(uint floor)
    {
        // For example, floor 3 yields the group 4 row with floor 4, or null if there is no such
        // row.
        return BaseDataMgr.instance.GetItem<SysBossFight>(x => x.floor == floor + 1 && x.group == 4);
    }

    public List<SysBossFight> GetCurList()
    {
        return BaseDataMgr.instance.GetBossFightList(4);
    }

    public uint FristBloodBossCopyLimitBloodLv()
    {
        List<SysBossFight> list = BaseDataMgr.instance.GetBossFightList(4);
        List<uint> enterlv = new List<uint>();
        // Collects the distinct enter levels and returns the lowest. For example, levels 50, 40,
        // 50 give [50, 40], which sorts to [40, 50] and returns 40. The config list must not be
        // empty, since enterlv[0] is read without a check.
        for (int i = 0; i < list.Count; i++)
        {
            if (!enterlv.Contains(list[i].enter))
            {
                enterlv.Add(list[i].enter);
            }
        }
        enterlv.Sort();
        return enterlv[0];
    }

    public PBossSimple GetBossInfo(uint bossId)
    {
        if (bossInfo == null || bossInfo.bossInfo == null) return null;
        return bossInfo.bossInfo.Find(x => x.bossId == bossId);
    }

    public void UpdateBelonger(ulong belongerId)
    {
        this.belongerId = belongerId;
        DataUpdate(UPDATE_BLOODBOSS_BELONGER);
    }

    public bool IsCanEnter(uint bossId)
    {
        PBossSimple info = GetBossInfo(bossId);
        // rebornTime is in seconds and the server time is in milliseconds divided by 1000. For
        // example, rebornTime 1000 at 999500 ms gives 1000 - 999 = 1, so the boss is not yet
        // enterable.
        if (info != null && (info.rebornTime - ServerTime.GetMilliSecond() / 1000L) <= 0)
        {
            SysBossFight data = BaseDataMgr.instance.GetItem<SysBossFight>(x => x.monster == bossId && x.group == 4);
            // A config row for the boss must exist, because data is used without a null check. The
            // player's level and total equip score must reach the row's thresholds.
            if (data.enter <= MeVo.instance.Level && data.score <= Singleton<BloodMode>.Instance.GetAllEquipScore())
            {
                // Remaining attempts or at least one cost item in the bag both allow entry.
                return GetRemainTimes() > 0 || Singleton<GoodsMode>.Instance.GetGoodsNum(Singleton<BloodBossModel>.Instance.GetCostGoodsId()) > 0;
            }
        }
        return false;
    }

    public bool IsCan(uint bossId)
    {
        // Unlike IsCanEnter, cost items are not counted here. With no attempts left the result is
        // false, and a boss missing from the message counts as challengeable.
        bool remainTimesEnough = GetRemainTimes() > 0;
        bool everResult = false;
        if (remainTimesEnough)
        {
            PBossSimple info = GetBossInfo(bossId);
            if (info != null)
            {
                    bool canFight = (info.rebornTime - ServerTime.GetMilliSecond() / 1000L) <= 0;
                    bool lvEnough = false;
                if (canFight)
                {
                    SysBossFight data = BaseDataMgr.instance.GetItem<SysBossFight>(x => x.monster == bossId && x.group == 4);
                    lvEnough = data.enter <= MeVo.instance.Level;
                    everResult = lvEnough && (data.score <= Singleton<BloodMode>.Instance.GetAllEquipScore());
                }
                return everResult;
            }
            else
            {
                everResult = true;
            }
        }
        return everResult;
    }

    #endregion
}
