/*
 * Bridges the player-space (community) feature between the game server and the client-side
 * CommunityMode state. Outgoing requests are built by Module_76 write helpers and sent on
 * AppNet.gameNet. Replies come back through handlers that NetListener registers on AppNet.main.
 * Most handlers read the payload, stop with an error popup when the reply carries a nonzero code,
 * and otherwise pass the data to the CommunityMode singleton. Five request methods open the
 * WaitingView overlay, and the handlers for those replies close it. Two replies also post a
 * clickable share line into chat through ChatMode.
 */
using com.game.module.test;
using Proto;
using UnityEngine;
using com.game.utils;
using com.game.vo;
using com.net;
using com.net.interfaces;
using com.game.Public.Message;
using Assets.Scripts.com.game.module.Flower;
using Com.Game.Module.Waiting;
using Com.Game.Module.Chat;

namespace com.game.module.Community
{
    /// <summary>
    /// Holds no instance state of its own: every result is pushed into the CommunityMode, ChatMode,
    /// MessageManager or WaitingView singletons, so callers observe outcomes there rather than
    /// through return values.
    /// </summary>
    class CommunityControl : BaseControl<CommunityControl>
    {

        /// <summary>
        /// Values compared against ZoneShowMsg_76_11.showType; only the photo value is tested, so
        /// any showType other than SHOW_TYPE_PHOTO, including SHOW_TYPE_SHARE, takes the share
        /// wording path.
        /// </summary>
        public const int SHOW_TYPE_SHARE = 1;
        public const int SHOW_TYPE_PHOTO = 2;

        public CommunityControl()
			: base()
		{

		}

		/// <summary>
		/// Binds each server command code to the handler that decodes its reply; a code missing
		/// here means that reply is never read, even if its request method below still sends.
		/// </summary>
		protected override void NetListener()
		{
            // Handlers are registered on AppNet.main while the request methods send through
            // AppNet.gameNet, so both objects must be live for a round trip to complete.
            AppNet.main.addCMD(19457u, Fun_76_1);//个人空间信息
            AppNet.main.addCMD(19458u, Fun_76_2);//留言板信息   
            AppNet.main.addCMD(19459u, Fun_76_3);//进入空间
            AppNet.main.addCMD(19460u, Fun_76_4);//修改个性签名
            AppNet.main.addCMD(19461u, Fun_76_5);//空间点赞
            AppNet.main.addCMD(19462u, Fun_76_6);//留言
            AppNet.main.addCMD(19463u, Fun_76_7);//放礼物
            AppNet.main.addCMD(19464u, Fun_76_8);//摇一摇
            AppNet.main.addCMD(19465u, Fun_76_9);//删除留言信息
            AppNet.main.addCMD(19466u, Fun_76_10);//留言设置
            AppNet.main.addCMD(19467u, Fun_76_11);//展示照片／分享
            AppNet.main.addCMD(19468u, Fun_76_12);//个人行迹
            AppNet.main.addCMD(19469u, Fun_76_13);//修改私密设置
            AppNet.main.addCMD(19470u, Fun_76_14);//修改城市
            AppNet.main.addCMD(19471u, Fun_76_15);//留言红点提示
            AppNet.main.addCMD(19472u, Fun_76_16);//修改生日
            AppNet.main.addCMD(19476u, Fun_76_20);//空间动态信息
            AppNet.main.addCMD(19477u, Fun_76_21);//空间动态
            AppNet.main.addCMD(19478u, Fun_76_22);//发布空间动态
            AppNet.main.addCMD(19479u, Fun_76_23);//删除空间动态
            AppNet.main.addCMD(19480u, Fun_76_24);//点赞空间动态
            AppNet.main.addCMD(19481u, Fun_76_25);//发布评论
            AppNet.main.addCMD(19482u, Fun_76_26);//回复评论
            AppNet.main.addCMD(19483u, Fun_76_27);//回复评论红点提示
            AppNet.main.addCMD(19484u, Fun_76_28);//动态自动跳转信息
            AppNet.main.addCMD(19485u, Fun_76_29);//阅读动态
            AppNet.main.addCMD(19486u, Fun_76_30);//举报动态
            AppNet.main.addCMD(19487u, Fun_76_31);//转发
            AppNet.main.addCMD(19488u, Fun_76_32);//关注
            AppNet.main.addCMD(19489u, Fun_76_33);//关注列表
            AppNet.main.addCMD(19490u, Fun_76_34);//评论信息
            AppNet.main.addCMD(19491u, Fun_76_35);//点赞信息
            AppNet.main.addCMD(19492u, Fun_76_36);//动态详情
            AppNet.main.addCMD(19493u, Fun_76_37);//分享和炫耀
        }
    

        /// <summary>
        /// 分享和炫耀
        /// </summary>
        /// <param name="data"></param>
        private void Fun_76_37(INetData data)
        {
            // Handlers in this class share one shape: construct the reply type, fill it from the
            // packet stream with read, then act on it; reading must happen before any field is
            // touched.
            ZoneMomentsShowMsg_76_37 msg = new ZoneMomentsShowMsg_76_37();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The confirmation popup appears only for the player's own share; the chat line below
            // is added for anyone's share.
            if (MeVo.instance.Id == msg.roleId)
            {
                MessageManager.Show(LanguageManager.GetWord("LoveControl_200"), MessageManager.ShowType.NORMAL);
            }
            // The link is built as ZoneMoment#roleId#momentId inside a url tag; for roleId 5 and
            // momentId 12 the tag reads [url=ZoneMoment#5#12], which the chat link handler can
            // split on the hash signs.
            string info = string.Format("我刚更新了一条动态,快来我的[url={0}#{1}#{2}][u]" + ColorUtils.GetColorText("[00cc2d]", LanguageManager.GetWord("LoveControl_2300")) + "[/u]给我点个赞吧！", "ZoneMoment", msg.roleId, msg.momentId);
            // The message goes into the channel named by msg.chatType, using the sharer's name,
            // level, job, sex and vip from the reply rather than the local player's.
            Singleton<ChatMode>.Instance.AddMsg(msg.roleId, msg.name, msg.turnLvl, msg.sex, msg.job, msg.lvl, msg.vip, info, msg.chatType, 0u, null, false, 0u, 0u);
        }
        //动态详情
        private void Fun_76_36(INetData data)
        {
            ZoneMomentsDetailMsg_76_36 msg = new ZoneMomentsDetailMsg_76_36();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Only the first entry of the list is applied; an empty list leaves the current detail
            // view unchanged.
            if (msg.list.Count > 0)
            {
                Singleton<CommunityMode>.Instance.UpdateZoneMomentsDetail(msg.list[0]);
            }
        }

        /// <summary>
        /// 点赞信息
        /// </summary>
        /// <param name="data"></param>
        private void Fun_76_35(INetData data)
        {
            ZoneLikesInfoMsg_76_35 msg = new ZoneLikesInfoMsg_76_35();
            msg.read(data.GetMemoryStream());
        }
        /// <summary>
        /// 评论信息
        /// </summary>
        /// <param name="data"></param>
        private void Fun_76_34(INetData data)
        {
            ZoneCommentsInfoMsg_76_34 msg = new ZoneCommentsInfoMsg_76_34();
            msg.read(data.GetMemoryStream());
        }



        //关注列表
        private void Fun_76_33(INetData data)
        {
            ZoneFollowInfoMsg_76_33 msg = new ZoneFollowInfoMsg_76_33();
            msg.read(data.GetMemoryStream());
            // The follow list is handed over without a code check, so CommunityMode receives it as
            // decoded.
            Singleton<CommunityMode>.Instance.UpdateFollowInfo(msg);
        }

        //关注
        private void Fun_76_32(INetData data)
        {
            // The overlay opened by SetFollow is closed before the code check, so it is dismissed
            // on failure as well as success.
            Singleton<WaitingView>.Instance.CloseView();
            ZoneFollowMsg_76_32 msg = new ZoneFollowMsg_76_32();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<CommunityMode>.Instance.OnFollow(msg.roleId);
        }

        //转发
        private void Fun_76_31(INetData data)
        {
            ZoneForwardMomentsMsg_76_31 msg = new ZoneForwardMomentsMsg_76_31();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // A successful forward is passed to UpdateZoneMoments, the same call the publish reply
            // uses, so the forwarded item is handled like a newly posted moment.
            Singleton<CommunityMode>.Instance.UpdateZoneMoments(msg.moment);
        }

        //举报动态
        private void Fun_76_30(INetData data)
        {
            ZoneMomentsReportMsg_76_30 msg = new ZoneMomentsReportMsg_76_30();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            MessageManager.Show(LanguageManager.GetWord("CommunityControl_100"), MessageManager.ShowType.NORMAL);
        }

        //阅读动态
        private void Fun_76_29(INetData data)
        {
            ZoneMomentsReadMsg_76_29 msg = new ZoneMomentsReadMsg_76_29();
            msg.read(data.GetMemoryStream());
        }

        //动态自动跳转信息
        private void Fun_76_28(INetData data)
        {
            // Closes the overlay opened by MomentsGoto before decoding, so it is dismissed
            // whatever the reply holds.
            Singleton<WaitingView>.Instance.CloseView();
            ZoneMomentsGotoMsg_76_28 msg = new ZoneMomentsGotoMsg_76_28();
            msg.read(data.GetMemoryStream());
            Singleton<CommunityMode>.Instance.OnZoneMomentsGoto(msg);
        }

        //回复评论红点提示
        private void Fun_76_27(INetData data)
        {
            ZoneReplyCommentTipsMsg_76_27 msg = new ZoneReplyCommentTipsMsg_76_27();
            msg.read(data.GetMemoryStream());
            // The tips value is passed through unchecked; CommunityMode decides whether it lights
            // the reply red dot.
            Singleton<CommunityMode>.Instance.OnReplyCommentTips(msg.tips);
            
        }

        //回复评论
        private void Fun_76_26(INetData data)
        {
            ZoneReplyCommentMsg_76_26 msg = new ZoneReplyCommentMsg_76_26();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Replies to comments and new comments both end in OnReplyComment with the moment id
            // and the returned comment, so one path updates the comment list for either action.
            Singleton<CommunityMode>.Instance.OnReplyComment(msg.momentId, msg.comment);
        }

        //发布评论
        private void Fun_76_25(INetData data)
        {
            ZoneCommentMsg_76_25 msg = new ZoneCommentMsg_76_25();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Same call as the reply handler above; the server's returned comment, not the text
            // the player typed, is what gets added.
            Singleton<CommunityMode>.Instance.OnReplyComment(msg.momentId, msg.comment);
        }

        //点赞动态
        private void Fun_76_24(INetData data)
        {
            ZoneLikeMomentsMsg_76_24 msg = new ZoneLikeMomentsMsg_76_24();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Only the moment id comes back, so CommunityMode must already hold that moment to
            // mark it liked.
            Singleton<CommunityMode>.Instance.UpdateZoneLikeMoments(msg.momentId);
        }

        //删除动态
        private void Fun_76_23(INetData data)
        {
            ZoneDelMomentsMsg_76_23 msg = new ZoneDelMomentsMsg_76_23();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The local copy is removed only after the server confirms with code 0; a failed
            // delete leaves it in place.
            Singleton<CommunityMode>.Instance.DelMoments(msg.momentId);
        }

        //发布动态信息
        private void Fun_76_22(INetData data)
        {
            // Closes the overlay even though AddZoneComment does not open one; closing an already
            // closed view is left to WaitingView.
            Singleton<WaitingView>.Instance.CloseView();
            ZoneAddMomentsMsg_76_22 msg = new ZoneAddMomentsMsg_76_22();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<CommunityMode>.Instance.UpdateZoneMoments(msg.moment);
        }

        //动态信息
        private void Fun_76_21(INetData data)
        {
            // Closes the overlay from GetZoneMoments before the page is handed to OnZoneMoments.
            Singleton<WaitingView>.Instance.CloseView();
            ZoneMomentsMsg_76_21 msg = new ZoneMomentsMsg_76_21();
            msg.read(data.GetMemoryStream());
            Singleton<CommunityMode>.Instance.OnZoneMoments(msg);
        }

        //空间动态信息
        private void Fun_76_20(INetData data)
        {
            ZoneMomentsInfoMsg_76_20 msg = new ZoneMomentsInfoMsg_76_20();
            msg.read(data.GetMemoryStream());
            // Only the cd field of this reply is used.
            Singleton<CommunityMode>.Instance.OnCd(msg.cd);
        }

        //修改生日
        private void Fun_76_16(INetData data)
        {
            ZoneSetBirthdayMsg_76_16 msg = new ZoneSetBirthdayMsg_76_16();
            msg.read(data.GetMemoryStream());
            // Birthday, city and sex replies carry no code check in these handlers; the returned
            // value is applied directly.
            Singleton<CommunityMode>.Instance.SetBirthday(msg.birthday);
        }

        //留言红点提示
        private void Fun_76_15(INetData data)
        {
            ZoneMessageTipsMsg_76_15 msg = new ZoneMessageTipsMsg_76_15();
            msg.read(data.GetMemoryStream());
            // Any arrival of this reply raises the message-board red dot; the payload fields are
            // not consulted.
            Singleton<CommunityMode>.Instance.IsShowZoneMessageTip = true;
        }

        //修改城市
        private void Fun_76_14(INetData data)
        {
            ZoneSetCityMsg_76_14 msg = new ZoneSetCityMsg_76_14();
            msg.read(data.GetMemoryStream());
            // The city value returned by the server, not the one the caller requested, is stored.
            Singleton<CommunityMode>.Instance.SetCity(msg.city);
        }

        //修改私密设置
        private void Fun_76_13(INetData data)
        {
            ZoneSetSexMsg_76_13 msg = new ZoneSetSexMsg_76_13();
            msg.read(data.GetMemoryStream());
            // The sex reply is applied as the server sends it, confirming the SetSex request.
            Singleton<CommunityMode>.Instance.SetSex(msg.sex);
        }

        //个人行迹
        private void Fun_76_12(INetData data)
        {
            ZoneLogMsg_76_12 msg = new ZoneLogMsg_76_12();
            msg.read(data.GetMemoryStream());
        }

        //展示照片／分享信息
        private void Fun_76_11(INetData data)
        {
			ZoneShowMsg_76_11 msg = new ZoneShowMsg_76_11();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
	            ErrorCodeManager.ShowError(msg.code);
				return;
			}
            // Default wording concatenates three localized parts and fills the placeholders with
            // "love_view" and the role id.
            string info = string.Format(LanguageManager.GetWord("LoveControl_100") + ColorUtils.GetColorText("[00cc2d]", LanguageManager.GetWord("LoveControl_2300")) + LanguageManager.GetWord("LoveControl_2400"), "love_view", msg.roleId);
            // For a photo show the whole text is replaced by the LoveControl_2500 pattern, which
            // also takes the colored label as a third argument.
            if (msg.showType == SHOW_TYPE_PHOTO)
            {
                info = string.Format(LanguageManager.GetWord("LoveControl_2500"), "love_view", msg.roleId, ColorUtils.GetColorText("[00cc2d]", LanguageManager.GetWord("LoveControl_2600")));
            }
            else if (MeVo.instance.Id == msg.roleId)
            {
                // The self-notice popup is shown only in the share path; a photo show by the
                // player posts to chat without it.
                MessageManager.Show(LanguageManager.GetWord("LoveControl_200"), MessageManager.ShowType.NORMAL);
            }
			// The chat line is added in both paths, after the wording choice above.
			Singleton<ChatMode>.Instance.AddMsg(msg.roleId, msg.name, msg.turnLvl, msg.sex, msg.job, msg.lvl, msg.vip, info, msg.chatType, 0u, null, false, 0u, 0u);
        }

        //留言设置信息
        private void Fun_76_10(INetData data)
        {
            ZoneMessageSettingMsg_76_10 msg = new ZoneMessageSettingMsg_76_10();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        //删除留言信息
        private void Fun_76_9(INetData data)
        {
            ZoneDeleteMessageMsg_76_9 msg = new ZoneDeleteMessageMsg_76_9();
            msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
	            ErrorCodeManager.ShowError(msg.code);
				return;
			}
            // Removal uses the id echoed by the server, so it matches the entry that was actually
            // deleted.
            Singleton<CommunityMode>.Instance.DelMessage(msg.id);
        }

        //摇一摇信息
        private void Fun_76_8(INetData data)
        {
            ZoneShakeMsg_76_8 msg = new ZoneShakeMsg_76_8();
            msg.read(data.GetMemoryStream());
        }

        //放礼物信息
        private void Fun_76_7(INetData data)
        {
            ZonePlaceGiftMsg_76_7 msg = new ZonePlaceGiftMsg_76_7();
            msg.read(data.GetMemoryStream());
            // The returned count replaces the gift number in CommunityMode.
            Singleton<CommunityMode>.Instance.UpdateGift(msg.num);
        }

        //留言信息
        private void Fun_76_6(INetData data)
        {
            ZoneLeaveMessageMsg_76_6 msg = new ZoneLeaveMessageMsg_76_6();
            msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
	            ErrorCodeManager.ShowError(msg.code);
				return;
			}
            // On success the server's copy of the new message is inserted.
            Singleton<CommunityMode>.Instance.UpdateMessage(msg.message);
        }

        //空间点赞信息
        private void Fun_76_5(INetData data)
        {
            ZoneLikeMsg_76_5 msg = new ZoneLikeMsg_76_5();
            msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
	            ErrorCodeManager.ShowError(msg.code);
				return;
			}
            // The whole reply object is passed, so CommunityMode reads any fields it needs from
            // it.
            Singleton<CommunityMode>.Instance.UpdateZoneLike(msg);
        }

        //修改签名信息
        private void Fun_76_4(INetData data)
        {
            ZoneNoteMsg_76_4 msg = new ZoneNoteMsg_76_4();
            msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
	            ErrorCodeManager.ShowError(msg.code);
				return;
			}
            // The signature stored is the one in the reply, which may differ from what SetNote
            // sent.
            Singleton<CommunityMode>.Instance.OnNote(msg.info);
        }

        //进入空间信息
        private void Fun_76_3(INetData data)
        {
            ZoneEnterMsg_76_3 msg = new ZoneEnterMsg_76_3();
            msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
	            ErrorCodeManager.ShowError(msg.code);
				return;
			}
           
        }

        //留言信息
        private void Fun_76_2(INetData data)
        {
            // Closes the overlay opened by GetMsg, then forwards the board page.
            Singleton<WaitingView>.Instance.CloseView();
            ZoneMessageMsg_76_2 msg = new ZoneMessageMsg_76_2();
            msg.read(data.GetMemoryStream());
            Singleton<CommunityMode>.Instance.OnMessage(msg);
        }

        //个人空间信息
        private void Fun_76_1(INetData data)
        {
            // Closes the overlay opened by GetInfo; the same OnInfo entry point is used for server
            // data and for the cached refresh in GetInfo.
            Singleton<WaitingView>.Instance.CloseView();
            ZoneInfoMsg_76_1 msg = new ZoneInfoMsg_76_1();
            msg.read(data.GetMemoryStream());
            Singleton<CommunityMode>.Instance.OnInfo(msg);
           
        }




        /// <summary>
        /// 获取用户个人空间信息
        /// </summary>
        public void GetInfo(ulong roleId)
        {
            // A request is sent for any other player's id, and for the player's own id only while
            // MyInfo is still null; for example, with MyInfo cached and roleId equal to the local
            // id, nothing is sent.
            if ((Singleton<CommunityMode>.Instance.MyInfo == null && roleId == MeVo.instance.Id) || (roleId != MeVo.instance.Id))
            {
                // The overlay stays open until the reply handler closes it.
                Singleton<WaitingView>.Instance.OpenView();
                System.IO.MemoryStream stream =Module_76.write_76_1(roleId);
                AppNet.gameNet.send(stream);
            }
            else
            {
                // When served from cache, fields that can change elsewhere (guild, level, partner,
                // flower count) are refreshed from MeVo and FlowerMode first; level is cast to
                // ushort to fit the stored field.
                Singleton<CommunityMode>.Instance.MyInfo.guildName = MeVo.instance.guildName;
                Singleton<CommunityMode>.Instance.MyInfo.lvl = (ushort)MeVo.instance.Level;
                Singleton<CommunityMode>.Instance.MyInfo.loveId = MeVo.instance.loveId;
                Singleton<CommunityMode>.Instance.MyInfo.loveName = MeVo.instance.loveName;
                Singleton<CommunityMode>.Instance.MyInfo.flower = Singleton<FlowerMode>.Instance.MyFlowerCount;
                // Re-delivering the cached object through OnInfo makes the view update the same
                // way it would after a server reply.
                Singleton<CommunityMode>.Instance.OnInfo(Singleton<CommunityMode>.Instance.MyInfo);
            }
        }

        /// <summary>
        /// 设置性别
        /// </summary>
        public void SetSex(byte sex)
        {
            // The reply is handled by the sex handler above, which updates CommunityMode with the
            // returned value.
            System.IO.MemoryStream stream = Module_76.write_76_13(sex);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
		/// 设置城市
        /// </summary>
        public void SetCity(uint city)
        {
            // No local state changes here; the city is stored only when the server answers.
            System.IO.MemoryStream stream = Module_76.write_76_14(city);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 设置生日
        /// </summary>
        public void Setbirthday(uint birthday)
        {
            // The birthday is stored locally only from the server's reply.
            System.IO.MemoryStream stream = Module_76.write_76_16(birthday);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 获取动态
        /// </summary>
        public void GetZoneMoments(byte tag,ushort page)
        {
            // The tag and page are sent as given; the overlay is closed by the moments reply
            // handler.
            Singleton<WaitingView>.Instance.OpenView();
            System.IO.MemoryStream stream = Module_76.write_76_21(tag, page);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 回复动态评论
        /// </summary>
        public void RepZoneComment(uint momentId, string content)
        {
            // This reply comes back to the comment handler, which adds the returned comment
            // through OnReplyComment.
            System.IO.MemoryStream stream = Module_76.write_76_25(momentId, content);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 回复动态评论的评论
        /// </summary>
        public void RepZoneRepComment(uint rep_momentId, string content)
        {
            // The id argument is passed straight to the comment-reply request; its answer takes
            // the same OnReplyComment path as a new comment.
            System.IO.MemoryStream stream = Module_76.write_76_26(rep_momentId, content);
            AppNet.gameNet.send(stream);
        }


        /// <summary>
        /// 发布空间动态
        /// </summary>
        public void AddZoneComment(string content, System.Collections.Generic.List<string> pictures)
        {
            // The picture list is passed unchanged to the writer; the new moment appears only once
            // the publish reply succeeds.
            System.IO.MemoryStream stream = Module_76.write_76_22(content, pictures);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 发布留言
        /// </summary>
        public void AddZoneMessage(ulong roleId, uint id, string content)
        {
            // Target role, an id and the text go in one packet; the message handler inserts the
            // server's copy on success.
            System.IO.MemoryStream stream = Module_76.write_76_6(roleId, id, content);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 个人空间点赞
        /// </summary>
        public void ZoneLike(ulong roleId)
        {
            // The result, including any refusal code, arrives at the zone-like handler.
            System.IO.MemoryStream stream = Module_76.write_76_5(roleId);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 获取用户空间留言板信息
        /// </summary>
        public void GetMsg(ulong roleId, byte page)
        {
            // The page is a byte, so at most 256 distinct pages can be requested.
            Singleton<WaitingView>.Instance.OpenView();
            System.IO.MemoryStream stream = Module_76.write_76_2(roleId, page);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 动态点赞
        /// </summary>
        public void Like(uint momentId)
        {
            // A successful like is applied by momentId in the like handler.
            System.IO.MemoryStream stream = Module_76.write_76_24(momentId);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 放礼物
        /// </summary>
        public void AddGift(uint num)
        {
            // The new count is stored from the reply, not from num.
            System.IO.MemoryStream stream = Module_76.write_76_7(num);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 摇晃
        /// </summary>
        public void Shake()
        {
            // The request carries no arguments.
            System.IO.MemoryStream stream = Module_76.write_76_8();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 回复评论tips
        /// </summary>
        public void GetReplyCommentTips()
        {
            // The answer sets the reply red dot through OnReplyCommentTips.
            System.IO.MemoryStream stream = Module_76.write_76_27();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 修改签名
        /// </summary>
        public void SetNote(string info)
        {
            // The signature shown locally changes only after the server returns it.
            System.IO.MemoryStream stream = Module_76.write_76_4(info);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 删除动态
        /// </summary>
        public void DelMoments(uint momentId)
        {
            // The moment stays visible until the delete reply confirms it.
            System.IO.MemoryStream stream = Module_76.write_76_23(momentId);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 动态举报
        /// </summary>
        public void ReportMoments(uint momentId, byte reason, string content)
        {
            // Success shows the CommunityControl_100 notice; failure shows the error code.
            System.IO.MemoryStream stream = Module_76.write_76_30(momentId, reason, content);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 阅读动态
        /// </summary>
        public void MomentsRead(uint momentId)
        {
            // Sent without opening the overlay.
            System.IO.MemoryStream stream = Module_76.write_76_29(momentId);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 动态自动跳转信息
        /// </summary>
        public void MomentsGoto(ulong roleId, ushort page)
        {
            // Opens the overlay that the auto-jump reply handler closes.
            Singleton<WaitingView>.Instance.OpenView();
            System.IO.MemoryStream stream = Module_76.write_76_28(roleId, page);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 删除留言
        /// </summary>
        public void DelMessage(uint id)
        {
            // The board entry is removed by the delete-message handler after confirmation.
            System.IO.MemoryStream stream = Module_76.write_76_9(id);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 分享
        /// </summary>
        public void Share(ChatType type)
        {

        }

        /// <summary>
        /// 转发
        /// </summary>
        public void Forward(uint momentId, string content)
        {
            // The forwarded moment is added by the forward handler through UpdateZoneMoments.
            System.IO.MemoryStream stream = Module_76.write_76_31(momentId, content);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 关注列表
        /// </summary>
        public void GetFollowInfo(ushort page)
        {
            // Unlike SetFollow, no overlay is opened for the list request.
            System.IO.MemoryStream stream = Module_76.write_76_33(page);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 关注
        /// </summary>
        public void SetFollow(ulong roleId)
        {
            // The overlay is closed in the follow handler before its error check, so a refused
            // follow still clears it.
            Singleton<WaitingView>.Instance.OpenView();
            System.IO.MemoryStream stream = Module_76.write_76_32(roleId);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 动态详情
        /// </summary>
        /// <param name="momentId"></param>
        public void GetZoneMomentsDetail(uint momentId)
        {
            // Only the first item of the detail reply is applied.
            System.IO.MemoryStream stream = Module_76.write_76_36(momentId);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 分享
        /// </summary>
        /// <param name="type"></param>
        public void Share(ChatType type, uint momentId)
        {
            // The chat channel enum is cast to byte for the packet; the share handler later posts
            // into msg.chatType from the reply.
            System.IO.MemoryStream stream = Module_76.write_76_37((byte)type, momentId);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 空间动态信息
        /// </summary>
        public void GetZoneMomentsInfo()
        {
            // The reply feeds only its cd value to CommunityMode.
            System.IO.MemoryStream stream = Module_76.write_76_20();
            AppNet.gameNet.send(stream);
        }
    }
}
