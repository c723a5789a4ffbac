namespace com.net
{
    using com.net.interfaces;

    /// <summary>
    /// A handler registered with AppNet.main.addCMD; it is called on the main thread with each
    /// frame of its command.
    /// </summary>
    public delegate void NetMsgCallback(INetData data);
}
