using System;
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.fight.vo;
using com.game.vo;
using com.u3d.bases.consts;
using com.u3d.bases.controller;
using com.u3d.bases.display;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.fight.arpg
{
    /// <summary>
    /// Hit detection and damage on the client. A skill covers the box cover_width wide (in front
    /// of the user) and cover_height high (centred on the user), both in thousandths of a map
    /// unit. A hit's damage is the user's attack (between its min and max), less the target's
    /// defence (at least 1), scaled by the skill's harm_ratio in ten-thousandths, doubled on a
    /// critical hit. On maps without sync the client applies the damage itself; on synced maps
    /// only the hit reaction plays and the server sends the numbers.
    /// </summary>
    public class DamageCheck
    {
        private static DamageCheck _instance;

        public static DamageCheck Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DamageCheck();
                }
                return _instance;
            }
        }

        /// <summary>
        /// True until the local player lands the first hit of a fight.
        /// </summary>
        public static bool isFirstMeAttack = true;

        /// <summary>
        /// Whether the head of the last target the player hit shows in the top-left panel.
        /// </summary>
        public bool ShowOtherHead { get; set; }

        private readonly System.Random random = new System.Random();

        #region 范围检测

        /// <summary>
        /// Whether the skill skillId used by attacker covers target. checkDir first turns the
        /// attacker to face the target.
        /// </summary>
        public bool IsSkillCovered(uint skillId, ActionDisplay attacker, ActionDisplay target, bool checkDir = false)
        {
            SysSkillBaseVo skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(skillId);
            if (skillVo == null)
            {
                return false;
            }
            Damage damage = new Damage();
            damage.skillVo = skillVo;
            damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(skillVo.skill_group);
            damage.transform = attacker != null ? attacker.transform : null;
            return IsSkillCovered(damage, attacker, target, checkDir, false, false);
        }

        /// <summary>
        /// Whether damage's skill covers target. With turnToTarget the attacker is assumed to turn
        /// to the target first; bothSides covers both sides of the attacker; strict leaves out the
        /// target's own width.
        /// </summary>
        public bool IsSkillCovered(Damage damage, ActionDisplay attacker, ActionDisplay target, bool turnToTarget, bool bothSides, bool strict)
        {
            if (damage == null || damage.skillVo == null || attacker == null || target == null ||
                attacker.transform == null || target.transform == null)
            {
                return false;
            }
            Vector3 from = attacker.Position;
            Vector3 to = target.Position;
            float width = damage.skillVo.cover_width / 1000f;
            float height = damage.skillVo.cover_height / 1000f;
            float margin = strict ? 0f : GetHalfWidth(target);
            float dx = to.x - from.x;
            if (Math.Abs(to.y - from.y) > height / 2f + margin)
            {
                return false;
            }
            if (bothSides)
            {
                return Math.Abs(dx) <= width + margin;
            }
            bool faceLeft = turnToTarget ? dx < 0 : IsFaceLeft(attacker);
            float ahead = faceLeft ? -dx : dx;
            return ahead >= -margin && ahead <= width + margin;
        }

        /// <summary>
        /// Whether target stands within radius (thousandths of a unit) of attacker and within
        /// angle degrees either side of the way the attacker faces.
        /// </summary>
        public bool IsInCircularSector(ActionDisplay attacker, int radius, int angle, ActionDisplay target)
        {
            if (attacker == null || target == null)
            {
                return false;
            }
            Vector3 d = target.Position - attacker.Position;
            float r = radius / 1000f;
            if (d.x * d.x + d.y * d.y > r * r)
            {
                return false;
            }
            if (d.x == 0f && d.y == 0f)
            {
                return true;
            }
            float facing = IsFaceLeft(attacker) ? 180f : 0f;
            float a = Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg;
            float diff = Math.Abs(Mathf.DeltaAngle(facing, a));
            return diff <= angle;
        }

        /// <summary>
        /// Turns the figure of transform to face target: a figure faces left when its z scale is
        /// negative (as BaseDisplay.ChangeDirect sets it).
        /// </summary>
        public void LookAt(Transform transform, ActionDisplay target)
        {
            if (transform == null || target == null || target.transform == null)
            {
                return;
            }
            float dx = target.Position.x - transform.position.x;
            if (dx == 0f)
            {
                return;
            }
            Vector3 s = transform.localScale;
            float z = Math.Abs(s.z);
            transform.localScale = new Vector3(s.x, s.y, dx < 0f ? -z : z);
        }

        private static bool IsFaceLeft(BaseDisplay display)
        {
            int dir = display.GetDirect();
            return dir == Directions.LEFT || dir == Directions.LEFT_UP || dir == Directions.LEFT_DOWN;
        }

        private static float GetHalfWidth(ActionDisplay display)
        {
            BoxCollider box = display.BoxCollider;
            return box != null ? box.size.x * Math.Abs(display.ScaleN) / 2f : 0f;
        }

        #endregion

        #region 伤害

        /// <summary>
        /// The damage attacker's skill does to targetVo (at least 1), and whether it is a
        /// critical hit.
        /// </summary>
        public ulong CalcDamage(BaseRoleVo attackerVo, BaseRoleVo targetVo, SysSkillBaseVo skillVo, out bool isCrit)
        {
            isCrit = false;
            if (attackerVo == null || targetVo == null)
            {
                return 1;
            }
            uint min = Math.Min(attackerVo.AttMin, attackerVo.AttMax);
            uint max = Math.Max(attackerVo.AttMin, attackerVo.AttMax);
            long att = max > min ? random.Next((int)min, (int)max + 1) : max;
            if (att == 0)
            {
                att = attackerVo.Att;
            }
            long hurt = att - targetVo.Def;
            if (skillVo != null && skillVo.harm_ratio > 0)
            {
                hurt = hurt * skillVo.harm_ratio / 10000;
            }
            if (skillVo != null)
            {
                hurt += skillVo.data_fixed;
            }
            // Crit is a chance in ten-thousandths.
            if (attackerVo.Crit > 0 && random.Next(10000) < attackerVo.Crit)
            {
                isCrit = true;
                hurt *= 2;
            }
            return hurt < 1 ? 1UL : (ulong)hurt;
        }

        /// <summary>
        /// A player's (or robot's) skill hit: every enemy it covers is hit.
        /// </summary>
        public bool CheckPlayerInjured2D(ActionDisplay attacker, Damage damage, PlayerVo vo, IList<ActionDisplay> enemies, int index, bool needSync)
        {
            return CheckInjured(attacker, damage, vo, enemies, needSync);
        }

        /// <summary>
        /// A monster's skill hit on the enemies it covers.
        /// </summary>
        public bool CheckMonsterInjured2D(ActionDisplay attacker, Damage damage, MonsterVo vo, IList<ActionDisplay> enemies, bool isBullet, bool needSync)
        {
            return CheckInjured(attacker, damage, vo, enemies, needSync);
        }

        /// <summary>
        /// The local player's skill hit on the monsters it covers. The first landed hit clears
        /// isFirstMeAttack.
        /// </summary>
        public bool CheckMeInjured2D(ActionDisplay attacker, Damage damage, IList<ActionDisplay> monsters, int index, bool isMulti)
        {
            bool hit = CheckInjured(attacker, damage, attacker.BaseRoleVo, monsters, isMulti);
            if (hit)
            {
                isFirstMeAttack = false;
            }
            return hit;
        }

        private bool CheckInjured(ActionDisplay attacker, Damage damage, BaseRoleVo attackerVo, IList<ActionDisplay> enemies, bool needSync)
        {
            if (attacker == null || damage == null || damage.skillVo == null || enemies == null)
            {
                return false;
            }
            bool hit = false;
            int max = damage.skillVo.target_num > 0 ? damage.skillVo.target_num : int.MaxValue;
            int count = 0;
            foreach (ActionDisplay enemy in enemies)
            {
                if (count >= max) break;
                if (enemy == null || enemy.IsDie || enemy.BaseRoleVo == null) continue;
                if (!IsSkillCovered(damage, attacker, enemy, false, false, false)) continue;
                count++;
                hit = true;
                DoHit(attacker, attackerVo, enemy, damage, needSync);
            }
            damage.checkedTime++;
            return hit;
        }

        private void DoHit(ActionDisplay attacker, BaseRoleVo attackerVo, ActionDisplay enemy, Damage damage, bool needSync)
        {
            BaseRoleVo enemyVo = enemy.BaseRoleVo;
            ActionVo actionVo = new ActionVo();
            actionVo.SkillId = (uint)damage.skillVo.id;
            actionVo.SkillUsePoint = attacker.Position;
            float back = damage.skillVo.back_dis / 1000f;
            float side = enemy.Position.x >= attacker.Position.x ? 1f : -1f;
            actionVo.HurtDestination = enemy.Position + new Vector3(back * side, 0f, 0f);
            actionVo.FloatingValue = damage.skillVo.Floating_Value;
            actionVo.isFollow = damage.checkedTime > 0;
            if (needSync)
            {
                // The server decides the numbers; only the reaction plays here.
                enemy.BeAttacked(actionVo);
                return;
            }
            bool isCrit;
            ulong cutHp = CalcDamage(attackerVo, enemyVo, damage.skillVo, out isCrit);
            cutHp = Math.Min(cutHp, enemyVo.CurHp);
            DamageParms parms = new DamageParms();
            parms.isCrit = isCrit;
            parms.skillId = actionVo.SkillId;
            actionVo.isDead = enemyVo.CurHp <= cutHp;
            enemy.BeAttacked(actionVo);
            if (actionVo.isDead)
            {
                OtherDead(enemyVo, enemy, cutHp);
            }
            else
            {
                OtherReduceHp(enemyVo, enemy, attacker, cutHp, enemyVo.CurHp - cutHp);
            }
            enemy.AddHudView(false, isCrit, false, (long)cutHp, (long)enemyVo.CurHp, ColorConst.red);
            // OnAttackOver takes a role's or a pet's hit (it reads any other display as a pet's).
            if (!(attacker is com.u3d.bases.display.character.MonsterDisplay))
            {
                attacker.OnAttackOver(attacker, enemy, cutHp, damage, parms);
            }
            enemy.BeAttackOver(attacker, enemy, cutHp, damage, parms);
        }

        /// <summary>
        /// Takes value off vo's HP (the owner's display shows the new HP). curHp is the HP the
        /// caller expects afterwards.
        /// </summary>
        public void OtherReduceHp(BaseRoleVo vo, ActionDisplay display, ActionDisplay attacker, ulong value, ulong curHp)
        {
            if (vo == null) return;
            vo.CurHp = vo.CurHp > value ? vo.CurHp - value : 0;
            if (display != null)
            {
                display.OnHpChange();
            }
        }

        /// <summary>
        /// vo loses its last curHp and its display dies: the display's hp set to 0 reports the
        /// death (DoDeath), then its death action plays.
        /// </summary>
        public void OtherDead(BaseRoleVo vo, ActionDisplay display, ulong curHp)
        {
            if (vo == null) return;
            if (display == null)
            {
                vo.CurHp = 0;
                return;
            }
            display.CurHp = 0;
            display.OnHpChange();
            display.Death();
        }

        /// <summary>
        /// The hurt record sent to the server for damage done to enemyVo by attacker.
        /// </summary>
        public PHurt GetSkillPDamage(BaseRoleVo enemyVo, ActionDisplay attacker, ulong damage, uint force, uint type)
        {
            PHurt hurt = new PHurt();
            hurt.id = enemyVo != null ? enemyVo.Id : 0;
            hurt.actorType = enemyVo != null ? enemyVo.Type : 0;
            hurt.actorId = attacker != null ? attacker.ID : 0;
            hurt.hurt = damage;
            hurt.force = force;
            hurt.type = type;
            return hurt;
        }

        #endregion
    }
}
