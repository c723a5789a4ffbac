using com.game;
using com.game.cmd;
using com.game.Public.Message;
using com.game.module.test;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// 兽牌 network traffic: 153_1 carries the deed info (pushed, and asked for as the deed screen
    /// opens), 153_2 answers a buy of a growth card; both go to SpriteDeedDModel. A buy refused by
    /// the server shows its error code and changes nothing.
    /// </summary>
    public class SpriteDeedControl : BaseControl<SpriteDeedControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(CMD.CMD_153_1, Fun_153_1);
            AppNet.main.addCMD(CMD.CMD_153_2, Fun_153_2);
        }

        public void RequestInfo()
        {
            AppNet.gameNet.send(Module_153.write_153_1());
        }

        public void Buy(uint id)
        {
            AppNet.gameNet.send(Module_153.write_153_2(id));
        }

        private void Fun_153_1(INetData data)
        {
            DeedInfoMsg_153_1 msg = new DeedInfoMsg_153_1();
            msg.read(data.GetMemoryStream());
            Singleton<SpriteDeedDModel>.Instance.UpdateInfo(msg);
        }

        private void Fun_153_2(INetData data)
        {
            DeedBuyMsg_153_2 msg = new DeedBuyMsg_153_2();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<SpriteDeedDModel>.Instance.UpdateBuy(msg);
        }
    }
}
