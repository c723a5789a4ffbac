using System;
using com.game.module.Task;
using com.game.module.test;
using com.game.vo;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Role
{
    // The job-advancement quest line through the task panel (TaskNavigator, internal: reached
    // through Internal), ChangeJobTaskModel and ChangeJobTaskView, answered by the server stand-in from changejob.script.
    [Collection("AppNet")]
    public class ChangeJobTaskTests : IDisposable
    {
        private const string Navigator = "Assets.Scripts.com.game.module.Task.TaskNavigator";
        private ServerSession client = new ServerSession("../Role/changejob.script");

        public ChangeJobTaskTests()
        {
            ServerSession.Fresh<TaskModel>();
            ServerSession.Fresh<TaskControl>();
            ServerSession.Fresh<ChangeJobTaskModel>();
            // The view shows the player's model (SysRoleBaseInfoVo of job and sex).
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
        }

        public void Dispose()
        {
            ServerSession.Fresh<TaskModel>();
            ServerSession.Fresh<TaskControl>();
            ServerSession.Fresh(Internal.Type(Navigator));
            client.Dispose();
        }

        /// <summary>
        /// The task panel the main view builds asks for the task list (6_1); the job-advancement
        /// quest in it becomes ChangeJobTaskModel's task, and the advancement view shows it.
        /// </summary>
        [Fact]
        public void HeldQuestIsTheAdvancementViewsTask()
        {
            ChangeJobTaskModel model = Singleton<ChangeJobTaskModel>.Instance;
            Internal.Call(Internal.Fresh(Navigator), "Init", GameObject.CreatePlaceholder("task"));
            client.StepUntil(() => model.CurTaskVo != null);
            Assert.Equal(130001u, model.CurTaskVo.TaskId);
            Assert.True(model.IsChangeJobState);

            ChangeJobTaskView view = Singleton<ChangeJobTaskView>.Instance;
            view.OpenView();
            client.StepUntil(() => view.IsOpened);
            Assert.EndsWith("Path of the warrior", view.FindChild("right/task/task_name").GetComponent<UILabel>().text);
        }
    }
}
