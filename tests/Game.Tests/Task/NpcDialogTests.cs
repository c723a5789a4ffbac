using System;
using System.Collections.Generic;
using com.game.module.NpcDialog;
using com.game.module.Task;
using com.game.module.test;
using Game.Tests.Net;
using NewTaskOrNpc;
using UnityEngine;
using Xunit;

namespace Game.Tests.Task
{
    /// <summary>
    /// Talking to a quest npc against the server stand-in, as a click on an npc does
    /// (ClickEventHandler, type 200): NpcDialogModel.SetCurNpc, then NpcDialogView opens and
    /// shows the npc's task in NewTaskView; its task button acts on the task and closes both.
    /// The task list is loaded and the main screen open first.
    /// </summary>
    public abstract class NpcDialogSession : IDisposable
    {
        internal ServerSession session;
        protected TaskModel model;

        protected NpcDialogSession(string script)
        {
            session = new ServerSession("../Task/" + script);
            model = ServerSession.Fresh<TaskModel>();
            ServerSession.Fresh<TaskControl>();
            ServerSession.Fresh<NpcDialogModel>();
            ServerSession.Fresh<NpcDialogView>();
            ServerSession.Fresh<NewTaskView>();
            List<int> codes = session.Record(model);
            model.GetTaskInfo();
            session.StepUntil(() => codes.Contains(TaskModel.UpdateAllTask));
            com.game.MapParser.Instance.MapId = 10000;
            Singleton<com.game.module.main.MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<com.game.module.main.MainView>.Instance.IsOpened);
        }

        public void Dispose()
        {
            ServerSession.Fresh<TaskModel>();
            ServerSession.Fresh<TaskControl>();
            com.game.MapParser.Instance.MapId = 0;
            session.Dispose();
        }

        protected void TalkTo(uint npcId)
        {
            Singleton<NpcDialogModel>.Instance.SetCurNpc(npcId, 0u, 200);
            Singleton<NpcDialogView>.Instance.OpenView();
            session.StepUntil(() => Singleton<NewTaskView>.Instance.IsOpened);
        }

        protected static void PressTaskButton()
        {
            Button button = Singleton<NewTaskView>.Instance.FindInChild<Button>("anchor/task/btn_task");
            UICamera.Click(button.gameObject);
        }
    }

    /// <summary>
    /// The done main quest 110001 waits at npc 100001 (task.script): its dialog hands it in.
    /// </summary>
    [Collection("AppNet")]
    public class NpcDialogTests : NpcDialogSession
    {
        private const uint MainTaskId = 110001;

        public NpcDialogTests() : base("task.script")
        {
        }

        [Fact]
        public void TalkingToTheQuestNpcCommitsTheDoneMainQuest()
        {
            TalkTo(100001);
            Assert.Equal(MainTaskId, Singleton<NpcDialogModel>.Instance.CurrentTaskVo.TaskId);
            Assert.Equal("Test main quest", Singleton<NewTaskView>.Instance.FindInChild<UILabel>("anchor/bg/title_bg/title").text);
            Assert.True(Singleton<NewTaskView>.Instance.FindChild("anchor/task").activeSelf);

            PressTaskButton();
            Assert.False(Singleton<NpcDialogView>.Instance.IsOpened);
            session.StepUntil(() => model.GetTaskVoById(MainTaskId) == null);
            Assert.Equal(110002u, model.GetTaskVoByType(TaskType.Main).TaskId);
        }
    }

    /// <summary>
    /// A quest done by talking (subType 5, task_talk.script): its npc's dialog offers the talk,
    /// and the button sends the talk (6_10) instead of a commit; the server's progress (6_5)
    /// makes the quest ready to hand in.
    /// </summary>
    [Collection("AppNet")]
    public class NpcTalkTests : NpcDialogSession
    {
        private const uint TalkTaskId = 101005;

        public NpcTalkTests() : base("task_talk.script")
        {
        }

        [Fact]
        public void TalkingToTheTalkQuestsNpcMakesItReadyToHandIn()
        {
            Assert.False(model.GetTaskVoById(TalkTaskId).CanCommit);
            TalkTo(100002);
            Assert.Equal(TalkTaskId, Singleton<NpcDialogModel>.Instance.CurrentTaskVo.TaskId);

            PressTaskButton();
            session.StepUntil(() => model.GetTaskVoById(TalkTaskId).CanCommit);
            Assert.Equal(TaskStatu.StatuFinished, model.GetTaskVoById(TalkTaskId).Statu);
            Assert.Equal(1u, model.GetTaskVoById(TalkTaskId).Num);
        }
    }
    /// <summary>
    /// An npc with no task shows its functions (NpcFunctionView, config SysNpcVo and
    /// SysGuideLimitVo): the gatekeeper 100003 has one, which the open dialog runs at once; it
    /// closes the dialog and asks for the scene change to map 19001 (4_1).
    /// </summary>
    [Collection("AppNet")]
    public class NpcFunctionTests : NpcDialogSession
    {
        public NpcFunctionTests() : base("npc_function.script")
        {
            ServerSession.Fresh<com.game.module.map.MapControl>();
            Singleton<com.game.module.map.MapMode>.Instance.Clear();
        }

        [Fact]
        public void TalkingToAFunctionNpcRunsItsFunction()
        {
            Singleton<NpcDialogModel>.Instance.SetCurNpc(100003, 0u, 200);
            Singleton<NpcDialogView>.Instance.OpenView();
            session.StepUntil(() => Singleton<com.game.module.map.MapMode>.Instance.CurMapId == 19001);
            Assert.Null(Singleton<NpcDialogModel>.Instance.CurrentTaskVo);
            Assert.False(Singleton<NpcDialogView>.Instance.IsOpened);
            Singleton<com.game.module.map.MapMode>.Instance.Clear();
        }
    }
}

namespace Game.Tests.Task
{
    /// <summary>
    /// A story belongs to handing in the main quest 120001 (the quest_finished entry of
    /// Resources/Xml/Story/entry.xml, task_story.script): its dialog's task button hands it in,
    /// and the story first_steps plays its subtitle over the hidden main screen, then ends. The
    /// quest opens the VIP chapters (function trailer 1): their button flies in (FunOpenMgr,
    /// MainView.ShowFunFlyIcon) and the trailer's guide 9001 points at it until it is pressed.
    /// </summary>
    [Collection("AppNet")]
    public class NpcDialogStoryTests : NpcDialogSession, IDisposable
    {
        public NpcDialogStoryTests() : base("task_story.script")
        {
            ServerSession.Fresh<Com.Game.Module.Story.StoryControl>();
            ServerSession.Fresh<Com.Game.Module.Story.StoryMode>();
            ServerSession.Fresh<Com.Game.Module.Story.StoryView>();
            ServerSession.Fresh<Com.Game.Module.Story.BlackSlideStoryView>();
            // The player's display, as entering a scene makes it (the main screen hides with it),
            // with the models' action data the start loads.
            ActionMgr.initActData(Resources.Load<TextAsset>("actiondata").bytes);
            com.game.vo.MeVo.instance.job = 1;
            com.game.vo.MeVo.instance.sex = 1;
            ServerSession.Fresh<com.game.module.map.MapControl>().CreateMe(() => { });
        }

        public new void Dispose()
        {
            com.game.module.map.MapMode.InStory = false;
            com.game.AppMap.Instance.me = null;
            base.Dispose();
        }

        [Fact]
        public void HandingInTheFirstQuestPlaysItsStory()
        {
            TalkTo(100001);
            PressTaskButton();
            Com.Game.Module.Story.StoryView story = Singleton<Com.Game.Module.Story.StoryView>.Instance;
            session.StepUntil(() => story.IsOpened && story.SubtitleWindow.activeSelf);
            Assert.Equal("The first steps are taken; the road goes on", story.SubtitleText.text);
            Assert.True(com.game.module.map.MapMode.InStory);
            Assert.Equal(120002u, model.GetTaskVoByType(TaskType.Main).TaskId);

            session.StepUntil(() => !com.game.module.map.MapMode.InStory && !Singleton<Com.Game.Module.Story.BlackSlideStoryView>.Instance.IsOpened);
        }

        [Fact]
        public void HandingInTheFirstQuestOpensTheVipChaptersWhoseGuidePointsAtThem()
        {
            com.game.module.Guide.GuideScriptManager guide = com.game.module.Guide.GuideScriptManager.Instance;
            guide.SetGuideFlag(9001, false);
            ServerSession.Fresh<com.game.module.Guide.GuideView>();
            ServerSession.Fresh<ChapterView>();
            // The VIP chapter's targets as the server pushes them on entering the world (150_1:
            // target 1 claimed, 2 to claim), read by the chapter screen the guided button opens.
            ServerSession.Fresh<ChapterMode>();
            ServerSession.Fresh<ChapterControl>();
            System.IO.MemoryStream targets = new System.IO.MemoryStream();
            Proto.proto_util.writeUByte(targets, 150);
            Proto.proto_util.writeUByte(targets, 1);
            Proto.proto_util.writeShort(targets, 2);
            new PCustomDataType.PMainChapter { id = 1, state = 2, rate = 5, max = 5 }.write(targets);
            new PCustomDataType.PMainChapter { id = 2, state = 1, rate = 3, max = 3 }.write(targets);
            session.Push(targets);
            // The function trailers as the main screen (open, with the task list) reads them.
            Type funOpen = Internal.Type("Assets.Scripts.com.game.module.main.FunOpenMgr");
            funOpen.GetMethod("Clear").Invoke(null, null);
            funOpen.GetProperty("Instance").GetValue(null);
            try
            {
                TalkTo(100001);
                PressTaskButton();
                session.StepUntil(() => guide.IsInGuide && Singleton<com.game.module.Guide.GuideView>.Instance.IsOpened);
                Assert.Equal(9001, guide.curGuideType);
                Button vip = Singleton<com.game.module.main.MainView>.Instance.FindInChild<Button>("topleft/juese/btn_vip");
                Assert.Same(vip.transform, Singleton<com.game.module.Guide.GuideView>.Instance.GetGuideItemTf());

                UICamera.Click(vip.gameObject);
                Assert.False(guide.IsInGuide);
                Assert.True(guide.GetGuideFlag(9001));
                // (the quest's story, played meanwhile, ends)
                session.StepUntil(() => Com.Game.Module.Story.StoryActionMgr.Instance.CurAction == null);
            }
            finally
            {
                // (the flag stays set: a fly-in still under way starts the guide no more)
                guide.CacelGuideState();
                funOpen.GetMethod("Clear").Invoke(null, null);
            }
        }
    }
}
