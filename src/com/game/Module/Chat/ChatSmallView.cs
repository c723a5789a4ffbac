/*
 * The compact chat strip shown over the main or battle screen. It listens to ChatMode, keeps the
 * last ten messages, and lays them out with a coroutine in a pool of ten row objects, stacked
 * downwards with a 6-unit gap. Two fold buttons share one handler that switches the strip between
 * a short and a tall layout, moves several MainBottomView widgets, and opens or collapses the
 * voice-button menu. The three hold-to-talk buttons (world, team, guild) pass presses on to
 * ChatView.RecordOnPress after checking team or guild membership. Begin must supply the recording
 * prompt view before those presses or Updatehhhd are used. Clicking the background, the chat
 * button, or a plain message opens the full chat UI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using XLua;
using Com.Game.Module.Chat;
using Com.Game.Module.TeamCopy;
using com.game.module.test;
using com.game.module.main;
using com.game.module.Team;
using com.game.module.battle;
using com.game.module.map;
using com.game.Public.Message;
using com.net.debug;

namespace Com.Game.Module.Chat
{
    class ChatSmallView : BaseView<ChatSmallView>
    {
        private const float chatViewAphla = 0.7f;
        private const float chatViewAphla2 = 0f;

        /// <summary>
        /// Set by OpenView before the base open runs. HandleAfterOpenView reads it to choose which
        /// screen's panel depth to sit above, and ShowChatContent reads it for its guild-war
        /// filter.
        /// </summary>
        public ChatSmallViewType openType = ChatSmallViewType.mainView;

        Transform parent;
        Button btn_liaotian;
        UIWidgetContainer btn_foldSound;
        UIWidgetContainer btn_foldChat;
        Button btn_chat;
        /// <summary>
        /// The row pool: the "TXT/zy" template plus nine clones built in Init. ShowMsgs rotates
        /// this list so that rows follow message order.
        /// </summary>
        public List<GameObject> msgList = new List<GameObject>();
        private ChatType curChatType = ChatType.World;
        GameObject _soundBeginView;
        UILabel _soundBeginLabel;
        public Button btn_sound1;
        public Button btn_sound2;
        public Button btn_sound3;
        UIGrid soundGrid;
        UISprite bg;

		UISprite background;
		UIScrollView scrollView;

        private CoroutineTask showMsgTask;
        private float nextPosX = -217.5f;
        /// <summary>
        /// Running y cursor for row layout. ShowMsgs resets it to startPosY at the start of every
        /// pass.
        /// </summary>
        private float nextPosY = 0f;
        private float startPosY = 64.5f;
        private int MAX_HEIGHT = 97;

        private float starPosYDef = 81f;
        public UIPanel MsgPannel;
        private UIScrollView chat_scroll_view;
		
		private float nextShowTipsTime = 0;
		
        /// <summary>
        /// 缓存队列
        /// </summary>
        private List<ChatVo> RecMsgList = new List<ChatVo>();
        public override bool waiting
        {
            get { return false; }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
        public bool firstshowhhhd = true;
        public bool firstLogin = true;

        /// <summary>
        /// Both fold buttons call this handler, so a click on either toggles the chat height and
        /// the sound menu together. The chat state is read from btn_foldChat's rotation: identity
        /// means short, so the click expands it. Every coordinate is scaled by 1.5. For example,
        /// the tall clip region (-43, 96, 262, 196) becomes (-64.5, 144, 393, 294), and the short
        /// one becomes (-64.5, 49.5, 393, 108).
        /// </summary>
        private void FoldChatAndSound(GameObject go)
        {

            if (btn_foldChat.transform.localRotation == Quaternion.identity)
            {
                btn_foldChat.transform.localRotation = Quaternion.Euler(0, 0, 180);
                btn_foldChat.transform.localPosition = new Vector3(169f, 211f, 0) * 1.5f;
                btn_chat.transform.localPosition = new Vector3(169.97f, 188.3f, 0f) * 1.5f;
                Singleton<MainBottomView>.Instance.BallonToolTip.view.transform.localPosition = new Vector3(-100f, 176f, 0) * 1.5f;
                Singleton<MainBottomView>.Instance.btn_teamFollow.transform.localPosition = new Vector3(-4.56f, 144f, 0) * 1.5f;
                Singleton<MainBottomView>.Instance.guaJi.transform.localPosition = new Vector3(-80f, 144f, 0) * 1.5f;
                // The guild buttons keep their x position and only move vertically, between 216
                // and 28.05.
                Singleton<MainBottomView>.Instance.btn_guildChat.transform.localPosition = new Vector3(Singleton<MainBottomView>.Instance.btn_guildChat.transform.localPosition.x, 216f, 0f);
                Singleton<MainBottomView>.Instance.btn_guildAssist.transform.localPosition = new Vector3(Singleton<MainBottomView>.Instance.btn_guildAssist.transform.localPosition.x, 216f, 0f);

                background.SetDimensions(450, 304);
                MsgPannel.baseClipRegion = new Vector4(-43f, 96f, 262f, 196f) * 1.5f;
            }

            else
            {
                btn_foldChat.transform.localRotation = Quaternion.identity;
                btn_foldChat.transform.localPosition = new Vector3(169f, 85f, 0) * 1.5f;
                btn_chat.transform.localPosition = new Vector3(169.97f, 62.3f, 0f) * 1.5f;
                Singleton<MainBottomView>.Instance.BallonToolTip.view.transform.localPosition = new Vector3(-100f, 50f, 0) * 1.5f;
                Singleton<MainBottomView>.Instance.btn_teamFollow.transform.localPosition = new Vector3(-4.56f, 18.7f, 0) * 1.5f;
                Singleton<MainBottomView>.Instance.guaJi.transform.localPosition = new Vector3(-80f, 18.7f, 0f) * 1.5f;
                Singleton<MainBottomView>.Instance.btn_guildChat.transform.localPosition = new Vector3(Singleton<MainBottomView>.Instance.btn_guildChat.transform.localPosition.x, 28.050001f, 0f);
                Singleton<MainBottomView>.Instance.btn_guildAssist.transform.localPosition = new Vector3(Singleton<MainBottomView>.Instance.btn_guildAssist.transform.localPosition.x, 28.050001f, 0f);

                background.SetDimensions(450, 114);
                MsgPannel.baseClipRegion = new Vector4(-43f, 33f, 262f, 72f) * 1.5f;

            }
            // Resets the scroll view after the clip region changes so the content is placed again
            // for the new height.
            scrollView.ResetPosition();
            // The sound menu state is read from whether bg is active. When it is hidden, all three
            // voice buttons are shown, stacked at y 0, 129 and 222.465 (86 and 148.31 times 1.5).
            if (!bg.gameObject.activeSelf)
            {
                NGUITools.SetActive(bg, true);
                btn_foldSound.transform.localRotation = Quaternion.Euler(0, 0, 90);
                btn_sound1.SetActive(true);
                btn_sound1.transform.localPosition = Vector3.zero;
                btn_sound2.SetActive(true);
                btn_sound2.transform.localPosition = new Vector3(0, 86, 0) * 1.5f;
                btn_sound3.SetActive(true);
                btn_sound3.transform.localPosition = new Vector3(0, 148.31f, 0f) * 1.5f;
            }
            else
            {
                NGUITools.SetActive(bg, false);
                btn_foldSound.transform.localRotation = Quaternion.Euler(0, 0, 270);
                // When collapsing, only the button for the last channel pressed stays, moved to
                // the origin. A curChatType outside these three cases leaves the buttons as they
                // are.
                switch (curChatType)
                {
                    case ChatType.World:
                        btn_sound1.transform.localPosition = Vector3.zero;
                        btn_sound2.SetActive(false);
                        btn_sound3.SetActive(false);
                        break;
                    case ChatType.Team:
                        btn_sound1.SetActive(false);
                        btn_sound2.transform.localPosition = Vector3.zero;
                        btn_sound3.SetActive(false);
                        break;
                    case ChatType.Guild:
                        btn_sound1.SetActive(false);
                        btn_sound2.SetActive(false);
                        btn_sound3.transform.localPosition = Vector3.zero;
                        break;
                }
            }
        }

        /// <summary>
        /// Wires the fold and click handlers, then builds the ten-row pool. Each clone starts at
        /// the template's position and gets its own content click handler. ShowMsgs places the rows
        /// later.
        /// </summary>
        protected override void Init()
        {
            bg = FindInChild<UISprite>("btn_sound/bg");
            btn_foldSound = this.FindInChild<UIWidgetContainer>("btn_foldSound");
            btn_foldSound.onClick = this.FoldChatAndSound;
            btn_foldChat = FindInChild<UIWidgetContainer>("btn_foldChat");
            btn_foldChat.onClick = this.FoldChatAndSound;
            MsgPannel = FindInChild<UIPanel>("TXT");
			scrollView=FindInChild<UIScrollView>("TXT");
            chat_scroll_view = MsgPannel.GetComponent<UIScrollView>();
			background = FindInChild<UISprite>("background2");
			FindInChild<Button>("background2").onClick = ChatOnClick;
            btn_chat = FindInChild<Button>("btn_chat");
            btn_chat.onClick = ChatOnClick;
            GameObject clone = FindInChild<Transform>("TXT/zy").gameObject;
			clone.transform.Find("content").GetComponent<UIWidgetContainer>().onClick=OnContentClick;
            msgList.Add(clone);
            for (int i = 0; i < 9; i++)
            {
                GameObject obj = NGUITools.AddChild(clone.transform.parent.gameObject, clone);
                obj.transform.localPosition = clone.transform.localPosition;
				obj.transform.Find("content").GetComponent<UIWidgetContainer>().onClick=OnContentClick;
                msgList.Add(obj);
            }

            soundGrid = FindInChild<UIGrid>("btn_sound/grid");
            btn_sound1 = FindInChild<Button>("btn_sound/grid/btn_sound1");
            // Stores the channel so that a later collapse of the menu keeps this button visible.
            btn_sound1.onPress = (GameObject go, bool state) =>
            {
                curChatType = ChatType.World;
                Singleton<ChatView>.Instance.RecordOnPress(go, state, _soundBeginView, _soundBeginLabel, ChatType.World);
            };

            btn_sound2 = FindInChild<Button>("btn_sound/grid/btn_sound2");
            btn_sound2.onPress = (GameObject go, bool state) =>
            {
                // Without a team, or with an empty member list, the press is refused. The notice
                // is shown only on press-down, so the release does not show it a second time.
                // curChatType stays unchanged.
                if (Singleton<TeamMode>.Instance.MyTeamInfo == null
                    || Singleton<TeamMode>.Instance.MyTeamInfo.list == null
                    || Singleton<TeamMode>.Instance.MyTeamInfo.list.Count <= 0)
                {
                    if (state)
                        MessageManager.Show("当前没有队伍，请先组队");
                    return;
                }
                else
                {
                    curChatType = ChatType.Team;
                    Singleton<ChatView>.Instance.RecordOnPress(go, state, _soundBeginView, _soundBeginLabel, ChatType.Team);
                }
            };
            btn_sound3 = FindInChild<Button>("btn_sound/grid/btn_sound3");
            btn_sound3.onPress = (GameObject go, bool state) =>
            {
                // A guildId of 0 means the player has no guild. As with the team button, the
                // notice is shown only on press-down.
                if (com.game.vo.MeVo.instance.guildId == 0)
                {
                    if (state)
                        MessageManager.Show("当前没有家族成员，请先加入或创建家族");
                    return;
                }
                curChatType = ChatType.Guild;
                Singleton<ChatView>.Instance.RecordOnPress(go, state, _soundBeginView, _soundBeginLabel, ChatType.Guild);
            };
           
        }


        /// <summary>
        /// Asks the label for a link under the last UI hit point. A non-empty result goes to
        /// ChatView.ChatEvent, and an empty one opens the full chat. Objects without a UILabel are
        /// ignored.
        /// </summary>
        private void OnContentClick(GameObject go)
        {
            UILabel lbl = go.GetComponent<UILabel>();
            if(lbl != null)
            {
                string name = lbl.GetUrlAtPosition(UICamera.lastHit.point);
                if (!string.IsNullOrEmpty(name))
                {
                    //名称为物品的ID，弹出提示框
                    Singleton<ChatView>.Instance.ChatEvent(name);
                }
                else
                    //如果只是点击内容，调到主界面
                    ChatOnClick(null);
            }
        }

        /// <summary>
        /// Moves the strip under parent when one is set. It then puts the message panel one depth
        /// above MainView's panel, or above BattleView's panel for any other openType, so the rows
        /// draw on top of that screen.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            if (btn_liaotian)
            {
                btn_liaotian.SetActive(true);
            }

            if (parent != null)
            {
                gameObject.transform.parent = parent;
            }
            if (openType == ChatSmallViewType.mainView)
            {
                MsgPannel.depth = Singleton<MainView>.Instance.gameObject.GetComponent<UIPanel>().depth + 1;
            }
            else
            {
                MsgPannel.depth = Singleton<BattleView>.Instance.gameObject.GetComponent<UIPanel>().depth + 1;
            }
        }

        /// <summary>
        /// Stores the recording prompt and its "label" child, which the voice-button handlers and
        /// Updatehhhd pass to ChatView. The prompt starts hidden.
        /// </summary>
        public void Begin(GameObject beginView)
        {
            this._soundBeginView = beginView;
            this._soundBeginLabel = beginView.transform.Find("label").GetComponent<UILabel>();
            _soundBeginView.SetActive(false);
        }

        /// <summary>
        /// Cancels the named alpha, auto-hide and delayed-layout timers and stops the layout
        /// coroutine, so nothing changes the rows after the strip closes.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            if (btn_liaotian != null)
            {
                btn_liaotian.SetActive(true);
            }
            vp_Timer.CancelAll("ChangeAlphaMainChat");
            vp_Timer.CancelAll("HideMianChat");
            vp_Timer.CancelAll("delayShowMsg");
            stopTask();
        }

        /// <summary>
        /// The empty override means a CloseView call on this view has no effect.
        /// </summary>
        public override void CloseView()
        {
        }

        /// <summary>
        /// openType has to be assigned before base.OpenView, because the open sequence reaches
        /// HandleAfterOpenView, which reads it.
        /// </summary>
        public void OpenView(ChatSmallViewType _openType = ChatSmallViewType.mainView)
        {
            openType = _openType;
            base.OpenView();
        }

        /// <summary>
        /// Paired with CancelUpdateHandler. Both must add and remove the same handler.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<ChatMode>.Instance.dataUpdated += ShowChatContent;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ChatMode>.Instance.dataUpdated -= ShowChatContent;
        }

        /// <summary>
        /// Responds only to UPDATE_MAIN_CHAT_CONTENT and reads the message from
        /// ChatMode.smallChatVo. In the guild-war mode, messages whose chatType is 8 are dropped
        /// unless that value equals Guild's byte value.
        /// </summary>
        private void ShowChatContent(object sender, int code)
        {
            if (code == Singleton<ChatMode>.Instance.UPDATE_MAIN_CHAT_CONTENT)
            {
                ChatVo vo = Singleton<ChatMode>.Instance.smallChatVo;
				if (vo.chatType == 8
                    && openType == ChatSmallViewType.guildWar && vo.chatType != (byte)ChatType.Guild)
                    return;
                //判断RecMsgList的数量，如果大于10就从第二个赋值
                if (RecMsgList.Count < 10)
                    RecMsgList.Add(vo);
                else
                {
                    // Once ten messages are stored, an eleventh removes the oldest (index 0)
                    // before it is appended, so the list stays at ten.
                    RecMsgList.Remove(RecMsgList[0]);
                    RecMsgList.Add(vo);
                }
                // 发送新消息前 先停止上条消息的更新
                stopTask();             // 停止
                // Layout is queued 0.01 s later only when no delayShowMsg timer is pending, so a
                // burst of messages leads to a single layout pass.
                if (vp_Timer.Contains("delayShowMsg") == false)
                {
                    vp_Timer.In(0.01f, delayShowMsg);
                }
            }
        }

        /// <summary>
        /// Stops any pass still running before starting a new one, so two coroutines never write to
        /// the same rows.
        /// </summary>
        private void delayShowMsg()
        {
            stopTask();

            showMsgTask = CoroutineManager.StartCoroutine(ShowMsgs(), true);
        }

        /// <summary>
        /// 把主聊天界面（一栏灰色区域）打开
        /// </summary>
        private void ShowMainChat()
        {
            // Each call cancels the pending hide and starts the 20-second countdown again.
            gameObject.SetActive(true);
            if (btn_liaotian)
            {
                btn_liaotian.SetActive(false);
            }
            vp_Timer.CancelAll("HideMianChat");
            //等20秒自动关闭
            vp_Timer.In(20f, HideMianChat);
        }

        /// <summary>
        /// 隐藏主界面（一栏灰色区域）
        /// </summary>

        private void HideMianChat()
        {
            gameObject.SetActive(false);
            if (btn_liaotian)
            {
                btn_liaotian.SetActive(true);
            }
        }

        /// <summary>
        /// Stops the layout first so the coroutine cannot index a list that was just emptied.
        /// </summary>
        public void ClearMsgList()
        {
            stopTask();
            RecMsgList.Clear();
        }

        private void stopTask()
        {
            if (showMsgTask != null)
            {
                showMsgTask.Stop();
                showMsgTask = null;
            }
        }

        /// <summary>
        /// Waits a frame, then rotates the pool so the row whose name equals the oldest message's
        /// id comes first. For example, a match at index 3 turns rows [0..9] into [3..9, 0, 1, 2].
        /// With no match (-1) or a match at 0, the order stays the same.
        /// </summary>
        private IEnumerator ShowMsgs()
        {
            yield return 0;
            nextPosY = startPosY;
            float magTotalHeight = 0f;
            chat_scroll_view.DisableSpring();
            //从队列中取出vo
            int index = 0;
			ChatVo vo = RecMsgList.Count>0 ? RecMsgList[0] : null;
			if(vo != null)
			{
				int i = msgList.FindIndex(o=>{
					return o.name == vo.id.ToString();});
				if(i > 0)
				{
					var list = msgList.GetRange(0,i);
					msgList.RemoveRange(0,i);
					msgList.AddRange(list);
				}
			}
            // Message i is drawn into row i. Each row is placed at the cursor, and the cursor then
            // drops by the row's content height plus 6. Example: from 64.5, with heights 30 and
            // 40, the rows sit at 64.5 and 28.5 and the cursor ends at -17.5. One row is filled
            // per frame.
            for (; index < RecMsgList.Count; ++index)
            {
                vo = RecMsgList[index];
                GameObject msg = msgList[index];
                msg.transform.localPosition = new Vector3(msg.transform.localPosition.x, nextPosY,0);
                msg.transform.localRotation = new Quaternion(0, 0, 0, 0);
                msg.transform.localScale = new Vector3(1f, 1f, 1f);
               
                ChatItem1 item1 = NGUITools.AddMissingComponent<ChatItem1>(msg);
                item1.UpdateData(vo);
                
                BoxCollider[] boxs = msg.GetComponentsInChildren<BoxCollider>(true);
                UILabel content = msg.transform.Find("content").GetComponent<UILabel>();
                
                magTotalHeight += content.GetWH().y;
                nextPosY = nextPosY - content.GetWH().y - 6f;// 间距
                yield return 0;
            }
            // Adds the panel's y to the final cursor and shifts the scroll content by the negative
            // of that sum, or by 37.5 more when only one message exists. Example: a panel y of 10
            // and a cursor of -17.5 give y = -7.5, a shift of +7.5, or 45 with one message.
            float y = MsgPannel.transform.localPosition.y + nextPosY;
            if (RecMsgList.Count == 1)
            {
                chat_scroll_view.MoveRelative(new Vector3(0, 37.5f - y, 0));
            }
            else
            {
                chat_scroll_view.MoveRelative(new Vector3(0, -y, 0));
            }

            // index now equals the message count, so this hides every pooled row that received no
            // message.
            for (int n = index; n < msgList.Count; ++n)
            {
                msgList[n].gameObject.SetActive_EX(false);
            }
        }

        /// <summary>
        /// A static handler used by the background, the chat button and plain content clicks. It
        /// closes all open views, logs a newbie step, then opens the full chat UI.
        /// </summary>
        public static void ChatOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            StatisLog.SendNewbieStep(10260);

            Singleton<ChatControl>.Instance.OpenChatUI(false);
        }

        /// <summary>
        /// Shows or hides the team and guild buttons to match membership, but never while a scene
        /// change is in progress. The grid is repositioned only if a button actually changed. Team
        /// membership here counts a non-zero TeamCopy teamId or any non-null MyTeamInfo, even one
        /// with an empty list.
        /// </summary>
        private void resetBtnSound()
        {
            bool resetGird = false;
            bool isOnTeam = Singleton<TeamCopyMode>.Instance.TeamInfo.teamId != 0 || Singleton<TeamMode>.Instance.MyTeamInfo != null;
            if (btn_sound2.gameObject.activeSelf != isOnTeam)
            {
                if (MapMode.Instance.IsChangingScene == false)
                {
                    btn_sound2.SetActive(isOnTeam);
                    resetGird = true;
                }
            }
            bool isOnGuild = com.game.vo.MeVo.instance.guildId != 0;
            if (btn_sound3.gameObject.activeSelf != isOnGuild)
            {
                if(MapMode.Instance.IsChangingScene == false)
                {
                    btn_sound3.SetActive(isOnGuild);
                    resetGird = true;
                }
            }
            if (resetGird)
            {
                soundGrid.Reposition();
            }
        }

        /// <summary>
        /// Passes the prompt view and label to ChatView.SoundUpdate each time it is called, then
        /// runs the base update.
        /// </summary>
        public void Updatehhhd()
        {
            Singleton<ChatView>.Instance.SoundUpdate(_soundBeginView, _soundBeginLabel);
            base.Update();
        }
    }
}
