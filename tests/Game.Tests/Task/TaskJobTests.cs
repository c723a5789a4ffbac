using System;
using System.Collections.Generic;
using com.game.module.Task;
using com.game.module.test;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Task
{
    /// <summary>
    /// The quest jobs against the server stand-in (task.script): TaskModel asks for the task list
    /// (6_1) and sends accept (6_2), commit (6_4) and give up (6_3) as the task views do; the
    /// replies reach TaskControl's handlers and update TaskModel. The quests are the SysTask rows
    /// of data/config.txt.
    /// </summary>
    [Collection("AppNet")]
    public class TaskJobTests : IDisposable
    {
        private const uint MainTaskId = 110001;
        private const uint NextMainTaskId = 110002;
        private const uint BranchTaskId = 101001;
        private const uint NextBranchTaskId = 101002;

        private ServerSession session = new ServerSession("../Task/task.script");
        private TaskModel model;
        private List<int> codes = new List<int>();
        private int level = com.game.vo.MeVo.instance.Level;

        public TaskJobTests()
        {
            model = ServerSession.Fresh<TaskModel>();
            ServerSession.Fresh<TaskControl>();
            model.dataUpdated += OnUpdate;
            model.GetTaskInfo();
            session.StepUntil(() => codes.Contains(TaskModel.UpdateAllTask));
            codes.Clear();
        }

        public void Dispose()
        {
            Singleton<com.game.module.NpcDialog.NpcDialogView>.Instance.CloseView();
            Singleton<com.game.module.map.MapMode>.Instance.Clear();
            com.game.AppMap.Instance.me = null;
            com.game.vo.MeVo.instance.Level = level;
            model.dataUpdated -= OnUpdate;
            ServerSession.Fresh<TaskModel>();
            ServerSession.Fresh<TaskControl>();
            com.game.MapParser.Instance.MapId = 0;
            session.Dispose();
        }

        private void OnUpdate(object sender, int code)
        {
            codes.Add(code);
        }

        /// <summary>
        /// A commit comes in the world, on the main map with the main screen open (its function
        /// unlocks are checked on a commit).
        /// </summary>
        private void OpenMainScreen()
        {
            com.game.MapParser.Instance.MapId = 10000;
            Singleton<com.game.module.main.MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<com.game.module.main.MainView>.Instance.IsOpened);
        }

        /// <summary>
        /// The main screen's task tab, pressed while selected, opens the task view on its taken tab.
        /// Its tabs are one group: the can-take tab tapped, then the taken tab, which shows the held
        /// main quest again with its go button.
        /// </summary>
        [Fact]
        public void SelectedTaskTabPressedOpensTheTaskView()
        {
            ServerSession.Fresh<TaskView>();
            OpenMainScreen();
            session.StepUntil(() => Singleton<com.game.module.main.MainLeftView>.Instance.IsOpened);
            UIToggle tab = Singleton<com.game.module.main.MainLeftView>.Instance.FindInChild<UIToggle>("task/panel/btnTask");
            UICamera.Press(tab.gameObject, true);
            TaskView view = Singleton<TaskView>.Instance;
            session.StepUntil(() => view.IsOpened);

            UIToggle taken = view.FindInChild<UIToggle>("window/function/cur");
            UIToggle canTake = view.FindInChild<UIToggle>("window/function/cantake");
            Tap(canTake.gameObject);
            Assert.False(taken.value);
            Tap(taken.gameObject);
            Assert.True(taken.value);
            Assert.False(canTake.value);
            Assert.True(view.FindChild("window/left/body/ScrollView/Grid/" + (int) TaskType.Main).activeSelf);
            Assert.True(view.FindChild("window/right/btn_go").activeInHierarchy);
            UICamera.Click(view.FindChild("window/btn_close"));
        }

        /// <summary>
        /// The main screen's task and team tabs are one group: the task tab, on from the start,
        /// tapped stays on and opens the task view; the team tab tapped shows the team panel and
        /// switches the task tab off, and tapped again stays on; the task tab tapped switches the
        /// team tab off and hides the team panel.
        /// </summary>
        [Fact]
        public void TaskAndTeamTabsTappedEachShowTheirPanelAndStayOn()
        {
            ServerSession.Fresh<TaskView>();
            OpenMainScreen();
            com.game.module.main.MainLeftView left = Singleton<com.game.module.main.MainLeftView>.Instance;
            session.StepUntil(() => left.IsOpened);
            UIToggle task = left.FindInChild<UIToggle>("task/panel/btnTask");
            UIToggle team = left.FindInChild<UIToggle>("task/panel/btnTeam");
            UnityEngine.GameObject teamPanel = left.FindChild("task/panel/team");
            session.StepUntil(() => task.value && !teamPanel.activeSelf);

            Tap(task.gameObject);
            Assert.True(task.value);
            session.StepUntil(() => Singleton<TaskView>.Instance.IsOpened);
            UICamera.Click(Singleton<TaskView>.Instance.FindChild("window/btn_close"));

            Tap(team.gameObject);
            Assert.True(team.value);
            Assert.False(task.value);
            Assert.True(teamPanel.activeSelf);
            Tap(team.gameObject);
            Assert.True(team.value);
            Assert.True(teamPanel.activeSelf);

            Tap(task.gameObject);
            Assert.True(task.value);
            Assert.False(team.value);
            Assert.False(teamPanel.activeSelf);
        }

        /// <summary>
        /// The branch quest, below the main one, chosen in the task view and gone to by its go
        /// button: the task view opened again by the task tab shows that quest, and its row alone
        /// is highlighted.
        /// </summary>
        [Fact]
        public void TaskViewOpensAgainOnTheQuestLastGoneTo()
        {
            ServerSession.Fresh<TaskView>();
            OpenMainScreen();
            model.AccetpTask(BranchTaskId, 100001);
            session.StepUntil(() => model.GetTaskVoById(BranchTaskId).Statu == TaskStatu.StatuAccepted);
            UIToggle tab = Singleton<com.game.module.main.MainLeftView>.Instance.FindInChild<UIToggle>("task/panel/btnTask");
            UICamera.Press(tab.gameObject, true);
            TaskView view = Singleton<TaskView>.Instance;
            session.StepUntil(() => view.IsOpened);
            string grid = "window/left/body/ScrollView/Grid/";
            UICamera.Click(view.FindChild(grid + "101"));
            UICamera.Click(view.FindChild("window/right/btn_go"));
            Assert.False(view.IsOpened);

            UICamera.Press(tab.gameObject, true);
            session.StepUntil(() => view.IsOpened);
            Assert.Equal("Test branch quest", view.FindInChild<UILabel>("window/right/taskName").text);
            Assert.False(view.FindInChild<Button>(grid + (int) TaskType.Main).highLight.gameObject.activeSelf);
            Assert.True(view.FindInChild<Button>(grid + "101").highLight.gameObject.activeSelf);
            UICamera.Click(view.FindChild("window/btn_close"));
            TaskUtil.m_CurrTask = null;
        }

        /// <summary>A player's tap: press, release, click.</summary>
        private static void Tap(UnityEngine.GameObject go)
        {
            UICamera.Press(go, true);
            UICamera.Press(go, false);
            UICamera.Click(go);
        }

        /// <summary>
        /// In the main city (its layout places npc 100001), the task view's go button walks the
        /// hero to the done main quest's npc, whose dialog opens on the quest once in reach; its
        /// task button hands the quest in, then takes the next, and the waiting view it opens
        /// closes on each reply.
        /// </summary>
        [Fact]
        public void GoButtonWalksToTheQuestNpcWhoseDialogHandsItInAndTakesTheNext()
        {
            ActionMgr.initActData(UnityEngine.Resources.Load<UnityEngine.TextAsset>("actiondata").bytes);
            ServerSession.Listen<Com.Game.Module.Role.RoleControl>();
            session.PushLevel(1);
            ServerSession.Fresh<com.game.module.map.MapControl>();
            com.game.module.map.MapMode map = Singleton<com.game.module.map.MapMode>.Instance;
            map.Clear();
            List<int> changes = session.Record(map);
            com.game.vo.MeVo.instance.job = 1;
            com.game.vo.MeVo.instance.sex = 1;
            map.changeScene(10000);
            session.StepUntil(() => changes.Contains(com.game.module.map.MapMode.UPDATE_CHANGE_SCENE_OVER)
                && com.game.AppMap.Instance.GetNpc("100001") != null && com.game.vo.MeVo.instance.CurHp > 0);
            ServerSession.Fresh<TaskView>();
            ServerSession.Fresh<com.game.module.NpcDialog.NpcDialogModel>();
            ServerSession.Fresh<com.game.module.NpcDialog.NpcDialogView>();
            ServerSession.Fresh<NewTaskOrNpc.NewTaskView>();
            OpenMainScreen();
            session.StepUntil(() => Singleton<com.game.module.main.MainLeftView>.Instance.IsOpened);
            UIToggle tab = Singleton<com.game.module.main.MainLeftView>.Instance.FindInChild<UIToggle>("task/panel/btnTask");
            UICamera.Press(tab.gameObject, true);
            session.StepUntil(() => Singleton<TaskView>.Instance.IsOpened);

            UICamera.Click(Singleton<TaskView>.Instance.FindChild("window/right/btn_go"));
            session.StepUntil(() => Singleton<NewTaskOrNpc.NewTaskView>.Instance.IsOpened);
            Assert.Equal(MainTaskId, Singleton<com.game.module.NpcDialog.NpcDialogModel>.Instance.CurrentTaskVo.TaskId);

            UICamera.Click(Singleton<NewTaskOrNpc.NewTaskView>.Instance.FindChild("anchor/task/btn_task"));
            Assert.True(Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.IsOpened);
            session.StepUntil(() => model.GetTaskVoById(MainTaskId) == null);
            Assert.False(Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.IsOpened);

            // The next main quest, taken there the same way: the waiting view closes on its accept.
            tab.onPress(tab.gameObject, true);
            session.StepUntil(() => Singleton<TaskView>.Instance.IsOpened);
            UICamera.Click(Singleton<TaskView>.Instance.FindChild("window/right/btn_go"));
            session.StepUntil(() => Singleton<NewTaskOrNpc.NewTaskView>.Instance.IsOpened);
            UICamera.Click(Singleton<NewTaskOrNpc.NewTaskView>.Instance.FindChild("anchor/task/btn_task"));
            session.StepUntil(() => model.GetTaskVoById(NextMainTaskId).Statu == TaskStatu.StatuAccepted);
            Assert.False(Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.IsOpened);
        }

        [Fact]
        public void AcceptedBranchTaskIsMarkedAcceptedThenGivenUpIsRemoved()
        {
            Assert.Equal(TaskStatu.StatuUnAccept, model.GetTaskVoById(BranchTaskId).Statu);

            model.AccetpTask(BranchTaskId, 100001);
            session.StepUntil(() => codes.Contains(TaskModel.UpdateAddTask));
            TaskVo branch = model.GetTaskVoById(BranchTaskId);
            Assert.Equal(TaskStatu.StatuAccepted, branch.Statu);
            Assert.False(branch.CanCommit);
            Assert.Equal(2u, branch.star);

            model.GiveUpTask(BranchTaskId);
            session.StepUntil(() => codes.Contains(TaskModel.UpdateGiveUp));
            Assert.Null(model.GetTaskVoById(BranchTaskId));
            Assert.NotNull(model.GetTaskVoById(MainTaskId));
        }

        [Fact]
        public void CommittedMainTaskIsDoneAndReplacedByItsSuccessor()
        {
            OpenMainScreen();
            TaskVo main = model.GetTaskVoByType(TaskType.Main);
            Assert.Equal(MainTaskId, main.TaskId);
            Assert.True(main.CanCommit);

            model.CommitTask(MainTaskId, 100001);
            session.StepUntil(() => model.GetTaskVoById(MainTaskId) == null);
            TaskVo next = model.GetTaskVoByType(TaskType.Main);
            Assert.Equal(NextMainTaskId, next.TaskId);
            Assert.Equal(TaskStatu.StatuUnAccept, next.Statu);
            Assert.Null(model.GetTaskVoById(MainTaskId));
            Assert.True(Singleton<TaskControl>.Instance.IsFinishEfffectPlaying);
        }

        /// <summary>
        /// A committed task other than the main one queues the visible task of its config type;
        /// TaskControl accepts it at once (6_2 at npc 0) and the accepted task joins the list.
        /// </summary>
        [Fact]
        public void CommittedBranchTaskAcceptsTheNextVisibleBranchTask()
        {
            OpenMainScreen();
            model.AccetpTask(BranchTaskId, 100001);
            session.StepUntil(() => codes.Contains(TaskModel.UpdateAddTask));
            codes.Clear();

            model.CommitTask(BranchTaskId);
            session.StepUntil(() => codes.Contains(TaskModel.UpdateAddTask));
            Assert.Null(model.GetTaskVoById(BranchTaskId));
            TaskVo next = model.GetTaskVoById(NextBranchTaskId);
            Assert.Equal(TaskStatu.StatuAccepted, next.Statu);
            Assert.Equal(1u, next.star);
            Assert.Equal(MainTaskId, model.GetTaskVoByType(TaskType.Main).TaskId);
        }
    }
}
