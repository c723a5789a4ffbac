/*
 * Creates TaskVo task records in four ways: from a server PTaskDoing entry, from a task id plus
 * completion state, as a not-yet-accepted task, or as a placeholder task with no config id. The
 * PTaskDoing overload leaves the status rules to the id-and-state overload and only adds tracking
 * fields. IsExistTaskConfig lets a caller check the SysTask table before building one.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;

namespace com.game.module.Task
{
    public class TaskVoFactory
    {
        /// <summary>
        /// 通过服务器传过来的PTaskDoing对象来创建任务数据
        /// </summary>
        public static TaskVo CreateTaskVo(PTaskDoing data)
        {
            TaskVo vo = CreateTaskVo(data.taskId, data.state);
            // Progress, NPC trace, remaining time and star are copied only when at least one track
            // entry exists; an empty track list leaves TaskVo's defaults. Only the first entry
            // supplies Num, Sum and trackId.
            if (data.track.Count > 0)
            {
                vo.Num = data.track[0].n;
                vo.Sum = data.track[0].sum;
                vo.trackId = data.track[0].id;
                vo.NpcTalkNum = Singleton<TaskModel>.Instance.GetCurrentPlanId(data.track);
                vo.npcTrace = Singleton<TaskModel>.Instance.GetNpcTrace(data.npcInfo);
                vo.RemainTime = data.remainTime;
                vo.star = data.star;
            }
            return vo;
        }

        public static bool IsExistTaskConfig(uint id)
        {
            return BaseDataMgr.instance.GetDataById<SysTask>(id) != null;
        }

        /// <summary>
        /// 通过任务id和完成状态来创建任务数据
        /// </summary>
        /// <param name="TaskId">任务id</param>
        /// <param name="state">任务完成状态</param>
        public static TaskVo CreateTaskVo(uint TaskId, byte state)
        {
            var vo = new TaskVo();
            vo.TaskId = TaskId;
            vo.Statu = TaskStatu.StatuAccepted;
            // A completed state makes the task committable, but only non-main tasks switch to
            // Finished, so a completed main task stays Accepted with CanCommit true. SysTaskVo is
            // read only after TaskId is assigned.
            vo.CanCommit = state == (int)TaskStateType.Completed;
            if (vo.SysTaskVo.type != (int)TaskType.Main && vo.CanCommit)
            {
                vo.Statu = TaskStatu.StatuFinished;
            }
            return vo;
        }

        /// <summary>
        /// 通过任务id来创建未接受的任务
        /// </summary>
        public static TaskVo CreateTaskVoUnAccepted(uint TaskId)
        {
            // State 0 is passed so the shared setup runs, and the status is then forced to
            // UnAccept whatever that setup chose.
            var vo = CreateTaskVo(TaskId, 0);
            vo.Statu = TaskStatu.StatuUnAccept;
            return vo;
        }

        /// <summary>
        /// 创建一个特殊的任务,主要用于随时可以提交npc的请求,之所以存在这个任务对象是为了一些动态性提示(比如来自战斗主线的提示)可以与现有模型>并存
        /// </summary>
        public static TaskVo CreateSpecialTask()
        {
            return new TaskVo
            {
                TaskId = uint.MaxValue,
                Statu = TaskStatu.StatuAccepted,
                CanCommit = false
            };
        }
    }
}
