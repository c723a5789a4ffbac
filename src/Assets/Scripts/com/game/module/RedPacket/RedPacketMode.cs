using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;

namespace Assets.Scripts.com.game.module.RedPacket
{
    /// <summary>
    /// The red packet pools as the server sent them: poolList[0] world, poolList[1] family, the
    /// grabs left today, and the packet offered on the main view. Code 1: the pools changed;
    /// code 2: the main-view packet changed; code 3: a grab succeeded (lastTake).
    /// </summary>
    public class RedPacketMode : BaseMode<RedPacketMode>
    {
        public readonly int UPDATE_POOL = 1;
        public readonly int UPDATE_MAIN_VIEW = 2;
        public readonly int UPDATE_TAKE = 3;

        public List<PRedPacketSimple>[] poolList = new List<PRedPacketSimple>[] { new List<PRedPacketSimple>(), new List<PRedPacketSimple>() };

        public uint remainTimes;

        /// <summary>
        /// The packet offered on the main view, 0 for none.
        /// </summary>
        public uint packetIdInMainView;

        /// <summary>
        /// Money got by the last successful grab.
        /// </summary>
        public uint lastTakeMoney;

        /// <summary>
        /// A packet waits on the main view (the red dot on the red packet button).
        /// </summary>
        public bool ShowMainViewTips
        {
            get { return packetIdInMainView != 0; }
        }

        public void SetPool(uint remain, List<PRedPacketSimple> world, List<PRedPacketSimple> family)
        {
            remainTimes = remain;
            poolList[0] = world;
            poolList[1] = family;
            DataUpdate(UPDATE_POOL);
        }

        public void SetMainViewPacket(uint id)
        {
            packetIdInMainView = id;
            DataUpdate(UPDATE_MAIN_VIEW);
        }

        /// <summary>
        /// A grab succeeded: one grab fewer today, and the packet is no longer offered on the
        /// main view.
        /// </summary>
        public void TakeSucceed(uint id, uint money)
        {
            lastTakeMoney = money;
            if (remainTimes > 0)
            {
                remainTimes--;
            }
            if (packetIdInMainView == id)
            {
                SetMainViewPacket(0);
            }
            DataUpdate(UPDATE_TAKE);
        }
    }
}
