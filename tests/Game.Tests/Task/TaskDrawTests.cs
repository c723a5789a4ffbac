using System;
using com.game.module.Task;
using com.game.module.test;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Task
{
    /// <summary>
    /// The quest reward card draw as the program joins it: the server's draw (6_20) reaches
    /// TaskControl, which opens TaskDrawView; the cards slide in, the turn-over button shuffles
    /// them, and the first card picked shows the first reward and sends the pick (6_21); the
    /// other cards then show the price of the next pick (config SysPriceVo 4801).
    /// </summary>
    [Collection("AppNet")]
    public class TaskDrawTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Task/task_draw.script");
        private object view;

        public TaskDrawTests()
        {
            ServerSession.Fresh<TaskModel>();
            ServerSession.Fresh<TaskControl>();
            view = Internal.Fresh("com.game.module.Task.TaskDrawView");
        }

        public void Dispose()
        {
            session.Dispose();
            ServerSession.Fresh(typeof(TaskModel));
            ServerSession.Fresh(typeof(TaskControl));
            ServerSession.Fresh(Internal.Type("com.game.module.Task.TaskDrawView"));
        }

        [Fact]
        public void FirstPickedCardShowsTheFirstRewardAndTheOthersTheNextPrice()
        {
            Singleton<TaskModel>.Instance.GetTaskInfo();
            session.StepUntil(() => (bool)Internal.Get(view, "IsOpened"));
            GameObject draw = (GameObject)Internal.Get(view, "gameObject");
            Button turnOver = draw.FindInChild<Button>("win/bottom/btn_turnover");
            session.StepUntil(() => turnOver.gameObject.activeSelf);

            UICamera.Click(turnOver.gameObject);
            session.StepUntil(() => (bool)Internal.Get(view, "hadShuffle"));
            Button card = draw.FindInChild<Button>("cards/2/Beimian");
            UICamera.Click(card.gameObject);

            Assert.Equal("Small potion", draw.FindInChild<UILabel>("cards/2/kapai/itemName").text);
            Assert.True(draw.FindChild("cards/1/price").activeSelf);
            Assert.Equal("20", draw.FindInChild<UILabel>("cards/1/price/txt").text);
            Assert.False(draw.FindChild("cards/2/price").activeSelf);
            Assert.True(draw.FindInChild<Button>("win/bottom/btn_close").gameObject.activeSelf);
        }
    }
}
