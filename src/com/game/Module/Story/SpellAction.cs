/*
 * Plays an animation or skill on a story actor, then finishes the step at once or after a delay.
 * The actor is the player for "-1", the story pet for "-2", a special player role from StoryMode,
 * or a monster spawned by a create action. If one of the actor's learned skills maps to the
 * requested action name, that skill is cast instead of the plain animation. PoseAction extends
 * this class and reuses its fields.
 */
using System;
using com.game;
using com.game.module.test;
using com.game.vo;
using UnityEngine;
using com.game.data;
using com.game.manager;

namespace Com.Game.Module.Story
{
    public class SpellAction : BaseAction
    {
        protected string createId;
        protected string action;
        protected bool repeat;
        protected float delay;
        public SpellAction() { }

        public override bool CanInterrupt
        {
            get
            {
                return block || finished;
            }
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            createId = GetString(node.GetNode("a1>0"));
            action = GetString(node.GetNode("a2>0"));
        }

        public override void Run()
        {
            com.u3d.bases.display.ActionDisplay display = null;
            // A missing pet or missing special player finishes the step at once without playing
            // anything.
            if ("-1" == createId)
            {
                display = AppMap.Instance.me;
            }
            else if ("-2" == createId)
            {
                if (AppMap.Instance.me.StroyPetDisplay == null)
                {
                    Finish();
                    return;
                }
                display = AppMap.Instance.me.StroyPetDisplay;
            }
            else
            {
                UInt64 specialRoleId = Singleton<StoryMode>.Instance.GetSpecialRole(createId);
                if (specialRoleId > 0)
                {
                    display = AppMap.Instance.GetPlayer(specialRoleId.ToString());
                    if (display == null)
                    {
                        Finish();
                        return;
                    }
                }
                else
                {
                    CreateAction action = Singleton<StoryMode>.Instance.GetCreateAction(createId);
                    if (action != null)
                    {
                        // A missing create action or monster leaves display null, and the step
                        // still finishes below.
                        display = AppMap.Instance.GetMonster(action.MonsterId);
                    }
                }
            }
            if (display != null)
            {
                bool flag = false;
                // To find a match, each learned skill is looked up in the base data, then its
                // skill group leads to an action id, and the resolved action name is compared with
                // a2 as a string.
                var skills = display.LearnedSkills;
                if(skills != null)
                {
                    foreach(uint skillId in skills)
                    {
                        SysSkillBaseVo skillBaseVo = BaseDataMgr.instance.GetSysSkillBaseVo(skillId);
                        if (skillBaseVo != null)
                        {
                            SysSkillActionVo sysSkillActionVo = BaseDataMgr.instance.GetSysSkillActionVo(skillBaseVo.skill_group);
                            if (sysSkillActionVo != null && ActionMgr.GetAction(sysSkillActionVo.action_id) == action)
                            {
                                // The player is not turned; only other actors face the player
                                // before casting.
                                if (display != AppMap.Instance.me)
                                {
                                    display.LookAt(AppMap.Instance.me.Position);//播放战斗动作要先朝向主角
                                }
                                // The skill is cast at the actor's own position, and only the
                                // first matching skill is used.
                                display.SynUseSkill(skillId, display.Position);
                                flag = true;
                                break;
                            }
                        }
                    }
                }
                // With no matching skill, or no learned skills at all, the action name is played
                // directly as an animation.
                if (!flag)
                {
                    display.PlayActionNoCheck(action);
                }
            }
            // The step finishes whether or not an actor was found; a positive delay puts off
            // Finish through vp_Timer by that many seconds.
            if (delay > 0)
            {
                vp_Timer.In(delay, Finish, 1, 0);
            }
            else
            {
                Finish();
            }
        }

    }
}
