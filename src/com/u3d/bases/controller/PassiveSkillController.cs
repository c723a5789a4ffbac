/*
 * Builds one passive action for each unique non-active skill id gathered from a fighter's
 * BaseRoleVo, then forwards the per-frame Update and each fight event to every action.
 * InitControler must run before any event reaches an action. It clears the old list first, so
 * calling it again (as Reset does) rebuilds the list instead of appending to it. Each action
 * receives this controller in Init, and every callback walks a copy of the list.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.u3d.bases.display.controler;
using com.game.data;
using com.game.manager;
using com.game.module.fight.arpg;
using com.game.vo;
using com.u3d.bases.controller.passiveSkill;
using com.u3d.bases.display;
using PCustomDataType;

namespace com.u3d.bases.controller
{
    /// <summary>
    /// Runs a fighter's passive skills: the skills of its data (own, equipment, mount, guarder,
    /// pet) that are not active. Each becomes an action by its spc_condition: 1 watches the
    /// owner's HP, 2 steals HP, 3 and 4 (and spcID 48) use a skill or add damage, anything else
    /// adds its buffs. The fight events of the owner are passed to every action.
    /// </summary>
    public class PassiveSkillController : BaseControler
    {
        /// <summary>
        /// Filled only by InitControler and emptied by Clear; its order follows the order in which
        /// ids are gathered below.
        /// </summary>
        private readonly List<PassiveSkillBaseAction> actions = new List<PassiveSkillBaseAction>();

        public PassiveSkillController(ActionDisplay display) : base(display)
        {
        }

        public List<PassiveSkillBaseAction> Actions
        {
            get { return actions; }
        }

        public override void InitControler()
        {
            Clear();
            // If the display is null, or its vo is not a BaseRoleVo, the list stays empty and
            // every event below does nothing.
            BaseRoleVo vo = display != null ? display.GetVo() as BaseRoleVo : null;
            if (vo == null)
            {
                return;
            }
            List<uint> ids = new List<uint>();
            // The skills in use carry their battle slot as a last digit (PlayerConst.GetSkillId).
            ids.AddRange(vo.skills.ConvertAll(PlayerConst.GetSkillId));
            ids.AddRange(vo.equipSkillList);
            ids.AddRange(vo.mountSkillList);
            ids.AddRange(vo.guarderSkillList);
            ids.AddRange(vo.m_ElfNSkillList);
            // Only the key of each pet skill pair is used as the id.
            foreach (PKeyValue kv in vo.petSkillList)
            {
                ids.Add(kv.key);
            }
            // Ids already handled and id 0 are skipped, so an id found in both equipSkillList and
            // mountSkillList yields one action, not two.
            List<uint> done = new List<uint>();
            foreach (uint id in ids)
            {
                if (id == 0 || done.Contains(id)) continue;
                done.Add(id);
                SysSkillBaseVo skill = BaseDataMgr.instance.GetSysSkillBaseVo(id);
                // Unknown ids and skills flagged active get no action.
                if (skill == null || skill.active) continue;
                PassiveSkillBaseAction action = NewAction(skill);
                action.Init(this, skill);
                actions.Add(action);
            }
        }

        private static PassiveSkillBaseAction NewAction(SysSkillBaseVo skill)
        {
            // This is tested before the switch, so a skill with spcID 48 and spc_condition 1 still
            // becomes a use-skill action, not an HP-change one.
            if (skill.spcID == 48 || skill.spc_condition == 3 || skill.spc_condition == 4)
            {
                return new PassiveSkillUseSkillAction();
            }
            switch (skill.spc_condition)
            {
                case 1:
                    return new PassiveSkillHPChangAddBuff();
                case 2:
                    return new PassiveSkillSuckHPAction();
                default:
                    return new PassiveSkillAddBuffAction();
            }
        }

        public override void Update(float deltaTime)
        {
            // Only Update checks IsEnabled; the event methods below run either way.
            if (!IsEnabled) return;
            // Walking a copy means an action that changes this list inside its callback cannot
            // break the loop with an InvalidOperationException. An action removed during the loop
            // still gets this round.
            foreach (PassiveSkillBaseAction action in actions.ToArray())
            {
                action.Update();
            }
        }

        public void OnAttackOver(BaseDisplay attacker, BaseDisplay enemy, ulong cutHp, Damage damage, DamageParms parms)
        {
            foreach (PassiveSkillBaseAction action in actions.ToArray())
            {
                action.OnAttackOver(attacker, enemy, cutHp, damage, parms);
            }
        }

        public void OnBeAttack(BaseDisplay attacker, BaseDisplay enemy, ulong cutHp, Damage damage, DamageParms parms)
        {
            foreach (PassiveSkillBaseAction action in actions.ToArray())
            {
                action.OnBeAttack(attacker, enemy, cutHp, damage, parms);
            }
        }

        public void OnSkillOver(BaseDisplay attacker)
        {
            foreach (PassiveSkillBaseAction action in actions.ToArray())
            {
                action.OnSkillOver(attacker);
            }
        }

        public void OnDeath(BaseDisplay attacker)
        {
            foreach (PassiveSkillBaseAction action in actions.ToArray())
            {
                action.OnDeath(attacker);
            }
        }

        public override void Clear()
        {
            // Each action is cleared before the list is emptied; unlike the methods above, this
            // loop walks the list itself, not a copy.
            foreach (PassiveSkillBaseAction action in actions)
            {
                action.Clear();
            }
            actions.Clear();
        }

        public override void Reset()
        {
            InitControler();
        }
    }
}
