using com.game;
using com.game.module.test;
using com.net.interfaces;
using Proto;

namespace Assets.Scripts.com.game.module.DungeonTeam
{
    /// <summary>
    /// The team dungeon's requests: the attempts left (49_9, chosen: see
    /// TeamDungeonTimesLeftMsg_49_9), whose reply goes to DungeonTeamMode.
    /// </summary>
    public class DungeonTeamControl : BaseControl<DungeonTeamControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(12553u, Fun_49_9);
        }

        public void RequestForTimesLeft()
        {
            AppNet.gameNet.send(Module_49.write_49_9());
        }

        private void Fun_49_9(INetData data)
        {
            TeamDungeonTimesLeftMsg_49_9 msg = new TeamDungeonTimesLeftMsg_49_9();
            msg.read(data.GetMemoryStream());
            Singleton<DungeonTeamMode>.Instance.UpdateTimesLeft(msg);
        }
    }
}
