/*
 * Passive skill that adds buffs when its owner hits, is hit or finishes a skill. Each hook checks
 * the cooldown, its filters and a roll on buff_condition before calling StartCD, so the cooldown
 * starts only when an effect is applied.
 */
using System;

using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.vo;

using com.game.module.test;
using com.game.module.fight.arpg;

/// <summary>
/// 被动技能-添加buff
/// </summary>
namespace com.u3d.bases.controller.passiveSkill
{
    public class PassiveSkillAddBuffAction : PassiveSkillBaseAction
    {
        public PassiveSkillAddBuffAction()
            : base()
        { }

        public override void OnAttackOver(BaseDisplay attacker, BaseDisplay enemy, ulong cutHp, Damage damage, DamageParms parms)
        {
            if (IsCD)
                return;
            // General skills trigger only against NORMAL displays.
            if (skillVO.type == (int)SkillTypeEnum.GENERAL_SKILL && enemy.Type != (int)DisplayTypeEnum.NORMAL)
                return;

            if (!CheckRate(skillVO.buff_condition))
                return;

            if (!CheckSpcArg(attacker, enemy, cutHp, damage, parms))
                return;

            StartCD();

            // With no buff rows configured, the skill id is cast instead, and that branch casts
            // the attacker to MeDisplay.
            if (skillVO.buff_id.Length == 0)
            {
                ((MeDisplay)attacker).UseSkillNoneAction((uint)skillVO.id);
            }
            else
            {
                AddBuff(attacker, enemy, cutHp, damage, parms);
            }

        }
        public override void OnBeAttack(BaseDisplay attacker, BaseDisplay enemy, ulong cutHp, Damage damage, DamageParms parms)
        {
            if (IsCD)
                return;
            if (skillVO.type == (int)SkillTypeEnum.GENERAL_SKILL && enemy.Type != (int)DisplayTypeEnum.NORMAL)
                return;

            if (!CheckRate(skillVO.buff_condition))
                return;

            if (!CheckSpcArg(attacker, enemy, cutHp, damage, parms))
                return;

            StartCD();

            // The argument order is the reverse of OnAttackOver's, so the hit's enemy fills the
            // first slot.
            AddBuff(enemy, attacker, cutHp, damage, parms);
        }

        public override void OnSkillOver(BaseDisplay attacker)
        {
            if (IsCD)
                return;

            // Skills that target OTHER are skipped, because there is no enemy when a skill ends;
            // the buff goes onto the owner itself with no damage data.
            if (skillVO.buff_target == (int)BuffTargetEnum.OTHER)
                return;

            if (!CheckRate(skillVO.buff_condition))
                return;

            StartCD();

            AddBuff(attacker, attacker, 0, null, null);
        }

    }
}
