/*
 * Holds the latest BabelTower server state: tower info, the last transfer result and the door
 * history. Each update replaces the stored value wholesale, then raises its own update code so
 * listeners can tell the three apart.
 */
using System.Collections.Generic;
using com.game.module.test;
using Proto;
namespace com.game.module.BabelTower
{
    public class BabelTowerMode : BaseMode<BabelTowerMode>
    {
        public const int Update_Result = 2;
        public const int UPDATE_1 = 1;
        /** 更新前一次选择右边入口的记录，用于显示特效 */
        public const int UPDATE_RIGHT_DOOR = 3;
        public BabelTowerTransferResultMsg_128_3 msg128_3;
        public uint bossId = 110009;
        /// <summary>
        /// Starts as an empty message, so info is never null before the first UpdateInfo.
        /// </summary>
        public BabelTowerInfoMsg_128_1 info = new BabelTowerInfoMsg_128_1();
        public List<byte> rightDoor = new List<byte>();

        public void UpdateInfo(BabelTowerInfoMsg_128_1 msg)
        {
            info = msg;
            // Also publishes the tower's end time to MapMode.EndTimestamp, cast to int.
            com.game.module.map.MapMode.EndTimestamp = (int)msg.endTime;
            DataUpdate(UPDATE_1);
        }

        public void UpdateResult(BabelTowerTransferResultMsg_128_3 msg)
        {
            msg128_3 = msg;
            DataUpdate(Update_Result);
        }

        public void UdpateRightDoor(BabelTowerSelectHistoryMsg_128_4 msg)
        {
            this.rightDoor = msg.list;
            DataUpdate(UPDATE_RIGHT_DOOR);
        }


    }
}
