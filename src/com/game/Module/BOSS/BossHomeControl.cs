/*
 * Handles the network side of a boss module. NetListener binds six incoming command ids to
 * handlers, and each handler reads its message from the packet's memory stream and passes it to
 * BossHomeMode. The Request methods encode outgoing messages with Module_133 and send them on
 * AppNet.gameNet. Func_133_1 also rebuilds the mode's bossStateDic and then raises DataUpdate(1).
 */
using System.IO;
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.BOSS
{
    internal class BossHomeControl : BaseControl<BossHomeControl>
    {
        protected override void NetListener()
        {
            // NetListener must run for these handlers to receive anything.
            AppNet.main.addCMD(34049, Func_133_1);
            AppNet.main.addCMD(34050, Func_133_2);
            AppNet.main.addCMD(34051, Func_133_3);
            AppNet.main.addCMD(34052, Func_133_4);
            AppNet.main.addCMD(34053, Func_133_5);
            AppNet.main.addCMD(34054, Func_133_6);
        }

        private void Func_133_6(INetData data)
        {
            var dm = new AdamTempleBossRebornMsg_133_6();
            dm.read(data.GetMemoryStream());
			
            
            Singleton<BossHomeMode>.Instance.UpdateRebornTime(dm);
        }

        private void Func_133_5(INetData data)
        {
            
            var dm = new AdamTempleRebornNoticeMsg_133_5();
            dm.read(data.GetMemoryStream());
			
            Singleton<BossHomeMode>.Instance.UpdateBossReborn(dm);
            
        }

        /// <summary>
        /// Sends the boss id with opType. The reply in Func_133_4 picks its message by whether
        /// opType equals 1.
        /// </summary>
        public void Request_133_4(uint bossId, byte opType)
        {
            var ba = Module_133.write_133_4(bossId,opType);
            AppNet.gameNet.send(ba);
        }

        private void Func_133_4(INetData data)
        {
            var dm = new AdamTempleFocusMsg_133_4();
            dm.read(data.GetMemoryStream());
            // The text is chosen from the reply's opType, not from the value sent, and then the
            // follow state is passed to the mode.
            MessageManager.Show(dm.opType==1?"关注成功":"取消成功");
            Singleton<BossHomeMode>.Instance.UpdateFollow(dm);
        }

        public void Request_133_3()
        {
            var ba = Module_133.write_133_3();
            AppNet.gameNet.send(ba);
        }
		
        private void Func_133_3(INetData data)
        {
            var dm = new AdamTempleKilledLogMsg_133_3();
            dm.read(data.GetMemoryStream());
			
            Singleton<BossHomeMode>.Instance.UpdateBeKilledLog(dm.logList);
        }

        public void Request_133_2()
        {
            var ba = Module_133.write_133_2();
            AppNet.gameNet.send(ba);
        }

        private void Func_133_2(INetData data)
        {
            var dm = new AdamTempleDropLogMsg_133_2();
            dm.read(data.GetMemoryStream());
			
            Singleton<BossHomeMode>.Instance.UpdateDropLog(dm.logList);
        }

        private void Func_133_1(INetData data)
        {
            var dm = new AdamTempleInfoMsg_133_1();
            dm.read(data.GetMemoryStream());
			
            // The dictionary is cleared before refilling, so bosses missing from this reply are
            // dropped. Add throws if one message repeats a bossId.
            Singleton<BossHomeMode>.Instance.bossStateDic.Clear();
            Singleton<BossHomeMode>.Instance.UpdateInfo(dm);
            foreach (var PBossSimple in dm.bossInfo)
            {
                Singleton<BossHomeMode>.Instance.bossStateDic.Add(PBossSimple.bossId, PBossSimple.rebornTime);
            }
            // Raised after both UpdateInfo and the dictionary refill, so listeners see consistent
            // data.
            Singleton<BossHomeMode>.Instance.DataUpdate(1);
        }
        
        /// <summary>
        /// Sends the map id. The answer arrives in Func_133_1, which replaces the stored boss
        /// states.
        /// </summary>
        public void RequestBossStates(uint mapid)
        {
            MemoryStream ba = Module_133.write_133_1(mapid);
            AppNet.gameNet.send(ba);
        }
    }
}
