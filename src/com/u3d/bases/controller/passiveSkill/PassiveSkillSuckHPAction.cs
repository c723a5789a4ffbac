/*
 * Passive skill that works out a life-steal amount from the damage of each landed hit and shows it
 * as a floating "+" HP number over the owner's display. Before the roll on spcArg[0], it checks
 * only that a controller and its display exist; no cooldown is checked or started.
 */
using System;
using System.Linq;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.debug;
using com.game.vo;
using MapParser = com.game.MapParser;
using com.game.module.test;
using Com.Game.Module.Role;
using PCustomDataType;
using Com.Game.Module.Buff;
using com.game.module.fight.arpg;
using com.game.Public.Hud;

/// <summary>
/// 被动技能-吸血 包括吸血、回蓝
/// </summary>
namespace com.u3d.bases.controller.passiveSkill
{
    public class PassiveSkillSuckHPAction : PassiveSkillBaseAction
    {

        public PassiveSkillSuckHPAction()
            : base()
        { }

        public override void OnAttackOver(BaseDisplay attacker, BaseDisplay enemy, ulong cutHp, Damage damage, DamageParms parms)
        {
            if (controller == null)
                return;

            if (controller.GetDisplay() == null)
                return;

            if (!CheckRate(skillVO.spcArg[0]))
                return;

            // spcArg[1] is a ratio per 10000 of the hit, spcArg[2] is a cap when positive, and the
            // result is at least 1. A 300 hit at 1000 gives 30, capped to 20 if spcArg[2] is 20; a
            // 5 hit at 1000 gives 0, raised to 1.
            ulong suckHp = (ulong)((float)(ulong)((long)cutHp * skillVO.spcArg[1]) / 10000);

            //针对值
            if (skillVO.spcArg[2] > 0)
                suckHp = Math.Min(suckHp, (ulong)(skillVO.spcArg[2]));

            //至少吸血1点
            if (suckHp == 0)
                suckHp = 1;

            ShowEffect(suckHp);
        }

        public override void ShowEffect(object parm)
        {
            // The amount arrives as an object and is converted with Convert.ToUInt64 before it is
            // shown on the controller's display.
            ulong hp = Convert.ToUInt64(parm);

            HeadInfoItemManager.Instance.ShowHeadInfoByTarget(this.controller.GetDisplay(),
            HeadInfoItemType.HP,
            "+" + hp,
             (int)NumDisplayType.CALCULATE_ADD, 4, 1f, 1f, 32, false);
        }

    }
}
