/*
 * Runs a tabbed social window. One tab shows a friend, recent or blocked list with a private-chat
 * pane; the other is a mail page handled by MailView. An OpenView overload first sets curTalkVo
 * and CurTog. HandleAfterOpenView then forces the matching top toggle, and OnToggleSelected turns
 * on a sub-toggle, which rebuilds rows in updateFriendList and picks one in autoSelectFirstOne.
 * That choice fills the right pane through onFriendItemClick, showRightViewRoleInfo and ShowMsgs.
 * Model events reach DataUpdated while subscribed and rerun that path, and pooled rows carry their
 * role id as their GameObject name.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Friend;
using com.game;
using com.game.module;
using com.game.module.main;
using com.game.module.Mail;
using com.game.module.test;
using UnityEngine;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.sound;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Chat;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using Proto;
using SystemData = com.game.module.SystemData;

namespace Com.Game.Module.Friend
{
    /// <summary>
    /// Members used here but not declared here, such as quickReplyView, emotionPkgView,
    /// soundBeginView, soundBeginLabel, fdh and InitTopPanel, come from the ChatTopPanelView base.
    /// </summary>
    class FriendView : ChatTopPanelView<FriendView>
    {
        /// <summary>
        /// Records which top tab is current. None is set in HandleBeforeCloseView, and when
        /// HandleAfterOpenView finds None it picks the tab from unread state.
        /// </summary>
        enum TogType 
        {
            None,
            friendTog,
            mailTog
        }
        /// <summary>
        /// Pool of chat bubbles created by ShowMsgs. A full redraw clears it and destroys every
        /// child of MsgPannel. An incremental append reuses entries by msgIndex or adds new ones.
        /// </summary>
        public List<GameObject> msgList = new List<GameObject>();
        /// <summary>
        /// Set by the OpenView overloads and by OnToggleSelected, and read by HandleAfterOpenView
        /// and DataUpdated. Live chat updates are only drawn while it is friendTog.
        /// </summary>
        private TogType CurTog = TogType.None;
        List<GameObject> friendGoList;
        GameObject friendGridTemplete;
        GameObject selectGo;
        /// <summary>
        /// Owns the pooled list rows under friendGrid. itemList positions match the index passed to
        /// VisibleFriendItem, so row i always shows entry i of whichever list is on screen.
        /// </summary>
        ItemAsynCreater itemCreater;
        UIScrollView friendScrollView;
        UIGrid friendGrid;
        UIToggle togMyFriend;
        UIToggle togStranger;
        UIInput iptSearch;
        Button btn_Get;
        UILabel txtNone;
        Button btnSearch;
        Button btnBack;
        GameObject friendTips;
        GameObject rencentTips;
        GameObject noneGo;
        GameObject applyTips;
        GameObject mailTips;

        UIPanel MsgPannel;
        /// <summary>
        /// X of bubbles from the other player; the player's own bubbles use the negated value,
        /// +360.
        /// </summary>
        float nextPosX = -360f;
        /// <summary>
        /// Y at which ShowMsgs places the first element after a full redraw.
        /// </summary>
        float startPosY = 141f;
        /// <summary>
        /// Fixed vertical step that ShowMsgs gives every message bubble, whatever its content.
        /// </summary>
        int lastPosY = 135;
        GameObject rightGo;
        GameObject msgTemplateLeft;
        GameObject msgTemplateRight;
        GameObject timeTemplate;
        UIScrollView chatScrollView;
        UISprite headIcon;
        UILabel txtLv;
        UILabel txtName;
        UILabel txtIntimate;

        Button btnFriendAdd;
        Button btnFriendDelete;
        Button btnHead;
        Button btnIntimate;
        UIPanel FriendTipsPanel;

        GameObject hhhd_mail;
        UIToggle friendTog;
        UIToggle mailTog;
        UIToggle addTog;
        GameObject friendGo;

        Button btn_send;
        Button btn_biaoqing;
        Button btn_sound;
        Button btn_keyboard;
        Button btn_record;
        public UIInput msgInput;

        ulong roleId;
        AddFriendView addFriendView;
        UILabel rightLvl;
        UILabel rightReborn;
        GameObject rightNoReborn;
        HeadSpriteIcon headIconImg;
        /// <summary>
        /// When true, the list shows FriendMode.searchResultList, the back button is visible and
        /// the right pane is hidden.
        /// </summary>
        bool isSearching;
        UIToggle tog_friend;
        UIToggle tog_rencent;
        UIToggle tog_shield;

        /// <summary>
        /// Conversation requested by OpenView(ChatBasicInfoReqMsg_10_10). While it is non-null,
        /// autoSelectFirstOne and onBtnBackClick jump to its row, and updateFriendList moves it to
        /// the front of the stranger list. onFriendItemClick consumes it and CloseView clears it.
        /// </summary>
        public TalkVo issiliaoopen;

        public override string url
        {
            get
            {
                return "UI/Friend/FriendView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool IsHideMainView
        {
            get
            {
                return true;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        public override bool isFastestAssetBundleLoad
        {
            get
            {
                return false;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get { return 200; }
        }

        UILabel txtTitle;
        /// <summary>
        /// Id of the newest vp_Timer scheduled by setTogValueTrue or OpenAdd. Only this last id is
        /// cancelled in HandleBeforeCloseView.
        /// </summary>
        private int VpTimeId;
        /// <summary>
        /// Resolves every child by path once and wires handlers. Templates are hidden so only
        /// clones appear. rightGo is switched on while the tips and chat panels are looked up, then
        /// off again, so the right pane starts hidden.
        /// </summary>
        protected override void Init()
        {
            txtTitle = FindInChild<UILabel>("title/label");
            addFriendView = new AddFriendView();
            // MailView is given this view's "mail" child as its root, so the mail tab lives inside
            // this hierarchy.
            MailView.Instance.gameObject = FindChild("mail");

            friendTog = FindInChild<UIToggle>("toggles/ckb_friend");
            // Neither top tab starts on. HandleAfterOpenView chooses which one to force on.
            friendTog.startsActive = false;
            mailTog = FindInChild<UIToggle>("toggles/ckb_mail");
            mailTog.startsActive = false;
            hhhd_mail = mailTog.FindChild("hhhd");
            addTog = FindInChild<UIToggle>("toggles/ckb_add");

            tog_friend = FindInChild<UIToggle>("friend/func/ckb_friend");
            tog_rencent = FindInChild<UIToggle>("friend/func/ckb_recent");
            tog_shield = FindInChild<UIToggle>("friend/func/ckb_shield");
            // All three sub-tabs share one handler, which tells them apart through
            // UIToggle.current.
            tog_friend.onStateChange = tog_rencent.onStateChange = tog_shield.onStateChange = OnFuncStateChange;

            // Both top tabs share OnToggleSelected in the same way.
            friendTog.onStateChange = mailTog.onStateChange = OnToggleSelected;

            friendGo = FindChild("friend");

            FindInChild<Button>("btn_close").onClick = ( go =>
            {
                CloseView(); 
            });

            friendGoList = new List<GameObject>();

            selectGo = FindChild("friend/left/select");
            selectGo.SetActive(false);
            friendGrid = FindInChild<UIGrid>("friend/left/ScrollView/Grid");
            friendGridTemplete = FindChild("friend/left/ScrollView/Grid/1");
            // The row template stays hidden; its icon atlas is set here, before any row is created
            // from it.
            friendGridTemplete.SetActive(false);
            NGUITools.FindInChild<UISprite>(friendGridTemplete,"head/icon").atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
            NGUITools.FindChild(friendGridTemplete,"head/icon");
            // Rows are created under the grid from the hidden template, with the grid object as
            // parent.
            itemCreater = NGUITools.AddMissingComponent<ItemAsynCreater>(friendGrid.gameObject);
            itemCreater.interval = 5;
            itemCreater.parent = friendGrid.gameObject;
            itemCreater.itemTemplete = friendGridTemplete;

            friendScrollView = FindInChild<UIScrollView>("friend/left/ScrollView");
            togMyFriend = FindInChild<UIToggle>("friend/left/btn_my_friend");
            togStranger = FindInChild<UIToggle>("friend/left/btn_stranger");

            iptSearch = FindInChild<UIInput>("friend/left/txt_found");
            // Names longer than 7 characters are cut off by the input. onBtnSearchClick also
            // rejects names shorter than 2.
            iptSearch.characterLimit = 7;
            iptSearch.defaultText = LanguageManager.GetWord("PrivateChatView_100");
            // Every edit runs LimitSpecialChar, so clearing the box leaves search mode.
            iptSearch.onChange.Add(new EventDelegate(LimitSpecialChar));
            btn_Get = FindInChild<Button>("friend/left/btn_Get");
            // Bulk claim sends Request_7_24 with role id 0 and mode 1, the same mode a row sends
            // when its vigourStatus is 1. CanUseGet enables this button.
            btn_Get.onClick = (go) => FriendControl.Instance.Request_7_24(0, 1);
            btnSearch = FindInChild<Button>("friend/left/btn_search");
            btnSearch.onClick = onBtnSearchClick;
            btnBack = FindInChild<Button>("friend/left/btn_back");
            btnBack.onClick = onBtnBackClick;
            // Unread dot on the friend tab; Update refreshes it every frame from
            // PrivateChatMode.haveUnReadMsg.
            friendTips = NGUITools.FindChild(friendTog.gameObject, "hhhd");
            friendTips.SetActive(false);
            noneGo = FindChild("friend/left/none");
            noneGo.SetActive(false);
            txtNone = FindInChild<UILabel>("friend/left/none/label");

            rightGo = FindChild("friend/right");
            rightGo.SetActive(true);
            FriendTipsPanel = FindInChild<UIPanel>("friend/right/FriendTipsPanel");
            // The friend-request accept/refuse panel starts hidden; its buttons act on curTalkVo.
            NGUITools.SetActive(FriendTipsPanel, false);
            NGUITools.FindInChild<Button>(FriendTipsPanel.gameObject, "btn_accept").onClick = onBtnFriendAccept;
            NGUITools.FindInChild<Button>(FriendTipsPanel.gameObject, "btn_refuse").onClick = onBtnFriendRefuse;
            //right
            MsgPannel = FindInChild<UIPanel>("friend/right/TXT");
            chatScrollView = FindInChild<UIScrollView>("friend/right/TXT");
            rightGo.SetActive(false);
            headIcon = FindInChild<UISprite>("friend/right/head/icon");
            headIconImg = NGUITools.AddMissingComponent<HeadSpriteIcon>(FindChild("friend/right/head/icon"));
            txtName = FindInChild<UILabel>("friend/right/name");
            txtLv = FindInChild<UILabel>("friend/right/lvl");
            txtIntimate = FindInChild<UILabel>("friend/right/intimate");
            btnIntimate = FindInChild<Button>("friend/right/btnIntimate");
            btnFriendDelete = FindInChild<Button>("friend/right/btn_friend_delete");
            btnFriendAdd = FindInChild<Button>("friend/right/btn_friend_add");
            // Opens the rules window with a language key and rule id 113.
            btnIntimate.onClick = (go1) =>
            {

                RulesView.instance.ShowWindow(LanguageManager.GetWord("PrivateChatView_200"), 113, null);
            };
            btnHead = FindInChild<Button>("friend/right/head");
            btnFriendDelete.onClick = onBtnFriendDeleteClick;
            btnFriendAdd.onClick = onBtnFriendAddClick;
            btnHead.onClick = onBtnHeadClick;
            btn_send = FindInChild<Button>("friend/right/bottom/btn_send");
            btn_send.onClick = SendMsgOnClick;
            btn_biaoqing = FindInChild<Button>("friend/right/bottom/btn_biaoqing");
            btn_biaoqing.onClick = EmotionFuncOnClick;
            msgInput = FindInChild<UIInput>("friend/right/bottom/inp_msg");
            // 30-character limit on chat text; EmotionOnClick keeps appended emotion codes within
            // it.
            msgInput.characterLimit = 30;

            var btnQuickMsg = FindInChild<Button>("friend/right/bottom/inp_msg/btn_reply");
            btnQuickMsg.onClick = BtnQuickReplyOnClick;

            btn_sound = FindInChild<Button>("friend/right/bottom/btn_sound");
            // Press and drag on the voice button go to ChatView's recorder with the private-chat
            // type. The base's soundBeginView and soundBeginLabel show the feedback.
            btn_sound.onPress = (obj, state) =>
            {
                ChatView.Instance.RecordOnPress(obj, state, soundBeginView, soundBeginLabel, ChatType.SiLiao);
            };
            btn_sound.onDrag = (obj, dis) =>
            {
                ChatView.Instance.RecordOnDrag(obj, dis,soundBeginLabel);
            };
            btn_keyboard = FindInChild<Button>("friend/right/bottom/btn_keyboard");
            btn_record = FindInChild<Button>("friend/right/bottom/btn_sound_press");
            btn_record.gameObject.SetActive(false);
            btn_keyboard.gameObject.SetActive(false);
            // The keyboard button returns to text mode. It and the press-to-record button start
            // hidden.
            btn_keyboard.onClick = delegate(GameObject go)
            {
                msgInput.gameObject.SetActive(true);
                btn_sound.gameObject.SetActive(true);
                btn_keyboard.gameObject.SetActive(false);
                btn_record.gameObject.SetActive(false);
            };
            // Bubble and time templates stay hidden and are only cloned by ShowMsgs. Left is for
            // the other player and right for the player's own messages.
            msgTemplateLeft = FindChild("friend/right/zy");
            msgTemplateRight = FindChild("friend/right/zy2");
            timeTemplate = FindChild("friend/right/time");
            msgTemplateLeft.SetActive(false);
            msgTemplateRight.SetActive(false);
            timeTemplate.SetActive(false);
            // Both bubble templates get the shared icon atlas so cloned bubbles can show head
            // icons.
            var meIconImg = NGUITools.FindInChild<UISprite>(msgTemplateRight, "head/icon");
            var iconAtlas = AtlasManager.Instance.GetAtlas("CommonIcon");
            NGUITools.FindInChild<UISprite>(msgTemplateLeft, "head/icon").atlas = iconAtlas;
            meIconImg.atlas = iconAtlas;
        }
  

        /// <summary>
        /// Reacts only when a sub-tab turns on. Each branch leaves search mode and rebuilds the
        /// list, and updateFriendList reads which toggle is on to pick the data source.
        /// autoSelectFirstOne then selects a row in the new list.
        /// </summary>
        void OnFuncStateChange(bool b)
        {
            if (b)
            {
                if (UIToggle.current == tog_friend)
                {
                    updateFriendList();
                    autoSelectFirstOne();
                    setIsSearching(false);
                }
                else if (UIToggle.current == tog_rencent)
                {
                    updateFriendList();
                    autoSelectFirstOne();
                    setIsSearching(false);
                }
                else if (UIToggle.current == tog_shield)
                {
                    updateFriendList();
                    autoSelectFirstOne();
                    setIsSearching(false); 
                }
            }
        }

        /// <summary>
        /// Reacts only to a tab turning on. The friend tab chooses a sub-tab from the current
        /// conversation: dataType 2 or 3 opens recent, and 1 opens friends. With no conversation it
        /// uses unread state. When a conversation exists, its role info is redrawn.
        /// </summary>
        void OnToggleSelected(bool state)
        {
            if (state)
            {
                if (UIToggle.current == friendTog)
                {
                    CurTog = TogType.friendTog;
                    txtTitle.text = LanguageManager.GetWord("FriendView_200");
                    MailView.Instance.CloseView();
                    addFriendView.Hide();
                    friendGo.SetActive(true);

                    bool stop = false;
                    if (curTalkVo != null)
                    {
                        if (curTalkVo.dataType == 3 || curTalkVo.dataType == 2)
                        {
                            setTogValueTrue(tog_rencent, ref stop);                            
                        }
                        else if (curTalkVo.dataType == 1)
                        {
                            setTogValueTrue(tog_friend, ref stop);                         
                        }
                    }
                    else
                    {
                            // Recent is chosen only when strangers have unread messages and
                            // friends have none. When both have unread messages, the friend
                            // sub-tab wins.
                            if (PrivateChatMode.Instance.haveUnReadStrangerdMsg && !PrivateChatMode.Instance.haveUnReadFriendMsg)
                            {
                                setTogValueTrue(tog_rencent, ref stop);
                            }else
                            {
                                setTogValueTrue(tog_friend, ref stop);
                            }
                    }


                    if (!stop && curTalkVo != null)
                    {
                        showRightViewRoleInfo();
                    }
                }
                else if (UIToggle.current == mailTog)
                {
                    // The mail tab hands content to MailView and hides the friend section and the
                    // add view.
                    CurTog = TogType.mailTog;
                    txtTitle.text = LanguageManager.GetWord("FriendView_300");
                    MailView.Instance.OpenView();
                    friendGo.SetActive(false);
                    addFriendView.Hide();
                }
            }
        }

        void BtnQuickReplyOnClick(GameObject go)
        {
            // Toggles the base's quick reply panel on and off.
            quickReplyView.SetActive(!quickReplyView.activeSelf);
        }

        void EmotionFuncOnClick(GameObject go)
        {
            // Hides ChatView's panels through setGNViewVisible before toggling the emotion panel.
            ChatView.Instance.setGNViewVisible(false, false);
            emotionPkgView.SetActive(!emotionPkgView.activeSelf);
        }

        /// <summary>
        /// Wraps the chat entry and marks its role as the open conversation in PrivateChatMode.
        /// Only dataType 3 is added to the stranger list. This overload always calls OpenView, even
        /// when the view is already open.
        /// </summary>
        public void OpenView(ChatVo chatVo)
        {
            TalkVo tmp = new TalkVo(chatVo);
            PrivateChatMode.Instance.PrivChatOpenViewRoleId = tmp.roleId;
            if (tmp.dataType == 3)
            {
                PrivateChatMode.Instance.AddStranger(tmp);
            }
            curTalkVo = tmp;
            roleId = MeVo.instance.Id;
            CurTog = TogType.friendTog;
            OpenView();
        }

        /// <summary>
        /// Unlike the ChatVo overload, this adds dataType 2 or 3 to strangers and sets
        /// issiliaoopen, so its row is selected once the list is built. It also sets ChatView's
        /// target. When the view is already open, only this state changes here.
        /// </summary>
        public void OpenView(ChatBasicInfoReqMsg_10_10 data)
        { 
            TalkVo tmp = new TalkVo(data);
            PrivateChatMode.Instance.PrivChatOpenViewRoleId = tmp.roleId;
            if (tmp.dataType == 3 || tmp.dataType == 2)
            {
                PrivateChatMode.Instance.AddStranger(tmp);
            }
            curTalkVo = tmp;
            issiliaoopen = curTalkVo;
            ChatView.Instance.SetPrivateChatObject(data.roleName, data.roleId);
            CurTog = TogType.friendTog;
            if (!IsOpened)
                OpenView();
        }
        /// <summary>
        /// Marks the mail tab as the one to force on, opening the view if needed.
        /// </summary>
        public void OpenMailView()
        {
            CurTog = TogType.mailTog;
            if (!IsOpened)
                OpenView();
        }

        /// <summary>
        /// The sub-tab and mail toggles are forced off first, so turning a tab on later counts as a
        /// change and fires its handler. The player's head goes on the right template before any
        /// self bubble is cloned. Search mode is cleared, and then one top tab is forced on.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            
            InitTopPanel();

            FriendControl.Instance.SendRequestForNearByInfo();
            isdeletefriend = false;

            // optionCanBeNone is raised only for the assignment so the toggle may go off, then
            // restored so the user cannot clear it.
            tog_friend.optionCanBeNone = true;
            tog_friend.value = false;
            tog_friend.optionCanBeNone = false;
            mailTog.optionCanBeNone = true;
            mailTog.value = false;
            mailTog.optionCanBeNone = false;


            hhhd_mail.SetActive(MailMode.Instance.ShowTips);

            HeadSpriteIcon sprite = NGUITools.AddMissingComponent<HeadSpriteIcon>(NGUITools.FindChild(msgTemplateRight, "head/icon"));
            sprite.SetInfo(MeVo.instance.Id, MeVo.instance.job, MeVo.instance._changJobLevel, MeVo.instance.custom_icon, false, false, MeVo.instance.sex);

            setIsSearching(false);

            _needScrollView = true;

            // Priority: an explicitly requested tab, then unread private messages, then pending
            // mail tips. Otherwise CurTog is set and the friend tab is used.
            if (CurTog == TogType.friendTog) friendTog.ForceSetValueTrue();
            else if (CurTog == TogType.mailTog) mailTog.ForceSetValueTrue();
            else if (PrivateChatMode.Instance.haveUnReadMsg) friendTog.ForceSetValueTrue();
            else if (MailMode.Instance.ShowTips) mailTog.ForceSetValueTrue();
            else 
            { 
                CurTog = TogType.friendTog;
                friendTog.ForceSetValueTrue();
            }
        }

        /// <summary>
        /// If the toggle is already on, setting it again would not fire its handler, so the refresh
        /// runs here directly. Either way the value is set true 0.1 s later through vp_Timer. The
        /// timer id is kept so closing can cancel it.
        /// </summary>
        void setTogValueTrue(UIToggle tog, ref bool forceUpdate)
        {
            if (tog.value)
            {
                updateFriendList();
                autoSelectFirstOne();
                setIsSearching(false);
            }
            VpTimeId = vp_Timer.In(0.1f, delegate
             {
                 tog.value = true;
             }, null);
        }


        /// <summary>
        /// Clears the conversation and tab state, cancels the pending toggle timer so it cannot
        /// fire on a closed view, flushes the chat log with true, and closes the mail and add
        /// subviews.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            CurTog = TogType.None;
            vp_Timer.CancelById(VpTimeId);
            PrivateChatMode.Instance.PrivChatOpenViewRoleId = 0;
            curTalkVo = null;
            PrivateChatMode.Instance.CheckWriteChatLog(true);
            MailView.Instance.CloseView();
            addFriendView.Hide();
        }

        /// <summary>
        /// Subscriptions stay paired with CancelUpdateHandler; all three models share DataUpdated.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            PrivateChatMode.Instance.dataUpdated += DataUpdated;
            FriendMode.Instance.dataUpdated += DataUpdated;
            MailMode.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            PrivateChatMode.Instance.dataUpdated -= DataUpdated;
            FriendMode.Instance.dataUpdated -= DataUpdated;
            MailMode.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Dispatches by sender and code. Chat codes 100 and 101 draw messages only for the current
        /// conversation, on the friend tab, and when fdh holds. ShowMsgs(true) for 100 appends the
        /// last record, and 101 redraws everything. Both codes rebuild the list and reselect
        /// curTalkVo.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == PrivateChatMode.Instance)
            {
                if (code == 100 || code == 101)
                {
                    if (curTalkVo != null && 
                        curTalkVo.roleId == PrivateChatMode.Instance.PrivChatEventRoleId &&
                        CurTog == TogType.friendTog && fdh)
                    {
                        ShowMsgs(code == 100);
                        updateFriendList();
                        autoSelectFirstOne(curTalkVo);
                    }
                    else
                    {
                        updateFriendList();
                        autoSelectFirstOne(curTalkVo);
                    }
                }
                else if (code == PrivateChatMode.Instance.UPDATA_STANGER)
                {
                    setIsSearching(false);
                    updateFriendList();
                }
            }
            else if (sender == FriendMode.Instance)
            {
                // Code 1 rebuilds the list. After a confirmed delete, the first refresh whose
                // first row is active clears isdeletefriend instead of auto-selecting, so the
                // right pane stays hidden.
                if (code == 1)
                {
                    updateFriendList();
                    if (isdeletefriend && itemCreater.itemList[0].activeSelf)
                    {
                        isdeletefriend = false;
                    }
                    else
                    {
                        autoSelectFirstOne();
                    }
                }
                else if (code == 10)
                {
                    if(!isSearching)
                    {
                        updateFriendInfo();
                        CanUseGet();
                    }
                }
                else if (code == 6)
                {
                    setIsSearching(true);
                    updateFriendList();
                }
                else if (code == 9)
                {
                    if (tog_rencent.value)
                    {
                        updateFriendList();
                    }
                }
            }
            else if (sender == MailMode.Instance)
            {
                // Mail codes 2, 3, 5 and 6 only refresh the mail tab's dot.
                if (code == 3 || code == 2 || code == 5 || code == 6)
                {
                    hhhd_mail.SetActive(MailMode.Instance.ShowTips);
                }
            }
        }

        /// <summary>
        /// Entering search hides the right pane. Leaving it empties the search box, and the back
        /// button follows the flag.
        /// </summary>
        void setIsSearching(bool value)
        {
            isSearching = value;
            btnBack.SetActive(isSearching);
            if (isSearching)
            {
                rightGo.SetActive(false);
            }
            else
            {
                iptSearch.value = string.Empty;
            }
        }

        /// <summary>
        /// Staged reveal state for Update: while beginInit is true, rows from _beginIndex onward
        /// are switched on two at a time every 0.3 s. updateFriendList sets _beginIndex to the
        /// friend count.
        /// </summary>
        bool beginInit = false;
        float _beginTime = 0;
        int _beginIndex = 0;

        bool _needScrollView = false;

        /// <summary>
        /// Game time after which the chat log is next flushed, 15 s after the previous flush.
        /// </summary>
        float nextLogTime = 0f;
        float renStrangerTime;
        /// <summary>
        /// Server timestamp before which a new search is refused; onBtnSearchClick sets it to now +
        /// 3.
        /// </summary>
        int timeTemp;
        /// <summary>
        /// Set when a delete is confirmed and cleared on open or by DataUpdated. While set,
        /// updateFriendList keeps the friend list's scroll position and the next refresh skips
        /// auto-selection.
        /// </summary>
        bool isdeletefriend;
        /// <summary>
        /// Last clicked row; a confirmed delete turns its toggle off.
        /// </summary>
        GameObject deleteObj;
        ulong deleteroleId;
        TalkVo curTalkVo;
        float nextPosY;
        float magTotalHeight;
        int msgIndex;
        int lastTime;

        /// <summary>
        /// Every frame it drives ChatView's recording UI and the unread dot. Example of the staged
        /// reveal with 5 friends and _beginIndex 2: one tick shows rows 2 and 3, and the next shows
        /// row 4 and then stops because the index reaches 5.
        /// </summary>
        public override void Update()
        {
            ChatView.Instance.Update(soundBeginView, soundBeginLabel);
            friendTips.SetActive(PrivateChatMode.Instance.haveUnReadMsg);
            if (beginInit && Time.time - _beginTime > 0.3f)
            {
                _beginTime = Time.time;
                List<PCustomDataType.PRelationInfo> list = FriendMode.Instance.friendsList;
                if (list == null)
                {
                    beginInit = false;
                    return;
                }
                int count = list.Count;
                if (count <= _beginIndex)
                {
                    beginInit = false;
                    return;
                }
                itemCreater.itemList[_beginIndex++].gameObject.SetActive(true);
                if (count <= _beginIndex)
                {
                    beginInit = false;
                    return;
                }
                itemCreater.itemList[_beginIndex++].gameObject.SetActive(true);
            }

            // Flushes pending private chat log to storage at most every 15 s.
            if (Time.time > nextLogTime)
            {
                nextLogTime = Time.time + 15;
                PrivateChatMode.Instance.CheckWriteChatLog();
            }
        }

        /// <summary>
        /// Walks active rows, reads each row's name back as a role id and fetches fresh friend
        /// data. When the row is the open conversation, curTalkVo and the right pane are rebuilt.
        /// Rows with no friend record, such as strangers, are left as they are.
        /// </summary>
        private void updateFriendInfo()
        {
            for (int cpi = 0; cpi < itemCreater.itemList.Count; cpi++)
            {
                if(itemCreater.itemList[cpi].activeSelf)
                {
                    PCustomDataType.PRelationInfo pri = FriendMode.Instance.findFriend(ulong.Parse(itemCreater.itemList[cpi].name));
                    if (pri != null)
                    {
                        if (curTalkVo != null && pri.roleId == curTalkVo.roleId)
                        {
                            curTalkVo = new TalkVo(pri);
                            showRightViewRoleInfo();
                        }
                        VisibleFriendItem(new TalkVo(pri), cpi, true);
                    }
                }
            }
        }

        /// <summary>
        /// 检查是否有可领取的好友体力，以启用批量领取按钮
        /// </summary>
        public void CanUseGet()
        {
            // Stops at the first friend with vigourStatus 1. A null list disables the button
            // outright, and an empty list takes the disabled grey style.
            bool t = false;
            List<PCustomDataType.PRelationInfo> friendData = FriendMode.Instance.friendsList;
            if (friendData == null)
            {
                btn_Get.isEnabled = false;
                return;
            }
            for (int i = 0; i < friendData.Count; i++)
            {
                PCustomDataType.PRelationInfo pri = friendData[i];
                if (!t)
                {
                    if (pri.vigourStatus == 1)
                    {
                        t = true;
                        break;
                    }
                }
            }

            // The enabled and disabled states differ in label outline colour and background sprite
            // as well as in isEnabled.
            if (t)
            {
                btn_Get.isEnabled = true;
                btn_Get.label.effectColor = new Color(0.67843137254902f, 0.35294117647059f, 0);
                btn_Get.background.spriteName = "diban_5";
            }
            else
            {
                btn_Get.isEnabled = false;
                btn_Get.label.effectColor = new Color(0.24705882352941f, 0.24313725490196f, 0.23921568627451f);
                btn_Get.background.spriteName = "diban_11";
            }
        }

        /// <summary>
        /// Hides every pooled row, then re-shows rows by index from one source. Search results win;
        /// otherwise the friends, recent or blocked list is used, depending on which sub-tab is on.
        /// Friends and strangers are sorted in place with FriendSortFunc, so the model's own lists
        /// are reordered.
        /// </summary>
        public void updateFriendList()
        {
            noneGo.SetActive(false);
            clearFriendList();
            CanUseGet();
            int index = 0;
            int count = 0;
            if (!isSearching)
            {
                if (tog_friend.value)
                {
                    var list = FriendMode.Instance.friendsList;
                    if (list == null)
                        return;
                    list.Sort(PrivateChatMode.Instance.FriendSortFunc);
                    int totalCount = list.Count;
                    // val equals totalCount, so index < val holds for every friend and every row
                    // is shown at once.
                    int val = totalCount;
                    _beginIndex = val;
                    index = 0;
                    for (; index < totalCount; index++)
                    {
                        count++;
                        PCustomDataType.PRelationInfo info = list[index];
                        VisibleFriendItem(new TalkVo(info), index, index < val);
                    }
                    noneGo.SetActive(list.Count <= 0);
                    txtNone.text = LanguageManager.GetWord("PrivateChatView_300");
                }
                else if (tog_rencent.value)
                {
                    int i = 0;
                    PrivateChatMode.Instance.StrangerList.Sort(PrivateChatMode.Instance.FriendSortFunc);
                    // After sorting, the requested conversation is moved to index 0 of the model's
                    // StrangerList so its row comes first.
                    if (FriendView.Instance.issiliaoopen != null && FriendView.Instance.issiliaoopen.roleId != 0)
                    {
                        var item = PrivateChatMode.Instance.StrangerList.Find(o => o.roleId == FriendView.Instance.issiliaoopen.roleId);
                        if (item != null)
                        {
                            PrivateChatMode.Instance.StrangerList.Remove(item);
                            PrivateChatMode.Instance.StrangerList.Insert(0, item);
                        }
                    }

                    index = 0;
                    for (; index < PrivateChatMode.Instance.StrangerList.Count; index++)
                    {
                        count++;
                        VisibleFriendItem(new TalkVo(PrivateChatMode.Instance.StrangerList[index]), i++, true);
                    }
                    noneGo.SetActive(i <= 0);
                    txtNone.text = LanguageManager.GetWord("PrivateChatView_400");
                    for (int j = 0; j < itemCreater.itemList.Count; j++)
                    {
                        if (j >= PrivateChatMode.Instance.StrangerList.Count)
                        {
                            itemCreater.itemList[j].SetActive(false);
                        }
                    }
                }
                else
                {
                    int i = 0;
                    for (index = 0; index < FriendMode.Instance.blacksList.Count; index++)
                    {
                        count++;
                        VisibleFriendItem(new TalkVo(FriendMode.Instance.blacksList[index]), i++, true);
                    }
                    // The none label is always shown for the blocked tab. Its text uses one
                    // language key when the list is empty and another when it is not.
                    noneGo.SetActive(true);
                    txtNone.text = FriendMode.Instance.blacksList.Count == 0 ? LanguageManager.GetWord("PrivateChatView_400") : LanguageManager.GetWord("PrivateChatView_1800");
                    for (int j = 0; j < itemCreater.itemList.Count; j++)
                    {
                        if (j >= FriendMode.Instance.blacksList.Count)
                        {
                            itemCreater.itemList[j].SetActive(false);
                        }
                    }
                }
            }
            else
            {
                // Search results always use row indexes from 0, replacing whatever the rows showed
                // before.
                List<PCustomDataType.PRelationNear> searchList = FriendMode.Instance.searchResultList;
                for (int i = 0; i < searchList.Count; i++)
                {
                    count++;
                    VisibleFriendItem(new TalkVo(searchList[i]), i, true);
                }
                noneGo.SetActive(searchList.Count <= 0);
                txtNone.text = LanguageManager.GetWord("PrivateChatView_500");

            }
            // The scroll bar value is read before Reposition. After a delete on the friend tab,
            // the view is reset and the old value restored when more than 3 friends remain, so the
            // list does not jump to the top. Otherwise it always resets to the top.
            float scrollProgress = friendScrollView.GetComponent<UIScrollBar>().value;
            friendGrid.Reposition();
            if (isdeletefriend)
            {
                if (friendTog.value)
                {
                    friendScrollView.ResetPosition();
                    if (FriendMode.Instance.friendsList.Count > 3)
                    {
                        friendScrollView.GetComponent<UIScrollBar>().value = scrollProgress;
                    }
                }
            }
            else
            {
                friendScrollView.ResetPosition();
            }
        }

        /// <summary>
        /// When index is past the pool, a row is created instead of filled. The first 10 are made
        /// at once and later ones asynchronously. The ItemInfo sent to FriendItem.SetInfo carries
        /// the data, search flag and tab (1 friend, 2 recent, 3 blocked). Otherwise the existing
        /// row is refilled, and its name becomes the role id used by every lookup.
        /// </summary>
        void VisibleFriendItem(TalkVo data, int index, bool active)
        {
            if (index >= itemCreater.itemList.Count)
            {
                ItemInfo info = new ItemInfo();
                info.isSearching = isSearching;
                info.taskVo = data;
                if (tog_friend.value) info.currentToggle =1;
                else if (tog_rencent.value) info.currentToggle = 2;
                else if (tog_shield.value) info.currentToggle = 3;
                if (index < 10)
                {
                    itemCreater.Add<FriendItem>(OnItemCreateComplete, info);
                }
                else
                {
                    itemCreater.AddAsyn<FriendItem>(OnItemCreateComplete, info);
                }
                return;
            }

            GameObject go = itemCreater.itemList[index];
            go.gameObject.SetActive(active);
            go.name = data.roleId.ToString();
            // The row's dot shows whether this role has unread private messages.
            NGUITools.FindChild(go, "hhhd").SetActive(PrivateChatMode.Instance.checkMsgUnRead(data.roleId));
            UILabel txtName = NGUITools.FindInChild<UILabel>(go, "name");
            UILabel desc = NGUITools.FindInChild<UILabel>(go, "desc");
            UISprite headIcon = NGUITools.FindInChild<UISprite>(go, "head/icon");
            UITexture headIconGray = NGUITools.FindInChild<UITexture>(go, "head/icon");
            UILabel lvl = NGUITools.FindInChild<UILabel>(go, "lvl");
            Button btnHead = NGUITools.FindInChild<Button>(go, "btn");
            Button btnDel = NGUITools.FindInChild<Button>(go, "btn_unBind");
            var btnHeadIconSp = NGUITools.FindInChild<UISprite>(go, "btn/icon");
            // GetLevelString returns several strings; only the first is shown.
            lvl.text = VoUtils.GetLevelString(data.lvl)[0];
            bool isOnline = data.isOnline;
            txtName.text = data.name;
            headIcon.IsGray = !isOnline;
            // Offline players get the grey circle shader and IsGray; online players get the plain
            // circle shader.
            if (!isOnline)
            {
                headIconGray.shader = Shader.Find("Unlit/Sprite-CircleGray");
            }
            else
            {
                headIconGray.shader = Shader.Find("Unlit/Sprite-Circle");
            }
            HeadSpriteIcon headsprite = NGUITools.AddMissingComponent<HeadSpriteIcon>(NGUITools.FindChild(go, "head/icon"));
            headsprite.SetInfo(data.roleId, data.job, data.returnLvl, data.customIcon, false, false, data.sex);
            // The click lambdas below capture this local and txtName, so each reused row's buttons
            // act on the role it now shows.
            ulong roleId = data.roleId;
            // Button roles by mode: search makes the head button send a friend request and hides
            // the side button. Friends get a side block button, and the head button follows
            // vigourStatus. Recent gets block on both, and blocked gets unblock on both.
            if (isSearching)
            {
                btnHeadIconSp.atlas = AtlasManager.Instance.GetAtlas("common");
                btnHeadIconSp.spriteName = "icon_jhy";
                btnHead.onClick = o =>
                {
                    FriendControl.Instance.SendFriendAskInfo(roleId);
                };
                ExtendUtils.SetActive_EX(btnDel.gameObject, false);
            }
            else if (tog_friend.value)
            {
                ExtendUtils.SetActive_EX(btnDel.gameObject, true);
                btnDel.label.text = "屏蔽";
                btnDel.onClick = o =>
                {
                    ChatMode.Instance.SendBlockPlayer(roleId, txtName.text,true);
                };
                // vigourStatus 1 sends Request_7_24 mode 1 and 2 sends mode 2, each with its own
                // icon. Any other status gets a no-op handler.
                if (data.vigourStatus == 1)
                {
                    btnHeadIconSp.atlas = AtlasManager.Instance.GetAtlas("common");
                    btnHeadIconSp.spriteName = "icon_djingli";
                    btnHead.onClick = o =>
                    {
                        FriendControl.Instance.Request_7_24(roleId, 1);
                    };
                }
                else if (data.vigourStatus == 2)
                {
                    btnHeadIconSp.atlas = AtlasManager.Instance.GetAtlas("common");
                    btnHeadIconSp.spriteName = "icon_zjingli";
                    btnHead.onClick = o =>
                    {
                        FriendControl.Instance.Request_7_24(roleId, 2);
                    };
                }
                else
                {
                    btnHeadIconSp.atlas = AtlasManager.Instance.GetAtlas("common");
                    btnHeadIconSp.spriteName = "icon_wjingli";
                    // An empty handler is still assigned because rows are reused, and a handler
                    // left from a previous entry would otherwise remain.
                    btnHead.onClick = o =>
                    {
                    };
                }
            }
			else if (tog_rencent.value)
            {
                btnHeadIconSp.atlas = AtlasManager.Instance.GetAtlas("common");
                btnHeadIconSp.spriteName = "icon_pbhy";
                btnHead.onClick = o =>
                {
                    ChatMode.Instance.SendBlockPlayer(roleId, txtName.text, true);
                };
                ExtendUtils.SetActive_EX(btnDel.gameObject, true);
                btnDel.label.text = "屏蔽";
                btnDel.onClick = o =>
                {
                    ChatMode.Instance.SendBlockPlayer(roleId, txtName.text, true);
                };
            }
            else
            {
                btnHeadIconSp.atlas = AtlasManager.Instance.GetAtlas("common");
                btnHeadIconSp.spriteName = "icon_ycpb";
                btnHead.onClick = o =>
                {
                    ChatMode.Instance.SendRemoveBlockPlayer(roleId,true);
                };

                ExtendUtils.SetActive_EX(btnDel.gameObject, true);
                btnDel.label.text = "移除";
                btnDel.onClick = o =>
                {
                    ChatMode.Instance.SendRemoveBlockPlayer(roleId,true);
                };
            }

            // dataType 1 and 3 show fight power through different language keys, or a fixed text
            // while searching. Type 2 has fixed text, and any other type clears the line.
            switch (data.dataType)
            {
                case 1:
                    if (isSearching)
                    {
                        desc.text = LanguageManager.GetWord("PrivateChatView_600");
                    }
                    else
                    {
                        string str = string.Format(LanguageManager.GetWord("PrivateChatView_700"), VoUtils.GetStringValue(data.fightpoint));
                        desc.text = str;
                    }
                    break;
                case 2:
                    desc.text = LanguageManager.GetWord("PrivateChatView_800");
                    break;
                case 3:
                    if (isSearching)
                    {
                        desc.text = LanguageManager.GetWord("PrivateChatView_900");
                    }
                    else
                    {
                        string str = string.Format(LanguageManager.GetWord("PrivateChatView_1000"), VoUtils.GetStringValue(data.fightpoint));
                        desc.text = str;
                    }
                    break;
                default:
                    desc.text = string.Empty;
                    break;
            }
        }

        /// <summary>
        /// Receives the ItemInfo passed through the creator and repositions the grid after each new
        /// row, including the asynchronous ones.
        /// </summary>
        private void OnItemCreateComplete(FriendItem item, object data)
        {
            ItemInfo info = data as ItemInfo;
            item.SetInfo(info);
            itemCreater.Reposition();
        }

        /// <summary>
        /// Rows are only hidden, never destroyed, so later refreshes reuse them by index.
        /// </summary>
        void clearFriendList()
        {
            foreach (GameObject item in itemCreater.itemList)
            {
                item.SetActive(false);
            }
        }

        /// <summary>
        /// A pending issiliaoopen takes priority and is used once, in place of the clicked row's
        /// own id, and that row's toggle is turned on. Otherwise the row's id is looked up in
        /// friends, applications, strangers, search results and blocked, in that order. If nothing
        /// matches, curTalkVo keeps its previous value.
        /// </summary>
        public void onFriendItemClick(GameObject go)
        {
            deleteObj = go;
            ulong roleId = Convert.ToUInt64(go.name);
            if (issiliaoopen != null)
            {
                curTalkVo = issiliaoopen;
                issiliaoopen = null;
                go.GetComponent<UIToggle>().value = true;
            }
            else
            {

                PCustomDataType.PRelationInfo pri = FriendMode.Instance.findFriend(roleId);
                if (pri != null)
                {
                    curTalkVo = new TalkVo(pri);
                }
                else
                {
                    PCustomDataType.PRelationApply papply = FriendMode.Instance.findApplyList(roleId);
                    if (papply != null)
                    {
                        curTalkVo = new TalkVo(papply);
                    }
                    else
                    {
                        PCustomDataType.PRelationInfo pris = PrivateChatMode.Instance.findStranger(roleId);
                        if (pris != null)
                        {
                            curTalkVo = new TalkVo(pris);
                        }
                        else
                        {
                            PCustomDataType.PRelationNear pris1 = FriendMode.Instance.findSearchResult(roleId);
                            if (pris1 != null)
                            {
                                curTalkVo = new TalkVo(pris1);
                            }
                            else
                            {
                                PCustomDataType.PRelationInfo pris2 = FriendMode.Instance.findBlacks(roleId);
                                if (pris2 != null)
                                {
                                    curTalkVo = new TalkVo(pris2);
                                }
                            }
                        }
                    }
                }
            }
            // The chat target, row dot and right pane all follow the resolved conversation. A row
            // picked from search results is also added to the strangers so it appears under
            // recent.
            ChatView.Instance.SetPrivateChatObject(curTalkVo.name, curTalkVo.roleId);
            NGUITools.FindChild(go, "hhhd").SetActive(false);
            showRightView();
            if (isSearching)
            {
                PrivateChatMode.Instance.AddStranger(curTalkVo);
            }
        }

        /// <summary>
        /// Acts only when friends or strangers exist and the first pooled row is visible; otherwise
        /// the right pane is hidden. Given a conversation, its row's toggle is turned on. A pending
        /// issiliaoopen row is clicked. Otherwise row 0 is selected and every other row's toggle is
        /// cleared.
        /// </summary>
        void autoSelectFirstOne(TalkVo curTalk = null)
        {
            if (FriendMode.Instance.friendsList.Count > 0 || PrivateChatMode.Instance.StrangerList.Count > 0)
            {
                if (itemCreater.itemList.Count > 0)
                {
                    if (itemCreater.itemList[0].activeSelf)
                    {
                        // If curTalk has no row in the list, nothing is selected and the right
                        // pane stays as it was.
                        if (curTalk != null)
                        {
                            foreach (var item in itemCreater.itemList)
                            {
                                if (item.name == curTalk.roleId.ToString())
                                {
                                    item.GetComponent<UIToggle>().value = true;
                                    return;
                                }
                            }
                        }
                        else if (issiliaoopen != null)
                        {
                            foreach (var item in itemCreater.itemList)
                            {
                                if (item.name == issiliaoopen.roleId.ToString())
                                {
                                    onFriendItemClick(item);
                                    return;
                                }
                            }
                        }
                        else
                        {
                            itemCreater.itemList[0].GetComponent<UIToggle>().value = true;
                            onFriendItemClick(itemCreater.itemList[0]);
                            for (int i = 0; i < itemCreater.itemList.Count; i++)
                            {
                                if (i > 0)
                                {
                                    UIToggle t = itemCreater.itemList[i].GetComponent<UIToggle>();
                                    t.optionCanBeNone = true;
                                    t.value = false;
                                    t.optionCanBeNone = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        rightGo.SetActive(false);
                    }
                }
                else
                {
                    rightGo.SetActive(false);
                }
            }
            else
            {
                rightGo.SetActive(false);
            }
        }
        /// <summary>
        /// Empty input is ignored and names under 2 characters get a message. A new search within 3
        /// s of the last one is refused with the seconds left. Example: a search at T sets timeTemp
        /// to T+3, and another at T+1 reports 2.
        /// </summary>
        void onBtnSearchClick(GameObject go)
        {
            string searchName = iptSearch.value;
            if (StringUtils.isEmpty(searchName)) return;
            if (searchName.Length < 2)
            {
                MessageManager.Show(LanguageManager.GetWord("FriendRecommendListView_400"), MessageManager.ShowType.NORMAL);
                return;
            }
            if (timeTemp > 0 && timeTemp - SystemData.ServerTime.Instance.Timestamp > 0)
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("FriendRecommendListView_500"), timeTemp - SystemData.ServerTime.Instance.Timestamp), MessageManager.ShowType.NORMAL);
            }else
            {

            FriendControl.Instance.SendRequestForSearchRole(searchName);
                timeTemp = SystemData.ServerTime.Instance.Timestamp + 3;
        }
        }
        /// <summary>
        /// Leaves search and rebuilds. With no pending conversation it selects the first row, but
        /// only while the view's object exists. Otherwise it clicks the pending conversation's row.
        /// </summary>
        void onBtnBackClick(GameObject go)
        {
            setIsSearching(false);
            bool update = true;
            if (issiliaoopen != null)
            {
                update = false;
            }
            updateFriendList();
            if (update)
            {
                if (gameObject != null)
                {
                    autoSelectFirstOne();
                }
            }
            else
            {
                if (issiliaoopen != null)
                {
                    foreach (var item in itemCreater.itemList)
                    {
                        if (item.name == issiliaoopen.roleId.ToString())
                        {
                            onFriendItemClick(item);
                            return;
                        }
                    }
                }
            }
        }

        void onBtnHeadClick(GameObject go)
        {
            // ChatMode decides whether interaction is allowed before another player's info opens.
            if (!ChatMode.Instance.CheckCanInteractive(true))
                return;
            OtherInfoView.Instance.OpenView(curTalkVo.roleId);
        }

        void onBtnFriendAccept(GameObject go)
        {
            // Accept, refuse and add all act on the open conversation's role id.
            FriendControl.Instance.ReplyFriendAskInfo(curTalkVo.roleId, true);
        }

        void onBtnFriendRefuse(GameObject go)
        {
            FriendControl.Instance.ReplyFriendAskInfo(curTalkVo.roleId, false);
        }

        void onBtnFriendAddClick(GameObject go)
        {
            FriendControl.Instance.SendFriendAskInfo(curTalkVo.roleId);
        }

        /// <summary>
        /// The id is kept in deleteroleId because the confirm callback sets curTalkVo to null. On
        /// confirm, isdeletefriend is set first so the following list refresh skips auto-selection.
        /// The right pane is hidden and the clicked row deselected before the delete is sent.
        /// </summary>
        void onBtnFriendDeleteClick(GameObject go)
        {
            deleteroleId = curTalkVo.roleId;
            ConfirmMgr.Instance.ShowSelectOneAlertDelay(3,string.Format(LanguageManager.GetWord("OtherPropertyView_1900"), curTalkVo.name), "SELECT_ONE", () =>
            {
                isdeletefriend = true;
                rightGo.SetActive(false);
                deleteObj.GetComponent<UIToggle>().optionCanBeNone = true;
                deleteObj.GetComponent<UIToggle>().value = false;
                deleteObj.GetComponent<UIToggle>().optionCanBeNone = false;
                FriendControl.Instance.SendDeleteFriendInfo(deleteroleId);
                curTalkVo = null;
            }, string.Empty, null,string.Empty);
        }

        /// <summary>
        /// The blocked tab never shows the chat pane. Other tabs show the role info and redraw all
        /// messages.
        /// </summary>
        void showRightView()
        {
            if (!tog_shield.value)
            {
                rightGo.SetActive(true);
                showRightViewRoleInfo();
                ShowMsgs();
            }
            else
            {
                rightGo.SetActive(false);
            }

        }
        /// <summary>
        /// Also sets the left bubble template's head, so new bubbles from the other player show
        /// their icon. Being in the friend list overrides dataType to 1. Friends get the delete
        /// button and others the add button; neither shows for MeVo.loveId.
        /// </summary>
        void showRightViewRoleInfo()
        {
            txtName.text = curTalkVo.name;
            txtIntimate.text = curTalkVo.intimate.ToString();
            headIconImg.SetInfo(curTalkVo.roleId, curTalkVo.job, curTalkVo.returnLvl, curTalkVo.customIcon, false, false, curTalkVo.sex);
            txtLv.text = VoUtils.GetLevelString(curTalkVo.lvl)[0];
            HeadSpriteIcon headsprite = NGUITools.AddMissingComponent<HeadSpriteIcon>(NGUITools.FindChild(msgTemplateLeft, "head/icon"));
            headsprite.SetInfo(curTalkVo.roleId, curTalkVo.job, curTalkVo.returnLvl, curTalkVo.customIcon, false, false, curTalkVo.sex);
            var fpri = FriendMode.Instance.findFriend(curTalkVo.roleId);
            byte dataType = curTalkVo.dataType;
            if (fpri != null) dataType = 1;

            btnFriendAdd.SetActive((dataType != 1) && curTalkVo.roleId != MeVo.instance.loveId);
            btnFriendDelete.SetActive((dataType == 1) && curTalkVo.roleId != MeVo.instance.loveId);
        }

        /// <summary>
        /// A full redraw destroys every bubble and time label and resets the layout. The scroll
        /// view is moved to local y −34; for example, y 100 moves by −134. Read state is marked,
        /// and on append only the last record is laid out. A missing chat returns before anything
        /// is drawn.
        /// </summary>
        void ShowMsgs(bool isAddOne = false)
        {
            if (!isAddOne)
            {
                for (int index = MsgPannel.transform.childCount - 1; index >= 0; index--)
                {
                    UnityEngine.Object.Destroy(MsgPannel.transform.GetChild(index).gameObject);
                }
                msgList.Clear();
                lastTime = 0;
                magTotalHeight = 0f;
                msgIndex = 0;
                nextPosY = startPosY;
            }
            if (chatScrollView.transform != null)
            {
                try
                {
                    chatScrollView.MoveRelative(new Vector3(0f, -34f - chatScrollView.transform.localPosition.y, 0f));
                }
                catch (Exception)
                {
                }
            }
            GameObject o;
            var chat = PrivateChatMode.Instance.findPrivChat(curTalkVo.roleId);
            if (chat == null) return;
            PrivateChatMode.Instance.markMsgRead(chat);
            List<PrivChatRecord> list = new List<PrivChatRecord>();
            if (isAddOne && chat.contentList.Count > 0)
            {
                list.Add(chat.contentList[chat.contentList.Count - 1]);
            }
            else
            {
                list = chat.contentList;
            }
            float h = 0f;
            foreach (PrivChatRecord item in list)
            {
                ++msgIndex;
                // A time label is added before the first message and whenever a record is more
                // than 300 after the previous label. Each label takes 20 units and each message
                // takes lastPosY, 135.
                if (lastTime == 0 || item.time - lastTime > 300)
                {
                    GameObject os = NGUITools.AddChild(chatScrollView.gameObject, this.timeTemplate);
                    os.transform.localPosition = new Vector3(0f, nextPosY, 0f);
                    magTotalHeight += 20f;
                    nextPosY -= 20f;
                    lastTime = item.time;
                    os.SetActive(true);
                    os.GetComponent<UILabel>().text = TimeUtil.GetTimeYyyymmddHhmmss3((uint)lastTime);
                }
                // msgIndex is advanced before the check, so a bubble is created when the index
                // reaches the pool size and reused otherwise.
                if (msgIndex >= msgList.Count)
                {
                    o = NGUITools.AddChild(chatScrollView.gameObject, item.isSelf ? msgTemplateRight : msgTemplateLeft);
                    o.gameObject.SetActive(true);
                    o.transform.Find("content").GetComponent<UIWidgetContainer>().onClick = ChatView.Instance.ContentOnClick;
                    o.name = item.isSelf ? "friend/right" : "friend/left";
                    msgList.Add(o);
                }
                else
                {
                    o = msgList[msgIndex];
                }
                o.gameObject.SetActive(true);
                // Own messages sit at +360 and the other player's at −360.
                o.transform.localPosition = new Vector3(item.isSelf ? -nextPosX : nextPosX, nextPosY, 0f);
                ChatMode.Instance.setChatPrivateItem(o, item);
                HeadSpriteIcon headSprite = NGUITools.AddMissingComponent<HeadSpriteIcon>(NGUITools.FindChild(o, "head/icon"));
                if (item.isSelf)
                {
                    headSprite.SetInfo(MeVo.instance.Id, MeVo.instance.job, MeVo.instance._changJobLevel, MeVo.instance.custom_icon, false, false, MeVo.instance.sex);
                }
                else
                {
                    headSprite.SetInfo(curTalkVo.roleId, curTalkVo.job, 0, curTalkVo.customIcon, false, false, curTalkVo.sex);
                }
                h = lastPosY;
                magTotalHeight += h;
                nextPosY -= h;
            }
            // When total height exceeds the panel's clip height, every child is raised by the
            // overflow and scrolling is enabled; otherwise scrolling is disabled. Example: clip
            // 400 and total 425 shift by 25. On an append with total 1000, the overflow of 600 is
            // capped at one message, 135, because earlier children were already shifted.
            if (magTotalHeight - MsgPannel.clipRange.w > 0f)
            {
                float overflow;
                overflow = overflow = magTotalHeight - MsgPannel.clipRange.w;
                if (isAddOne && overflow > h)
                {
                    overflow = h;
                }
                nextPosY += overflow;
                for (int index = 0; index < MsgPannel.transform.childCount; ++index)
                {
                    Transform childTrans = MsgPannel.transform.GetChild(index);
                    Vector3 localPosition = childTrans.localPosition;
                    localPosition.y += overflow;
                    childTrans.localPosition = localPosition;
                }
                chatScrollView.enabled = true;
            }
            else
            {
                chatScrollView.enabled = false;
            }
        }

        /// <summary>
        /// Re-enables the audio listener if there is one. Trimmed empty text just clears the input.
        /// The text is filtered, the conversation moved up through AddStrangerSort, and then sent
        /// through ChatView. WaitingView then opens with a delay on the send button.
        /// </summary>
        void SendMsgOnClick(GameObject go)
        {
            var hud = SoundPlayer.GetAudioListener();
            if (hud != null)
                hud.enabled = true;

            var content = msgInput.value;
            content = content.Trim();
            if (string.Empty == content)
            {
                msgInput.value = string.Empty;
                return;
            }
            content = ChatView.Instance.FilterContent(content);

            ChatView.Instance.sendMessage.sendChatType = (byte)ChatType.SiLiao;//私聊（好友后陌生人）
            PrivateChatMode.Instance.AddStrangerSort(curTalkVo);
            ChatView.Instance.DoSend(content);
            WaitingView.Instance.DelayOpenView(btn_send);
        }

        /// <summary>
        /// Turns the add tab on after 0.04 s, storing the timer id in the same field as
        /// setTogValueTrue, so only the newest of the two can be cancelled on close.
        /// </summary>
        public void OpenAdd()
        {
            VpTimeId = vp_Timer.In(0.04f, delegate
             {
                 addTog.value = true;
             }, null);
        }

        /// <summary>
        /// Only an empty search label triggers anything: it acts like the back button, leaving
        /// search and rebuilding.
        /// </summary>
        void LimitSpecialChar()
        {
            if (iptSearch.label.text == string.Empty)
            {
                onBtnBackClick(null);
                return;
            }
        }

        protected override void OnQuickReply(string reply)
        {
            // The quick reply text replaces the whole input.
            msgInput.value = reply;
        }

        /// <summary>
        /// Closes the emotion panel and appends "/" plus the clicked object's name, only when the
        /// result stays within characterLimit. Example: 27 characters plus a 3-character code fits
        /// 30; one more character would be dropped silently.
        /// </summary>
        protected override void EmotionOnClick(GameObject go)
        {
            emotionPkgView.SetActive(false);
            string word = "/" + go.name;
            if (msgInput.value.Length + word.Length <= msgInput.characterLimit)
            {
                msgInput.value += word;
            }
        }

        /// <summary>
        /// Drops the pending conversation, closes through the base and then requests fresh friend
        /// info. BaseCloseView closes without those two steps.
        /// </summary>
        public override void CloseView()
        {
            issiliaoopen = null;
            base.CloseView();
            FriendControl.Instance.SendRequestForFriendInfo();
        }
        public void BaseCloseView()
        {
            base.CloseView();
        }
    }
}
