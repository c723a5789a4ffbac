using System;
using com.game;
using com.game.data;
using com.game.module.fight.arpg;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display;
using Com.Game.Module.Buff;
using UnityEngine;

namespace com.u3d.bases.controller
{
    /// <summary>
    /// One passive skill of a fighter: what it does when its owner hits, is hit, ends a skill
    /// or dies, or on every frame. Its chance figures are in ten-thousandths and its cooldown is
    /// the skill's cd (milliseconds).
    /// </summary>
    public class PassiveSkillBaseAction
    {
        public SysSkillBaseVo skillVO;
        protected PassiveSkillController controller;
        private float lastUseTime = -1f;
        private static readonly System.Random random = new System.Random();

        public PassiveSkillBaseAction()
        {
        }

        public void Init(PassiveSkillController controller, SysSkillBaseVo skillVO)
        {
            this.controller = controller;
            this.skillVO = skillVO;
            lastUseTime = -1f;
        }

        /// <summary>
        /// Whether the skill is still cooling down.
        /// </summary>
        protected bool IsCD
        {
            get
            {
                if (lastUseTime < 0f || skillVO == null)
                {
                    return false;
                }
                return Time.realtimeSinceStartup - lastUseTime < skillVO.cd / 1000f;
            }
        }

        protected void StartCD()
        {
            lastUseTime = Time.realtimeSinceStartup;
        }

        /// <summary>
        /// A roll that succeeds rate times in 10000 (10000 or more always).
        /// </summary>
        protected bool CheckRate(float rate)
        {
            if (rate >= 10000f) return true;
            if (rate <= 0f) return false;
            return random.Next(10000) < rate;
        }

        /// <summary>
        /// The skill's own condition on its owner: with spc_condition 1, the owner's HP must be
        /// at or below spcArg[0] ten-thousandths of its maximum.
        /// </summary>
        protected bool CheckSpcArg()
        {
            if (skillVO == null || skillVO.spc_condition != 1 || skillVO.spcArg == null || skillVO.spcArg.Length == 0)
            {
                return true;
            }
            BaseDisplay owner = controller != null ? controller.GetDisplay() : null;
            BaseRoleVo vo = owner != null ? owner.GetVo() as BaseRoleVo : null;
            if (vo == null || vo.Hp == 0)
            {
                return false;
            }
            return vo.CurHp * 10000 <= vo.Hp * (ulong)skillVO.spcArg[0];
        }

        protected bool CheckSpcArg(BaseDisplay attacker, BaseDisplay enemy, ulong cutHp, Damage damage, DamageParms parms)
        {
            return CheckSpcArg();
        }

        /// <summary>
        /// Whether buffs are decided by the server on this map.
        /// </summary>
        protected bool NeedSyn
        {
            get { return MapParser.Instance.NeedSyn; }
        }

        /// <summary>
        /// Puts the skill's buffs (buff_id rows: id, level) on owner, or on other when the skill
        /// aims at others.
        /// </summary>
        protected void AddBuff(BaseDisplay owner, BaseDisplay other, ulong cutHp, Damage damage, DamageParms parms)
        {
            if (skillVO == null || skillVO.buff_id == null)
            {
                return;
            }
            BaseDisplay target = skillVO.buff_target == (int)BuffTargetEnum.OTHER ? other : owner;
            ActionDisplay targetDisplay = target as ActionDisplay;
            if (targetDisplay == null)
            {
                return;
            }
            foreach (int[] row in skillVO.buff_id)
            {
                if (row == null || row.Length == 0) continue;
                uint level = row.Length > 1 ? (uint)row[1] : 1u;
                Singleton<BuffMode>.Instance.AddBuff((uint)row[0], level, targetDisplay, NeedSyn, owner, (uint)skillVO.id);
            }
        }

        public virtual void OnAttackOver(BaseDisplay attacker, BaseDisplay enemy, ulong cutHp, Damage damage, DamageParms parms)
        {
        }

        public virtual void OnBeAttack(BaseDisplay attacker, BaseDisplay enemy, ulong cutHp, Damage damage, DamageParms parms)
        {
        }

        public virtual void OnSkillOver(BaseDisplay attacker)
        {
        }

        public virtual void OnDeath(BaseDisplay attacker)
        {
        }

        /// <summary>
        /// Every frame (skills that watch their owner).
        /// </summary>
        public virtual void Update()
        {
        }

        public virtual void ShowEffect(object parm)
        {
        }

        /// <summary>
        /// Takes back what the skill left on its owner.
        /// </summary>
        public virtual void Clear()
        {
        }
    }
}
