/*
 * Triggers a numbered guide through GuideScriptManager and holds the story until no guide is
 * running.
 */
using System;
using com.game.module.test;
using com.game.vo;
using com.game.module.Guide;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// 打开指定引导界面
    /// </summary>
    public class GuideAction : BaseAction
    {
        private Int32 guide;
        public GuideAction() { }

        public override bool CanInterrupt
        {
            get
            {
                // The step may go on when no guide is active or when block is set; a guide started
                // elsewhere also keeps it waiting.
                return !GuideScriptManager.Instance.IsInGuide || block;
            }
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            // int.Parse throws at parse time if a1 is not an integer.
            guide = int.Parse(GetString(node.GetNode("a1>0")));
        }

        public override void Run()
        {
            GuideScriptManager.StoryTriggerGuide(guide);
        }
    }
}
