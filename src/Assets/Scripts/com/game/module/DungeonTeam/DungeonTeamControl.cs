using com.game.module.test;

namespace Assets.Scripts.com.game.module.DungeonTeam
{
    /// <summary>
    /// The team dungeon's requests. The times-left request and its reply (which DungeonTeamMode
    /// raises as code 1) are not among the protocol messages in src/Proto, so
    /// RequestForTimesLeft sends nothing until they exist.
    /// </summary>
    public class DungeonTeamControl : BaseControl<DungeonTeamControl>
    {
        public void RequestForTimesLeft()
        {
        }
    }
}
