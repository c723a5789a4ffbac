/*
 * Owns a pet's skill, AI and passive-skill controllers and ticks AI, then skill, then passive each
 * frame after the base manager. Unlike the monster manager it creates no move or hit controller.
 * The public methods forward to one controller and return an empty list, 0 or false when that
 * controller is missing. OnDeath lets the passive controller react first and then clears the AI's
 * targets. UpdateSkill re-runs the passive set-up.
 */
using System.Collections.Generic;
using com.u3d.bases.controller;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.module.fight.arpg;
using com.game.manager;

using com.game.consts;
using PCustomDataType;
using com.game.vo;
using XLua;
using Assets.Scripts.com.u3d.bases.display.controler;

[Hotfix(HotfixFlag.Stateless)]
public class PetControlerMgr:BaseControlerMgr
{
    public PetControlerMgr():base()
    {


    }

    public override void AddContorlers(ActionDisplay display)
    {
        base.AddContorlers(display);
        skillControler = new PetSkillController(display);
        aiController = new PetAiController(display);
        passiveController = new PassiveSkillController(display);
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        if (display == null)
        {
            return;
        }
		
        aiController.Update(deltaTime);
        skillControler.Update(deltaTime);
        passiveController.Update(deltaTime);
    }

    public List<uint> GetLearnedSkill()
    {

        if (skillControler != null)
        {
            return skillControler.learnedSkills;
        }
        // A new empty list is returned on each call, so callers get no shared list.
        return new List<uint>();
    }
    public int RequestUseSkill(uint skillId)
    {
        if (skillControler != null)
        {
            return skillControler.UseSkillById(skillId);
        }

        return 0;
    }

    public bool IsSkillCdReady(uint skillType)
    {
        if (skillControler != null)
        {
            return skillControler.IsSkillCDReady(skillType);
        }

        return false;
    }

    public void OnAttackOver(BaseDisplay attacker, BaseDisplay enemy, ulong cutHp, Damage damage, DamageParms parms)
    {
        if (passiveController != null)
        {
            passiveController.OnAttackOver(attacker, enemy, cutHp, damage, parms);
        }
    }

    public void OnDeath(BaseDisplay attacker)
    {
        if (passiveController != null)
        {
            passiveController.OnDeath(attacker);
        }

        //模块宠物移动控制器
        if (aiController != null)
        {
            (aiController as PetAiController).DoDeath();
        }
    }

    public void UpdateSkill()
    {
        if(passiveController!=null)
        {
            // The existing passive controller is re-initialised in place rather than replaced.
            passiveController.InitControler();
        }
    }
}
