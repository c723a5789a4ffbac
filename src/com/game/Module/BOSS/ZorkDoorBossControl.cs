/*
 * Connects module 156 network messages to the game: NetListener maps each command to a handler
 * that reads its message from the packet stream. Info replies go to ZorkDoorBossMode and notify
 * BossRemindMode. Rank replies replace the mode's rank list. Result replies add their rewards to
 * the new-items alert and then call addComplete. Send_156_1 requests the info that comes back
 * through Fun_156_1.
 */
using com.net.interfaces;
using Proto;
using System.IO;
using com.game;
using com.game.module.test;

namespace Com.Game.Module.BOSS
{
    public class ZorkDoorBossControl : BaseControl<ZorkDoorBossControl>
    {
        public ZorkDoorBossControl() { }

        protected override void NetListener()
        {
            AppNet.main.addCMD(Module_156.ZorkDoorInfo_156_1, Fun_156_1);
            AppNet.main.addCMD(Module_156.ZorkDoorRank_156_2, Fun_156_2);
            AppNet.main.addCMD(Module_156.ZorkDoorResult_156_3, Fun_156_3);
            AppNet.main.addCMD(Module_156.ZorkDoorFocus_156_4, Fun_156_4);
            AppNet.main.addCMD(Module_156.ZorkDoorOccopyResult_156_5, Fun_156_5);
        }
        private void Fun_156_1(INetData data)
        {
            ZorkDoorInfoMsg_156_1 zorkDoorInfo = new ZorkDoorInfoMsg_156_1();
            zorkDoorInfo.read(data.GetMemoryStream());
            Singleton<ZorkDoorBossMode>.Instance.UpdateZorkDoorInfo(zorkDoorInfo);
            Singleton<BossRemindMode>.Instance.OnBossInfoInit(BossRemindMode.BossType.ZorkDoor);
        }
        private void Fun_156_2(INetData data)
        {
            ZorkDoorOccupyRankMsg_156_2 list = new ZorkDoorOccupyRankMsg_156_2();
            list.read(data.GetMemoryStream());
            Singleton<ZorkDoorBossMode>.Instance.UpdateRankList(list.rankList);
        }
        private void Fun_156_3(INetData data)
        {
            ZorkDoorResultMsg_156_3 msg = new ZorkDoorResultMsg_156_3();
            msg.read(data.GetMemoryStream());
            Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addPKeyValueList(msg.rewards);
            Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete();

        }
        private void Fun_156_4(INetData data)
        {
        }

        /// <summary>
        /// Sends the info request; ZorkDoorBossView calls this each time it opens.
        /// </summary>
        public void Send_156_1()
        {
            MemoryStream msm = Module_156.write_156_1();
            AppNet.gameNet.send(msm);
        }

        public void Send_156_4(byte isFocus)
        {
        }

        private void Fun_156_5(INetData data)
        {            
        }
    }
}
