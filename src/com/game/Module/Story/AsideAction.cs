/*
 * Shows narration text in the story view's aside window for a set time, then marks itself
 * finished, while the window stays visible until AfterPlayed hides it. ParseNode must run before
 * Run, and Run before AfterPlayed, because AfterPlayed uses the window reference that Run stores.
 */
using UnityEngine;
using Com.Game.Module.Chat;
using com.game.module.test;

namespace Com.Game.Module.Story
{
    public class AsideAction : BaseAction
    {
        private string text;
        private float duration;

        private GameObject asideWindow;
        private UILabel labAsideText;

        public AsideAction()
        {
        }

        /// <summary>
        /// The story may move past this action once the timer has called Finish, or at once when
        /// the node set block to true.
        /// </summary>
        public override bool CanInterrupt
        {
            get
            {
                return finished || block;
            }
        }

        public override bool MannualSwitch
        {
            get { return true; }
        }

        public override bool CanMannualSwitch
        {
            get { return true; }
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            text = GetString(node.GetNode("text>0"));
            duration = System.Convert.ToSingle(GetString(node.GetNode("duration>0")));
            // A missing or non-positive duration falls back to 2 seconds, so "0" and "-1" both
            // become 2.
            if (duration <= 0)
            {
                duration = 2;
            }
        }

        public override void Run()
        {
            asideWindow = Singleton<StoryView>.Instance.AsideWindow;
            labAsideText = Singleton<StoryView>.Instance.AsideText;
            labAsideText.supportEncoding = true;
            labAsideText.text = this.text;
            Singleton<ChatView>.Instance.ShowEmotion(labAsideText, labAsideText.processedText, true, 28, true);
            asideWindow.SetActive(true);
            // Finish fires once, after duration seconds, and only sets finished; hiding the window
            // is left to AfterPlayed.
            vp_Timer.In(this.duration, Finish, 1);
        }

        public override void AfterPlayed()
        {
            asideWindow.SetActive(false);
        }
    }
}
