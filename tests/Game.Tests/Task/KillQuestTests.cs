using System;
using System.Collections.Generic;
using com.game.module.Task;
using com.game.module.test;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Task
{
    /// <summary>
    /// The kill quest 120002 from the main quest before it, as default.script answers: the main
    /// view's tracker row leads to npc 100001, whose task button hands in 120001 and then takes
    /// 120002; the row sends the hero to Field 1's two wolves, the battle view's attack button
    /// kills them and each death counts (6_5); done, the hero is guided back to the city, and the
    /// row leads to the npc, who takes it in (6_4) and offers the next main quest, 120003.
    /// </summary>
    [Collection("AppNet")]
    public class KillQuestTests : IDisposable
    {
        private const string Navigator = "Assets.Scripts.com.game.module.Task.TaskNavigator";
        private const string FunOpen = "Assets.Scripts.com.game.module.main.FunOpenMgr";
        private ServerSession session = new ServerSession("../../../stubs/GameServer/default.script");
        private TaskModel model;
        private com.game.module.map.MapMode map;

        public KillQuestTests()
        {
            Game.Tests.Map.DisplayFrameTests.NewHero();
            ServerSession.Listen<RoleSkillViewControl>();
            ServerSession.Fresh<RoleSkillModel>();
            ServerSession.Listen<Com.Game.Module.Role.RoleControl>();
            model = ServerSession.Fresh<TaskModel>();
            ServerSession.Fresh<TaskControl>();
            ServerSession.Fresh(Internal.Type(Navigator));
            ServerSession.Fresh<com.game.module.NpcDialog.NpcDialogModel>();
            ServerSession.Fresh<com.game.module.NpcDialog.NpcDialogView>();
            ServerSession.Fresh<NewTaskOrNpc.NewTaskView>();
            // Handing in 120001 opens the VIP chapters, whose trailer's guide (9001) is not yet done.
            com.game.module.Guide.GuideScriptManager.Instance.CacelGuideState();
            com.game.module.Guide.GuideScriptManager.Instance.SetGuideFlag(9001, false);
            ServerSession.Fresh<com.game.module.Guide.GuideView>();
            ServerSession.Fresh<ChapterView>();
            // The VIP chapter's targets, pushed on entering the world as default.script's 1_3 does
            // (150_1: target 1 claimed, 2 to claim), read by the chapter screen the guide opens.
            ServerSession.Fresh<ChapterMode>();
            ServerSession.Fresh<ChapterControl>();
            System.IO.MemoryStream targets = new System.IO.MemoryStream();
            Proto.proto_util.writeUByte(targets, 150);
            Proto.proto_util.writeUByte(targets, 1);
            Proto.proto_util.writeShort(targets, 2);
            new PCustomDataType.PMainChapter { id = 1, state = 2, rate = 5, max = 5 }.write(targets);
            new PCustomDataType.PMainChapter { id = 2, state = 1, rate = 3, max = 3 }.write(targets);
            session.Push(targets);
            Internal.Type(FunOpen).GetMethod("Clear").Invoke(null, null);
            Internal.Type(FunOpen).GetProperty("Instance").GetValue(null);
            session.PushLevel(1);
            map = Singleton<com.game.module.map.MapMode>.Instance;
            com.game.MapParser.Instance.ResetMap();
            map.changeScene(10000);
            session.StepUntil(() => map.CurMapId == 10000 && Singleton<com.game.module.main.MainView>.Instance.IsOpened
                && com.game.AppMap.Instance.me != null && com.game.AppMap.Instance.me.ActState == 0);
            // The start's skill info, as AppFacde.InitAfterIntoScene asks for it once in the scene.
            Singleton<RoleSkillViewControl>.Instance.GetMySkillInfo(5);
            session.StepUntil(() => com.game.vo.MeVo.instance.skills.Count > 0 && model.GetTaskVoByType(TaskType.Main) != null);
        }

        public void Dispose()
        {
            com.game.module.Guide.GuideScriptManager.Instance.CacelGuideState();
            com.game.module.Guide.GuideScriptManager.Instance.SetGuideFlag(9001, false);
            Internal.Type(FunOpen).GetMethod("Clear").Invoke(null, null);
            ServerSession.Fresh(Internal.Type(Navigator));
            Singleton<com.game.module.NpcDialog.NpcDialogView>.Instance.CloseView();
            map.Clear();
            com.game.module.map.MapMode.InStory = false;
            com.game.MapParser.Instance.MapId = 0;
            ServerSession.Fresh<TaskModel>();
            ServerSession.Fresh<TaskControl>();
            session.Dispose();
            com.game.AppMap.Instance.me = null;
            com.game.vo.MeVo.instance.CurHp = 0;
        }

        private UnityEngine.GameObject MainRow()
        {
            UnityEngine.Transform rows = Singleton<com.game.module.main.MainLeftView>.Instance.FindChild("task/panel/task/ScrollView/Grid").transform;
            for (int i = 0; i < rows.childCount; i++)
            {
                if (rows.GetChild(i).gameObject.activeSelf && rows.GetChild(i).Find("btn_renwu") != null)
                {
                    return rows.GetChild(i).gameObject;
                }
            }
            return null;
        }

        /// <summary>The tracker row pressed, then the task button of the npc's dialog.</summary>
        private void PressRowThenTaskButton()
        {
            UICamera.Click(MainRow().FindChild("btn_renwu"));
            session.StepUntil(() => Singleton<NewTaskOrNpc.NewTaskView>.Instance.IsOpened);
            UICamera.Click(Singleton<NewTaskOrNpc.NewTaskView>.Instance.FindChild("anchor/task/btn_task"));
        }

        [Fact]
        public void TheWolvesKilledCountForTheQuestWhichIsThenHandedIn()
        {
            PressRowThenTaskButton();
            // Its story plays; the guide points at the VIP chapters' button, whose screen is closed.
            com.game.module.Guide.GuideView guide = Singleton<com.game.module.Guide.GuideView>.Instance;
            session.StepUntil(() => model.GetTaskVoByType(TaskType.Main).TaskId == 120002 && guide.IsOpened);
            UICamera.Click(guide.GetGuideItemTf().gameObject);
            session.StepUntil(() => Singleton<ChapterView>.Instance.IsOpened);
            UICamera.Click(Singleton<ChapterView>.Instance.FindChild("go/btn_close"));
            session.StepUntil(() => !com.game.module.map.MapMode.InStory && Com.Game.Module.Story.StoryActionMgr.Instance.CurAction == null);
            PressRowThenTaskButton();
            session.StepUntil(() => model.GetTaskVoById(120002).Statu == TaskStatu.StatuAccepted);
            Assert.Contains("Wild wolf (0/2)", MainRow().FindInChild<UILabel>("tips").text);

            // The tracker as each wolf's death is counted: 1 of 2, then done (back to the npc).
            List<string> tracker = new List<string>();
            DataUpateHandler progress = (sender, code) =>
            {
                if (code == TaskModel.UpdateTaskProgress)
                {
                    tracker.Add(MainRow().FindInChild<UILabel>("tips").text.Trim());
                }
            };
            model.dataUpdated += progress;
            UICamera.Click(MainRow().FindChild("btn_renwu"));
            session.StepUntil(() => map.CurMapId == 10001 && Singleton<com.game.module.map.MonsterMgr>.Instance.LiveMonsterNumber == 2);
            // (the hero walks up to them)
            session.Step(120);
            UICamera.Click(Singleton<com.game.module.main.MainView>.Instance.skillView.view.FindChild("container/jineng/btn_bigjineng"));
            session.StepUntil(() => model.GetTaskVoById(120002).CanCommit);
            model.dataUpdated -= progress;
            Assert.Equal(new List<string> { "[ff0000]Wild wolf (1/2)[-]", "[00ff00]Elder[-]" }, tracker);
            Assert.Equal(2u, model.GetTaskVoById(120002).Num);

            session.StepUntil(() => map.CurMapId == 10000);
            PressRowThenTaskButton();
            session.StepUntil(() => model.GetTaskVoById(120002) == null);
            Assert.Equal(120003u, model.GetTaskVoByType(TaskType.Main).TaskId);
        }
    }
}
