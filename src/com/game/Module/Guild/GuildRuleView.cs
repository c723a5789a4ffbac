/*
 * Popup of actions for one guild member. ShowWindow stores the member and opens the view. After it
 * opens, UpdateInfo shows the assign button only when the viewer is president and sizes the
 * background to fit. Every action except an add-friend attempt on an existing friend closes the
 * popup. Each action then sends a request about the stored member's id: private chat, friend
 * request, power transfer, info view, kick or appoint.
 */
using com.game.module.test;
using com.game.module.Role;
using Com.Game.Module.Chat;
using com.game.Public.Message;
using Com.Game.Module.Friend;
using Com.Game.Module.Role;   //OtherInfoView
using com.game.data;
using com.u3d.bases.display.controler;
using UnityEngine;
using com.game.vo;
using com.game.manager;


namespace Com.Game.Module.Guild
{
    /// <summary>
    /// 家族Rule界面
    /// </summary>
    public class GuildRuleView : BaseView<GuildRuleView>
    {
        private Button btnClose;
        private UISprite bg;
        private Button btnSiliao;
        private Button btnFriend;
        private Button btnInviteTeam;
        private Button btnAssign;
        private Button btnReduce;
        private Button btnPromote;
        private Button btnConvertion;
        private Button btnKick;
        private Button btnLook;
        private Button btnTrans;
        private UIGrid grid;
        /// <summary>
        /// This is set by ShowWindow. UpdateInfo and every click handler read it, so the popup must
        /// be opened through ShowWindow.
        /// </summary>
        private PCustomDataType.PGuildMember member;
        /// <summary>
        /// 层级
        /// </summary>
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
        /// <summary>
        /// 初始化
        /// </summary>
        protected override void Init()
        {
            btnClose = FindInChild<Button>("tanchuang1/btn_close");
            bg = FindInChild<UISprite>("tanchuang1/diban");
            btnSiliao = FindInChild<Button>("grid/btn_siliao");
            btnFriend = FindInChild<Button>("grid/btn_friend");
            btnInviteTeam = FindInChild<Button>("grid/btn_invite_team");
            // The invite, reduce, promote and conversion buttons are hidden here, and UpdateInfo
            // only toggles assign and kick.
            btnInviteTeam.SetActive(false);
            btnAssign = FindInChild<Button>("grid/btn_assign");
            btnReduce = FindInChild<Button>("grid/btn_reduce");
            btnLook = FindInChild<Button>("grid/btn_look");
            btnPromote = FindInChild<Button>("grid/btn_promote");
            btnConvertion = FindInChild<Button>("grid/btn_conversion");
            btnTrans = FindInChild<Button>("grid/btn_trans");
            btnKick = FindInChild<Button>("grid/btn_kick");
            grid = FindInChild<UIGrid>("grid");

            btnClose.onClick = CloseOnClick;
            btnSiliao.onClick = SiliaoOnClick;
            btnFriend.onClick = FriendOnClick;
            btnAssign.onClick = AssignOnClick;
            btnReduce.SetActive(false);
            btnPromote.SetActive(false);
            btnConvertion.SetActive(false);
            btnKick.onClick = KickOnClick;
            btnLook.onClick = LookOnClick;
            btnTrans.onClick = TransOnClick;
            btnSiliao.SetActive(true);
            btnFriend.SetActive(true);
        }

        private void UpdateInfo()
        {
            GuildPosition memberPosition = (GuildPosition)member.position;
            GuildPosition myPosition = (GuildPosition)MeVo.instance.guildPosition;
            // The background height starts at 405 and grows by 82 for each extra button. A
            // president sees assign and kick, giving 405 + 82 + 82 = 569; anyone else sees only
            // kick, giving 487.
            int h = 405;
            if (myPosition == GuildPosition.President)
            {
                btnAssign.SetActive(true);
                h = h + 82;
            }
            else
            {
                btnAssign.SetActive(false);
            }
            btnKick.SetActive(true);
            h = h + 82;
            // Reposition runs after the toggles, so a hidden assign button leaves no gap in the
            // grid.
            grid.Reposition();
            bg.height = h;
        }
        /// <summary>
        /// X按钮 关掉
        /// </summary>
        /// <param name="go">X按钮</param>
        private void CloseOnClick(GameObject go)
        {
            CloseView();
        }
        /// <summary>
        /// 界面重置数据 和窗口一起实现
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            UpdateInfo();
        }

        private void SiliaoOnClick(GameObject go)
        {
            CloseView();
            // The guild and role views are closed as well before the chat request for this member
            // is sent with type 1.
            GuildView.Instance.CloseView();
            RoleView.Instance.CloseView();
            ChatMode.Instance.requestChatRoleInfo(member.id, 1);
        }

        private void FriendOnClick(GameObject go)
        {
            // If the member is already a friend, a message shows and the popup stays open.
            // Otherwise the popup closes and a friend request is sent.
            var friend = FriendMode.Instance.findFriend(member.id);
            if (friend != null)
            {
                MessageManager.Show(LanguageManager.GetWord("GuildRuleView_300"));
            }
            else
            {
                CloseView();
                FriendControl.Instance.SendFriendAskInfo(member.id);
            }
        }

        private void InviteOnClick(GameObject go)
        {
        }

        private void TransOnClick(GameObject go)
        { 
            CloseView();
            // The popup closes first in both cases. Any nonzero remaining count sends the transfer
            // request; zero shows a message instead.
            if (TransPowerMode.Instance.remainTimes != 0)
            {
                TransPowerControl.Instance.requset2(member.id);
            }
            else
            {
                MessageManager.Show("传功次数已满");
            }
        }

        private void LookOnClick(GameObject go)
        {
            CloseView();
			OtherInfoView.Instance.OpenView(member.id);
        }

        private void KickOnClick(GameObject go)
        {
            CloseView();
            // Kick and assign both go through ManageGuild with the member id, and the first
            // argument tells them apart: 2 here and 1 for assign.
            GuildMode.Instance.ManageGuild(2, member.id, 0);
        }

        private void AssignOnClick(GameObject go)
        {
            CloseView();
            GuildMode.Instance.ManageGuild(1, member.id, 1);
        }

        /// <summary>
        /// 显示面板 传入该家族成员对象
        /// </summary>
        /// <param name="member"></param>
        public void ShowWindow(PCustomDataType.PGuildMember member)
        {
            // The member is stored before OpenView because UpdateInfo, which runs after the view
            // opens, reads its position.
            this.member = member;
            OpenView();
        }
    }
}
