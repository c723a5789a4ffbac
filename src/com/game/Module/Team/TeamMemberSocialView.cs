/*
 * Action popup for one team member. ShowView stores the target's id and leader flag, then
 * UpdateBtns picks which action buttons are visible from three things: whether the local player
 * leads the team, whether the target is leader, and the target's id. It also sets IsShowView, and
 * the popup is positioned and shown only when that flag is true. Each button sends one request for
 * roleId through TeamControl, FriendControl, ChatMode or OtherInfoView, then hides the popup.
 */
using System;
using UnityEngine;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Friend;
using Com.Game.Module.Role;
using Com.Game.Module.Chat;
namespace com.game.module.Team
{
    class TeamMemberSocialView : com.game.module.test.SimpleView
    {
        private Button btn_gn_sl;
        private Button btn_gn_xxzl;
        private Button btn_add;
        private Button btn_change;
        private Button btn_quit;
        private Button btn_request;  

        private UIGrid grid;

        /// <summary>
        /// Target of every button handler; ShowView sets it before the popup is shown.
        /// </summary>
        private UInt64 roleId;

        private Boolean IsLeader;

        /// <summary>
        /// Written by UpdateBtns on every path before ShowView reads it.
        /// </summary>
        private Boolean IsShowView = true;

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate (GameObject o) { Hide(); };
            btn_gn_sl = this.FindInChild<Button>("Grid/btn_siliao");
            btn_gn_sl.onClick = OnPrivateChatClick;
            btn_gn_xxzl = this.FindInChild<Button>("Grid/btn_xiangxi");
            btn_gn_xxzl.onClick = XXZLOnClick;
            btn_add = this.FindInChild<Button>("Grid/btn_add");
            btn_add.onClick = AddOnClick;
            btn_change = this.FindInChild<Button>("Grid/btn_change");
            btn_change.onClick = onChange;
            btn_quit = this.FindInChild<Button>("Grid/btn_quit");
            btn_quit.onClick = onQuit;
            btn_request = this.FindInChild<Button>("Grid/btn_request");
            btn_request.onClick = onRequest;
            grid = this.FindInChild<UIGrid>("Grid");
        }
        // 请求队长
        private void onRequest(GameObject go)
        {
            Singleton<TeamControl>.Instance.RequestTeamTransferLeader();
            Hide();

        }
        // 踢出队伍
        private void onQuit(GameObject go)
        {
            Singleton<TeamControl>.Instance.KickOther(roleId);
            Hide();
        }
        // 移交队长
        private void onChange(GameObject go)
        {
            Singleton<TeamControl>.Instance.TeamTransferLeader(roleId);
            Hide();
        }
        // 添加好友
        private void AddOnClick(GameObject go)
        {
            Singleton<FriendControl>.Instance.SendFriendAskInfo(roleId);
            Hide();
        }
        // 详细信息
        private void XXZLOnClick(GameObject go)
        {
            Singleton<OtherInfoView>.Instance.OpenView(roleId);
            // Opening the detail view also closes TeamInfoView.
            Singleton<TeamInfoView>.Instance.CloseView();
            Hide();
        }
        // 私聊
        private void OnPrivateChatClick(GameObject go)
        {
            Singleton<ChatMode>.Instance.requestChatRoleInfo(roleId, ChatChannel.Private);
            Hide();
        }
        /// <summary>
        /// UpdateBtns must run before the IsShowView check, because it decides that flag for this
        /// call.
        /// </summary>
        public void ShowView(UInt64 id,Boolean IsLeader,int pos)
        {
            roleId = id;
            this.IsLeader = IsLeader;
            UpdateBtns();
            if (IsShowView)
            {
                UpdateViewPosition(pos);
                Show();
            }       
        }
        private void UpdateViewPosition(int pos)
        {
            // Slots are 198 units apart starting at -346.3: pos 0 gives -346.3, and pos 2 gives
            // -346.3 + 396 = 49.7.
            float x = -346.3f + 198 * pos;
            view.transform.localPosition = new Vector3(x, -155f, 0);
        }
        private void UpdateBtns()
        {
            // Branches on whether the local player is leader of the team.
            if (Singleton<TeamMode>.Instance.IsLeader())
            {
                if (IsLeader)
                {
                    // A leader target seen by the local leader gets no popup.
                    IsShowView = false;
                    return;
                }
                else
                {
                    // Targets with ids below 1000000000 only get the kick button; all others get
                    // everything except the leadership request.
                    if (roleId < 1000000000)
                    {
                        btn_gn_sl.SetActive(false);
                        btn_gn_xxzl.SetActive(false);
                        btn_add.SetActive(false);
                        btn_change.SetActive(false);
                        btn_quit.SetActive(true);
                        btn_request.SetActive(false);
                    }
                    else
                    {
                        btn_gn_sl.SetActive(true);
                        btn_gn_xxzl.SetActive(true);
                        btn_add.SetActive(true);
                        btn_change.SetActive(true);
                        btn_quit.SetActive(true);
                        btn_request.SetActive(false);
                    }
                }
            }
            else
            {
                // The local player's own entry gets no popup.
                if (roleId == MeVo.instance.Id)
                {
                    IsShowView = false;
                    return;
                }
                // A leader target shown to a non-leader offers chat, details, add friend and a
                // request for leadership.
                if (IsLeader)
                {
                    btn_gn_sl.SetActive(true);
                    btn_gn_xxzl.SetActive(true);
                    btn_add.SetActive(true);
                    btn_change.SetActive(false);
                    btn_quit.SetActive(false);
                    btn_request.SetActive(true);
                }
                else
                {
                    if (roleId < 1000000000)
                    {
                        // A non-leader target with an id below 1000000000, seen by a non-leader,
                        // gets no popup.
                        IsShowView = false;
                        return;
                    }
                    else
                    {
                        btn_gn_sl.SetActive(true);
                        btn_gn_xxzl.SetActive(true);
                        btn_add.SetActive(true);
                        btn_change.SetActive(false);
                        btn_quit.SetActive(false);
                        btn_request.SetActive(false);
                    }
                }
            }
            // Restores the flag, so a target that hid the popup earlier does not suppress later
            // ones. The grid is then laid out again because the set of active buttons has changed.
            IsShowView = true;
            grid.Reposition();
        }

    }
}
