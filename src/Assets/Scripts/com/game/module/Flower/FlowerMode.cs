using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Proto;

namespace Assets.Scripts.com.game.module.Flower
{
    /// <summary>
    /// Flower state as the server sends it: my flowers and charm, the player I am sending to, a
    /// flower just received, the histories, the log and the queued falling-flower effects.
    /// UPDATE_CODE_n is raised when the answer to command 52-n has been stored.
    /// </summary>
    public class FlowerMode : BaseMode<FlowerMode>
    {
        public readonly int UPDATE_CODE_1 = 1;
        public readonly int UPDATE_CODE_2 = 2;
        public readonly int UPDATE_CODE_3 = 3;
        public readonly int UPDATE_CODE_4 = 4;
        public readonly int UPDATE_CODE_5 = 5;
        public readonly int UPDATE_CODE_6 = 6;
        public readonly int UPDATE_CODE_7 = 7;
        public readonly int UPDATE_CODE_8 = 8;
        public readonly int UPDATE_CODE_10 = 10;
        public readonly int UPDATE_CODE_11 = 11;

        private static Dictionary<FlowerType, uint> flowerDic;

        /// <summary>
        /// The item id of each kind of flower, from the flower config.
        /// </summary>
        public static Dictionary<FlowerType, uint> FlowerDic
        {
            get
            {
                if (flowerDic == null)
                {
                    flowerDic = new Dictionary<FlowerType, uint>();
                    foreach (SysFlower row in BaseDataMgr.instance.GetDataListByType<SysFlower>())
                    {
                        flowerDic[(FlowerType)row.unikey] = row.flower_id;
                    }
                }
                return flowerDic;
            }
        }

        public uint MyFlowerCount;
        public uint MyCharm;
        public FlowerRecvCountMsg_52_1 MyFlowerInfo;
        public FlowerCharmMsg_52_2 MyCharmInfo;
        public FlowerRoleFlowerInfoMsg_52_4 TargetFlowerInfo;
        public FlowerRecvMsgNumMsg_52_5 UnReadFlowerMsg;
        public FlowerReadMsg_52_6 ReceiveFlowerMsg;
        public FlowerSelfHistoryMsg_52_7 SelfFlowerHistory;
        public FlowerGlobalHistoryMsg_52_8 GlobalFlowerHistory = new FlowerGlobalHistoryMsg_52_8();
        public FlowerFlowerLogMsg_52_11 FlowerLog;

        /// <summary>
        /// Falling-flower effects waiting to play, oldest first.
        /// </summary>
        public List<FlowerEffectMsg_52_9> FlowerEffectList = new List<FlowerEffectMsg_52_9>();

        /// <summary>
        /// The history tab shown (the toggle's number).
        /// </summary>
        public byte logType = 1;

        private bool showLogRed;

        /// <summary>
        /// There are unread flower log entries (the red dot on the flower button).
        /// </summary>
        public bool isShowLogRed
        {
            get { return showLogRed; }
            set
            {
                showLogRed = value;
                DataUpdate(UPDATE_CODE_11);
            }
        }

        public void UpdateMyFlower(FlowerRecvCountMsg_52_1 msg)
        {
            MyFlowerInfo = msg;
            DataUpdate(UPDATE_CODE_1);
        }

        public void UpdateMyCharm(FlowerCharmMsg_52_2 msg)
        {
            MyCharmInfo = msg;
            DataUpdate(UPDATE_CODE_2);
        }

        public void FlowerPresentSuccsed()
        {
            DataUpdate(UPDATE_CODE_3);
        }

        public void UpdateTargetFlowerInfo(FlowerRoleFlowerInfoMsg_52_4 msg)
        {
            TargetFlowerInfo = msg;
            DataUpdate(UPDATE_CODE_4);
        }

        public void UpdateUnReadFlowerMsgCount(FlowerRecvMsgNumMsg_52_5 msg)
        {
            UnReadFlowerMsg = msg;
            DataUpdate(UPDATE_CODE_5);
        }

        public void UpdateReceiveFlowerInfo(FlowerReadMsg_52_6 msg)
        {
            ReceiveFlowerMsg = msg;
            DataUpdate(UPDATE_CODE_6);
        }

        public void UpdateSelfHistory(FlowerSelfHistoryMsg_52_7 msg)
        {
            SelfFlowerHistory = msg;
            DataUpdate(UPDATE_CODE_7);
        }

        public void UpdateGlobalHistory(FlowerGlobalHistoryMsg_52_8 msg)
        {
            GlobalFlowerHistory = msg;
            DataUpdate(UPDATE_CODE_8);
        }

        public void UpdateFlowerEffectData(FlowerEffectMsg_52_9 msg)
        {
            FlowerEffectList.Add(msg);
        }

        public void CatchFlowerSuccsed()
        {
            DataUpdate(UPDATE_CODE_10);
        }

        public void GetFlowerLogList(FlowerFlowerLogMsg_52_11 msg)
        {
            FlowerLog = msg;
            DataUpdate(UPDATE_CODE_11);
        }

        /// <summary>
        /// Charm a flower of this kind gives the sender, or with isTarget the receiver.
        /// </summary>
        public int getFlowerCharmValue(uint type, bool isTarget = false)
        {
            SysFlower sys = BaseDataMgr.instance.GetDataById<SysFlower>(type);
            if (sys == null)
            {
                return 0;
            }
            return isTarget ? sys.receive : (int)sys.give;
        }

        public int getFlowerCharmValue(int type, bool isTarget = false)
        {
            return getFlowerCharmValue((uint)type, isTarget);
        }

        /// <summary>
        /// Diamonds one flower of this kind costs when none is in the bag.
        /// </summary>
        public uint getFlowerPrice(FlowerType type)
        {
            SysFlower sys = BaseDataMgr.instance.GetDataById<SysFlower>((uint)type);
            return sys == null ? 0 : sys.cost;
        }

        /// <summary>
        /// The item of this kind of flower (name, colour, icon).
        /// </summary>
        public SysItemVo getSysFlowerByType(FlowerType type)
        {
            uint flowerId;
            if (!FlowerDic.TryGetValue(type, out flowerId))
            {
                return null;
            }
            return BaseDataMgr.instance.GetDataById<SysItemVo>(flowerId);
        }
    }
}
