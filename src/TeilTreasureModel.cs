using System.Collections.Generic;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using Proto;

/// <summary>
/// The treasure event's state: whether it is open and who opened it, the VIP level needed to open
/// it and the title it gives, the player's weekly score, whether the player joined, each path
/// box's state (0 not reached, 1 can be claimed, 2 claimed) and each task's completions (val, and
/// type > 0 when its reward waits). Views redraw on UPDATE_INFO (all), UPDATE_BOX (boxes) and
/// UPDATE_JOIN (joined). TeilTreasureControl fills it from the server's answers.
/// </summary>
public class TeilTreasureModel : BaseMode<TeilTreasureModel>
{
    public const int UPDATE_BOX = 250;
    public const int UPDATE_JOIN = 251;
    public const int UPDATE_INFO = 255;

    public string Opener = string.Empty;
    public uint VipLimit;
    public uint Title;

    public bool opened;
    public bool joined;
    public uint score;
    /// <summary>
    /// Server time at which the score resets.
    /// </summary>
    public uint resetTime;
    public Dictionary<uint, byte> boxStates = new Dictionary<uint, byte>();
    public Dictionary<uint, PKvt> completeTimes = new Dictionary<uint, PKvt>();

    public void UpdateInfo(TeilTreasureInfoMsg_165_1 msg)
    {
        opened = msg.opened;
        Opener = msg.opener;
        VipLimit = msg.vipLimit;
        Title = msg.title;
        joined = msg.joined;
        score = msg.score;
        resetTime = msg.resetTime;
        boxStates.Clear();
        msg.boxes.ForEach(x => boxStates[x.key] = (byte)x.val);
        completeTimes.Clear();
        msg.tasks.ForEach(x => completeTimes[x.key] = x);
        DataUpdate(UPDATE_INFO);
    }

    /// <summary>
    /// The player opened the event for the whole server.
    /// </summary>
    public void UpdateOpened()
    {
        opened = true;
        Opener = MeVo.instance.Name;
        DataUpdate(UPDATE_INFO);
    }

    public void UpdateJoined()
    {
        joined = true;
        DataUpdate(UPDATE_JOIN);
    }

    public void UpdateBox(uint id)
    {
        boxStates[id] = 2;
        DataUpdate(UPDATE_BOX);
    }

    /// <summary>
    /// A task's score taken: its reward no longer waits and the week's score is the new total.
    /// </summary>
    public void UpdateTask(uint id, uint total)
    {
        PKvt info = GetCompleteTimesInfo(id);
        if (info != null)
        {
            info.type = 0;
        }
        score = total;
        DataUpdate(UPDATE_INFO);
    }

    public bool IsOpened()
    {
        return opened;
    }

    public bool Joined()
    {
        return joined;
    }

    public uint GetScore()
    {
        return score;
    }

    /// <summary>
    /// Seconds until the score resets, 0 once passed.
    /// </summary>
    public int CD()
    {
        int left = (int)resetTime - ServerTime.Instance.Timestamp;
        return left > 0 ? left : 0;
    }

    public byte BoxState(uint id)
    {
        byte state;
        boxStates.TryGetValue(id, out state);
        return state;
    }

    public PKvt GetCompleteTimesInfo(uint id)
    {
        PKvt info;
        completeTimes.TryGetValue(id, out info);
        return info;
    }

    /// <summary>
    /// The red dot: a box can be claimed or a task's reward waits.
    /// </summary>
    public override bool ShowTips
    {
        get
        {
            foreach (byte state in boxStates.Values)
            {
                if (state == 1)
                {
                    return true;
                }
            }
            foreach (PKvt info in completeTimes.Values)
            {
                if (info.type > 0)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
