/*
 * An abstract base for chat screens that adds a top panel with a recording prompt, an emoticon
 * picker and a quick-reply list. Subclasses call InitTopPanel to find these objects, build the
 * quick-reply buttons from numbered language keys, and fill the shared emotionFrameDic the first
 * time any view runs it. After each open, initEmotions wires the emoticon sprites once per
 * instance. Subclasses decide what a chosen reply or emoticon does through OnQuickReply and
 * EmotionOnClick.
 */
using Com.Game.Module.Chat;
using Com.Game.Module.Manager;
using UnityEngine;
using com.game.module.test;

namespace Com.Game.Module.Chat
{
    public abstract class ChatTopPanelView<T> : BaseView<T> where T : new()
    {
        protected GameObject soundBeginView;
        protected UILabel soundBeginLabel;
        protected GameObject quickReplyView;
        protected GameObject emotionPkgView;
        /// <summary>
        /// Set once initEmotions has wired the emoticon sprites, so later opens skip that work.
        /// </summary>
        private bool _isInitEmotions;

        protected abstract void OnQuickReply(string reply);

        protected abstract void EmotionOnClick(GameObject obj);

        protected void InitTopPanel()
        {
            FindChild("go_root/TopPanel").SetActive(true);
            // 声音菜单
            soundBeginView = FindInChild<Transform>("go_root/TopPanel/sound").gameObject;
            soundBeginLabel = FindInChild<UILabel>("go_root/TopPanel/sound/label");

            // 表情菜单
            emotionPkgView = this.FindInChild<Transform>("go_root/TopPanel/bq").gameObject;
            // Clicking the mask behind the picker closes it. The quick-reply menu below does the
            // same.
            NGUITools.FindInChild<UIWidgetContainer>(emotionPkgView, "mask").onClick = delegate { emotionPkgView.SetActive(false); };
            // 快速应答
            quickReplyView = FindInChild<Transform>("go_root/TopPanel/reply").gameObject;
            NGUITools.FindInChild<UIWidgetContainer>(quickReplyView, "mask").onClick = delegate { quickReplyView.SetActive(false); };
            initQuickReplyLang();

            // The dictionary lives on ChatMode and is shared, so it is filled only when empty.
            // Each sprite counts toward the key made from its first five characters. For example,
            // two sprites whose names share a five-character prefix give that key a count of 2.
            if (ChatMode.Instance.emotionFrameDic.Count == 0)
            {
                // 统计表情宽高
                var allSprite = AtlasManager.Instance.GetAtlas("ChatAtlas").GetListOfSprites();
                foreach (var name in allSprite)
                {
                    var key = name.Substring(0, 5);
                    if (ChatMode.Instance.emotionFrameDic.ContainsKey(key))
                    {
                        ChatMode.Instance.emotionFrameDic[key]++;
                    }
                    else
                    {
                        ChatMode.Instance.emotionFrameDic.Add(key, 1);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the keys "ChatView.QuickReply1", "2", and so on until one is missing. Existing
        /// children are reused first, and then child 0 is cloned as the template. Each button's
        /// name is its number. The view is active while the list is built and is hidden again at
        /// the end.
        /// </summary>
        private void initQuickReplyLang()
        {
            quickReplyView.SetActive(true);
            // 构建本地化的列表
            UITable uiTable = NGUITools.FindInChild<UITable>(quickReplyView, "window/txts");
            Transform template = uiTable.transform.GetChild(0);

            string qaLangKey = @"ChatView.QuickReply";
            int i = 1;
            for (; LanguageManager.ContainsKey(qaLangKey + i); i++)
            {
                GameObject btn;
                if (i <= uiTable.transform.childCount)
                {
                    btn = uiTable.transform.GetChild(i - 1).gameObject;
                }
                else
                {
                    btn = NGUITools.AddChild(uiTable.gameObject, template.gameObject);
                }
                btn.name = i.ToString();
                btn.GetComponent<UILabel>().text = LanguageManager.GetWord(qaLangKey + i);
                btn.GetComponent<UIWidgetContainer>().onClick = OnQuickReplyLangClick;
            }
            // After the loop, i is one past the last key found, so the decrement makes it the
            // reply count.
            i--;
            float btnH = template.GetComponent<UILabel>().height;
            // The frame height is 28 plus one row per reply plus twice the padding between
            // replies. Example: 3 replies, a row height of 30 and padding.y of 5 give 28 + 90 + 20
            // = 138. With no replies the padding term becomes negative.
            NGUITools.FindInChild<UISprite>(quickReplyView, "window/diban").height = (int)(28 + btnH * i + (uiTable.padding.y * 2 * (i - 1)));

            quickReplyView.SetActive(false);
        }

        /// <summary>
        /// The label text itself becomes the reply passed to the subclass, and then the menu
        /// closes.
        /// </summary>
        private void OnQuickReplyLangClick(GameObject go)
        {
            string reply = go.GetComponent<UILabel>().text;
            OnQuickReply(reply);
            quickReplyView.SetActive(false);
        }

        public override void OpenView()
        {
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            initEmotions();
        }
        /// <summary>
        /// Runs from HandleAfterOpenView and returns early if the GameObject is gone. Each child of
        /// bq_packge gets the ChatAtlas atlas, a 54-unit square size and the subclass click
        /// handler, and its name is marked true in ChatMode.emoDic.
        /// </summary>
        protected void initEmotions()
        {
            // 解决协程中途被回收问题
            if (gameObject == null)
                return;
            if (_isInitEmotions)
            {
                return;
            }
            // 初始化菜单
            Transform bqPackge = FindInChild<Transform>("go_root/TopPanel/bq/bq_packge");
            foreach (Transform tran in bqPackge)
            {
                UISprite us = tran.GetComponent<UISprite>();
                us.atlas = AtlasManager.Instance.GetAtlas("ChatAtlas");
                
                //刷新下图片大小，根据平铺数固定两边大小
                ResetSpriteSize(us, 54);
                tran.GetComponent<Button>().onClick = EmotionOnClick;
                // 添加表情缓存
                ChatMode.Instance.emoDic[tran.name] = true;

            }
            _isInitEmotions = true;
        }

        /// <summary>
        /// The frame's shape only decides which axis sets the size. Wide frames set the height and
        /// narrow frames set the width, and with an aspect ratio of 1 both end up size by size,
        /// 54x54 for the emoticons. Sprites missing from the atlas are left unchanged.
        /// </summary>
        protected void ResetSpriteSize(UISprite sprite,int size)
        {
            UISpriteData frameData = sprite.atlas.GetSprite(sprite.spriteName);
            if (frameData != null)
            {
                if (frameData.width > frameData.height)
                {
                    sprite.aspectRatio = 1;
                    sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
                    sprite.height = size;
                }
                else
                {
                    sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
                    sprite.aspectRatio = 1;
                    sprite.width = size;
                }
            }
        }

       
    }
}
