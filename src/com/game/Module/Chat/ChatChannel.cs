namespace Com.Game.Module.Chat
{
    /// <summary>
    /// Channel numbers as ints, for calls that take the channel as a number.
    /// </summary>
    public class ChatChannel
    {
        public const int World = (int)ChatType.World;
        public const int Team = (int)ChatType.Team;
        public const int Guild = (int)ChatType.Guild;
        public const int Private = (int)ChatType.SiLiao;
    }
}
