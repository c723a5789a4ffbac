using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game.module.battle;
using com.game.module.Experience;
using com.game.module.map;
using com.game.module.test;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Boss
{
    // The dark bosses as the program joins them (AppFacde.InitAfterIntoScene asks for their info
    // and the assists count): DarkBossControl hands the replies to DarkBossModel; the boss hub's
    // dark boss tab lists the floor's bosses with the attempts left (of the day's liveness entry)
    // and its challenge button enters the boss's hall, where the boss panel opens. Answered by the
    // server stand-in from boss.script.
    [Collection("AppNet")]
    public class DarkBossTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Boss/boss.script");
        private DarkBossModel mode;

        public DarkBossTests()
        {
            ServerSession.Fresh<DarkBossControl>();
            mode = ServerSession.Fresh<DarkBossModel>();
        }

        public void Dispose()
        {
            session.Dispose();
            ServerSession.Fresh<BattleView>();
            ServerSession.Fresh<DarkBossBattleView>();
        }

        [Fact]
        public void InfoAtEntryKeepsTheBossesAndTheAttemptsLeft()
        {
            List<int> codes = session.Record(mode);
            Singleton<DarkBossControl>.Instance.CheckRedPointNeed();
            Singleton<DarkBossControl>.Instance.RequestAssistCount();
            session.StepUntil(() => codes.Contains(DarkBossModel.Update_DarkBossInfo) && codes.Contains(DarkBossModel.UPDATE_ASSIST_COUNT));

            Assert.Equal(3, mode.RemanTimes);
            Assert.True(mode.ShowTips);
            Assert.Equal(3050001u, Assert.Single(mode.DarkBossInfo).bossId);
            Assert.Equal(80000u, mode.DarkBossInfo[0].hp);
        }

        [Fact]
        public void DarkBossTabListsTheFloorsBossAndItsChallengeEntersTheHall()
        {
            // What the start gets on entering: the day's liveness (pushed; asked here) and the bosses.
            Internal.Fresh("com.game.module.Experience.ExperienceControl");
            Internal.Call(Internal.Instance("com.game.module.Experience.ExperienceControl"), "GetInfo");
            Singleton<DarkBossControl>.Instance.CheckRedPointNeed();
            session.StepUntil(() => mode.RemanTimes == 3 && Singleton<ExperienceMode>.Instance.Infos.ContainsKey(497));
            ServerSession.Fresh<MapControl>();
            MapMode map = Singleton<MapMode>.Instance;
            map.Clear();
            map.changeScene(10000);
            session.StepUntil(() => map.CurMapId == 10000);
            map.ChangeSceneOver();

            // The hub opened on its VIP tab, then its dark boss tab pressed; the placeholder prefab
            // gets the first row of the boss list, as its prefab has.
            ServerSession.Fresh<DarkBossView>();
            UIGuideConst.openByUIGuideID(UIGuideConst.UI_VIPBOSS);
            object hub = Internal.Instance("Com.Game.Module.BOSS.DungeonBossView");
            session.StepUntil(() => (bool)Internal.Get(hub, "IsOpened"));
            GameObject hubObject = (GameObject)Internal.Get(hub, "gameObject");
            hubObject.FindChild("DarkBossView/list/scrollview/grid/0");
            UICamera.Click(hubObject.FindChild("function/DarkBoss"));
            DarkBossView view = Singleton<DarkBossView>.Instance;
            session.StepUntil(() => view.IsOpened && view.FindInChild<UILabel>("add/lab_count").text == "剩余次数：3/3");

            GameObject row = view.FindChild("list/scrollview/grid/0");
            Assert.Equal("[ffffff]Shadow warden  0级", row.FindInChild<UILabel>("lab_name").text);
            Assert.Equal("3阶", row.FindInChild<UILabel>("lab_jieshu").text);

            Button challenge = view.FindInChild<Button>("right/btn_button");
            UICamera.Click(challenge.gameObject);
            session.StepUntil(() => map.CurMapId == 30501);

            // The hall is a dark boss's map: BattleView (with the object the main view gives it,
            // opened as MapControl opens it) opens the boss panel, which shows what an assist earns.
            BattleView battle = ServerSession.Fresh<BattleView>();
            battle.gameObject = GameObject.CreatePlaceholder("BattleView");
            battle.OpenView();
            DarkBossBattleView panel = Singleton<DarkBossBattleView>.Instance;
            Assert.True(panel.IsOpened);
            Assert.Equal("协助成功可获得Gold：[ffe400]100", panel.FindInChild<UILabel>("left/assistInfo/score").text);
            Internal.Call(hub, "CloseView");
            map.Clear();
        }

        [Fact]
        public void ARefusedCallForGuildHelpShowsItsError()
        {
            Singleton<DarkBossControl>.Instance.RequestAssist();
            session.StepUntil(() => session.LastMessage == "Join a guild to ask it for help");
        }
    }
}
