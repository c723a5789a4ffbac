using System;
using System.Collections.Generic;
using com.game;
using com.game.manager;
using com.game.Public.Message;
using com.game.module.main;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Copy;
using Com.Game.Module.Role;
using Game.Tests.Net;
using PCustomDataType;
using UnityEngine;
using Xunit;

namespace Game.Tests.Copy
{
    // Entering and finishing a story copy as the program joins them: the quest whose trace is the
    // copy ("Wolf den", fb.20101), pressed on the main view's task panel, opens the copy screen
    // (CopyView, CopyPointView), which asks for the stages' info; its fight button changes the map;
    // killing the boss
    // (the copy's Wolf king, by the battle view's attack button) brings the copy reward to
    // AwardControl, the award screen opens and claiming leaves the copy;
    // dying there opens the fail screen, whose exit leaves it too.
    // Answered by the server stand-in from copy.script.
    [Collection("AppNet")]
    public class CopyEnterFinishTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Copy/copy.script");
        private const string Navigator = "Assets.Scripts.com.game.module.Task.TaskNavigator";
        private MapMode map;

        public CopyEnterFinishTests()
        {
            ServerSession.Fresh<MapControl>();
            ServerSession.Fresh<CopyControl>();
            ServerSession.Fresh<AwardControl>();
            ServerSession.Fresh<CopyPointMode>();
            map = Singleton<MapMode>.Instance;
            map.Clear();
        }

        public void Dispose()
        {
            ServerSession.Fresh(Internal.Type(Navigator));
            map.Clear();
            MapParser.Instance.MapId = 0;
            session.Dispose();
            AppMap.Instance.me = null;
            MeVo.instance.CurHp = 0;
        }

        private void EnterMap(uint mapId)
        {
            map.changeScene(mapId);
            session.StepUntil(() => map.CurMapId == mapId);
            map.ChangeSceneOver();
        }

        [Fact]
        public void TheQuestsTraceOpensTheCopyScreenWhoseFightButtonEntersTheCopy()
        {
            Game.Tests.Map.DisplayFrameTests.NewHero();
            // (the start's role is level 1, the quest's level)
            MeVo.instance.Level = 1;
            ServerSession.Fresh<com.game.module.Task.TaskModel>();
            ServerSession.Fresh<com.game.module.Task.TaskControl>();
            ServerSession.Fresh(Internal.Type(Navigator));
            MapParser.Instance.ResetMap();
            EnterMap(10000);
            session.StepUntil(() => AppMap.Instance.me != null && AppMap.Instance.me.ActState == 0);
            // The main view's task panel lists the quest; its row sends the hero along its trace.
            Singleton<MainView>.Instance.OpenView();
            Transform rows = null;
            session.StepUntil(() => (rows = Singleton<MainLeftView>.Instance.FindChild("task/panel/task/ScrollView/Grid").transform).childCount > 0 && rows.GetChild(0).gameObject.activeSelf);
            Assert.Contains("Wolf den", rows.GetChild(0).gameObject.FindInChild<UILabel>("name").text);
            Button quest = rows.GetChild(0).gameObject.FindInChild<Button>("btn_renwu");
            UICamera.Click(quest.gameObject);
            CopyPointMode mode = Singleton<CopyPointMode>.Instance;
            session.StepUntil(() => Singleton<CopyPointView>.Instance.IsOpened && mode.NormalRemainTimes == 6);

            GameObject row = Singleton<CopyPointView>.Instance.gameObject.FindChild("CopydetailViews/Grid/20101");
            Assert.Equal("Wolf den", row.FindInChild<UILabel>("name").text);
            Assert.Equal(1, mode.GetStarNum(20101));
            Assert.True(row.FindChild("star/1/star1").activeSelf);
            Assert.False(row.FindChild("star/2/star1").activeSelf);

            Button fight = row.FindInChild<Button>("btn");
            UICamera.Click(fight.gameObject);
            // In the city the fight button first asks whether to leave the map.
            session.PressConfirmOk();
            session.StepUntil(() => map.CurMapId == 20101);
            Assert.Equal(20101u, MeVo.instance.mapId);
        }

        [Fact]
        public void KillingTheBossBringsTheAwardScreenAndClaimingItLeavesTheCopy()
        {
            Game.Tests.Map.DisplayFrameTests.NewHero();
            ServerSession.Listen<RoleSkillViewControl>();
            ServerSession.Fresh<RoleSkillModel>();
            MapParser.Instance.ResetMap();
            EnterMap(20101);
            session.StepUntil(() => Singleton<MainView>.Instance.IsOpened && AppMap.Instance.me != null && AppMap.Instance.me.ActState == 0);
            // The start's skill info, then the battle view's attack button: Slash kills the boss,
            // the layout's Wolf king (120 hp), in three hits.
            Singleton<RoleSkillViewControl>.Instance.GetMySkillInfo(5);
            session.StepUntil(() => MeVo.instance.skills.Count == 1);
            AwardControl control = Singleton<AwardControl>.Instance;
            Button attack = Singleton<MainView>.Instance.skillView.view.FindInChild<Button>("container/jineng/btn_bigjineng");
            UICamera.Click(attack.gameObject);
            session.StepUntil(() => !control.CanInterrupt);
            Assert.Equal(0, Singleton<MonsterMgr>.Instance.LiveMonsterNumber);

            AwardVo award = Singleton<AwardMode>.Instance.award;
            Assert.Equal(20101u, award.copyId);
            Assert.Equal(3, award.grade);
            Assert.True(award.isFirstPass);
            Assert.Equal(600u, award.gold);   // 500 dropped + 100 of the copy's reward row
            Assert.Equal(200u, award.exp);
            PGoodsSimple potion = Assert.Single(award.dropList);
            Assert.Equal(100001u, potion.id);
            Assert.Equal(2u, potion.count);
            Assert.Equal(3, Singleton<CopyPointMode>.Instance.GetStarNum(20101));
            // The award screen waits for the hero's victory action to end.
            Assert.False(Singleton<CopyAwardView>.Instance.IsOpened);
            session.StepUntil(() => Singleton<CopyAwardView>.Instance.IsOpened);
            // Claiming takes the reward (8_24: the gold comes) and leaves the copy.
            ServerSession.Listen<RoleControl>();
            Button ok = Singleton<CopyAwardView>.Instance.gameObject.FindInChild<Button>("win/bottom/btn_close");
            // It shows once the award row has slid in and a second more has passed.
            session.StepUntil(() => ok.gameObject.activeInHierarchy);
            UICamera.Click(ok.gameObject);
            session.StepUntil(() => map.CurMapId == 10000);
            Assert.False(Singleton<CopyAwardView>.Instance.IsOpened);
            Assert.True(control.CanInterrupt);
            session.StepUntil(() => MeVo.instance.gold == 5600);
        }

        [Fact]
        public void SweepNeedsAThreeStarStageAndResetNeedsTheEntriesUsedUp()
        {
            Singleton<CopyControl>.Instance.RunAndOpenCopy(CopyType.Common);
            session.StepUntil(() => Singleton<CopyPointView>.Instance.IsOpened && Singleton<CopyPointMode>.Instance.NormalRemainTimes == 6);
            GameObject screen = Singleton<CopyPointView>.Instance.gameObject;

            // The only stage has one star: nothing to sweep, so the reset shows instead, with the
            // VIP allowance (2) of resets left.
            Assert.False(screen.FindChild("remain/btn_saodang").activeSelf);
            Assert.True(screen.FindChild("remain/btn_reset").activeSelf);
            Assert.Equal("2", screen.FindInChild<UILabel>("remain/reset").text);

            // The stage still has entries left today: no reset.
            Button reset = screen.FindInChild<Button>("remain/btn_reset");
            UICamera.Click(reset.gameObject);
            Assert.Equal(LanguageManager.GetWord("CopyPointView_3500"), MessageManager.messages[MessageManager.messages.Count - 1]);
        }
    
        [Fact]
        public void DyingInTheCopyOpensTheFailScreenAndItsExitLeavesTheCopy()
        {
            EnterMap(20101);
            // What the player's display does when the player dies in a copy.
            Singleton<CopyControl>.Instance.OpenCopyFailView(2);
            CopyFailView fail = Singleton<CopyFailView>.Instance;
            session.StepUntil(() => fail.IsOpened);
            Assert.Equal(2, fail.type);

            Button exit = fail.FindInChild<Button>("panel/button_exit");
            UICamera.Click(exit.gameObject);
            session.StepUntil(() => map.CurMapId == 10000);
            Assert.False(fail.IsOpened);
        }
    }
}
