/*
 * Keeps the client-side task state for one player: a table with at most one task per task type,
 * records of the last finished task of each type, queued follow-up task ids, synthetic daily
 * entries and per-group effect click flags. Server messages come in through the Update… handlers,
 * which rebuild or patch that table and then raise numbered change codes through DataUpdate so
 * listeners can refresh. The request methods only serialize an outgoing message and send it,
 * without touching local state. Query helpers read the same table, and the navigator builder
 * clears and refills shared lists on every call.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Proto;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.game.module.Guide;
using com.game.module.map;
using UnityEngine;
using com.game.module.main;
using com.game.module.Experience;
using com.game.utils;
using com.u3d.bases.display.character;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.main;

namespace com.game.module.Task
{
    public class TaskModel : BaseMode<TaskModel>
    {
        /// <summary>
        /// Used as a fixed task id elsewhere; no code in this class reads it.
        /// </summary>
        public const uint AutoTaskId = 100042;
        /// <summary>
        /// Equals uint.MaxValue. FindTaskByTypeAndLevel skips any task carrying this id.
        /// </summary>
        public const uint SpecialTaskId = 4294967295;
        public bool ChangeMapAndAutoTask = false; //是否是转换地图之后自动任务;

        public const uint SnacksId = 281;
        public const uint ExpId = 136;
		public const uint GoldId = 137;
        //藏宝迷踪
        public const uint ExperienceInSiteId = 319;
        public const uint ShowSpecialTaskLv = 40;// 等级超过40级不显示传送功能

        /// <summary>
        /// AutoGuideMainTask compares the role level against this. With the value 1, the level
        /// check lets only level 0 or 1 through.
        /// </summary>
        public const int showMainViewGuideTaskLv = 1;

        List<SysFunctionTrailerVo> limitList;
        /// <summary>
        /// Lazily loads the function-trailer config list on first access and caches it. CheckStopAi
        /// scans this list.
        /// </summary>
        List<SysFunctionTrailerVo> LimitList
        {
            get
            {
                if (limitList == null)
                {
                    limitList = BaseDataMgr.instance.GetDataListByType<SysFunctionTrailerVo>();
                }                
                return limitList;
            }
        }

        byte trainId;
        public byte TrainId
        {
            get { return trainId; }
            set { trainId = value; }
        }

        public TaskModel()
        {

        }

        #region 常量设置
        /// <summary>
        /// Change codes passed to DataUpdate and DataUpdateWithParam so listeners can tell which
        /// kind of task update happened.
        /// </summary>
        public const int UpdateAllTask = 10;
        public const int UpdateAddTask = 11;
        public const int UpdateTaskProgress = 12;
        public const int UpdateGiveUp = 13;
        public const int UpdateTaskStarInfo = 14;
        public const int updateTaskTimes = 16;
        public const int TASK_FUN_CHANGED = 18;
        public const int UpdateTChapter = 99;
        #endregion

        #region 事件ID
        /// <summary>
        /// 主线任务ID更新
        /// </summary>
		public const int EventMainTaskIdUpdate = 1;
        /// <summary>
        /// 支线任务ID更新
        /// </summary>
		public const int EventSubTaskIdUpdate = 2;
        /// <summary>
        /// 主线任务状态更新
        /// </summary>
		public const int EventMainTaskStatuUpdate = 6;
        /// <summary>
        /// 主线任务自动引导
        /// </summary>
		public const int EventMainTaskAutoGuide = 7;
        #endregion

		public const int TASK_MAX_STAR = 5;

        public SysFunctionTrailerVo shenbingVo;
        public SysFunctionTrailerVo shengwuVo;
        public SysFunctionTrailerVo huanlingVo;

        public ConvoyTaskVo m_CurrConvoyTaskVo;

        /// <summary>
        /// Maps a task type to the id of the most recently finished task of that type, as recorded
        /// by UpdateDoneTask. IsDoneTask reads it on the assumption that ids rise within a type.
        /// </summary>
        private Dictionary<int, uint> doneDic = new Dictionary<int, uint>();
        public Dictionary<int, uint> DoneDic
        {
            get { return doneDic; }
            private set { doneDic = value; }
        }

        /// <summary>
        /// Keyed by the task's type cast to int, so the table holds at most one task per type.
        /// Adding a task of a type that is already present replaces the old entry, and removal also
        /// works by type.
        /// </summary>
        public Dictionary<int, TaskVo> TaskList = new Dictionary<int, TaskVo>();

        /// <summary>
        /// Lets the first full task refresh clear FunOpenMgr and broadcast TASK_FUN_CHANGED. Later
        /// refreshes skip that step.
        /// </summary>
        private bool isFirstUpdate = true;

        /// <summary>
        /// Updates the star rating of the matching task if it is in the table. UpdateTaskStarInfo
        /// is raised even when no task matches.
        /// </summary>
        public void UpdateTaskStar(Proto.TaskRefreshStarMsg_6_24 msg)
        {
            TaskVo currentTask = Singleton<TaskModel>.Instance.GetTaskVoById(msg.taskId);
            if (currentTask != null)
            {
                currentTask.star = msg.star;
            }
            DataUpdate(UpdateTaskStarInfo);
        }

        /// <summary>
        /// Linear scan by task id over every task type. Returns false on an empty table.
        /// </summary>
        public bool CheckHaveTask(uint taskId)
        {
            foreach (KeyValuePair<int, TaskVo> item in this.TaskList)
            {
                if (taskId == item.Value.TaskId)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Set by the accept handler before it looks for or creates the task, so it stays null when
        /// the accepted task was not already in the table.
        /// </summary>
        public TaskVo CurAcceptTask = null;
		/// <summary>
		/// Each entry in msg.times is keyed by a task type value. Every task gets the count whose
		/// key matches its type, and tasks with no matching key keep their old count.
		/// </summary>
		public void UpdateTaskTimes(Proto.TaskFreeRefreshTimesMsg_6_25 msg)
		{
			foreach (TaskVo item in TaskList.Values)
			{
                for (int i = 0; i < msg.times.Count; i++)
				{
                    if ((uint)item.type == msg.times[i].key)
					{
                        item.times = (int)msg.times[i].val;
						break;
					}
				}
			}

			// Copies the counts of the Exp and Reward tasks into the cached properties. If no task
			// of that type is present, the cached value keeps its previous number.
			foreach (TaskVo item in Singleton<TaskModel>.Instance.TaskList.Values)
			{
				switch (item.type)
				{
					case TaskType.Exp:
						expTimes = item.times;
						break;
					case TaskType.Reward:
						goldTimes = item.times;
						break;
					default:
						break;
				}
			}
			DataUpdate(updateTaskTimes);
		}

        private int goldTimes;
        private int expTimes;

        /// <summary>
        /// The taskId argument is not used. It only loads trailer config 11 into huanlingVo the
        /// first time this is called.
        /// </summary>
        public void UpdateSkillOpen(uint taskId)
        {
            if (huanlingVo == null)
            {
                huanlingVo = BaseDataMgr.instance.GetDataById<SysFunctionTrailerVo>(11);
            }
        }

        public int GoldTimes
        {
            get { return goldTimes; } 
            set { goldTimes = value; }
        }

        public int ExpTimes
        {
            get { return expTimes; } 
            set { expTimes = value; }
        }

        private TaskVo goldVo = null;
        private TaskVo expVo = null;


        public TaskVo GoldVo
        {
            get { return goldVo; }
        }

        public TaskVo ExpVo
        {
            get
            {
                return expVo;
            }
        }
        /// <summary>
        /// Returns the dungeon map tied to the current main task. It takes the first ins_req entry
        /// when the config has one; otherwise it parses the dot-separated trace string.
        /// </summary>
        public uint TaskCopyMapId
        {
            get
            {
                if (CurrentMainTaskVo != null)
                {
                    SysTask vo = CurrentMainTaskVo.SysTaskVo;
                    if (vo != null && vo.ins_req.Length > 0)
                    {
                        return vo.ins_req[0];
                    }
                    else
                    {
                        string traceInfo = TaskUtil.GetTraceInfo(CurrentMainTaskVo);
                        // Trace fields are separated by dots. For example, "fb.a.2001" yields 2001
                        // from the third field, while "d.2001" or "fbt.2001" yield 2001 from the
                        // second field. A leading "n" or any unlisted prefix gives 0.
                        string[] traceArr = traceInfo.Split(new char[] { '.' });
                        switch (traceArr[0])
                        {
                            case "n":
                                {
                                    return 0;
                                }
                            case "fb":
                                {
                                    return uint.Parse( traceArr[2]);
                                }
                            case "fbt":
                            case "d":
                            case "fbjq":
                                {
                                    return uint.Parse(traceArr[1]);
                                }
                        }
                    }
                }
               
                return 0;
            }
        }

        /// <summary>
        /// Type of the task most recently accepted or committed. AutoFindTask reads it to decide
        /// whether to look for an Exp task.
        /// </summary>
        public int curTaskType = (int)TaskType.Main;
        public uint taskGuildCount;

        public static bool IsGuildExpTask(TaskType type)
        {
            return type == TaskType.Guild1 || type == TaskType.Guild2 || type == TaskType.Guild3;

        }

        public static bool IsExpTask(TaskType type)
        {
            return type == TaskType.Exp;
        }

        /// <summary>
        /// Extra experience applies only to Exp tasks (task_exp) and guild tasks (task_guild);
        /// every other type gets 0. The last row of the SysExpExtra list is cached as the cap. At
        /// or above its lvl the cap row is used; below it, the row whose id equals the role level
        /// is used, and a missing row gives 0.
        /// </summary>
        public static ulong GetTaskExtraExp(TaskType type)
        {
            if(maxExpExtra == null)
            {
                List<SysExpExtra> exps = BaseDataMgr.instance.GetDataListByType<SysExpExtra>();
                if(exps != null && exps.Count > 0)
                {
                    maxExpExtra = exps[exps.Count - 1];
                }
            }
            
            if (maxExpExtra == null)
                return 0;

            bool isExpTask = false;
            bool isGuidTask = false;
            isExpTask = IsExpTask(type);
            if (!isExpTask)
            {
                isGuidTask = IsGuildExpTask(type);
            }
            
            //判断是否是任务额外奖励
            if (isExpTask || isGuidTask)
            {
                if (MeVo.instance.Level >= maxExpExtra.lvl)
                {
                    return isExpTask ? maxExpExtra.task_exp : maxExpExtra.task_guild;
                }
                else
                {
                    SysExpExtra curExpExtra = BaseDataMgr.instance.GetDataById<SysExpExtra>((uint)MeVo.instance.Level);
                    if (curExpExtra != null)
                    {
                        return isExpTask ? curExpExtra.task_exp : curExpExtra.task_guild;
                    }
                }
            }
            
            return 0;
        }

        /// <summary>
        /// Static cache shared by every instance. If the config list is empty it stays null, and
        /// the list is fetched again on the next call.
        /// </summary>
        static SysExpExtra maxExpExtra = null;

        public uint NextMainTaskId { get; private set; }

        /// <summary>
        /// 自动任务等级
        /// </summary>
        public const byte AutoTaskLevel = 0;

        public bool HaveExeTask = false;
        public uint needShowTaskNpcId = 0;

        /// <summary>
        /// Filled by the commit handler (next same-type visible task) and the quick-finish handler
        /// (unaccepted task). AccpetNext sends an accept for each id and empties the list.
        /// </summary>
        public List<uint> nextTaskIds = new List<uint>();
        public List<uint> taskChapters = new List<uint>();

        /// <summary>
        /// AutoFindTask returns at once while this is false.
        /// </summary>
        public bool isAutoTask = true;
        ///70级开始才自动做主线任务
        public int AutoTaskLvl = 70;

        public List<PCustomDataType.PKeyValue> guildTrapsTime = new List<PCustomDataType.PKeyValue>();

        /// <summary>
        /// Working lists owned by GetTaskNavigatorList. It clears them at the start of each call,
        /// so their contents reflect only the last call.
        /// </summary>
        List<TaskVo> getList = new List<TaskVo>();
        List<TaskVo> firstList = new List<TaskVo>();
        public List<TaskVo> canTakeList = new List<TaskVo>();
        public List<TaskVo> takingList = new List<TaskVo>();

		/// <summary>
		/// Evaluated once when the model is constructed. It keeps only daily configs whose unikey
		/// is at least 100, and both the navigator and dailyTaskIdList read this snapshot.
		/// </summary>
		public List<SysDailyTaskVo> dailyTaskList = BaseDataMgr.instance.GetDataListByType<SysDailyTaskVo>().Where(i => i.unikey >= 100).ToList();

		public TaskVo MainTask;
		public uint MainTaskId { get; set; }

        public uint TeamTaskRewardNum;
        private TaskVo _teamTask;

        /// <summary>
        /// Setting a non-null task copies its config's xm_num into TeamTaskRewardNum. Setting null
        /// leaves the previous reward count in place.
        /// </summary>
        public TaskVo TeamTask
        {
            get { return _teamTask; }
            set
            {
                _teamTask = value;
                if (_teamTask != null)
                {
                    TeamTaskRewardNum = _teamTask.SysTeamTask.xm_num;
                }
            }
        }

        /// <summary>
        /// Full refresh. A nextId of 0 is replaced with the fixed fallback. The table and the
        /// convoy entry are wiped and rebuilt from the doing tasks, skipping ids that have no task
        /// config. Visible (not yet accepted) tasks are added last, so they overwrite a doing task
        /// of the same type.
        /// </summary>
        public void UpdateTaskInfo(Proto.TaskInfoMsg_6_1 msg)
        {
			NextMainTaskId = msg.nextId;
			if(NextMainTaskId == 0)
			{
				NextMainTaskId = 110000;
			}
            TaskList.Clear();
            m_CurrConvoyTaskVo = null;

            List<PCustomDataType.PTaskDoing> PTaskDoingList = msg.taskDoing;
            foreach (PCustomDataType.PTaskDoing vo in PTaskDoingList)
            {
                if (!TaskVoFactory.IsExistTaskConfig(vo.taskId))
                    continue;

                var taskVo = TaskVoFactory.CreateTaskVo(vo);
                // Keyed by type, so a later doing task of the same type replaces an earlier one
                // from this message.
                TaskList[(int)taskVo.type] = taskVo;
                //场景中创建护送任务
                SysTask sysTask = BaseDataMgr.instance.GetSysTaskVo(vo.taskId);
                // A convoy entry is built for configs with subType 21 when the raw state is 3 or
                // the task is not a Week task. Only the last qualifying task survives, because
                // each match overwrites m_CurrConvoyTaskVo.
                if (sysTask != null && (sysTask.subType == 21))
                {
                    if (vo.state == 3 || sysTask.type != (int)TaskType.Week)
                    {
                        m_CurrConvoyTaskVo = new ConvoyTaskVo();
                        m_CurrConvoyTaskVo.TaskID = (uint)sysTask.taskId;
                        m_CurrConvoyTaskVo.Type = 703;
                    }
                }
            }

            if (msg.visible.Count > 0)
		    {
                foreach (uint taskId in msg.visible)
                {
                    TaskVo vo = TaskVoFactory.CreateTaskVoUnAccepted(taskId);
                    if (TaskList.ContainsKey((int)vo.type))
                    {
                        TaskList[(int)vo.type] = vo;
                    }
                    else
                    {
                        TaskList.Add((int)vo.type, vo);
                    }
                }
		    }
			// Listeners are notified only after the whole table is rebuilt, so they never see a
			// half-filled list.
			DataUpdate(UpdateAllTask);
            DataUpdate(EventMainTaskStatuUpdate);
            if (isFirstUpdate)
            {
                isFirstUpdate = false;
                FunOpenMgr.Clear();
                NotifyTaskChanged();
            }
		}

        /// <summary>
        /// Applies the same convoy rule as the refresh handler, using the task's Statu instead of a
        /// raw state number. It does nothing for null or for tasks without a matching config.
        /// </summary>
        public void CreatConvoy(TaskVo vo)
        {
            if (vo == null)
                return;
            SysTask sysTask = BaseDataMgr.instance.GetSysTaskVo(vo.TaskId);
            if (sysTask != null && (sysTask.subType == 21))
            {
                if (vo.Statu == TaskStatu.StatuFinished || vo.type != TaskType.Week)
                {
                    m_CurrConvoyTaskVo = new ConvoyTaskVo();
                    m_CurrConvoyTaskVo.TaskID = (uint)sysTask.taskId;
                    m_CurrConvoyTaskVo.Type = 703;                   
                }
            }
        }

        /// <summary>
        /// If the accepted task is already tracked, it is marked accepted in place. Otherwise a new
        /// task is built from the id and state and stored under its type, replacing any task of
        /// that type. For one specific id and config type 16, the new task is started immediately
        /// through TaskUtil.DoTask.
        /// </summary>
        public void UpdateTaskInfo(Proto.TaskAcceptMsg_6_2 msg)
        {
            TaskVo vo = Singleton<TaskModel>.Instance.GetTaskVoById(msg.taskId);
            CurAcceptTask = vo;
            if (vo != null)
            {
                curTaskType = (int)vo.type;                
                vo.Statu = TaskStatu.StatuAccepted;
                vo.CanCommit = (msg.state == (int)TaskStateType.Completed);
            }
            else
            {
                vo = TaskVoFactory.CreateTaskVo(msg.taskId, msg.state);
                TaskList[(int)vo.type] = vo;

                if (msg.taskId == 901011 || vo.SysTaskVo.type == 16)
                {
                    TaskUtil.DoTask(vo);
                }
            }
            // Applied to both the existing and the newly created task, so star, NPC trace and
            // remaining time always come from this message.
            vo.star = msg.star;
            vo.npcTrace = GetNpcTrace(msg.npcInfo);
            vo.RemainTime = msg.remainTime;
            SysTask sysTask = BaseDataMgr.instance.GetSysTaskVo(vo.TaskId);
            if (sysTask != null && (sysTask.subType == 21))
            {
                if (vo.Statu == TaskStatu.StatuFinished || vo.type != TaskType.Week)
                {
                    m_CurrConvoyTaskVo = new ConvoyTaskVo();
                    m_CurrConvoyTaskVo.TaskID = (uint)sysTask.taskId;
                    m_CurrConvoyTaskVo.Type = 703;
                }
            }
            // Every accept raises UpdateAddTask, and a main-task accept also raises
            // EventMainTaskStatuUpdate.
            DataUpdate(UpdateAddTask);
            if (vo.type == TaskType.Main)
            {
                DataUpdate(EventMainTaskStatuUpdate);
            }
        }

        /// <summary>
        /// Removes the abandoned task, then looks up a task of the same config type still in the
        /// table. If one exists, an accept request is sent for it using its target NPC.
        /// </summary>
        public void UpdataTaskInfo(Proto.TaskGiveUpMsg_6_3 msg)
        {
            RemoveTask(msg.taskId);            
            SysTask sysTask = BaseDataMgr.instance.GetDataById<SysTask>(msg.taskId);
            TaskVo vo = Singleton<TaskModel>.Instance.GetTaskVoByType(sysTask.type);
            if (vo != null)
            {
                AccetpTask(vo.TaskId, (uint)vo.TargetNpcId);
            }
            DataUpdate(UpdateGiveUp);
        }

		public TaskVo CurrentMainTaskVo
		{
			get { return GetTaskVoByType(TaskType.Main); }
		}

        /// <summary>
        /// Ignores commits for tasks not in the table. The committed task is removed and its convoy
        /// entry is cleared if it matches. A committed main task is replaced by the next main task
        /// in unaccepted state, with a nextId of 0 replaced by the same fallback as the full
        /// refresh. For other types, the first visible id of the same config type is queued for
        /// AccpetNext.
        /// </summary>
        public void UpdateTaskInfo(Proto.TaskCommitMsg_6_4 msg)
        {
           
            TaskVo vo = Singleton<TaskModel>.Instance.GetTaskVoById(msg.taskId);
            if (vo == null)
                return;

            curTaskType = (int)vo.type;

            RemoveTask(msg.taskId);
            if (m_CurrConvoyTaskVo != null && msg.taskId == m_CurrConvoyTaskVo.TaskID)
                m_CurrConvoyTaskVo = null;
            if (vo.type == TaskType.Main)
            {
                if (msg.nextId == 0)
                {
                    msg.nextId = 110000;
                }
                TaskVo nextVo = TaskVoFactory.CreateTaskVoUnAccepted(msg.nextId);
                nextVo.Statu = TaskStatu.StatuUnAccept;
                TaskList[(int)TaskType.Main] = nextVo;
            }
            else
            {
                vo.RemainTime = 0;
                SysTask current = BaseDataMgr.instance.GetDataById<SysTask>(msg.taskId);
                if (msg.visible.Count > 0)
                {
                    foreach (uint item in msg.visible)
                    {
                        SysTask next = BaseDataMgr.instance.GetDataById<SysTask>(item);
                        if (next.type == current.type)
                        {
                            nextTaskIds.Add(item);
                            break;
                        }
                    }
                }
            }

            Singleton<MainBottomView>.Instance.ShowTaskAcceptedEffect();
            // Recording the finished task also notifies TASK_FUN_CHANGED and rechecks function
            // unlocks before the full-list update goes out.
            UpdateDoneTask(msg.taskId);
            DataUpdate(UpdateAllTask);
        }

        /// <summary>
        /// Records many finished tasks without raising TASK_FUN_CHANGED for each one. The unlock
        /// recheck and the main view refresh inside UpdateDoneTask still run once per id.
        /// </summary>
        public void UpdateDoneLeafTaskList(List<uint> list)
        {
            foreach (var taskId in list)
            {
                UpdateDoneTask(taskId,false);
            }
        }

        /// <summary>
        /// Replaces the done record for the task's config type with this id, so only the latest id
        /// per type is kept. Ids without a config skip the record and the notification, but the
        /// unlock check and the view refresh run in every case.
        /// </summary>
        public void UpdateDoneTask(uint taskId,bool notify = true)
        {

            SysTask task = BaseDataMgr.instance.GetDataById<SysTask>(taskId);
            if (task != null)
            {
                if (DoneDic.ContainsKey(task.type))
                {
                    DoneDic.Remove(task.type);
                }
                DoneDic.Add(task.type, taskId);
                if(notify)
                    NotifyTaskChanged();
            }
            FunOpenMgr.Instance.CheckNeedOpen();
            Singleton<MainView>.Instance.UpdateCommonViewVisible();
        }

        /// <summary>
        /// Clears the close cache in OpenLevelLimitManager before raising TASK_FUN_CHANGED, so
        /// open-state checks made by listeners are recomputed.
        /// </summary>
        public void NotifyTaskChanged()
        {
            global::OpenLevelLimitManager.ClearCloseDic();
            DataUpdate(TASK_FUN_CHANGED);
        }

        /// <summary>
        /// Sends one accept request per queued id with NPC 0, then empties the queue. The queue is
        /// emptied even though no reply has been seen.
        /// </summary>
        public void AccpetNext()
        {
            for (int i = 0; i < nextTaskIds.Count; i++)
            {
                Singleton<TaskModel>.Instance.AccetpTask(nextTaskIds[i], 0);
            }
            nextTaskIds.Clear();
        }

        /// <summary>
        /// Progress comes from the first track entry. NpcTalkNum counts the steps completed in a
        /// row from the start. Committable non-main tasks become Finished, but a committable main
        /// task stays Accepted. Once committable or finished, talk count and remaining time are
        /// reset to 0.
        /// </summary>
        internal void UpdateTaskTrack(Proto.TaskTrackInfoMsg_6_5 msg)
        {
            TaskVo vo = Singleton<TaskModel>.Instance.GetTaskVoById(msg.taskId);
            if (vo == null)
                return;
            vo.CanCommit = (msg.state == (int)TaskStateType.Completed);
            if (msg.track.Count > 0)
            {
                vo.Num = msg.track[0].n;
                vo.Sum = msg.track[0].sum;
                vo.trackId = msg.track[0].id;

                vo.NpcTalkNum = GetCurrentPlanId(msg.track);
            }

            if (vo.CanCommit && vo.type != TaskType.Main)
            {
                vo.Statu = TaskStatu.StatuFinished;
            }
            else
            {
                vo.Statu = TaskStatu.StatuAccepted;
            }
            if (vo.CanCommit || vo.Statu == TaskStatu.StatuFinished)
            {
                vo.NpcTalkNum = 0;
                vo.RemainTime = 0;
            }

            // Sends the same code twice: once with the task as a parameter and once without, so
            // listeners of either form get the update.
            DataUpdateWithParam(UpdateTaskProgress, vo);
            DataUpdate(UpdateTaskProgress);
            if (vo.CanCommit)
            {
                DataUpdate(UpdateAllTask);
            }
            // On a wild map, a main task that has just become committable asks for auto-guidance.
            // AutoGuideMainTask still applies its level check.
            if (vo.type == TaskType.Main && vo.CanCommit && MapParser.Instance.IsWildMap)
            {
                AutoGuideMainTask(true);
            }
        }

        /// <summary>
        /// Unknown ids are built as unaccepted tasks and replace any task of the same type. Ids
        /// already tracked are set back to unaccepted in place.
        /// </summary>
        internal void UpdateCanTakeList(Proto.TaskVisibleMsg_6_6 msg)
        {
            foreach (uint item in msg.visible)
            {
                TaskVo vo = Singleton<TaskModel>.Instance.GetTaskVoById(item);
                if (vo == null)
                {
                    vo = TaskVoFactory.CreateTaskVoUnAccepted(item);
                    if (TaskList.ContainsKey((int)vo.type))
                    {
                        TaskList[(int)vo.type] = vo;
                    }
                    else
                    {
                        TaskList.Add((int)vo.type, vo);
                    }
                }
                else
                {
                    vo.Statu = TaskStatu.StatuUnAccept;
                }
            }
            DataUpdate(UpdateAllTask);
        }

        /// <summary>
        /// For the task of the given type: if it is still unaccepted, its id is queued for
        /// AccpetNext; otherwise the type's slot is removed. The full-list update is raised even
        /// when no task of that type exists.
        /// </summary>
        public void OnQuicklyFinishTask(Proto.TaskFinishMsg_6_8 msg)
        {
            TaskVo vo = Singleton<TaskModel>.Instance.GetTaskVoByType((int)msg.taskType);
            if (vo != null)
            {
                if (vo.Statu == TaskStatu.StatuUnAccept)
                {
                    nextTaskIds.Add(vo.TaskId);
                }
                else
                {
                    RemoveTaskByType((TaskType)msg.taskType);
                   
                }
            }
            DataUpdate(UpdateAllTask);
        }

        public bool IsChapterTask(uint task)
        {
            // Any id of 1000 or more counts as a chapter task; for example, 999 gives false and
            // 1000 gives true.
            return (task >= 1000) ? true : false; 
        }


        public List<PCustomDataType.PTaskCount> TaskLoopInfo = new List<PCustomDataType.PTaskCount>();

        /// <summary>
        /// Upserts loop counts by type. An existing entry with the same type is removed before the
        /// new one is appended, so each type appears once, in the order it was last updated.
        /// </summary>
        public void UpdateTaskLoopInfo(List<PCustomDataType.PTaskCount> _list)
        {
            foreach (var i in _list)
            {
                PCustomDataType.PTaskCount count = TaskLoopInfo.Find(delegate(PCustomDataType.PTaskCount j) { return j.type == i.type; });
                if (count != null)
                {
                    TaskLoopInfo.Remove(count);
                }
                TaskLoopInfo.Add(i);
            }
            DataUpdate(UpdateAllTask);
        }

        /// <summary>
        /// Looks up the task by id, then removes the whole slot for its type. An unknown id does
        /// nothing.
        /// </summary>
        public void RemoveTask(uint taskId)
        {
            TaskVo vo = GetTaskVoById(taskId);
            if (vo != null)
            {
                TaskList.Remove((int)vo.type);
            }
        }

        public void RemoveTaskByType(TaskType type)
        {
            if (TaskList.ContainsKey((int)type))
            {
                TaskList.Remove((int)type);
            }
        }

        #region 工具方法
        /// <summary>
        /// 通过类型来获取任务
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public TaskVo GetTaskVoByType(int type)
        {
            if (TaskList.ContainsKey(type))
            {
                return TaskList[type];
            }
            return null;
        }

        public TaskVo GetTaskVoByType(TaskType type)
        {
            if (TaskList.ContainsKey((int)type))
            {
                return TaskList[(int)type];
            }
            return null;
        }
        /// <summary>
        /// 通过Id来获取任务
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public TaskVo GetTaskVoById(uint id)
        {
            foreach (TaskVo taskVo in TaskList.Values)
            {
                if (taskVo.TaskId == id)
                    return taskVo;
            }
            return null;
        }
        #endregion



        /// <summary>
        /// Main tasks are open from level 0. Other types look up a key offset by 10000 from the
        /// type value, so type 5 reads key 10005. The list queries below order by this value.
        /// </summary>
        public int GetTaskTypeOpenLv(TaskType type)
        {
            if (type == TaskType.Main)
                return 0;

            return OpenLevelLimitManager.GetOpenLevel(10000 + (int)type);
        }

        /// <summary>
        /// Handles only task 901012 and returns true for it. If it is not the current task, guide
        /// script 1070 is started. Otherwise, unless team-follow blocks it, all views are closed,
        /// the role walks to NPC 100025 (changing scene first when the NPC is on another map), and
        /// guide 62 opens on arrival. Any other id returns false.
        /// </summary>
        private bool CheckSpecailAutoTask(TaskVo vo)
        {
            if (vo.TaskId == 901012)
            {
                if (TaskUtil.m_CurrTask == null || TaskUtil.m_CurrTask.TaskId != vo.TaskId)
                {
                    GuideScriptManager.Instance.BeginScript(1070);
                }
                else
                {
                    uint npcId = 100025;
                    int guideId = 62;
                    if (!MeVo.instance.CheckTeamFollowState(true) && npcId > 0)
                    {
                        SysNpcVo npcVo = BaseDataMgr.instance.GetDataById<SysNpcVo>(npcId);
                        ViewManager.CloseAllView(false, null);
                        if (MeVo.instance.mapId != npcVo.mapid)
                        {
                            Singleton<MapMode>.Instance.changeScene(npcVo.mapid, true, 0f, 0f, 0, () =>
                            {
                                AppMap.Instance.me.MoveByPoint(AppMap.Instance.GetNpc(npcVo.npcId.ToString()).transform.position, 4, display =>
                                {
                                    UIGuideConst.openByUIGuideID2(guideId, null);
                                });
                            }, false, false, true);
                        }
                        else
                        {
                            AppMap.Instance.me.MoveByPoint(AppMap.Instance.GetNpc(npcVo.npcId.ToString()).transform.position, 4, display =>
                            {
                                ViewManager.CloseAllView(false, null);
                                UIGuideConst.openByUIGuideID2(guideId, null);
                            });
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns without action while the scene is changing, when auto tasks are off, when the
        /// job-change view is open, on maps that are not wild, city or camp-war maps, and on the
        /// first map. It then only picks an Exp task, when the last handled type was Exp and the
        /// Exp task view is closed.
        /// </summary>
        public void AutoFindTask(bool fromAi = false)
        {
            if (Singleton<MapMode>.Instance.IsChangingScene || isAutoTask == false || Singleton<ChangeJobSucceedView>.Instance.IsOpened)
                return;
            if (!(MapParser.Instance.IsWildMap || MapParser.Instance.IsCityMap || MapParser.Instance.IsCampWarMap))
            {
                return;
            }
            if (MapParser.Instance.IsFirstMap)
            {
                return;
            }

            List<TaskVo> list = GetTaskNavigatorList();
            list.Sort(TaskUtil.TaskListSort);
            if (list.Count > 0)
            {
                TaskVo vo = null;
                if (curTaskType == (int)TaskType.Exp && !Singleton<ExpTaskView>.Instance.IsOpened)
                {
                    vo = FindTaskByTypeAndLevel((int)TaskType.Exp, MeVo.instance.Level, list);
                }

                if (vo != null)
                {
                    TaskUtil.DoTask(vo);
                    return;
                }
            }
        }

        /// <summary>
        /// Returns the first task of the given type whose required level is at most roleLv and
        /// which can be taken. The special id and every daily id are skipped. The level is the
        /// first number parsed from the config's level string, and "[]" counts as level 1.
        /// </summary>
        private TaskVo FindTaskByTypeAndLevel(int type, int roleLv, List<TaskVo> list)
        {
            foreach (TaskVo vo in list)
            {
                if (vo.TaskId == SpecialTaskId || dailyTaskIdList.Contains(vo.TaskId))
                    continue;

                if (type != (int)vo.type)
                    continue;

                if (vo.SysTaskVo != null)
                {
                    int level = vo.SysTaskVo.level != "[]" ? StringUtils.GetStringToInt(vo.SysTaskVo.level)[0] : 1;
                    if (level <= roleLv && vo.CanTake)
                        return vo;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first task of any other type whose required level, parsed as above, fits the
        /// role level. A task without a config is returned at once, before any type or level check.
        /// </summary>
        private TaskVo FindTaskByLevelButType(TaskType type,int roleLv, List<TaskVo> list)
        {
            foreach (TaskVo vo in list)
            {
                if (vo.SysTaskVo != null)
                {
                    if (type == vo.type)
                        continue;
                    int level = vo.SysTaskVo.level != "[]" ? StringUtils.GetStringToInt(vo.SysTaskVo.level)[0] : 1;
                    if (level <= roleLv)
                        return vo;
                }
                else
                {
                    return vo;
                }
            }
            return null;
        }

        /// <summary>
        /// Passing false skips the level gate and always raises EventMainTaskAutoGuide.
        /// </summary>
        public void AutoGuideMainTask(bool checkLv = true)
        {
            if (checkLv && MeVo.instance.Level > showMainViewGuideTaskLv)
            {
                return;
            }
            DataUpdate(EventMainTaskAutoGuide);
        }

        /// <summary>
        /// True if any tracked task, or MainTask, makes this id collectable under the private rule.
        /// An empty table returns false without checking MainTask.
        /// </summary>
        public bool IsCollection(int id)
        {
            foreach (var item in TaskList.Values)
            {
                if (IsCollection(item, id) || IsCollection(MainTask,id))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// SubType 11 needs an accepted, not yet committable task whose ItemId equals the id.
        /// SubType 57 matches any id. Other subtypes and null tasks give false.
        /// </summary>
        private bool IsCollection(TaskVo taskVo, int id)
        {
            if (taskVo != null && taskVo.SysTaskVo != null)
            {
                if (taskVo.SysTaskVo.subType == 11)
                {
                    return taskVo.Statu == TaskStatu.StatuAccepted && !taskVo.CanCommit && id == taskVo.ItemId;
                }
                else if (taskVo.SysTaskVo.subType == 57)
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsCollectionMonster(int id)
        {
            foreach (var item in TaskList.Values)
            {
                if (IsCollectionMonster(item, id))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Same rule as subType 11, applied to subType 22.
        /// </summary>
        private bool IsCollectionMonster(TaskVo taskVo, int id)
        {
            return taskVo != null && taskVo.SysTaskVo != null && taskVo.SysTaskVo.subType == 22 && taskVo.Statu == TaskStatu.StatuAccepted && !taskVo.CanCommit && id == taskVo.ItemId;
        }

        /// <summary>
        /// Builds the on-screen task list. It merges doing tasks and takeable tasks, then marks or
        /// remembers NPCs for committable NPC tasks. Outside camp-war maps it adds one synthetic
        /// entry per open, unfinished daily config, sorts everything, pins the fixed entries and
        /// fills the rest up to a budget of 8 slots.
        /// </summary>
        public List<TaskVo> GetTaskNavigatorList()
        {
            List<TaskVo> allList = FilterTask(GetDoingTaskList());
            List<TaskVo> canTakeReallyList = FilterTask(GetCanTakeReallyTaskList());
            getList.Clear();
            firstList.Clear();
            canTakeList.Clear();
            takingList.Clear();
            int showCount = 8;
            foreach (TaskVo vo in canTakeReallyList)
            {
                allList.Add(vo);
            }

            for (int i = 0; i < allList.Count; i++)
            {
                // For "n" traces the NPC id is the third dot field. If that NPC is loaded in the
                // scene it is flagged directly; otherwise its id is kept in needShowTaskNpcId.
                string[] traceArr = TaskUtil.GetTraceInfo(allList[i]).Split(new char[] { '.' });
                if (traceArr[0] == "n" && allList[i].CanCommit)
                {
                    NpcDisplay npc = AppMap.Instance.GetNpc(traceArr[2]);
                    if (npc != null)
                    {
                        npc.SetTaskInfo(1);
                    }
                    else
                    {
                        needShowTaskNpcId = uint.Parse(traceArr[2]);
                    }
                }
            }

            // Camp-war maps get only the merged list: no daily entries, no sort and no slot
            // budget.
            if (MapParser.Instance.IsCampWarMap)
            {
                return allList;
            }

            foreach (SysDailyTaskVo dailyVo in dailyTaskList)
            {
                if (!ExperienceMode.CheckIsOver(dailyVo.unikey) && OpenLevelLimitManager.CheckOpenState((int)dailyVo.unikey, false))
                {
                    // Synthetic entries carry only the daily id and order. The Exp and Gold ones
                    // are remembered in expVo and goldVo, which keep their last value when not
                    // re-added.
                    TaskVo dailyTask = new TaskVo();
                    dailyTask.TaskId = dailyVo.unikey;
                    dailyTask.order = dailyVo.order;
                    allList.Add(dailyTask);
                    if (dailyTask.TaskId == ExpId)
                    {
                        expVo = dailyTask;
                    }
                    else if (dailyTask.TaskId == GoldId)
                    {
                        goldVo = dailyTask;
                    }
                }
            }

            allList.Sort(TaskUtil.TaskListSort);
            // Daily entries of daily type 1 that are still unaccepted. Only the first is pinned,
            // and only when no type-1 daily is already among the pinned tasks.
            firstList = allList.Where(i => i.SysDailyTask != null && i.SysDailyTask.type == 1 && i.Statu == TaskStatu.StatuUnAccept).ToList();
            TaskVo mainVo = allList.Find(o => o.type == TaskType.Main);
            if (mainVo != null)
            {
                getList.Add(mainVo);
            }

            bool hasDailyTaking = false;
            foreach (TaskVo vo in takingList)
            {
                if (vo.SysTaskVo.is_visible != 0)
                {
                    getList.Add(vo);
                    if (vo.SysDailyTask != null && vo.SysDailyTask.type == 1)
                    {
                        hasDailyTaking = true;
                    }
                }
            }
            if (firstList.Count >= 1 && !hasDailyTaking)
            {
                getList.Add(firstList[0]);
            }
            if (TeamTask != null)
            {
                getList.Add(TeamTask);
            }
            TaskVo typeTask = GetTaskVoByType(16);
            if (typeTask != null)
            {
                getList.Add(typeTask);
            }

            // The pinned tasks use up part of the 8 slots. The loop then walks allList, and each
            // rejected candidate raises the budget by one so that skips don't shrink the list. For
            // example, with 2 pinned tasks the budget is 6, and one skip lets the loop reach one
            // index further.
            showCount -= getList.Count;
            for (int i = takingList.Count; i <= showCount + takingList.Count && i < allList.Count; i++)
            {
                TaskVo vo = allList[i];
                // Skips tasks already pinned, type-1 daily entries and invisible configs. The Gold
                // entry is dropped whenever the Exp entry is in this list; the Contains check
                // guards against ExpVo still holding an entry from an earlier call.
                bool canShow = !getList.Contains(vo)
                    && (vo.SysDailyTask == null || vo.SysDailyTask.type != 1)
                    && vo.SysTaskVo.is_visible != 0
                    && (!allList.Contains(ExpVo) || vo != GoldVo);
                if (canShow)
                {
                    getList.Add(vo);
                }
                else
                {
                    showCount++;
                }
            }
            return FilterTask(getList);
        }

        /// <summary>
        /// Returns a new shallow list with the same tasks in the same order, so callers can modify
        /// it without touching the source.
        /// </summary>
        public List<TaskVo> FilterTask(List<TaskVo> list)
        {
            List<TaskVo> result = new List<TaskVo>();
            foreach (TaskVo vo in list)
            {
                result.Add(vo);
            }
            return result;
        }

        public List<TaskVo> GetDoingTaskList()
        {
            // The main task is always included, even when unaccepted. Other tasks are included
            // only once accepted. The result is ordered by type open level.
            return TaskList.Values.Where(i => i.type == TaskType.Main || i.Statu != TaskStatu.StatuUnAccept).OrderBy(i => GetTaskTypeOpenLv(i.type)).ToList();
        }

        /// <summary>
        /// Starts the first task whose id matches. Unknown ids do nothing.
        /// </summary>
        public void DoTask(uint taskId)
        {
            foreach (TaskVo vo in TaskList.Values)
            {
                if (vo.TaskId == taskId)
                {
                    TaskUtil.DoTask(vo);
                    break;
                }
            }
        }

        public uint GetMainTaskId()
        {
            foreach (TaskVo vo in TaskList.Values)
            {
                if (vo.type == TaskType.Main)
                    return vo.TaskId;
            }
            return 0;
        }

        public List<TaskVo> GetDoingTaskTZNPC()
        {
            // Accepted tasks of subType 13, ordered by type open level. Every task in the table
            // must have a config here, because SysTaskVo is read without a null check.
            return TaskList.Values.Where(i => i.SysTaskVo.subType == 13 && i.Statu == TaskStatu.StatuAccepted).OrderBy(i => GetTaskTypeOpenLv(i.type)).ToList();
        }

        public List<TaskVo> GetCanTakeTaskList()
        {
            return TaskList.Values.Where(i => i.Statu == TaskStatu.StatuUnAccept).OrderBy(i => GetTaskTypeOpenLv(i.type)).ToList();
        }

        /// <summary>
        /// Unlike GetCanTakeTaskList, this excludes the main task and requires CanTake.
        /// HasCanTakeTask and the navigator rely on that.
        /// </summary>
        public List<TaskVo> GetCanTakeReallyTaskList()
        {
            return TaskList.Values.Where(i => i.type != TaskType.Main && i.Statu == TaskStatu.StatuUnAccept && i.CanTake).OrderBy(i => GetTaskTypeOpenLv(i.type)).ToList();
        }

        /// <summary>
        /// Builds a new id list on every access. FindTaskByTypeAndLevel reads it once per task it
        /// checks.
        /// </summary>
        public List<uint> dailyTaskIdList
        {
            get { return dailyTaskList.Select(i => i.unikey).ToList(); }
        }

        public bool HasCanTakeTask()
        {
            return GetCanTakeReallyTaskList().Count > 0;
        }

        /// <summary>
        /// Counts track entries finished in a row from the start. For example, [(3/3), (1/2),
        /// (2/2)] gives 1, because counting stops at the first unfinished entry.
        /// </summary>
        public uint GetCurrentPlanId(List<PCustomDataType.PTaskTrack> track)
        {
            uint planId = 0;
            foreach (PCustomDataType.PTaskTrack item in track)
            {
                if (item.n != item.sum)
                    break;
                planId++;
            }
            return planId;
        }

        /// <summary>
        /// Builds a trace from the first NPC only. For example, map 3, NPC 100 at (5, 7) gives
        /// "tznpc.3.100.5.7". An empty list gives null.
        /// </summary>
        public string GetNpcTrace(List<PCustomDataType.PTaskNpc> npcInfo)
        {
            string trace = null;
            if (npcInfo.Count > 0)
            {
                PCustomDataType.PTaskNpc npc = npcInfo[0];
                trace = "tznpc." + npc.mapId + "." + npc.id + "." + npc.x + "." + npc.y;
            }
            return trace;
        }

        /// <summary>
        /// The methods from here on only serialize a request with the matching Module_6 writer and
        /// send it. None of them change local state.
        /// </summary>
        public void GetTaskInfo()
        {
            MemoryStream msdata = Module_6.write_6_1();
            AppNet.gameNet.send(msdata);
        }

        public void AccetpTask(uint taskId, uint npcId)
        {
            MemoryStream msdata = Module_6.write_6_2(taskId, npcId);
            AppNet.gameNet.send(msdata);
        }

        public void GiveUpTask(uint taskId)
        {
            MemoryStream msdata = Module_6.write_6_3(taskId);
            AppNet.gameNet.send(msdata);
        }

        public void CommitTask(uint taskId, uint npcId = 0, uint goodsId = 0)
        {
            MemoryStream msdata = Module_6.write_6_4(taskId, npcId, goodsId);
            AppNet.gameNet.send(msdata);
        }

        public void SendUpdateStar(uint taskId)
        {
            MemoryStream msdata = Module_6.write_6_24(taskId);
            AppNet.gameNet.send(msdata);
        }

        public void RequsetFinishTaskQuickly(byte taskType, byte type)
        {
            MemoryStream msdata = Module_6.write_6_8(taskType, type);
            AppNet.gameNet.send(msdata);
        }

        public void RequestNPCtalk(uint taskId, uint npcId)
        {
            MemoryStream msdata = Module_6.write_6_10(taskId, npcId);
            AppNet.gameNet.send(msdata);
        }

        public void RequestGetDrawAward(byte type, byte n)
        {
            MemoryStream msdata = Module_6.write_6_21(type, n);
            AppNet.gameNet.send(msdata);
        }

        public void PlayAction(uint taskId)
        {
            MemoryStream msdata = Module_6.write_6_26(taskId, 0);
            AppNet.gameNet.send(msdata);
        }

        public void GetTaskChapter(uint id)
        {
            MemoryStream msdata = Module_6.write_6_29(id);
            AppNet.gameNet.send(msdata);
        }

        /// <summary>
        /// Stops if a guide script triggers for this task. Otherwise it stops when any trailer's
        /// condition equals the condition id and the role level reaches that trailer's lvl. The
        /// condition id is the task itself for FinishTask and the previous id for other triggers;
        /// for example, task 1005 with another trigger checks 1004.
        /// </summary>
        public bool CheckStopAi(uint taskId, TriggerType type)
        {
            bool stop = false;
            uint conditionTaskId = type == TriggerType.FinishTask ? taskId : taskId - 1;
            stop = GuideScriptManager.Instance.TriggerGuide(taskId, type);
            if (!stop)
            {
                for (int i = 0; i < LimitList.Count; i++)
                {
                    if (LimitList[i].condition == conditionTaskId && MeVo.instance.Level >= LimitList[i].lvl)
                    {
                        stop = true;
                    }
                }
            }
            return stop;
        }

        /// <summary>
        /// A recorded type is done when its latest finished id is at or above this id; for example,
        /// a record of 110005 makes 110003 done. Main tasks without a record compare the current
        /// main task's Order with the config order, and count as done if there is no main task. Ids
        /// without a config count as done.
        /// </summary>
        public bool IsDoneTask(uint taskId)
        {
            SysTask task = BaseDataMgr.instance.GetDataById<SysTask>(taskId);
            if (task != null)
            {
                int type = task.type;
                if (DoneDic.ContainsKey(type))
                {
                    return DoneDic[type] >= taskId;
                }
                if (type == (int)TaskType.Main)
                {
                    TaskVo mainVo = Singleton<TaskModel>.Instance.GetTaskVoByType(TaskType.Main);
                    return mainVo == null || mainVo.Order > task.order;
                }
                return false;
            }
            return true;
        }

		public const string doingEffectName = "doingEff";

		/// <summary>
		/// One record per effect group. clicked stays true until Clear empties the list.
		/// </summary>
		internal class TaskDoingEffectInfo
		{
			public uint taskGroupId;
			public bool clicked;
		}

		// 任务点击减小半径功能相关数据
		private List<TaskDoingEffectInfo> taskEffectList = new List<TaskDoingEffectInfo>();

		/// <summary>
		/// Drops every effect click record before the base reset, so effects can show again after a
		/// clear.
		/// </summary>
		public override void Clear()
		{
			taskEffectList.Clear();
			base.Clear();
		}

		/// <summary>
		/// The group is task_effect[0] when it is non-zero, otherwise the task's own id, so tasks
		/// that share a group share one click flag. The task config must exist.
		/// </summary>
		private uint GetTaskDoingEffectGroupId(uint task)
		{
			SysTask taskData = BaseDataMgr.instance.GetDataById<SysTask>(task);
			return taskData.task_effect[0] != 0 ? taskData.task_effect[0] : task;
		}

		/// <summary>
		/// Marks the group as clicked only if NeedShowTaskDoingEffect has already created its
		/// record; otherwise the call does nothing.
		/// </summary>
		public void SetTaskClick(uint task)
		{
			TaskDoingEffectInfo effectInfo = taskEffectList.Find(x => x.taskGroupId == GetTaskDoingEffectGroupId(task));
			if (effectInfo != null)
				effectInfo.clicked = true;
		}

		public bool GetTaskClickState(uint task)
		{
			TaskDoingEffectInfo effectInfo = taskEffectList.Find(x => x.taskGroupId == GetTaskDoingEffectGroupId(task));
			if (effectInfo != null)
				return effectInfo.clicked;
			return false;
		}

		/// <summary>
		/// Needs a four-entry task_effect with a non-zero effect id in the fourth entry, which is
		/// written to effectId. The effect applies while the task in the second entry is done and
		/// the one in the third is not. The first time it applies, the group record is added
		/// unclicked and true is returned; after that it shows until the group is clicked.
		/// </summary>
		public bool NeedShowTaskDoingEffect(uint task, ref int effectId)
		{
			SysTask cfg = BaseDataMgr.instance.GetDataById<SysTask>(task);
			if (cfg != null && cfg.task_effect != null && cfg.task_effect.Length == 4 && cfg.task_effect[3] != 0)
			{
				effectId = cfg.task_effect[3];

				bool result = false;
				if (cfg.task_effect[1] == 0)
				{
					// 自己是起始任务
					result = IsDoneTask(cfg.task_effect[1]);
				}
				else
				{
					if (IsDoneTask(cfg.task_effect[1]) && !IsDoneTask(cfg.task_effect[2]))
					{
						result = true;
					}
				}

				if (result)
				{
					// Uses the same group rule as GetTaskDoingEffectGroupId, compared as int.
					TaskDoingEffectInfo effectInfo = taskEffectList.Find(x => (int)x.taskGroupId == (cfg.task_effect[0] != 0 ? cfg.task_effect[0] : cfg.taskId));
					if (effectInfo != null)
					{
						// 找到了数据 说明已经存在 根据标记判断
						return !effectInfo.clicked;
					}
					else
					{
						// 没找到 说明不存在 增加数据
						taskEffectList.Add(new TaskDoingEffectInfo() { taskGroupId = (uint)(cfg.task_effect[0] != 0 ? cfg.task_effect[0] : cfg.taskId), clicked = false });
						return true;
					}
				}
			}
			return false;
		}
    }
}
