using System.Collections.Generic;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using Proto;

namespace Assets.Scripts.com.game.module.ChallengeTheLords
{
    /// <summary>
    /// Raid (loot) data of the lords event: the target list, the player's own raid log, the log
    /// of raids between others, and the player being raided.
    /// </summary>
    public class LootModel : BaseMode<LootModel>
    {
        public const int UPDATE_SNATCH_LIST = 2;
        public const int UPDATE_SELF_LOG = 250;
        public const int UPDATE_OTHER_LOG = 255;

        /// <summary>
        /// The player being raided. Filled from the target row when the raid is requested.
        /// </summary>
        public PlayerVo vsPlayerAttr = new PlayerVo();

        private List<PChallengeLordSnatch> snatchList = new List<PChallengeLordSnatch>();
        private List<PChallengeLordSnatchLog> selfSnatchLog = new List<PChallengeLordSnatchLog>();
        private List<PChallengeLordSnatchLog> beSnatchedLog = new List<PChallengeLordSnatchLog>();
        private List<string> otherRecords = new List<string>();

        public List<PChallengeLordSnatch> GetSnatchInfoList()
        {
            return snatchList;
        }

        /// <summary>
        /// self true: raids the player made; false: raids made on the player.
        /// </summary>
        public List<PChallengeLordSnatchLog> GetSelfInfo(bool self = true)
        {
            return self ? selfSnatchLog : beSnatchedLog;
        }

        /// <summary>
        /// The others' raid log, one record a line.
        /// </summary>
        public string GetOtherInfo()
        {
            return string.Join("\n", otherRecords.ToArray());
        }

        public void UpdateSnatchList(ChallengeLordSnatchListMsg_127_2 msg)
        {
            snatchList = msg.list;
            DataUpdate(UPDATE_SNATCH_LIST);
        }

        public void UpdateSelfLog(ChallengeLordSnatchLogMsg_127_13 msg)
        {
            selfSnatchLog = msg.snatch;
            beSnatchedLog = msg.beSnatched;
            DataUpdate(UPDATE_SELF_LOG);
        }

        public void UpdateOtherLog(ChallengeLordSnatchRecordMsg_127_14 msg)
        {
            otherRecords = msg.records;
            DataUpdate(UPDATE_OTHER_LOG);
        }

        /// <summary>
        /// Takes the raided player's name, level, look and id from their row in the target list.
        /// </summary>
        public void SetVsPlayer(ulong roleId)
        {
            PChallengeLordSnatch info = snatchList.Find(o => o.roleId == roleId);
            if (info == null)
            {
                return;
            }
            vsPlayerAttr = new PlayerVo();
            vsPlayerAttr.Id = info.roleId;
            vsPlayerAttr.Name = info.roleName;
            vsPlayerAttr.Level = (int)info.lvl;
            vsPlayerAttr.job = info.job;
            vsPlayerAttr.sex = info.sex;
            vsPlayerAttr._changJobLevel = info.turnLvl;
            vsPlayerAttr.guildId = info.guildId;
            vsPlayerAttr.guildName = info.guildName;
        }

        public override void Clear()
        {
            base.Clear();
            vsPlayerAttr = new PlayerVo();
            snatchList = new List<PChallengeLordSnatch>();
            selfSnatchLog = new List<PChallengeLordSnatchLog>();
            beSnatchedLog = new List<PChallengeLordSnatchLog>();
            otherRecords = new List<string>();
        }
    }
}
