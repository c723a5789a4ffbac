using System;
using com.game;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using Com.Game.Module.Role.Equip;
using Game.Tests.Net;
using Game.Tests.UI;
using Proto;
using UnityEngine;
using Xunit;

namespace Game.Tests.Role
{
    // The worn equipment in the role window (the function menu's role entry -> RoleView ->
    // RolePropView.showRolePropEquipList), against the server stand-in's own default.script: its
    // worn set (the Star sword in slot 1) arrives through RoleControl as at the start.
    [Collection("AppNet")]
    public class RoleWindowEquipTests : IDisposable
    {
        private ServerSession session = new ServerSession("../../../stubs/GameServer/default.script");
        private RoleMode role = Singleton<RoleMode>.Instance;
        private byte job = MeVo.instance.job;
        private byte sex = MeVo.instance.sex;

        public RoleWindowEquipTests()
        {
            ServerSession.Listen<RoleControl>();
            ServerSession.Fresh<RoleView>();
            ServerSession.Fresh<RolePropView>();
            ServerSession.Fresh<GoodsView>();
            ServerSession.Fresh<EquipList>();
            ServerSession.Fresh<EquiptTipsView>();
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
            role.curSet = RoleMode.EQUIP_SET1;
            role.equipList.Clear();
            AppNet.gameNet.send(Module_5.write_5_1(2));
            session.StepUntil(() => role.getEquipById(601) != null);
            UITest.OpenMainViewInTheCity(session);
        }

        public void Dispose()
        {
            MapParser.Instance.MapId = 0;
            session.Dispose();
            role.equipList.Clear();
            MeVo.instance.job = job;
            MeVo.instance.sex = sex;
        }

        // The role entry pressed: the worn equipment opens inside the role window, shown; its
        // sword pressed opens its tips with its name and score; the tips and the window closed.
        private void PressTheWornSwordInTheRoleWindow()
        {
            RoleView window = Singleton<RoleView>.Instance;
            EquipList worn = Singleton<EquipList>.Instance;
            EquiptTipsView tips = Singleton<EquiptTipsView>.Instance;
            UITest.PressFunctionMenu("btn_renwu");
            session.StepUntil(() => window.IsOpened && worn.IsOpened);
            Assert.True(worn.transform.IsChildOf(window.transform));
            Assert.True(worn.gameObject.activeInHierarchy);

            UICamera.Click(worn.FindChild("Background/left/L/1"));
            session.StepUntil(() => tips.IsOpened);
            Assert.Contains("Star sword", tips.lab_name.text);
            Assert.Equal(LanguageManager.GetWord("EquiptTipsView_3900") + 300, tips.lab_fightPoint.text);
            UICamera.Click(tips.btn_close.gameObject);
            // A frame passes before the next press, as between a player's presses.
            session.Step(1);
            UICamera.Click(window.FindChild("btn_close"));
            Assert.False(worn.IsOpened);
        }

        /// <summary>
        /// Opened first, and again after the bag (which takes the list under its own page), the
        /// role window holds the worn sword, whose tips show its name and score.
        /// </summary>
        [Fact]
        public void TheRoleWindowShowsTheWornSwordAndItsTipsFirstAndAfterTheBag()
        {
            PressTheWornSwordInTheRoleWindow();

            GoodsView bag = Singleton<GoodsView>.Instance;
            UITest.PressFunctionMenu("btn_beibao");
            session.StepUntil(() => bag.IsOpened && Singleton<EquipList>.Instance.IsOpened);
            UICamera.Click(bag.FindChild("btn_close"));
            Assert.False(bag.IsOpened);

            PressTheWornSwordInTheRoleWindow();
        }
    }
}
