/*
 * Holds client-side state for a gold-mining feature: the player's own miner (quality, wish,
 * remaining time, count), the helper list and pending rewards. Server messages arrive through the
 * Update and Start methods. Each of these overwrites the relevant fields and then calls DataUpdate
 * with one of the integer codes below so listeners can refresh. UpdateMyMiner(MinerInfoMsg_151_1)
 * loads the full snapshot, including HelpersInfo and RewardList, and later messages adjust parts
 * of it. Query helpers derive a MinerState and clip names from these fields.
 */
using com.game.Public.Confirm;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using UnityEngine;
using XLua;

[Hotfix]
public class GoldMinerModel : BaseMode<GoldMinerModel> {
    /// <summary>
    /// Event codes passed to DataUpdate. Each handler below raises exactly one, except the upgrade
    /// handler, which may raise two.
    /// </summary>
    public const int UpdateMyMinerInfo = 1;
    public const int MyMinerFinishInfo = 4;
    public const int UpdateHireMinersInfo = 3;
    public const int StartMinerInfo = 2;
    public const int UpdateHelpListInfo = 6;
    public const int UpdateMySelfRemainTime = 8;
    public const int UpdateRewardTimes = 7;
    public const int UpdateMyHelpInfo = 5;
    public const int UPDATE_UP_LVL = 9;

    public const uint MaxQuality = 4;

    /// <summary>
    /// Looks up the VIP privilege row with type 27 for the player's current VIP level and parses
    /// its value. With no matching row the cap falls back to 3, and uint.Parse throws if the value
    /// is not numeric.
    /// </summary>
    public uint MaxMinerSum {
      get {
            var tempData = BaseDataMgr.instance.GetItem<SysVipDroitVo>(x => {
                return x.type == 27 && x.vip == MeVo.instance.vip;
            });
            return tempData != null ? uint.Parse(tempData.value) : 3;
        }
    }


    Proto.MinerInfoMsg_151_1 m_myMinerInfo = null;
    public Proto.MinerInfoMsg_151_1 MyMinerInfo {
        get {
            return m_myMinerInfo;
        }
        set {
            m_myMinerInfo = value;
        }
    }

    public byte MyMinersQuality {
        get;
        set;
    }

    public uint MinerWish {
        get;
        set;
    }

    public int MyRemainTime {
        get;
        set;
    }

    public List<PMinerInfo> HelpersInfo {
        get;
        set;
    }

    public uint HelpRewardTimes {
        get;
        set;
    }

    public uint MinerSum {
        get;
        set;
    }

    /// <summary>
    /// True only while MinerSum equals the cap, e.g. cap 3 and count 3. StartMiner decrements
    /// MinerSum, so after one start this turns false.
    /// </summary>
    public bool IsFirstMiner {
        get {
            return MinerSum == MaxMinerSum;
        }
    }

    public bool IsMaxQuality {
        get {
            return MyMinersQuality == MaxQuality;
        }
    }

    public List<PKeyValue> RewardList = new List<PKeyValue>();

    public uint IsAid { get; set; }

    public void UpdateMyHelpObjInfo()
    {
        IsAid = 1;
        DataUpdate(UpdateMyHelpInfo);
    }

    public override bool ShowTips {
        get {
            return RewardList.Count > 0;
        }
    }
    
    /// <summary>
    /// Reads only the first entry of minerInfo, so an empty list throws. GetMyMinerState compares
    /// MyRemainTime against the server timestamp, so it holds an end time.
    /// </summary>
    public void UpdateMySelfReaminTime(MinerLeaguerDigOreMsg_151_6 msg)
    {
        MyRemainTime = (int)msg.minerInfo[0].remainTime;
        DataUpdate(UpdateMySelfRemainTime);
    }

    public void UpdataMyHelpList(MinerLeaguerDigOreMsg_151_6 msg)
    {
        if (HelpersInfo == null)
        {
            HelpersInfo = new List<PMinerInfo>();
        }

        // Upserts by roleId: an existing helper with the same roleId is replaced at its index;
        // otherwise the entry is appended.
        if (HelpersInfo.Count > 0)
        {
            PMinerInfo helpinfo = HelpersInfo.Find((g) => { return g.roleId == msg.minerInfo[0].roleId; });
            if (helpinfo == null)
            {
                HelpersInfo.Add(msg.minerInfo[0]);
            }
            else
            {
                HelpersInfo[HelpersInfo.IndexOf(helpinfo)] = msg.minerInfo[0];
            }
        }
        else{
            HelpersInfo.Add(msg.minerInfo[0]);
        }
        DataUpdate(UpdateHelpListInfo);
    }

    public void UpdataMyHelpList(ulong roleid)
    {
        // The entry is removed only while GoldMinerView is open, but the update event is raised
        // either way.
        if (Singleton<GoldMinerView>.Instance.IsOpened)
        {
            if (HelpersInfo != null && HelpersInfo.Count > 0)
            {
                var helpinfo = HelpersInfo.Find((g) => { return g.roleId == roleid; });
                if (helpinfo != null)
                {
                    HelpersInfo.Remove(helpinfo);
                }
            }
        }
        
        
        DataUpdate(UpdateHelpListInfo);
    }

    public void StartMiner(MinerDigOreMsg_151_2 msg)
    {
        IsAid = msg.isAid;
        MyRemainTime = (int)msg.remainTime;
        // No guard against zero; MinerSum is a uint, so decrementing 0 wraps to uint.MaxValue.
        MinerSum--;
        DataUpdate(StartMinerInfo);
    }

    public void UpdateHelpRewardTimes(MinerAssistSuccessMsg_151_7 msg)
    {
        // The guard keeps the uint count at zero instead of wrapping.
        if (HelpRewardTimes > 0)
        {
            HelpRewardTimes--;
        }
        DataUpdate(UpdateRewardTimes);
    }

    public void UpdateMyMiner(MinerUpMinersMsg_151_3 msg)
    {
        MyMinersQuality = msg.minerQuality;
        MinerWish = msg.minerWish;
        DataUpdate(UpdateHireMinersInfo);
        // UPDATE_UP_LVL is raised only when isSucc is 1, after UpdateHireMinersInfo.
        if (msg.isSucc == 1)
            DataUpdate(UPDATE_UP_LVL);
    }

    public void UpdateMyMiner(MinerInfoMsg_151_1 msg)
    {
        IsAid = msg.isAid;
        m_myMinerInfo = msg;
        MinerSum = msg.count;
        MyMinersQuality = msg.minerQuality;
        MyRemainTime = (int)msg.remainTime;
        HelpRewardTimes = msg.sum;
        // Assigns the message's list references, so later upserts and removals change those same
        // list objects.
        HelpersInfo = msg.minerInfo;
        MyMinerInfo = msg;
       
        RewardList = msg.rewardList;

        DataUpdate(UpdateMyMinerInfo);
    }

    public void UpdateMyMinerState(MinerRewardMsg_151_4 msg)
    {
        // Zeroing the time makes GetMyMinerState skip Doing; with rewards present it then reports
        // Finish.
        MyRemainTime = 0;
        RewardList = msg.rewardList;
       
        DataUpdate(MyMinerFinishInfo);
    }

    public string GetEmployBtnTip()
    {
        if (IsFirstMiner)
        {
            return "雇佣矿工";
        }
        else
        {
            return "刷新";
        }
    }

    /// <summary>
    /// Each of the three named states gets its own idle clip, and any other value gets the fourth.
    /// </summary>
    public string GetBoxIdelState(MinerState state)
    {
        switch (state)
        {
            case MinerState.Notthing:
                return "idel_01";
            case MinerState.Doing:
                return "idel_02";
            case MinerState.Finish:
                return "idel_03";
            default :
                return "idel_04";
        }
    }
    public string GetBoxPlayState(MinerState state)
    {
        switch (state)
        {
            case MinerState.Notthing:
                return "attack1";
            case MinerState.Doing:
                return "attack2";
            case MinerState.Finish:
                return "attack3";
            default:
                return "attack4";
        }
    }
    public byte GetMyMinerState()
    {
        // Reports Doing while the stored end time is still ahead of server time; otherwise Finish
        // if rewards are waiting, else Notthing. A null RewardList throws here, unlike in
        // GetRewardCoin.
        if (MyRemainTime > ServerTime.Instance.Timestamp)
        {
            return (byte)MinerState.Doing;
        }
        else
        {
            if (RewardList.Count > 0)
            {
                return (byte)MinerState.Finish;
            }
            else
            {
                return (byte)MinerState.Notthing;
            }
        }
    }
    /// <summary>
    /// The coin amount comes from the first reward entry only; a null or empty list yields 0.
    /// </summary>
    public uint GetRewardCoin()
    {
        if (RewardList != null && RewardList.Count > 0)
        {
            return RewardList[0].val;
        }
        return 0;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    public uint GetIndexByQuanlity(uint quanlity)
    {
        return quanlity;
        
    }
}
