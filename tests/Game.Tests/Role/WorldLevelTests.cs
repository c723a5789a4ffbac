/*
 * Drives the world-level break through the UI against a scripted server: the setup registers
 * RoleControl's handlers, recreates both views, clears RoleMode's stored world-level info and
 * pushes level 60. The test opens the attribute panel, clicks through to the break view, presses
 * break and waits for RoleMode's update code before checking the stored grades and the tip text;
 * Dispose puts the level back and closes the role view.
 */
using System;
using System.Collections.Generic;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Role
{
    // The level break from the role's attribute panel (RolePropView's world-level button): RoleLevelBreakView shows the exp to the next level (config SysRoleGrowUp) and its
    // break button sends 3_68, whose answer RoleControl keeps as RoleMode's roleWorldLevelInfo;
    // the panel then tells the world level's stages. Answers come from worldlevel.script.
    [Collection("AppNet")]
    public class WorldLevelTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Role/worldlevel.script");
        /// <summary>
        /// Read when the instance is built, before the constructor pushes level 60, so Dispose can
        /// restore the level the test found.
        /// </summary>
        private int level = MeVo.instance.Level;

        public WorldLevelTests()
        {
            ServerSession.Listen<RoleControl>();
            ServerSession.Fresh<RolePropView>();
            ServerSession.Fresh<RoleLevelBreakView>();
            // Cleared so the grades checked later can only come from this test's 3_68 answer.
            Singleton<RoleMode>.Instance.roleWorldLevelInfo = null;
            server.PushLevel(60);
        }

        public void Dispose()
        {
            server.Dispose();
            MeVo.instance.Level = level;
            Singleton<RoleMode>.Instance.roleWorldLevelInfo = null;
            Singleton<RoleView>.Instance.CloseView();
        }

        [Fact]
        public void BreakingSetsTheWorldLevelAndThePanelShowsIt()
        {
            Singleton<RoleView>.Instance.OpenProView(1, 1);
            RolePropView prop = Singleton<RolePropView>.Instance;
            server.StepUntil(() => prop.IsOpened);
            Button world = prop.FindInChild<Button>("right/baseAttr/barAttr/grid/exp/btn");
            UICamera.Click(world.gameObject);
            RoleLevelBreakView view = Singleton<RoleLevelBreakView>.Instance;
            server.StepUntil(() => view.IsOpened);
            Assert.Contains("200万", view.FindInChild<UILabel>("center/lab_breakKey").text);

            RoleMode mode = Singleton<RoleMode>.Instance;
            // Recording starts before the click so the update code raised by the answer is not
            // missed.
            List<int> codes = server.Record(mode);
            Button breakButton = view.FindInChild<Button>("center/btn_break");
            UICamera.Click(breakButton.gameObject);
            // Waiting on the code rather than the field means the grades are read only after
            // RoleControl has stored the whole answer.
            server.StepUntil(() => codes.Contains(mode.UPDATE_BREAK_INFO));
            Assert.Equal(60, mode.roleWorldLevelInfo.nowadaysGrade);
            Assert.Equal(70, mode.roleWorldLevelInfo.nextGrade);
            Assert.StartsWith("当前世界等级60级", view.FindInChild<UILabel>("bg/tip").text);
        }
    }
}
