/**剧情模块-头部talkAction

 * **/
namespace Com.Game.Module.Story
{
    using Assets.Scripts.com.game.utils;
    using com.game.module.effect;
    using com.game.module.test;
    using com.game.utils;
    using com.game.vo;
    using com.u3d.bases.display;
    using com.u3d.bases.display.character;
    using UnityEngine;
    using com.game.Public.Message;
    using Com.Game.Module.Chat;

    public class TalkAction : BaseAction
    {
        protected string id;
        protected string resource;
        protected string voicePath;
        protected string words;
        protected float delay;
        /// <summary>
        /// Nothing in this class sets it to true, so CanMannualSwitch returns false.
        /// </summary>
        private bool bustVisible = false; //当前剧情是不是有bust出来了
        private UISprite sprNPC;
        protected GameObject talkWindow;
        private GameObject bust;
        private GameObject roleBust;
        public TalkAction()
        {
        }

        /// <summary>
        /// The action ends when the delay timer calls Finish, or at once when block is set.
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
            get { return bustVisible; }
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            id = GetString(node.GetNode("a1>0"));
            resource = GetString(node.GetNode("a2>0"));
            words = GetString(node.GetNode("a3>0"));
            // The a4 delay also goes to Speak as its display time.
            delay = System.Convert.ToSingle(GetString(node.GetNode("a4>0")));
            voicePath = GetString(node.GetNode("a5>0"));
        }

        public override void Run()
        {
            // Through GetDisplay, "null" gives no actor and null or "-1" gives the player. A
            // display that is not an ActionDisplay is skipped, but the timer below still runs.
            ActionDisplay actor = this.GetDisplay(id) as ActionDisplay;
            if (actor != null)
            {
                actor.Speak(words, 0, delay);
            }
            // With a delay of 0 or less, nothing here calls Finish, so the action ends only
            // through Clear or block.
            if (delay > 0)
            {
                vp_Timer.In(delay, Finish, 1);
            }
        }

        /// <summary>
        /// Skipping only sets isSkiped.
        /// </summary>
        public override void skip()
        {
            base.skip();
        }

        public override void Clear()
        {
            // Clear marks the action finished and tears nothing down.
            Finish();
        }

        public override void AfterPlayed()
        {
        }
    }
}
