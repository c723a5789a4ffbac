/*
 * Applies a buff's periodic effects each time BuffData.TriggerEvent fires. TriggerEvent walks the
 * config value rows and sends each to the buff or debuff path by is_debuff; those paths work out
 * an amount and dispatch by attribute id to HP, MP or attack handlers. HP and MP changes are
 * written directly into role objects and shown as head-up numbers. HP changes to the local player
 * or its pet are also reported through BuffControl.BuffUpdateHpMp. OnAttackOver separately heals
 * an attacker from the damage it dealt while its life-steal window is active.
 */
using Assets.Scripts.com.game;
using Assets.Scripts.com.game.consts;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.module.fight.arpg;
using com.game.module.test;
using com.game.Public.Hud;
using com.game.vo;
using com.game.public_enum;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using System;
using System.Linq;
using UnityEngine;

namespace Com.Game.Module.Buff
{
    public class BuffEffect : Singleton<BuffEffect>
    {
        /// <summary>
        /// buffType 1 does no per-tick HP or MP change; buffType 6 takes its damage from pBuff.args
        /// instead of the row.
        /// </summary>
        private const int BUFF_TYPE_PASSIVE = 1;
        private const int BUFF_TYPE_REDUCE_VALUE = 6;
        /// <summary>
        /// Burn buff id whose damage is halved against boss-quality monsters.
        /// </summary>
        private const uint BOSS_BURN_BUFF = 100004;
        /// <summary>
        /// Life-steal cap per buff level, e.g. level 3 caps one heal at 3000.
        /// </summary>
        private const int SUCK_BLOOD_MAX_PER_LEVEL = 1000;

        public void TriggerEvent(BuffData buff, BaseRoleVo roleVo, ActionDisplay actionDisplay)
        {
            // No effect runs until the local player's display exists.
            if (AppMap.Instance.me == null)
                return;

            SysBuffVo sysBuffVo = buff.buffVo;
            int[][] valueList = sysBuffVo.valueArray;
            for (int i = 0; i < valueList.Length; i++)
            {
                // Only rows with at least id, mode and amount are applied.
                if (valueList[i].Count() > 2)
                {
                    if (sysBuffVo.is_debuff)
                    {
                        TriggerDebuffEvent(roleVo, actionDisplay, valueList[i], buff);
                    }
                    else
                    {
                        TriggerBuffEvent(roleVo, actionDisplay, valueList[i], buff);
                    }
                }
            }
        }

        private void TriggerBuffEvent(BaseRoleVo roleVo, ActionDisplay actionDisplay, int[] valueArray, BuffData buff)
        {
            ulong valueToAdd = (ulong)valueArray[2];//buff定义的加血量
            int attrId = valueArray[0];
            // Mode 1 is ten-thousandths of the current value: 20000 with amount 500 gives 1000.
            if (valueArray[1] == 1)//按百分比取值
            {
                ulong currentValue = roleVo.GetAttrValueById(attrId);
                valueToAdd = (ulong)((float)currentValue / 10000 * valueToAdd);//最大血量的百分比
            }
            switch (attrId)
            {
                case (int)PropertyConst.hp://回血
                    if (buff.buffType == BUFF_TYPE_PASSIVE)//被动buff不需要回血
                        return;
                    AddHp(actionDisplay, roleVo, buff.id, valueToAdd);
                    break;
                case (int)PropertyConst.mp:
                    if (buff.buffType == BUFF_TYPE_PASSIVE)//被动buff不需要回蓝
                        return;
                    AddMp(actionDisplay, buff.id, (uint)valueToAdd);
                    break;
                case (int)PropertyConst.att:
                    // Attack rows only show a number; no attribute is changed here.
                    AddAtk(actionDisplay, roleVo, buff.id, valueToAdd);
                    break;
                default:
                    break;
            }
        }

        private void TriggerDebuffEvent(BaseRoleVo roleVo, ActionDisplay actionDisplay, int[] valueArray, BuffData buff)
        {
            ulong valueToAdd = (ulong)valueArray[2];//buff定义的加血量
            int attrId = valueArray[0];
            // Type 6 overrides the row: the effect is always HP damage of pBuff.args.
            if (buff.buffType == BUFF_TYPE_REDUCE_VALUE)//buff定义表现为自定义
            {
                attrId = (int)PropertyConst.hp;
                valueToAdd = buff.pBuff.args;
            }
            else if (valueArray[1] == 1)//按百分比取值
            {
                ulong currentValue = roleVo.GetAttrValueById(attrId);
                valueToAdd = (ulong)((float)currentValue / 10000 * valueToAdd);//最大血量的百分比

                // vs_special caps percentage damage: 50000 HP at 1000 gives 5000, lowered to 3000
                // when vs_special is 3000.
                if (buff.buffVo.vs_special > 0)//百分比模式的封号
                    valueToAdd = (ulong)Mathf.Min(valueToAdd, buff.buffVo.vs_special);
            }
            else if (valueArray[1] == 2)//攻击力的百分比
            {
                ulong currentValue = roleVo.Att;
                valueToAdd = (ulong)((float)currentValue / 10000 * valueToAdd);
            }
            switch (attrId)
            {
                case (int)PropertyConst.hp:
                    if (buff.buffType == BUFF_TYPE_PASSIVE)
                        return;
                    // Damage is routed by owner: the local player, the local player's pet, or any
                    // other role.
                    if(roleVo.Id == MeVo.instance.Id)
                        ReduceHpMe(roleVo, buff.id, valueToAdd);
                    else if (roleVo.Type == RoleType.ROLE_TYPE_PET && (roleVo as PetVo).MasterVo == MeVo.instance)
                        ReduceHpPet(roleVo, buff.id, valueToAdd);
                    else
                        ReduceHpOther(roleVo, actionDisplay, buff.id, valueToAdd);
                    break;
                case (int)PropertyConst.mp:
                    if (buff.buffType == BUFF_TYPE_PASSIVE)
                        return;
                    ReduceMp(buff.id, (uint)valueToAdd);
                    break;
                default:
                    break;
            }
        }

        private void AddHp(ActionDisplay actionDisplay, BaseRoleVo roleVo, uint buff_id, ulong value)
        {
            if (roleVo.CurHp <= 0)//同步现实的时候，开始播放死亡，那时候血量已经为0，就不可以再加血了
                return;
            if (roleVo.isNouseHp())
                return;

            // Caps healing at the missing HP: max 1000, current 900 and 300 healed gives 100; at
            // full HP it is 0 and nothing is shown.
            value = Math.Min(value, roleVo.Hp - roleVo.CurHp);
            if (value <= 0)
                return;

            roleVo.CurHp += value;

            //隐藏的血条就不显示了
            HeadInfoItemManager.Instance.ShowHeadInfoByTarget(actionDisplay, HeadInfoItemType.HP, value.ToString());

            // Only the local player (type 2, id 0) and its own pet (type 3 with its id) are
            // reported, and only on maps that need syncing.
            if (MapParser.Instance.NeedSyn)
            {
                if (MeVo.instance == roleVo)
                {
                    BuffControl.Instance.BuffUpdateHpMp(2, 0, BuffControl.UPDATE_ADD_HP, value);
                }
                else if (roleVo.Type == RoleType.ROLE_TYPE_PET && (roleVo as PetVo).MasterVo == MeVo.instance)
                {
                    BuffControl.Instance.BuffUpdateHpMp(3, (uint)roleVo.Id, BuffControl.UPDATE_ADD_HP, value);
                }
            }
        }

        private void AddAtk(ActionDisplay actionDisplay, BaseRoleVo roleVo, uint buff_id, ulong value)
        {
            HeadInfoItemManager.Instance.ShowHeadInfoByTarget(actionDisplay, HeadInfoItemType.Attr, value.ToString());
        }

        private void ReduceHpMe(BaseRoleVo roleVo, uint buff_id, ulong value)
        {
            // Capped at current HP, so the subtraction stops at zero, and reaching zero starts the
            // player's death.
            value = Math.Min(value, MeVo.instance.CurHp);
            if (value <= 0)
                return;

            MeVo.instance.CurHp -= value;

            if (MeVo.instance.CurHp <= 0)
                AppMap.Instance.me.DoDeath();

            AppMap.Instance.me.AddHudView(false, false, false, (long)value, (int)MeVo.instance.CurHp, Color.yellow, HeadInfoItemType.HP);
            if (MapParser.Instance.NeedSyn)
            {
                BuffControl.Instance.BuffUpdateHpMp(2, 0, BuffControl.UPDATE_REDUCE_HP, value);
            }
        } 

        private void ReduceHpPet(BaseRoleVo roleVo, uint buff_id, ulong value)
        {
            // Damage to the local player's pet is capped so that a lethal amount leaves it at 1
            // HP; it is reported whether or not the map needs syncing.
            value = Math.Min(value, roleVo.CurHp);
            if (value <= 0)
                return;
            if (roleVo.CurHp <= value)
            {
                roleVo.CurHp = 1;
            }
            else
            {
                roleVo.CurHp -= value;
            }
            if (roleVo.Owner != null)//宠物就会播放死亡动作
            {
                if (roleVo.CurHp <= 0)
                    (roleVo.Owner as PetDisplay).DoDeath();

                (roleVo.Owner as PetDisplay).AddHudView(false, false, false, (long)value, (int)roleVo.CurHp, Color.yellow, HeadInfoItemType.HP);
            }
            BuffControl.Instance.BuffUpdateHpMp(3, roleVo.Id, BuffControl.UPDATE_REDUCE_HP, value);
        }

        private void ReduceHpOther(BaseRoleVo roleVo, ActionDisplay actionDisplay, uint buff_id, ulong value)
        {
            if (roleVo.Type == RoleType.ROLE_TYPE_MONSTER && buff_id == BOSS_BURN_BUFF && (roleVo as MonsterVo).SysMonsterVO.quality == (int)EnumMonsterQuality.BOSS)//灼烧伤害减半
                value /= 2;

            value = Math.Min(value, roleVo.CurHp);
            // On synced maps, a target already at 1 HP takes no more tick damage.
            if (value <= 0 || MapParser.Instance.NeedSyn && roleVo.CurHp == 1)
                return;

            // Lethal damage is applied locally through DamageCheck.OtherDead only on maps that are
            // not synced; on synced maps a lethal tick does nothing here.
            if (roleVo.CurHp - value <= 0)
            {
                if (!MapParser.Instance.NeedSyn)//双方不加血
                {
                    DamageCheck.Instance.OtherDead(roleVo, actionDisplay, roleVo.CurHp);
                    actionDisplay.AddHudView(false, false, false, (long)value, (long)roleVo.CurHp, ColorConst.Blood);
                }
            }
            else
            {
                DamageCheck.Instance.OtherReduceHp(roleVo, actionDisplay, null, value, roleVo.CurHp);
                actionDisplay.AddHudView(false, false, false, (long)value, (long)roleVo.CurHp, ColorConst.Blood);
            }
        } 
        
        private void AddMp(ActionDisplay actionDisplay, uint buff_id, uint value)
        {
            // Always works on the local player's MP, capped at its missing MP.
            value = Math.Min(value, MeVo.instance.Mp - MeVo.instance.CurMp);

            if (value <= 0)
                return;

            if (MeVo.instance.isNouseMp())
                return;

            MeVo.instance.CurMp += value;

            //隐藏的血条就不显示了
            HeadInfoItemManager.Instance.ShowHeadInfoByTarget(actionDisplay, HeadInfoItemType.MP, value.ToString());
        }

        private void ReduceMp(uint buff_id, uint value)
        {
            // Also works on the local player's MP, capped at current MP so it stops at zero.
            value = Math.Min(value, MeVo.instance.CurMp);

            if (value <= 0)
                return;

            MeVo.instance.CurMp -= value;
        }
        #region 吸血相关
        //一次攻击完成
        public void OnAttackOver(BaseRoleVo atk, BaseRoleVo beAtk, ulong cutHp)
        {
            if (atk.isNouseHp())
                return;

            // Applies while BuffSuckBloodEndTime has not passed: cutHp times the rate, capped at
            // 1000 per buff level, raised to at least 1, and HP never set above Hp.
            if (atk.BuffSuckBloodEndTime >= Time.realtimeSinceStartup)
            {
                ulong max = (ulong)(SUCK_BLOOD_MAX_PER_LEVEL * atk.BuffSuckBloodBuffLevel);
                ulong value = (ulong)Math.Min(cutHp * atk.BuffSuckBloodRate, max);
                if (value == 0)
                    value = 1;
                if (atk.CurHp + value > atk.Hp)
                {
                    atk.CurHp = atk.Hp;
                }
                else
                {
                    atk.CurHp += value;
                }
            }
        }
        #endregion
    }
}
