/*
 * Caches guild war protocol messages by type and exposes getters that fall back to defaults when
 * nothing is cached. Each UpdateMsg handler stores its message and calls DataUpdate with a code
 * that views compare against. Some handlers patch the cached 55_1 state message in place instead
 * of replacing it, so they expect a 55_1 to have arrived first. Live info updates also place a
 * looping scene effect at a fixed position, chosen by who holds the current map's point.
 * effectController keeps the one current effect, so each new one clears the old.
 */
using com.game;
using com.game.module.SystemData;
using System.Collections.Generic;
using com.game.vo;
using com.game.manager;
using com.game.data;
using com.game.module.effect;
using com.game.module.test;
using UnityEngine;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class FamilyWarModel : BaseMode<FamilyWarModel>
{
    private Proto.GuildWarStateMsg_55_1 cacheMsg_55_1;
    public Proto.GuildWarLiveInfoMsg_55_3 warInfo;
    private Proto.GuildWarApplyListMsg_55_8 cacheMsg_55_8;
    private Proto.GuildWarApplyGuildMsg_55_9 cacheMsg_55_9;
    private Proto.GuildWarRankMsg_55_10 cacheMsg_55_10;
    public Proto.GuildWarResultMsg_55_5 resultInfo;

    private EffectControler effectController;


    /// <summary>
    /// Codes passed to DataUpdate; listeners such as the apply view compare them by equality.
    /// </summary>
    public const int Update_55_1 = 0x00000010;
    public const int Update_55_8 = 0x00000080;
    public const int Update_55_9 = 0x00000090;
    public const int Update_55_10 = 0x000000A0;

    public const int Update_5_2 = 0x00000020;

    public const int UPDATE_INFO = 1;
    public const int UPDATE_APPLY = 2;
    public const int UPDATE_WAR_INFO = 3;
    public const int UPDATE_RESULT = 4;



    public override void Clear()
    {
        cacheMsg_55_1 = null;
        warInfo = null;
        resultInfo = null;
        cacheMsg_55_8 = null;
        cacheMsg_55_9 = null;
        ShowTips = false;
        base.Clear();
    }

    internal void UpdateMsg_55_1(Proto.GuildWarStateMsg_55_1 msg)
    {
        // Computed before the cache is overwritten. It detects a change from state 3 in the
        // previous message to state 2 in this one.
        bool isDay2Start = cacheMsg_55_1 != null && cacheMsg_55_1.state == 3 && msg.state == 2;

        cacheMsg_55_1 = msg;
        if (msg != null)
        {
            // In state 1 the tip shows when canJoin is 0; in any other state it shows when canJoin
            // is 1. For example, state 2 with canJoin 1 gives true.
            ShowTips = cacheMsg_55_1.state == 1 ? cacheMsg_55_1.canJoin == 0 : cacheMsg_55_1.canJoin == 1;
            DataUpdate(Update_55_1);

            // On that change, resets own score and advances the round on the cached live info, so
            // views see the new round without a full 55_3.
            if (isDay2Start && warInfo != null)
			{
                warInfo.score = 0;
                warInfo.round++;
                DataUpdate(UPDATE_WAR_INFO);
			}
        }
    }

    internal void UpdateMsg_55_11(Proto.GuildWarBetMsg_55_11 msg)
    {
		if (msg != null)
		{
            // Looks for the match with the same stage and round; if none is found, nothing changes
            // and no update is raised.
            var betInfo = cacheMsg_55_1.guildMatch.Find(x => x.stage == msg.stage && x.round == msg.round);
            if (betInfo != null)
			{
                betInfo.betStatus = msg.win;

                DataUpdate(Update_55_1);
            }
        }
    }

    internal void UpdateMsg_55_12()
    {
        cacheMsg_55_1.cheerOnStatus = 2;
        DataUpdate(Update_55_1);
    }
    public ushort GetGuildRank()
    {
        return cacheMsg_55_10 != null ? cacheMsg_55_10.rank : (ushort)0;
    }

    public uint GetGuildScore()
    {
        return cacheMsg_55_10 != null ? cacheMsg_55_10.score : 0;
    }

    public byte GetCurState()
    {
        // Without a cached state the current state reads as Day1.
        return cacheMsg_55_1 != null ? cacheMsg_55_1.state : (byte)Proto.GuildWarState.Day1;
    }

    public uint GetCurRanking()
    {
        return cacheMsg_55_1 != null ? cacheMsg_55_1.fightPointRank : 0;
    }
    public int GetCurArea()
    {
        return cacheMsg_55_1 != null ? cacheMsg_55_1.warZoneId : 0;
    }

    public int GetCheerStatus()
    {
        return cacheMsg_55_1 != null ? cacheMsg_55_1.cheerOnStatus : 0;
    }



    /// <summary>
    /// IsInApplyTime, IsInFightTime and IsInReadyTime all return true when no state is cached.
    /// </summary>
    public bool IsInApplyTime()
    {
        return cacheMsg_55_1 != null ? cacheMsg_55_1.state == (int)Proto.GuildWarState.Day1 : true;
    }

    public List<PCustomDataType.PGuildWarZone> GetAreaInfo()
    {
        // Returns the cached list itself when present, otherwise a new empty list.
        return cacheMsg_55_1 != null ? cacheMsg_55_1.warZone : new List<PCustomDataType.PGuildWarZone>();
    }



    public bool IsInFightTime()
    {
        return cacheMsg_55_1 != null ? cacheMsg_55_1.state == (int)Proto.GuildWarState.Day2 : true;
    }


    public bool IsInReadyTime()
    {
        return cacheMsg_55_1 != null ? cacheMsg_55_1.state == (int)Proto.GuildWarState.PreReady : true;
    }

    public byte GetCurTurn()
    {
        return cacheMsg_55_1 != null ? cacheMsg_55_1.stage : (byte)1;
    }

    public byte GetCurRound()
    {
        return cacheMsg_55_1 != null ? cacheMsg_55_1.round : (byte)1;
    }

    /// <summary>
    /// Remaining seconds equal endTime minus server time, clamped at 0. With endTime 1000 and time
    /// 940 it gives 60; at time 1010 it gives 0.
    /// </summary>
    public int GetEndTime()
    {
        int time = (int)(cacheMsg_55_1 != null ? cacheMsg_55_1.endTime : 0);
        time -= ServerTime.Instance.Timestamp;
        if (time < 0)
        {
            time = 0;
        }
        return time;
    }


    public bool CanJoin()
    {
        return cacheMsg_55_1 != null ? cacheMsg_55_1.canJoin == (int)Proto.GuildWarChoice.Alright : false;
    }

    public List<PCustomDataType.PGuildWarZoneGuildRank> GetCurGuildRank()
    {
        // Null when no rank message or no list has been received.
        return (cacheMsg_55_10 != null && cacheMsg_55_10.list != null) ? cacheMsg_55_10.list : null;
    }

    public List<PCustomDataType.PGuildWarMatch> GetGuildMatchList(byte turn)
    {
        if (cacheMsg_55_1 != null && cacheMsg_55_1.guildMatch != null)
        {
            // FindAll builds a new list of matches for this stage, which is empty if there are
            // none.
            List<PCustomDataType.PGuildWarMatch> list = cacheMsg_55_1.guildMatch.FindAll(x => x.stage == turn);
            return list;
        }
        return null;
    }

    public void UpdateMsg_55_2(Proto.GuildWarApplyMsg_55_2 msg)
    {
        if (cacheMsg_55_1 != null)
        {
            // A successful apply sets canJoin to 1, recomputes ShowTips with the same rule as
            // UpdateMsg_55_1, and copies in the rank and zone.
            cacheMsg_55_1.canJoin = 1;
            ShowTips = cacheMsg_55_1.state == 1 ? cacheMsg_55_1.canJoin == 0 : cacheMsg_55_1.canJoin == 1;
            cacheMsg_55_1.fightPointRank = msg.fightPointRank;
            cacheMsg_55_1.warZoneId = msg.warZoneId;
            DataUpdate(Update_55_1);
        }


    }

    internal void UpdateMsg_55_10(Proto.GuildWarRankMsg_55_10 msg)
    {
        cacheMsg_55_10 = msg;
        DataUpdate(Update_55_10);
    }

    //全量
    public void UpdateWarInfo(Proto.GuildWarLiveInfoMsg_55_3 msg)
    {
        // Replaces the whole live info and notifies before any effect work.
        warInfo = msg;
        DataUpdate(UPDATE_WAR_INFO);

        if (msg.totemInfo.Count == 0)
            return;

        // The point key is the map id's last decimal digit; map id 2013 gives key 3.
        uint currentId = MapParser.Instance.MapId % 10;
        uint currentState = warInfo.totemInfo.Find(o => o.key == currentId).val;
        // 战时显示点状态
        vp_Timer.In(1, () =>
        {
            // A holder value of 0 picks effect 10004, one equal to the own guildId picks 10005,
            // and any other value picks 10006.
            int effectId = currentState == 0 ? 10004 : currentState == MeVo.instance.guildId ? 10005 : 10006;
            EffectMgr.Instance.CreateMainEffect(effectId.ToString(), new Vector3(37.6f, 9.6f, 24), true, null, false, 0f, 0f,
            o =>
            {
                // Clears the previous effect before keeping the new one, so only one looping point
                // effect exists.
                if (effectController)
                {
                    effectController.Clear(true);
                    effectController = null;
                }
                effectController = o.GetComponent<EffectControler>();
                effectController.SetLoop(true);
            }, false, true, Priority.sceneEff);
        },null);
    }

    //单量
    public void UpdateSingleWarInfo(Proto.GuildWarLiveUpdateMsg_55_4 msg)
    {
        // Partial updates are ignored until full live info has been cached.
        if (warInfo == null)
            return;

        // Keys 1–3 are point holders, key 4 is own score, and keys above 4 are camp scores for
        // camp key-4; key 6 updates camp 2.
        for(int i=0;i< msg.info.Count; i++)
		{
            if (msg.info[i].key <= 3)
            {
                // 战时显示点状态
                if (msg.info[i].key == MapParser.Instance.MapId % 10)
				{
                    int effect = msg.info[i].val == 0 ? 10004 : msg.info[i].val == MeVo.instance.guildId ? 10005 : 10006;
                    vp_Timer.In(0, () =>
					{
                        EffectMgr.Instance.CreateMainEffect(effect.ToString(), new Vector3(37.6f, 9.6f, 24), true, null, false, 0f, 0f,
                            o =>
                            {
                                if (effectController)
                                {
                                    effectController.Clear(true);
                                    effectController = null;
                                }
                                effectController = o.GetComponent<EffectControler>();
                                effectController.SetLoop(true);
                            }, false, true, Priority.sceneEff);
                    },null);
				}

                warInfo.totemInfo.Find(o => o.key == msg.info[i].key).val = msg.info[i].val;

            }
            else if (msg.info[i].key > 4)
            {
                if (warInfo.guildInfo != null)
                {
                    // Scores for a camp not in guildInfo are dropped.
                    var info = warInfo.guildInfo.Find(o => o.camp == msg.info[i].key - 4);
                    if (info != null)
                        info.score = msg.info[i].val;
                }
            }
            else
            {
                // 我方积分
                warInfo.score = msg.info[i].val;
            }
        }

        // One notification is raised after all entries are applied.
        DataUpdate(UPDATE_WAR_INFO);
    }

    public void UpdateResult(Proto.GuildWarResultMsg_55_5 msg)
    {
        resultInfo = msg;

        DataUpdate(UPDATE_RESULT);
    }

    internal void UpdateMsg_55_8(Proto.GuildWarApplyListMsg_55_8 msg)
    {
        cacheMsg_55_8 = msg;
        DataUpdate(Update_55_8);
    }

    public List<PCustomDataType.PGuildWarApply> GetMemberApplyList()
    {
        return cacheMsg_55_8 != null ? cacheMsg_55_8.list : null;
    }

    internal void UpdateMsg_55_9(Proto.GuildWarApplyGuildMsg_55_9 msg)
    {
        cacheMsg_55_9 = msg;
        DataUpdate(Update_55_9);
    }

    public List<PCustomDataType.PGuildWarApply> GetGuildApplyList()
    {
        return cacheMsg_55_9 != null ? cacheMsg_55_9.list : null;
    }

    public string GetDjIcon(int index)
    {
        // Index 3 gives "dj_C"; other indices give "dj_" + (3-index), so 0 gives dj_3, 1 gives
        // dj_2 and 2 gives dj_1.
        string icon = index == 3 ? "dj_C" : "dj_" + (3 - index);
        return icon;
    }

    public string GetDjstr(int index)
    {
        // Maps indices 1 to 4 to letter grades; any other index gets fallback text.
        switch (index)
        {
            case 1:
                return "S";
            case 2:
                return "A";
            case 3:
                return "B";
            case 4:
                return "C";
            default:
                return "暂无";
        }
    }
}
