/*
 * Decides whether a feature id is unlocked for the player and can show a message explaining why it
 * is not. CheckOpenState caches each computed answer in one of two static dictionaries. IsOpen
 * does the real work: ids 414 and 430 are judged by job-related models, and other ids are checked
 * against their SysGuideLimitVo record for server-open day, VIP level, player level and required
 * task. Cached answers persist until ClearCloseDic, ClearOpenDic or ClearDicData is called.
 */
using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using game.module.Alchemy.Reborn;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.module.login;
using com.game.module.Task;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class OpenLevelLimitManager : MonoBehaviour
{
    public enum OpenLevelLimitType { RECYCLE = 560 }
    //开启状态字典
    public static Dictionary<int, bool> OpenDic = new Dictionary<int, bool>();
    //未开启状态字典
    public static Dictionary<int, bool> closeDic = new Dictionary<int, bool>();
	/// <summary>
	/// The result is inverted compared with CheckOpenState: true means the player is still below
	/// the required level. It returns false when there is no record or the record ID differs, and
	/// it always shows the error when blocked.
	/// </summary>
	public static bool checkLeveByGuideLimitID(int id,int playerLevel){
		bool state = false;
		SysGuideLimitVo guideLimitVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)id);
		if (guideLimitVo != null && guideLimitVo.ID == id && playerLevel < guideLimitVo.lvl) {
			state = true;
			string tips = string.Format(LanguageManager.GetWord ("OpenLevelLimitManager.levelLimit"),(guideLimitVo.lvl+""));
			MessageManager.ShowError (tips);
		} 
		return state;
	}
	
	/// <summary>
	/// 获取要开启的功能状态
	/// </summary>
	/// <param name="id">功能id</param>
	/// <param name="isShowTips">是否提拾信息</param>
	/// <returns></returns>
	public static bool CheckOpenState(int id,bool isShowTips=false)
    {
		 float dd = Time.realtimeSinceStartup;		
		if (OpenDic.ContainsKey (id)) {				
			return true;
		} 
		// For a cached closed id, IsOpen runs again only to show its tip. That result is
		// discarded, so an id that has since opened still reports false until closeDic is cleared.
		if (closeDic.ContainsKey (id)) {
			if(isShowTips){
				IsOpen (id, isShowTips);
			}			
			return false;
		} 
		// Both dictionaries were checked above, so each Add inserts a new key and the id lands in
		// exactly one dictionary.
		bool state = IsOpen (id,isShowTips);
		if (state) {
			OpenDic.Add (id, true);
		} else {
			closeDic.Add (id, false);
		}
		return state;
    }
    /// <summary>
    /// 清除关闭字典
    /// </summary>
    public static void ClearCloseDic()
    {
        closeDic.Clear();
    }
    /// <summary>
    /// 清除开启字典
    /// </summary>
    public static void ClearOpenDic()
    {
        OpenDic.Clear();
    }
    /// <summary>
    /// 清除字典
    /// </summary>
    public static void ClearDicData()
    {
        ClearCloseDic();
        ClearOpenDic();
    }
    /// <summary>
    /// 计算结果
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private static bool IsOpen(int id,bool isShowTips = false)
    {
        // An id with no SysGuideLimitVo record counts as open.
        bool state = true;
        // These two ids skip the table entirely and depend only on their model flags.
        if (id == 414)
        {
            if (Singleton<SubJobSkillModel>.Instance.IsChangeJob)
            {
                return true;
            }
            else
            {
                if(isShowTips)
                    MessageManager.ShowError("请完成副职相关任务开启副职");
                return false;
            }
        }
        else if (id == 430)
        {
            if (Singleton<ChangeJobTaskModel>.Instance.IsChangeJobState)
            {
                return true;
            }
            else
            {
                if(isShowTips)
                    MessageManager.ShowError("请先接取转职任务");
                return false;
            }
        }
        SysGuideLimitVo guideLimitVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)id);
        if (guideLimitVo != null)
        {
            // Checks run in order: server day, then VIP, then level and task. Only the first
            // failing check returns and shows its tip. For example, a record with day 3 on server
            // day 2 fails here even if VIP and level are met.
            if (guideLimitVo.day > Singleton<LoginMode>.Instance.serverOpenedDay)
            {
                if (isShowTips)
                {
                    MessageManager.Show(string.Format("开服第{0}天开启", guideLimitVo.day), MessageManager.ShowType.NORMAL);
                }
                return false;
            }
			if (MeVo.instance.vip < guideLimitVo.vip)
			{
				if (isShowTips)
				{
					MessageManager.Show(string.Format("VIP{0}级开启", guideLimitVo.vip), MessageManager.ShowType.NORMAL);
				}
				return false;
			}
            state = CheckOpenStateByCondition(guideLimitVo.lvl, guideLimitVo.taskid, isShowTips);
        }
        return state;
    }

    /// <summary>
    /// 获取开启等级
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static int GetOpenLevel(int id)
    {
        // Returns 0 when the record is missing or its ID does not match.
        SysGuideLimitVo guideLimitVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)id);
        if (guideLimitVo != null && guideLimitVo.ID == id)
        {
            return guideLimitVo.lvl;
        }
        return 0;
    }

    /// <summary>
    /// 判断开启条件
    /// </summary>
    /// <param name="level">等级</param>
    /// <param name="task">任务</param>
    /// <param name="isShowTips">是否显示提示</param>
    /// <returns></returns>
    public static bool CheckOpenStateByCondition(int level, uint task, bool isShowTips = false)
    {
        // Level is checked before task, so a task tip appears only once the level requirement is
        // met.
        bool isFalse = false;
        //等级不足
        if (MeVo.instance.Level < level)
        {
            isFalse = true;
            if (isShowTips)
            {
                string word = string.Format(LanguageManager.GetWord("OpenLevelLimitManager.levelLimit"), level);
                MessageManager.ShowError(word);
            }
        }
        else if (task != 0)
        {
            // 任务未完成
            bool isTask = Singleton<TaskModel>.Instance.IsDoneTask(task);
            if (!isTask)
            {
                isFalse = true;
                if (isShowTips)
                {
					SysTask taskInfo = BaseDataMgr.instance.GetDataById<SysTask> (task);
					// A level string of "[]" falls back to 1. Otherwise the first integer parsed
					// from the string is used for the displayed level.
					int tempLv = taskInfo.level != "[]"?StringUtils.GetStringToInt (taskInfo.level) [0]:1;
					string showLv =Singleton<RebornMode>.Instance.GetShowLv (tempLv);
					string taskDes = TaskUtil.GetTaskTypeDesc ((TaskType)taskInfo.type,false,false);
					string word = string.Format(LanguageManager.GetWord("OpenLevelLimitManager_100"),showLv, taskDes,taskInfo.name);
                    MessageManager.ShowError(word);
                }
            }
        }

        return !isFalse;
    }
}
