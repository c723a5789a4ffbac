namespace Com.Game.Module.Chat
{
    /// <summary>
    /// Channel numbers used when a message is posted to a public channel.
    /// </summary>
    public class ChannelConst
    {
        public const byte World = (byte)ChatType.World;
        public const byte Guild = (byte)ChatType.Guild;
    }
}
