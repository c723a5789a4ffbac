using System;
using Assets.Scripts.com.game.module.DevilsTower;
using com.game.module.map;
using com.game.module.test;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Copy
{
    // The devil's tower as the program joins it: the events screen's daily row 407 opens the
    // tower's screen (DevilsTowerView), which names its ten halls and a hall's five floors
    // (config.txt SysDemonTower); its entry enters the first floor not yet cleared, hall 1 floor 1
    // (map 40711, of the tower's kind), where the floor's battle panel (DevilsTowerBattleView)
    // opens and killing the floor's imp clears it; the tower's progress that follows (8_67, read
    // by DevilsTowerControl) opens floor 2 to a hero of its map's level. Answered by the server
    // stand-in from copy.script.
    [Collection("AppNet")]
    public class DevilsTowerTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Copy/copy.script");
        private MapMode map;
        private int level = com.game.vo.MeVo.instance.Level;

        public DevilsTowerTests()
        {
            ServerSession.Fresh<MapControl>();
            ServerSession.Fresh<DevilsTowerMode>();
            ServerSession.Fresh<com.game.module.battle.BattleView>();
            ServerSession.Listen<RoleSkillViewControl>();
            ServerSession.Fresh<RoleSkillModel>();
            ServerSession.Listen<Com.Game.Module.Role.GoodsControl>();
            ServerSession.Listen<DevilsTowerControl>();
            ServerSession.Listen<Com.Game.Module.Role.RoleControl>();
            map = Singleton<MapMode>.Instance;
            map.Clear();
            // (no hero display left by an earlier test: the city's scene makes the role's own, of
            // the role the start chose, alive)
            Game.Tests.Map.DisplayFrameTests.NewHero();
            map.changeScene(10000);
            session.StepUntil(() => map.CurMapId == 10000);
        }

        public void Dispose()
        {
            Singleton<DevilsTowerBattleView>.Instance.CloseView();
            com.game.AppMap.Instance.me = null;
            com.game.vo.MeVo.instance.CurHp = 0;
            com.game.vo.MeVo.instance.Level = level;
            map.Clear();
            ServerSession.Fresh<com.game.module.battle.BattleView>();
            session.Dispose();
        }

        [Fact]
        public void TheEventsRowOpensTheTowerWhoseFirstFloorClearedOpensTheSecond()
        {
            // (the hero at level 60, past floor 2's map level 5)
            session.PushLevel(60);
            DevilsTowerView tower = ServerSession.Fresh<DevilsTowerView>();
            DevilsTowerBattleView floor = ServerSession.Fresh<DevilsTowerBattleView>();
            Game.Tests.Welfare.EventsScreenTests.JoinDailyRow(session, "407");
            session.StepUntil(() => tower.IsOpened);
            Assert.Equal("Hall 1", tower.FindInChild<UILabel>("right/group/grid/0/hightlight/label").text);
            Assert.Equal("Hall 10", tower.FindInChild<UILabel>("right/group/grid/9/background/label").text);
            // A floor not reached (1-3) chosen and the screen closed: opened again, it shows hall 1's
            // floor 1 chosen and named, and its entry enters that floor (below).
            UICamera.Click(tower.FindChild("bottom/floor/2"));
            UICamera.Click(tower.FindChild("btn_close"));
            UICamera.Click(Singleton<ExperienceView>.Instance.FindChild("btn_close"));
            Game.Tests.Welfare.EventsScreenTests.JoinDailyRow(session, "407");
            session.StepUntil(() => tower.IsOpened);
            session.Step(1);
            Assert.Equal("Floor 1", tower.FindInChild<UILabel>("bottom/floor/0/level").text);
            // Another hall shows its floors; the halls are one group, so hall 2 pressed again
            // after hall 1 is chosen again (its first floor's recommended power).
            UICamera.Click(tower.FindChild("right/group/grid/1"));
            Assert.Equal("Floor 5", tower.FindInChild<UILabel>("bottom/floor/4/level").text);
            UICamera.Click(tower.FindChild("right/group/grid/0"));
            UICamera.Click(tower.FindChild("right/group/grid/1"));
            Assert.Equal("2000", tower.FindInChild<UILabel>("top/score/rec_score").text);
            UICamera.Click(tower.FindChild("right/group/grid/0"));

            Button enter = tower.FindInChild<Button>("bottom/btn_enter");
            UICamera.Click(enter.gameObject);
            session.StepUntil(() => map.CurMapId == 40711 && floor.IsOpened);
            Assert.False(tower.IsOpened);
            // The floor's start countdown (3 s) runs out and the fight begins: the battle view's
            // attack button kills the imp (100 hp) and the tower's reward (5_21) shows the success.
            session.StepUntil(() => !Singleton<PVPStartDownTime>.Instance.IsOpened && MonsterMgr.CanSetAi);
            Singleton<RoleSkillViewControl>.Instance.GetMySkillInfo(5);
            session.StepUntil(() => com.game.vo.MeVo.instance.skills.Count == 1 && Singleton<MonsterMgr>.Instance.LiveMonsterNumber == 1);
            UICamera.Click(Singleton<com.game.module.main.MainView>.Instance.skillView.view.FindChild("container/jineng/btn_bigjineng"));
            session.StepUntil(() => floor.FindChild("success").activeSelf);
            Assert.Equal(0, Singleton<MonsterMgr>.Instance.LiveMonsterNumber);

            // The success panel's continue leaves the floor (8_4); the tower opened again the same
            // way shows floor 2 of hall 1 open (its first clear free), and its entry enters it.
            UICamera.Click(floor.FindChild("success/button_continue"));
            session.StepUntil(() => map.CurMapId == 10000);
            map.ChangeSceneOver();
            Game.Tests.Welfare.EventsScreenTests.JoinDailyRow(session, "407");
            session.StepUntil(() => tower.IsOpened);
            UICamera.Click(tower.FindChild("right/group/grid/0"));
            UICamera.Click(tower.FindChild("bottom/floor/1"));
            Assert.False(tower.FindChild("bottom/floor/1/suo").activeSelf);
            Assert.Equal("首次通关免次数", tower.FindInChild<UILabel>("bottom/timesLeft/timesLeft").text);
            enter = tower.FindInChild<Button>("bottom/btn_enter");
            Assert.True(enter.isEnabled);
            UICamera.Click(enter.gameObject);
            session.StepUntil(() => map.CurMapId == 40712 && floor.IsOpened);
        }
    }
}
