/*
 * Fills one row of a friend list from the TalkVo carried in an ItemInfo. SetInfo stores the
 * record, search flag and toggle, names the GameObject after the role id and then calls InitItems.
 * InitItems reads only those stored fields, so it needs SetInfo to have run first. It finds child
 * widgets by path, shows the unread marker, level, VIP, name and a head icon greyed when offline,
 * and picks the action button's icon and handler. It then writes the description from dataType,
 * routes row clicks to FriendView, and clicks the row itself when it matches FriendView's
 * issiliaoopen entry.
 */
namespace Com.Game.Module.Friend
{
    using com.game;
    using com.game.module.main;
    using com.game.module.test;
    using com.game.Public.UICommon;
    using Com.Game.Module.Chat;
    using UnityEngine;

    public class FriendItem : MonoBehaviour
    {
        /// <summary>
        /// Row record assigned in SetInfo; every widget value and button action below is read from
        /// it.
        /// </summary>
        private TalkVo data;
        private bool isSearching;
        /// <summary>
        /// Read only when not searching: 1 gives the vigour actions, 2 the block action, and any
        /// other value the unblock action.
        /// </summary>
        private byte curToggle;

        public void SetInfo(ItemInfo info)
        {
            this.data = info.taskVo;
            this.curToggle = info.currentToggle;
            this.isSearching = info.isSearching;
            // The row is named by role id so the issiliaoopen check at the end can match it by
            // name.
            base.gameObject.name = this.data.roleId.ToString();
            this.InitItems();
        }
        public void InitItems()
        {
            var redpoint = NGUITools.FindChild(gameObject, "hhhd");
            // The marker is shown only while PrivateChatMode reports unread messages for this
            // role.
            redpoint.SetActive(com.game.module.test.Singleton<PrivateChatMode>.Instance.checkMsgUnRead(this.data.roleId));

            var nameLabel = NGUITools.FindInChild<UILabel>(gameObject, "name");
            var descLabel = NGUITools.FindInChild<UILabel>(gameObject, "desc");
            var iconSprite = NGUITools.FindInChild<UISprite>(gameObject, "head/icon");
            var iconTex = NGUITools.FindInChild<UITexture>(gameObject, "head/icon");
            var lvlLabel = NGUITools.FindInChild<UILabel>(gameObject, "lvl");
            var btnIconSprite = NGUITools.FindInChild<UISprite>(gameObject, "btn/icon");
            // Only the first element of the array returned by GetLevelString is displayed.
            lvlLabel.text = VoUtils.GetLevelString(this.data.lvl, false)[0];

            UILabel label3 = nameLabel;
            UILabel label4 = descLabel;
            UISprite sprite = iconSprite;
            UITexture mTexture = iconTex;
            UISprite sprite2 = btnIconSprite;
            bool isOnline = this.data.isOnline;
            var button = NGUITools.FindInChild<Button>(gameObject, "btn");
            UIUtils.SetVipSprite(NGUITools.FindInChild<UISprite>(gameObject, "vip"), this.data.vip);
            label3.text = this.data.name;
            // Offline rows get a grey sprite and the grey circle shader, and online rows get the
            // normal circle shader.
            sprite.IsGray = !isOnline;
            if (!isOnline)
            {
                mTexture.shader = Shader.Find("Unlit/Sprite-CircleGray");
            }
            else
            {
                mTexture.shader = Shader.Find("Unlit/Sprite-Circle");
            }
            HeadSpriteIcon icon = NGUITools.AddMissingComponent<HeadSpriteIcon>(NGUITools.FindChild(base.gameObject, "head/icon"));
            icon.SetInfo(this.data.roleId, this.data.job, 0, this.data.customIcon, true, false, 1, true);
            // The id is copied into a local, so each handler below sends the id this row had when
            // InitItems ran.
            ulong myId = this.data.roleId;
            // Search mode outranks the toggle, so a search result always sends a friend ask
            // whatever curToggle holds.
            if (this.isSearching)
            {
                sprite2.spriteName = "icon_jhy";
                button.onClick = o => Singleton<FriendControl>.Instance.SendFriendAskInfo(myId);
            }
            else if (this.curToggle == 1) //好友
            {
                // Request_7_24 gets the status itself as its second argument: 1 for status 1 and 2
                // for status 2.
                if (this.data.vigourStatus == 1) //可领取
                {
                    sprite2.spriteName = "icon_djingli";
                    button.onClick = o => Singleton<FriendControl>.Instance.Request_7_24(myId, 1);
                }
                else if (this.data.vigourStatus == 2) //可赠送
                {
                    sprite2.spriteName = "icon_zjingli";
                    button.onClick = o => Singleton<FriendControl>.Instance.Request_7_24(myId, 2);
                }
                else
                {
                    sprite2.spriteName = "icon_wjingli";
                    // An empty handler is assigned rather than left alone, so an action set by an
                    // earlier InitItems call on this row is replaced.
                    button.onClick = new UIWidgetContainer.VoidDelegate(o => { });
                }
            }
            else if (curToggle == 2) //最近联系人
            {
                sprite2.spriteName = "icon_pbhy";
                // The handler reads label3.text when the button is clicked, which is the name set
                // above.
                button.onClick = o => Singleton<ChatMode>.Instance.SendBlockPlayer(myId, label3.text, true);
            }
            else //黑名单
            {
                sprite2.spriteName = "icon_ycpb";
                button.onClick = o => Singleton<ChatMode>.Instance.SendRemoveBlockPlayer(myId, true);
            }
            // Types 1 and 3 put the fight point into a text template unless searching. Type 2 uses
            // fixed text, and any other type clears the label.
            switch (this.data.dataType)
            {
                case 1:
                    {
                        if (this.isSearching)
                        {
                            label4.text = LanguageManager.GetWord("PrivateChatView_600");
                        }
                        else
                        {
                            string word = string.Format(LanguageManager.GetWord("PrivateChatView_700"), VoUtils.GetStringValue(this.data.fightpoint));
                            label4.text = word;
                        }
                        break;
                    }
                case 2:
                    {
                        label4.text = LanguageManager.GetWord("PrivateChatView_800");
                        break;
                    }
                case 3:
                    {
                        if (this.isSearching)
                        {
                            label4.text = LanguageManager.GetWord("PrivateChatView_900");
                        }
                        else
                        {
                            string fightPointText = string.Format(LanguageManager.GetWord("PrivateChatView_1000"), VoUtils.GetStringValue(this.data.fightpoint));
                            label4.text = fightPointText;
                        }
                        break;
                    }
                default:
                    {
                        label4.text = string.Empty;
                        break;
                    }
            }
            // The handler is reassigned on every call, so repeated calls keep a single row-click
            // handler.
            base.gameObject.GetComponent<UIWidgetContainer>().onClick = new UIWidgetContainer.VoidDelegate(Singleton<FriendView>.Instance.onFriendItemClick);
            // When FriendView's issiliaoopen role matches this row's name, the click handler runs
            // at once with this row, as if it had been clicked.
            if (((Singleton<FriendView>.Instance.issiliaoopen != null) && (base.gameObject.name == Singleton<FriendView>.Instance.issiliaoopen.roleId.ToString())))
            {
                UIWidgetContainer.VoidDelegate friendItemClick = Singleton<FriendView>.Instance.onFriendItemClick;
                friendItemClick(base.gameObject);
            }
        }
    }
}
