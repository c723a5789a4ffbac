/*
 * Builds and runs the local player's controllers. AddContorlers adds a joystick and a
 * MeSkillControler, and the factory methods return the player-specific AI and skill controllers.
 * Update runs the base controllers and then the joystick, but only while the display allows
 * operation. The remaining methods pass calls on to the joystick, AI or skill controller. Most of
 * them return a fixed value when that controller is null.
 */
using UnityEngine;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.data;
using com.game.manager;
using com.game.module.fight;
using com.game.module.Role;
using com.u3d.bases.display.controler;
using com.game.vo;
using com.game.module.test;
using com.game.module.main;
using Com.Game.Module.Role;
using com.game.module.effect;
using com.game.Public.Message;
using com.game.utils;
using com.game.Public.Hud;
using Com.Game.Module.SystemSetting;
using com.game.sound;
using com.game.module.Guide;
using com.u3d.bases.debug;
using com.game.consts;
using com.game.Public.Confirm;


namespace Assets.Scripts.com.u3d.bases.display.controler
{
	/// <summary>
	///控制合集
	/// </summary>
	public class MeControlerMgr : RoleControlerMgr
	{
		public JoysticControler joystick;

		public MeControlerMgr()
		{

		}

		public override void Update(float deltaTime)
		{
			// Nothing runs until a display is attached.
			if(display == null)
			{
				return;
			}
			base.Update(deltaTime);
			if ((this.display as MeDisplay).CanOperate(false))
			{
				// Joystick input is read only while the player can operate.
				joystick.Update(deltaTime);
			}
		}

		public override void AddContorlers(ActionDisplay display)
		{
			base.AddContorlers(display);
				joystick = new JoysticControler(display);
			// Assigning a MeSkillControler here keeps the casts to it in this class valid.
			skillControler = new MeSkillControler(display);
		}

		protected override BaseAIController NewAIContorller()
		{
			return new MeAIController(display);
		}

		protected override BaseSkillControler NewSkillContorller()
		{
			return new MeSkillControler(display);
		}



		public void UpdateJoystick(Vector2 v)
		{
			if (joystick != null)
				joystick.UpdateJoystick(v);
		}
		public int GetOperateDirect()
		{
			if (joystick != null)
				return joystick.GetOperateDirect();
			return 0;
		}

		public void ResetFindEnemyTIme()
		{
			if (aiController != null)
				(aiController as MeAIController).ResetFindEnemyTime();
		}

		public float GetCDRateByGroup(uint group, ref int leftCd)
        {
            if (skillControler != null)
                return (skillControler as MeSkillControler).GetCDRateByGroup(group, ref leftCd);
            // With no skill controller, 1 is returned, which is the same value MeSkillControler
            // gives for a group with no recorded use.
            return 1;
        }

		public int UseSkill(uint skillId)
		{
			if (skillControler != null && skillId!=0)
				return skillControler.UseSkill(skillId,0);
            // Skill id 0 or a missing skill controller returns 1 without casting anything.
            return 1;
		}

		public void MoveToAttackRange(ActionDisplay display)
		{
			(aiController as MeAIController).MoveToAttackRange(display);
		}

        public int GetSkillId(uint group)
        {
            // The group must already be in SkillGroupDic, since the indexer is used directly.
            if (skillControler != null)
                return (skillControler as MeSkillControler).SkillGroupDic[group].id;
            return 0;
        }

		public void CancelCommonAttack()
        {
            if (skillControler != null)
                (skillControler as MeSkillControler).CancelCommonAttack();
        }
	}
}
