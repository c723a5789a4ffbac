namespace com.net.interfaces
{
    using System.IO;

    /// <summary>
    /// One frame received from the game server: the two command bytes (module, sub) followed by
    /// the body. Handlers registered with addCMD get it.
    /// </summary>
    public interface INetData
    {
        /// <summary>
        /// The frame's stream, positioned after the two command bytes.
        /// </summary>
        MemoryStream GetMemoryStream();

        /// <summary>
        /// module * 256 + sub.
        /// </summary>
        uint GetCMD();

        byte[] GetBuffer();
    }
}
