using System;
using com.game.module.Task;
using com.game.module.test;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Guild
{
    // The guild hand-in (GuildTaskSubmitView, opened by guide id 515): it lists the material rows
    // of the guild tasks (types 31-33) TaskModel holds from the task list (6_1) and the day's
    // count (6_9); handing in a gathered row is confirmed and commits the task (6_4), whose reply
    // takes it off the list and redraws the view. Answers come from guildtask.script.
    [Collection("AppNet")]
    public class GuildTaskSubmitTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Guild/guildtask.script");
        private TaskModel model;

        public GuildTaskSubmitTests()
        {
            model = ServerSession.Fresh<TaskModel>();
            ServerSession.Fresh<TaskControl>();
            model.GetTaskInfo();
            session.StepUntil(() => model.GetTaskVoByType(31) != null && model.GetTaskVoByType(30).taskCountInfo != null);
        }

        public void Dispose()
        {
            ServerSession.Fresh<TaskModel>();
            ServerSession.Fresh<TaskControl>();
            session.Dispose();
        }

        [Fact]
        public void GatheredRowHandedInIsConfirmedCommittedAndTakenOffTheList()
        {
            GuildTaskSubmitView view = ServerSession.Fresh<GuildTaskSubmitView>();
            view.gameObject = GameObject.CreatePlaceholder("GuildTaskSubmitView");
            GameObject grid = NGUITools.FindChild(view.gameObject, "grid");
            for (int i = 1; i <= 3; i++)
            {
                GameObject.CreatePlaceholder(i.ToString()).transform.parent = grid.transform;
            }
            view.OpenView();
            session.StepUntil(() => view.IsOpened);

            Assert.Contains("今日剩余4次", view.FindInChild<UILabel>("times").text);
            Assert.EndsWith("Small potion", view.FindInChild<UILabel>("grid/1/name").text);

            UICamera.Click(view.FindInChild<Button>("grid/1/btn").gameObject);
            session.PressConfirmOk();
            session.StepUntil(() => model.GetTaskVoByType(31) == null);

            Assert.NotNull(model.GetTaskVoByType(30));
        }
    }
}
