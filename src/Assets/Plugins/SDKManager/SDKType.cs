namespace Assets.Plugins.SDKManager
{
    /// <summary>
    /// Which platform SDK the build carries. This build carries none: the value is NONE, which
    /// matches no SDK's id, so every SDK-specific branch stays off.
    /// </summary>
    public class SDKType
    {
        public const string NONE = "000000";

        public static string GetValue()
        {
            return NONE;
        }
    }
}
