using System.IO;
using com.game.module.test;
using Com.Game.Module.Story;
using Com.Game.Module.Waiting;
using com.game.Public.LevelUpEffect;
using com.net.interfaces;
using Proto;

namespace com.game.module.Task
{
    /// <summary>
    /// 任务. Hands the task messages of module 6 to TaskModel; the requests themselves are sent by
    /// TaskModel (6_1 .. 6_29) and here (6_31).
    /// </summary>
    public class TaskControl : BaseControl<TaskControl>
    {
        /// <summary>
        /// Seconds the task-finish effect plays after a commit; a level-up reached meanwhile waits
        /// for it.
        /// </summary>
        public const float FinishEffectTime = 1.5f;

        /// <summary>
        /// 任务完成特效播放中
        /// </summary>
        public bool IsFinishEfffectPlaying;

        /// <summary>
        /// A level-up arrived while the finish effect played; it is shown when the effect ends.
        /// </summary>
        public bool hasLevelUp;

        public TaskControl()
            : base()
        {
        }

        protected override void NetListener()
        {
            // Command ids equal module*256+sub: 6*256+1 = 1537 ...
            AppNet.main.addCMD(1537, ReceiveTaskInfo);//6-1
            AppNet.main.addCMD(1538, ReceiveTaskAccept);//6-2
            AppNet.main.addCMD(1539, ReceiveTaskGiveUp);//6-3
            AppNet.main.addCMD(1540, ReceiveTaskCommit);//6-4
            AppNet.main.addCMD(1541, ReceiveTaskTrack);//6-5
            AppNet.main.addCMD(1542, ReceiveTaskVisible);//6-6
            AppNet.main.addCMD(1544, ReceiveTaskFinish);//6-8
            AppNet.main.addCMD(1545, ReceiveTaskCount);//6-9
            AppNet.main.addCMD(1556, ReceiveDrawReward);//6-20
            AppNet.main.addCMD(1560, ReceiveRefreshStar);//6-24
            AppNet.main.addCMD(1561, ReceiveFreeRefreshTimes);//6-25
        }

        //全部任务信息
        private void ReceiveTaskInfo(INetData data)
        {
            TaskInfoMsg_6_1 msg = new TaskInfoMsg_6_1();
            msg.read(data.GetMemoryStream());
            Singleton<TaskModel>.Instance.UpdateTaskInfo(msg);
        }

        //接受任务: the waiting view NewTaskView opened on the accept closes; a story may belong to
        // the task accepted (quest_add).
        private void ReceiveTaskAccept(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            TaskAcceptMsg_6_2 msg = new TaskAcceptMsg_6_2();
            msg.read(data.GetMemoryStream());
            Singleton<TaskModel>.Instance.UpdateTaskInfo(msg);
            Singleton<StoryControl>.Instance.TriggerTaskStory("quest_add", msg.taskId);
        }

        //放弃任务
        private void ReceiveTaskGiveUp(INetData data)
        {
            TaskGiveUpMsg_6_3 msg = new TaskGiveUpMsg_6_3();
            msg.read(data.GetMemoryStream());
            Singleton<TaskModel>.Instance.UpdataTaskInfo(msg);
        }

        //提交任务: the waiting view NewTaskView opened on the hand-in closes, the finish effect
        // starts playing, the next queued tasks are accepted and a story may belong to the task
        // handed in (quest_finished).
        private void ReceiveTaskCommit(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            TaskCommitMsg_6_4 msg = new TaskCommitMsg_6_4();
            msg.read(data.GetMemoryStream());
            IsFinishEfffectPlaying = true;
            vp_Timer.In(FinishEffectTime, FinishEffectEnd);
            Singleton<TaskModel>.Instance.UpdateTaskInfo(msg);
            Singleton<TaskModel>.Instance.AccpetNext();
            Singleton<StoryControl>.Instance.TriggerTaskStory("quest_finished", msg.taskId);
        }

        //任务进度
        private void ReceiveTaskTrack(INetData data)
        {
            TaskTrackInfoMsg_6_5 msg = new TaskTrackInfoMsg_6_5();
            msg.read(data.GetMemoryStream());
            Singleton<TaskModel>.Instance.UpdateTaskTrack(msg);
        }

        //可接任务
        private void ReceiveTaskVisible(INetData data)
        {
            TaskVisibleMsg_6_6 msg = new TaskVisibleMsg_6_6();
            msg.read(data.GetMemoryStream());
            Singleton<TaskModel>.Instance.UpdateCanTakeList(msg);
        }

        //快速完成
        private void ReceiveTaskFinish(INetData data)
        {
            TaskFinishMsg_6_8 msg = new TaskFinishMsg_6_8();
            msg.read(data.GetMemoryStream());
            Singleton<TaskModel>.Instance.OnQuicklyFinishTask(msg);
            Singleton<TaskModel>.Instance.AccpetNext();
        }

        //每日任务次数
        private void ReceiveTaskCount(INetData data)
        {
            TaskTaskCountMsg_6_9 msg = new TaskTaskCountMsg_6_9();
            msg.read(data.GetMemoryStream());
            Singleton<TaskModel>.Instance.UpdateTaskLoopInfo(msg.list);
        }

        //翻牌奖励
        private void ReceiveDrawReward(INetData data)
        {
            TaskDrawRewardMsg_6_20 msg = new TaskDrawRewardMsg_6_20();
            msg.read(data.GetMemoryStream());
            Singleton<TaskDrawView>.Instance.OpenView(msg);
        }

        //刷新星级
        private void ReceiveRefreshStar(INetData data)
        {
            TaskRefreshStarMsg_6_24 msg = new TaskRefreshStarMsg_6_24();
            msg.read(data.GetMemoryStream());
            Singleton<TaskModel>.Instance.UpdateTaskStar(msg);
        }

        //免费刷新次数
        private void ReceiveFreeRefreshTimes(INetData data)
        {
            TaskFreeRefreshTimesMsg_6_25 msg = new TaskFreeRefreshTimesMsg_6_25();
            msg.read(data.GetMemoryStream());
            Singleton<TaskModel>.Instance.UpdateTaskTimes(msg);
        }

        private void FinishEffectEnd()
        {
            IsFinishEfffectPlaying = false;
            if (hasLevelUp)
            {
                hasLevelUp = false;
                LevelUp();
            }
        }

        /// <summary>
        /// 升级特效
        /// </summary>
        public void LevelUp()
        {
            Singleton<LevelUpEffect>.Instance.OpenView();
        }

        /// <summary>
        /// 领取功能预告奖励
        /// </summary>
        public void Request_6_31(byte id)
        {
            MemoryStream msdata = Module_6.write_6_31(id);
            AppNet.gameNet.send(msdata);
        }
    }
}
