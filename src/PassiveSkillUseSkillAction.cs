/*
 * Passive skill that reacts to death, landing a hit, being hit and finishing a skill, either by
 * casting its own skill id or by applying an on-hit effect. Each hook checks the shared cooldown,
 * then its trigger conditions and a probability roll, and only then calls StartCD, so a failed
 * roll leaves the cooldown free for the next event. On a hit, the skill data chooses the effect:
 * spcID 48 drains the enemy's MP; otherwise spc_condition 2 heals the owner, 4 deals extra damage
 * and 3 casts the skill. HP and MP changes are shown as head numbers and reported through
 * SkillMode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.debug;

using MapParser = com.game.MapParser;
using com.game.module.test;
using com.u3d.bases.controller;
using Com.Game.Module.Role;
using PCustomDataType;
using com.game.module.fight.arpg;
using Com.Game.Module.Buff;
using com.game.Public.Hud;

/// <summary>
/// 被动技能-可以使用技能
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class PassiveSkillUseSkillAction : PassiveSkillBaseAction
{
    public PassiveSkillUseSkillAction() :
        base()
    {
    }

    /// <summary>
    /// Unlike the other hooks, this one never calls StartCD. A buff_condition of 0 skips the roll,
    /// so the skill fires whenever the cooldown is free; any other value must pass CheckRate.
    /// </summary>
    public override void OnDeath(BaseDisplay attacker)
    {
        if (IsCD)
            return;

        if (!CheckRate(skillVO.buff_condition) && skillVO.buff_condition != 0)
            return;
        ActionDisplay ownerDisplay = attacker as ActionDisplay;
        ownerDisplay.UseSkillNoneAction((uint)skillVO.id);
    }

    public override void OnAttackOver(BaseDisplay attacker, BaseDisplay enemy, ulong cutHp, Damage damage, DamageParms parms)
    {
        if (IsCD)
            return;
        if (!CheckSpcArg(attacker, enemy, cutHp, damage, parms))
            return;

        if (!CheckRate(skillVO.skillpro))
            return;

        StartCD();

        ActionDisplay ownerDisplay = attacker as ActionDisplay;
        // spcID 48 is tested first, so it takes precedence over any spc_condition value; a
        // spc_condition other than 2, 3 or 4 does nothing beyond starting the cooldown.
        if (skillVO.spcID == 48)
        {
            CheckSuckMP(attacker, enemy);
        }
        else if (skillVO.spc_condition == 2)//吸取生命
        {
            CheckSuckHP(ownerDisplay, cutHp);
        }
        else if (skillVO.spc_condition == 4)//加伤
        {
            AddHurt(((ActionDisplay)enemy), cutHp, ownerDisplay);
        }
        else if (skillVO.spc_condition == 3)
        {
            ownerDisplay.UseSkillNoneAction((uint)skillVO.id);
        }
    }
	
    public override void OnBeAttack(BaseDisplay attacker, BaseDisplay enemy, ulong cutHp, Damage damage, DamageParms parms)
    {
        if (IsCD)
            return;

        // A general skill triggers only when the enemy is a NORMAL display; other skill types skip
        // this filter. The roll here uses buff_condition, not skillpro.
        if (skillVO.type == (int)SkillTypeEnum.GENERAL_SKILL && enemy.Type != (int)DisplayTypeEnum.NORMAL)
            return;

        if (!CheckRate(skillVO.buff_condition))
            return;

        if (!CheckSpcArg(attacker, enemy, cutHp, damage, parms))
            return;

        StartCD();

        ActionDisplay ownerDisplay = attacker as ActionDisplay;

        // Buffs are applied before the on-hit effect below, with enemy and attacker passed in the
        // reverse order of this method's parameters.
        AddBuff(enemy, attacker, cutHp, damage, parms);

        if (skillVO.spcID == 48)
        {
            CheckSuckMP(attacker, enemy);
        }
        else if (skillVO.spc_condition == 2)//吸取生命
        {
            CheckSuckHP(ownerDisplay, cutHp);
        }
        else if (skillVO.spc_condition == 4)//加伤
        {
            AddHurt(((ActionDisplay)enemy), cutHp, ownerDisplay);
        }
        else if (skillVO.spc_condition == 3)
        {
            ownerDisplay.UseSkillNoneAction((uint)skillVO.id);
        }
    }

    public override void OnSkillOver(BaseDisplay attacker)
    {
        if (IsCD)
            return;

        // Uses the parameterless CheckSpcArg, since no hit data exists when a skill ends.
        if (!CheckSpcArg())
            return;

        if (!CheckRate(skillVO.skillpro))
            return;

        StartCD();

        ActionDisplay ownerDisplay = attacker as ActionDisplay;

        ownerDisplay.UseSkillNoneAction((uint)skillVO.id);
    }

    public void CheckSuckMP(BaseDisplay attacker, BaseDisplay enemy)
    {
        // data_per is a ratio out of 10000 of the enemy's Mp, so 2500 on 400 MP gives 100. A zero
        // result sends nothing; otherwise the value is sent as a ushort.
        uint value = (uint)((skillVO.data_per / 10000f) * enemy.BaseRoleVo.Mp);
        if (value != 0)
        {
            Singleton<SkillMode>.Instance.SendChangeOtherMp(enemy.ID, (ushort)value);
        }
    }

    /**加伤判断*/
    public void AddHurt(ActionDisplay display, ulong cutHp, ActionDisplay attacker)
    {
        // A target already at 0 HP takes no extra damage, and no head number or message is sent.
        if (display.CurHp <= 0)
            return;

        // buff_id[0][0] scales the hit per 10000, so 5000 on a 200 hit gives 100 extra.
        cutHp = (ulong)((ulong)(skillVO.buff_id[0][0] * (long)cutHp) / 10000.0f);
        if (cutHp >= display.CurHp)
        {
            // When the extra hit would be lethal, the target is left at 1 HP only on synced maps
            // or for pets; in all other cases CurHp is not changed here.
            if (MapParser.Instance.NeedSyn || (display is PetDisplay))
            {
                if (display.CurHp != 0)
                    display.CurHp = 1;
            }
        }
        else
        {
            // The subtraction is clamped by the role data's CurHp.
            display.CurHp -= (ulong)UnityEngine.Mathf.Min(cutHp, (display.BaseRoleVo).CurHp);
        }

        HeadInfoItemManager.Instance.ShowHeadInfoByTarget(display, HeadInfoItemType.HP, "-" + cutHp, (int)NumDisplayType.EMENE_ATTACK_NORMAL, 4, 1.0f, 1.0f, 32, true);

        PHurt hurt = new PHurt();
        hurt.actorId = attacker.ID;
        hurt.force = 0;
        hurt.hurt = cutHp;
        if (attacker is PetDisplay)
        {
            hurt.actorType = (int)SkillAbsorbEnum.PET;
        }
        else if (attacker is RoleDisplay)
        {
            hurt.actorType = (int)SkillAbsorbEnum.ROLE;
        }
        List<PHurt> cmdChatDateT = new List<PHurt>();

        // Pets report type 3, with the pet id divided by 10000 as id; roles report type 2, and
        // only on synced maps.
        if (display is PetDisplay)
        {
            
            hurt.id = display.ID / 10000;
            hurt.petId = display.ID;
            hurt.type = 3;
            cmdChatDateT.Add(hurt);

            Singleton<SkillMode>.Instance.SendHeroSkillDamageList(cmdChatDateT);
        }
        else if (display is RoleDisplay)
        {
            if (MapParser.Instance.NeedSyn)
            {
                hurt.id = display.ID;
                hurt.type = 2;
                cmdChatDateT.Add(hurt);
                Singleton<SkillMode>.Instance.SendHeroSkillDamageList(cmdChatDateT);
            }
        }
    }

    private void CheckSuckHP(ActionDisplay attacker, ulong cutHp)
    {
        if (attacker.BaseRoleVo.isNouseHp())
            return;

        // Uses the same per-10000 scaling as AddHurt, then caps the result at the missing HP: with
        // max 1000 and current 900, a 400 hit at 5000 gives 200, capped to 100. An owner at full
        // HP gets 0 and returns before any display or message.
        ulong suckHp = (ulong)((ulong)(skillVO.buff_id[0][0] * (long)cutHp) / 10000.0f);
        suckHp = (ulong)UnityEngine.Mathf.Min(suckHp, attacker.BaseRoleVo.Hp - attacker.BaseRoleVo.CurHp);
        if (suckHp == 0)
            return;

        attacker.BaseRoleVo.CurHp += suckHp;

        HeadInfoItemManager.Instance.ShowHeadInfoByTarget(attacker, HeadInfoItemType.HP, "+" + suckHp, (int)NumDisplayType.CALCULATE_ADD, 4, 1.0f, 1.0f, 32, false);

        if (attacker is PetDisplay)
        {
            Singleton<SkillMode>.Instance.SendAbsorbHp((int)SkillAbsorbEnum.PET, attacker.ID, suckHp);
        }
        else if (attacker is RoleDisplay)
        {
            Singleton<SkillMode>.Instance.SendAbsorbHp((int)SkillAbsorbEnum.ROLE, attacker.ID, suckHp);
        }
    }
}
