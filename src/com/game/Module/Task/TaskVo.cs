using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using PCustomDataType;

namespace com.game.module.Task
{
    /// <summary>
    /// 任务数据. One task held by the player (or a daily entry of the tracker): its id, status and
    /// progress as the server sent them, with its config rows looked up by TaskId.
    /// </summary>
    public class TaskVo
    {
        private uint taskId;
        private SysTask sysTaskVo;
        private SysDailyTaskVo dailyTaskVo;
        private SysTeamTask teamTaskVo;

        public TaskStatu Statu;
        public bool CanCommit;           //已达成,可提交

        public uint Num;                 //第一个追踪项的进度
        public uint Sum;
        public uint trackId;
        public uint NpcTalkNum;          //已完成的前几步
        public string npcTrace;          //"tznpc.map.id.x.y", 服务器指定的对话npc
        public uint RemainTime;
        public uint star;
        public int times;                //免费刷新次数
        public int ItemId;               //采集的物品/怪物
        public int monsterIndex;
        public int order;                //每日任务的排序
        public bool IsTeamTask;          //血脉任务
        public int TaskIcon;             //npc头顶的任务特效id

        /// <summary>
        /// Setting the id drops the config rows looked up for the previous id.
        /// </summary>
        public uint TaskId
        {
            get { return taskId; }
            set
            {
                taskId = value;
                sysTaskVo = null;
                dailyTaskVo = null;
                teamTaskVo = null;
            }
        }

        public SysTask SysTaskVo
        {
            get
            {
                if (sysTaskVo == null)
                {
                    sysTaskVo = BaseDataMgr.instance.GetDataById<SysTask>(taskId);
                }
                return sysTaskVo;
            }
        }

        /// <summary>
        /// 每日任务配置, null for a task that is not a daily entry.
        /// </summary>
        public SysDailyTaskVo SysDailyTask
        {
            get
            {
                if (dailyTaskVo == null)
                {
                    dailyTaskVo = BaseDataMgr.instance.GetDataById<SysDailyTaskVo>(taskId);
                }
                return dailyTaskVo;
            }
        }

        public SysDailyTaskVo sysDailyTaskVo
        {
            get { return SysDailyTask; }
        }

        public SysTeamTask SysTeamTask
        {
            get
            {
                if (teamTaskVo == null)
                {
                    teamTaskVo = BaseDataMgr.instance.GetDataById<SysTeamTask>(taskId);
                }
                return teamTaskVo;
            }
        }

        /// <summary>
        /// The config type; 0 when the task has no config (the special task, daily entries).
        /// </summary>
        public TaskType type
        {
            get { return SysTaskVo != null ? (TaskType)SysTaskVo.type : 0; }
        }

        /// <summary>
        /// The config order of the task, or the daily order for a daily entry.
        /// </summary>
        public int Order
        {
            get { return SysTaskVo != null ? SysTaskVo.order : order; }
        }

        /// <summary>
        /// 接取等级: the first number of the config level field, "[]" meaning level 1.
        /// </summary>
        public int Level
        {
            get
            {
                if (SysTaskVo == null || string.IsNullOrEmpty(SysTaskVo.level) || SysTaskVo.level == "[]")
                {
                    return 1;
                }
                return StringUtils.GetStringToInt(SysTaskVo.level)[0];
            }
        }

        /// <summary>
        /// The role has reached the task's level.
        /// </summary>
        public bool CanTake
        {
            get { return Level <= MeVo.instance.Level; }
        }

        public bool IsZhiXian
        {
            get { return CheckIsZhiXian((int)type); }
        }

        /// <summary>
        /// 军团任务 (the guild task types).
        /// </summary>
        public bool IsGuideTask
        {
            get { return type == TaskType.Guild || type == TaskType.Guild1 || type == TaskType.Guild2 || type == TaskType.Guild3; }
        }

        /// <summary>
        /// The npc the task is talked to in its current status: the third field of its trace
        /// ("n.map.npc"), 0 when the trace names no npc.
        /// </summary>
        public int TargetNpcId
        {
            get
            {
                string info = TaskUtil.GetTraceInfo(this);
                string[] trace = info != null ? info.Split('.') : new string[0];
                int npcId = 0;
                if (trace.Length > 2)
                {
                    int.TryParse(trace[2], out npcId);
                }
                return npcId;
            }
        }

        /// <summary>
        /// 今日次数 of the task's type, as the server last sent it; null before that.
        /// </summary>
        public TaskCountInfo taskCountInfo
        {
            get
            {
                PTaskCount count = Singleton<TaskModel>.Instance.TaskLoopInfo.Find(i => i.type == (uint)type);
                if (count == null)
                {
                    return null;
                }
                TaskCountInfo info = new TaskCountInfo();
                info.type = (int)count.type;
                info.accept = (int)count.accept;
                info.total = (int)count.total;
                return info;
            }
        }

        public static bool CheckIsZhiXian(int type)
        {
            return type >= (int)TaskType.ZhiXian && type <= (int)TaskType.ZhiXian10;
        }
    }
}
