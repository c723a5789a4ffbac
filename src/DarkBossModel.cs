/*
 * Holds client-side state for the dark boss feature: the boss list from the server, remaining
 * entry count, the player's own assist record and count, the pairs of other players' assist links,
 * and the latest kill log. Each Update method is fed a server message, stores it and raises one of
 * the numbered codes through DataUpdate or DataUpdateWithParam, so subscribed views can refresh.
 * Query methods read that stored state and return 0 or false while nothing has arrived yet. After
 * UpdateDarkBossInfo, DarkBossInfo and the cached message share one list, so focus and reborn
 * edits are seen through both.
 */
using com.game;
using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;

using com.game.manager;
using com.game.data;
using Proto;
using com.game.vo;
using com.u3d.bases.display.character;
using com.game.utils;
using com.game.module.Experience;
using com.game.module.SystemData;
using Com.Game.Module.Role;
using com.u3d.bases.display;
using com.game.Public.Message;
using Assets.Scripts.com.game.module.Tips;

/*
 * 黑暗神殿信息数据
 */

public class DarkBossModel : BaseMode<DarkBossModel>
{
    /// <summary>
    /// Event codes passed to DataUpdate or DataUpdateWithParam; listeners branch on these values,
    /// so each must stay distinct.
    /// </summary>
    public const int Update_DarkBossInfo = 1;
    public const int Update_BossHP = 2;
    public const int Update_BuyEnterNum = 3;
    public const int Update_BossReborn = 4;
    public const int Update_BossFocus = 5;
    public const int Update_RemanTimes = 6;
    public const int UPDATE_ASSIST_INFO = 7;
    public const int UPDATE_ASSIST_COUNT = 8;
    public const int UPDATE_OTHER_ASSIST_INFO = 9;
    public const int UPDATE_LOG = 10;
    //当前怪物击杀 日志
    public List<PBossLog> logList = new List<PBossLog>();
    /// <summary>
    /// Null until the first UpdateAssistInfo call; every reader treats null as not assisting, with
    /// a zero id and zero cooldown.
    /// </summary>
    private DarkBossAssistInfoMsg_157_9 myAssistInfo;
    private DarkBossAssistCountMsg_157_7 myAssistCount;
    public List<PDarkBoss> DarkBossInfo = new List<PDarkBoss>();
    /// <summary>
    /// Last full boss-list message; kept for the buy count and the focus lookup, and its info list
    /// is the same object as DarkBossInfo.
    /// </summary>
    private DarkBossInfoMsg_157_1 cacheMsg;
    private bool isAutoTarget;
    /// <summary>
    /// 剩余进入次数
    /// </summary>
    public byte RemanTimes;

    public int AssistCD
    {
        get
        {
            if(myAssistInfo != null)
            {
                // cd is an absolute server timestamp and the result is seconds left, clamped at
                // zero: cd 1000 at time 970 gives 30, and at time 1010 gives 0.
                int cd = (int)myAssistInfo.cd - ServerTime.Instance.Timestamp;
                return cd > 0 ? cd : 0;
            }
            return 0;
        }
    }

    /// <summary>
    /// Only edits the cooldown of an existing assist record; with no record yet the value is
    /// dropped.
    /// </summary>
    public void UpdateMsg_157_8(uint cd)
    {
        if (myAssistInfo != null)
        {
            myAssistInfo.cd = cd;
        }
    }

    public bool IsAutoTarget
    {
        get
        {
            return isAutoTarget;
        }
        set
        {
            isAutoTarget = value;
            // Turning auto-targeting off also clears the player's current attack target.
            if (!isAutoTarget)
            {
                AppMap.Instance.me.SetAttackRole(null);
            }
        }
    }

    /// <summary>
    /// 获取我是否有某个已关注的在线的BOSS
    /// </summary>
    /// <returns>ID</returns>
    public uint GetMyFouceAndAliveBossId()
    {
        if (cacheMsg != null && cacheMsg.info != null)
        {
            // Returns the first boss in message order that has hp left, no pending refresh time
            // and is marked focused in BossRemindMode; 0 means none.
            foreach (PDarkBoss boss in cacheMsg.info)
            {
                if (boss.hp > 0 && boss.refreshTime == 0 &&
                    Singleton<BossRemindMode>.Instance.GetFouceState(BossRemindMode.BossType.WorldLeader, boss.bossId))
                {
                    return boss.bossId;
                }
            }
        }
        return 0;
    }

    public DarkBossAssistCountMsg_157_7 MyAssistCount
    {
        get
        {
            return myAssistCount;
        }
    }

    public void UpdateLog(List<PBossLog> logList)
    {
        this.logList = logList;
        this.DataUpdate(UPDATE_LOG);
    }

    /// <summary>
    /// 与我不是同组时 不显示
    /// </summary>
    /// <param name="display"></param>
    /// <returns></returns>
    public bool IsNotMyGroup(ActionDisplay display)
    {
        // A pet is resolved to its master, so pets follow their owner's visibility; any other
        // display keeps roleId 0 and ends up returning true.
        ulong roleId = 0;
        RoleDisplay role = null;
        if(display is RoleDisplay)
        {
            role = display as RoleDisplay;
        }
        if(display is PetDisplay)
        {
            role = display.petVo.MasterDisplay;
        }
        if(role != null)
        {
            roleId = role.ID;
        }
        if (roleId != 0UL)
        {
            ulong assistId = Singleton<DarkBossModel>.Instance.GetMyAssitId();
            // Returns false for the role stored as my assist id, or for a role whose paired id is
            // that same id or my own id; in those cases the player's attack target is dropped if
            // it points at that role.
            if (assistId == roleId)
            {
                if(AppMap.Instance.me.AttackRoleDis == role)
                {
                    AppMap.Instance.me.SetAttackRole(null);
                }
                return false;
            }
            ulong beassitId = Singleton<DarkBossModel>.Instance.GetBeAssistId(roleId);
            if (beassitId != 0UL)
            {
                if (beassitId == assistId || beassitId == AppMap.Instance.me.ID)
                {
                    if (AppMap.Instance.me.AttackRoleDis == role)
                    {
                        AppMap.Instance.me.SetAttackRole(null);
                    }
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// 剩余协助次数
    /// </summary>
    /// <returns></returns>
    public int GetAssistCount()
    {
        if(MyAssistCount == null)
        {
            return 0;
        }
        return MyAssistCount.count;
    }

    /// <summary>
    /// 我的协助信息
    /// </summary>
    public DarkBossAssistInfoMsg_157_9 MyAssistInfo
    {
        get
        {
            return myAssistInfo;
        }
    }

    /// <summary>
    /// 协助状态
    /// </summary>
    /// <returns></returns>
    public bool IsInAssist()
    {
        return MyAssistInfo != null && MyAssistInfo.state == 1;
    }

    /// <summary>
    /// 获取被协助ID
    /// </summary>
    /// <returns></returns>
    public ulong GetMyAssitId()
    {
        return MyAssistInfo != null ? MyAssistInfo.assistId : 0UL;
    }

    /// <summary>
    /// 是否显示别人战斗
    /// </summary>
    /// <param name="roleId"></param>
    /// <returns></returns>
    public bool IsShowFight(ulong roleId)
    {
        if(GetMyAssitId() != 0UL)
        {
            return false;
        }
        if(AppMap.Instance.me.ID == roleId)
        {
            return false;
        }
        ulong assitId = Singleton<DarkBossModel>.Instance.GetBeAssistId(roleId);
        if(assitId == AppMap.Instance.me.ID)
        {
            return false;
        }
        return true;
    }

    private uint costGoodsId;
    /// <summary>
    /// 消耗物品id
    /// </summary>
    /// <returns></returns>
    public uint GetCostGoodId()
    {
        // Zero doubles as not loaded: the config row is read lazily, cached once found, and
        // retried on each call while it stays absent.
        if (costGoodsId == 0)
        {
            SysMiscClient data = BaseDataMgr.instance.GetDataById<SysMiscClient>(1039u);
            if (data != null)
            {
                costGoodsId = data.num[0][2];
            }
        }
        return costGoodsId;
    }


    public void UpdateAssistInfo(DarkBossAssistInfoMsg_157_9 info)
    {
        myAssistInfo = info;
        DataUpdate(UPDATE_ASSIST_INFO);
    }

    List<ulong> otherAssistListIds;
    Dictionary<ulong, ulong> otherAssistDic;
    /// <summary>
    /// 这个人是否在协助状态
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool OtherIsAssistState(ulong id)
    {
        if(otherAssistListIds != null)
        {
            return otherAssistListIds.IndexOf(id) != -1;
        }
        return false;
    }

    /// <summary>
    /// 被谁协助
    /// </summary>
    /// <param name="assistId"></param>
    /// <returns></returns>
    public ulong GetBeAssistId(ulong assistId)
    {
        ulong id = 0UL;
        if (otherAssistDic != null)
        {
            otherAssistDic.TryGetValue(assistId, out id);
        }
        return id;
    }

    public void UpdateOtherAssistState(List<ulong> ids)
    {
        if (ids != null)
        {
            // Both tables are rebuilt from scratch on each non-null list; a null list leaves the
            // previous contents but still raises the event.
            if(otherAssistDic == null)
            {
                otherAssistDic = new Dictionary<ulong, ulong>();
            }
            else
            {
                otherAssistDic.Clear();
            }
            if(otherAssistListIds == null)
            {
                otherAssistListIds = new List<ulong>();
            }
            else
            {
                otherAssistListIds.Clear();
            }
            // The flat list is read as consecutive pairs: the item at an even position is stored
            // as the value and the next item as the key, so [A, B, C, D] maps B to A and D to C.
            // Dictionary.Add throws if a key repeats within one list.
            for(int i = 0; i < ids.Count; i = i + 2)
            {
                ulong assistId = ids[i + 1];
                ulong beassitId = ids[i];
                otherAssistListIds.Add(assistId);
                otherAssistDic.Add(assistId, beassitId);
            }
        }
        DataUpdate(UPDATE_OTHER_ASSIST_INFO);
    }

    public void UpdateAssistCount(DarkBossAssistCountMsg_157_7 msg)
    {
        myAssistCount = msg;
        DataUpdate(UPDATE_ASSIST_COUNT);
    }

    public override bool ShowTips
    {
        get
        {
            // Tips show only when the panel is open for the player and there is either an entry
            // left or a nonzero cached count of the cost item.
            return OpenLevelLimitManager.CheckOpenState(PanelConst.NUM_497_DARKBOSS, false) && (RemanTimes > 0 || CostItemNum != 0);
        }
    }

    public uint CostItemNum;
    public void UpdateCostItemNum(bool update)
    {
        // With false nothing changes, so CostItemNum keeps its last value until a call with true
        // recounts the bag.
        if(update)
        {
            uint num = Singleton<GoodsMode>.Instance.getGoodsCountInBag(GetCostGoodId());
            // A rise in the bag count resets ExperienceMode's isShowed flag before the new count
            // is stored.
            if(num > CostItemNum)
            {
                Singleton<ExperienceMode>.Instance.isShowed = false;
            }
            CostItemNum = num;
        }
    }

    public void UpdateRemanTimes(byte remanTimes)
    {
        RemanTimes = remanTimes;
        DataUpdate(Update_RemanTimes);
    }
    public int GetBuyTimes()
    {
        int num;
        if (cacheMsg != null)
        {
            num = cacheMsg.buyTimes;
        }
        else
        {
            num = 0;
        }
        return num;
    }
    public void UpdateDarkBossInfo(DarkBossInfoMsg_157_1 msg)
    {
        // Assigning msg.info rather than copying it is what lets later focus and reborn edits show
        // through cacheMsg as well.
        cacheMsg = msg;
        RemanTimes = msg.remanTimes;
        DarkBossInfo = msg.info;
        DataUpdate(Update_DarkBossInfo);
    }

    public uint GetBossIdByMap(uint mapId)
    {
        var dataList = BaseDataMgr.instance.GetDataListByType<SysBossFight>();
        // Takes the first config row of group 5 whose map matches; 0 is returned when none does.
        SysBossFight data = dataList.Find((SysBossFight o) => {return o.group == 5 && o.map == mapId;});
        if (data == null)
            return 0;
        return data.unikey;
    }

    public void UpdateBossFocus(DarkBossFocusMsg_157_2 msg)
    {
        // opType 1 marks the boss as focused; any other value clears the flag.
        bool isFocus = msg.opType == 1;
        PDarkBoss boss = DarkBossInfo.Find(g => { return g.bossId == msg.bossId; });
        boss.isFocus = isFocus;
        DataUpdateWithParam(Update_BossFocus, boss);
    }
    public void UpdateBuyEnterNum(DarkBossBuyTimesMsg_157_4 msg)
    {
        RemanTimes = (byte)msg.remanTimes;
        DataUpdate(Update_BuyEnterNum);
    }
    public void UpdateBossReborn(DarkBossNotifyRebornMsg_157_3 msg)
    {
        PDarkBoss boss = DarkBossInfo.Find(g => { return g.bossId == msg.bossId; });
        // An unknown boss id is ignored and raises no event.
        if (boss != null)
        {
            // A reborn boss has its refresh time cleared and its hp set to the full value from the
            // message; a focused one also opens the reminder through GoodsMindUseView.
            boss.refreshTime = 0;
            boss.hp = msg.hpFull;
            if(boss.isFocus)
            {
                Singleton<GoodsMindUseView>.Instance.OpenBoss(boss.bossId);
            }
            DataUpdateWithParam(Update_BossReborn, boss);
        }
    }
}
