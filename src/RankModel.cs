/*
 * Caches the latest ranking reply for each ranking type, plus a like flag. It tells listeners
 * which of the two changed by passing UPDATE_INFO or UPDATE_WORKSHIP_INFO to DataUpdate.
 */
using System.Collections.Generic;
using Proto;
using com.game.module.test;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class RankModel : BaseMode<RankModel> {
    public const int UPDATE_INFO = 255;
    public const int UPDATE_WORKSHIP_INFO = 1;
    private bool isWorship;
    Dictionary<ushort, RankInfoMsg_20_1> dic = new Dictionary<ushort, RankInfoMsg_20_1>();
    public override void Clear()
    {
        ClearRankDic();
        base.Clear();
    }

    public void ClearRankDic()
    {
        dic.Clear();
    }

    public void UpdateMsg_20_1(RankInfoMsg_20_1 msg)
    {
     
        // A newer reply for the same type replaces the older one, so at most one message per type
        // is kept.
        if (dic.ContainsKey(msg.type))
        {
            dic[msg.type] = msg;
        }
        else
        {
            dic.Add(msg.type, msg);
        }
        DataUpdate(UPDATE_INFO);
    }

    public override bool ShowTips { get { return isWorship; } }
    public void UpdateRankWorkShipInfo(byte val)
    {
        // A zero byte sets the flag, which ShowTips then reports.
        isWorship = val == 0;

        DataUpdate(UPDATE_WORKSHIP_INFO);
    }

    public bool HasData(ushort type)
    {
        return dic.ContainsKey(type);
    }

    public int GetMyPos(ushort type)
    {
        if (dic.ContainsKey(type))
        {
            return dic[type].pos;
        }

        return 0;
    }

    public int GetRankMaxNum(ushort type)
    {
        if (dic.ContainsKey(type))
        {
            return dic[type].info != null ? dic[type].info.Count : 0;
        }

        return 0;
    }

    public PCustomDataType.PRank GetRankData(ushort type, int index)
    {
        if (dic.ContainsKey(type) && dic[type].info != null)
        {
            // index is zero-based while pos starts at 1, so index 0 finds the entry with pos 1;
            // the result is null when no entry matches.
            return dic[type].info.Find(x => x.pos == (index + 1));
        }

        return null;
    }
}
