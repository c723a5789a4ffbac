/*
 * Registers one handler for each command id from 33537 to 33542. Each handler reads its message
 * from the received stream and passes it to the matching StarCraftMode update, which then notifies
 * the views. Request1 and Request6 send the two outgoing requests through the game connection.
 */
using System.IO;
using Assets.Scripts.com.game.module.StarCraft;
using com.game;
using com.game.Public.Message;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Proto;

namespace Assets.Scripts.com.game.module.StarCraft
{
    public class StarCraftControl : BaseControl<StarCraftControl>
    {
        protected override void NetListener()
        {
            // NetListener must have run before the server replies, or the messages have no
            // handler.
            AppNet.main.addCMD(33537u, Fun_131_1);
            AppNet.main.addCMD(33538u, Fun_131_2);
            AppNet.main.addCMD(33539u, Fun_131_3);
            AppNet.main.addCMD(33540u, Fun_131_4);
            AppNet.main.addCMD(33541u, Fun_131_5);
            AppNet.main.addCMD(33542u, Fun_131_6);
        }

        /// <summary>
        /// Checks the reward message's code first; a non-zero code shows the error, and the mode is
        /// not updated.
        /// </summary>
        private void Fun_131_6(INetData data)
        {
            var msg = new StarCraftScoreRewardMsg_131_6();
            msg.read(data.GetMemoryStream());
            if(msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            StarCraftMode.Instance.UpdateReward(msg);

        }

        public void Request6()
        {
            MemoryStream stream = Module_131.write_131_6();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Asks for the battle info that returns through Fun_131_1; StarCraftBattleView calls this
        /// after it opens.
        /// </summary>
        public void Request1()
        {
            MemoryStream stream = Module_131.write_131_1();

            AppNet.gameNet.send(stream);
        }

        private void Fun_131_1(INetData data)
        {
            var msg = new StarCraftInfoMsg_131_1();
            msg.read(data.GetMemoryStream());

            StarCraftMode.Instance.UpdateInfo(msg);
        }

        private void Fun_131_2(INetData data)
        {
            var msg = new StarCraftRankUpdateMsg_131_2();
            msg.read(data.GetMemoryStream());

            StarCraftMode.Instance.UpdateRank(msg);
        }

        private void Fun_131_3(INetData data)
        {
            var msg = new StarCraftScoreUpdateMsg_131_3();
            msg.read(data.GetMemoryStream());

            StarCraftMode.Instance.UpdateScore(msg);
        }

        /// <summary>
        /// The result goes to UpdateResult, which opens the result view instead of raising a data
        /// code.
        /// </summary>
        private void Fun_131_4(INetData data)
        {
            var msg = new StarCraftBattleResultMsg_131_4();
            msg.read(data.GetMemoryStream());

            StarCraftMode.Instance.UpdateResult(msg);
        }

        private void Fun_131_5(INetData data)
        {
            var msg = new StarCraftChangeCampNoticeMsg_131_5();
            msg.read(data.GetMemoryStream());

            StarCraftMode.Instance.UpdateCamp(msg);
        }
    }
}
