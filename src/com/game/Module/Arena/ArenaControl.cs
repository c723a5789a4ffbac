/*
 * Connects three arena replies to ArenaMode. NetListener binds each command number to a handler,
 * and each handler decodes its message from the packet stream and hands the whole message to the
 * matching update method on the ArenaMode singleton.
 */
using com.game;
using com.game.module.test;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.Arena
{
    /// <summary>
    /// The arena module's control. AppFacde creates it at launch; ArenaMode sends the arena requests
    /// and this passes their answers (15_6 to 15_8) to ArenaMode.
    /// </summary>
    public class ArenaControl : BaseControl<ArenaControl>
    {
        protected override void NetListener()
        {
            // These raw numbers follow the module*256+sub rule used by getCode: 15*256 = 3840, and
            // adding 6, 7 and 8 gives 3846, 3847 and 3848.
            AppNet.main.addCMD(3846u, Fun_15_6);//15-6 竞技场信息
            AppNet.main.addCMD(3847u, Fun_15_7);//15-7 积分排行
            AppNet.main.addCMD(3848u, Fun_15_8);//15-8 历史排行
        }

        private void Fun_15_6(INetData data)
        {
            ArenaInfoMsg_15_6 msg = new ArenaInfoMsg_15_6();
            // A new message object is made for every packet, so no earlier reply's data carries
            // over into the update.
            msg.read(data.GetMemoryStream());
            Singleton<ArenaMode>.Instance.UpdateArenaInfo(msg);
        }

        private void Fun_15_7(INetData data)
        {
            ArenaRankingMsg_15_7 msg = new ArenaRankingMsg_15_7();
            msg.read(data.GetMemoryStream());
            Singleton<ArenaMode>.Instance.UpdateRanking(msg);
        }

        private void Fun_15_8(INetData data)
        {
            ArenaLastRankingMsg_15_8 msg = new ArenaLastRankingMsg_15_8();
            msg.read(data.GetMemoryStream());
            Singleton<ArenaMode>.Instance.UpdateLastRanking(msg);
        }
    }
}
