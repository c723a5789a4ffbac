/*
 * Keeps the client copy of the boss home data taken from server messages: the boss list with focus
 * and reborn times, the drop log and the killed log. Each Update method replaces or patches one of
 * these collections and then calls DataUpdate with one of the three codes, so that subscribers can
 * tell which part changed. The follow and reborn-time updates only change a boss already present
 * in bossInfo. They have effect only after UpdateInfo has filled the list.
 */
using System.Collections.Generic;
namespace Com.Game.Module.BOSS
{
    using com.game.module.test;
    using PCustomDataType;
    using Proto;

    class BossHomeMode : BaseMode<BossHomeMode>
    {
        /// <summary>
        /// Codes passed to DataUpdate. BossHomeView's handler acts only on UPDATE_BOSS_STATE.
        /// </summary>
        public const int UPDATE_BOSS_STATE = 1;
        public const int UPDATE_BOSS_DROP = 2;
        public const int UPDATE_BOSS_BEKILLES = 3;

        //boss状态
        public Dictionary<uint, uint> bossStateDic = new Dictionary<uint, uint>();

        /// <summary>
        /// 掉落记录
        /// </summary>
        public List<PBossLog> dropLog = new List<PBossLog>();
        /// <summary>
        /// 被击杀记录
        /// </summary>
        public List<PKilledLog> logList = new List<PKilledLog>();

        /// <summary>
        /// boss 信息
        /// </summary>
        public List<PBossSimple> bossInfo = new List<PBossSimple>();

        /// <summary>
        /// boss信息更新
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateInfo(AdamTempleInfoMsg_133_1 msg)
        {
            // The message's list replaces the previous one. Later focus and reborn changes mutate
            // its entries in place.
            bossInfo = msg.bossInfo;
            DataUpdate(UPDATE_BOSS_STATE);
        }

        public void UpdateDropLog(List<PBossLog> dropLog)
        {
            this.dropLog = dropLog;
            DataUpdate(UPDATE_BOSS_DROP);
        }

        public void UpdateBeKilledLog(List<PKilledLog> log)
        {
            logList = log;
            DataUpdate(UPDATE_BOSS_BEKILLES);
        }

        public void UpdateFollow(AdamTempleFocusMsg_133_4 msg)
        {
            // An id not found in bossInfo is ignored, and no notification is sent.
            var v = bossInfo.Find(i => { return i.bossId == msg.bossId; });
            if (v != null)
            {
                // opType becomes the focus flag. The view shows the follow toggle as on when focus
                // == 1.
                v.focus = msg.opType;
                DataUpdate(UPDATE_BOSS_STATE);
            }
        }

        /// <summary>
        /// boss刷新
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateBossReborn(AdamTempleRebornNoticeMsg_133_5 msg)
        {
            // The reborn notice changes no stored state and raises no DataUpdate. It only hands
            // the boss id to GoodsMindUseView.OpenMonster.
            Singleton<Assets.Scripts.com.game.module.Tips.GoodsMindUseView>.Instance.OpenMonster(msg.bossId);
        }

        public void UpdateRebornTime(AdamTempleBossRebornMsg_133_6 msg)
        {
            var v = bossInfo.Find(i => { return i.bossId == msg.bossId; });
            if (v != null)
            {
                // rebornTime is a server timestamp. The view counts down to it against
                // ServerTime.Instance.Timestamp.
                v.rebornTime = msg.rebornTime;
                DataUpdate(UPDATE_BOSS_STATE);
            }
        }
    }

}
