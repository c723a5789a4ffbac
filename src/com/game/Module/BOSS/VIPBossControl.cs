/*
 * Links the VIP boss info request and its reply: command 2127 is routed to Fun_8_79, which reads
 * the reply and passes its key/value list to VIPBossMode.UpdateBossInfo.
 */
using System.IO;
using Assets.Scripts.com.game.module.VIP;
using com.game.module.test;
using com.game.manager;
using com.game.vo;
using com.net;
using com.net.interfaces;
using com.game;
using Proto;
using com.game.data;

using com.game.consts;
using com.game.utils;
using PCustomDataType;

namespace Com.Game.Module.BOSS
{
    public class VIPBossControl : BaseControl<VIPBossControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(2127, Fun_8_79);
        }

        public void RequestBossInfo()
        {
            // The request has no parameters, and the reply arrives later through Fun_8_79.
            MemoryStream ms = Module_8.write_8_79();
            AppNet.gameNet.send(ms);
        }

        void Fun_8_79(INetData data)
        {
            DungeonVipBossInfoMsg_8_79 msg = new DungeonVipBossInfoMsg_8_79();
            msg.read(data.GetMemoryStream());
            Singleton<VIPBossMode>.Instance.UpdateBossInfo(msg.list);
        }
    }
}
