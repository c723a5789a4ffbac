/*
 * Drives the top-left HUD: the player's head, level, fight power, VIP mark, currencies and HP/MP
 * bars, a target panel for the monster being fought, a popup of actions on another role, and a
 * pet-hatch indicator. Init looks up every child widget by path and wires the click handlers, so
 * it must run before anything else touches those fields. HandleAfterOpenView fills in the player
 * data, and RegisterUpdateHandler subscribes to model events that redraw the matching parts.
 * Update runs every frame: it animates the trailing target HP bar, refreshes tips and the pet
 * countdown once per second, and redraws the HP/MP bars only when the cached values change. A
 * BattleMode event with code 2 reaches GetMonsterInfo through UpdateTopRightHpBar, which splits
 * the monster's HP into coloured segments.
 */
using UnityEngine;
using System;
using System.Collections;
using com.game.vo;
using com.game.module.test;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.VIP;
using Com.Game.Module.SystemSetting;
using com.game.manager;
using com.game.data;
using Com.Game.Module.Pet;
using com.game.consts;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Chat;
using com.game.module.fight.arpg;
using Com.Game.Module.Friend;
using Com.Game.Module;
using com.game.module.effect;
using Assets.Scripts.com.game.module.main;
using Assets.Scripts.com.game.module.effect;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using com.game.module.battle;
using com.game.module.map;
using com.game.module.copy;
using com.game.module.Task;
using com.game.module.login;
using com.game.module.Mall;
using com.game.module.SystemData;
using com.game.Main;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.u3d.bases.display.character;
using LitJson;

namespace com.game.module.main
{
	public class MainTopLeftView : BaseView<MainTopLeftView>
	{
		/// <summary>
		/// While true, the once-per-second tick in Update calls UpdateButtonByOpenState. That
		/// method clears the flag, so the head button is handed to FunOpenMgr only once.
		/// </summary>
		public bool needCheckFunOpen = true;
		public void UpdateButtonByOpenState()
		{
			needCheckFunOpen = false;
			FunOpenMgr.Instance.CheckNeedAddToOpenList(btn_head.gameObject);
		}

		/// <summary>
		/// NoneLayer is the layer this HUD view reports to the view system.
		/// </summary>
		public override ViewLayer layerType {
			get {
				return ViewLayer.NoneLayer;
			}
		}

		/// <summary>
		/// Exposes the target panel's slider (otherHp), not the player's own HP bar.
		/// </summary>
		public UISlider HpSlide {
			get {
				return otherHp;
			}
		}

		public static bool showHp = false;
		UISlider hpImg;
		UISlider mpImg;
		public UIWidgetContainer btn_vip;
		public Button btn_head;
		private UISlider sp_hpM;
		public Button btn_othershead;
		HeadSpriteIcon headSprite;

		GameObject othersheadSprite;
		UILabel labLevel;
		UILabel labFight;
		UILabel labZhuan;
		UILabel labothersLevel;
		UILabel labothersName;

		UILabel labVip;
		UILabel hpValue;
		UILabel mpValue;
		UISprite sp_job;
		
		Button _btnAddLingShi;
		Button _btnAddJinbi;
		Button _btnMore;
		Button _btnGold;
		
		UILabel _labJinbi;
		UILabel _labLingshi;
		UILabel _labLingshiBind;
		UILabel _labGold;
		
		public GameObject moneyObj;
		public GameObject goBtnHead;
		GameObject goJuese;
		public GameObject tanchuang;
		public UISprite panacea;
		
		UISprite hhhd_role;
		GameObject hhhd_vip;
		GameObject tips_vip;

		UILabel lbl_name;
		UILabel lbl_time;
		UISprite spr_icon;

		bool IsUIOpened = false;
		/// <summary>
		/// Starts empty. Bar counts that the switch in GetMonsterInfo does not cover (1 or less)
		/// keep whatever names are already here, and the hpIndex clamp there keeps lookups within
		/// this array's length.
		/// </summary>
		private string[] hpNames = new string[0];
		/// <summary>
		/// Indexed by job - 1 in UpdateHeadInfo, so job must be 1, 2 or 3.
		/// </summary>
		private string[] jobsprite = new string[3] { "create_zhanshi_1", "create_fashi_1", "create_sheshou_1" };
		private List<int> curNums = new List<int>();
		private List<int> destNums = new List<int>();
		private Button btn_gn_sl;
		private Button btn_gn_xxzl; 
		private Button btn_add; 
		private Button btn_flower; 
		private Button btn_block; 
		private Button btn_report; 
		private Button btn_gn_close; 
		private Button btn_personalZone; 
		private Button btn_copy;
		ulong curFight = 0;
		ulong newFight = 0;
		uint addValue = 0;
		/// <summary>
		/// Update moves this forward by exactly one second per tick, so the tick stays on a
		/// one-second grid. If frames lag, it catches up one second per frame.
		/// </summary>
		private float nextShowTipsTime = Time.time;
		/// <summary>
		/// Last drawn CurHp, Hp, CurMp and Mp, in that order. Update redraws a bar only when one of
		/// its pair differs from the live value, and the all-zero start makes the first non-zero
		/// values draw.
		/// </summary>
		ulong[] hmdata = new ulong[4];
		/// <summary>
		/// Every path below is relative to this view's root. Hidden children (shield, target panel,
		/// pet) stay hidden until their own update methods show them.
		/// </summary>
		protected override void Init()
		{
			hpImg = FindInChild<UISlider>("juese/hp");
			mpImg = FindInChild<UISlider>("juese/mp");
			hpValue = FindInChild<UILabel>("juese/hp/value");
			mpValue = FindInChild<UILabel>("juese/mp/value");
			btn_vip = FindInChild<UIWidgetContainer>("juese/btn_vip");
			hhhd_vip = FindChild("juese/btn_vip/hhhd");
			tips_vip = FindChild("juese/btn_vip/tips");
			
			btn_head = FindInChild<Button>("btn_head");
			otherHp = FindInChild<UISlider>("btn_Otherhead/root/info/hp");
			othersSheild = FindInChild<UISlider>("btn_Otherhead/root/info/sld");
			// The shield bar stays hidden until SetShieldBarValue gets positive values.
			othersSheild.SetActive(false);
			othersSheildValue = FindInChild<UILabel>("btn_Otherhead/root/info/sld/value");
			othershpImg = FindInChild<UISprite>("btn_Otherhead/root/info/hp/img");
			sp_hpM = FindInChild<UISlider>("btn_Otherhead/root/info/hp/img_M");
			othersHpValue = FindInChild<UILabel>("btn_Otherhead/root/info/hp/value");
			othersHpValuePer = FindInChild<UILabel>("btn_Otherhead/root/info/hp/value1");
			go_hpRoot = FindChild("btn_Otherhead/root");
			labothersLevel = FindInChild<UILabel>("btn_Otherhead/root/info/level");
			labothersName = FindInChild<UILabel>("btn_Otherhead/root/info/name");
			btn_othershead = FindInChild<Button>("btn_Otherhead/root/info");
			// The target panel is shown only by GetMonsterInfo or UpdateTopRightHpBar.
			btn_othershead.SetActive(false);
			btn_othershead.onClick = OnOthersHeadClick;
			tanchuang = FindChild("btn_Otherhead/root/info/tanchuang");
			othersBackImg = FindInChild<UISprite>("btn_Otherhead/root/info/hp/back");
			NGUITools.SetActive(othersBackImg, false);

			btn_gn_sl = FindInChild<Button>("btn_Otherhead/root/info/tanchuang/btn_siliao");
			btn_gn_sl.onClick = OnPrivateChatClick;
			btn_gn_xxzl = FindInChild<Button>("btn_Otherhead/root/info/tanchuang/btn_xiangxi");
			btn_gn_xxzl.onClick = XXZLOnClick;
			btn_add = FindInChild<Button>("btn_Otherhead/root/info/tanchuang/btn_add");
			btn_add.onClick = AddOnClick;
			btn_flower = FindInChild<Button>("btn_Otherhead/root/info/tanchuang/btn_flower");
			btn_flower.onClick = SendFlowerOnClick;
			btn_block = FindInChild<Button>("btn_Otherhead/root/info/tanchuang/btn_pingbi");
			btn_block.onClick = BlockOnClick;
			btn_report = FindInChild<Button>("btn_Otherhead/root/info/tanchuang/btn_jubao");
			btn_report.onClick = ReportOnClick;
			btn_gn_close = FindInChild<Button>("btn_Otherhead/root/info/tanchuang/btn_close");
			btn_gn_close.onClick = GnCloseOnClick;
			btn_copy = FindInChild<Button>("btn_Otherhead/root/info/tanchuang/btn_fuzhi");
			btn_copy.onClick = CopyOnClick;
			btn_personalZone = FindInChild<Button>("btn_Otherhead/root/info/tanchuang/btn_PersonalZone");
			btn_personalZone.onClick = onPersonalZoneClick;

			// AddMissingComponent reuses an existing HeadSpriteIcon or adds one, so running Init
			// again does not stack components.
			clickPhoto = FindChild("btn_Otherhead/root/info/tanchuang/photo").AddMissingComponent<HeadSpriteIcon>();
			labClickLvl = FindInChild<UILabel>("btn_Otherhead/root/info/tanchuang/photo/lvl");
			labClickName = FindInChild<UILabel>("btn_Otherhead/root/info/tanchuang/photo/name");


			labVip = FindInChild<UILabel>("juese/vip/value");
			sp_job = FindInChild<UISprite>("juese/job");
			headSprite = FindChild("btn_head/background").AddMissingComponent<HeadSpriteIcon>();
			othersheadSprite = FindChild("btn_Otherhead/root/info/background");
			nali = FindInChild<UISlider>("btn_Otherhead/root/info/naili");
			
			goJuese = FindChild("juese");
			labLevel = FindInChild<UILabel>("juese/level");
			labFight = FindInChild<UILabel>("juese/fight");
			labZhuan = FindInChild<UILabel>("juese/level/zhuan");
			
			_btnAddLingShi = FindInChild<Button>("money/lingshi");
			_btnAddJinbi = FindInChild<Button>("money/huangjin");
			_btnGold = FindInChild<Button>("money/gold");
			_btnMore = FindInChild<Button>("money/btn_more");
			lbl_name=FindInChild<UILabel>("pet/name");
			lbl_time=FindInChild<UILabel>("pet/time");
			// Sets the gold button's icon from the item with this id.
			FindInChild<UISprite>("money/gold/icon").SetItemIcon(900008);
			_labGold = FindInChild<UILabel>("money/gold/value");
			_labJinbi = FindInChild<UILabel>("money/huangjin/value");
			_labLingshi = FindInChild<UILabel>("money/lingshi/value");
			_labLingshiBind = FindInChild<UILabel>("money/lingshi_bd/value");
			moneyObj = FindChild("money");

			_btnAddLingShi.onClick = AddLingShiClick;
			_btnAddJinbi.onClick = BezantBoxBtnClick;
			_btnGold.onClick = GoldBoxBtnClick;
			_btnMore.onClick = OpenMoreBtnClick;
			goBtnHead = FindChild("btn_head");
			btn_head.onClick = HeadOnClick;
			btn_vip.onClick = VipOnClick;

			go_pet = FindChild("pet");
			go_pet.SetActive(false);
			spr_icon = FindInChild<UISprite>("pet/icon");
			hhhd_role=NGUITools.FindInChild<UISprite>(btn_head.gameObject, "hhhd");
			NGUITools.SetActive(hhhd_role, false);
			// Asks VIPControl for VIP data; the reply arrives through updateVipHandler.
			Singleton<VIPControl>.Instance.getVipInfo();
			IsUIOpened = false;
			
			#region 宠物
			sli_petHp = FindInChild<UISlider>("petInfo/hp");
			go_petMask = FindChild("petInfo/mask");
			lab_petDownTime = FindInChild<UILabel>("petInfo/mask/time");
			spr_petPos = FindInChild<UISprite>("petInfo/pos");
			spr_petIcon = FindInChild<UISprite>("petInfo/icon");
			lab_petlvl = FindInChild<UILabel>("petInfo/level");
			petInfo = FindChild("petInfo");
			// The pet-info button closes every open view before opening PetView on its Advance
			// page.
			NGUITools.FindInChild<Button>(petInfo).onClick = delegate(GameObject o) {
				ViewManager.CloseAllView();
				Singleton<PetView>.Instance.OpenView(PetView.OpenType.Advance);
			};
			
			// The claim request goes out only when petHatch.type is not greater than the current
			// server timestamp; otherwise the click does nothing.
			FindInChild<Button>("pet").onClick = delegate(GameObject o) {
				if(PetMode.Instance.petHatch.type <= ServerTime.Instance.Timestamp)
				{
					Singleton<PetControl>.Instance.requset16(PetMode.Instance.petHatch.key);
				}
			};
			#endregion 宠物
		}

		/// <summary>
		/// True while the pet-hatch indicator is shown.
		/// </summary>
		public bool GetPetState()
		{
			return go_pet.activeSelf;
		}

		/// <summary>
		/// Also subscribed to PetMode, next to UpdatePetInfoHandler, so both handlers run on every
		/// PetMode event. Code DATA_SYN_14 resets the hatch type to 0 so later UpdatePetInfo calls
		/// keep the indicator hidden.
		/// </summary>
		void UpdateNoticeHandle(object sender, int type)
		{
			if (type == PetMode.DATA_SYN_14) {//收回宠物
				PetMode.Instance.petHatch.type = 0;
			    go_pet.SetActive(false);
			} else if (type == PetMode.DATA_RSP_15) {//领取宠物蛋
				UpdatePetInfo();
			}
		}
		
		/// <summary>
		/// Both branches use the same 0.5 s alpha and position tweens with the from and to values
		/// swapped. Only local y changes, between 51 and 95; x and z stay where they are.
		/// </summary>
		public void SetMoneyActive(bool active)
		{
			if (active) {
				TweenUtils.AddTweenAlphaComponent(moneyObj, 1, 0, 0.5f, true);
				Vector3 v = moneyObj.transform.localPosition;
				TweenUtils.AddTweenPositionComponent(moneyObj, new Vector3(v.x, 51, v.z), new Vector3(v.x, 95, v.z),0.5f,true,UITweener.Method.EaseIn);
			}
			else
			{
				TweenUtils.AddTweenAlphaComponent(moneyObj, 0, 1, 0.5f, true);
				Vector3 v = moneyObj.transform.localPosition;
				TweenUtils.AddTweenPositionComponent(moneyObj, new Vector3(v.x, 95, v.z), new Vector3(v.x, 51, v.z),0.5f,true,UITweener.Method.EaseIn);
			}
		}

		/// <summary>
		/// Example: 30 and 120 set the slider to 0.25 and the label to "30/120". A zero in either
		/// value hides the bar and returns before the division.
		/// </summary>
		public void SetShieldBarValue(int CurShielDef, int MaxShielDef)
		{
			if (othersSheild == null) return;

			othersSheild.gameObject.SetActive(CurShielDef > 0 && MaxShielDef > 0);
			if (CurShielDef == 0 || MaxShielDef == 0) return;
			othersSheild.value = CurShielDef / (float)MaxShielDef;
			othersSheildValue.text = CurShielDef + "/" + MaxShielDef;
		}

		public void ShowJuese(bool isShow)
		{
			goJuese.SetActive(isShow);
		}
		
		/// <summary>
		/// Passes the clicked button on to MoneyMoreView.
		/// </summary>
		public void OpenMoreBtnClick(GameObject go)
		{
			Singleton<MoneyMoreView>.Instance.OpenView(go);
		}
		
		void ChengHaoBtnClick(GameObject go)
		{
			ViewManager.CloseAllView();
		}
		
		/// <summary>
		/// The VIP button opens ChapterView, not a VIP page, after closing all other views.
		/// </summary>
		void VipOnClick(GameObject go)
		{
			ViewManager.CloseAllView();
			Singleton<ChapterView>.Instance.OpenView();
		}

		//头像
		void HeadOnClick(GameObject go)
		{
			ViewManager.CloseAllView();
			// The head opens and closes the function menu; its role entry opens RoleView.
			Singleton<MainTopGongNengView>.Instance.OpenHdOrGnView();
		}

		/// <summary>
		/// The popup handlers below act on the roleId and playerName fields and then hide the popup
		/// through setGNViewVisible, which also resets the block button.
		/// </summary>
		void OnPrivateChatClick(GameObject go)
		{
			Singleton<ChatMode>.Instance.requestChatRoleInfo(roleId, 1);
			setGNViewVisible(false);
		}

		void XXZLOnClick(GameObject go)
		{
			Singleton<Com.Game.Module.Role.OtherInfoView>.Instance.OpenView(roleId);
			setGNViewVisible(false);
		}
		
		private void AddOnClick(GameObject go)
		{
			Singleton<FriendControl>.Instance.SendFriendAskInfo(roleId);//添加好友
			setGNViewVisible(false);
		}

		void SendFlowerOnClick(GameObject go)
		{
			//打开鲜花赠送界面
			Singleton<Assets.Scripts.com.game.module.Flower.FlowerView>.Instance.OpenView(roleId);
			setGNViewVisible(false);
		}

		void BlockOnClick(GameObject go)
		{
			string tip = string.Format(LanguageManager.GetWord("ChatView_5600"), playerName);
			// The block request is sent only from the confirm callback; the popup is hidden
			// straight away, whichever answer is given.
			ConfirmMgr.Instance.ShowOkCancelAlert(tip, "OK_CANCEL", ()=>{Singleton<ChatMode>.Instance.SendBlockPlayer(roleId, playerName, true);});
			setGNViewVisible(false);
		}

		void CopyOnClick (GameObject go)
		{
			AppNet.main.CopyToClickboard(playerName);	//复制玩家名字
			setGNViewVisible(false);
			MessageManager.Show(LanguageManager.GetWord("ChatView_8300"));
		}

		void ReportOnClick(GameObject go)
		{
			string tip = string.Format(LanguageManager.GetWord("ChatView_5800"), playerName);
			// Only the cancel callback hides the popup. Confirming sends the report and leaves the
			// popup as it is.
			ConfirmMgr.Instance.ShowCommonAlert(tip, "OK_CANCEL", ()=>{Singleton<ChatMode>.Instance.SendReportPlayer(roleId, playerName);}, LanguageManager.GetWord("ConfirmView.Ok"), ()=>{setGNViewVisible(false);}, LanguageManager.GetWord("ConfirmView.Cancel"));
		}

		void GnCloseOnClick(GameObject go)
		{
			setGNViewVisible(false);
		}

		void onPersonalZoneClick(GameObject go)
		{
			Singleton<com.game.module.Community.CommunityView>.Instance.OpenView(roleId,false);
			setGNViewVisible(false);
		}

		/// <summary>
		/// Besides showing or hiding the popup, this relabels the block button and swaps its
		/// handler. A role already in the block list gets RemoveBlockClick; any other gets
		/// BlockOnClick. The label key also depends on GameConst.IsIdPlayTw.
		/// </summary>
		public void setGNViewVisible(bool visible, bool isChatMsg = false)
		{
			tanchuang.SetActive(visible);
			if (Singleton<ChatMode>.Instance.FindBlockListById(roleId) != null)
			{
				if (!GameConst.IsIdPlayTw())
				{
					btn_block.FindInChild<UILabel>("lab").text = LanguageManager.GetWord("ChatView_5000");
				}
				else
					btn_block.FindInChild<UILabel>("lab").text = LanguageManager.GetWord("ChatView_8100");
				btn_block.onClick = RemoveBlockClick;
			}
			else
			{
				if (!GameConst.IsIdPlayTw())
					btn_block.FindInChild<UILabel>("lab").text = LanguageManager.GetWord("ChatView_5100");
				else
					btn_block.FindInChild<UILabel>("lab").text = LanguageManager.GetWord("ChatView_8200");
				btn_block.onClick = BlockOnClick;
			}
		}

		void RemoveBlockClick(GameObject go)
		{
			RemoveBlock(roleId);
			setGNViewVisible(false);
		}

		/// <summary>
		/// The roleId parameter hides the field of the same name, and the confirm callback captures
		/// the parameter.
		/// </summary>
		public void RemoveBlock(ulong roleId)
		{
			string tip = LanguageManager.GetWord("ChatView_5700");
			ConfirmMgr.Instance.ShowOkCancelAlert(tip, "OK_CANCEL", ()=>{Singleton<ChatMode>.Instance.SendRemoveBlockPlayer(roleId, true);});
		}
		// 增加灵石
		void AddLingShiClick(GameObject go)
		{
			// Opens the UI guide with id 41.
			UIGuideConst.openByUIGuideID(41);
		}
		
		//增加铜钱
		void BezantBoxBtnClick(GameObject go)
		{
			// Opens the how-to-get view for item id 900003.
			Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(900003);
		}
		
		//增加绑钻
		void GoldBoxBtnClick(GameObject go)
		{
			// Opens the how-to-get view for item id 900023.
			Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(900023);
		}
		
		//增加体力的点击操作
		public void AddVigourBtnClick(GameObject go)
		{
			Singleton<RoleControl>.Instance.OpenBuyVigourTips(RoleMode.BuyVigourFrom.DEFAULT);
		}
		
		/// <summary>
		/// The popup opens only for a player target. GetMonsterInfo sets isPlayer to false, so
		/// clicks on a monster do nothing.
		/// </summary>
		private void OnOthersHeadClick(GameObject go)
		{
			if (isPlayer)
			{
				tanchuang.SetActive(true);
			}
		}

		/// <summary>
		/// Speed is chosen so the trailing bar closes any gap in this many seconds. Update also
		/// reuses this value as a 0.2 HP ratio on one map.
		/// </summary>
		const float doHpMoveDuration = 0.2f;
		private float doHpMoveSpeed = 1.0f;
		private float doHpMoveTarget = 1.0f;
		/// <summary>
		/// Lowers the trailing bar sp_hpM by speed × frame time each frame, snaps it to the target
		/// once it reaches or passes it, and resets speed and target to 1. Example: from 0.8 toward
		/// 0.5 at 1.5/s it arrives in 0.2 s.
		/// </summary>
		private void DoHpMove(float delta)
		{
			if (doHpMove)
			{
				sp_hpM.value -= doHpMoveSpeed * delta;
				if (sp_hpM.value <= doHpMoveTarget)
				{
					sp_hpM.value =  doHpMoveTarget;
					doHpMove = false;
					doHpMoveSpeed = 1.0f;
					doHpMoveTarget = 1.0f;
				}
			}
		}
		
		bool doHpMove = false;
		public MonsterVo MonsterInfo;
		private PlayerVo PlayerInfo;
		int num;
		/// <summary>
		/// Called for each monster update. It restarts the hit shake, may start the shield timer,
		/// and recomputes which coloured segment and fill the target bar shows.
		/// </summary>
		public void GetMonsterInfo(MonsterVo temp)
		{
			num = temp.SysMonsterVO.hp_count;

			// A new hit closes any open action popup.
			tanchuang.SetActive(false);
			if (!btn_othershead.gameObject.activeSelf)
				btn_othershead.SetActive(true);

			// Shake and punch-scale only when no punch is running. The 0.05 s scale to 1.05
			// returns to 1 when it ends, and after 0.2 s the timer resets the position and clears
			// tw so the next hit can shake again.
			if (tw == null)
			{
				TweenShake.Begin(btn_othershead.gameObject, 0.1f, Vector3.one * 2, PunchOrShake.LocalType.Left);
				tw = TweenScale.Begin(btn_othershead.gameObject, 0.05f, Vector3.one * 1.05f);
				EventDelegate.Add(tw.OnEnd, () =>
				                  {
					tw1 = TweenScale.Begin(btn_othershead.gameObject, 0.05f, Vector3.one * 1f);
				});

				vp_Timer.In(0.2f, () =>
				                   {
					btn_othershead.gameObject.transform.localPosition = Vector3.zero;
					tw = null;
				});
			}
			
			// isRunShield keeps a second coroutine from starting. Only the listed map cases look
			// for buff 400001, whose last_val divided by 1000 becomes the full shield time for the
			// nali slider.
			if (!isRunShield)
			{
				if (MapParser.Instance.IsNotCutHpMonsterMap(temp) || MapParser.Instance.IsFalseWildLeaderMap || MapParser.Instance.IsFalseDarkBoss)
				{
					List<Com.Game.Module.Buff.BuffData> listbuff = temp.Buffer;
					if (listbuff != null)
					{
						foreach (Com.Game.Module.Buff.BuffData d in listbuff)
						{
							if (d.id == 400001)
							{
								shieldTotalTime = d.buffVo.last_val / 1000f;
								shieldEndTime = d.endTime;
								isRunShield = true;
								CoroutineManager.StartCoroutine(UpdateMonsterShield(), true);
								break;
							}
						}
					}
				}
			}
			
			// The head sprite comes from MonsterHeadAtlas and is named after the monster's icon
			// id.
			othersheadSprite.GetComponent<UISprite>().atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
			othersheadSprite.GetComponent<UISprite>().spriteName = temp.Icon.ToString();
#region 处理血条
			//血条的最大血量
			ulong MaxHp = temp.Hp;
			//血条的当前血量
			ulong CurHp = temp.CurHp;
			//当前血条的个数
			int hp_count = temp.SysMonsterVO.hp_count;

			// Index 0 is the bottom segment and the last entry is the top one, "xt_r". Counts
			// above 8 are built below by cycling arr, so hpNames[i] is arr[i % 8], starting from
			// "xt_r".
			switch (hp_count)
			{
			case 8:
				hpNames = new string[8]{"xt_g1", "xt_g2", "xt_b1", "xt_b2", "xt_p2", "xt_p1", "xt_o", "xt_r"};
				break;
			case 7:
				hpNames = new string[7]{"xt_g1", "xt_b1", "xt_b2", "xt_p2", "xt_p1", "xt_o", "xt_r"};
				break;
			case 6:
				hpNames = new string[6]{"xt_g1", "xt_b2", "xt_p2", "xt_p1", "xt_o", "xt_r"};
				break;
			case 5:
				hpNames = new string[5]{"xt_g1", "xt_p2", "xt_p1", "xt_o", "xt_r"};
				break;
			case 4:
				hpNames = new string[4]{"xt_g1", "xt_p1", "xt_o", "xt_r"};
				break;
			case 3:
				hpNames = new string[3]{"xt_g1", "xt_o", "xt_r"};
				break;
			case 2:
				hpNames = new string[2]{"xt_g1", "xt_r"};
				break;
			}
			if (hp_count > 8)
			{
				string[] arr = new string[8]{"xt_r", "xt_o", "xt_p1", "xt_p2", "xt_b2", "xt_b1", "xt_g2", "xt_g1"};
				List<string> target = new List<string>();
				for (int i = 0; i < hp_count; i++)
				{
					target.Add(arr[i % arr.Length]);
				}
				hpNames = target.ToArray();
			}

			//每个血条的最大血量
			ulong one_bar_hp = (ulong)Mathf.CeilToInt((float)MaxHp / hp_count);
			//当前血条处于第几条
			int current_bar_num = (int)(CurHp / one_bar_hp);
			//当前血条血量
			ulong current_bar_hp = (CurHp % one_bar_hp);
			// Rounds the HP ratio to two places before scaling, so 500/1000 shows "50%".
			othersHpValuePer.text = Math.Round((double)(CurHp/(float)MaxHp), 2) * 100 + "%"; 
			if (current_bar_hp != 0)
			{
				current_bar_num += 1;
			}
			else if (CurHp != 0)
			{
				current_bar_hp = one_bar_hp;
			}

			// A remainder of 0 with a non-zero bar number means the top segment, so hpIndex
			// becomes hp_count. After the clamp and the minus one it is a zero-based index into
			// hpNames.
			int hpIndex = current_bar_num % hp_count;
			hpIndex = (hpIndex == 0 && current_bar_num > 0) ? hp_count : hpIndex;
			if (hpIndex > hpNames.Length)
				hpIndex = hpNames.Length;
			hpIndex = hpIndex - 1;
			int backIndex = hpIndex - 1;
			// Index 0, the last remaining segment, or a dead target is always drawn red with no
			// segment behind it. Otherwise the segment below shows through as the background.
			if (hpIndex <= 0)
			{//没有背景图
				NGUITools.SetActive(othersBackImg, false);
				othershpImg.spriteName = "xt_r";
			}
			else
			{
				othershpImg.spriteName = hpNames[hpIndex];
				if (backIndex >= 0)
				{
					NGUITools.SetActive(othersBackImg, true);
					othersBackImg.spriteName = hpNames[backIndex];
				}
				else
					NGUITools.SetActive(othersBackImg, false);
			}

			//设置血量条位置值
			#endregion
			float value = current_bar_hp * 1f / one_bar_hp;
			MonsterInfo = temp;
			isMonster = true;
			isPlayer = false;

			// The main bar jumps to the new fill at once. The trailing bar is raised first if the
			// monster healed, then slides down to the same fill. A negative speed is clamped to 0.
			otherHp.value = value;
			if (sp_hpM.value < value)
				sp_hpM.value = value;
			doHpMove = true;
			doHpMoveSpeed = (sp_hpM.value - value) / doHpMoveDuration;
			if(doHpMoveSpeed < 0)
			{
				doHpMoveSpeed = 0.0f;
			}
			doHpMoveTarget = value;
			// Single-bar monsters show no multiplier; others show "x" with the current bar number,
			// coloured through the "bs_" style.
			if (hp_count == 1)
				othersHpValue.text = string.Empty;
			else
				othersHpValue.text = VoUtils.ConvertToColorStr("x" + current_bar_num, "bs_");
			
			otherCurHp = MonsterInfo.CurHp;
			
			// Level 0 falls back to the lvl field for the name label.
			if (MonsterInfo.Level == 0)
			{
				labothersName.text = MonsterInfo.Name + "  LV." + MonsterInfo.lvl;
			}
			else
			{
				labothersName.text = MonsterInfo.Name + "  LV." + MonsterInfo.Level;
			}
			// On a kill, the other-head display is turned off, copy-clear progress is recorded
			// against the map's through_con type and the monster id, and the panel hides after 1.5
			// s.
			if (otherCurHp <= 0 && btn_othershead.gameObject.activeSelf)
			{
				DamageCheck.Instance.ShowOtherHead = false;
				if (MonsterInfo != null)
				{
					CopyClearManager.Instance.addCopyClearData((CopyClearDataType)MapParser.Instance.MapVo.through_con, MonsterInfo.monsterId, 0);
				}
				vp_Timer.In(1.5f, () => { btn_othershead.SetActive(false); });
			}
		}
		
		public void GetPlayerInfo(PlayerVo temp)
		{

		}

		/// <summary>
		/// Clears the head atlas and the labels only; the slider values keep their last fill.
		/// </summary>
		public void ClearOthersHpInfo()
		{
			othersheadSprite.GetComponent<UISprite>().atlas = null;
			labothersLevel.text = string.Empty;
			othersHpValue.text = string.Empty;
			labothersName.text = string.Empty;
		}
		
		TweenScale tw;
		TweenScale tw1;

		private bool ShowGuild = false;
		public void UpdateHeadInfo()
		{
			// An empty or null custom_icon makes the head fall back to the default icon.
			bool isDefaultIcon = string.IsNullOrEmpty(MeVo.instance.custom_icon);
			headSprite.SetInfo(MeVo.instance.Id, MeVo.instance.job, MeVo.instance._changJobLevel, MeVo.instance.custom_icon, false, false, MeVo.instance.sex, isDefaultIcon);
			sp_job.spriteName = jobsprite[MeVo.instance.job - 1];
		}
		
		/// <summary>
		/// Runs from HandleAfterOpenView. It passes false to updateGrade so that opening the view
		/// never triggers level-up effects or the SDK report.
		/// </summary>
		private void updateInfo()
		{
			UpdateHeadInfo();

			updateVipInfo();
			updateGrade(false);
			UpdateRoleFight(true);
			Singleton<Com.Game.Module.SystemSetting.SystemSettingMode>.Instance.RequestMy_instance(SystemSettingMode.MY_INSTANCE_TYPE_1);
		}
		
		/// <summary>
		/// newFight is always stored, but the label is written only while the view is open.
		/// </summary>
		void UpdateRoleFight(bool bForce)
		{
			newFight = MeVo.instance.FightPoint;
			if (!IsUIOpened){
				return;
			}
			labFight.text = "战力:"+newFight.ToString();
		}

		/// <summary>
		/// When upgrade is true, LevelUp is postponed by setting hasLevelUp if a task-finish effect
		/// is playing. On Android or iOS the role data is also sent to the SDK as JSON, with
		/// serverId and the timestamp cast to long for JsonData.
		/// </summary>
		void updateGrade(bool upgrade = true)
		{
			if (upgrade)
			{
				if (Singleton<TaskControl>.Instance.IsFinishEfffectPlaying)
				{
					Singleton<TaskControl>.Instance.hasLevelUp = true;
				}
				else
				{
					Singleton<TaskControl>.Instance.LevelUp();
				}
				if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
				{
					JsonData json = new JsonData();
					json["serverId"] = (long)MeVo.instance.serverId;
					json["roleName"] = MeVo.instance.Name;
					json["level"] = MeVo.instance.Level;
					json["roleId"] = MeVo.instance.Id.ToString();
					json["serverName"] = Singleton<LoginMode>.Instance.serverName;
					json["diamond"] = MeVo.instance.diamond;
					json["vipLevel"] = MeVo.instance.vip;
					json["gold"] = MeVo.instance.gold;
					json["guildName"] = MeVo.instance.guildName;
					json["regTime"] = MeVo.instance.regTime;
					json["serverTime"] = (long)ServerTime.Instance.Timestamp;
					MySDKManager.SDKRoleUpgrade(LitJson.JsonMapper.ToJson(json));
				}
			}
			SetName();
		}

		public void SetName()
		{
			// Unity's bool test on the label skips the write when the label is missing or
			// destroyed.
			if (labLevel)
			{
				labLevel.text = MeVo.instance.Level.ToString();
			}
		}
		
		void updateVipInfo()
		{
			labVip.text = MeVo.instance.vip.ToString();
			Singleton<MallMode>.Instance.CheckVipRedPoint();
		}

		/// <summary>
		/// Maps RoleMode codes to partial redraws: level-up, attributes (fight power and VIP),
		/// fortune (currencies) and avatar upload (head).
		/// </summary>
		void updateDataHandler(object sender, int code)
		{
			if (RoleMode.Instance.PLAYER_UPGRADE_INFO == code)
			{
				updateGrade(true);
			}
			else if (RoleMode.Instance.UPDATE_ROLE_ATTR == code)
			{
				UpdateRoleFight(false);
				updateVipInfo();
			}
			else if (RoleMode.Instance.UPDATE_FORTUNE == code)
			{
				updateWealth();
			}
			else if (code == RoleMode.Instance.Update_AVATAR_UPLOAD)
			{
				UpdateHeadInfo();
			}
		}

		void updateWealth()
		{
			_labJinbi.text = MeVo.instance.gold.GetStringValue();

			// From 1,000,000 up, gold is shown in units of 10,000 with the 万 suffix, so 1,250,000
			// shows "125万".
			if (MeVo.instance.valuableGold >= 1000000)
			{
				_labGold.text = MeVo.instance.valuableGold / 10000 + "万";
			}
			else
			{
				_labGold.text = MeVo.instance.valuableGold.ToString();
			}

			_labLingshi.text = MeVo.instance.diamond.ToString();
			_labLingshiBind.text = MeVo.instance.bindingDiamond.ToString();
		}


		bool isMonster = false;
		bool isPlayer = false;
		ulong roleId = 0;
		string playerName = "";
		UISprite othershpImg;
		UISprite othersBackImg;
		UILabel othersHpValue;
		UILabel othersHpValuePer;
		UILabel othersSheildValue;
		UILabel labClickName;
		UILabel labClickLvl;
		HeadSpriteIcon clickPhoto;
		UISlider otherHp;
		UISlider othersSheild;
		ulong otherCurHp = 0;
		GameObject go_hpRoot;

		GameObject petInfo;
		UISprite spr_petIcon;
		UISlider sli_petHp;
		GameObject go_petMask;
		UILabel lab_petDownTime;
		UISprite spr_petPos;
		uint petDownTime = 0;//暴走时间
		UILabel lab_petlvl;
		public GameObject go_pet;

		/// <summary>
		/// IsUIOpened is set before updateInfo so the fight label is written. Map type 7 hides the
		/// whole HUD, and any earlier target is cleared so the panel starts hidden.
		/// </summary>
		protected override void HandleAfterOpenView()
		{
			IsUIOpened = true;
			updateInfo();
			updateWealth();
			Singleton<AttributeTipsView>.Instance.Start();
			UpdatePetInfo();
			if (MapParser.Instance.MapVo.type == 7)//巅峰之战
			{
				gameObject.SetActive(false);
			}
			MonsterInfo = null;
			otherCurHp = 0;
			btn_othershead.SetActive(false);
		}
		
		protected override void HandleBeforeCloseView()
		{
			// Undoes the 1000-unit lift applied by DataUpdated code 252.
			go_hpRoot.transform.localPosition = Vector3.zero;
			IsUIOpened = false;
		}
		
		UISlider nali;
		private bool isRunShield = false;
		private float shieldEndTime = 0;
		private float shieldTotalTime = 0;
		/// <summary>
		/// Runs once per frame. While the target panel is visible and the shield has not expired,
		/// nali shows remaining time over total time (4 s left of 10 s shows 0.4). Time is measured
		/// with Time.realtimeSinceStartup against shieldEndTime. Expiry or a hidden panel hides the
		/// slider, clears isRunShield so GetMonsterInfo can start a new run, and ends the loop.
		/// </summary>
		IEnumerator UpdateMonsterShield()
		{
			isRunShield = true;
			while (true)
			{
				if (btn_othershead.gameObject.activeSelf)
				{
					float now = Time.realtimeSinceStartup;
					bool showNali = now < shieldEndTime;
					ExtendUtils.SetActive_EX(nali.gameObject, showNali);
					if (showNali)
					{
						float num = shieldEndTime - now;
						nali.value = num / shieldTotalTime;
					}
					else
					{
						isRunShield = false;
						yield break;
					}
				}
				else
				{
					isRunShield = false;
					ExtendUtils.SetActive_EX(nali.gameObject, false);
					yield break;
				}
				yield return 0;
			}
		}
		
		public override void Update()
		{
			//hp
			DoHpMove(Time.deltaTime);
			// One-second tick: function-open check, VIP red dots, and the pet mask countdown in
			// server-timestamp seconds, hiding the mask when time runs out.
			if(Time.time >= nextShowTipsTime + 1f)
			{
				if (needCheckFunOpen)
				{
					UpdateButtonByOpenState();
				}
				nextShowTipsTime += 1f;
				ExtendUtils.SetActive_EX(hhhd_vip, Singleton<VIPModel>.Instance.ShowTips);
				ExtendUtils.SetActive_EX(tips_vip, Singleton<ChapterMode>.Instance.canGetNum > 0 || Singleton<ChapterMode>.Instance.canGet);
				if(petDownTime > ServerTime.Instance.Timestamp)
				{
					lab_petDownTime.text = (petDownTime - ServerTime.Instance.Timestamp).ToString();
				}
				else if(go_petMask.activeSelf)
				{
					go_petMask.SetActive(false);
				}
			}

			#region 更新血条
			if (hmdata[0] != MeVo.instance.CurHp || hmdata[1] != MeVo.instance.Hp)
			{
				hpImg.value = MeVo.instance.CurHp / (float)MeVo.instance.Hp;
				hpValue.text = VoUtils.GetHpStringValue((MeVo.instance.CurHp)) + "/" + VoUtils.GetHpStringValue(MeVo.instance.Hp);
				// On map 30001, when CurHp falls below 0.2 of Hp (the doHpMoveDuration constant
				// reused as a ratio), CurHp is raised to 25% of Hp. The cache then stores that
				// raised value.
				if (MeVo.instance.mapId == 30001 && MeVo.instance.CurHp < MeVo.instance.Hp * doHpMoveDuration)
				{
					MeVo.instance.CurHp = (ulong)(MeVo.instance.Hp * 0.25f);
				}
				hmdata[0] = MeVo.instance.CurHp;
				hmdata[1] = MeVo.instance.Hp;
			}
			#endregion 更新血条

			#region 更新魔法条
			// The MP bar uses the same change check on the cache's last two slots.
			if (hmdata[2] != MeVo.instance.CurMp || hmdata[3] != MeVo.instance.Mp)
			{
				mpImg.value = MeVo.instance.CurMp / (float)MeVo.instance.Mp;
				mpValue.text = MeVo.instance.CurMp + "/" + MeVo.instance.Mp;
				hmdata[2] = MeVo.instance.CurMp;
				hmdata[3] = MeVo.instance.Mp;
			}
			#endregion 更新魔法条
		}
		
		/// <summary>
		/// Monster types 1, 2 and 4 hide the target panel. Type 3 shows it and feeds it curMonster
		/// only when the map's isShowHead is non-zero. Any other type leaves the panel as it is.
		/// </summary>
		private void UpdateTopRightHpBar()
		{//右上角的血量条
			if (BattleMode.Instance.MonsterType == 1 || BattleMode.Instance.MonsterType == 4 || BattleMode.Instance.MonsterType == 2)
			{//取消右上角的显示
				DamageCheck.Instance.ShowOtherHead = false;
				Singleton<MainTopLeftView>.Instance.btn_othershead.SetActive(false);
			}
			else if (BattleMode.Instance.MonsterType == 3 && Singleton<MapMode>.Instance.isShowHead != 0)
			{
				Singleton<MainTopLeftView>.Instance.btn_othershead.SetActive(true);
				Singleton<MainTopLeftView>.Instance.GetMonsterInfo(BattleMode.Instance.curMonster);
			}
		}

		/// <summary>
		/// Each subscription here has a matching removal in CancelUpdateHandler. PetMode gets two
		/// handlers, and both run on every PetMode event.
		/// </summary>
		public override void RegisterUpdateHandler()
		{
			RoleMode.Instance.dataUpdated += updateDataHandler;
			PetMode.Instance.dataUpdated += UpdateNoticeHandle;
			VIPModel.Instance.dataUpdated += updateVipHandler;
			MeVo.instance.DataUpdated += UpdatePetInfoHandler;
			PetMode.Instance.dataUpdated += UpdatePetInfoHandler;
			BattleMode.Instance.dataUpdated += UpdateMonstarHp;
			CMessageModel.Instance.dataUpdated += DataUpdated;
		}
		
		public override void CancelUpdateHandler()
		{
			RoleMode.Instance.dataUpdated -= updateDataHandler;
			VIPModel.Instance.dataUpdated -= updateVipHandler;
			PetMode.Instance.dataUpdated -= UpdateNoticeHandle;
			MeVo.instance.DataUpdated -= UpdatePetInfoHandler;
			PetMode.Instance.dataUpdated -= UpdatePetInfoHandler;
			BattleMode.Instance.dataUpdated -= UpdateMonstarHp;
			CMessageModel.Instance.dataUpdated -= DataUpdated;
		}

		/// <summary>
		/// The base handler runs first. CMessageModel code 252 lifts the target panel root 1000
		/// units and code 251 puts it back; every other sender and code is left to the base
		/// handler.
		/// </summary>
		public override void DataUpdated(object sender, int code)
		{
			base.DataUpdated(sender, code);
			if(sender == CMessageModel.Instance)
			{
				if(code == 251)
				{
					go_hpRoot.transform.localPosition = Vector3.zero;
				}
				else if(code == 252)
				{
					go_hpRoot.transform.localPosition = Vector3.up * 1000;
				}
			}
		}

		/// <summary>
		/// Only BattleMode code 2 refreshes the target panel.
		/// </summary>
		void UpdateMonstarHp(object sender, int code)
		{
			if (code == 2)
			{
				UpdateTopRightHpBar();
			}
		}
		
		/// <summary>
		/// Outside wild maps, or with hatch type 0, the indicator is hidden. Otherwise the pet row
		/// is looked up by petHatch.val. Type 1 shows "click to claim" and an effect; any other
		/// non-zero type shows the hatching text.
		/// </summary>
		private void UpdatePetInfo()
		{
			if (!MapParser.Instance.IsWildMap)
			{
				go_pet.SetActive(false);
				Singleton<MainTopLeftView>.Instance.ChangePetIconState(true);
				return;
			}
			if (PetMode.Instance.petHatch.type == 0)
			{
				go_pet.SetActive(false);
				Singleton<MainTopLeftView>.Instance.ChangePetIconState(true);
				return;
			}
			SysPetBase petData = BaseDataMgr.instance.GetDataById<SysPetBase>(PetMode.Instance.petHatch.val);
			spr_icon.SetItemIcon(petData.head_icon);
			if (PetMode.Instance.petHatch.type != 1)//不可领取
			{
				go_pet.SetActive(true);
				Singleton<MainTopLeftView>.Instance.ChangePetIconState(false);
				lbl_name.text = "[EFE05D]" + petData.name + "[D2CEB4]孵化中";
				lbl_time.text = "完成任务领取";
			}
			else
			{
				lbl_name.text = "[EFE05D]" + petData.name;
				go_pet.SetActive(true);
				Singleton<MainTopLeftView>.Instance.ChangePetIconState(false);
				lbl_time.text = "点击领取";
				// Effect "10019" is created once and kept in effect. Later calls only re-enable it
				// and add the icon to EffectDepth again.
				if (effect == null)
				{
					Singleton<EffectMgr>.Instance.CreateUIEffect("10019", go_pet.transform.position, null, true, delegate(GameObject obj)
					{
						EffectControler ec = obj.GetComponent<EffectControler>();
						if (ec != null)
						{
							ec.Clear(true);
						}
						obj.SetActive(true);
						NGUITools.SetLayer(obj, LayerMask.NameToLayer("NGUI"));
						obj.transform.parent = go_pet.transform;
						// The effect sits 40 units to the left of the indicator and is moved onto
						// the NGUI layer so the UI camera renders it.
						obj.transform.localPosition = Vector3.right * -40;
						obj.transform.localScale = Vector3.one;
						obj.transform.GetChild(0).transform.localScale = Vector3.one;
						effect = obj;
						EffectDepth ed = go_pet.AddMissingComponent<EffectDepth>();
						ed.AddLayer(spr_icon);
					}, false, false, false, Priority.UIObj);
				}
				else
				{
					effect.SetActive(true);
					EffectDepth ed = go_pet.AddMissingComponent<EffectDepth>();
					ed.AddLayer(spr_icon);
				}
			}
		}
		
		/// <summary>
		/// Pet HP updates are ignored until the player's own display (AppMap.Instance.me) exists.
		/// PetMode DATA_RSP_16 calls ChangePetIconState(true).
		/// </summary>
		private void UpdatePetInfoHandler(object sender, int code)
		{
			if(sender == MeVo.instance)
			{
				if(code == MeVo.DataMyPetHpUpdate)
				{
					if(AppMap.Instance.me == null)
						return;
					UpdatePetHp();
				}
			}
			else if(sender == PetMode.Instance)
			{
				if(code == PetMode.DATA_RSP_16)
				{
					ChangePetIconState(true);
				}
			}
		}

		GameObject effect = null;
		/// <summary>
		/// Either argument deactivates petInfo.
		/// </summary>
		public void ChangePetIconState(bool state)
		{
			if (!state)
			{
				petInfo.SetActive(false);
			}
			else
			{
				petInfo.SetActive(false);
			}
		}

		/// <summary>
		/// With no vo passed in, it reads the player's pet display; if there is neither, the slider
		/// keeps its value. CurHp is cast to float first so the division is not an integer
		/// division.
		/// </summary>
		void UpdatePetHp(PetVo petVo = null)
		{
			if(petVo == null)
			{
				PetDisplay temp = AppMap.Instance.me.petDisplay;
				if(temp != null)
				{
					petVo = temp.GetVo() as PetVo;
				}
			}
			if(petVo != null)
			{
				sli_petHp.value = (float)petVo.CurHp / petVo.Hp;
			}
		}
		
		/// <summary>
		/// Only VIPModel code 1 redraws the VIP label and red point.
		/// </summary>
		private void updateVipHandler(object sender, int code)
		{
			if (code == 1)
			{
				updateVipInfo();
			}
		}
	}
}
