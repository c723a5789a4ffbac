/**剧情模块-头顶说话Action

 * **/
using com.game;
using com.game.module.test;
using Com.Game.Module.Chat;
using UnityEngine;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.module.effect;
using Assets.Scripts.com.game.utils;
using com.game.utils;

namespace Com.Game.Module.Story
{
    public class TalkHeadAction : BaseAction
    {
        protected string npcId;
        protected string words;
        private string emoji;
        GameObject headMsg = null;

        protected float delay;
        public TalkHeadAction()
        {
        }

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
            npcId = GetString(node.GetNode("a1>0"));
            words = GetString(node.GetNode("a2>0"));
            delay = System.Convert.ToSingle(GetString(node.GetNode("a3>0")));
            // A leading "/" plus three characters is read as an emoji code when ChatMode's emoDic
            // holds it. For example, "/012hello" gives emoji "bq012" and words "hello".
            if (words.StartsWith("/"))
            {
                string num = words.Substring(1, 3);
                if (Singleton<ChatMode>.Instance.emoDic.ContainsKey(num))
                {
                    emoji = "bq" + num;
                    words = words.Substring(4);
                }
            }
            // The conversion runs after the emoji code has been removed.
            words = StoryConst.ConvertTalkString(words, string.Empty);
        }


        public override void Run()
        {
            GameObject target = null;
            ActionDisplay actionDisplay = null;
            // "-1" speaks as the player. "-2" leaves no display, so the action finishes at once.
            // Other ids try a special role first, then a create action.
            if ("-1" == npcId)
            {
                actionDisplay = AppMap.Instance.me;
            }
            else if ("-2" != npcId)
            {
                ulong roleId = Singleton<StoryMode>.Instance.GetSpecialRole(npcId);
                // A role id of 0 means there is no special role, so the create action is used.
                if (roleId > 0)
                {
                    RoleDisplay player = AppMap.Instance.GetPlayer(roleId.ToString());
                    if (player != null)
                    {
                        actionDisplay = player;
                    }
                }
                else
                {
                    CreateAction action = Singleton<StoryMode>.Instance.GetCreateAction(npcId);
                    if (action != null)
                    {
                        BaseDisplay targetDisplay = AppMap.Instance.GetMonster(action.MonsterId);
                        //剧情使用NPC时会跑进怪物列表，通过ID获取到资源不会有效果，需要去npclist里面找一下。
                        if ((!action.IsMonster) && (targetDisplay == null))
                        {
                            // MonsterId must parse as a uint here, or uint.Parse throws.
                            targetDisplay = AppMap.Instance.GetNpcDisplay(uint.Parse(action.MonsterId));
                        }
                        actionDisplay = targetDisplay as ActionDisplay;
                    }
                }
            }
            // With no display, the action finishes at once so that the story is not held.
            if (actionDisplay == null)
            {
                this.Finish();
                return;
            }
            // While the display has no BoxCollider, Run is retried every 0.3 s, and each retry
            // repeats the whole lookup.
            if (actionDisplay.BoxCollider == null)
            {
                vp_Timer.In(0.3f, this.Run);
                return;
            }
            // If InitPivot returns null, the action finishes without showing anything.
            target = actionDisplay.InitPivot();
            if (target == null)
            {
                this.Finish();
                return;
            }
            actionDisplay.InitSpeakView();
            headMsg = actionDisplay.speakGameObject;
            UILabel msgLab = NGUITools.FindInChild<UILabel>(headMsg, "msg");
            // The text is shown only when the bubble has a "msg" label.
            if (msgLab != null)
            {
                headMsg.SetActive(true);
                msgLab.pivot = UIWidget.Pivot.TopLeft;
                msgLab.text = words;
                Singleton<ChatView>.Instance.ShowEmotion(msgLab, msgLab.processedText, false, 14, true);
            }
            if (emoji != null)
            {
                UISprite emojiIcon = NGUITools.FindInChild<UISprite>(headMsg, "emoji");
                emojiIcon.enabled = true;
                // The first frame is named like "bq012 (1)", and the animation uses the emoji name
                // as its frame prefix.
                emojiIcon.spriteName = emoji + " (1)";
                emojiIcon.MakePixelPerfect();
                UISpriteAnimation ani = NGUITools.FindInChild<UISpriteAnimation>(headMsg, "emoji");
                ani.namePrefix = emoji;
                ani.gameObject.SetActive(true);
            }
            // With a delay of 0 or less, the bubble stays and finished remains unset until Clear.
            if (this.delay > 0)
            {
                vp_Timer.In(this.delay, this.Finish, 1);
            }

        }

        public override void Clear()
        {
            // Clear both finishes the action and destroys the bubble.
            Finish();
            this.AfterPlayed();
        }

        public override void skip()
        {
            base.skip();
            // Skipping destroys the bubble but does not set finished.
            this.AfterPlayed();
        }

        public override void AfterPlayed()
        {
            if (headMsg)
            {
                // Destroys the display's own speakGameObject, not a copy of it.
                GameObject.Destroy(headMsg);
            }
        }

    }
}
