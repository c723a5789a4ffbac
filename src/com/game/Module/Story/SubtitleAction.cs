/*
 * Shows text, with emotion markup, in the story view's subtitle window for a set time, then marks
 * itself finished; AfterPlayed hides the window. Run must come before AfterPlayed, because Run
 * stores the window reference.
 */
using UnityEngine;
using Com.Game.Module.Chat;
using com.game.module.test;

namespace Com.Game.Module.Story
{
    public class SubtitleAction : BaseAction
    {
        private string text;
        private float duration;

        private GameObject subtitleWindow;
        private UILabel subtitleText;

        public SubtitleAction()
        {
        }

        /// <summary>
        /// The story may go on once the timer has called Finish, or at once when block is set.
        /// </summary>
        public override bool CanInterrupt
        {
            get
            {
                return finished || block;
            }
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            text = GetString(node.GetNode("text>0"));
            duration = System.Convert.ToSingle(GetString(node.GetNode("duration>0")));
            // A missing or non-positive duration becomes 2 seconds.
            if (duration <= 0)
            {
                duration = 2;
            }
        }

        public override void Run()
        {
            subtitleWindow = Singleton<StoryView>.Instance.SubtitleWindow;
            subtitleText = Singleton<StoryView>.Instance.SubtitleText;
            subtitleText.supportEncoding = true;
            subtitleText.text = this.text;
            Singleton<ChatView>.Instance.ShowEmotion(subtitleText, subtitleText.processedText, true, 28, true);
            subtitleWindow.SetActive(true);
            // Finish only sets the flag; the window stays visible until AfterPlayed.
            vp_Timer.In(this.duration, Finish, 1);
        }

        public override void AfterPlayed()
        {
            subtitleWindow.SetActive(false);
        }
    }
}
