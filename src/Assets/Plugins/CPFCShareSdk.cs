using System;

namespace Assets.Plugins
{
    /// <summary>
    /// The share SDK of the traditional-Chinese release. ShareCallback is run by the SDK when a
    /// share finishes; this build carries no share SDK, so nothing runs it.
    /// </summary>
    public class CPFCShareSdk
    {
        public static Action ShareCallback;
    }
}
