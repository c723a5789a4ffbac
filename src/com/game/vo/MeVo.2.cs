using com.game.module.test;

namespace com.game.vo
{
    /// <summary>
    /// The local player's team follow, which the team control ends on the server.
    /// </summary>
    public partial class MeVo
    {
        /// <summary>
        /// Leaves the team follow (a skill used by hand ends it).
        /// </summary>
        public void StopTeamFollowState()
        {
            if (!TeamFollowState) return;
            TeamFollowState = false;
            Singleton<com.game.module.Team.TeamControl>.Instance.ExitFollow();
        }
    }
}
