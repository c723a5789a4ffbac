/*
 * Team networking for the client: incoming team messages are parsed and turned into prompts, scene
 * changes or TeamMode state updates, and outgoing team requests are serialized and sent.
 * NetListener binds each command id to one private handler. Each handler builds its message object
 * and reads it from the packet's memory stream; most then check for a nonzero code, show it
 * through ErrorCodeManager and stop. The public request methods each get a stream from a Module_50
 * writer (Module_49 in one case), send it on AppNet.gameNet and return without waiting for a
 * reply. Several requests open the waiting view, and the matching handlers close it, so each
 * request and handler pair must be kept together.
 */
using com.net;
using Proto;
using PCustomDataType;
using System.IO;
using com.game.Public.Confirm;
using UnityEngine;
using com.game.module.test;
using com.game.module.battle;
using com.game.Public.Message;
using com.game.module.main;
using com.game.module.map;
using Com.Game.Module.Waiting;
using Com.Game.Module.Chat;
using System.Collections.Generic;

namespace com.game.module.Team
{
    class TeamControl : BaseControl<TeamControl>
    {
        #region 网络监听

        /// <summary>
        /// The ids run consecutively, and each one is paired with the handler whose suffix matches
        /// its place in the run. A new message needs both a handler and a line here, because a
        /// handler that is not registered is never reached. Listeners go on AppNet.main, while the
        /// requests below send on AppNet.gameNet.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(12801u, Fun_50_1);
            AppNet.main.addCMD(12802u, Fun_50_2);
            AppNet.main.addCMD(12803u, Fun_50_3);
            AppNet.main.addCMD(12804u, Fun_50_4);
            AppNet.main.addCMD(12805u, Fun_50_5);
            AppNet.main.addCMD(12806u, Fun_50_6);
            AppNet.main.addCMD(12807u, Fun_50_7);
            AppNet.main.addCMD(12808u, Fun_50_8);
            AppNet.main.addCMD(12809u, Fun_50_9);
            AppNet.main.addCMD(12810u, Fun_50_10);
            AppNet.main.addCMD(12811u, Fun_50_11);
            AppNet.main.addCMD(12812u, Fun_50_12);
            AppNet.main.addCMD(12813u, Fun_50_13);
            AppNet.main.addCMD(12814u, Fun_50_14);
            AppNet.main.addCMD(12815u, Fun_50_15);
            AppNet.main.addCMD(12816u, Fun_50_16);
            AppNet.main.addCMD(12817u, Fun_50_17);
            AppNet.main.addCMD(12818u, Fun_50_18);
            AppNet.main.addCMD(12819u, Fun_50_19);
            AppNet.main.addCMD(12820u, Fun_50_20);
            AppNet.main.addCMD(12821u, Fun_50_21);
            AppNet.main.addCMD(12822u, Fun_50_22);
            AppNet.main.addCMD(12823u, Fun_50_23);
            AppNet.main.addCMD(12824u, Fun_50_24);
            AppNet.main.addCMD(12825u, Fun_50_25);
            AppNet.main.addCMD(12826u, Fun_50_26);
            AppNet.main.addCMD(12827u, Fun_50_27);
            AppNet.main.addCMD(12828u, Fun_50_28);
            AppNet.main.addCMD(12829u, Fun_50_29);
            AppNet.main.addCMD(12830u, Fun_50_30);
            AppNet.main.addCMD(12831u, Fun_50_31);
            AppNet.main.addCMD(12832u, Fun_50_32);
            AppNet.main.addCMD(12833u, Fun_50_33);
            AppNet.main.addCMD(12834u, Fun_50_34);

        }

        #endregion
        /// <summary>
        /// 回复申请队长
        /// </summary>
        /// <param name="data"></param>
        private void Fun_50_34(com.net.interfaces.INetData data)
        {
            // This is the last step of the leader-application flow. The server sends it after the
            // leader answers through NoticeTeam, and both the leader and the applicant receive it.
            TeamReplyApplyLeaderMsg_50_34 common_50_34 = new TeamReplyApplyLeaderMsg_50_34();
            common_50_34.read(data.GetMemoryStream());

            // A failed answer shows only the error text and skips all four outcome messages below.
            if (common_50_34.code != 0)
            {
                ErrorCodeManager.ShowError(common_50_34.code);
                return;
            }

			// isSelf 1 marks the leader who answered, and any other value marks the applicant.
			// isAgree then picks accepted or refused text, giving four outcomes. For example,
			// isSelf 0 with isAgree 0 tells the applicant that the leader refused.
			if(common_50_34.isSelf== 1)
			{
				if(common_50_34.isAgree == 1)
				{
					MessageManager.Show(string.Format("队长转移成功"), MessageManager.ShowType.NORMAL);
				}
				else
				{
					MessageManager.Show(string.Format("拒绝成功"), MessageManager.ShowType.NORMAL);
				}
			}
			else
			{
				if(common_50_34.isAgree == 1)
				{
					MessageManager.Show(string.Format("申请队长成功"), MessageManager.ShowType.NORMAL);
				}
				else
				{
					MessageManager.Show(string.Format("队长拒绝你的请求"), MessageManager.ShowType.NORMAL);
				}
			}
        }

        /// <summary>
        /// 队长申请
        /// </summary>
        /// <param name="data"></param>
        private void Fun_50_33(com.net.interfaces.INetData data)
        {
            // This is the middle step of the flow started by RequestTeamTransferLeader. The same
            // message reaches both the applicant and the current leader.
            TeamApplyLeaderMsg_50_33 common_50_33 = new TeamApplyLeaderMsg_50_33();
            common_50_33.read(data.GetMemoryStream());

            if (common_50_33.code != 0)
            {
                ErrorCodeManager.ShowError(common_50_33.code);
                return;
            }

			// isSelf 0 means this client is the leader being asked. The dialog's agree and refuse
			// callbacks send NoticeTeam with 1 or 0 and the applicant's fromId, and the server
			// answers with 50_34. The delegates capture common_50_33, so fromId is still available
			// whenever the player clicks. The applicant side only gets a "request sent" notice.
			if(common_50_33.isSelf == 0)
			{
				ConfirmMgr.Instance.ShowSelectOneAlert(string.Format("{0}申请成为队长，是否同意？",common_50_33.fromName), null, delegate
				{
					NoticeTeam(1, common_50_33.fromId);
				}, "同意", delegate
				{
					NoticeTeam(0, common_50_33.fromId);
				}, "拒绝");
			}
			else
			{
				MessageManager.Show("已发送请求", MessageManager.ShowType.NORMAL);
			}
        }


        /// <summary>
        /// 转移队长
        /// </summary>
        /// <param name="data"></param>
        private void Fun_50_32(com.net.interfaces.INetData data)
        {
            TeamTransferLeaderMsg_50_32 common_50_32 = new TeamTransferLeaderMsg_50_32();
            common_50_32.read(data.GetMemoryStream());

            if (common_50_32.code != 0)
            {
                ErrorCodeManager.ShowError(common_50_32.code);
                return;
            }

			// isSelf 1 marks the client that made the transfer. The other members are told who
			// leads now, with newLeader formatted straight into the text.
			if(common_50_32.isSelf == 1)
			{
            	MessageManager.Show(string.Format("已转移队长给{0}", common_50_32.newLeader), MessageManager.ShowType.NORMAL);
			}
			else
			{
				MessageManager.Show(string.Format("{0}已经是队长了", common_50_32.newLeader),MessageManager.ShowType.NORMAL);
			}

        }
        //更新队员编号
		private void Fun_50_31(com.net.interfaces.INetData data)
        {
            TeamUpdateMemberSnMsg_50_31 common_50_31 = new TeamUpdateMemberSnMsg_50_31();
            common_50_31.read(data.GetMemoryStream());
			
			// There is no code check here, so the whole message goes to TeamMode.UpdateMemberSn
			// unconditionally.
			Singleton<TeamMode>.Instance.UpdateMemberSn(common_50_31);
        }
		/// <summary>
		/// 临时在线状态
		/// </summary>
		private void Fun_50_30(com.net.interfaces.INetData data)
        {
            TeamTempOutMsg_50_30 common_50_30 = new TeamTempOutMsg_50_30();
            common_50_30.read(data.GetMemoryStream());
        }
		/// <summary>
		/// 队伍状态
		/// </summary>
		private void Fun_50_29(com.net.interfaces.INetData data)
        {
            TeamUpdateStateMsg_50_29 common_50_29 = new TeamUpdateStateMsg_50_29();
			common_50_29.read(data.GetMemoryStream());
			
            // Only the state field is forwarded, and no code is checked.
            Singleton<TeamMode>.Instance.TeamUpdateState(common_50_29.state);

        }
        /// <summary>
        /// 队员自动跟随的坐标
        /// </summary>
        /// <param name="data"></param>
        private void Fun_50_28(com.net.interfaces.INetData data)
        {
            TeamFollowPosMsg_50_28 common_50_28 = new TeamFollowPosMsg_50_28();
            common_50_28.read(data.GetMemoryStream());
			
			// When the half-auto system is off, the character is put into half AI and the route is
			// shown before the map test. That means the route appears whether the target is on
			// this map or another.
			BattleMode battleMode = Singleton<BattleMode>.Instance;
			if(!battleMode.IsHalfAutoSystem)
			{
				AppMap.Instance.me.SetHalfAi(true);
				Singleton<MainBottomView>.Instance.ShowAutoRoad(common_50_28.mapId,common_50_28.x,common_50_28.y);
			}
			
			// On the same map, the coordinates are applied at once, scaled by 0.2. For example, a
			// message with x 150 and y 40 gives FollowTarget (30, 8, 0). This branch skips the
			// assignment when there is no local character.
			if(common_50_28.mapId == MapParser.Instance.MapId)
			{
				if (AppMap.Instance.me != null)
				{
					AppMap.Instance.me.FollowTarget = new Vector3(common_50_28.x * 0.2f, common_50_28.y * 0.2f, 0);
					Singleton<MainBottomView>.Instance.ShowTeamFollowTips(true);
				}
			}
			else
			{
                // On a different map, the follow target, tips and half AI are set inside the
                // callback handed to changeScene rather than on the current map. The closure keeps
                // common_50_28, so the same scaled coordinates are used when the callback runs.
                Singleton<MapMode>.Instance.changeScene(common_50_28.mapId,true,0f,0f,0u,new EventDelegate.Callback(
					delegate
					{
						AppMap.Instance.me.FollowTarget = new Vector3(common_50_28.x * 0.2f, common_50_28.y * 0.2f, 0);
						Singleton<MainBottomView>.Instance.ShowTeamFollowTips(true);
						AppMap.Instance.me.SetHalfAi(true);
					}),false,false,true);
			}
        }
        /// <summary>
        /// 退出自动跟随
        /// </summary>
        /// <param name="data"></param>
        private void Fun_50_27(com.net.interfaces.INetData data)
        {
            TeamExitFollowMsg_50_27 common_50_27 = new TeamExitFollowMsg_50_27();
            common_50_27.read(data.GetMemoryStream());

            // Only a failure produces visible feedback from this reply to ExitFollow, and success
            // adds no client reaction here.
            if (common_50_27.code != 0)
            {
                ErrorCodeManager.ShowError(common_50_27.code);
                return;
            }
        }
        /// <summary>
        /// 跟随队长(队员会收到)
        /// </summary>
        /// <param name="data"></param>
        private void Fun_50_26(com.net.interfaces.INetData data)
        {
            TeamFollowLeaderMsg_50_26 common_50_26 = new TeamFollowLeaderMsg_50_26();
            common_50_26.read(data.GetMemoryStream());

            // This is the reply to FollowLeader, which can be sent by a player request or by
            // Fun_50_24. Like the exit reply, only a failure is shown.
            if (common_50_26.code != 0)
            {
                ErrorCodeManager.ShowError(common_50_26.code);
                return;
            }
        }
        /// <summary>
        /// 取消召回
        /// </summary>
        /// <param name="data"></param>
        private void Fun_50_25(com.net.interfaces.INetData data)
        {
            TeamCallOffFollowMsg_50_25 common_50_25 = new TeamCallOffFollowMsg_50_25();
            common_50_25.read(data.GetMemoryStream());

            if (common_50_25.code != 0)
            {
                ErrorCodeManager.ShowError(common_50_25.code);
                return;
            }

            // A successful cancel shows the localized TeamControl_100 text to the caller.
            MessageManager.Show(global::LanguageManager.GetWord("TeamControl_100"), MessageManager.ShowType.NORMAL);
        }
        /// <summary>
        /// 召回跟随
        /// </summary>
        /// <param name="data"></param>
        private void Fun_50_24(com.net.interfaces.INetData data)
        {
            TeamCallFollowMsg_50_24 common_50_24 = new TeamCallFollowMsg_50_24();
            common_50_24.read(data.GetMemoryStream());

            if (common_50_24.code != 0)
            {
                ErrorCodeManager.ShowError(common_50_24.code);
                return;
            }

            // Members react by map type, and the wild-map test runs first. A wild map shows a
            // prompt whose confirm sends FollowLeader. A team map sends FollowLeader without
            // asking. Any other map type does nothing.
            if (common_50_24.isSelf == 0)//所有队员收到
            {
                //判断地图类型
                if (MapParser.Instance.IsWildMap)
                {
                    // Only the confirm delegate is supplied and the other callbacks are null, so
                    // this code sends nothing when the player does not confirm. The 5 is passed
                    // through as the first argument unchanged.
                    ConfirmMgr.Instance.ShowSelectOneOnTime(5,"队长正在召唤跟随，是否前往？", "SELECT_ONE", delegate
                    {
                        FollowLeader();
                    }, string.Empty, null, string.Empty, 0, null);

                }
                else if (MapParser.Instance.IsTeamMap) //判断是否为组队书地图
                {
                    FollowLeader();
                }
            }
            else//发布者收到
            {
                // The leader who issued the call gets the TeamControl_300 confirmation instead of
                // a prompt.
                MessageManager.Show(global::LanguageManager.GetWord("TeamControl_300"), MessageManager.ShowType.NORMAL);
            }

        }
        /// <summary>
        /// 成员跟随
        /// </summary>
        /// <param name="data"></param>
        private void Fun_50_23(com.net.interfaces.INetData data)
        {
            TeamFollowStateMsg_50_23 common_50_23 = new TeamFollowStateMsg_50_23();
            common_50_23.read(data.GetMemoryStream());

            // A state of 0 maps to false and any other value maps to true, so a state of 2 counts
            // as following. The actor field identifies which member changed.
            Singleton<TeamMode>.Instance.UpdateTeamFollowState(!(common_50_23.state == 0), common_50_23.actor);
        }
        /// <summary>
        /// 拒绝组队邀请 (特殊处理)
        /// </summary>
        /// <param name="data"></param>
        private void Fun_50_22(com.net.interfaces.INetData data)
        {
            TeamRejectInviteMsg_50_22 common_50_22 = new TeamRejectInviteMsg_50_22();
            common_50_22.read(data.GetMemoryStream());

            // This message has no code check. The rejecting player's name is placed before the
            // localized text.
            MessageManager.Show(common_50_22.name + global::LanguageManager.GetWord("TeamControl_400"), MessageManager.ShowType.NORMAL);
        }
        /// <summary>
        /// 寻找队伍-群发催促组队消息
        /// </summary>
        /// <param name="data"></param>
        private void Fun_50_21(com.net.interfaces.INetData data)
        {
            TeamUrgeMsg_50_21 common_50_21 = new TeamUrgeMsg_50_21();
            common_50_21.read(data.GetMemoryStream());

            if (common_50_21.code != 0)
            {
                ErrorCodeManager.ShowError(common_50_21.code);
                return;
            }

            // A successful urge with an empty or null name shows nothing. With a name, the name is
            // placed before the TeamControl_500 text.
            if (!string.IsNullOrEmpty(common_50_21.name))
            {
                MessageManager.Show(common_50_21.name + global::LanguageManager.GetWord("TeamControl_500"), MessageManager.ShowType.NORMAL);
            }
        }
        /// <summary>
        /// 新增申请者
        /// </summary>
        /// <param name="data"></param>
        private void Fun_50_20(com.net.interfaces.INetData data)
        {
            TeamNewApplyMsg_50_20 common_50_20 = new TeamNewApplyMsg_50_20();
            common_50_20.read(data.GetMemoryStream());

            // Only the newApply entry is forwarded. The full list arrives separately through
            // Fun_50_9.
            Singleton<TeamMode>.Instance.OnNewApply(common_50_20.newApply);
        }
        /// <summary>
        /// 你拒绝XXX的邀请
        /// </summary>
        /// <param name="data"></param>
        private void Fun_50_19(com.net.interfaces.INetData data)
        {
            TeamRejectJoinMsg_50_19 common_50_19 = new TeamRejectJoinMsg_50_19();
            common_50_19.read(data.GetMemoryStream());

            // The leader's name is placed before the localized text, and no code field is read.
            MessageManager.Show(common_50_19.leaderName + global::LanguageManager.GetWord("TeamControl_600"), MessageManager.ShowType.NORMAL);
        }
        /// <summary>
        /// 成员信息更新
        /// </summary>
        /// <param name="data"></param>
        private void Fun_50_18(com.net.interfaces.INetData data)
        {
            TeamMemberUpdateMsg_50_18 common_50_18 = new TeamMemberUpdateMsg_50_18();
            common_50_18.read(data.GetMemoryStream());

            // The whole update message goes to TeamMode.UpdateMember without a code check.
            Singleton<TeamMode>.Instance.UpdateMember(common_50_18);
        }
        /// <summary>
        /// 经验加成
        /// </summary>
        /// <param name="data"></param>
        private void Fun_50_17(com.net.interfaces.INetData data)
        {
            TeamExpAddRateMsg_50_17 common_50_17 = new TeamExpAddRateMsg_50_17();
            common_50_17.read(data.GetMemoryStream());

            // The rate value is forwarded unchanged.
            Singleton<TeamMode>.Instance.UpdateExpAddRate(common_50_17.value);
        }
        /// <summary>
        /// 查看XXX队伍
        /// </summary>
        /// <param name="data"></param>
        private void Fun_50_16(com.net.interfaces.INetData data)
        {
            // The waiting view opened by ViewTeamInfo is closed before parsing, so both the error
            // path and the success path dismiss it.
            Singleton<WaitingView>.Instance.CloseView();
            TeamViewInfoMsg_50_16 common_50_16 = new TeamViewInfoMsg_50_16();
            common_50_16.read(data.GetMemoryStream());

            if (common_50_16.code != 0)
            {
                ErrorCodeManager.ShowError(common_50_16.code);
                return;
            }

            Singleton<TeamMode>.Instance.OnViewTeamInfo(common_50_16);
        }
        /// <summary>
        /// 队伍列表
        /// </summary>
        /// <param name="data"></param>
        private void Fun_50_15(com.net.interfaces.INetData data)
        {
            TeamViewListMsg_50_15 common_50_15 = new TeamViewListMsg_50_15();
            common_50_15.read(data.GetMemoryStream());

            // There is no code check, so the full list message reaches TeamMode.OnTeamList, which
            // answers GetTeamList.
            Singleton<TeamMode>.Instance.OnTeamList(common_50_15);
        }
        /// <summary>
        /// 组队可邀请 附近玩家
        /// </summary>
        /// <param name="data"></param>
        private void Fun_50_14(com.net.interfaces.INetData data)
        {
            // This closes the view opened by GetAvailInviteGuild or GetAvailInviteNear. Both send
            // 50_14, so one handler serves both lists.
            Singleton<WaitingView>.Instance.CloseView();
            TeamAvailInviteOtherMsg_50_14 common_50_14 = new TeamAvailInviteOtherMsg_50_14();
            common_50_14.read(data.GetMemoryStream());

            Singleton<TeamMode>.Instance.UpdateCanInviteOther(common_50_14.list);
        }
        /// <summary>
        /// 组队可邀请 好友
        /// </summary>
        /// <param name="data"></param>
        private void Fun_50_13(com.net.interfaces.INetData data)
        {
            // This closes the view opened by GetAvailInviteFriend and forwards only the id list.
            Singleton<WaitingView>.Instance.CloseView();
            TeamAvailInviteRelaMsg_50_13 common_50_13 = new TeamAvailInviteRelaMsg_50_13();
            common_50_13.read(data.GetMemoryStream());

            Singleton<TeamMode>.Instance.UpdateCanInviteFriend(common_50_13.idList);
        }
        /// <summary>
        /// 自动加入队伍设置
        /// </summary>
        /// <param name="data"></param>
        private void Fun_50_12(com.net.interfaces.INetData data)
        {
            TeamAutoJoinMsg_50_12 common_50_12 = new TeamAutoJoinMsg_50_12();
            common_50_12.read(data.GetMemoryStream());

            if (common_50_12.code != 0)
            {
                ErrorCodeManager.ShowError(common_50_12.code);
                return;
            }

            // TeamMode receives the autoJoin value from the server reply, not the value passed to
            // SetAutoJoin.
            Singleton<TeamMode>.Instance.OnAutoJoin(common_50_12.autoJoin);
        }
        /// <summary>
        /// 队长切换地图
        /// </summary>
        /// <param name="data"></param>
        private void Fun_50_11(com.net.interfaces.INetData data)
        {
            // The waiting view is closed before the code check, so it closes on error as well.
            // ChangeMap itself does not open this view.
            Singleton<WaitingView>.Instance.CloseView();
            TeamChangeMapMsg_50_11 common_50_11 = new TeamChangeMapMsg_50_11();
            common_50_11.read(data.GetMemoryStream());

            if (common_50_11.code != 0)
            {
                ErrorCodeManager.ShowError(common_50_11.code);
                return;
            }

            Singleton<TeamMode>.Instance.OnChangeMap(common_50_11);
        }
        /// <summary>
        /// 队长踢人
        /// </summary>
        /// <param name="data"></param>
        private void Fun_50_10(com.net.interfaces.INetData data)
        {
            TeamKickOtherMsg_50_10 common_50_10 = new TeamKickOtherMsg_50_10();
            common_50_10.read(data.GetMemoryStream());

            if (common_50_10.code != 0)
            {
                ErrorCodeManager.ShowError(common_50_10.code);
                return;
            }

            // Only after success is the kicked member's roleId passed on for removal.
            Singleton<TeamMode>.Instance.TeamKickRole(common_50_10.roleId);
        }
        /// <summary>
        /// 申请列表
        /// </summary>
        /// <param name="data"></param>
        private void Fun_50_9(com.net.interfaces.INetData data)
        {
            // This closes the view opened by GetApplyList, even when the reply carries an error.
            Singleton<WaitingView>.Instance.CloseView();
            TeamApplyListMsg_50_9 common_50_9 = new TeamApplyListMsg_50_9();
            common_50_9.read(data.GetMemoryStream());

            if (common_50_9.code != 0)
            {
                ErrorCodeManager.ShowError(common_50_9.code);
                return;
            }

            Singleton<TeamMode>.Instance.OnApplyList(common_50_9.list);
        }
        /// <summary>
        /// 清空申请列表
        /// </summary>
        /// <param name="data"></param>
        private void Fun_50_8(com.net.interfaces.INetData data)
        {
            // This closes the view opened by ClearApplyList before the result is known.
            Singleton<WaitingView>.Instance.CloseView();
            TeamClearApplyMsg_50_8 common_50_8 = new TeamClearApplyMsg_50_8();
            common_50_8.read(data.GetMemoryStream());

            if (common_50_8.code != 0)
            {
                ErrorCodeManager.ShowError(common_50_8.code);
                return;
            }

            // A successful clear is applied by passing OnApplyList a new empty list. This reuses
            // the same path as a full refresh, so no second request is needed.
            Singleton<TeamMode>.Instance.OnApplyList(new List<PTeamApply>());
        }
        /// <summary>
        /// 回复队伍申请
        /// </summary>
        /// <param name="data"></param>
        private void Fun_50_7(com.net.interfaces.INetData data)
        {
            TeamAnswerApplyMsg_50_7 common_50_7 = new TeamAnswerApplyMsg_50_7();
            common_50_7.read(data.GetMemoryStream());

            if (common_50_7.code != 0)
            {
                ErrorCodeManager.ShowError(common_50_7.code);
                return;
            }

            // The applicant's roleId is forwarded once the server accepts the answer from
            // AnswerApply.
            Singleton<TeamMode>.Instance.OnAnswerApply(common_50_7.roleId);
        }
        /// <summary>
        /// 申请队伍
        /// </summary>
        /// <param name="data"></param>
        private void Fun_50_6(com.net.interfaces.INetData data)
        {
            TeamApplyMsg_50_6 common_50_6 = new TeamApplyMsg_50_6();
            common_50_6.read(data.GetMemoryStream());

            if (common_50_6.code != 0)
            {
                // This is the reply to ApplyTeam, and only a failure is shown.
                ErrorCodeManager.ShowError(common_50_6.code);
                return;
            }
        }
        /// <summary>
        /// 回复组队邀请
        /// </summary>
        /// <param name="data"></param>
        private void Fun_50_5(com.net.interfaces.INetData data)
        {
            TeamAgreeInviteMsg_50_5 common_50_5 = new TeamAgreeInviteMsg_50_5();
            common_50_5.read(data.GetMemoryStream());

            if (common_50_5.code != 0)
            {
                // This is the reply to AgreeInvite, and again only a failure is shown.
                ErrorCodeManager.ShowError(common_50_5.code);
                return;
            }
        }
        /// <summary>
        /// 组队邀请
        /// </summary>
        /// <param name="data"></param>
        private void Fun_50_4(com.net.interfaces.INetData data)
        {
            TeamInviteMsg_50_4 common_50_4 = new TeamInviteMsg_50_4();
            common_50_4.read(data.GetMemoryStream());


            // The code check guards OnInvite, so an invite with an error never reaches TeamMode.
            if (common_50_4.code != 0)
            {
                ErrorCodeManager.ShowError(common_50_4.code);
                return;
            }

            Singleton<TeamMode>.Instance.OnInvite(common_50_4);
        }
        /// <summary>
        /// 退出队伍消息
        /// </summary>
        /// <param name="data"></param>
        private void Fun_50_3(com.net.interfaces.INetData data)
        {
            TeamQuitMsg_50_3 common_50_3 = new TeamQuitMsg_50_3();
            common_50_3.read(data.GetMemoryStream());

            // There is no code check, so every quit notice passes its reason to TeamMode.OnQuit.
            Singleton<TeamMode>.Instance.OnQuit(common_50_3.reason);
        }
        /// <summary>
        /// 队伍信息配置
        /// </summary>
        /// <param name="data"></param>
        private void Fun_50_2(com.net.interfaces.INetData data)
        {
            TeamInfoMsg_50_2 common_50_2 = new TeamInfoMsg_50_2();
            common_50_2.read(data.GetMemoryStream());

            // The full team message goes to UpdateMyTeam without a code check.
            Singleton<TeamMode>.Instance.UpdateMyTeam(common_50_2);
        }
        /// <summary>
        /// 创建队伍
        /// </summary>
        /// <param name="data"></param>
        private void Fun_50_1(com.net.interfaces.INetData data)
        {
            TeamCreateMsg_50_1 common_50_1= new TeamCreateMsg_50_1();
            common_50_1.read(data.GetMemoryStream());

            if (common_50_1.code != 0)
            {
                ErrorCodeManager.ShowError(common_50_1.code);
                return;
            }
			// The flag is set only after a successful create. A nearby invite is then sent with
			// roleId 0.
			Singleton<TeamMode>.Instance.isCreateTram = true;

            Invite(1, 0);

            // The pending invite runs once. The flag is cleared before the second invite so a
            // later create will not repeat it, and that invite goes on channel 4 to ChatView's
            // clickId. On a guild map, Invite rewrites both channels to 3.
            if (Singleton<TeamMode>.Instance.needInviteAfterCreateTeam)
            {
                Singleton<TeamMode>.Instance.needInviteAfterCreateTeam = false;
                Invite(4, Singleton<ChatView>.Instance.clickId);
            }
        }

        #region 请求

        /// <summary>
        /// 队伍列表
        /// </summary>
        /// <param name="mapId"></param>
        public void GetTeamList(uint mapId)
        {
            // The map id is written into the request, and the reply is handled by Fun_50_15.
            MemoryStream stream = Module_50.write_50_15(mapId);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 申请队伍
        /// </summary>
        /// <param name="teamId"></param>
        public void ApplyTeam(uint teamId)
        {
            MemoryStream stream = Module_50.write_50_6(teamId);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 创建队伍
        /// </summary>
        /// <param name="mapId"></param>
        public void CreateTeam(uint mapId,bool isChat = false)
        {
            // isJoin and isChat are set right after sending, before the server answers. The error
            // path of Fun_50_1 does not change them.
            MemoryStream stream = Module_50.write_50_1(mapId);
            AppNet.gameNet.send(stream);
            Singleton<TeamMode>.Instance.isJoin = true;
            Singleton<TeamMode>.Instance.isChat = isChat;
        }

        /// <summary>
        /// 退出队伍
        /// </summary>
        public void QuitTeam()
        {
            MemoryStream stream = Module_50.write_50_3();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 回复组队邀请
        /// </summary>
        /// <param name="teamId"></param>
        public void AgreeInvite(uint teamId, uint mapId)
        {
            // Both the team id and the map id are written. The reply arrives at Fun_50_5.
            MemoryStream stream = Module_50.write_50_5(teamId, mapId);
            AppNet.gameNet.send(stream);
        }


        /// <summary>
        /// 拒绝组队邀请
        /// </summary>
        /// <param name="teamId"></param>
        /// <param name="roleId"></param>
        public void TeamRejectInvite(uint teamId, ulong roleId)
        {
            // This sends 50_22, the same id whose incoming handler shows a rejecting player's
            // name.
            MemoryStream stream = Module_50.write_50_22(teamId, roleId);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 队长踢出队伍
        /// </summary>
        /// <param name="roleId"></param>
        public void KickOther(ulong roleId)
        {
            // The reply, Fun_50_10, removes this roleId through TeamMode only on success.
            MemoryStream stream = Module_50.write_50_10(roleId);
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 回复队伍申请
        /// </summary>
        /// <param name="roleId"></param>
        /// <param name="agree">是否同意</param>
        public void AnswerApply(ulong roleId, bool agree)
        {
            // The agree flag is written as passed, and the result comes back through Fun_50_7.
            MemoryStream stream = Module_50.write_50_7(roleId, agree);
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 组队邀请-好友
        /// </summary>
        public void GetAvailInviteFriend()
        {
            // OpenView(true) is paired with the close in Fun_50_13. No other method in this class
            // closes it if that reply does not arrive.
            Singleton<WaitingView>.Instance.OpenView(true);

            MemoryStream stream = Module_50.write_50_13();
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 组队邀请-帮会
        /// </summary>
        public void GetAvailInviteGuild()
        {
            Singleton<WaitingView>.Instance.OpenView(true);

            // The arguments 1 here and 2 in GetAvailInviteNear are the only difference between the
            // two requests. Both share the 50_14 reply and its close.
            MemoryStream stream = Module_50.write_50_14(1);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 组队邀请-邻居
        /// </summary>
        public void GetAvailInviteNear()
        {
            Singleton<WaitingView>.Instance.OpenView(true);

            MemoryStream stream = Module_50.write_50_14(2);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// This requests the applicant list. The waiting view opened here is closed by Fun_50_9.
        /// </summary>
        public void GetApplyList()
        {
            Singleton<WaitingView>.Instance.OpenView(true);

            MemoryStream stream = Module_50.write_50_9();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 清空申请列表
        /// </summary>
        public void ClearApplyList()
        {
            // The waiting view is closed by Fun_50_8, which on success empties the list locally.
            Singleton<WaitingView>.Instance.OpenView(true);

            MemoryStream stream = Module_50.write_50_8();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 发出组队邀请
        /// </summary>
        /// <param name="channel">邀请消息(1 周边玩家; 2 帮会玩家; 3 好友; 4 邻居)</param>
        /// <param name="roleId"></param>
        public void Invite(byte channel, ulong roleId)
        {
			// The guild-map override runs before the text is chosen and before writing. For
			// example, Invite(1, 0) on a guild map sends channel 3 and shows the TeamCopyMode_1100
			// text. Elsewhere, channel 1 shows TeamCopyMode_1000 and any other channel shows
			// TeamCopyMode_1100.
			if(MapParser.Instance.IsGuildMap)channel = 3;
            if (channel==1)
            {
                MessageManager.Show(global::LanguageManager.GetWord("TeamCopyMode_1000"), MessageManager.ShowType.NORMAL);
            }
            else
            {
                MessageManager.Show(global::LanguageManager.GetWord("TeamCopyMode_1100"), MessageManager.ShowType.NORMAL);
            }


            // The text is shown before sending, whatever the server replies. Failures come back
            // through Fun_50_4.
            MemoryStream stream = Module_50.write_50_4(channel, roleId);
            AppNet.gameNet.send(stream);

        }

        /// <summary>
        /// 队长切换地图
        /// </summary>
        public void ChangeMap(uint mapId, ushort minLvl, ushort maxLvl)
        {
            // The map id and level bounds are written together, and the reply is handled by
            // Fun_50_11.
            MemoryStream stream = Module_50.write_50_11(mapId, minLvl, maxLvl);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 查看XXX队伍信息
        /// </summary>
        /// <param name="teamId"></param>
        public void ViewTeamInfo(uint teamId)
        {
            // The view opened here is closed by Fun_50_16 on both error and success.
            Singleton<WaitingView>.Instance.OpenView(true);

            MemoryStream stream = Module_50.write_50_16(teamId);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 寻找队伍-群发催促组队消息
        /// </summary>
        public void TeamUrge()
        {
            // The reply is handled by Fun_50_21, which shows text only when a name comes back.
            MemoryStream stream = Module_50.write_50_21();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 自动加入队伍设置
        /// </summary>
        /// <param name="autoJoin">0-关闭  1-开启</param>
        public void SetAutoJoin(bool autoJoin)
        {
            // The bool is handed to the writer directly. The state TeamMode finally stores comes
            // from the Fun_50_12 reply.
            MemoryStream stream = Module_50.write_50_12(autoJoin);

            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 玩家组队进入副本
        /// </summary>
        /// <param name="mapId">地图id</param>
        /// <param name="npcId">NPCID</param>
        public void IntoMap(uint mapId, uint npcId)
        {
            // This request uses the Module_49 writer, and this class registers no listener for its
            // reply.
            MemoryStream stream = Module_49.write_49_22(mapId, npcId);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 召唤跟随
        /// </summary>
        public void CallFollow()
        {
            // The 50_24 reply reaches both this caller (isSelf nonzero) and the members, who may
            // then be prompted to follow.
            MemoryStream stream = Module_50.write_50_24();
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 取消召唤跟随
        /// </summary>
        public void CallOffFollow()
        {
            // A successful cancel triggers the confirmation text in Fun_50_25.
            MemoryStream stream = Module_50.write_50_25();
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 跟随队长
        /// </summary>
        public void FollowLeader()
        {
            // Fun_50_24 calls this directly on team maps and through the prompt on wild maps.
            MemoryStream stream = Module_50.write_50_26();
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 退出自动跟随
        /// </summary>
        public void ExitFollow()
        {
            // Only a failed exit is shown, by Fun_50_27.
            MemoryStream stream = Module_50.write_50_27();
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 选项 0：假装退出，1：退出关闭界面
        /// </summary>
        /// <param name="opt"></param>
        public void OutTeam(byte opt)
        {
            // The opt byte goes to the writer unchanged.
            MemoryStream stream = Module_50.write_50_30(opt);
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 转移队长
        /// </summary>
        public void TeamTransferLeader(ulong roleId)
        {
            // The 50_32 reply uses isSelf to tell the transferring client apart from the other
            // members.
            MemoryStream stream = Module_50.write_50_32(roleId);
            AppNet.gameNet.send(stream);
        }

		/// <summary>
		/// This starts the leader application with no target argument. The 50_33 reply tells the
		/// applicant and the leader apart by isSelf.
		/// </summary>
		public void RequestTeamTransferLeader()
		{
			MemoryStream stream = Module_50.write_50_33();
			AppNet.gameNet.send(stream);
		}

		public void NoticeTeam(byte isAgree,ulong roleId)
		{
			// isAgree is 1 or 0 from the Fun_50_33 dialog, and roleId is the applicant's fromId.
			// The server's 50_34 reply reports the outcome to both sides.
			MemoryStream stream = Module_50.write_50_34(isAgree,roleId);
			AppNet.gameNet.send(stream);
		}

        #endregion
    }
}
