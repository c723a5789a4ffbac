using System;
using System.Collections.Generic;
using System.Linq;
using com.game;
using com.game.module.main;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Map
{
    // A fight on a map: its layout's monsters are made as it loads, the battle view's attack
    // button has the hero's normal attack hit them until they die, and their deaths (4_4) are
    // answered by the server stand-in from battle.script with the hero's exp; a skill button uses
    // the skill in use in its slot.
    [Collection("AppNet")]
    public class BattleTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Map/battle.script");
        private MapMode map;

        public BattleTests()
        {
            DisplayFrameTests.NewHero();
            ServerSession.Listen<RoleSkillViewControl>();
            ServerSession.Fresh<RoleSkillModel>();
            ServerSession.Fresh<RoleControl>();
            map = Singleton<MapMode>.Instance;
            MapParser.Instance.ResetMap();
        }

        public void Dispose()
        {
            map.Clear();
            MapParser.Instance.MapId = 0;
            session.Dispose();
            AppMap.Instance.me = null;
            MeVo.instance.CurHp = 0;
            MeVo.instance.mountSkillList = new List<uint>();
        }

        private void EnterField1()
        {
            // A level-1 hero: its skill buttons open from the level of their slot's skill.
            session.PushLevel(1);
            map.changeScene(10001);
            session.StepUntil(() => map.CurMapId == 10001 && Singleton<MainView>.Instance.IsOpened && AppMap.Instance.me != null && AppMap.Instance.me.ActState == 0);
            // The start's skill info, as AppFacde.InitAfterIntoScene asks for it once in the scene.
            Singleton<RoleSkillViewControl>.Instance.GetMySkillInfo(5);
            session.StepUntil(() => MeVo.instance.skills.Count == 2);
            Assert.Equal(2, AppMap.Instance.monsterList.Count);
            Assert.All(AppMap.Instance.monsterList, m => Assert.Equal(100UL, m.MonsterVo.CurHp));
        }

        [Fact]
        public void TheAttackButtonKillsTheFieldsWolvesAndTheirExpComes()
        {
            EnterField1();
            Button attack = Singleton<MainView>.Instance.skillView.view.FindInChild<Button>("container/jineng/btn_bigjineng");
            UICamera.Click(attack.gameObject);
            // Slash hits both wolves three times, 40 each.
            session.StepUntil(() => AppMap.Instance.monsterList.All(m => m.MonsterVo.CurHp == 60));
            session.StepUntil(() => MeVo.instance.exp == 40);
            Assert.Equal(2, MeVo.instance.Level);
            Assert.Equal(0, Singleton<MonsterMgr>.Instance.LiveMonsterNumber);
        }

        /// <summary>
        /// The mount's skill, which the start gives the hero, takes no step of the attack's combo:
        /// a second press during Slash's action leaves Slash hitting on until the wolves die.
        /// </summary>
        [Fact]
        public void ASecondAttackPressWithAMountLetsSlashKillTheWolves()
        {
            MeVo.instance.mountSkillList = new List<uint> { 6801 };
            EnterField1();
            Button attack = Singleton<MainView>.Instance.skillView.view.FindInChild<Button>("container/jineng/btn_bigjineng");
            UICamera.Click(attack.gameObject);
            session.StepUntil(() => AppMap.Instance.monsterList.All(m => m.MonsterVo.CurHp == 60));
            UICamera.Click(attack.gameObject);
            session.StepUntil(() => MeVo.instance.exp == 40);
        }

        /// <summary>
        /// Whirlwind, in use on the second skill button (slot 3 in the skill info), hits both
        /// wolves for 60 when that button is pressed; its action ends by its clip's end event, so
        /// a second press once the hero stands again hits again and the wolves die.
        /// </summary>
        [Fact]
        public void TheSkillButtonHurtsTheWolvesAndActsAgainOnceItsActionEnds()
        {
            EnterField1();
            Button skill = Singleton<MainView>.Instance.skillView.view.FindInChild<Button>("container/jineng/btn_jineng2");
            UICamera.Click(skill.gameObject);
            session.StepUntil(() => AppMap.Instance.monsterList.All(m => m.MonsterVo.CurHp == 40));
            session.StepUntil(() => AppMap.Instance.me.ActState == 0);
            UICamera.Click(skill.gameObject);
            session.StepUntil(() => MeVo.instance.exp == 40);
        }
    }
}
