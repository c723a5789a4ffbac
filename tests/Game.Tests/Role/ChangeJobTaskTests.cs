using System;
using System.Linq;
using com.game;
using com.game.module.main;
using com.game.module.map;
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
            Singleton<MapMode>.Instance.Clear();
            MapParser.Instance.MapId = 0;
            AppMap.Instance.me = null;
            MeVo.instance.CurHp = 0;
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

        /// <summary>
        /// In the main city, the main view's task panel lists the job-advancement quest; its row's
        /// press does the quest (trace c.430), which opens the job change screen on the next tier
        /// (SysJob), whose go button asks for the change (3_68) and whose close button closes it.
        /// </summary>
        [Fact]
        public void QuestsRowOpensTheJobChangeWhoseGoAsksForIt()
        {
            Game.Tests.Map.DisplayFrameTests.NewHero();
            Game.Tests.Trade.GoodsLimitsShopTests.EnterCity(client, 0, 0);
            client.StepUntil(() => AppMap.Instance.me != null);
            ServerSession.Fresh<ChangeJobView>();
            Com.Game.Module.Role.RoleMode role = ServerSession.Fresh<Com.Game.Module.Role.RoleMode>();
            ServerSession.Listen<Com.Game.Module.Role.RoleControl>();
            client.PushLevel(1);
            Singleton<MainView>.Instance.OpenView();
            // The quest's row, named by its type once the task panel has built it (asked for by
            // name, the placeholder grid would make a blank one at once).
            Transform row = null;
            client.StepUntil(() => (row = Singleton<MainLeftView>.Instance.FindChild("task/panel/task/ScrollView/Grid").transform.Cast<Transform>().FirstOrDefault(r => r.name == "8")) != null);
            UICamera.Click(row.Find("btn_renwu").gameObject);
            ChangeJobView view = Singleton<ChangeJobView>.Instance;
            client.StepUntil(() => view.IsOpened);
            Assert.Equal("Blade master", view.FindInChild<UILabel>("right/go_skillUI/lab_jobName").text);
            Assert.Equal("Slash", view.FindInChild<UILabel>("right/go_skillUI/lab_skillName").text);

            UICamera.Click(view.FindChild("left/btn_go"));
            client.StepUntil(() => role.roleWorldLevelInfo != null);
            Assert.Equal(70, role.roleWorldLevelInfo.nextGrade);
            UICamera.Click(view.FindChild("btn_close"));
            Assert.False(view.IsOpened);
        }
    }
}
