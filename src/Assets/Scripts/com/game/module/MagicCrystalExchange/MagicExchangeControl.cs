/*
 * Sends the two exchange requests to the game server and passes their replies to
 * MagicExchangeMode. request1 asks for one category's offer list, and its reply replaces that
 * category in the model's cache. request2 performs an exchange, and its reply updates the
 * remaining counts.
 */
using com.game;
using com.game.module.test;
using com.game.vo;
using Proto;
using System.IO;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;

namespace Assets.Scripts.com.game.module.MagicCrystalExchange
{
    public class MagicExchangeControl : BaseControl<MagicExchangeControl>
    {

        bool hasData = false;

        protected override void NetListener()
        {
            AppNet.main.addCMD(4353, Fun_17_1);
            AppNet.main.addCMD(4354, Fun_17_2);
        }

        public void Init()
        {
        }

        public void request1(ushort type)
        {
            MemoryStream ms = Module_17.write_17_1(type);
            AppNet.gameNet.send(ms);
        }

        private void Fun_17_1(INetData data)
        {
            DailyExchangeInfoMsg_17_1 msg = new DailyExchangeInfoMsg_17_1();
            msg.read(data.GetMemoryStream());
            Singleton<MagicExchangeMode>.Instance.UpdateExchangeInfo(msg);
        }

        public void request2(ushort id, ushort num)
        {
            MemoryStream ms = Module_17.write_17_2(id, num);
            AppNet.gameNet.send(ms);
        }

        private void Fun_17_2(INetData data)
        {
            DailyExchangeDoMsg_17_2 msg = new DailyExchangeDoMsg_17_2();
            msg.read(data.GetMemoryStream());
            // A code of 0 means success. Any other code only shows the error, and the cached
            // counts stay unchanged.
            if (msg.code == 0)
            {
                Singleton<MagicExchangeMode>.Instance.UpdateExchangeCount(msg);
                return;
            }

            ErrorCodeManager.ShowError(msg.code);
        }
    }

}
