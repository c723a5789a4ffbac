/*
 * Recomputes a role's attributes from its active buffs. CalcAttr first restores base attributes,
 * through MapMode for monsters or GetPlayerBaseAttr for any other role except pets. It then sums
 * each numeric buff value per attribute id, writes the totals back, and hands the collected state
 * flags to the role's display. Pets are skipped, and nothing changes when no base could be
 * restored.
 */
using Assets.Scripts.com.game.consts;
using Com.Game.Module.GuardShengZong;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Com.Game.Module.Buff
{
    public class BuffAttr : Singleton<BuffAttr>
    {
        /// <summary>
        /// The bits for this id are carried over from the role's current StateFlag rather than
        /// rebuilt from the buffs.
        /// </summary>
        private const int SPEED_STATE_ATTR = 1026;
        /// <summary>
        /// Buff value ids from this number up are state flags, not numeric attributes.
        /// </summary>
        private const int STATE_ATTR_START = 1000;

        public void CalcAttr(BaseRoleVo roleVo)
        {
            if(roleVo == null)
                return;
            bool haveAttr = false;
            if (roleVo.Type == RoleType.ROLE_TYPE_MONSTER)
            {
                haveAttr = Singleton<MapMode>.Instance.GetMonsterBaseAttr(roleVo as MonsterVo);
            }
            else if(roleVo.Type == RoleType.ROLE_TYPE_PET)
            {
                return;
            }
            else
            {
                haveAttr = GetPlayerBaseAttr(roleVo as PlayerVo);
            }
            if (!haveAttr)
                return;

            Dictionary<int, int> addAttrs = new Dictionary<int, int>();
            uint buffStateFlag = 0;
            // Starts from only the current StateFlag bits that match id 1026; every other state
            // bit must come back from a buff below.
            buffStateFlag = roleVo.StateFlag & Singleton<BuffMode>.Instance.GetBuffStateFlag(SPEED_STATE_ATTR);
            for (int i = 0; i < roleVo.BufferCount; i++)
            {
                BuffData buff = roleVo.GetBuff(i);
                SysBuffVo data = BaseDataMgr.instance.GetSysBuffVo(buff.id, buff.pBuff.lvl);//配置的buff
                if (data == null || data.valueArray == null)
                    continue;
                for (int j = 0; j < data.valueArray.Length; j++)
                {
                    int[][] valueArray = data.valueArray;
                    // Each value row is read as attribute id, mode and amount; rows with fewer
                    // than three entries are skipped.
                    if (valueArray != null && valueArray[j] != null && valueArray[j].Count() >= 3)
                    {
                        int attrId = valueArray[j][0];
                        if (attrId >= STATE_ATTR_START)//状态标志
                        {
                            uint flag = Singleton<BuffMode>.Instance.GetBuffStateFlag(attrId);
                            if (flag > 0)
                                buffStateFlag |= flag;
                        }
                        else if (data.type == 1)//数值型
                        {
                            int valueToAdd = valueArray[j][2];
                            // Mode 1 is ten-thousandths of the current value: 5000 with amount
                            // 2000 adds 1000. Totals are written only after the loop, so this
                            // current value is the restored base.
                            if (valueArray[j][1] == 1)//百分比
                            {
                                int curValue = (int)roleVo.GetAttrValueById(attrId);
                                valueToAdd = (int)((float)curValue / 10000 * valueArray[j][2]);
                            }
                            if (buff.pBuff.isDebuff == 1)
                            {
                                valueToAdd = -valueToAdd;
                            }

                            ChangeAttrDic(addAttrs, attrId, valueToAdd);
                        }
                    }
                }
            }
            // Clamps each result at zero before the uint cast, e.g. a base of 300 with a total of
            // −500 is stored as 0.
            foreach (KeyValuePair<int, int> s in addAttrs)
            {
                int oldValue = (int)roleVo.GetAttrValueById(s.Key);
                uint newValue = (uint)Math.Max(oldValue + s.Value, 0);
                roleVo.SetAttrById(s.Key, newValue);
            }

            // The state flags are passed on only when the owner is an ActionDisplay.
            if(roleVo.Owner is ActionDisplay)
                roleVo.Owner.UpdateStateFlag(buffStateFlag, false);
        }

        /// <summary>
        /// Sums per attribute id, so several buffs on one attribute become a single change.
        /// </summary>
        private void ChangeAttrDic(Dictionary<int, int> addAttrs, int attrId, int value)
        {
            if (addAttrs.ContainsKey(attrId))
            {
                addAttrs[attrId] = addAttrs[attrId] + value;
            }
            else
            {
                addAttrs.Add(attrId, value);
            }
        }
        /// <summary>
        /// 玩家基础属性
        /// </summary>
        private bool GetPlayerBaseAttr(PlayerVo playerVo)
        {
            if (playerVo == null)
                return false;
            PlayerVo allAttrs = null;

            // Player bases come from the arena's baseVsPlayerAttr in map 25001, or from GuardMode
            // by player id on guard maps; on any other map this returns false and CalcAttr leaves
            // the player unchanged.
            if (MapParser.Instance.MapId == 25001)//武道会战场取对手的基础属性
            {
                allAttrs = Arena.ArenaMode.Instance.baseVsPlayerAttr;
            }
            else if (Singleton<GuardMode>.Instance.bGuardMap)
            {
                allAttrs = Singleton<GuardMode>.Instance.GetBaseAttr(playerVo.Id);
            }

            if (allAttrs == null)
            {
                return false;
            }

            playerVo.setAttr(allAttrs, false);
            return true;
        }
    }
}
