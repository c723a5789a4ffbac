/*
 * Builds and ticks the controllers of a role display. AddContorlers must run before Update, since
 * it creates the skill, move, be-attacked, passive and AI controllers, the skill and AI ones
 * through virtual factories that subclasses can override. Update then advances them in a fixed
 * order with the AI last. The other methods forward calls to the skill, passive or AI controller,
 * and most do nothing or return a default when that controller is missing.
 */
using Assets.Scripts.com.game.consts;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.controller;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.manager;

namespace Assets.Scripts.com.u3d.bases.display.controler
{
    public class RoleControlerMgr : BaseControlerMgr
    {
        public RoleControlerMgr()
        {
            
        }

        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);
            // Nothing is ticked until a display is set.
            if (null == display) return;
            skillControler.Update(deltaTime);
            moveController.Update(deltaTime);
            beAttackController.Update(deltaTime);
            passiveController.Update(deltaTime);
            // The AI runs after the other controllers have updated this frame.
            aiController.Update(deltaTime);
        }

        public override void AddContorlers(ActionDisplay display)
        {
            base.AddContorlers(display);
            skillControler = NewSkillContorller();
            moveController = new BaseMoveController(display);
            beAttackController = new RoleBeAttackedController(display);
            passiveController = new PassiveSkillController(display);
            aiController = NewAIContorller();
        }

        /// <summary>
        /// Override to supply a different AI controller; the base factory returns RoleAIController.
        /// </summary>
        protected virtual BaseAIController NewAIContorller()
        {
            return new RoleAIController(display);
        }

        protected virtual BaseSkillControler NewSkillContorller()
        {
            return new RoleSkillControler(display);
        }

        /// <summary>
        /// The forwarding methods cast the skill controller to RoleSkillControler, so an override
        /// of NewSkillContorller must return that type or a subclass.
        /// </summary>
        public  void AddCommonAttack()
        {
            if (skillControler != null)
            {
                (skillControler as RoleSkillControler).AddCommonAttack();
            }
        }

        /// <summary>
        /// Returns 4 when there is no skill controller. RoleAIController treats only 1 and 3
        /// specially, so 4 goes on to its common-attack check.
        /// </summary>
        public int TryToUseSkill(ActionDisplay enemy)
        {
            if (skillControler != null)
            {
                return (skillControler as RoleSkillControler).TryToUseSkill1(enemy);
            }
            return 4; 
        }

        public bool TryCommonAttack(ActionDisplay enemy)
        {
            if (skillControler != null)
            {
                return (skillControler as RoleSkillControler).TryCommonAttack(enemy);
            }
            return false;
        }

        public void SetHalfAi(bool value)
        {
            if (aiController != null)
            {
                aiController.SetHalfAi(value);
            }
        }

        /// <summary>
        /// Resets both the cached skill group and the combo counter to 0.
        /// </summary>
        public void ClearCacheSkill()
        {
            if (skillControler != null)
            {
                skillControler.CacheSkillGroup = 0;
                (skillControler as RoleSkillControler).combAttack = 0;
            }
        }

        /// <summary>
        /// A nonzero CacheSkillGroup counts as a chosen skill, and the AI then skips the common
        /// attack.
        /// </summary>
        public bool HasChooseSkill()
        {
            if (skillControler != null)
            {
                return skillControler.CacheSkillGroup != 0;
            }
            return false;
        }
        
        public void InitPassiveSkillControler()
        {
            if (passiveController != null)
            {
                passiveController.InitControler();
            }
        }

        /// <summary>
        /// Attack-over, skill-over and be-attacked events reach the passive controller only when it
        /// exists.
        /// </summary>
        public void OnAttackOver(BaseDisplay attacker, BaseDisplay enemy, ulong cutHp, global::com.u3d.bases.controller.Damage damage, global::com.game.module.fight.arpg.DamageParms parms)
        {
            if (passiveController != null)
            {
                passiveController.OnAttackOver(attacker, enemy, cutHp, damage, parms);
            }
        }

        public void OnSkillOver(BaseDisplay attacker)
        {
            if (passiveController != null)
            {
                passiveController.OnSkillOver(attacker);
            }
        }

        public void BeAttackOver(BaseDisplay attacker, BaseDisplay enemy, ulong cutHp, global::com.u3d.bases.controller.Damage damage, global::com.game.module.fight.arpg.DamageParms parms)
        {
            if (passiveController != null)
            {
                passiveController.OnBeAttack(attacker, enemy, cutHp, damage, parms);
            }
        }

        /// <summary>
        /// Not null-guarded, so AddContorlers must already have created the AI controller.
        /// </summary>
        public void SetTaskMonster(global::com.game.module.Task.TaskMonsterVo vo)
        {
            aiController.SetTaskMonster(vo);
        }

        public void CatchBlood( MonsterDisplay mon )
        {
            if( null != skillControler )
            {
                ( skillControler as RoleSkillControler ).CatchBlood( mon );
            }
        }

        public void StopCatchBlood()
        {
            if( null != skillControler )
            {
                ( skillControler as RoleSkillControler ).StopCatchBlood();
            }
        }

        public void IninSkillControl()
        {
            if (null != skillControler)
            {
                (skillControler as RoleSkillControler).InitControler();
            }
        }
    }
}
