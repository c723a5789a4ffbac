/*
 * Holds the client-side state of the pass activity: level, experience, luxury flag, claimed
 * rewards per level and the task list. It also keeps two flags saying whether any level or task
 * reward is ready to claim. TaierPassControl feeds it server messages, and each update method
 * changes the state, recomputes the affected flag and raises DataUpdate with one of the UPDATE_
 * codes so views can choose what to refresh. GiftPassportInfo has to arrive first, because the
 * partial updates index the dictionaries it builds. CanUpLvlByExp is a read-only forecast used by
 * the buy view.
 */
using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;
using Proto;
using com.game.manager;
using com.game.data;
using com.game.Public.Message;

namespace Assets.Scripts.com.game.module.TaierPass
{
    public class TaierPassMode : BaseMode<TaierPassMode>
    {
        /// <summary>
        /// 1.全部信息 2.领取成功 3.进度更新 4.等级奖励 5.升级进阶 6.通行证经验和等级更新
        /// </summary>
        public const byte UPDATE_AllDATAINFO = 1;
        /// <summary>
        /// 1.全部信息 2.领取成功 3.进度更新 4.等级奖励 5.升级进阶 6.通行证经验和等级更新
        /// </summary>
        public const byte UPDATE_GETTASKREWARD = 2;
        /// <summary>
        /// 1.全部信息 2.领取成功 3.进度更新 4.等级奖励 5.升级进阶 6.通行证经验和等级更新
        /// </summary>
        public const byte UPDATE_TASKRATE = 3;
        /// <summary>
        /// 1.全部信息 2.领取成功 3.进度更新 4.等级奖励 5.升级进阶 6.通行证经验和等级更新
        /// </summary>
        public const byte UPDATE_LVLREWARD = 4;
        /// <summary>
        /// 1.全部信息 2.领取成功 3.进度更新 4.等级奖励 5.升级进阶 6.通行证经验和等级更新
        /// </summary>
        public const byte UPDATE_BUYLUXURY = 5;
        /// <summary>
        /// 1.全部信息 2.领取成功 3.进度更新 4.等级奖励 5.升级进阶 6.通行证经验和等级更新
        /// </summary>
        public const byte UPDATE_EXPANDLVL = 6;

        private bool _IsActivityOpen;
        public bool IsActivityOpen { get { return _IsActivityOpen; } }

        private bool _CanGetPassportLevelReward;
        public bool CanGetPassportLevelReward { get { return _CanGetPassportLevelReward; } }

        /// <summary>
        /// The flag ends true when some level the player has reached has an unclaimed common
        /// reward, or an unclaimed special reward while luxury is owned. It is called after a level
        /// claim, a luxury purchase and a level change.
        /// </summary>
        private void UpdateCanGetPassportLevelRewardState()
        {
            foreach (KeyValuePair<uint, SysGiftPassportLevelData> kv in SysGiftPassportLevelList)
            {
                _CanGetPassportLevelReward = false;
                if (!_CanGetPassportLevelReward&&CurTaierPassLvl >= kv.Value.vo.level)
                {
                    if (!kv.Value.GetCommon || (isLuxuly && !kv.Value.GetSpecial))
                    {
                        _CanGetPassportLevelReward = true;
                        break;
                    }
                }             
            }
        }

        private bool _CanGetPassportTaskReward;
        public bool CanGetPassportTaskReward { get { return _CanGetPassportTaskReward; } }

        /// <summary>
        /// Ends true when some task has state 1; UpdateTaskRewardLsit sets a task to 2 once its
        /// reward is claimed.
        /// </summary>
        private void UpdateCanGetPassportTaskRewardState()
        {
            foreach (KeyValuePair<uint, SysGiftPassportData> kv in SysGiftPassportList)
            {
                _CanGetPassportTaskReward = false;
                if (!_CanGetPassportTaskReward&&kv.Value.state == 1)
                {
                     _CanGetPassportTaskReward = true;
                    break;
                }
            }
        }

        public uint actId;//通行证活动ID
        public uint expire;//过期时间戳
        public uint CurTaierPassLvl;//当前等级
        public uint CurTaierPassExp;//当前经验
        /// <summary>
        /// Keyed by config level, with one entry per SysGiftPassportLevel row. The whole dictionary
        /// is rebuilt on each full-info message.
        /// </summary>
        public Dictionary<uint, SysGiftPassportLevelData> SysGiftPassportLevelList = new Dictionary<uint, SysGiftPassportLevelData>();
        /// <summary>
        /// Keyed by actId * 100 + id, the same key used to look up the SysGiftPassport config row.
        /// For example, actId 3 and id 7 give 307.
        /// </summary>
        public Dictionary<uint, SysGiftPassportData> SysGiftPassportList = new Dictionary<uint, SysGiftPassportData>();
        public uint totalWeek;
        public bool isLuxuly;//用于判断玩家是否购买高级


        public void GiftPassportInfo(GiftPassportInfoMsg_29_120 msg)
        {
            // When actId is 0, the stored state is left as it was, no DataUpdate is raised, and an
            // open TaierPassView is closed with a notice.
            _IsActivityOpen = (msg.actId == 0u) ? false : true;
            if (_IsActivityOpen)
            {
                actId = msg.actId;
                CurTaierPassLvl = msg.lvl;
                CurTaierPassExp = msg.exp;
                expire = msg.expire;
                totalWeek = msg.totalWeek;
                isLuxuly = msg.isLuxuly;

                // Level and luxury flag are stored before this call because
                // UpdateSysGiftPassportLevelList reads both to compute the level-reward flag.
                UpdateSysGiftPassportLevelList(msg.lvlRewardLsit);
                UpdateSysGiftPassportList(msg.taskList);

                DataUpdate(UPDATE_AllDATAINFO);
            }
            else if (Singleton<TaierPassView>.Instance.IsOpened)
            {
                Singleton<TaierPassView>.Instance.CloseView();
                MessageManager.Show("泰尔通行证活动已结束", MessageManager.ShowType.NORMAL);
            }
            

            
        }

        private void UpdateSysGiftPassportLevelList(List<PCustomDataType.PPassportLvlReward> lvlRewardLsit)
        {
            _CanGetPassportLevelReward = false;
            SysGiftPassportLevelList.Clear();
            List<SysGiftPassportLevel> SysGiftPassportLevelListVO = BaseDataMgr.instance.GetDataListByType<SysGiftPassportLevel>();
            for (int i=0;i<SysGiftPassportLevelListVO.Count;i++)
            {
                SysGiftPassportLevelData data = new SysGiftPassportLevelData();
                data.vo = SysGiftPassportLevelListVO[i];
                // Server entries mark claimed rewards: type 1 sets the common flag and type 2 the
                // special flag. A level with no entries keeps both flags false.
                List<PPassportLvlReward> arr = lvlRewardLsit.FindAll(o => { return (o.lvl == SysGiftPassportLevelListVO[i].level); });
                for (int j=0;j<arr.Count;j++)
                {
                    if (arr[j].type == 1)
                    {
                        data.GetCommon = true;
                    }
                    else if (arr[j].type == 2)
                    {
                        data.GetSpecial = true;
                    }
                }

                // Example: at level 5 with luxury owned, a level-3 entry whose common reward is
                // claimed but special reward is not sets the flag.
                if (!_CanGetPassportLevelReward && CurTaierPassLvl >= SysGiftPassportLevelListVO[i].level)
                {
                    if (!data.GetCommon || (isLuxuly && !data.GetSpecial))
                    {
                        _CanGetPassportLevelReward = true;
                    }
                }

                // Add throws if two config rows share a level.
                SysGiftPassportLevelList.Add(SysGiftPassportLevelListVO[i].level, data);
            }


        }

        private void UpdateSysGiftPassportList(List<PCustomDataType.PPassportTarget> taskList)
        {
            _CanGetPassportTaskReward = false;
            SysGiftPassportList.Clear();
            for (int i=0;i<taskList.Count;i++)
            {
                PPassportTarget data = taskList[i];
                SysGiftPassportData vo = new SysGiftPassportData();
                vo.actId = data.actId;
                vo.id = data.id;
                vo.rate = data.rate;
                vo.state = data.state;
                // The config row is looked up by this key; if the lookup finds nothing, vo.vo is
                // whatever GetDataById returns for a missing id.
                uint key = data.actId * 100 + data.id;
                vo.vo =BaseDataMgr.instance.GetDataById<SysGiftPassport>(key);

                if (!_CanGetPassportTaskReward&&data.state == 1)
                {
                    _CanGetPassportTaskReward = true;
                }

                SysGiftPassportList.Add(key,vo);
            }
        }

        public void UpdateTaskRewardLsit(GiftGetPassportRewardMsg_29_121 msg)
        {
            uint key = msg.actId * 100 + msg.id;
            // The task must be in the last full list, since the indexer throws
            // KeyNotFoundException for an unknown key.
            SysGiftPassportList[key].state = 2;
            UpdateCanGetPassportTaskRewardState();
            DataUpdate(UPDATE_GETTASKREWARD);
        }

        public void UpdateTaskRateLsit(GiftUpdatePassportTargetMsg_29_122 msg)
        {
            // Before any full list has arrived there is nothing to update, so progress pushes are
            // dropped.
            if (SysGiftPassportList.Count <= 0)
            {
                return;
            }
            for (int i = 0; i < msg.upList.Count; i++)
            {
                uint key = msg.upList[i].actId * 100 + msg.upList[i].id;
                SysGiftPassportList[key].rate = msg.upList[i].rate;
                SysGiftPassportList[key].state = msg.upList[i].state;
                // The flag is only raised here. A full recompute happens in
                // UpdateCanGetPassportTaskRewardState after a claim.
                if (msg.upList[i].state == 1)
                {
                    _CanGetPassportTaskReward = true;
                }
            }
            DataUpdate(UPDATE_TASKRATE);
        }

        public void UpdateLvlRewardLsit(GiftGetPassportLvlRewardMsg_29_123 msg)
        {
            PPassportLvlReward prize = new PPassportLvlReward();
            prize.actId = msg.actId;
            prize.lvl = msg.lvl;
            prize.type = msg.type;
            // msg.lvl is used as the dictionary key, so that level must exist in the config-built
            // list.
            if (prize.type == 1)
            {
                SysGiftPassportLevelList[msg.lvl].GetCommon = true;
            }
            else if (prize.type == 2)
            {
                SysGiftPassportLevelList[msg.lvl].GetSpecial = true;
            }

            UpdateCanGetPassportLevelRewardState();
            // The reply is passed along so listeners can see which level and type were claimed.
            DataUpdateWithParam(UPDATE_LVLREWARD, msg);
        }

        public void UpdateGiftPassportBuyLuxury()
        {
            MessageManager.Show("进阶成功", MessageManager.ShowType.NORMAL);
            // Owning luxury makes unclaimed special rewards count, so the level-reward flag is
            // recomputed.
            isLuxuly = true;
            UpdateCanGetPassportLevelRewardState();
            DataUpdate(UPDATE_BUYLUXURY);
        }

        public void UpdateGiftPassportEXPANDLVL(GiftPassportLvlUpdateMsg_29_126 msg)
        {
            // The level-reward flag depends on the level and not on experience, so it is
            // recomputed only when the level changes.
            if (CurTaierPassLvl != msg.lvl )
            {
                CurTaierPassLvl = msg.lvl;
                UpdateCanGetPassportLevelRewardState();
            }
            CurTaierPassExp = msg.exp;
            DataUpdate(UPDATE_EXPANDLVL);
        }

        /// <summary>
        /// 通过经验升级能升的等级数
        /// </summary>
        public uint CanUpLvlByExp(uint exp)
        {
            uint _exp = exp;
            uint _lvl = CurTaierPassLvl;
            uint _CurTaierPassExp = CurTaierPassExp;
            bool futlag = false;
            do
            {
                if (SysGiftPassportLevelList.ContainsKey(_lvl+1))
                {
                    SysGiftPassportLevel data = SysGiftPassportLevelList[_lvl + 1].vo;
                    if (data.exp - _CurTaierPassExp > _exp)
                    {
                        futlag = false;
                    }else
                    {
                        _exp = _exp - (data.exp - _CurTaierPassExp);
                        _lvl = _lvl + 1;                      
                        _CurTaierPassExp = 0;
                        futlag = true;
                    }
                }else
                {
                    futlag = false;
                }
            } while (futlag);
            return _lvl;
        }
    }

    /// <summary>
    /// Per-level claim flags alongside the level's config row; filled in from the server list and
    /// from level-reward replies.
    /// </summary>
    public class SysGiftPassportLevelData
    {
        /// <summary>
        /// 领取普通
        /// </summary>
        public bool GetCommon;
        public bool GetSpecial;//高级
        public SysGiftPassportLevel vo;
    }

    /// <summary>
    /// Task progress from the server (rate, and state: 1 counted as claimable, 2 after a claim)
    /// alongside the task's config row.
    /// </summary>
    public class SysGiftPassportData
    {
        public uint actId;
        public uint id;
        public ushort rate;
        public byte state;
        public SysGiftPassport vo;
    }
}
