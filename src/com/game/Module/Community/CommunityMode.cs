/*
 * Keeps the client-side state of the community zone: profile info, the moments feed, the message
 * board, reply-comment tips, the follow list and a cooldown deadline. Each change is broadcast
 * through DataUpdateWithParam with one of the UPDATE_ codes, so views react to the code instead of
 * polling. The paged lists follow one pattern: a GetNext method bumps a page counter and asks
 * CommunityControl for that page, then the matching On handler stores the server's page and page
 * count, replacing the list on page 1 and appending otherwise. The setters that write to Info
 * expect OnInfo to have run first.
 */
using System.Collections.Generic;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.test;
using com.game.data;
using com.game.vo;
using UnityEngine;

namespace com.game.module.Community
{
	class CommunityMode:BaseMode<CommunityMode>
    {
		public const byte UPDATE_INFO = 1;
		public const byte UPDATE_SEX = 2;
		public const byte UPDATE_BIRTHDAY = 3;
		public const byte UPDATE_CITY = 4;
		public const byte UPDATE_ZONEMOMENTS = 5;
		public const byte UPDATE_MESSAGE = 6;
		public const byte UPDATE_REPLY_COMMENT_TIPS = 7;
		public const byte UPDATE_NOTE = 8;
		public const byte UPDATE_ZONE_MOMENT_COMMENT_ONE = 9;
		public const byte UPDATE_HOT = 10;
		public const byte UPDATE_GIFT = 11;
		public const byte UPDATE_FOLLOW = 12;
		public const byte UPDATE_ZONEMOMENT = 13;
        public const byte UPDATE_HEADICON_AFTER_SET = 14;
        public const byte UPDATE_HEADICON_FAIL_RETURN = 15;
		/// <summary>
		/// Info holds whichever profile is currently shown, while MyInfo is filled only when that
		/// profile's roleId equals the local player's id.
		/// </summary>
		public bool IsShowZoneMessageTip = false;
		public bool IsReplyCommentTips  = false;
		public Proto.ZoneInfoMsg_76_1 Info;
		public Proto.ZoneInfoMsg_76_1 MyInfo;

		private SysPriceVo priceVo;
		public uint GetGiftPrice()
		{
			// The price row is looked up once and cached, and the gift price is its first diam
			// entry.
			priceVo = priceVo==null ? BaseDataMgr.instance.GetDataById<SysPriceVo>(4706u):priceVo;
			return priceVo.diam[0];
		}
		internal void OnInfo(Proto.ZoneInfoMsg_76_1 msg)
		{
			this.Info = msg;
			if (msg.roleId == MeVo.instance.Id)
			{
				this.MyInfo = msg;
			}
			DataUpdateWithParam(UPDATE_INFO,msg);
		}
		internal void SetSex(byte sex)
		{
			Info.sex = sex;
			DataUpdateWithParam(UPDATE_SEX,sex);
		}
		internal void SetBirthday(uint birthday)
		{
			Info.birthday = birthday;
			DataUpdateWithParam(UPDATE_BIRTHDAY,birthday);
		}
		internal void SetCity(uint city)
		{
			Info.city = city;
			DataUpdateWithParam(UPDATE_CITY,city);
		}
		/// <summary>
		/// momentsurPage is the last page requested or received, and momentsMaxPage is the server's
		/// page count, where 0 means nothing has been loaded yet.
		/// </summary>
		public ushort momentsurPage;
		public ushort momentsMaxPage;
		private ulong curTag;
		Proto.ZoneMomentsMsg_76_21 momentsMsg;
		public Proto.ZoneMomentsMsg_76_21 MyMomentsMsg;
		public ulong RoleId;
		public void ClearData()
		{
			this.momentsurPage = 0;
			this.momentsMaxPage = 0;
			this.curTag = 0;
			this.momentsMsg = null;
			this.messageCurPage = 0;
			this.messageMaxPage = 0;
			this.messagelist.Clear();
		}
		public void GetNextZoneMomentsPage(ulong tag)
		{
            var paramTag = tag;
			// A tag of 0 means continue with the current tag. Any other tag that differs from
			// curTag restarts paging from 0.
			if (tag == 0) tag = curTag;
			if(curTag != tag)
			{
				momentsurPage = 0;
				curTag = tag;
			}
			// The next page is requested while more pages remain, or when no page count is known
			// yet. For example, with curTag 3 on page 2 of 5, page 3 is requested.
			if(momentsurPage < momentsMaxPage || momentsMaxPage == 0){
				momentsurPage ++;
				// Tags below 10 are sent as a feed category byte, and larger values are treated as
				// a role id and go through MomentsGoto.
				if (curTag < 10)
				{
					Singleton<CommunityControl>.Instance.GetZoneMoments((byte)curTag, momentsurPage);
				}else{
					Singleton<CommunityControl>.Instance.MomentsGoto(curTag, momentsurPage);
				}
			}
			// When tag 1 is asked for explicitly and page 1 is being fetched, the cached
			// MyMomentsMsg is pushed to the views straight away while the request is still
			// pending.
			if (paramTag > 0 && tag == 1 && momentsurPage == 1 && MyMomentsMsg!=null) OnZoneMoments(MyMomentsMsg);
		}
		internal void OnZoneMoments(Proto.ZoneMomentsMsg_76_21 msg)
		{
			this.RoleId = MeVo.instance.Id;
			this.momentsurPage = msg.page;
			this.momentsMaxPage = msg.pageSum;
			// Page 1, or the first message received, replaces the feed. Later pages are appended
			// into the same object, so a MyMomentsMsg kept by reference grows with them.
			if(momentsMsg == null || msg.page == 1)
			{
				this.momentsMsg = msg;
				if (msg.tag == 1)
				{
					this.MyMomentsMsg = msg;
				}
			}
			else
			{
				this.momentsMsg.list.AddRange(msg.list);
				this.momentsMsg.page = msg.page;
				this.momentsMsg.pageSum = msg.pageSum;
			}

			DataUpdateWithParam(UPDATE_ZONEMOMENTS,momentsMsg);

		}
		internal void UpdateZoneMoments(List<PCustomDataType.PZoneMoment> list)
		{
			if (momentsMsg == null) return;
			//只能也看朋友圈的显示数据更新，其他界面请进入详情界面后刷新数据
			if (this.momentsMsg.tag == 1 || this.momentsMsg.tag == 255)
			{
				// The caller's list becomes the stored list, with the new moments placed ahead of
				// the existing ones.
				list.AddRange(this.momentsMsg.list);
				this.momentsMsg.list = list;
				Singleton<CommunityDynamicsView>.Instance.CloseSend();
				DataUpdateWithParam(UPDATE_ZONEMOMENTS,momentsMsg);
				Singleton<CommunityDynamicsView>.Instance.CloseSend();
			} else {
				if(Singleton<CommunityView>.Instance.IsOpened) Singleton<CommunityView>.Instance.OnDongTai();//如果其他界面跳转则回到动态界面
			}
		}
		public string GetPZoneMomentRoleName(PCustomDataType.PZoneMomentRole role){
			return GetPZoneMomentRoleName(role.name,role.servId);
		}
		public string GetPZoneMomentRoleName(string roleName,uint servId){
			// A name from another server gets a server suffix. For example, name "A" with servId
			// 7, seen by a player on server 3, gives "A(S7)".
			return roleName + (servId == MeVo.instance.servId ? string.Empty:"(S"+servId+")");
		}
		internal void DelMoments(uint momentId)
		{
			// This expects momentsMsg to be loaded. Every moment with the given id is removed.
			this.momentsMsg.list.RemoveAll((m) =>{
				return (m.id == momentId);
			});
			DataUpdateWithParam(UPDATE_ZONEMOMENTS,momentsMsg);
		}
		private List<PCustomDataType.PZoneMessage> messagelist = new List<PCustomDataType.PZoneMessage>();
		public byte messageCurPage;
		public byte messageMaxPage;
		private ulong curId;
		internal void UpdateMessage(List<PCustomDataType.PZoneMessage> list)
		{
			// As with moments, newly posted messages are put in front of the loaded ones and the
			// caller's list becomes the store.
			list.AddRange(messagelist);
			messagelist = list;
			DataUpdateWithParam(UPDATE_MESSAGE,messagelist);
		}
		
		public void GetNextMessagePage(ulong roleId)
		{
			if(curId != roleId)
			{
				messageCurPage = 0;
				curId = roleId;
			}
			if(messageCurPage < messageMaxPage || messageMaxPage == 0){
				// The pre-increment both advances messageCurPage and sends the new page number. A
				// change of roleId first resets the page to 0, so the first request is page 1.
				Singleton<CommunityControl>.Instance.GetMsg(roleId, ++messageCurPage);
			}
		}
		internal void OnMessage(Proto.ZoneMessageMsg_76_2 msg)
		{
			messageCurPage = msg.page;
			messageMaxPage = msg.pageSum;
			// Page 1 starts the board over; any other page appends.
			if(messageCurPage == 1)
			{
				messagelist.Clear();
			}
			messagelist.AddRange(msg.message);
			DataUpdateWithParam(UPDATE_MESSAGE,messagelist);
		}
		internal void DelMessage(uint mId)
		{
			messagelist.RemoveAll((m) =>{
				return (m.id == mId);
			});
			DataUpdateWithParam(UPDATE_MESSAGE,messagelist);
		}
		internal void UpdateZoneLikeMoments(uint momentId)
		{
			if(momentsMsg == null)
			{
				return;
			}
			PCustomDataType.PZoneMoment moment = this.momentsMsg.list.Find((m)=>{return (m.id == momentId);});
			if (moment != null)
			{
				// The local player is added to a moment's likes only once, and the like count is
				// raised locally without waiting for a server refresh.
				if (moment.like.Find((l) => { return l.id == MeVo.instance.Id; }) == null)
				{
					PCustomDataType.PZoneMomentRole r = new PCustomDataType.PZoneMomentRole();
					r.id = MeVo.instance.Id;
					r.name = MeVo.instance.Name;
					r.servId = (ushort)MeVo.instance.servId;
					moment.like.Add(r);
					moment.likeNum++;
					DataUpdateWithParam(UPDATE_ZONE_MOMENT_COMMENT_ONE, moment);
					MessageManager.Show(LanguageManager.GetWord("CommunityMode_100"), MessageManager.ShowType.NORMAL);
				}
			}
		}
		internal void UpdateZoneLike(Proto.ZoneLikeMsg_76_5 msg)
		{
			if(Info == null)
			{
				return;
			}
			Info.hot = msg.hot;
			Info.giftNum = msg.giftNum;
			DataUpdateWithParam(UPDATE_HOT, Info);
		}
		internal void UpdateGift(uint gift)
		{
			Info.giftNum = gift;
			DataUpdateWithParam(UPDATE_GIFT,gift);
		}
		internal void OnReplyCommentTips(List<PCustomDataType.PZoneMoment> tips)
		{
			if (null == zoneMomentCommentTips)
			{
				zoneMomentCommentTips = tips;
			}
			else
			{
				// Old tips whose ids appear in the new batch are dropped, then the remaining old
				// tips go after the new ones. For example, old [A,B] and new [B',C] give [B',C,A].
				for (int i = 0; i < tips.Count; i++)
				{
                    PCustomDataType.PZoneMoment zone = zoneMomentCommentTips.Find(
                            (PCustomDataType.PZoneMoment pz) =>
                                    {
                                        return pz.id == tips[i].id;
                                    }
                            );
					if (null != zone)
					{
						zoneMomentCommentTips.Remove(zone);
					}
				}

				tips.AddRange(zoneMomentCommentTips);
			}
			zoneMomentCommentTips = tips;
			// The flag follows the merged list, so an empty result clears the tip indicator.
			IsReplyCommentTips = zoneMomentCommentTips.Count > 0;
			DataUpdateWithParam(UPDATE_REPLY_COMMENT_TIPS,zoneMomentCommentTips);
		}
		public List<PCustomDataType.PZoneMoment> zoneMomentCommentTips = new List<PCustomDataType.PZoneMoment>();
		internal void OnNote(string note)
		{
			Info.note = note;
			DataUpdateWithParam(UPDATE_NOTE,note);
		}
		internal void OnReplyComment(uint cId, List<PCustomDataType.PZoneMomentComment> list)
		{
			// The reply is applied only if the moment is in the loaded feed, and this expects
			// momentsMsg to be non-null.
			PCustomDataType.PZoneMoment zoneMoment = momentsMsg.list.Find((PCustomDataType.PZoneMoment z) =>
					{
					return z.id == cId;
					});
			if (null != zoneMoment)
			{
				zoneMoment.comments.AddRange(list);
				zoneMoment.commentNum++;
				Singleton<CommunityReplyView>.Instance.BackToDynamics();
				DataUpdateWithParam(UPDATE_ZONE_MOMENT_COMMENT_ONE,zoneMoment);
			}
		}
		internal void OnZoneMomentsGoto(Proto.ZoneMomentsGotoMsg_76_28 msg)
		{
			this.momentsurPage = msg.page;
			this.momentsMaxPage = msg.pageSum;
			// curTag is set to the role id, so a later GetNextZoneMomentsPage(0) keeps paging
			// through this role's moments.
			curTag = RoleId = msg.roleId;
			// A goto response is wrapped as a regular moments message. Tag 255 marks the player's
			// own page, so UpdateZoneMoments will also prepend new posts there.
			this.momentsMsg = new Proto.ZoneMomentsMsg_76_21();
			this.momentsMsg.tag = msg.roleId == MeVo.instance.Id ? (byte)255 : (byte)0; 
			this.momentsMsg.list = msg.list;
			this.momentsMsg.page = msg.page;
			this.momentsMsg.pageSum = msg.pageSum;
			DataUpdateWithParam(UPDATE_ZONEMOMENTS, momentsMsg);
		}
		public List<PCustomDataType.PZoneMomentFollow> followInfo = new List<PCustomDataType.PZoneMomentFollow>();
		public ushort followPage;
		public ushort followMaxPage;
		public void UpdateFollowInfo(Proto.ZoneFollowInfoMsg_76_33 msg)
		{
			followPage = msg.page;
			followMaxPage = msg.pageSum;
			// Follow pages use the same rule of replacing on page 1 or when empty, and appending
			// otherwise. No update event is raised here.
			if (followInfo.Count == 0 || msg.page == 1)
			{
				followInfo = msg.list;
			}
			else
			{
				followInfo.AddRange(msg.list);
			}
		}
		public void GetNextFollowInfo()
		{
			// Unlike the other lists, nothing is requested while followMaxPage is still 0.
			if(followPage < followMaxPage){
				followPage ++;
				Singleton<CommunityControl>.Instance.GetFollowInfo(followPage);
			}
		}
		public void OnFollow(ulong roleId)
		{
			if(roleId == Info.roleId)
			{
				// Following is toggled locally between 1 and 0, but only when the id matches the
				// profile being shown.
				Info.isFollow = (byte)(Info.isFollow == 1 ? 0 : 1);
				DataUpdateWithParam(UPDATE_FOLLOW,Info);
			}
		}
		public void UpdateZoneMomentsDetail(PCustomDataType.PZoneMoment pZoneMoment)
		{
			DataUpdateWithParam(UPDATE_ZONEMOMENT, pZoneMoment);
		}
		public float cdTime;

		public void OnCd(ushort cd)
		{
			// The cooldown is stored as an absolute deadline in seconds since startup. For
			// example, at 100.5 with cd 30, cdTime becomes 130.5.
			cdTime = Time.realtimeSinceStartup + cd;
		}
    }
}
