namespace com.net.interfaces
{
    using System.IO;

    /// <summary>
    /// The connection to the game server (AppNet.gameNet).
    /// </summary>
    public interface ISocket
    {
        /// <summary>
        /// Starts connecting; GetNetStatus tells how it went.
        /// </summary>
        void connect(string ip, int port);

        /// <summary>
        /// Sends a message built by a Module_N.write_N_M (command bytes then body) as one frame.
        /// </summary>
        void send(MemoryStream ms);

        /// <summary>
        /// "unlink", "linking", "linked", "linkFail" (connect failed or link lost) or "close".
        /// </summary>
        string GetNetStatus();

        void close();
    }
}
