namespace com.game
{
    using com.net.interfaces;

    /// <summary>
    /// The network in one place: the object that dispatches received frames (main) and the
    /// connection to the game server (gameNet). The start sets both.
    /// </summary>
    public static class AppNet
    {
        public static com.game.Main.Main main;

        public static ISocket gameNet;

        /// <summary>
        /// Sequence number of the last frame sent; NetData.Encode advances it.
        /// </summary>
        public static int uniq;

        /// <summary>
        /// Address of the server last connected to; LoginView sets them before connecting.
        /// </summary>
        public static string ip;

        public static int port;
    }
}
