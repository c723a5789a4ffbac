using com.game.module.test;

namespace Com.Game.Module.SystemSetting
{
    /// <summary>
    /// The system settings' control. Settings are kept and saved to the server (11_2) by
    /// SystemSettingMode.
    /// </summary>
    public class SystemSettingControl : BaseControl<SystemSettingControl>
    {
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
