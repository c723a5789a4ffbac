/*
 * Connects the network layer to DailyDungeonMode for daily dungeons. NetListener registers two
 * command handlers. Each handler parses its message from the received stream and passes the fields
 * to the mode singleton. GetInfo serializes an 8-51 request and sends it on the game connection.
 */
using com.game.module.test;
using com.game;
using com.net;
using com.net.interfaces;
using Proto;
using System.IO;

namespace Assets.Scripts.com.game.module.DungeonEnter
{
    class DailyDungeonControl: BaseControl<DailyDungeonControl>
    {
        protected override void NetListener()
        {
            // Until NetListener runs, neither Fun_8_50 nor Fun_8_51 is attached to these command
            // numbers.
            AppNet.main.addCMD(2098, Fun_8_50);
            AppNet.main.addCMD(2099, Fun_8_51);
        }

        // 8-50
        private void Fun_8_50(INetData receiveData)
        {
            DungeonProgressDailyMsg_8_50 msg = new DungeonProgressDailyMsg_8_50();
            msg.read(receiveData.GetMemoryStream());
            Singleton<DailyDungeonMode>.Instance.UpdateDungeonProcess(msg.type, msg.wave, msg.waveSum, msg.rewardN, msg.rewardData, msg.extraParam);
        }

        // 8-51
        private void Fun_8_51(INetData receiveData)
        {
            DungeonInfoDailyMsg_8_51 msg = new DungeonInfoDailyMsg_8_51();
            msg.read(receiveData.GetMemoryStream());
            Singleton<DailyDungeonMode>.Instance.UpdateDungeonInfo(msg.remain, msg.list, msg.type);
        }

        // send 8-51
        internal void GetInfo(uint type)
        {
            // The entry view passes the subtype of its dungeon's first map as type, and Module_8
            // writes it into the 8-51 request stream.
            MemoryStream stream = Module_8.write_8_51(type);
            AppNet.gameNet.send(stream);
        }
    } // - End for `class DailyDungeonControl`
} // - End for `namespace Assets.Scripts.com.game.module.DungeonEnter`
