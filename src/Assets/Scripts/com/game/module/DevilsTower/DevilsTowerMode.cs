/*
 * Keeps the player's devils tower progress and reports changes to the views through DataUpdate
 * codes. Levels are encoded as group * 10 + floor. UpdateInfo takes the highest cleared level,
 * attempts and open-server time from the 8_67 message and derives the next level to offer.
 * battleSuccess and battleFail store the result and send SUCCESS or FAIL after a delay.
 * CheckIsDevilsBoss scales a boss's stats by the hours passed since the open-server time.
 */
using com.game.data;
using com.game;
using com.game.manager;
using com.game.module.test;
using Proto;
using System;
using System.Collections.Generic;
using com.game.vo;
using PCustomDataType;
using Assets.Scripts.com.game.utils;
using com.game.public_enum;

namespace Assets.Scripts.com.game.module.DevilsTower
{
    public class DevilsTowerMode : BaseMode<DevilsTowerMode>
    {
        /// <summary>
        /// Codes sent through DataUpdate; DevilsTowerBattleView switches on the last three.
        /// </summary>
        public const int INIT_DEVILSTOWERVIEW = 1;
        public const int INIT_DEVILSTOWERBATTLEVIEW = 2;
        public const int FAIL = 3;
        public const int SUCCESS = 4;

        private List<SysDemonTower> devilsTowerList;
        /// <summary>
        /// Highest cleared level as group * 10 + floor; 10 means group 1, floor 0, the value used
        /// when nothing is cleared.
        /// </summary>
        public uint maxLevel = 10;
        public uint maxGroup = 1;
        public uint maxFloor;
        /// <summary>
        /// Level offered next, with its group and floor, as set by UpdateInfo.
        /// </summary>
        public uint newLevel = 11;
        public uint newGroup = 1;
        public uint newFloor = 1;
        public int timesLeft;
        public int maxTimes;
        public uint serverTime;
        public List<PGoodsSimple> rewards;

        /// <summary>
        /// Reloads the table from BaseDataMgr on every access and stores it in devilsTowerList.
        /// </summary>
        public List<SysDemonTower> DevilsTowerList
        {
            get { return devilsTowerList = BaseDataMgr.instance.GetDataListByType<SysDemonTower>(); }
        }

        /// <summary>
        /// 检查层级有没有达到
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        public bool CheckTaskIsFinish(uint task)
        {
            // For example, with maxLevel 25 a task level of 23 counts as reached and 31 does not.
            return task <= this.maxLevel;
        }

        /// <summary>
        /// 完成一个副本，就会发送一个协议，然后记录地图进度（更新最大关卡）
        /// </summary>
        /// <param name="mapId"></param>
        public void UpdateMaxLevel(uint mapId)
        {
            try
            {
                // If no row has this map, demonTower is null, so the next line throws and the
                // catch rethrows the exception.
                SysDemonTower demonTower = BaseDataMgr.instance.GetDataListByType<SysDemonTower>().Find(delegate(SysDemonTower g) { return g.map == mapId; });
                // maxLevel only rises here: group 2 floor 4 gives 24, which replaces 21 but leaves
                // 30 unchanged.
                maxLevel = demonTower.group * 10 + demonTower.floor > maxLevel ? demonTower.group * 10 + demonTower.floor : maxLevel;
                GameUtils.Print("maxlevel:" + maxLevel);
                Singleton<YuLingModel>.Instance.NeedCheckDZShowTips = true;
            }
            catch (Exception e)
            {
                throw;
            }
        }
        /// <summary>
        /// 解析恶魔塔参数
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateInfo(DungeonDemonTowerMsg_8_67 msg)
        {
            isLevelClear = false;
            // A maxLayer of 0 falls back to 10; a maxLayer of 23 gives maxGroup 2 and maxFloor 3.
            maxLevel = msg.maxLayer == 0 ? 10 : msg.maxLayer;

            maxGroup = maxLevel / 10;
            maxFloor = maxLevel % 10;
            // If no row matches, index is -1, which passes the next check and makes the first row
            // the candidate.
            int index = this.DevilsTowerList.FindIndex(o => o.group == this.maxGroup && o.floor == this.maxFloor);
            if (index < this.DevilsTowerList.Count - 1)
            {
                SysDemonTower demonTower = this.DevilsTowerList[index+1];
                SysMapVo hasMapVO = BaseDataMgr.instance.GetMapVo((uint)demonTower.map);
                // The next row is offered only when the player's level meets its map's lvl;
                // otherwise the offer stays at maxLevel.
                if (hasMapVO.lvl <= MeVo.instance.Level)
                {
                    this.newLevel = demonTower.floor + demonTower.group * 10;
                    this.newGroup = demonTower.group;
                    this.newFloor = demonTower.floor;
                }
                else
                {
                    this.newLevel = this.maxLevel;
                    this.newGroup = this.maxGroup;
                    this.newFloor = this.maxFloor;
                }
            }
            else
            {
                // The cleared row is the last one, so there is no further level to offer.
                isMaxLevel = true;

                this.newLevel = this.maxLevel;
                this.newGroup = this.maxGroup;
                this.newFloor = this.maxFloor;
            }
            maxTimes = msg.maxTimes;
            // Attempts left are maxTimes minus the entries in todayPassed, e.g. 3 - 1 = 2.
            timesLeft = maxTimes - msg.todayPassed.Count;
            serverTime = msg.openServerTime;
            Singleton<YuLingModel>.Instance.NeedCheckDZShowTips = true;

            DataUpdate(INIT_DEVILSTOWERVIEW);
        }

        public void UpdateBattleInfo() { DataUpdate(INIT_DEVILSTOWERBATTLEVIEW); }

        public int ShowFAILTime = 0;
        /// <summary>
        /// FAIL is sent through vp_Timer after ShowFAILTime seconds, 0 unless changed.
        /// </summary>
        public void battleFail(){ vp_Timer.In(ShowFAILTime, () => { DataUpdate(FAIL); }); }
        public void CheckIsDevilsBoss(ref MonsterVo enemyVo)
        {
            // Only boss-quality monsters on a devils tower map are scaled.
            if (enemyVo.SysMonsterVO.quality == (int)EnumMonsterQuality.BOSS && MapParser.Instance.IsDevilsTowerMap)
            {
                SysMiscClient misc = BaseDataMgr.instance.GetDataById<SysMiscClient>(1026);
                // Whole hours since the open-server time; the int cast is applied before dividing
                // by 3600.
                var time = (int)(global::com.game.module.SystemData.ServerTime.Instance.Timestamp - serverTime) / 3600;
                // Each row of misc 1026 is [hour threshold, ratio in ten-thousandths]. The scan
                // runs from the last row backwards, applies the first row whose threshold the
                // hours reach, then stops. With rows [0, 10000] and [24, 8000] and 30 hours, rat
                // is 0.8 and an AttPMin of 1000 becomes 800; the uint casts drop fractions.
                for (int i = misc.num.Length - 1; i >= 0; i--)
                {
                    if (time >= misc.num[i][0])
                    {
                        float rat = misc.num[i][1] * 1.0f / 10000;
                        enemyVo.AttPMin = (uint)(enemyVo.AttPMin * rat);
                        enemyVo.AttPMax = (uint)(enemyVo.AttPMax * rat);
                        enemyVo.AttMMin = (uint)(enemyVo.AttMMin * rat);
                        enemyVo.AttMMax = (uint)(enemyVo.AttMMax * rat);
                        enemyVo.DefP = (uint)(enemyVo.DefP * rat);
                        enemyVo.DefM = (uint)(enemyVo.DefM * rat);
                        enemyVo.DefRe = (uint)(enemyVo.DefRe * rat);
                        enemyVo.Hit = (uint)(enemyVo.Hit * rat);
                        enemyVo.Dodge = (uint)(enemyVo.Dodge * rat);
                        enemyVo.Crit = (uint)(enemyVo.Crit * rat);
                        enemyVo.Flex = (uint)(enemyVo.Flex * rat);
                        enemyVo.HurtReP = (uint)(enemyVo.HurtReP * rat);
                        enemyVo.HurtReM = (uint)(enemyVo.HurtReM * rat);
                        enemyVo.HurtP = (uint)(enemyVo.HurtP * rat);
                        enemyVo.HurtM = (uint)(enemyVo.HurtM * rat);
                        enemyVo.HurtFinal = (uint)(enemyVo.HurtFinal * rat);
                        enemyVo.DefFireWall = (uint)(enemyVo.DefFireWall * rat);
                        enemyVo.DefThunder = (uint)(enemyVo.DefThunder * rat);
                        enemyVo.DefIceFrost = (uint)(enemyVo.DefIceFrost * rat);
                        enemyVo.HurtAddPerP = (uint)(enemyVo.HurtAddPerP * rat);
                        enemyVo.HurtAddPerM = (uint)(enemyVo.HurtAddPerM * rat);
                        enemyVo.HurtReFireWall = (uint)(enemyVo.HurtReFireWall * rat);
                        enemyVo.HurtReThunder = (uint)(enemyVo.HurtReThunder * rat);
                        enemyVo.HurtReIceFrost = (uint)(enemyVo.HurtReIceFrost * rat);
                        enemyVo.HurtResist = (uint)(enemyVo.HurtResist * rat);
                        enemyVo.HurtDownResist = (uint)(enemyVo.HurtDownResist * rat);
                        break;
                    }
                }
            }
        }
        public int ShowSuccussTime = 3;
        /// <summary>
        /// Marks the level cleared and keeps msg.reward for DevilsTowerBattleView.UpdateRewards,
        /// then sends SUCCESS after ShowSuccussTime seconds, 3 by default.
        /// </summary>
        public void battleSuccess(GoodsRewardPopUpMsg_5_21 msg)
        {
            isLevelClear = true;
            rewards = msg.reward;
            vp_Timer.In(ShowSuccussTime, () => { DataUpdate(SUCCESS); });
        }
        /// <summary>
        /// isLevelClear is set by battleSuccess and cleared by UpdateInfo; isMaxLevel is set when
        /// the last row is cleared and is not reset by UpdateInfo.
        /// </summary>
        public bool isLevelClear;
        public bool isMaxLevel;
    }
}
