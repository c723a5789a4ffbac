using System.Collections.Generic;
using System.Text.RegularExpressions;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Chat
{
    /// <summary>
    /// The full chat: the lines of the current channel, the input and send button, voice
    /// recording, emoticons in text, the word filter and the links in chat lines.
    /// </summary>
    public class ChatView : BaseView<ChatView>
    {
        public override string url
        {
            get { return "UI/Chat/ChatView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        /// <summary>
        /// Recording dragged further than this (pixels) is cancelled on release.
        /// </summary>
        private const float CANCEL_DRAG = 100f;

        /// <summary>
        /// Emoticon code in text: "/" and three digits, e.g. /001.
        /// </summary>
        private const string EMOTION_REGEX = @"/(\d{3})";

        /// <summary>
        /// The channel tabs, each a toggle "channels/N" named by its channel's number.
        /// </summary>
        private static readonly ChatType[] CHANNELS = { ChatType.World, ChatType.Guild, ChatType.Team, ChatType.System };

        /// <summary>
        /// The message being sent: channel (sendChatType), private target, voice data.
        /// </summary>
        public SendMesVo sendMessage = new SendMesVo();

        /// <summary>
        /// The role of the last clicked name link.
        /// </summary>
        public ulong clickId;

        /// <summary>
        /// True while the channel pop-up is shown; movement keys are read only then.
        /// </summary>
        public bool PopState;

        private ChatType curChatType = ChatType.World;
        private bool isLaba;
        private string lastSendMsg = string.Empty;
        private List<string> filterWords;

        private UIInput input;
        private Button btnSend;
        private UILabel labContent;
        private GameObject gnView;

        private bool recording;
        private bool recordCancel;
        private float recordStart;
        private float recordDrag;
        private ChatType recordType;

        protected override void Init()
        {
            input = FindInChild<UIInput>("bottom/input");
            btnSend = FindInChild<Button>("bottom/btn_send");
            labContent = FindInChild<UILabel>("content/label");
            gnView = FindChild("gnView");
            btnSend.onClick = SendMsgOnClick;
            FindInChild<UIWidgetContainer>("content/label").onClick = ContentOnClick;
            foreach (ChatType channel in CHANNELS)
            {
                ChatType type = channel;
                FindInChild<UIToggle>("channels/" + (byte)type).onStateChange = delegate (bool state)
                {
                    if (state)
                    {
                        ChannelOnChange(type);
                    }
                };
            }
        }

        /// <summary>
        /// A channel tab pressed: its lines are shown and what is sent goes to it.
        /// </summary>
        private void ChannelOnChange(ChatType type)
        {
            curChatType = type;
            sendMessage.sendChatType = (byte)type;
            ShowMsg();
        }

        public void OpenView(ChatType chatType)
        {
            curChatType = chatType;
            isLaba = false;
            base.OpenView();
        }

        /// <summary>
        /// Opens the chat on the horn: what is sent goes to everyone as a broadcast.
        /// </summary>
        public void OpenLabaChatView()
        {
            curChatType = ChatType.Laba;
            isLaba = true;
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            sendMessage.sendChatType = (byte)curChatType;
            UIToggle tab = FindInChild<UIToggle>("channels/" + (byte)curChatType);
            if (tab != null)
            {
                tab.value = true;
            }
            ShowMsg();
        }

        protected override void HandleBeforeCloseView()
        {
            // The horn is only for the open that asked for it: the next plain open is on the world.
            if (isLaba)
            {
                curChatType = ChatType.World;
            }
            isLaba = false;
            PopState = false;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ChatMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ChatMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (code == Singleton<ChatMode>.Instance.UPDATE_MAIN_CHAT_CONTENT)
            {
                ShowMsg();
            }
        }

        /// <summary>
        /// Shows the lines of the current channel, one a line: "name: text".
        /// </summary>
        private void ShowMsg()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (ChatVo vo in Singleton<ChatMode>.Instance.GetChatList(curChatType))
            {
                if (sb.Length > 0)
                {
                    sb.Append('\n');
                }
                sb.Append(vo.senderName).Append(": ").Append(vo.content);
            }
            labContent.text = sb.ToString();
            ShowEmotion(labContent, labContent.processedText);
        }

        /// <summary>
        /// Sends the input: filtered, then to the current channel; the input is emptied.
        /// </summary>
        public void SendMsgOnClick(GameObject go)
        {
            string content = input.value.Trim();
            if (content == string.Empty)
            {
                return;
            }
            sendMessage.sendChatType = (byte)curChatType;
            DoSend(FilterContent(content));
            input.value = string.Empty;
        }

        /// <summary>
        /// Sends content to sendMessage's channel: SiLiao goes to the private target, any other
        /// channel is public. A voice clip set by SetSoundData goes with it once.
        /// </summary>
        public void DoSend(string content)
        {
            lastSendMsg = content;
            string soundKey = sendMessage.soundKey ?? string.Empty;
            byte soundLen = sendMessage.soundLen;
            sendMessage.content = content;
            if (sendMessage.sendChatType == (byte)ChatType.SiLiao)
            {
                Singleton<ChatMode>.Instance.SendPrivateMsg(sendMessage.privateChatRoleId, content, soundKey, soundLen);
            }
            else
            {
                Singleton<ChatMode>.Instance.SendPublicMsg(sendMessage.sendChatType, content, soundKey, soundLen);
            }
            sendMessage.sound = null;
            sendMessage.soundKey = string.Empty;
            sendMessage.soundLen = 0;
        }

        /// <summary>
        /// Puts the last sent text back into the input.
        /// </summary>
        public void SetLastSendMsg()
        {
            input.value = lastSendMsg;
        }

        /// <summary>
        /// The private chat target: later SiLiao sends go to this role.
        /// </summary>
        public void SetPrivateChatObject(string name, ulong roleId)
        {
            sendMessage.privateChatName = name;
            sendMessage.privateChatRoleId = roleId;
        }

        /// <summary>
        /// Shows or hides the player menu (gnView).
        /// </summary>
        public void setGNViewVisible(bool visible, bool animate = true)
        {
            if (gnView != null)
            {
                gnView.SetActive(visible);
            }
        }

        /// <summary>
        /// A click on a chat line: the link under the touch runs ChatEvent.
        /// </summary>
        public void ContentOnClick(GameObject go)
        {
            UILabel lbl = go.GetComponent<UILabel>();
            if (lbl == null)
            {
                return;
            }
            string link = lbl.GetUrlAtPosition(UICamera.lastHit.point);
            if (!string.IsNullOrEmpty(link))
            {
                ChatEvent(link);
            }
        }

        /// <summary>
        /// Runs a chat link ("kind#roleId#..." or a bare role id): a shared moment
        /// ("ZoneMoment#roleId#momentId") opens its owner's space on that moment, any other link
        /// a private chat with the role.
        /// </summary>
        public void ChatEvent(string link)
        {
            string[] parts = link.Split('#');
            ulong roleId;
            uint momentId;
            if (parts[0] == ChatConstant.LINK_TAG_ZONEMOMENT && parts.Length > 2 && ulong.TryParse(parts[1], out roleId) && uint.TryParse(parts[2], out momentId))
            {
                Singleton<com.game.module.Community.CommunityView>.Instance.OpenView(roleId, momentId);
            }
            else if (ulong.TryParse(parts[parts.Length > 1 ? 1 : 0], out roleId))
            {
                clickId = roleId;
                Singleton<ChatMode>.Instance.requestChatRoleInfo(roleId, (int)ChatMode.ChatRequestInfoType.OTHER_PERSON);
            }
        }

        #region 表情

        /// <summary>
        /// Turns the emoticon codes of text into emoticon sprites on the label: each code known to
        /// the emoticon menu becomes blanks in the text and a "bq"+code sprite of size pixels.
        /// </summary>
        public void ShowEmotion(UILabel label, string text, bool isCenter = false, int size = 24, bool isStory = false)
        {
            if (label == null || text == null)
            {
                return;
            }
            Transform t = label.transform;
            for (int i = t.childCount - 1; i >= 0; i--)
            {
                if (t.GetChild(i).name.StartsWith("emo_"))
                {
                    Object.Destroy(t.GetChild(i).gameObject);
                }
            }
            int index = 0;
            string result = Regex.Replace(text, EMOTION_REGEX, delegate (Match m)
            {
                string code = m.Groups[1].Value;
                if (!Singleton<ChatMode>.Instance.emoDic.ContainsKey(code))
                {
                    return m.Value;
                }
                GameObject emo = NGUITools.AddChild(label.gameObject);
                emo.name = "emo_" + index++;
                UISprite sprite = emo.AddComponent<UISprite>();
                sprite.spriteName = "bq" + code;
                sprite.width = size;
                sprite.height = size;
                return "    ";
            });
            if (result != text)
            {
                label.text = result;
            }
        }

        #endregion

        #region 屏蔽字

        private List<string> FilterWords
        {
            get
            {
                if (filterWords == null)
                {
                    filterWords = new List<string>();
                    TextAsset asset = Resources.Load<TextAsset>("Config/FilterWord");
                    if (asset != null)
                    {
                        foreach (string line in asset.text.Split('\n'))
                        {
                            string word = line.Trim();
                            if (word != string.Empty && !word.StartsWith("#"))
                            {
                                filterWords.Add(word);
                            }
                        }
                    }
                }
                return filterWords;
            }
        }

        /// <summary>
        /// Replaces every filtered word in content by as many '*'.
        /// </summary>
        public string FilterContent(string content)
        {
            foreach (string word in FilterWords)
            {
                content = content.Replace(word, new string('*', word.Length));
            }
            return content;
        }

        public bool ContainsFilter(string content)
        {
            foreach (string word in FilterWords)
            {
                if (content.Contains(word))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A name may hold no filtered word and no blank or link markup.
        /// </summary>
        public bool ContainsFilterName(string name)
        {
            return ContainsFilter(name) || name.IndexOfAny(new char[] { ' ', '[', ']', '#' }) >= 0;
        }

        #endregion

        #region 语音

        /// <summary>
        /// Pressing starts a voice recording for channel type; releasing ends it. Released after
        /// dragging away, the recording is dropped.
        /// </summary>
        public void RecordOnPress(GameObject go, bool state, GameObject view, UILabel label, ChatType type)
        {
            if (state)
            {
                recording = true;
                recordCancel = false;
                recordDrag = 0f;
                recordStart = Time.time;
                recordType = type;
                view.SetActive(true);
                label.text = LanguageManager.GetWord("ChatView.RecordRelease");
                ChatSpeakSender.Instance.DoRecording(true);
            }
            else if (recording)
            {
                recording = false;
                view.SetActive(false);
                float len = Time.time - recordStart;
                sendMessage.soundLen = (byte)Mathf.Min(255f, Mathf.Ceil(len));
                sendMessage.sendChatType = (byte)recordType;
                if (recordCancel)
                {
                    sendMessage.soundLen = 0;
                }
                ChatSpeakSender.Instance.DoRecording(false);
            }
        }

        public void RecordOnDrag(GameObject go, Vector2 delta, UILabel label)
        {
            if (!recording)
            {
                return;
            }
            recordDrag += delta.magnitude;
            recordCancel = recordDrag > CANCEL_DRAG;
            label.text = LanguageManager.GetWord(recordCancel ? "ChatView.RecordCancel" : "ChatView.RecordRelease");
        }

        /// <summary>
        /// The recognized clip: sent at once with its text, unless the recording was dropped.
        /// </summary>
        public void SetSoundData(byte[] bytes, string word)
        {
            if (sendMessage.soundLen == 0)
            {
                return;
            }
            sendMessage.sound = bytes;
            DoSend(word);
        }

        /// <summary>
        /// Per-frame update of a recording view: shows the seconds recorded so far.
        /// </summary>
        public void Update(GameObject view, UILabel label)
        {
            SoundUpdate(view, label);
        }

        public void SoundUpdate(GameObject view, UILabel label)
        {
            if (recording && view != null && view.activeSelf && !recordCancel)
            {
                label.text = string.Format(LanguageManager.GetWord("ChatView.RecordTime"), (int)(Time.time - recordStart));
            }
        }

        #endregion
    }
}
