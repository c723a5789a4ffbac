/*
 * Holds the client-side state for the lords challenge: the latest rank packet, a deferred fight
 * result, inspire counters and the challenge config row. The control feeds packets into the Update
 * methods. These overwrite the cache and raise the data-update events the views listen for. The
 * getters then read rank lists and the player's own entries from that cache. A fight result
 * received inside the boss instance is parked in cache127_7 until TryShow127_7Award displays and
 * clears it.
 */
using com.game.vo;
using Assets.Scripts.com.game.module.ChallengeTheLords;
using Com.Game.Module.Guild;
using com.game.module.test;
using Proto;
using PCustomDataType;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.map;
namespace Assets.Scripts.com.game.module.ChallengeTheLords
{
    class ChallengeTheLordsModel : BaseMode<ChallengeTheLordsModel>
    {
        public const byte UPDATE_RANK_INFO = 1;
        public const byte UPDATE_BIRTHDAY = 3;
        public const byte UPDATE_INSPIRE_INFO = 4;
        public const byte UPDATE_ZONEMOMENTS = 5;
        public const byte UPDATE_MESSAGE = 6;
        public const byte UPDATE_REPLY_COMMENT_TIPS = 7;
        /// <summary>
        /// Starts as an empty packet rather than null, so readers have an object before the first
        /// rank reply arrives.
        /// </summary>
        public ChallengeLordInfoMsg_127_1 cacheData = new ChallengeLordInfoMsg_127_1();
        /// <summary>
        /// Set only by Update_127_7, and cleared after display or by Clear.
        /// </summary>
        public ChallengeLordFightResultMsg_127_7 cache127_7 = null;
        public MonsterVo bossVo;
        public uint inspireNum = 0;
        public uint inspireMaxNum = 0;
        /// <summary>
        /// Event code raised whenever inspireNum changes.
        /// </summary>
        public const int UPDATE_INSPIRENUM = 255;
        private SysChallengeLordVo cacheCfg;
        public SysChallengeLordVo CacheCfg
        {
            get
            {
                // The config row with id 1 is loaded on first access and kept; if the lookup
                // returns null it is tried again on the next access.
                if (cacheCfg == null) {
                    cacheCfg = BaseDataMgr.instance.GetDataById<SysChallengeLordVo>(1);
                }
                return cacheCfg;
            }
        }

        /// <summary>
        /// 伤害对应阶段
        /// </summary>
        public uint GetPhase(float f) {
            if (CacheCfg != null && CacheCfg.score_coe != null) {
                // Only the first row of score_coe is scanned. Each entry holds a lower bound, an
                // upper bound and a phase, with both bounds divided by 10000. For an entry [0,
                // 5000, 2], f = 0.3 lies within 0 to 0.5 and returns phase 2. Bounds are inclusive
                // and the first matching entry wins.
                foreach (var t in CacheCfg.score_coe[0])
                {
                   if(f >= t[0] / 10000f && f <= t[1] / 10000f){
                        return t[2];
                    }
                }
            }
            // Returns 1 when the config is missing or no range matches.
            return 1;
        }

        public override void Clear()
        {
            // Drops any pending fight result so it is not shown after the reset.
            cache127_7 = null;
            base.Clear();
            inspireNum = 0; 
        }

        #region--------------------------------------Update-----------------------------------
        internal void UpdateRankInfo(ChallengeLordInfoMsg_127_1 msg)
        {
            inspireMaxNum = msg.maxStimulateTimes;
            inspireNum = msg.stimulateTimes;
            cacheData = msg;
            // Three notifications go out. The inspire code comes first, then the rank code for
            // dataUpdated listeners. Last is code 1 with the packet for dataUpdatedWithParam
            // listeners such as ChallengeShowView.
            DataUpdate(UPDATE_INSPIRENUM);
            DataUpdate(UPDATE_RANK_INFO);
            DataUpdateWithParam(1, msg);
        }
        internal void UpdateInspireInfo(ChallengeLordInfoMsg_127_1 msg)
        {
            DataUpdateWithParam(1, msg);
        }
        public bool BossIsAlive() {
            // A missing cache counts as a dead boss; otherwise any non-zero HP means alive.
            return cacheData != null ? cacheData.bossHp != 0 : false;
        }
        internal void UpdateMsg_127_9(ChallengeLordStimulateMsg_127_9 msg)
        {
            // Only the used count changes; the maximum stays as set by the last rank reply.
            inspireNum = msg.stimulateTimes;
            DataUpdate(UPDATE_INSPIRENUM);
        }
        #endregion

        #region -----------------------------------------个人排名----------------------------------
        public List<PChallengeLordRankRole> GetPersonRankList()
        {
            return cacheData != null ? cacheData.personalRanks : null;
        }
        public PChallengeLordRankRole GetPersonRankInfo()
        {
            if (cacheData != null && cacheData.personalInfo != null)
            {
                foreach (var item in cacheData.personalInfo)
                {
                    // Matches the local player by role name; the first match is returned, and null
                    // if none.
                    if (item.roleName == MeVo.instance.Name)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        internal void Update_127_7(ChallengeLordFightResultMsg_127_7 msg)
        {
            cache127_7 = msg;
        }

        /// <summary>
        /// 退出动画尝试显示
        /// </summary>
        public void TryShow127_7Award() {
            // Rewards are queued one by one, then a completion line with the score. The cache is
            // cleared afterwards whether or not anything was shown, so a result is shown at most
            // once.
            if (cache127_7 != null) {
                var score = cache127_7.score;
                for (int i = 0; i < cache127_7.reward.Count; i++)
                {
                    Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(cache127_7.reward[i].id, cache127_7.reward[i].count, cache127_7.reward[i].bind, false, false);
                }
                Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete(false, false, string.Format("获得{0}积分", score));
            }
            cache127_7 = null;
        }
        #endregion

        #region -----------------------------------------家族排名-----------------------------------
        public List<PChallengeLordRankGuild> GetGuildRankList()
        {
            return cacheData != null ? cacheData.guildRanks : null;
        }
        public PChallengeLordRankGuild GetGuildRankInfo()
        {
            if (cacheData != null && cacheData.personalInfo != null)
            {
                foreach (var item in cacheData.guildInfo)
                {
                    // Compares element 1 of the guild name lookup with the player's guild name.
                    if (Singleton<GuildMode>.Instance.GetGuildNameIcon(item.guildName)[1] == MeVo.instance.guildName)
                    {
                        return item;
                    }
                }
            }
            return null;
        }
        #endregion

    }
}
