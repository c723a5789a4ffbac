/*
 * Shows or hides one display in a story: the player for "-1", the player's story pet for "-2", or
 * otherwise a monster spawned by a named create action. It reads its arguments from "id" and
 * "visible" child nodes rather than from the a1 and a2 style names.
 */
using System;
using UnityEngine;
using com.game;
using com.game.module.test;
using com.u3d.bases.display;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// 模型的可见性
    /// </summary>
    public class VisibleAction : BaseAction
    {
        private String createId;
        private bool visible;
        public VisibleAction() { }

        public override void ParseNode(XMLNode node)
        {
            createId = GetString(node.GetNode("id>0"));
            visible = Convert.ToBoolean(GetString(node.GetNode("visible>0")));
        }

        private void ShowMe(bool visible)
        {
            AppMap.Instance.me.SetVisible(visible);
        }

        private void ShowMePet(bool visible)
        {
            // A player without a story pet is left as is.
            if (AppMap.Instance.me.StroyPetDisplay == null)
            {
                return;
            }
            AppMap.Instance.me.StroyPetDisplay.SetVisible(visible);
        }

        public override void Run()
        {
            if ("-1" == createId)
            {
                ShowMe(visible);
            }
            else if ("-2" == createId)
            {
                ShowMePet(visible);
            }
            else
            {
                CreateAction createAction = Singleton<StoryMode>.Instance.GetCreateAction(createId);
                // The monster is fetched from AppMap by the create action's monster id; if AppMap
                // has no such monster, visibility does not change.
                BaseDisplay display = AppMap.Instance.GetMonster(createAction.MonsterId);
                if (display != null)
                {
                    display.SetVisible(visible);
                }
            }
        }
    }
}
