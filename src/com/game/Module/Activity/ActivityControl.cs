/*
 * Receives server messages for activity, gift, invite-code and boss-purchase features, and sends a
 * few matching requests. NetListener binds each command number to a private Fun_ handler through
 * AppNet.main.addCMD. Each handler builds its message object, reads the incoming stream into it,
 * and passes the decoded fields to the ActivityMode singleton or to a view. Most handlers that
 * carry a result code show it through ErrorCodeManager when it is non-zero and change state only
 * when it is zero. Shared data lives in ActivityMode; the class keeps only the isLoadIng flag.
 * Request methods build a stream with a Module_29 or Module_136 writer and send it on
 * AppNet.gameNet.
 */
using com.game.module.test;
using System;
using System.Collections.Generic;
using Com.Game.Module.Waiting;
using Proto;
using com.net.interfaces;
using System.IO;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.Public.Message;
using com.game;
using Assets.Scripts.com.game.module.main;

namespace Com.Game.Module.Activity
{
    /// <summary>
    /// Singleton-style controller built on BaseControl, which calls NetListener to register its
    /// handlers. A command that is not registered there never reaches any Fun_ method in this
    /// class.
    /// </summary>
    public class ActivityControl : BaseControl<ActivityControl>
    {
		/// <summary>
		/// Starts false and is set to true by the first type 2 notice in Fun_29_40. From then on,
		/// type 2 notices are ignored for the life of this instance, so only the first one is
		/// stored.
		/// </summary>
		private bool isLoadIng = false;

        /// <summary>
        /// Registers one handler per command: gift commands under GiftModule, invite-code commands
        /// 89_1 to 89_4 under InviteFriendModule, and the boss purchase 136_4 under BossModule. A
        /// command number missing from this list has no handler here, even if a Fun_ method for it
        /// exists.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(GiftModule.CMD_29_0, Fun_29_0);
            AppNet.main.addCMD(GiftModule.CMD_29_1, Fun_29_1);
            AppNet.main.addCMD(GiftModule.CMD_29_5, Fun_29_5);
            AppNet.main.addCMD(GiftModule.CMD_29_6, Fun_29_6);
            AppNet.main.addCMD(GiftModule.CMD_29_7, Fun_29_7);
            AppNet.main.addCMD(GiftModule.CMD_29_8, Fun_29_8);
            AppNet.main.addCMD(GiftModule.CMD_29_20, Fun_29_20);
            AppNet.main.addCMD(GiftModule.CMD_29_17, Fun_29_17);
            AppNet.main.addCMD(GiftModule.CMD_29_39, Fun_29_39);
            AppNet.main.addCMD(GiftModule.CMD_29_40, Fun_29_40);
            AppNet.main.addCMD(GiftModule.CMD_29_41, Fun_29_41);
            AppNet.main.addCMD(GiftModule.CMD_29_42, Fun_29_42);
            AppNet.main.addCMD(GiftModule.CMD_29_43, Fun_29_43);
            AppNet.main.addCMD(GiftModule.CMD_29_44, Fun_29_44);
            AppNet.main.addCMD(GiftModule.CMD_29_46, Fun_29_46);
            AppNet.main.addCMD(GiftModule.CMD_29_48, Fun_29_48);
            AppNet.main.addCMD(GiftModule.CMD_29_49, Fun_29_49);
            AppNet.main.addCMD(GiftModule.CMD_29_50, Fun_29_50);
            AppNet.main.addCMD(GiftModule.CMD_29_52, Fun_29_52);
            AppNet.main.addCMD(GiftModule.CMD_29_53, Fun_29_53);
            AppNet.main.addCMD(GiftModule.CMD_29_54, Fun_29_54);
            AppNet.main.addCMD(GiftModule.CMD_29_55, Fun_29_55);
            AppNet.main.addCMD(GiftModule.CMD_29_56, Fun_29_56);
            AppNet.main.addCMD(GiftModule.CMD_29_57, Fun_29_57);
            AppNet.main.addCMD(GiftModule.CMD_29_58, Fun_29_58);
            AppNet.main.addCMD(GiftModule.CMD_29_59, Fun_29_59);
            AppNet.main.addCMD(GiftModule.CMD_29_60, Fun_29_60);
            AppNet.main.addCMD(GiftModule.CMD_29_61, Fun_29_61);
            AppNet.main.addCMD(GiftModule.CMD_29_68, Fun_29_68);

            // The commands are not registered in numeric order, but each one maps to the Fun_
            // method that carries the same number, as in 29_72 to Fun_29_72.
            AppNet.main.addCMD(GiftModule.CMD_29_72, Fun_29_72);
            AppNet.main.addCMD(GiftModule.CMD_29_73, Fun_29_73);

            AppNet.main.addCMD(InviteFriendModule.CMD_89_1, Fun_89_1);
            AppNet.main.addCMD(InviteFriendModule.CMD_89_2, Fun_89_2);
            AppNet.main.addCMD(InviteFriendModule.CMD_89_3, Fun_89_3);
            AppNet.main.addCMD(InviteFriendModule.CMD_89_4, Fun_89_4);

			// These four gift commands cover the rank-sprint activity: open list, rank detail,
			// goal state and goal reward claim. They are paired with the request methods in the
			// region below.
			AppNet.main.addCMD(GiftModule.CMD_29_133, Fun_29_133);
            AppNet.main.addCMD(GiftModule.CMD_29_134, Fun_29_134);
            AppNet.main.addCMD(GiftModule.CMD_29_135, Fun_29_135);
			AppNet.main.addCMD(GiftModule.CMD_29_136,Fun_29_136);
			// Boss purchase replies are registered here even though they are not gift commands, so
			// the result goes to ActivityMode through Fun_136_4.
			AppNet.main.addCMD(BossModule.CMD_136_4,Fun_136_4);

        }

		/// <summary>
		/// Serialises the single type byte with Module_136.write_136_4 and sends it. The response
		/// is read by Fun_136_4, which is registered for command 136_4.
		/// </summary>
		public void Request_136_4(byte type) {
			MemoryStream stream = Module_136.write_136_4(type) ;
			AppNet.gameNet.send(stream);
		}

		/// <summary>
		/// Success is signalled only by code 0, which calls Update_TickBuySucc with no other
		/// fields. Any other code is shown as an error and leaves ActivityMode untouched.
		/// </summary>
		private void Fun_136_4(INetData receiveData) {
			BossBuyTimesMsg_136_4 msg = new BossBuyTimesMsg_136_4();
			msg.read(receiveData.GetMemoryStream());
			if(msg.code != 0) {
				ErrorCodeManager.ShowError(msg.code);
			}else{
				Singleton<ActivityMode>.Instance.Update_TickBuySucc();
			}
		}
		#region

		/// <summary>
		/// Passes the whole decoded list to UpdateRankOpenInfo without checking a result code,
		/// since this message is read as data only.
		/// </summary>
		private void Fun_29_133( INetData receiveData ) { 
			GiftOpenRankMsg_29_133 msg = new GiftOpenRankMsg_29_133();
			msg.read(receiveData.GetMemoryStream());
			Singleton<ActivityMode>.Instance.UpdateRankOpenInfo(msg.list);
		}
		/// <summary>
		/// Does not touch ActivityMode. The rank list, the player's position and the rank type go
		/// straight to CompeteActivityRankView.OpenRank, so the view opens from this reply.
		/// </summary>
		private void Fun_29_134( INetData receiveData ) { 
			GiftOpenRankListMsg_29_134 msg = new GiftOpenRankListMsg_29_134();
			msg.read(receiveData.GetMemoryStream());
			Singleton<CompeteActivityRankView>.Instance.OpenRank(msg.rankList ,msg.pos ,msg.rankType);
		}
        /// <summary>
        /// Pushes the goal state for one rank type into ActivityMode. There is no result code, so
        /// every reply is applied.
        /// </summary>
        private void Fun_29_135(INetData receiveData)
        {
            GiftUpdateGoalStateMsg_29_135 msg = new GiftUpdateGoalStateMsg_29_135();
            msg.read(receiveData.GetMemoryStream());
            Singleton<ActivityMode>.Instance.UpdateGoalRewardState(msg.rankType, msg.goalState);
        }
        /// <summary>
        /// On code 0, only the pair of rank type and goal id is marked as claimed through
        /// UpdateGoalRewardGetState. Any other code shows the error and changes nothing.
        /// </summary>
        private void Fun_29_136( INetData receiveData ){ 
            GiftGetGoalRewardMsg_29_136 msg = new GiftGetGoalRewardMsg_29_136();            
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {  
                Singleton<ActivityMode>.Instance.UpdateGoalRewardGetState(msg.rankType, msg.goalId);
            }
            else {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
		//136  请求领取排行榜活动奖励
		public void RequestGetGoalAward( ushort rankType, uint goalId ){
			// Writes the rank type first and the goal id second. The reply is handled by
			// Fun_29_136.
			MemoryStream stream = Module_29.write_29_136( rankType, goalId );
			AppNet.gameNet.send( stream );
		}
        /// <summary>
        /// 请求当前排行冲刺活动
        /// </summary>
        public void RequestRankOpenActivityInfo()
        {
            // Takes no arguments; the reply list is stored through Fun_29_133.
            MemoryStream stream = Module_29.write_29_133();
            AppNet.gameNet.send(stream);
        }

      

        /// <summary>
        /// 请求当前排行冲刺活动具体名次信息
        /// </summary>
        public void RequestRankInfo(ushort rankType)
        {
            // The reply is handled by Fun_29_134, which opens the rank view directly rather than
            // caching the result.
            MemoryStream stream = Module_29.write_29_134(rankType);
            AppNet.gameNet.send(stream);
        }



        #endregion
        /// <summary>
        /// 抢和平币
        /// </summary>
        /// <param name="receiveData"></param>
        private void Fun_29_73(INetData receiveData)
        {
            // On failure it returns right after showing the error. On success it calls
            // UpdateActivityId with no data taken from the message.
            GiftBuyHundredMsg_29_73 msg = new GiftBuyHundredMsg_29_73();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<ActivityMode>.Instance.UpdateActivityId();
        }
        /// <summary>
        /// 百倍黄金
        /// </summary>
        /// <param name="receiveData"></param>
        private void Fun_29_72(INetData receiveData)
        {
            // Hands the whole message object to ActivityMode instead of single fields, so
            // ActivityMode decides which fields it reads.
            GiftHundredInfoMsg_29_72 msg = new GiftHundredInfoMsg_29_72();
            msg.read(receiveData.GetMemoryStream());
            Singleton<ActivityMode>.Instance.UpdateHundredGiftInfo(msg);
        }
        /// <summary>
        /// 微信关注
        /// </summary>
        /// <param name="receiveData"></param>
        private void Fun_29_68(INetData receiveData)
        {
            // Stores the whole message through UpdateAttentionWX, with no result code to check.
            GiftWechatFollowMsg_29_68 msg = new GiftWechatFollowMsg_29_68();
            msg.read(receiveData.GetMemoryStream());
            Singleton<ActivityMode>.Instance.UpdateAttentionWX(msg);
        }
        /// <summary>
        /// 回归活动单条
        /// </summary>
        /// <param name="receiveData"></param>
        private void Fun_29_61(INetData receiveData)
        {
            // Passes a single-entry update to ActivityMode; full lists arrive through Fun_29_59.
            GiftReturnLandingActivityUpdateMsg_29_61 msg = new GiftReturnLandingActivityUpdateMsg_29_61();
            msg.read(receiveData.GetMemoryStream());
            Singleton<ActivityMode>.Instance.UpdateReturnLangingUpdate(msg);
        }
        /// <summary>
        /// 回归活动领取
        /// </summary>
        /// <param name="receiveData"></param>
        private void Fun_29_60(INetData receiveData)
        {
            // Closes the waiting view before checking the code, so it closes on both success and
            // failure.
            GiftGetReturnLandingActivityRewardMsg_29_60 msg = new GiftGetReturnLandingActivityRewardMsg_29_60();
            msg.read(receiveData.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code == 0)
            {
                // Always works on the first entry of ReturnLandingList and searches its list for
                // the entry whose day equals msg.day.
                var baseItem = Singleton<ActivityMode>.Instance.ReturnLandingList[0];
                var item = baseItem.list.Find(s=>
                {
                    if (s.day == msg.day)
                        return true;
                    return false;
                });
                // A type of 1 marks the land reward as claimed (status 2); every other type marks
                // the pay reward instead.
                if (msg.type == 1)
                    item.landStatus = 2;
                else
                    item.payStatus = 2;
                // After the status change, the message is forwarded to UpdateGetZhanliGift as the
                // last step.
                Singleton<ActivityMode>.Instance.UpdateGetZhanliGift(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }

        }
        /// <summary>
        /// 回归活动信息
        /// </summary>
        /// <param name="receiveData"></param>
        private void Fun_29_59(INetData receiveData)
        {
            // Replaces the return-activity data with the full info message through
            // UpdateReturnLangingInfo.
            GiftReturnLandingActivityMsg_29_59 msg = new GiftReturnLandingActivityMsg_29_59();
            msg.read(receiveData.GetMemoryStream());
            Singleton<ActivityMode>.Instance.UpdateReturnLangingInfo(msg);
        }

        /// <summary>
        /// 消费返礼信息
        /// </summary>
        /// <param name="receiveData"></param>
        private void Fun_29_56(INetData receiveData)
        {
            // Full list of cost-return gifts; Fun_29_58 later applies partial updates with
            // UpdateGiftReturnData.
            GiftCostReturnGiftMsg_29_56 msg = new GiftCostReturnGiftMsg_29_56();
            msg.read(receiveData.GetMemoryStream());
            Singleton<ActivityMode>.Instance.UpdateGiftReturn(msg.list);
        }
        /// <summary>
        /// 领取返礼
        /// </summary>
        /// <param name="receiveData"></param>
        private void Fun_29_57(INetData receiveData)
        {
            // Only the failure path acts here: a non-zero code is shown as an error.
            GiftGetCostReturnGiftMsg_29_57 msg = new GiftGetCostReturnGiftMsg_29_57();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        /// <summary>
        /// 更新消费返礼
        /// </summary>
        /// <param name="receiveData"></param>
        private void Fun_29_58(INetData receiveData)
        {
            // Passes only msg.list on, leaving the merge with data stored by Fun_29_56 to
            // UpdateGiftReturnData.
            GiftCostReturnGiftUpdateMsg_29_58 msg = new GiftCostReturnGiftUpdateMsg_29_58();
            msg.read(receiveData.GetMemoryStream());
            Singleton<ActivityMode>.Instance.UpdateGiftReturnData(msg.list);
        }

        /// <summary>
        /// 累计登录
        /// </summary>
        /// <param name="receiveData"></param>
        private void Fun_29_55(INetData receiveData)
        {
            // On code 0 it records lastRewardId as the newest claimed reward. The login day count
            // is left as it was.
            GiftGetSumDaysRewardMsg_29_55 msg = new GiftGetSumDaysRewardMsg_29_55();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                Singleton<ActivityMode>.Instance.UpdateLoginRewardId(msg.lastRewardId);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        /// <summary>
        /// Writes the login day total first and then the last reward id, both from one message with
        /// no result code.
        /// </summary>
        private void Fun_29_54(INetData receiveData)
        {
            GiftLoginSumDaysInfoMsg_29_54 msg = new GiftLoginSumDaysInfoMsg_29_54();
            msg.read(receiveData.GetMemoryStream());
            Singleton<ActivityMode>.Instance.UpdateLoginDay(msg.sum);
            Singleton<ActivityMode>.Instance.UpdateLoginRewardId(msg.lastRewardId);
        }
        /// <summary>
        /// 激活邀请码
        /// </summary>
        /// <param name="data"></param>
        private void Fun_89_4(INetData data)
        {
            // Only a non-zero code has an effect here, showing the error.
            InviteCodeAckFriendMsg_89_4 msg = new InviteCodeAckFriendMsg_89_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        private void Fun_29_46(INetData receiveData)
        {
            // On code 0 the reward state from the message is stored with UpdateSDKBindRewardState;
            // otherwise the error is shown.
            GiftSdkBindRewardMsg_29_46 msg = new GiftSdkBindRewardMsg_29_46();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                Singleton<ActivityMode>.Instance.UpdateSDKBindRewardState(msg.rewardState);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        /// <summary>
        /// 领取邀请码奖励
        /// </summary>
        /// <param name="data"></param>
        private void Fun_89_3(INetData data)
        {
            // Returns early on a non-zero code, so UpdateInviteCodeGetReward only runs with a
            // target id the server accepted.
            InviteCodeGetRewardMsg_89_3 msg = new InviteCodeGetRewardMsg_89_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;

            }
            Singleton<ActivityMode>.Instance.UpdateInviteCodeGetReward(msg.targetId);

        }
        /// <summary>
        /// 邀请码鼓励数量
        /// </summary>
        /// <param name="data"></param>
        private void Fun_89_2(INetData data)
        {
            // Passes the target list to ActivityMode with no code check.
            InviteCodeTargetMsg_89_2 msg = new InviteCodeTargetMsg_89_2();
            msg.read(data.GetMemoryStream());
            Singleton<ActivityMode>.Instance.UpdateInviteCodeTarget(msg.list);
        }
        /// <summary>
        /// 邀请码
        /// </summary>
        /// <param name="data"></param>
        private void Fun_89_1(INetData data)
        {
            // Stores the whole invite-code message through UpdateInvitationCode.
            InviteCodeInfoMsg_89_1 msg = new InviteCodeInfoMsg_89_1();
            msg.read(data.GetMemoryStream());
            Singleton<ActivityMode>.Instance.UpdateInvitationCode(msg);
        }
        /// <summary>
        /// 领取QQ好友邀请活动奖励
        /// </summary>
        /// <param name="data"></param>
        private void Fun_29_39(INetData data)
        {
            // Sends the decoded message straight to QQInviteFriendView.ShowInfo; no result code is
            // checked here.
            GiftQqInviteFriendMsg_29_39 msg = new GiftQqInviteFriendMsg_29_39();
            msg.read(data.GetMemoryStream());
            Singleton<QQInviteFriendView>.Instance.ShowInfo( msg );
        }
        /// <summary>
        /// 微信礼包下发
        /// </summary>
        /// <param name="data"></param>
        private void Fun_29_17(INetData data)
        {
            // Stores the whole message through UpdateWeixin.
            GiftWeixinGiftMsg_29_17 msg = new GiftWeixinGiftMsg_29_17();
            msg.read( data.GetMemoryStream() );
            Singleton<ActivityMode>.Instance.UpdateWeixin(msg);
        }
        /// <summary>
        /// 开服七日礼包状态
        /// </summary>
        /// <param name="data"></param>
        private void Fun_29_0(INetData data)
        {
            // Day status for the seven-day gift goes to UpdateDayInfo; Fun_29_1 later reapplies it
            // with ApplyDayInfo after a claim.
            GiftLoginGiftStatusMsg_29_0 msg = new GiftLoginGiftStatusMsg_29_0();
            msg.read( data.GetMemoryStream() );
            Singleton<ActivityMode>.Instance.UpdateDayInfo( msg );
        }
        /// <summary>
        /// 领取开服七日礼包
        /// </summary>
        /// <param name="data"></param>
        private void Fun_29_1(INetData data)
        {
            // The waiting view is closed first, so it closes on every reply.
            GiftGetLoginGiftMsg_29_1 msg = new GiftGetLoginGiftMsg_29_1();
            msg.read( data.GetMemoryStream() );
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code == 0)
            {
                // The award is recorded first and ApplyDayInfo runs after it, so the day info is
                // reapplied once the claim is stored.
                Singleton<ActivityMode>.Instance.UpdateAward( msg );
                Singleton<ActivityMode>.Instance.ApplyDayInfo();
            }
            else
            {
                ErrorCodeManager.ShowError( msg.code );
            }
        }
        /// <summary>
        /// 在线有礼下发
        /// </summary>
        /// <param name="data"></param>
        private void Fun_29_5(INetData data)
        {
            // Stores the online-gift message through UpdateOnlineGift.
            GiftOnlineGiftMsg_29_5 msg = new GiftOnlineGiftMsg_29_5();
            msg.read( data.GetMemoryStream() );
            Singleton<ActivityMode>.Instance.UpdateOnlineGift( msg );
        }
        /// <summary>
        /// 领取在线有礼
        /// </summary>
        /// <param name="data"></param>
        private void Fun_29_6(INetData data)
        {
            // Closes the waiting view before branching on the code, so it closes on both outcomes.
            GiftGetOnlineGiftMsg_29_6 msg = new GiftGetOnlineGiftMsg_29_6();
            msg.read( data.GetMemoryStream() );
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code == 0)
            {
                Singleton<ActivityMode>.Instance.UpdateGetOnlineGift( msg );
            }
            else
            {
                ErrorCodeManager.ShowError( msg.code );
            }
        }
        /// <summary>
        /// 领取每日等级礼包信息下发
        /// </summary>
        /// <param name="data"></param>
        private void Fun_29_7(INetData data)
        {
            // Stores level-gift info through UpdateLevelGiftInfo.
            GiftLevelGiftMsg_29_7 msg = new GiftLevelGiftMsg_29_7();
            msg.read( data.GetMemoryStream() );
            Singleton<ActivityMode>.Instance.UpdateLevelGiftInfo( msg );
        }
        /// <summary>
        /// 领取每日等级礼包
        /// </summary>
        /// <param name="data"></param>
        private void Fun_29_8(INetData data)
        {
            // Closes the waiting view first; on code 0 the claim goes to UpdateGetLevelGift,
            // otherwise the error is shown.
            GiftGetLevelGiftMsg_29_8 msg = new GiftGetLevelGiftMsg_29_8();
            msg.read( data.GetMemoryStream() );
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code == 0)
            {
                Singleton<ActivityMode>.Instance.UpdateGetLevelGift( msg );
            }
            else
            {
                ErrorCodeManager.ShowError( msg.code );
            }
        }
        /// <summary>
        /// 战力下发
        /// </summary>
        /// <param name="data"></param>
        private void Fun_29_41(INetData data)
        {
            // Stores fight-point gift info through UpdateZhanliGiftInfo.
            GiftFightpointGiftMsg_29_41 msg = new GiftFightpointGiftMsg_29_41();
            msg.read( data.GetMemoryStream() );
            Singleton<ActivityMode>.Instance.UpdateZhanliGiftInfo( msg );
        }
        /// <summary>
        /// 领取战力礼包
        /// </summary>
        /// <param name="data"></param>
        private void Fun_29_42(INetData data)
        {
            // Closes the waiting view first; on code 0 the claim goes to UpdateGetZhanliGift,
            // otherwise the error is shown.
            GiftGetFightpointGiftMsg_29_42 msg = new GiftGetFightpointGiftMsg_29_42();
            msg.read( data.GetMemoryStream() );
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code == 0)
            {
                Singleton<ActivityMode>.Instance.UpdateGetZhanliGift( msg );
            }
            else
            {
                ErrorCodeManager.ShowError( msg.code );
            }
        }
        /// <summary>
        /// Overwrites isTestMode with the status value, with no code check.
        /// </summary>
        private void Fun_29_20(INetData data)
        {
            GiftIsTestModeMsg_29_20 msg = new GiftIsTestModeMsg_29_20();
            msg.read( data.GetMemoryStream() );
            Singleton<ActivityMode>.Instance.isTestMode = msg.status;
        }


        /// <summary>
        /// 活动公告
        /// </summary>
        /// <param name="data"></param>
        private void Fun_29_40( INetData data )
        {
            // Type 1 and type 2 notices go to different ActivityMode fields. Any other type is
            // ignored.
            GiftActivityNoticeMsg_29_40 msg = new GiftActivityNoticeMsg_29_40();
            msg.read( data.GetMemoryStream() );
            // Type 1 is applied on every arrival: the message replaces gongGaoMsg and
            // DataUpdate(7) is raised. isGongGao is set only when there is at least one info entry
            // and is never cleared here.
            if ( msg.type == 1) {		
                Singleton<ActivityMode>.Instance.gongGaoMsg = msg;
                if ( msg.info.Count >= 1 ) {
                    Singleton<ActivityMode>.Instance.isGongGao = true;
                }
                Singleton<ActivityMode>.Instance.DataUpdate(7);
            } else if ( isLoadIng == false && msg.type == 2) {
				Singleton<ActivityMode>.Instance.activityNoticeMode = msg;

				if( msg.info.Count >= 1){
					Singleton<ActivityMode>.Instance.ShowGongGaoTips = true;
				}

				// Setting the flag after storing the notice blocks every later type 2 message.
				isLoadIng = true;
            }
        }
        /// <summary>
        /// 更新登陆活动
        /// </summary>
        /// <param name="data"></param>
        private void Fun_29_43(INetData data)
        {
            // Merges entries into loginActivityList keyed by id, creating the dictionary on first
            // use. Existing ids are overwritten and ids missing from the message are kept.
            GiftLoginActivityMsg_29_43 msg = new GiftLoginActivityMsg_29_43();
            msg.read( data.GetMemoryStream() );
            if (Singleton<ActivityMode>.Instance.loginActivityList == null)
            {
                Singleton<ActivityMode>.Instance.loginActivityList = new Dictionary<uint, PCustomDataType.PLoginActivity>();
            }
            foreach (var siger in msg.info)
            {
                // For type 2 entries, the remaining time is turned into a deadline on the game
                // clock. For example, Time.time 100.4 converts to 100, and 100 plus a restTime of
                // 3600 stores 3700.
                if (siger.type == 2)
                {
                    //如果是限时礼包 刷新剩余时间
                    siger.restTime = Convert.ToUInt32(UnityEngine.Time.time) + siger.restTime;
                }
                Singleton<ActivityMode>.Instance.loginActivityList[siger.id] = siger;
            }
            // Raised once after all entries are merged, not once per entry.
            Singleton<ActivityMode>.Instance.DataUpdate(ActivityMode.UPDATE_LOGIN_LIMIT_TIME);
        }
        /// <summary>
        /// 登录活动领取
        /// </summary>
        /// <param name="data"></param>
        private void Fun_29_44(INetData data)
        {
            // Closes the waiting view first; the reward is applied only on code 0 and only when
            // the id is already in loginActivityList.
            GiftGetLoginActivityMsg_29_44 msg = new GiftGetLoginActivityMsg_29_44();
            msg.read( data.GetMemoryStream() );
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError( msg.code );
            }
            else
            {
                if (Singleton<ActivityMode>.Instance.loginActivityList.ContainsKey( msg.id ))
                {
                    var loginActivity = Singleton<ActivityMode>.Instance.loginActivityList[msg.id];
                    // Finds the status entry for msg.day; its reward list is what the alert shows.
                    var loginActivityStatus = loginActivity.status.Find((s) =>
                    {
                        if (s.day == msg.day)
                        {
                            return true;
                        }
                        return false;
                    });
                    //下发领取后的奖励
                    Singleton<CommonNewItemsAlertView>.Instance.addPGoodsList( loginActivityStatus.reward );
                    // The reward goods are queued with addPGoodsList and then shown by
                    // addComplete.
                    Singleton<CommonNewItemsAlertView>.Instance.addComplete( false, false, string.Empty );
                    // State 2 marks the day as claimed, and the entry is also kept as
                    // loginLimitTimeReward.
                    loginActivityStatus.state = 2;
                    Singleton<ActivityMode>.Instance.loginLimitTimeReward = loginActivityStatus;
                    //开放下一次领取时间
                    loginActivity.restTime = Convert.ToUInt32(UnityEngine.Time.time) + msg.restTime;
                    Singleton<ActivityMode>.Instance.UpdateReward( loginActivity );
                }
            }
        }
        /// <summary>
        /// On code 0 the returned user ids are removed from the invite list. On code 2940 the whole
        /// list is cleared. Any other non-zero code is neither shown nor applied.
        /// </summary>
        private void Fun_29_48(INetData data)
        {
            GiftFbInviteFriendMsg_29_48 msg = new GiftFbInviteFriendMsg_29_48();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                if (msg.code == 2940)
                {
                    Singleton<ActivityMode>.Instance.ClearInviteUsers();
                }
            }
            else
            {
                Singleton<ActivityMode>.Instance.RemoveInviteUsers(msg.fbUidList);
            }
        }

		//5星好评信息
		private void Fun_29_52(INetData data)
		{
			// Writes state, link and reward list before raising DataUpdate(17), so listeners read
			// the new values.
			GiftFiveStarInfoMsg_29_52 msg = new GiftFiveStarInfoMsg_29_52();
			msg.read(data.GetMemoryStream());
			Singleton<WaitingView>.Instance.CloseView();
			Singleton<ActivityMode>.Instance.hpflState = msg.state;
			Singleton<ActivityMode>.Instance.hpflUrl = msg.url;
			Singleton<ActivityMode>.Instance.list_hpflReward = msg.reward;
			Singleton<ActivityMode>.Instance.DataUpdate(17);
		}

		//获取5星好评弹框是否关闭
		private void Fun_29_53(INetData data)
		{
			// Updates only the state; the link and rewards from Fun_29_52 stay as they were, and
			// the same DataUpdate(17) is raised.
			GiftFiveStarClickMsg_29_53 msg = new GiftFiveStarClickMsg_29_53();
			msg.read(data.GetMemoryStream());
			Singleton<WaitingView>.Instance.CloseView();
			Singleton<ActivityMode>.Instance.hpflState = msg.state;
			Singleton<ActivityMode>.Instance.DataUpdate(17);
		}
        //活动推荐
        private void Fun_29_49(INetData data)
        {
            // Stores the invite goods info through UpdateFbInviteInfo.
            GiftFbInviteGoodsInfoMsg_29_49 msg = new GiftFbInviteGoodsInfoMsg_29_49();
            msg.read(data.GetMemoryStream());
            Singleton<ActivityMode>.Instance.UpdateFbInviteInfo(msg);
        }
        private void Fun_29_50(INetData data)
        {
            // On success it shows the localised ActivityControl_100 message before recording the
            // claimed id with UpdateGetFbInviteReward.
            GiftGetFbInviteRewardMsg_29_50 msg = new GiftGetFbInviteRewardMsg_29_50();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            MessageManager.Show(LanguageManager.GetWord("ActivityControl_100"), MessageManager.ShowType.NORMAL);
            Singleton<ActivityMode>.Instance.UpdateGetFbInviteReward(msg.id);
        }
    }
}
