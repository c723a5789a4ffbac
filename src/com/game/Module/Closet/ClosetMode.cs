/*
 * Keeps the client copy of the server's wardrobe message and answers questions about owned fashion
 * pieces, saved suits and each piece's state. UpdateInfo stores the message, works out the default
 * hair and head IDs, and strips expired or hidden entries. The other Update methods then merge
 * incremental changes into that same message object and call DataUpdate with one of the four event
 * codes. SysWardrobe table rows are loaded lazily into allList, and WardrobeList narrows them by
 * the player's job and sex. ShowTips recomputes whether any bag item can be activated only after
 * goods change or an update sets needCheck.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using PCustomDataType;
using Proto;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.vo;
using com.game.Public.Confirm;
using com.game.module.SystemData;
using com.game;

namespace Com.Game.Module.Closet
{
	class ClosetMode : BaseMode<ClosetMode>
	{
		/// <summary>
		/// Event codes passed to DataUpdate: ON_UPDATE_INFO after a full or delayed refresh,
		/// ON_SAVE_SUIT after a suit merge, UPDATE_CUR_SUIT after a selection change, and
		/// ACTIVE_FASHION after UpdateWardrobe.
		/// </summary>
		public const int	ON_UPDATE_INFO = 1;
		public const int	ON_SAVE_SUIT = 2;
		public const int	UPDATE_CUR_SUIT = 3;
		public const int	ACTIVE_FASHION = 4;

		/// <summary>
		/// Null until UpdateInfo runs; IsInited tests it, and most queries return a default while
		/// it is null.
		/// </summary>
		private WardrobeInfoMsg_72_1 info;
		                                                                           
		/// <summary>
		/// -1 means never set, and GetDfaultHeadId then falls back to MeVo's head. UpdateInfo
		/// resets it to 0, and the filter may then store the key of a hidden head entry.
		/// </summary>
		private int defaultHeadId = -1;
		private uint defaultHairId;

		public uint  activeId;

		private List<SysWardrobe> wardrobeList;
		public List<SysWardrobe> allList;

		/// <summary>
		/// Set by IsHasFashionCanActivate to the first row that is in the bag but not yet owned.
		/// The next three fields cache that result for ShowTips.
		/// </summary>
		public SysWardrobe	CanActivateVo;
		private bool	_IsHasFashionCanActivate;
		private uint	goodsUpdateVer;
		private bool	needCheck;

		/// <summary>
		/// Maps a ClosetPartType value to its display label; any unknown value gives an empty
		/// string.
		/// </summary>
		public string GetPartName(int type){
			ClosetPartType pType = (ClosetPartType)type;
			switch (pType){
			case ClosetPartType.hair:  return "发型";			
			case ClosetPartType.head:  return "头饰";			
			case ClosetPartType.body:  return "服饰";			
			case ClosetPartType.weapon:return "武器";			
			case ClosetPartType.glasses: return "眼饰";
			case ClosetPartType.facepiece: return "面饰";
			case ClosetPartType.bubble:return "气泡";
			default:return string.Empty;
			}
		}

		public string GetPartIcon(int type){
			ClosetPartType pType = (ClosetPartType)type;
			switch (pType){
			// Hair and head deliberately share one icon name.
			case ClosetPartType.hair:   return "icon_ts";			
			case ClosetPartType.head:   return "icon_ts";			
			case ClosetPartType.body:   return "icon_fs";			
			case ClosetPartType.weapon: return "icon_wq";			
			case ClosetPartType.glasses:return "icon_ys";
			case ClosetPartType.facepiece:return "icon_ms";
			case ClosetPartType.bubble: return "icon_qp";
			default:return string.Empty;
			}
		}

		public byte  CurSuitType {
			get{
				// Before initialisation suit 1 is reported. A server value of 0 is also written
				// back as 1, so 0 is never returned.
				if (!IsInited){
					return	1;
				}
				if (info.suitSelected == 0)	info.suitSelected = 1;
				return	info.suitSelected;
			}
		}

		public	bool	IsInited	{	get {   return !(info==null);  }	}

		private	void	InitAllList()
		{
			// The whole table is fetched once; every later caller shares this same list.
			if (allList == null)
			{
				allList = BaseDataMgr.instance.GetDataListByType<SysWardrobe> ();
			}
		}
		
		public uint	GetDefaultHairId()
		{
			return	defaultHairId;
		}
		
		/// <summary>
		/// The default hair is the key of the first type-1 entry in the type-4 wardrobe group. It
		/// is 0 when there is no info, no such group or no such entry.
		/// </summary>
		private	void	InitDefaultHairId()
		{
			if (info == null)
			{
				defaultHairId	=	0;
				return;
			}
			PWardrobe	pw	=	info.wardrobeInfo.Find( (o) => {	return	o.type == 4;	} );
			if (pw == null)
			{
				defaultHairId	=	0;
				return ;
			}
			PKvt		pk	=	pw.wardrobeList.Find((a)=>{	return	a.type	==	1; 	}	);
			if (pk == null)
			{
				defaultHairId	=	0;
				return	;
			}
			defaultHairId	=	pk.key;
			
		}

		/// <summary>
		/// Only a 0 argument is replaced. Example: after UpdateInfo finds no hidden head,
		/// defaultHeadId is 0, so a 0 argument still returns 0 rather than MeVo's head.
		/// </summary>
		public	uint	GetDfaultHeadId(uint headId)
		{
			if (headId == 0)
			{
				if (defaultHeadId >=0)
				{
					headId	=	(uint)defaultHeadId;
				}
				else
				{
					headId	=	MeVo.instance.HeadId;
				}
			}
			return	headId;
		}
		
		/// <summary>
		/// Turns a nonzero ID into 0 when it has no table row or its show flag is 0; a 0 argument
		/// passes through unchanged.
		/// </summary>
		public	uint	GetSuitHeadId(uint headId)
		{
			if (headId != 0)
			{
				SysWardrobe	sw	=	BaseDataMgr.instance.GetDataById<SysWardrobe>(headId);
				if (sw == null	||	sw.show == 0)
				{
					return	0;
				}
			}
			return	headId;
		}
		
		public List<SysWardrobe> WardrobeList
		{
			get
			{
				// Built once from the job and sex current at first read and never rebuilt here.
				if (wardrobeList == null)
				{
					InitAllList();
					wardrobeList = allList.FindAll((o) =>{
						return o.show == 1 && (o.role == 0	|| o.role == MeVo.instance.job)
							&& (o.sex == 0	 || o.sex == MeVo.instance.sex)	;
					});
				}
				return wardrobeList;
			}
		}

		public	bool	NeedHideHairOrHat(uint headModel)
		{
			InitAllList();
			// Uses the first head-type row with this model; the result is true only when that
			// row's hair field is 99.
			SysWardrobe	sw	=	allList.Find( (o) => { return o.type == 1 && o.model == headModel;	} );
			return	 (sw != null	&& 	sw.hair == 99)   ;
		}

		/// <summary>
		/// Returns the first row matching type, model and print, or null if there is none.
		/// </summary>
		public SysWardrobe GetWardrobe(uint model,uint print, ClosetPartType  type)
		{
			InitAllList();
			int t = (int)type;
			var wardrobe = allList.Find((o) => {
				return o.type == t && o.model == model && o.print == print;
			});
			return wardrobe;
		}

		public	bool	IsHasFashionCanActivate(List<SysWardrobe> list)
		{
			// Cleared first so a false result never leaves an older row behind. The loop stops at
			// the first match in list order.
			CanActivateVo	=	null;
			if (list == null)
			{
				return	false;
			}

			foreach (SysWardrobe vo in list)
			{
				if (GoodsMode.Instance.FahionIsInBag(vo.id) && !IsInWardrobe(vo.id))
				{
					CanActivateVo	=	vo;
					return	true;
				}
			}
			return	false;
		}

		private	bool	CheckFashionCanActive()
		{
			// Recomputes only when GoodsMode's update counter differs from the last one seen, or
			// an update set needCheck; otherwise the cached flag is returned.
			if (goodsUpdateVer != GoodsMode.Instance.goodsUpdate || needCheck)
			{
				needCheck	=	false;
				goodsUpdateVer	=	GoodsMode.Instance.goodsUpdate;
				_IsHasFashionCanActivate =	IsHasFashionCanActivate(WardrobeList);
			}
			return	_IsHasFashionCanActivate;
		}
		
		public override bool ShowTips
		{
			get
			{
				// The && short-circuits, so the cache check runs only once the open-state test
				// passes.
				return OpenLevelLimitManager.CheckOpenState(424, false) && CheckFashionCanActive();			
			}
		}
		
		/// <summary>
		/// Returns 1 for goods ID 0 or for goods absent from WardrobeList; otherwise returns the
		/// row's type as a byte.
		/// </summary>
		public byte GetTypeByGoodsId(uint goodsId)
		{
			if (goodsId == 0)
			{
				return	1;
			}

			var wardrobe = WardrobeList.Find((o) => {
				return o.goods == goodsId;
			});
			if (wardrobe == null)
			{
				return	1;
			}
			return (byte)wardrobe.type;
		}

		/// <summary>
		/// Ignored before initialisation. Keys already in the matching group get their val
		/// overwritten and new keys are appended. If no group has this type, one is created with
		/// the whole list. Either path sets needCheck and raises ACTIVE_FASHION once.
		/// </summary>
		public void UpdateWardrobe(byte type, List<PKvt> list)
		{
			if (IsInited)
			{
				bool	inSide	=	false;
				foreach (PWardrobe pw in info.wardrobeInfo	)
				{
					if (pw.type	==	type	)
					{
						inSide	=	true;
						foreach (PKvt kt in list)
						{
							var hadFind	=	false;
							for (var i = pw.wardrobeList.Count - 1; i >= 0; i --)
							{
								var sysKt = pw.wardrobeList[i];
								if (sysKt.key == kt.key)
								{
									sysKt.val = kt.val;
									hadFind	= true;
									break;
								}
							}
							if (!hadFind)
							{
								pw.wardrobeList.Add(kt);
							}
						}
						needCheck = true ;
						DataUpdate(ACTIVE_FASHION);
						break;
					}
				}
				if (!inSide)
				{
					// The index is taken before Add, so it addresses the new element.
					int index	=	info.wardrobeInfo.Count;
					info.wardrobeInfo.Add(new PWardrobe());
					info.wardrobeInfo[index].type	=	type;
					info.wardrobeInfo[index].wardrobeList.AddRange(list);
					needCheck = true ;
					DataUpdate(ACTIVE_FASHION);
				}
			}
		}
		
		public void UpdateInfo(WardrobeInfoMsg_72_1 info)
		{
			this.info = info;
			// Reset before filtering so the filter can record a hidden head. Default hair is
			// derived before expired entries are removed.
			defaultHeadId = 0;
			InitDefaultHairId();
			FilterExpirOrInvisibleeFashion(info);
			needCheck = true ;
			DataUpdate(ON_UPDATE_INFO);


		}

		private	bool	isClientUpdating;
		/// <summary>
		/// Calls made within 0.5 seconds collapse into one refresh; the flag is cleared when the
		/// timer fires.
		/// </summary>
		public	void	DelayClientUpdate()
		{
			if (!isClientUpdating)
			{
				isClientUpdating	=	true;
				vp_Timer.In(0.5f, delegate() {
					isClientUpdating	=	false;
					if (info != null)
					{
						FilterExpirOrInvisibleeFashion(info);
						needCheck = true ;
						DataUpdate(ON_UPDATE_INFO);
					}
				}, null);
			}
		}

		public	void	FilterExpirOrInvisibleeFashion(WardrobeInfoMsg_72_1 info)
		{
			// An entry is dropped when it has a nonzero val that has passed, no table row, or show
			// 0. Example: with time 1000, val 900 is dropped while val 0 is kept.
			int time	=	ServerTime.Instance.Timestamp;
			var idList = new List<uint>();
			foreach (PWardrobe pol in info.wardrobeInfo	)
			{
				for (int i = pol.wardrobeList.Count -1; i >= 0; i--)
				{
					PKvt	kt	=	pol.wardrobeList[i];
					SysWardrobe sw = BaseDataMgr.instance.GetDataById<SysWardrobe>(kt.key);
					// && binds tighter than ||, so the expiry test is (val > 0 && val <= time).
					if (kt.val > 0 && kt.val <= time || sw == null || sw.show == 0)
					{
						pol.wardrobeList.RemoveAt(i);
						idList.Add(kt.key);
					}
					// Hidden head entries are removed above, but the first one met in this
					// backward scan is kept as defaultHeadId.
					if (defaultHeadId <= 0 && pol.type == 1 && sw != null && sw.show== 0)
					{
						defaultHeadId	=	(int)kt.key;
					}
				}
			}

			// Any suit slot holding a removed ID is reset to 0, so suits never point at dropped
			// entries.
			foreach (PWardrobeSuit pws in info.suitList)
			{
				if (pws.head != 0 && idList.IndexOf(pws.head) != -1)
					pws.head = 0;
				if (pws.fashion != 0 && idList.IndexOf(pws.fashion) != -1)
					pws.fashion = 0;
				if (pws.weapon != 0 && idList.IndexOf(pws.weapon) != -1)
					pws.weapon = 0;
				if (pws.hair != 0 && idList.IndexOf(pws.hair) != -1)
					pws.hair = 0;
				if (pws.glasses != 0 && idList.IndexOf(pws.glasses) != -1)
					pws.glasses = 0;
				if (pws.mouth != 0 && idList.IndexOf(pws.mouth) != -1)
					pws.mouth = 0;
				if (pws.bubble != 0 && idList.IndexOf(pws.bubble) != -1)
					pws.bubble = 0;
			}
		}


		public	void UpdateCurSuit(byte suit)
		{
			if (IsInited)
			{
				// Stored without checking that a suit with this ID exists.
				info.suitSelected = suit;
				DataUpdate(UPDATE_CUR_SUIT);
			}
		}

		public void UpdateSuitList(WardrobeSuitMsg_72_2 suit)
		{
			if (IsInited)
			{
				// For each incoming suit, the seven slot fields of the matching ID are
				// overwritten, or the suit is appended. ON_SAVE_SUIT is raised once even for an
				// empty list.
				foreach (var vo in suit.suitList)
				{
					var b = false;
					for (var i = info.suitList.Count - 1; i >= 0; i--)
					{
						var inf = info.suitList[i];
						if (inf.id == vo.id)
						{
							inf.head = vo.head;
							inf.weapon = vo.weapon;
							inf.fashion = vo.fashion;
							inf.mouth = vo.mouth;
							inf.glasses = vo.glasses;
							inf.bubble = vo.bubble;
							inf.hair = vo.hair;
							b = true;
							break;
						}
					}
					if (!b)
					{
						info.suitList.Add(vo);
					}
				}
				DataUpdate(ON_SAVE_SUIT);
			}
		}
		
		public PWardrobeSuit GetSuitById(byte id)
		{
			if (!IsInited) return null;
			foreach (var p in info.suitList)
			{
				if (p.id == id)
				{
					return p;
				}
			}
			return null;
		}

		public PWardrobe GetPWardrobeByType(byte type)
		{
			if (IsInited)
			{
				foreach (var p in info.wardrobeInfo)
				{
					if (p.type == type)
					{
						return p;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Merges the attributes of every owned entry that has a table row into one dictionary.
		/// Returns null before initialisation and an empty dictionary when nothing is owned.
		/// </summary>
		public Dictionary<uint, uint> GetTotalProp()
		{
			if (!IsInited)
			{
				return null;
			}
			Dictionary<uint, uint> dic = new Dictionary<uint, uint>();
			foreach (PWardrobe p in info.wardrobeInfo)
			{
				foreach (PKvt kv in p.wardrobeList)
				{
					SysWardrobe s = BaseDataMgr.instance.GetDataById<SysWardrobe>(kv.key);
					if(s != null)VoUtils.MergeAttrByArr(s.attribute,dic);
				}
			}
			return dic;
		}

		public bool IsInWardrobe(uint id)
		{
			if(IsInited)
			{
				var v = BaseDataMgr.instance.GetDataById<SysWardrobe>(id);
				List<PWardrobe> list = info.wardrobeInfo;
				foreach (var w in list)
				{
					// Only the group whose type equals the table row's type is searched.
					if (w.type == v.type)
					{
						foreach (PKvt kv in w.wardrobeList)
						{
							if (kv.key == id)
							{
								return true;
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns the entry's val, the expiry timestamp the filter compares with server time. 0 is
		/// returned both when nothing is found and for entries that never expire.
		/// </summary>
		public uint GetExpireTime(uint id)
		{
			if (IsInited)
			{
				var v = BaseDataMgr.instance.GetDataById<SysWardrobe>(id);
				List<PWardrobe> list = info.wardrobeInfo;
				foreach (var w in list)
				{
					if (w.type == v.type)
					{
						foreach (PKvt kv in w.wardrobeList)
						{
							if (kv.key == id)
							{
								return kv.val;
							}
						}
					}
				}
			}
			return 0;
		}

		public WardrobeState GetState(uint id, PWardrobeSuit tmp)
		{
			// Checked in this order: worn (owned and in one of the fashion, hair, glasses, mouth,
			// bubble or weapon slots of tmp), actived, canActive (in the bag), then none.
			if (tmp != null && IsInWardrobe(id) )
			{
				if (tmp.fashion == id || tmp.hair == id || tmp.glasses == id || tmp.mouth == id || tmp.bubble == id 
					|| tmp.weapon == id)
				{
					return WardrobeState.worn;	
				}
			}
			if (IsInWardrobe(id))
			{
				return WardrobeState.actived;
			}
			if (GoodsMode.Instance.FahionIsInBag(id))	
			{
				return WardrobeState.canActive;
			}
			else
			{
				return WardrobeState.none;
			}
		}
	}
}
