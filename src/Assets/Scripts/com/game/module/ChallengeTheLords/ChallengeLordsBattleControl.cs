/*
 * Connects the boss battle view to the network. It subscribes to personal score messages and
 * forwards each parsed message to ChallengeLordsBattleView.UpdateScore, and it sends the request
 * built by write_127_9 when an inspire is requested.
 */
using System.IO;
using com.game;
using com.game.module.test;
using Proto;
using com.net;
using com.net.interfaces;
using Assets.Scripts.com.game.module.ChallengeTheLords;

namespace Assets.Scripts.com.game.module.ChallengeTheLords
{
    class ChallengeLordsBattleControl : BaseControl<ChallengeLordsBattleControl>
    {
        protected override void NetListener()
        {
            base.NetListener();
            // Registers the handler for the personal score command alongside the base listeners.
            AppNet.main.addCMD(32522u, Func_127_10);
        }

        private void Func_127_10(INetData receiveData)
        {
            ChallengeLordPersonalScoreMsg_127_10 msg = new ChallengeLordPersonalScoreMsg_127_10();
            msg.read(receiveData.GetMemoryStream());
            Singleton<ChallengeLordsBattleView>.Instance.UpdateScore(msg);
        }

        public void UpdateInspire()
        {
            // The request carries no arguments from this side.
            MemoryStream stream = Proto.Module_127.write_127_9();
            AppNet.gameNet.send(stream);
        }
    }
}
