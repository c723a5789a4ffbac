/*
 * Caches the hang-up state the server sends and relays it to views through `DataUpdate` codes.
 * `UpdateInfo` stores liveness, time, rate, end time and last map and raises `UPDATE_INFO`.
 * `UpdateHangUpRoleCount` stores a map's player count and raises `UPDATE_ROLECOUNT`.
 * `UpdateResult` defers the result view until the next map change. Guide values are read lazily
 * from a misc table row.
 */
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using Proto;

namespace Com.Game.Module.HangUp
{
    public class HangUpMode : BaseMode<HangUpMode>
    {
        public readonly int UPDATE_INFO = 1;
        public readonly int UPDATE_RESULT = 11;
        public readonly int UPDATE_ROLECOUNT = 21;

        /// <summary>
        /// Returns the stored rate only while `effTime` is later than the server time; otherwise 0.
        /// </summary>
        public uint ExpRate { get { return effTime - com.game.module.SystemData.ServerTime.Instance.Timestamp > 0 ? expRate : 0; } }
        public bool IsBuyAddeffTime = false;
        public bool ShowHangUpTips = false;

        public uint liveness;
        public uint time;
        public uint effTime;
        private uint expRate;
        public uint lastMap;

        /// <summary>
        /// Loaded once from misc row 1072. The guide properties read its first row's columns 0 to 3
        /// and return 0 while it is missing.
        /// </summary>
        private uint[][] guideData;

        private void SetData()
        {
            if (guideData == null)
            {
                SysMiscClient vo = BaseDataMgr.instance.GetDataById<SysMiscClient>(1072);
                if (vo != null) { guideData = vo.num; }
            }
        }
        public uint GuideTaskId { get { SetData(); return guideData != null ? guideData[0][0] : 0; } }
        public uint RealGuideMapId { get { SetData(); return guideData != null ? guideData[0][1] : 0; } }
        public uint TempGuideMapId { get { SetData(); return guideData != null ? guideData[0][2] : 0; } }
        public uint GuideTime { get { SetData(); return guideData != null ? guideData[0][3] : 0; } }

        private uint curEffTime;
        /// <summary>
        /// Snapshots the current end time so `UpdateInfo` can report how much a purchase added.
        /// </summary>
        public void RecordEffTime()
        {
            curEffTime = effTime;
        }
        public void UpdateInfo(DungeonHookMsg_8_80 msg)
        {
            expRate = msg.effValue;
            liveness = msg.liveness;
            time = msg.time;
            // The added time is the new `effTime` minus the recorded one, or minus server time if
            // none was recorded. Example: 1000 to 4600 reports 3600. The flag is then cleared, so
            // only one reply reports it.
            if (IsBuyAddeffTime)
            {
                MessageManager.Show(string.Format("使用成功，挂机效率加成剩余时间增加{0}，总计剩余{1}",
                    TimeUtil.GetTimeStr2((int)(msg.effTime - (curEffTime > 0 ? curEffTime : (uint)com.game.module.SystemData.ServerTime.Instance.Timestamp))), TimeUtil.GetTimeStr2((int)msg.effTime - com.game.module.SystemData.ServerTime.Instance.Timestamp)));
                IsBuyAddeffTime = false;
            }
            effTime = msg.effTime;
            lastMap = msg.lastMap;
            DataUpdate(UPDATE_INFO);
        }

        /// <summary>
        /// The result view opens from `changeMapFunc`, that is, after the next map change, not at
        /// once.
        /// </summary>
        public void UpdateResult(DungeonHookResultMsg_8_81 msg)
        {
            Singleton<MapMode>.Instance.changeMapFunc = delegate
            {
                Singleton<HangUpResultView>.Instance.OpenView(msg);
            };
        }

        public uint mapId;
        public uint num;
        public void UpdateHangUpRoleCount(DungeonHookRoleMsg_8_82 msg)
        {
            mapId = msg.mapId;
            num = msg.num;
            DataUpdate(UPDATE_ROLECOUNT);
        }
    }
}
