/*
 * Holds the client-side guild boss state filled from server messages: current boss id and state,
 * the guild ranking, cheer counters and the last battle result. Each Update method stores its
 * message fields and raises DataUpdate with its own code, which views such as GuildBossBattleView
 * use to decide what to redraw. IsOpen also derives a per-boss state from the config schedule and
 * server time for bosses other than the current one.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Core;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using Proto;

namespace Com.Game.Module.Guild.GuildBoss
{
public class GuildBossMode : BaseMode<GuildBossMode>
{
    /// <summary>
    /// Update codes passed to DataUpdate and compared by listeners.
    /// </summary>
    public readonly byte UPDATE_BOSS_INFO = 1;
    public readonly byte UPDATE_BOSS_RANK = 2;
    public readonly byte UPDATE_BOSS_CHEER = 3;
    public readonly byte UPDATE_BOSS_RESULT = 4;

    public List<PCustomDataType.PFamilyBossRank> rankList = new List<PCustomDataType.PFamilyBossRank>();

    private byte _state;
    /// <summary>
    /// The setter remaps server values: 0 is stored as 1, 1 as 0, and 2 as 2. Any other value
    /// leaves the previous state unchanged.
    /// </summary>
    public byte state
    {
        get
        {
            return _state;
        }
        set
        {
            switch (value)
            {
                case 0:
                    _state = 1;
                    break;
                case 1:
                    _state = 0;
                    break;
                case 2:
                    _state = 2;
                    break;
                default:
                    break;
            }

        }
    }
    public uint bossId;
    public byte bossHp;

    private int _myFamilyRank;
    /// <summary>
    /// Rank 0 means not ranked and returns a fixed text label instead of the number.
    /// </summary>
    public string myFamilyRank
    {
        get
        {
            if (_myFamilyRank == 0)
            {
                return "未上榜";
            }
            return _myFamilyRank.ToString();
        }
    }
    public ushort myFamilyMember;
    public ushort sumInspire;
    public ushort remainInspire;
    public ushort maxInspire;
    public FamilyBossResultMsg_161_5 CurResultData;

    /// <summary>
    /// state is set before UpdateShowTips because the tip flag reads it.
    /// </summary>
    public void UpdateBossInfo(FamilyBossInfoMsg_161_1 msg)
    {
        state = msg.state;
        bossId = msg.bossId;
        bossHp = msg.bossHp;
        _myFamilyRank = msg.myFamilyRank;
        myFamilyMember = msg.myFamilyMember;
        rankList = msg.rankList;
        UpdateShowTips();
        DataUpdate(UPDATE_BOSS_INFO);
    }
    /// <summary>
    /// For the server's current boss, the stored state is returned. For any other boss, the state
    /// comes from today's schedule: before the start it is NotOpen, inside the window OpeningDie,
    /// and after the end Die.
    /// </summary>
    public GuildBossState IsOpen(SysFamilyBoss vo)
    {
        if (vo.id == GuildBossMode.Instance.bossId)
        {
            return (GuildBossState)GuildBossMode.Instance.state;
        }
        DateTime curDate = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
        DateTime openDate = new DateTime(curDate.Year, curDate.Month, curDate.Day, (int)vo.start_hour, (int)vo.start_min, 0);
        if (curDate >= openDate)
        {
            // End time is the start time plus last_time seconds. For example, a start at 20:40
            // with last_time 1800 gives min = 30 + 40 = 70, which overflows, so hour = 20 + 0 + 1
            // = 21 and the end is 21:10.
            uint min = vo.last_time % 3600 / 60 + vo.start_min;
            bool overflow = min >= 60;
            uint hour = overflow ? vo.start_hour + vo.last_time / 3600 + min / 60 : vo.start_hour + vo.last_time / 3600;
            DateTime endDate = new DateTime(curDate.Year, curDate.Month, curDate.Day, (int)hour, (int)(min % 60), 0);
            if (curDate < endDate)
            {
                if (vo.id != GuildBossMode.Instance.bossId)
                {
                    return GuildBossState.OpeningDie;
                }
                return GuildBossState.Opening;
            }
            return GuildBossState.Die;
        }
        return GuildBossState.NotOpen;
    }

    //通过今日开启时间判断出正在进行中的boss
    public uint GetMyFouceAndAliveBossId()
    {
        List<SysFamilyBoss> list = BaseDataMgr.instance.GetDataListByType<SysFamilyBoss>();
        if (list != null)
        {
            foreach (SysFamilyBoss vo in list)
            {
                if (IsOpen(vo) == GuildBossState.Opening)
                    return vo.id;
            }
        }
        return 0;
    }

    public void UpdateBossRank(FamilyBossSceneRankMsg_161_2 msg)
    {
        _myFamilyRank = msg.myFamilyRank;
        myFamilyMember = msg.myFamilyMember;
        rankList = msg.rankList;
        DataUpdate(UPDATE_BOSS_RANK);
    }

    public void UpdateBossCheerInfo(FamilyBossSceneInspireMsg_161_3 msg)
    {
        sumInspire = msg.sumInspire;
        remainInspire = msg.remainInspire;
        maxInspire = msg.maxInspire;
        DataUpdate(UPDATE_BOSS_CHEER);
    }

    public void UpdateBossCheer()
    {
        MessageManager.Show("助威成功",MessageManager.ShowType.NORMAL);
    }

    /// <summary>
    /// Overwrites the guild rank with the final rank and keeps the whole message for the result
    /// panel and the reward animation.
    /// </summary>
    public void UpdateBossResult(FamilyBossResultMsg_161_5 msg)
    {
        _myFamilyRank = msg.rank;
        CurResultData = msg;
        DataUpdate(UPDATE_BOSS_RESULT);
    }


    /// <summary>
    /// The tip shows only when state is 0 (which is server value 1 after the remap), the guild boss
    /// function is unlocked, and the player belongs to a guild.
    /// </summary>
    void UpdateShowTips()
    {
        ShowTips = state == 0
            && OpenLevelLimitManager.CheckOpenState((int)FUNCTION_OPEN.GUILD_BOSS, false)
            && MeVo.instance.guildId > 0;
    }

}
}
