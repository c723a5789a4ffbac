/*
 * Shows the result of a loot fight against the opponent in LootModel's vsPlayerAttr, then leaves
 * the fight copy when the OK button is pressed or when a ten-second countdown ends. A caller
 * passes the result flag and score to OpenView, which stores them before the base class opens the
 * view. HandleAfterOpenView then starts the countdown and fills three things: the summary text,
 * the opponent's head card and a grid of companion icons. Update ticks the countdown once per
 * real-time second and calls the OK handler when it runs out, so both exits quit the copy the same
 * way.
 */
using System;
using UnityEngine;
using com.game.module.core;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using com.game.vo;
using PCustomDataType;
using Com.Game.Module.Chat;
using com.game;
using Com.Game.Module.Copy;
using Com.Game.Module.Manager;
using Com.Game.Module.Friend;
using Com.Game.Module.Guild;

namespace Assets.Scripts.com.game.module.ChallengeTheLords
{
	internal class LootResultView : BaseView<LootResultView>
	{
		public override string url {get{return "UI/ChallengeTheLords/LootResultView.assetbundle";}}
		public override ViewLayer layerType {get{return global::com.game.module.test.ViewLayer.MiddleLayer;}}
		public override bool isDestroy {get{return true;}}
		public override ShowTweenType isShowTween{get{return ShowTweenType.NORMAL;}}

		private Button btn_ok;
		private UILabel lab_rest;
		private GameObject go_title;
		private UILabel lab_title;
		private GameObject go_roleInfo;
		private Button btn_roleHead;
		private UILabel lab_roleLv;
		private UISprite sp_roleIcon;
		private UILabel lab_roleName;
		private GameObject go_petInfo;
		private GameObject temp_pet;
		private UIGrid grid_pet;
		private UILabel lab_cd;
		/// <summary>
		/// Only the value 1 counts as a win in Show; any other value selects the defeat wording.
		/// </summary>
		private uint isWin;
		private ulong score;

		private float timer;
		/// <summary>
		/// Seconds left before the automatic exit. It is set to 10 on each opening and displayed by
		/// ShowCD.
		/// </summary>
		private int num;

		protected override void Init()
		{
			base.Init();
			btn_ok = FindInChild<Button>("btn_ok");
			lab_rest = FindInChild<UILabel>("lab_rest");
			go_title = FindChild("go_title");
			lab_title = FindInChild<UILabel>("go_title/lab_title");
			go_roleInfo = FindChild("go_roleInfo");
			btn_roleHead = FindInChild<Button>("go_roleInfo/btn_roleHead");
			lab_roleLv = FindInChild<UILabel>("go_roleInfo/btn_roleHead/lab_roleLv");
			sp_roleIcon = FindInChild<UISprite>("go_roleInfo/btn_roleHead/sp_roleIcon");
			lab_roleName = FindInChild<UILabel>("go_roleInfo/btn_roleHead/lab_roleName");
			go_petInfo = FindChild("go_petInfo");
			temp_pet = FindChild("go_petInfo/temp_pet");
			grid_pet = FindInChild<UIGrid>("go_petInfo/grid_pet");
			lab_cd = FindInChild<UILabel>("lab_cd");
		}

		protected override void AfterInit()
		{
			base.AfterInit();
			btn_ok.onClick = OnOkBtnClick;
			btn_roleHead.onClick = OnRoleHeadBtnClick;
		}

		protected override void DisposeLangText()
		{
			base.DisposeLangText();
			lab_title.text = "抢夺结果";
		}

		/// <summary>
		/// Use this instead of the bare base OpenView, so the result and score are stored before
		/// HandleAfterOpenView reads them in Show.
		/// </summary>
		public void OpenView(uint isWin, ulong rewardScore)
		{
			this.isWin = isWin;
			this.score = rewardScore;
			base.OpenView();
		}

		protected override void HandleAfterOpenView()
		{
			base.HandleAfterOpenView();
			// Uses unscaled real time, so the countdown keeps running even when game time is
			// paused or scaled.
			timer = Time.realtimeSinceStartup;
			num = 10;
			Show();
		}

		protected override void HandleBeforeCloseView()
		{
			base.HandleBeforeCloseView();
		}

		private void OnOkBtnClick(GameObject go)
		{
			// Asks the copy system to quit before closing. The countdown path calls this with a
			// null GameObject, and the handler never reads it.
			Singleton<CopyMode>.Instance.ApplyQuitCopy(false, 0, 0, 0);
			CloseView();
		}

		private void OnRoleHeadBtnClick(GameObject go)
		{
			ChatMode.Instance.requestChatRoleInfo(Singleton<LootModel>.Instance.vsPlayerAttr.Id, 2);
		}

		public override void Update()
		{
			base.Update();
			// Counts whole seconds from the last tick. With num at 10, the tenth tick brings it to
			// 0, and the view then quits and returns without further work.
			if (Time.realtimeSinceStartup - timer >= 1)
			{
				timer = Time.realtimeSinceStartup;
				num--;
				ShowCD();
				if (num <= 0)
				{
					OnOkBtnClick(null);
					return;
				}
			}
		}

		private void ShowCD()
		{
			lab_cd.text = string.Format("{0}{1}[925d3c]秒后自动退出", "[ff0000]", num);
		}

		private void Show()
		{
			ShowCD();
			ShowRoleInfo();
			ShowPetInfo();
			// The companion clause appears only when the opponent's PetList has entries and is
			// empty otherwise. This count comes from PetList, while the icon grid is built from
			// SoloMapPetList.
			lab_rest.text = string.Format("[925d3c]{0}!重伤目标侠士[0d7ea8]{1}[-],{2},\n获得大量积分，本次共夺得[c71ff7]{3}[-]点积分。",
			                              
			                              isWin == 1 ? "战斗胜利" : "战斗失败",
				Singleton<LootModel>.Instance.vsPlayerAttr.Name,
			                              Singleton<LootModel>.Instance.vsPlayerAttr.PetList != null && Singleton<LootModel>.Instance.vsPlayerAttr.PetList.Count > 0 ? 
			                              string.Format("且重伤[129f31]同伴X{0}[-]", Singleton<LootModel>.Instance.vsPlayerAttr.PetList.Count) : 
                                string.Empty,
			                              score);
		}

		private void ShowRoleInfo()
		{
			lab_roleName.text = "[402d27]" + Singleton<LootModel>.Instance.vsPlayerAttr.Name;
			lab_roleLv.text = Singleton<LootModel>.Instance.vsPlayerAttr.Level.ToString();
			sp_roleIcon.SetHeadIcon(null, Singleton<LootModel>.Instance.vsPlayerAttr.job, Singleton<LootModel>.Instance.vsPlayerAttr.sex, Singleton<LootModel>.Instance.vsPlayerAttr._changJobLevel, true);
		}

		private void ShowPetInfo()
		{
			// Recycles the items of the previous build, then builds one item per SoloMapPetList
			// entry from temp_pet and fills each through OnPetItemShow. A null SoloMapPetList
			// gives an empty grid.
			grid_pet.gameObject.RecycleGFLoader();
			int count = Singleton<LootModel>.Instance.vsPlayerAttr.SoloMapPetList != null ? Singleton<LootModel>.Instance.vsPlayerAttr.SoloMapPetList.Count : 0;
			grid_pet.gameObject.BuildGFLoader(temp_pet, count, 0, 1, OnPetItemShow).Boot(false);
		}

		private void OnPetItemShow(GameObject go, int index, int fristIndex, bool reposition)
		{
			if (reposition)
			{
				grid_pet.Reposition();
			}
			// An index past the end of the list, or a null list, leaves data null, and the item is
			// hidden.
			PetVo data = Singleton<LootModel>.Instance.vsPlayerAttr.SoloMapPetList != null && Singleton<LootModel>.Instance.vsPlayerAttr.SoloMapPetList.Count > index ? Singleton<LootModel>.Instance.vsPlayerAttr.SoloMapPetList[index] : null;
			if (data != null)
			{
				UISprite sp_petIcon = go.FindInChild<UISprite>("sp_petIcon");
				UISprite sp_lv = go.FindInChild<UISprite>("sp_lv");
				sp_petIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
				SysPetBase sysPetVo = BaseDataMgr.instance.GetDataById<SysPetBase>(data.PetId);
				if (sysPetVo != null)
				{
					// When the pet table has no row for the id, the icon and level sprites keep
					// the names they already had.
					sp_petIcon.spriteName = (sysPetVo.head_icon / 10).ToString();
					sp_lv.spriteName = "dj_" + sysPetVo.type;
				}
				GameObject stars = go.FindChild("star");
				// Lights the first star-count children. With star 3 and five star children,
				// children 0 to 2 are shown and 3 and 4 are hidden.
				for (int i=0; i<stars.transform.childCount; i++)
				{
					stars.transform.GetChild(i).gameObject.SetActive(i + 1 <= data.pPet.star);
				}
			}
			else
			{
				go.SetActive_EX(false);
			}
		}
	}
}
