/*
 * Holds the client state of a seven-day carnival activity, built from server messages 146_1 (full
 * info), 146_2 (task reward taken) and 146_3 (star reward taken), and answers config lookups for
 * CarnivalView. Each message stores itself, updates the star count and sometimes the current day.
 * The MyStar setter pushes the new score straight into the view. Assigning CurDay also recomputes
 * curStage. Changes reach the view through DataUpdate codes. The tips state is recomputed lazily
 * from two dirty flags, which ChangeCheckState and the reward messages set.
 */
using Assets.Scripts.com.game.consts;
using com.game.data;
using System;
using System.Collections.Generic;
using System.Linq;
using com.game.manager;
using com.game.module.SystemData;
using com.game.Public.Message;
using XLua;
using com.game.module.test;
using com.u3d.bases.display.character;
using com.game.utils;
using Proto;
using com.u3d.bases.display;
using com.u3d.bases.display.controler;
using com.game.module.Guide;
using UnityEngine;

[Hotfix(Flag = HotfixFlag.Stateless)]
public class CarnivalModel : BaseMode<CarnivalModel>
{
    /// <summary>
    /// Codes passed to DataUpdate; CarnivalView's handler reacts to 2, 3 and 5.
    /// </summary>
    public const int UPDATE_CARNIVAL_INFO = 1;
    public const int UPDATE_CARNIVAL_TASKREWARD = 2;
    public const int UPDATE_CARNIVAL_STARREWARD = 3;
    public const int CHECK_CARNIVAL_OPEN = 4;
    public const int UPDATE_CURDAY_TASK = 5;
    /// <summary>
    /// Days in one stage; a CurDay above this counts as outside the activity in UpdateCarnivalInfo
    /// and CheckHaveTaskReward.
    /// </summary>
    public readonly int Day = 7;
    /// <summary>
    /// 1 for days up to 7, otherwise 2; set only through the CurDay setter.
    /// </summary>
    public uint curStage;
    private uint curDay;

    public Proto.ActCarnivalInfoMsg_146_1 msg146_1;
    public Proto.ActCarnivalRewardMsg_146_2 msg146_2;
    public Proto.ActCarnivalStarRewardMsg_146_3 msg146_3;
    private uint myStar;
    private bool isOpen;
    /// <summary>
    /// ActIsOpen needs both this and isOpen to be true.
    /// </summary>
    public bool isEnd = true;

    public bool _needCheckTaskRewardTips = false;
    public bool _needCheckStarTips = false;

    private bool _showTips = false;

    private List<uint> specialType = new List<uint>() { 1, 13, 34, 31 };

    /// <summary>
    /// The argument is looked up as a SysCarnival id (CarnivalTaskItem passes a task id); a
    /// configured progress of 1 makes the item show progress as 0/1 or 1/1.
    /// </summary>
    public bool IsSpecialType(uint type)
    {
        SysCarnival sysCarnival = BaseDataMgr.instance.GetDataById<SysCarnival>(type);
        return sysCarnival.progress == 1;
    }

    public bool ActIsOpen
    {
        get
        {
            return isOpen && isEnd;
        }
        // Writes only isOpen, so reading ActIsOpen back can still give false when isEnd is false.
        set
        {
            isOpen = value;
        }
    }

    public uint MyStar
    {
        get
        {
            return myStar;
        }

        // Every assignment also refreshes the view's score label and score reward items.
        set
        {
            myStar = value;
            Singleton<CarnivalView>.Instance.UpdateMyScore(myStar);
        }
    }

    /// <summary>
    /// The task check runs first, and a hit clears the star flag and returns true. Otherwise a
    /// pending star check tests both reward kinds. With neither flag set, the last cached result is
    /// returned.
    /// </summary>
    public override bool ShowTips
    {
        get
        {
            if (_needCheckTaskRewardTips)
            {
                _needCheckTaskRewardTips = false;
                _showTips = CheckHaveTaskReward();

                if (_showTips)
                {
                    _needCheckStarTips = false;
                    return _showTips;
                }
            }

            if (_needCheckStarTips)
            {
                _needCheckStarTips = false;
                _showTips = CheckHaveStarReward() || CheckHaveTaskReward();
            }

            return _showTips;
        }
    }

    public void ChangeCheckState()
    {
        _needCheckStarTips = true;
        _needCheckTaskRewardTips = true;
    }
    // 当前显示第几日任务
    public uint CurDay
    {
        get { return curDay; }
        // Example: assigning 9 sets curStage to 2.
        set
        {
            curDay = value;
            curStage = GetActiviteStage(curDay);
        }
    }

    /// <summary>
    /// Day of the selected day toggle, written by CarnivalView and used to rebuild that day's task
    /// list after a task reward.
    /// </summary>
    public uint CurTogDay
    {
        get;set;
    }

    /// <summary>
    /// 更新当前选中信息
    /// </summary>
    public void UpdateCurDayInfo(Proto.ActCarnivalInfoMsg_146_1 msg)
    {
        // Unlike UpdateCarnivalInfo, this leaves the view closed and raises UPDATE_CURDAY_TASK
        // instead.
        msg146_1 = msg;
        MyStar = msg.star;
        CurDay = msg.openDays;
        ChangeCheckState();
        DataUpdate(UPDATE_CURDAY_TASK);
    }

    public void UpdateCarnivalInfo(Proto.ActCarnivalInfoMsg_146_1 msg)
    {
        msg146_1 = msg;
        MyStar = msg.star;
        CurDay = msg.openDays;

        // The message, stars and day are stored even when the day is past 7 and the view is not
        // opened.
        if (Day < CurDay)
        {
            MessageManager.Show("不在活动期间",MessageManager.ShowType.NORMAL);
            return;
        }
        ChangeCheckState();
        if (!Singleton<CarnivalView>.Instance.IsOpened)
        {
            Singleton<CarnivalView>.Instance.OpenView();
        }
    }

    public void UpdateCarnivalInfo(Proto.ActCarnivalRewardMsg_146_2 msg)
    {
        msg146_2 = msg;
        MyStar = msg.star;
        _needCheckTaskRewardTips = true;
        DataUpdate(UPDATE_CARNIVAL_TASKREWARD);
    }

    public void UpdateCarnivalInfo(Proto.ActCarnivalStarRewardMsg_146_3 msg)
    {
        msg146_3 = msg;
        // Star rewards are tracked by appending to the 146_1 list, so a 146_1 message must have
        // arrived first.
        msg146_1.starRewarded.Add(msg.starId);
        _needCheckStarTips = true;
        DataUpdate(UPDATE_CARNIVAL_STARREWARD);
    }

    /// <summary>
    /// 这是是为了服务器在过0点的自动检查调用
    /// </summary>
    /// <param name="msg"></param>
    public void CheckCarnivalState(Proto.ActCarnivalInfoMsg_146_1 msg)
    {
        msg146_1 = msg;
        MyStar = msg.star;
        CurDay = msg.openDays;

        // Open only while endTime is later than server time and the day is in 1..7.
        ActIsOpen = (int)msg.endTime - ServerTime.Instance.Timestamp > 0 && CurDay > 0 && CurDay <= Day;
        ChangeCheckState();
    }
    /// <summary>
    /// 获取当前活动的任务列表
    /// </summary>
    /// <returns></returns>
    public List<SysCarnival> GetCarnivalVoByDay(uint curDay)
    {
        return BaseDataMgr.instance.GetDataListByType<SysCarnival>().FindAll(g=>g.days == curDay);
    }
    /// <summary>
    /// 获取当前活动的积分兑换奖励列表
    /// </summary>
    /// <returns></returns>
    public SysCarnivalReward GetCarnivalModel()
    {
        // Picks the reward with the most stars in the current stage, or null if the stage has
        // none; among equal star values, the stable sort keeps the last one in config order.
        var cur = BaseDataMgr.instance.GetDataListByType<SysCarnivalReward>();
        List< SysCarnivalReward> modelVos = new List< SysCarnivalReward>();
        modelVos = cur.FindAll(g => g.act == curStage);
        modelVos = modelVos.OrderBy(g=>g.stars).ToList();
        return modelVos.Count > 0 ? modelVos[modelVos.Count - 1] : null;
    }

    public List<SysCarnivalReward> GetCarnivalReward()
    {
        return BaseDataMgr.instance.GetDataListByType<SysCarnivalReward>().FindAll(g => g.act == curStage);
    }

    public uint GetActiviteStage(uint curDay)
    {
        // Example: 7 gives stage 1, 8 gives stage 2; 0 also gives stage 1.
        return curDay <= 7 ? 1u : 2;
    }

    public void CreateModel(byte type, uint modelID)
    {
        // Both bundle paths are built from modelID alone; type is not used here.
        string materalStr = "Model/Monster/" + modelID + "/FBX/Materials/" + modelID + "00.assetbundle";
        string callPath = "Model/Monster/" + modelID + "/Model/" + modelID + ".assetbundle";


        // 加载Object
        BatchLoader.LoadUnit(callPath, materalStr, LoadCallBall, Priority.UIObj);
    }

    /// <summary>
    /// The last loaded model; a new load destroys the previous one before handing the new one to
    /// the view.
    /// </summary>
    GameObject display = null;
    private void LoadCallBall(GameObject obj, Texture texture, bool repTexture)
    {
        if (display != null)
        {
            GameObject.Destroy(display);
        }
        display = obj;
        Singleton<CarnivalView>.Instance.SetModel(obj);
    }

    public string GetModelPath(byte type, uint modelId)
    {
        switch (type)
        {
            // Types 1, 2 and 4 share the monster bundle path; any other type yields an empty
            // string.
            case 1:
            case 2:
            case 4:
                {
                    return "Model/Monster/" + modelId + "/Monster/" + modelId + ".assetbundle";
                }
        }
        return string.Empty;
    }


    public bool CheckIsCollect(uint starID)
    {
        // Entries in starRewarded are star thresholds, the same values as SysCarnivalReward.stars.
        return msg146_1.starRewarded.Contains(starID);
    }

    public string UpdateEndTime()
    {
        return TimeUtil.GetTimeDdHhmm3((int)Singleton<CarnivalModel>.Instance.msg146_1.endTime - ServerTime.Instance.Timestamp);
    }
    public bool CheckRedPointState(uint day)
    {
        // True when any task configured for that day has server state 2 (ready to collect); tasks
        // missing from the server list are skipped.
        var carivals = BaseDataMgr.instance.GetDataListByType<SysCarnival>().FindAll(g=>g.days == day);
        for (int i = 0; i < carivals.Count; i++)
        {
            var c = msg146_1.list.Find(act => act.id == carivals[i].id);
            if (c == null)
                continue;
            if(c.state == 2)
            {
                return true;
            }
        }
        return false;
    }


    public bool CheckHaveTaskReward()
    {
        if (CurDay <= 0 || curDay > Day)
            return false;
        // Any collectable task whose configured day is not later than the current day counts.
        var item = msg146_1.list.Find(g => g.state == 2 && !(BaseDataMgr.instance.GetDataById<SysCarnival>(g.id).days > curDay));
        return item != null;
    }

    /// <summary>
    /// 检查是否有奖励可以领取
    /// </summary>
    /// <returns></returns>
    public bool CheckHaveStarReward()
    {
        List<SysCarnivalReward> modelVos = GetCarnivalReward();
        // A reward counts when its threshold has been reached and is not yet in starRewarded;
        // example: 120 stars with thresholds 100 and 150 unclaimed finds the 100 reward.
        var item = modelVos.Find(g => g.stars <= MyStar && !msg146_1.starRewarded.Contains(g.stars));
        return item != null;
    }
}
