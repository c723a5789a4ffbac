/*
 * Holds the World Leader state that WorldLeaderControl feeds from server messages and the views
 * read: the boss list with attempt counts, the in-battle ranking and reborn time, the drop log and
 * the boss owner. Most Update methods store their message or patch fields, then call DataUpdate
 * with a code naming the part that changed: 1 for the boss list and focus, 2 for the battle
 * ranking, 3 for the log, 4 for attempt counts and 5 for the owner. CreateRobot adds mirror
 * players to PlayerMgr and can set one of them as the shown owner.
 */
namespace com.game.module.WorldLeader
{
    using Assets.Scripts.com.game.module.Tips;
    using com.game.data;
    using com.game.manager;
    using com.game.module.Experience;
    using com.game.module.Guide;
    using com.game.module.map;
    using Com.Game.Module.Role;
    using com.game.module.test;
    using com.game.vo;
    using Proto;
    using System.Collections.Generic;
    using UnityEngine;

    public class WorldLeaderMode : BaseMode<WorldLeaderMode>
    {
        public WildLeaderInfoMsg_135_1 bossInfo = new WildLeaderInfoMsg_135_1();
        public const int UPDATE_INFO = 1;
        public byte maxTimes;
        public List<PCustomDataType.PBossLog> logList = new List<PCustomDataType.PBossLog>();
        public WildLeaderRankMsg_135_3 battleInfo = new WildLeaderRankMsg_135_3();
        public const int UPDATE_BATTLE_INFO = 2;
        public const int UPDATE_LOG = 3;
        public const int UPDATE_TIMES = 4;
        public const int UPDATE_OWNERINFO = 5;
        // The names WorldLeaderView reads the whole boss list (1) and the attempt counts (4) by.
        public const int UPDATE_ALLBOSS = UPDATE_INFO;
        public const int UPDATE_USEINFO = UPDATE_TIMES;
        /// <summary>
        /// Set from remainTimes whenever info or counts arrive, and reset to false by Clear.
        /// </summary>
        private bool hasRemainTimes;
        public PlayerVo falseOwner;
        private uint goodsId;
        public uint CostItemNum;

        public bool HasRemainTimes
        {
            get
            {
                return this.hasRemainTimes;
            }
        }

        /// <summary>
        /// Lazily reads the goods id from the third value of the first num row of misc config 0x40e
        /// and caches it; while the config is missing or yields zero, each call looks it up again.
        /// </summary>
        public uint GetGoodsId()
        {
            if (this.goodsId == 0)
            {
                SysMiscClient dataById = BaseDataMgr.instance.GetDataById<SysMiscClient>(0x40e);
                if (dataById != null)
                {
                    this.goodsId = dataById.num[0][2];
                }
            }
            return this.goodsId;
        }

        public void SetFalseOwner(PlayerVo player)
        {
            ownerInfo = new WildLeaderOwnerInfoMsg_135_10();
            ownerInfo.customIcon = player.custom_icon;
            ownerInfo.roleId = player.Id;
            ownerInfo.name = player.Name;
            ownerInfo.sex = player.sex;
            ownerInfo.job = player.job;
            this.DataUpdate(5);
        }

        public override void Clear()
        {
            base.Clear();
            this.hasRemainTimes = false;
        }

        public void CreateRobot(WildLeaderMirrorMsg_135_6 msg)
        {
            for (int i = 0; i < msg.list.Count; i++)
            {
                PlayerVo playerVo = VoUtils.ToPlayerVo(msg.list[i]);
                // With enterCount 1 every mirror gets mode 9; otherwise modes alternate by index,
                // so entries 0, 2, 4 get 10 and 1, 3, 5 get 9.
                playerVo.FightMode = (FightMode) ((msg.enterCount == 1) ? 9 : ((i % 2) == 0) ? 10 : 9);
                PlayerMgr.instance.addPlayer(playerVo);
                // On the second entry the mirror with id 1 becomes the owner published through
                // code 5, and a guide script starts two seconds later.
                if ((msg.enterCount == 2) && (playerVo.Id == 1UL))
                {
                    this.SetFalseOwner(playerVo);
                    this.falseOwner = playerVo;
                    vp_Timer.In(2f, delegate {
                        GuideScriptManager.Instance.BeginScript(0x14d);
                    }, null);
                }
            }
        }

        public uint GetMyFouceAndAliveBossId()
        {
            // Returns the first boss in list order that is alive (rebornTime 0) and followed in
            // BossRemindMode, or 0 when none matches or no boss list has arrived.
            if ((this.bossInfo != null) && (this.bossInfo.bossInfo != null))
            {
                foreach (PCustomDataType.PBossSimple simple in this.bossInfo.bossInfo)
                {
                    if ((simple.rebornTime == 0) && Singleton<BossRemindMode>.Instance.GetFouceState(BossRemindMode.BossType.WorldLeader, simple.bossId))
                    {
                        return simple.bossId;
                    }
                }
            }
            return 0;
        }

        public void UpdateBattleInfo(WildLeaderRankMsg_135_3 msg)
        {
            this.battleInfo = msg;
            this.DataUpdate(2);
        }

        public void UpdateBossReborn(WildLeaderRebornNoticeMsg_135_9 msg)
        {
            // The monster prompt opens only while attempts remain.
            if (this.bossInfo.remainTimes > 0)
            {
                Singleton<GoodsMindUseView>.Instance.OpenMonster(msg.bossId);
            }
        }

        public void UpdateFollow(WildLeaderFocusMsg_135_8 msg)
        {
            // A boss id not in the list leaves everything unchanged and raises no update.
            PCustomDataType.PBossSimple simple = this.bossInfo.bossInfo.Find(i => i.bossId == msg.bossId);
            if (simple != null)
            {
                simple.focus = msg.opType;
                this.DataUpdate(1);
            }
        }

        public void UpdateInfo(WildLeaderInfoMsg_135_1 msg)
        {
            this.bossInfo = msg;
            this.hasRemainTimes = msg.remainTimes > 0;
            this.DataUpdate(1);
        }

        public void UpdateLoge(WildLeaderDropLogMsg_135_2 msg)
        {
            this.logList = msg.logList;
            this.DataUpdate(3);
        }

        public void UpdateRank(WildLeaderUpdateMsg_135_4 msg)
        {
            if (msg.updateList.Count != 9)
            {
                if (msg.updateList[0].key == 1)
                {
                    this.battleInfo.myDamage = msg.updateList[0].val;
                }
                else
                {
                    this.battleInfo.myRank = msg.updateList[0].val;
                }
            }
            // An empty ranks list keeps the previous ranking instead of clearing it.
            if (msg.ranks.Count > 0)
            {
                this.battleInfo.ranks = msg.ranks;
            }
            this.DataUpdate(2);
        }

        public void UpdateRebornTime(WildLeaderBossRebornMsg_135_5 msg)
        {
            this.battleInfo.rebornTime = msg.rebornTime;
            // A nonzero reborn time clears the ranking and the player's own rank and damage, and
            // the battle view counts down to it; zero keeps them.
            if (msg.rebornTime != 0)
            {
                this.battleInfo.ranks.Clear();
                this.battleInfo.myRank = 0;
                this.battleInfo.myDamage = 0;
            }
            this.DataUpdate(2);
        }

        public void UpdateTimes(WildLeaderBuyEnterCountMsg_135_7 msg)
        {
            // Only the two count fields are patched; the rest of bossInfo, including the boss
            // list, stays as last received.
            this.bossInfo.remain = msg.remain;
            this.bossInfo.remainTimes = msg.remainTimes;
            this.hasRemainTimes = msg.remainTimes > 0;
            this.DataUpdate(4);
        }

        public void UpdateOwnerInfo(WildLeaderOwnerInfoMsg_135_10 msg)
        {
            ownerInfo = msg;
            this.DataUpdate(5);
        }

        public WildLeaderOwnerInfoMsg_135_10 ownerInfo { get; set; }

        /// <summary>
        /// Compares the bag count of the cost goods with the last stored count: a rise, for example
        /// from 2 to 3, resets ExperienceMode.isShowed, while a drop or no change does not; the new
        /// count is stored either way. Passing false does nothing.
        /// </summary>
        public void UpdateCostItemNum(bool update)
        {
            if (update)
            {
                uint count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(this.GetGoodsId(), -1);
                if (count > this.CostItemNum)
                {
                    Singleton<ExperienceMode>.Instance.isShowed = false;
                }
                this.CostItemNum = count;
            }
        }
    }
}
