namespace com.game.manager.Map
{
    /// <summary>
    /// Values of a map's type column (SysMapVo.type) that callers compare against.
    /// </summary>
    public class MapType
    {
        public const uint COPY_DAILY = 2;   // dungeon maps, the daily exp/gold dungeons among them
    }
}
