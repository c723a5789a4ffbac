/*
 * Shows the black-side story view as one story step, passing it fade-in and fade-out times read
 * from the step's XML node.
 */
using System;
using com.game.module.test;
using com.game.vo;
using UnityEngine;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// 黑边动画
    /// </summary>
    public class BlackSideAction : BaseAction
    {
        private float fadeInTime;
        private float fadeOutTime;

        public BlackSideAction() { }

        public override void ParseNode(XMLNode node)
        {
            // Both times are parsed once here, and Run only forwards the stored values.
            fadeInTime = Convert.ToSingle(GetString(node.GetNode("a1>0")));
            fadeOutTime = Convert.ToSingle(GetString(node.GetNode("a2>0")));
        }

        public override void Run()
        {
            base.Run();
            Singleton<BlackSlideStoryView>.Instance.Show(fadeInTime, fadeOutTime);
        }
    }
}
