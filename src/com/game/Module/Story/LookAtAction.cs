/*
 * Turns one story display to face another, each named by an id from a1 and a2. An id can stand for
 * the player (as IsSelf decides), the player's story pet for "-2", a special player role
 * registered in StoryMode, or a monster spawned by a create action. If either side cannot be
 * found, nothing turns.
 */
using System;
using com.game;
using com.game.module.test;
using UnityEngine;
using com.game.vo;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// 令selfId看向target
    /// </summary>
    public class LookAtAction : BaseAction
    {
        private String createId;
        private String target;
        public LookAtAction() { }

        public override void ParseNode(XMLNode node)
        {
            createId = GetString(node.GetNode("a1>0"));
            target = GetString(node.GetNode("a2>0"));
        }

        public override void Run()
        {
            com.u3d.bases.display.BaseDisplay self = null;
            com.u3d.bases.display.BaseDisplay targetDisplay = null;
            // The kinds of target allowed depend on who turns. When the player turns, the target
            // may be the pet or a monster but not a special role; when the pet turns, the target
            // may be the player or a monster.
            if (IsSelf(createId))
            {
                self = AppMap.Instance.me;
                if ("-2" == target)
                {
                    // This is null when the player has no story pet, and the final check then
                    // skips the turn.
                    targetDisplay = AppMap.Instance.me.StroyPetDisplay;
                }
                else
                {
                    CreateAction croleAction = Singleton<StoryMode>.Instance.GetCreateAction(target);
                    if (croleAction != null)
                    {
                        targetDisplay = AppMap.Instance.GetMonster(croleAction.MonsterId);
                    }
                }
            }
            else if ("-2" == createId)
            {
                self = AppMap.Instance.me.StroyPetDisplay;
                if (IsSelf(target))
                {
                    targetDisplay = AppMap.Instance.me;
                }
                else
                {
                    CreateAction crole = Singleton<StoryMode>.Instance.GetCreateAction(target);
                    if (crole != null)
                    {
                        targetDisplay = AppMap.Instance.GetMonster(crole.MonsterId);
                    }
                }
            }
            else
            {
                // A positive id from GetSpecialRole means createId names a registered player; zero
                // falls back to a monster from a create action.
                UInt64 specialRoleId = Singleton<StoryMode>.Instance.GetSpecialRole(createId);
                if (specialRoleId > 0)
                {
                    self = AppMap.Instance.GetPlayer(specialRoleId.ToString());
                }
                else
                {
                    CreateAction croleAction = Singleton<StoryMode>.Instance.GetCreateAction(createId);
                    if (croleAction != null)
                    {
                        self = AppMap.Instance.GetMonster(croleAction.MonsterId);
                    }
                }
                // Only in this branch can the target be any of the four kinds: player, pet,
                // special player or monster.
                if (IsSelf(target))
                {
                    targetDisplay = AppMap.Instance.me;
                }
                else if ("-2" == target)
                {
                    targetDisplay = AppMap.Instance.me.StroyPetDisplay;
                }
                else
                {
                    specialRoleId = Singleton<StoryMode>.Instance.GetSpecialRole(target);
                    if (specialRoleId > 0)
                    {
                        targetDisplay = AppMap.Instance.GetPlayer(specialRoleId.ToString());
                    }
                    else
                    {
                        CreateAction croleAction = Singleton<StoryMode>.Instance.GetCreateAction(target);
                        if (croleAction != null)
                        {
                            targetDisplay = AppMap.Instance.GetMonster(croleAction.MonsterId);
                        }
                    }
                }
            }
            // Only the target's current position is used, so this is a single turn that does not
            // follow later movement.
            if (self != null && targetDisplay != null)
            {
                self.LookAt(targetDisplay.Position);
            }
        }
    }
}
