using com.game;
using com.game.module.test;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.SystemSetting
{
    /// <summary>
    /// The system settings' control. Settings are kept and saved to the server (11_2) by
    /// SystemSettingMode; the role's saved settings (11_1) and the player's line (4_32) come back
    /// here.
    /// </summary>
    public class SystemSettingControl : BaseControl<SystemSettingControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(2817u, Fun_11_1);
            AppNet.main.addCMD(1056u, Fun_4_32);
        }

        /// <summary>
        /// The player's line and the map's lines go to SystemSettingMode; asked with type 2 (the
        /// main view's line button), the line view opens with them.
        /// </summary>
        private void Fun_4_32(INetData data)
        {
            MapMyInstanceMsg_4_32 msg = new MapMyInstanceMsg_4_32();
            msg.read(data.GetMemoryStream());
            SystemSettingMode mode = Singleton<SystemSettingMode>.Instance;
            mode.My_instance = msg.instance;
            mode.MyMap_instance = msg.list;
            if (mode.m_type == 2)
            {
                Singleton<ChangeLineView>.Instance.InitOpenView(mode.MyMap_instance);
            }
        }

        /// <summary>
        /// The role's saved settings, keys and values, go to SystemSettingMode.
        /// </summary>
        private void Fun_11_1(INetData data)
        {
            SettingAllMsg_11_1 msg = new SettingAllMsg_11_1();
            msg.read(data.GetMemoryStream());
            Singleton<SystemSettingMode>.Instance.OnSettingAll(msg.list1, msg.list2);
        }

        /// <summary>
        /// Sets how many other players the scene shows at most, and saves it when it changed.
        /// </summary>
        public void SetMaxPlayerNum(uint num)
        {
            SystemSettingMode mode = Singleton<SystemSettingMode>.Instance;
            if (mode.sysMaxPlayerNumInScene != num)
            {
                mode.sysMaxPlayerNumInScene = num;
                mode.SaveSystemSetting(SystemSettingMode.SettingType.maxPlayerNumInScene, num);
            }
        }
    }
}
