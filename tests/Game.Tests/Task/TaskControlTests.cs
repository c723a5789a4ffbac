using System;
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.manager;
using com.game.module.Task;
using com.game.module.test;
using com.net;
using Game.Tests.Net;
using PCustomDataType;
using Proto;
using UnityEngine;
using Xunit;

namespace Game.Tests.Task
{
    [Collection("AppNet")]
    public class TaskControlTests : IDisposable
    {
        private const uint MainTaskId = 110001;
        private const uint BranchTaskId = 101001;

        public TaskControlTests()
        {
            PlayerLoop.Reset();
            // The two tasks the frames name are SysTask rows of data/config.txt: a main task
            // talked in at npc 100001 of map 10000, and a branch (支线) task.
            BaseDataMgr.instance.Init();
        }

        public void Dispose()
        {
            Singleton<TaskModel>.Instance.TaskList.Clear();
            AppNet.main = null;
            PlayerLoop.Reset();
        }

        private static NetData Frame(MemoryStream body)
        {
            NetData frame = new NetData((int)body.Length);
            Array.Copy(body.ToArray(), frame.GetBuffer(), body.Length);
            return frame;
        }

        private static PTaskTrack Track(uint n, uint sum)
        {
            PTaskTrack track = new PTaskTrack();
            track.n = n;
            track.sum = sum;
            track.id = 20001;
            return track;
        }

        /// <summary>
        /// The full task list (6_1) dispatched by AppNet.main reaches TaskControl, which hands it to
        /// TaskModel: the doing main task is accepted with its progress, the visible branch task
        /// waits unaccepted, and the model raises UpdateAllTask. A progress frame (6_5) that
        /// reaches the target makes the main task committable while it stays Accepted, and its
        /// talk step is reset.
        /// </summary>
        [Fact]
        public void TaskListAndProgressFramesUpdateTaskModel()
        {
            com.game.Main.Main main = NetTestHelpers.NewMain();
            // Made here rather than through Singleton, so its handlers are on this Main.
            new TaskControl();
            TaskModel model = Singleton<TaskModel>.Instance;
            List<int> codes = new List<int>();
            DataUpateHandler handler = (sender, code) => codes.Add(code);
            model.dataUpdated += handler;
            try
            {
                PTaskDoing doing = new PTaskDoing();
                doing.taskId = MainTaskId;
                doing.state = 0;
                doing.track.Add(Track(1, 3));
                MemoryStream info = new MemoryStream();
                proto_util.writeUByte(info, 6);
                proto_util.writeUByte(info, 1);
                proto_util.writeUInt(info, 110002);
                PTaskDoing.writeLoop(info, new List<PTaskDoing> { doing });
                proto_util.writeLoopUInt(info, new List<uint> { BranchTaskId });
                main.PushData(Frame(info));
                PlayerLoop.Step();

                Assert.Contains(TaskModel.UpdateAllTask, codes);
                Assert.Equal(110002u, model.NextMainTaskId);
                TaskVo mainTask = model.GetTaskVoByType(TaskType.Main);
                Assert.Equal(MainTaskId, mainTask.TaskId);
                Assert.Equal(TaskStatu.StatuAccepted, mainTask.Statu);
                Assert.False(mainTask.CanCommit);
                Assert.Equal(1u, mainTask.Num);
                Assert.Equal(3u, mainTask.Sum);
                TaskVo branch = model.GetTaskVoById(BranchTaskId);
                Assert.Equal(TaskStatu.StatuUnAccept, branch.Statu);
                Assert.True(branch.IsZhiXian);
                Assert.Equal(100001, branch.TargetNpcId);

                codes.Clear();
                MemoryStream track = new MemoryStream();
                proto_util.writeUByte(track, 6);
                proto_util.writeUByte(track, 5);
                proto_util.writeUInt(track, MainTaskId);
                proto_util.writeUInt(track, (uint)TaskStateType.Completed);
                PTaskTrack.writeLoop(track, new List<PTaskTrack> { Track(3, 3) });
                main.PushData(Frame(track));
                PlayerLoop.Step();

                Assert.Equal(new List<int> { TaskModel.UpdateTaskProgress, TaskModel.UpdateAllTask }, codes);
                Assert.True(mainTask.CanCommit);
                Assert.Equal(TaskStatu.StatuAccepted, mainTask.Statu);
                Assert.Equal(3u, mainTask.Num);
                Assert.Equal(0u, mainTask.NpcTalkNum);
                Assert.Equal(100001, mainTask.TargetNpcId);
            }
            finally
            {
                model.dataUpdated -= handler;
            }
        }
    }
}
