/*
 * Holds the widgets of one guild benefit row. Init caches the name, description and extra labels
 * plus the item and icon nodes, and binds both the see and open buttons to one handler.
 * SetItemIcon draws memberInfo's icon into the item node, so memberInfo must be assigned before it
 * runs.
 */
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Chat;
using Com.Game.Module.Guild;
using Com.Game.Module.Waiting;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.vo;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.Guild
{
    public class GuildBenefitItem
    {
        public GameObject guildMemberGameObejct;
        public SysGuildListVo memberInfo;

        private GameObject item;
        private GameObject icon;

        private UILabel labName;
        private UILabel labDesc;
        private UILabel labExt;
        //btn_see
        private Button btnSee;
        //btn_open
        private Button btnOpen;


        public void Init(GameObject obj)
        {
            guildMemberGameObejct = obj;
            initView();
        }

        private void initView()
        {

            labName = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "name");
            labDesc = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "desc");
            labExt = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "ext");
            btnSee = NGUITools.FindInChild<Button>(guildMemberGameObejct, "btn_see");
            btnOpen = NGUITools.FindInChild<Button>(guildMemberGameObejct, "btn_open");
            item = NGUITools.FindChild(guildMemberGameObejct, "item");
            icon = NGUITools.FindChild(guildMemberGameObejct, "icon");
            // Both buttons share one handler, which receives the clicked GameObject.
            btnSee.onClick = ButtonOnClick;
            btnOpen.onClick = ButtonOnClick;

        }

        public void SetInfo(SysGuildListVo info)
        {

        }

        private void SetItemIcon()
        {
            // Any existing ItemContainer is removed first. The icon is then set with SetItemIcon,
            // where the activity row uses SetCommon.
            if (item.GetComponent<ItemContainer>() != null)
            {
                NGUITools.RemoveComponent<ItemContainer>(item);
            }
            UISprite sp_icon = NGUITools.FindInChild<UISprite>(item, "icon");
            sp_icon.SetItemIcon(memberInfo.icon);
        }

        private void ButtonOnClick(GameObject go)
        {

        }
    }
}
