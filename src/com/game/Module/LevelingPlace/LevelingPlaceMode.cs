using com.game.module.test;
using Proto;

namespace Com.Game.Module.LevelingPlace
{
    /// <summary>
    /// The levelling place (map 60020): Levelmsg holds its info, whose time is the time left there;
    /// while it is null or 0 the daily list shows 00:00:00 and no trip is made. No levelling-place
    /// message exists in Proto/; the hang-up info (8_80) is the one that carries such a time, and
    /// HangUpControl keeps it here as it arrives.
    /// </summary>
    public class LevelingPlaceMode : BaseMode<LevelingPlaceMode>
    {
        public DungeonHookMsg_8_80 Levelmsg;
    }
}
