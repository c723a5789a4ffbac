namespace com.game.module.core
{
    /// <summary>
    /// Shared constants. The daily dungeons' map subtypes are those MapParser marks as exp copy
    /// (20) and gold copy (21).
    /// </summary>
    public class ConstGlobal
    {
        public const uint DAILY_DUNGEON_DIFICULTY_EXP = 20;
        public const uint DAILY_DUNGEON_DIFICULTY_GOLD = 21;
    }
}
