/*
 * Shows a compact panel with the newest ten messages of one ChatMode channel. Clicking its
 * background or plain text opens the full ChatView on that channel. OpenView stores the channel
 * before base.OpenView so that the ShowMsg call in the open hook reads it. ShowMsg rebuilds the
 * items through a GF loader, which calls OnChatItemShow for each item and OnCreateOver at the end.
 * Main-content updates from ChatMode trigger a rebuild, and closing restores the channel, layout
 * and scroll flags to their defaults.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.vo;
using com.game.Public.Message;

namespace Com.Game.Module.Chat
{
    [XLua.Hotfix(XLua.HotfixFlag.Stateless)]
    public class SigleChatSmallView : BaseView<SigleChatSmallView>
    {
        public override bool IsLazyUI
        {
            get
            {
                return true;
            }
        }

        private Button btn_sound;
        private Button btn_pop;
        private GameObject go_pop;
        private UISprite sp_bg;
        private UISprite sp_r;
        private GameObject temp_chat;
        private UIScrollView sv_;
        private UITable tab_;
        private Button btn_setting;
        private GameObject go_sound;

        protected override void Init()
        {
            base.Init();
            btn_sound = FindInChild<Button>("btn_sound");
            btn_pop = FindInChild<Button>("btn_pop");
            go_pop = FindChild("btn_pop/go_pop");
            sp_bg = FindInChild<UISprite>("sp_bg");
            sp_r = FindInChild<UISprite>("sp_r");
            temp_chat = FindChild("temp_chat");
            sv_ = FindInChild<UIScrollView>("list/sv_");
            tab_ = FindInChild<UITable>("list/sv_/tab_");
            btn_setting = FindInChild<Button>("btn_setting");
            go_sound = FindChild("go_sound");
        }

        protected override void AfterInit()
        {
            base.AfterInit();

            btn_pop.onClick = OnPopBtnClick;
            btn_setting.onClick = OnSettingBtnClick;
            btn_sound.onPress = OnSoundBtnClick;
            sp_bg.GetComponent<Button>().onClick = delegate (GameObject o)
             {
                 Singleton<ChatView>.Instance.OpenView(chatType);
             };
        }

        private ChatType chatType = ChatType.World;
        public void OpenView(ChatType chatType)
        {
            this.chatType = chatType;
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            go_sound.SetActive_EX(false);
            base.HandleAfterOpenView();
            ShowMsg();
            SetSVRect();
        }

        protected override void HandleBeforeCloseView()
        {
            // Resetting here makes the next open reset the scroll, use the small layout and show
            // the World channel.
            fristIndex = 0;
            isResetSV = true;
            isSmall = true;
            chatType = ChatType.World;
            base.HandleBeforeCloseView();
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<ChatMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ChatMode>.Instance.dataUpdated -= DataUpdated;
            base.CancelUpdateHandler();
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);

            if (code == Singleton<ChatMode>.Instance.UPDATE_MAIN_CHAT_CONTENT)
            {
                ShowMsg();
            }
        }

        //当前显示的聊天数据
        List<ChatVo> cacheChat;

        /// <summary>
        /// Stays true until the first build after opening finishes, so only that first ShowMsg
        /// resets the scroll; later refreshes keep the user's scroll position.
        /// </summary>
        private bool isResetSV = true;

        //上次加载完成后，第一个index
        private int fristIndex = 0;

        /// <summary>
        /// 显示数据
        /// </summary>
        private void ShowMsg()
        {
            if (isResetSV)
            {
                sv_._Reset_(Vector3.zero);
            }

            cacheChat = Singleton<ChatMode>.Instance.GetChatList(chatType);
            int count = cacheChat != null ? cacheChat.Count : 0;

            if (count > 10)
            {
                //超过10个长度 给最大10
                count = 10;
                // Offsets items onto the newest ten: with 25 messages fristIndex becomes 15, so
                // items 0 to 9 show entries 15 to 24. With 10 or fewer, the offset is left as it
                // was, which is 0 after a close.
                fristIndex = cacheChat.Count - 10;
            }

            tab_.gameObject.RecycleGFLoader();
            tab_.gameObject.BuildGFLoader(temp_chat, count, 0, 1, OnChatItemShow, OnCreateOver)
                .Boot(false);
        }

        private void OnChatItemShow(GameObject go, int index, int fristIndex, bool repistion)
        {
            // Uses the field this.fristIndex, not the parameter of the same name; an index past
            // the end of the list leaves the item untouched.
            ChatVo vo = cacheChat.Count > index + this.fristIndex ? cacheChat[index + this.fristIndex] : null;
            if (vo != null)
            {
                ChatItem1 item = go.AddMissingComponent<ChatItem1>();
                item.UpdateData(vo);

                go.transform.Find("content").GetComponent<UIWidgetContainer>().onClick = this.OnContentClick;
            }
        }

        private bool isSmall = true;
        private void SetSVRect()
        {
            UIPanel draggablePanel = sv_.GetComponent<UIPanel>();
            draggablePanel.clipSoftness = new Vector2(1, 1);

            if (isSmall)
            {
                sp_bg.height = 108;
                sp_r.height = 105;

                //向右 并修改朝向
                btn_pop.transform.localPosition = new Vector3(210, 50, 0) * 1.5f;
                btn_pop.FindChild("go_pop").transform.localEulerAngles = Vector3.forward * 270f;
                // Sizes are scaled by 1.5: here the clip becomes (231, 48, 465, 96) and the button
                // sits at (315, 75), with the arrow at 270 degrees. The large layout gives (231,
                // 150, 465, 300), (315, 276) and the opposite 90-degree arrow.
                draggablePanel.baseClipRegion = new Vector4(154, 32, 310, 64) * 1.5f;
            }
            else
            {
                sp_bg.height = 309;
                sp_r.height = 306;

                //向上
                btn_pop.transform.localPosition = new Vector3(210, 184, 0) * 1.5f;
                btn_pop.FindChild("go_pop").transform.localEulerAngles = Vector3.forward * 90f;
                draggablePanel.baseClipRegion = new Vector4(154, 100, 310, 200) * 1.5f;
            }
        }

        private void OnCreateOver()
        {
            // Clearing the flag here keeps later data updates from snapping the scroll back.
            isResetSV = false;
            //由于显示顺序不对，进行逆序
            List<Transform> list = new List<Transform>();

            foreach (Transform t in tab_.transform)
            {
                if (t.gameObject.activeSelf)
                {
                    list.Add(t);
                }
            }

            // Active children are gathered first so that no reordering happens while
            // tab_.transform is enumerated. Moving each one to the front in turn reverses them: A,
            // B, C ends as C, B, A, with inactive children left after them.
            foreach (Transform t in list)
            {
                t.SetAsFirstSibling();
            }

            tab_.Reposition();
        }

        private void OnPopBtnClick(GameObject go)
        {
            // Toggles the layout, then resets the scroll and lays out the items again for the new
            // clip size.
            isSmall = !isSmall;
            SetSVRect();
            sv_._Reset_(Vector3.zero);
            tab_.Reposition();
        }

        private void OnSettingBtnClick(GameObject go)
        { }

        private void OnSoundBtnClick(GameObject go, bool state)
        {
            // Guild voice needs a guild. The warning shows only on press and not on release, so
            // one tap gives one message.
            if (MeVo.instance.guildId == 0)
            {
                //未加入家族
                if (state)
                    MessageManager.Show("当前没有家族成员，请先加入或创建家族", MessageManager.ShowType.NORMAL);

                return;
            }

            // Otherwise ChatView handles recording on the Guild channel, using go_sound and its
            // label as the on-screen indicator.
            Singleton<ChatView>.Instance.RecordOnPress(go, state, go_sound, NGUITools.FindInChild<UILabel>(go_sound, "label"), ChatType.Guild);
        }

        private void OnContentClick(GameObject go)
        {
            var item = go.GetComponent<UILabel>();
            if (item != null)
            {
                // A URL tag under the last touch point fires its chat event, and plain text opens
                // the full chat on this panel's channel. Objects without a UILabel do nothing.
                var link = item.GetUrlAtPosition(UICamera.lastHit.point);
                if (!string.IsNullOrEmpty(link))
                {
                    Singleton<ChatView>.Instance.ChatEvent(link);
                }
                else
                {
                    Singleton<ChatView>.Instance.OpenView(chatType);
                }
            }
        }
    }
}
