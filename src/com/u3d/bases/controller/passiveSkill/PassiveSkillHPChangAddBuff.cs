/*
 * Passive skill polled every frame that puts its buffs on the owner whenever the cooldown is free
 * and its conditions and roll pass, and removes them again in Clear.
 */
using com.u3d.bases.display;
using com.game.vo;

using Com.Game.Module.Buff;
using com.game.module.test;
using com.game.module.fight.arpg;

/// <summary>
/// 被动技能-血量改变时添加buff
/// </summary>
namespace com.u3d.bases.controller.passiveSkill
{
    class PassiveSkillHPChangAddBuff : PassiveSkillBaseAction
    {
        /// <summary>
        /// Records whether Update has applied the buffs, so Clear removes them only after they were
        /// added.
        /// </summary>
        private bool isAdd = false;
        /// <summary>
        /// Holds the owner's HP at the moment the buffs were applied.
        /// </summary>
        private ulong curHp;

        public PassiveSkillHPChangAddBuff()
            : base()
        { }

        //被动技能是按帧处理，无需在事件里处理
        public override void Update()
        {
            BaseDisplay display = controller.GetDisplay();
            if (display == null)
                return;
            BaseRoleVo ownerVo = display.GetVo() as BaseRoleVo;

            if (IsCD)
                return;

            if (!CheckSpcArg())
                return;

            if (!CheckRate(skillVO.buff_condition))
                return;

            curHp = ownerVo.CurHp;

            StartCD();
            AddBuff(this.controller.GetDisplay(), this.controller.GetDisplay(), 0, null, null);
            isAdd = true;
        }

        public override void Clear()
        {
            if (isAdd)
            {
                for (int i = 0; i < skillVO.buff_id.Length; i++)
                {
                    // Only the first column of each buff_id row is used as the buff id, and
                    // removal follows the NeedSyn setting.
                    Singleton<BuffMode>.Instance.RemoveBuff((uint)(skillVO.buff_id[i][0]), this.controller.GetDisplay(), NeedSyn);
                }
                isAdd = false;
            }
        }
    }
}
