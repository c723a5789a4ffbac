using System;
using Assets.Scripts.com.game.consts;
using com.game.module.test;
using Com.Game.Module.Role;
using Com.Game.Module.SystemSetting;
using Game.Tests.Net;
using Game.Tests.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests.World
{
    /// <summary>
    /// The hook helper from the settings window's 内挂助手 tab: its state is asked for on entering
    /// the scene (HookHelperControl.Init, as AppFacde.InitAfterIntoScene calls it), the tab lists
    /// the SysHelper features, its open button (100 diamonds) opens the helper (171_2) and a
    /// feature's switch turns it on (171_8). Answers come from world.script.
    /// </summary>
    [Collection("AppNet")]
    public class HookHelperViewTests : IDisposable
    {
        private ServerSession server = new ServerSession("../World/world.script");
        private HookHelperModel model;

        public HookHelperViewTests()
        {
            ServerSession.Listen<RoleControl>();
            ServerSession.Fresh<HookHelperControl>();
            model = ServerSession.Fresh<HookHelperModel>();
            ServerSession.Fresh<HookHelperView>();
            ServerSession.Fresh<SystemSettingNewView>();
            server.PushMoney(0, 100);
        }

        public void Dispose()
        {
            UITest.CloseAllAndReset();
            server.Dispose();
            com.game.vo.MeVo.instance.diamond = 0;
        }

        [Fact]
        public void TheTabsOpenButtonOpensTheHelperAndARowSwitchesItsFeatureOn()
        {
            System.Collections.Generic.List<int> codes = server.Record(model);
            Singleton<HookHelperControl>.Instance.Init();
            server.StepUntil(() => codes.Contains(HookHelperModel.UPDATE_INFO));
            Assert.False(model.IsOpen());
            UIGuideConst.openByUIGuideID(559);
            SystemSettingNewView window = Singleton<SystemSettingNewView>.Instance;
            server.StepUntil(() => window.IsOpened);
            // The window opens on the helper's tab; pressed, it stays on (the tabs are one group).
            UIToggle tab = window.FindInChild<UIToggle>("tab/tog_HookHelper");
            UICamera.Click(tab.gameObject);
            HookHelperView view = Singleton<HookHelperView>.Instance;
            server.StepUntil(() => view.IsOpened);
            GameObject grid = view.FindChild("list/sv_/grid_");
            Assert.Equal(2, grid.transform.childCount);

            Button open = view.FindInChild<Button>("btn_open");
            UICamera.Click(open.gameObject);
            server.StepUntil(() => model.IsOpen());
            Assert.Equal("续费助手", open.label.text);

            Button row = NGUITools.FindInChild<Button>(grid.transform.GetChild(0).gameObject, "btn_state");
            UICamera.Click(row.gameObject);
            server.StepUntil(() => model.IsOpen(2, false));
        }
    }
}
