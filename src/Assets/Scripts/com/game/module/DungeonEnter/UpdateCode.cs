namespace Assets.Scripts.com.game.module.DungeonEnter
{
    /// <summary>
    /// DailyDungeonMode's update codes under the names the dungeon hub compares against: LIST is
    /// the dungeon info update that carries the per-map list (DailyDungeonMode.UPDATE_INFO).
    /// </summary>
    public enum UpdateCode
    {
        LIST = 2,
    }
}
