using System;
using com.game;
using com.game.module.login;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.SystemSetting;
using Game.Tests.Net;
using PCustomDataType;
using Xunit;

namespace Game.Tests.World
{
    /// <summary>
    /// The role's saved settings as the start reads them: choosing the role (1_3) puts it on its
    /// map (4_1), and once the main view is open the modules' first requests ask for the settings
    /// (11_1), whose player cap the map's PopSort keeps to.
    /// </summary>
    [Collection("AppNet")]
    public class SavedSettingsTests : IDisposable
    {
        private ServerSession session = new ServerSession("../World/world.script");

        public SavedSettingsTests()
        {
            ServerSession.Listen<LoginControl>();
            ServerSession.Fresh<MapControl>();
            ServerSession.Fresh<SystemSettingMode>();
            ServerSession.Fresh<SystemSettingControl>();
            Singleton<MapMode>.Instance.Clear();
            AppMap.Instance.me = null;
        }

        public void Dispose()
        {
            Singleton<MapMode>.Instance.Clear();
            MapParser.Instance.MapId = 0;
            session.Dispose();
            AppMap.Instance.me = null;
            ServerSession.Fresh(typeof(SystemSettingMode));
            ServerSession.Fresh(typeof(SystemSettingControl));
        }

        [Fact]
        public void EnteringTheWorldReadsTheSavedPlayerCap()
        {
            LoginMode login = Singleton<LoginMode>.Instance;
            login.LoginInfos = new[] { new PLoginInfo { id = 1001, name = "Hero", job = 1, sex = 1, level = 1 } };
            Singleton<LoginControl>.Instance.ChooseRoleLogin(0);

            session.StepUntil(() => Singleton<SystemSettingMode>.Instance.sysMaxPlayerNumInScene == 20);
            Assert.Equal(99999u, Singleton<MapMode>.Instance.CurMapId);
        }
    }
}
