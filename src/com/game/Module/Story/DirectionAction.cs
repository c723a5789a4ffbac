/*
 * Turns one story display to a fixed direction code; the display id and the code are read from the
 * node and applied in a single call on Run.
 */
using System;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// 方向
    /// </summary>
    public class DirectionAction : BaseAction
    {
        private String createId;
        private Int32 dir;
        private Vector3 eulerAngles;
        private Vector3 curEulerAngles;
        private Transform tf;
        public DirectionAction() { }

        public override void ParseNode(XMLNode node)
        {
            createId = GetString(node.GetNode("a1>0"));
            // The code goes to ChangeDirect unchanged; NormalMoveAction calls the same method with
            // codes 2 and 4.
            dir = Convert.ToInt32(GetString(node.GetNode("a2>0")));
        }

        public override void Run()
        {
            com.u3d.bases.display.BaseDisplay display = GetDisplay(createId);
            display.ChangeDirect(dir);
        }
    }
}
