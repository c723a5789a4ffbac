/*
 * Drives the wardrobe panel, where the player previews, saves and wears outfit suits built from
 * six part slots. Opening the view picks a suit number, selects a part tab and requests data from
 * ClosetControl. Each ClosetMode update goes through DataUpdated, which refreshes the slots, part
 * lists, markers and total attributes. Clicking a list entry pre-wears it into its slot and
 * redraws the model or bubble. CheckSuit then compares the slots with the saved suit to set up the
 * save, wear and revert buttons, and isWearState tells OnSave whether to wear the suit or save it.
 */
using System;
using System.Collections.Generic;
using com.game.module.test;
using com.u3d.bases.display.character;
using Com.Game.Module.Role;
using com.game.data;
using com.game.vo;
using com.game.manager;
using com.game;
using com.game.module.effect;
using Assets.Scripts.com.game.module.Role.Goods;
using UnityEngine;


namespace Com.Game.Module.Closet
{
	//装备部位
	public class ClosetView : BaseView<ClosetView>
	{
		private UIToggle reserved1, reserved2, reserved3, reserved4;
		private UIToggle part1, part2, part3, part4, part5, part6;
		private UIToggle tog1, tog2;
		/// <summary>
		/// Suit toggles in suit-number order, so reserveds[n - 1] is the toggle for suit n.
		/// </summary>
		private List<UIToggle> reserveds;
		private Button add, save, revert;
		public Button btnGet;

		/// <summary>
		/// The six outfit slots. item1..item6 are built from grid children 4,2,3,5,6,7 in that
		/// order, the same order as part1..part6, hhhd and GetIndexByType.
		/// </summary>
		private PartItem item1,item2,item3,item4,item5,item6;

		/// <summary>
		/// Id currently held by the slot of the selected part tab; UpdateListItem highlights the
		/// list entry with this id.
		/// </summary>
		public uint curPartId = 0;

		private GameObject modParent;
		private GameObject right1;
		private GameObject right2;
		private GameObject template, template2;
		private GameObject noAttr;
		public GameObject selectFrame;
		public GameObject selectFlag;

        public FashionItem curFashionItem;
		
		private RoleDisplay role;
		private SpinWithMouse spin;
		
		private UIGrid grid,grid2;
		private ItemAsynCreater itemCreate;

		/// <summary>
		/// Set when the view opens and cleared by UpdateModel, so the first model update after
		/// opening always refreshes the action.
		/// </summary>
		private bool isOpenView;

		private UISprite bubble;

		/// <summary>
		/// Part type of the selected tab. It is parsed from the toggle name and filters the fashion
		/// list by SysWardrobe.type.
		/// </summary>
		public int curType;

		/// <summary>
		/// Suit number (1 to 4) being edited. It may differ from ClosetMode.CurSuitType, the suit
		/// actually worn.
		/// </summary>
		public byte curSuitType = 0;

		/// <summary>
		/// Set by CheckSuit and UpdateSuit. When true, the save button wears curSuitType instead of
		/// saving the slots.
		/// </summary>
		private bool isWearState = false;
		/// <summary>
		/// True when btnGet should open the acquisition guide; false when it should activate the
		/// selected item.
		/// </summary>
		private bool isGetState = false;

		private SysWardrobe selectItem;

		/// <summary>
		/// Goods id to auto-select once when the list is built; it is cleared on the first match.
		/// </summary>
		public uint guideGoodsId = 0;

		private PCustomDataType.PWardrobeSuit tmp;

		private bool haveSelected = false;

		private SysWardrobe firstWardrobe;

		private uint curHair;
		private uint curFashion;
		private uint curWeapon;
		private uint curGlasses;
		private uint curMouth;

		/// <summary>
		/// Per-part markers indexed by GetIndexByType, shown when that part has a fashion that can
		/// be activated.
		/// </summary>
		private GameObject[] hhhd = new GameObject[6];

		private PropItem[] propers = new PropItem[4];
		/// <summary>
		/// Pool of total-attribute rows cloned from template2. It only grows; rows past the current
		/// count are hidden.
		/// </summary>
		private List<PropItem> totalPropers = new List<PropItem>();

		/// <summary>
		/// Skips CancelSelected on the first part-tab selection after Init.
		/// </summary>
		private bool isPartFirst = true;

		public override bool IsLazyUI
		{
			get
			{
				return true;
			}
		}
		
		public override int panelID
		{
			get
			{
				return 424;
			}
		}
		
		protected override void Init()
		{
			curPartId = 0;
			reserved1 = FindInChild<UIToggle>("left/top/grid/1");
			reserved2 = FindInChild<UIToggle>("left/top/grid/2");
			reserved3 = FindInChild<UIToggle>("left/top/grid/3");
			reserved4 = FindInChild<UIToggle>("left/top/grid/4");
			reserveds = new List<UIToggle>(){reserved1, reserved2, reserved3, reserved4};
			reserved1.onStateChange = OnSelect;
			reserved2.onStateChange = OnSelect;
			reserved3.onStateChange = OnSelect;
			reserved4.onStateChange = OnSelect;

			add = FindInChild<Button>("left/top/grid/btn_add");
			save = FindInChild<Button>("left/btn_save");
			revert = FindInChild<Button>("left/btn_revert");
			add.onClick = OnAdd;
			save.onClick = OnSave;
			revert.onClick = OnRevert;

			item1 = new PartItem(FindChild("left/bottom/scrollView/grid/4"));
			item2 = new PartItem(FindChild("left/bottom/scrollView/grid/2"));
			item3 = new PartItem(FindChild("left/bottom/scrollView/grid/3"));
			item4 = new PartItem(FindChild("left/bottom/scrollView/grid/5"));
			item5 = new PartItem(FindChild("left/bottom/scrollView/grid/6"));
			item6 = new PartItem(FindChild("left/bottom/scrollView/grid/7"));

			modParent = FindChild("mid/model");

			item1.UpdateData(0, false);
			item2.UpdateData(0, false);
			item3.UpdateData(0, false);
			item4.UpdateData(0, false);
			item5.UpdateData(0, false);
			item6.UpdateData(0, false);
			
			spin = FindInChild<SpinWithMouse>("mid/spin");
			
			bubble = FindInChild<UISprite>("mid/bubble");
			NGUITools.SetActive(bubble, false);

			part1 = FindInChild<UIToggle>("right/4");
			part2 = FindInChild<UIToggle>("right/2");
			part3 = FindInChild<UIToggle>("right/3");
			part4 = FindInChild<UIToggle>("right/5");
			part5 = FindInChild<UIToggle>("right/6");
			part6 = FindInChild<UIToggle>("right/7");
			hhhd[0] = part1.FindChild("hhhd");
			hhhd[1] = part2.FindChild("hhhd");
			hhhd[2] = part3.FindChild("hhhd");
			hhhd[3] = part4.FindChild("hhhd");
			hhhd[4] = part5.FindChild("hhhd");
			hhhd[5] = part6.FindChild("hhhd");

			part1.FindInChild<UILabel>("label").text = Singleton<ClosetMode>.Instance.GetPartName(4);
			part2.FindInChild<UILabel>("label").text = Singleton<ClosetMode>.Instance.GetPartName(2);
			part3.FindInChild<UILabel>("label").text = Singleton<ClosetMode>.Instance.GetPartName(3);
			part4.FindInChild<UILabel>("label").text = Singleton<ClosetMode>.Instance.GetPartName(5);
			part5.FindInChild<UILabel>("label").text = Singleton<ClosetMode>.Instance.GetPartName(6);
			part6.FindInChild<UILabel>("label").text = Singleton<ClosetMode>.Instance.GetPartName(7);
			part1.onStateChange = OnSelectPart;
			part2.onStateChange = OnSelectPart;
			part3.onStateChange = OnSelectPart;
			part4.onStateChange = OnSelectPart;
			part5.onStateChange = OnSelectPart;
			part6.onStateChange = OnSelectPart;

			tog1 = FindInChild<UIToggle>("right/top/1");
			tog2 = FindInChild<UIToggle>("right/top/2");
			tog1.onStateChange = OnTogSelect;
			tog2.onStateChange = OnTogSelect;

			right1 = FindChild("right/bottom1");
			right2 = FindChild("right/bottom2");

			template = FindChild("right/bottom1/scrollView/grid/1");
			template.SetActive(false);
			template2 = FindChild("right/bottom2/scrollView/grid/item1");
			template2.SetActive(false);

			btnGet = FindInChild<Button>("right/bottom1/btn_get");
			btnGet.onClick = OnShowGet;
			
			propers[0] = new PropItem(FindChild("right/bottom1/prop/item1"));
			propers[1] = new PropItem(FindChild("right/bottom1/prop/item2"));
			propers[2] = new PropItem(FindChild("right/bottom1/prop/item3"));
			propers[3] = new PropItem(FindChild("right/bottom1/prop/item4"));
			
			foreach (PropItem item in propers)
			{
				item.SetActive(false);
			}

			noAttr = FindChild("right/bottom2/none");

			grid = FindInChild<UIGrid>("right/bottom1/scrollView/grid");
			grid2 = FindInChild<UIGrid>("right/bottom2/scrollView/grid");

			// ItemAsynCreater clones template under grid; UpdateList reuses its itemList and adds
			// entries asynchronously.
			itemCreate = NGUITools.AddMissingComponent<ItemAsynCreater>(grid.gameObject);
			itemCreate.itemTemplete = template;
			itemCreate.parent = grid.gameObject;
			
			save.SetActive(false);
			revert.SetActive(false);
			
			selectFrame = FindChild("frame");
			selectFlag = FindChild("flagIcon");
			selectFrame.SetActive(false);
			selectFlag.SetActive(false);
		}
		
		/// <summary>
		/// Fills a single cached instance with the current slot ids. Every call returns the same
		/// object and overwrites the previous values.
		/// </summary>
		public PCustomDataType.PWardrobeSuit GetPreSaveSuit()
		{
			if (tmp == null)
			{
				tmp = new PCustomDataType.PWardrobeSuit();
			}
			tmp.hair = item1.GetId();
			tmp.fashion = item2.GetId();
			tmp.weapon = item3.GetId();
			tmp.glasses = item4.GetId();
			tmp.mouth = item5.GetId();
			tmp.bubble = item6.GetId();
			return tmp;
		}

		/// <summary>
		/// Defaults to suit 1, then takes the first of suits 1..4 whose head, fashion and weapon
		/// match the player's current ones. Suits with no data are skipped.
		/// </summary>
		public void OpenView(uint goodsId, int togType)
		{
			guideGoodsId = goodsId;
			curType = togType;
			curSuitType = 1;
			for (byte i = 1; i <= 4; i++)
			{
				PCustomDataType.PWardrobeSuit info = Singleton<ClosetMode>.Instance.GetSuitById(i);
				if(info != null)
				{
					if (info.head == MeVo.instance.HeadId && info.fashion == MeVo.instance.fashionId && info.weapon == MeVo.instance.WeaponId)
					{
						curSuitType = i;						
						break;
					}
					
				}else{
					continue;
				}
			}
			
			base.OpenView();
		}

        /// <summary>
        /// Deselects and takes off the previous item, puts on the new one, shows its attributes and
        /// sets btnGet. Only canActive makes btnGet activate; none, actived and worn make it open
        /// the guide. PreWear then gets the actived-or-worn flag for the slot.
        /// </summary>
        public void OnSelectedItem(FashionItem item, bool IsAutoSelect = false)
        {
            if(curFashionItem != null && item != curFashionItem)
            {
                curFashionItem.IsSelected = false;
                curFashionItem.OffThisFashion();
            }

            curFashionItem = item;
            curFashionItem.OnThisFashion();
            
            SysWardrobe vo = item.data;
            WardrobeState state = item.state;
            selectItem = vo;
            
            UpdateCurProp(vo.attribute);
            if (state == WardrobeState.canActive)
            {
                btnGet.label.text = "激活";
                btnGet.SetActive(true);
                isGetState = false;
            }
            else if (state == WardrobeState.none)
            {
                btnGet.label.text = "获取途径";
                btnGet.SetActive(true);
                isGetState = true;
            }
            else if (state == WardrobeState.actived || state == WardrobeState.worn)
            {
                btnGet.label.text = "获取途径";
                btnGet.SetActive(true);
                isGetState = true;
            }

            PreWear(vo.id, state == WardrobeState.actived || state == WardrobeState.worn, IsAutoSelect);
        }

		/// <summary>
		/// attr is a list of [attributeId, value] pairs. Only the first four fit into propers, and
		/// unused rows are hidden. Example: three pairs show rows 0..2 and hide row 3. Percent
		/// attributes are formatted by VoUtils.GetAttr, the rest as plain numbers.
		/// </summary>
		private void UpdateCurProp(uint[][] attr)
		{
			int len = attr.Length;
			for (int i = 0; i < propers.Length; i++)
			{
				if (i < len)
				{
					string key = VoUtils.GetRoleAttr((int)attr[i][0]);
					string val = null;
					if (VoUtils.IsPercent((Assets.Scripts.com.game.consts.PropertyConst)attr[i][0]))
						val = VoUtils.GetAttr(attr[i][1]);
					else
						val = attr[i][1].ToString();
					propers[i].UpdateData(key, val);
					propers[i].SetActive(true);
				}
				else
				{
					propers[i].SetActive(false);
				}
			}
		}

        private void CancelAllFashionItemSelectedState()
        {
            foreach(GameObject go in itemCreate.itemList)
            {
                FashionItem item = NGUITools.FindInChild<FashionItem>(go);
                if(item != null)
                {
                    item.CancelSelect();
                }
            }
        }

        public void InitAfterSwitch()
		{
            selectFrame.SetActive(false);

			btnGet.SetActive(false);
			selectFlag.SetActive(false);
		}
		
		/// <summary>
		/// Sets the suit toggles, selects the slot of curType, resets selection widgets, then
		/// requests data. The reply arrives through DataUpdated.
		/// </summary>
		protected override void HandleAfterOpenView()
		{
			isOpenView = true;
			base.HandleAfterOpenView();
			reserved1.value = (curSuitType == 1);
			reserved2.value = (curSuitType == 2);
			reserved3.value = (curSuitType == 3);
			reserved4.value = (curSuitType == 4);
			InitFashionTogSelect();
			InitAfterSwitch();
			Singleton<ClosetControl>.Instance.RequestInfo();
		}

		private void InitFashionTogSelect()
		{
			PartItem item = GetItem((ClosetPartType)curType);
			item.Select();
		}
		
		/// <summary>
		/// Clears the pending activation id and the guide goods so the next opening starts without
		/// them.
		/// </summary>
		protected override void HandleBeforeCloseView()
		{
			base.HandleBeforeCloseView();
			Singleton<ClosetMode>.Instance.activeId = 0;
			guideGoodsId = 0;
			CancelSelected();
		}
		
		public override void RegisterUpdateHandler()
		{
			Singleton<ClosetMode>.Instance.dataUpdated += DataUpdated;
		}
		
		public override void CancelUpdateHandler()
		{
			Singleton<ClosetMode>.Instance.dataUpdated -= DataUpdated;
		}

		/// <summary>
		/// Maps a part type to its index in hhhd, matching the part1..part6 order. Unknown types
		/// fall back to 0.
		/// </summary>
		private int GetIndexByType(int type)
		{
			switch (type)
			{
				case 4: return 0;
				case 2: return 1;
				case 3: return 2;
				case 5: return 3;
				case 6: return 4;
				case 7: return 5;
				default : return 0;
			}
		}
		
		/// <summary>
		/// Code 1 is a full refresh. If no suit is chosen yet, the worn suit's toggle is selected
		/// and loaded. Codes 2 and 3 only recheck the buttons. Code 4 follows an activation of the
		/// selected item: it refreshes the item and marker, marks the slot active, updates totals
		/// and resets btnGet to guide mode.
		/// </summary>
		public override void DataUpdated(object sender,int code)
		{
			if (code == 1)
			{
				if (curSuitType == 0)
				{
					reserveds[Singleton<ClosetMode>.Instance.CurSuitType - 1].value = true;
					UpdateSuit(Singleton<ClosetMode>.Instance.CurSuitType);
				}
				else
				{
					UpdateSuit(curSuitType);
				}

				UpdatePartsHhhd(4, GetIndexByType(4));
				UpdatePartsHhhd(2, GetIndexByType(2));
				UpdatePartsHhhd(3, GetIndexByType(3));
				UpdatePartsHhhd(5, GetIndexByType(5));
				UpdatePartsHhhd(6, GetIndexByType(6));
				UpdatePartsHhhd(7, GetIndexByType(7));
				UpdateList();
				UpdateTotalProp();
			}
			else if (code == 2)
			{
				CheckSuit();
			}
			else if (code == 3)
			{
				CheckSuit();
			}
			else if (code == 4)
			{
				curFashionItem.UpdateData();
				UpdatePartsHhhd((byte)curType, GetIndexByType(curType));
				
				//部件激活
                curFashionItem.ActivateThisFashion();
				UpdateSuitPart(selectItem.id, (byte)curType);

				//更新属性
				UpdateTotalProp();

                CheckSuit();
				
				btnGet.label.text = "获取途径";
				isGetState = false;
			}
		}

		/// <summary>
		/// Shows the marker at index when any wardrobe entry of the given type can be activated.
		/// </summary>
		public void UpdatePartsHhhd(byte type, int index)
		{
			List<SysWardrobe> list = Singleton<ClosetMode>.Instance.WardrobeList.FindAll(o => o.type == type);
			hhhd[index].SetActive(Singleton<ClosetMode>.Instance.IsHasFashionCanActivate(list));
		}

		/// <summary>
		/// Sets save/revert from the slot contents. Slots that differ from the saved suit, or any
		/// nonempty slot when the suit is unsaved, give save plus revert. A matching suit that is
		/// not the worn one gives a wear button. Any inactive slot hides save at the end, whatever
		/// was decided above.
		/// </summary>
		public void CheckSuit()
		{
			PCustomDataType.PWardrobeSuit suit = Singleton<ClosetMode>.Instance.GetSuitById(curSuitType);
			if (suit != null)
			{
				if (suit.hair != item1.GetId() || suit.fashion != item2.GetId() || suit.weapon != item3.GetId()
					|| suit.glasses != item4.GetId() || suit.mouth != item5.GetId() || suit.bubble != item6.GetId())
				{
					save.label.text = "保存";
					save.SetActive(true);
					revert.SetActive(true);
					isWearState = false;
				}
				else
				{
					revert.SetActive(false);
					if (curSuitType == Singleton<ClosetMode>.Instance.CurSuitType)
					{
						save.SetActive(false);
					}
					else
					{
						save.label.text = "穿戴";
						save.SetActive(true);
						isWearState = true;
					}
				}
			}
			else
			{
				if (item1.GetId() != 0 || item2.GetId() != 0 || item3.GetId() != 0 || item4.GetId() != 0
					|| item5.GetId() != 0 || item6.GetId() != 0)
				{
					save.label.text = "保存";
					save.SetActive(true);
					revert.SetActive(true);
					isWearState = false;
				}
				else
				{
					save.SetActive(false);
					revert.SetActive(false);
				}
			}
			
			if(!item1.IsActived || !item2.IsActived || !item3.IsActived || !item4.IsActived || !item5.IsActived || !item6.IsActived){
				save.SetActive(false);
			}

		}

		/// <summary>
		/// Lists the entries of curType that are shown and fit the player's job and sex (0 means
		/// any). Existing rows are reused and extra rows are hidden; missing rows are created
		/// asynchronously. Example: 3 entries with 5 rows hides rows 3 and 4; 7 entries with 5 rows
		/// reuses 0..4 and adds two. haveSelected is reset so UpdateListItem selects at most one
		/// entry.
		/// </summary>
		public void UpdateList()
		{
			if(!Singleton<ClosetMode>.Instance.IsInited){
				return;
			}
			int job = MeVo.instance.job;
			int sex = MeVo.instance.sex;

			List<SysWardrobe> list = BaseDataMgr.instance.GetDataListByType<SysWardrobe>().FindAll(o => 
			{
                return o.type == curType && o.show == 1 && (o.role == 0 || o.role == job) && (o.sex == 0 || o.sex == sex);
            });
			// Remembered so a bubble preview has a sprite when the bubble slot is empty.
			firstWardrobe = list.Count > 0 ? list[0] : null;
			int n = list.Count;
			int m = itemCreate.itemList.Count;
			
			for (int i = n; i < m; i++)
			{
				itemCreate.itemList[i].SetActive(false);
			}

			haveSelected = false;
			for (int i = 0; i < n; i++)
			{
				FashionItem item = null;
				if (i < m)
				{
					item = itemCreate.itemList[i].GetComponent<FashionItem>();
					UpdateListItem(item, list[i]);
					item.gameObject.SetActive(true);
				}
				else
				{
					itemCreate.Add<FashionItem>(OnAddComplete,list[i]);
				}
			}
			
			grid.Reposition();
		}
		
		/// <summary>
		/// Shows one row per attribute in ClosetMode's total, or the noAttr placeholder when the
		/// total is empty.
		/// </summary>
		public void UpdateTotalProp()
		{
			Dictionary<uint, uint> dic = Singleton<ClosetMode>.Instance.GetTotalProp();
			int n = dic.Keys.Count;
			if (n <= 0)
			{
				noAttr.SetActive(true);
				grid2.SetActive(false);
				return;
			}
			
			noAttr.SetActive(false);
			grid2.SetActive(true);
			int num = 0;
			foreach (uint id in dic.Keys)
			{
				PropItem item = null;
				if (num < totalPropers.Count)
				{
					item = totalPropers[num];
				}
				else
				{
					item = new PropItem(NGUITools.AddChild(template2.transform.parent.gameObject, template2));
					totalPropers.Add(item);
				}
				
				item.SetActive(true);
				string key = VoUtils.GetRoleAttr((int)id);
				string val = null;
				if (VoUtils.IsPercent((Assets.Scripts.com.game.consts.PropertyConst)id))
					val = VoUtils.GetAttr(dic[id]);
				else
					val = dic[id].ToString();
				item.UpdateData(key, val);
				num++;
			}

			for (int i = num; i < totalPropers.Count; i++)
			{
				totalPropers[i].SetActive(false);
			}
			grid2.Reposition();
		}
		
		private void OnAddComplete(FashionItem item, object parm)
		{
			SysWardrobe vo = (SysWardrobe)parm;
			UpdateListItem(item, vo);
		}

		/// <summary>
		/// A matching guide goods id wins and is consumed. Otherwise the entry whose id equals
		/// curPartId is selected, unless an entry was already selected during this list build.
		/// </summary>
		private void UpdateListItem(FashionItem item, SysWardrobe vo)
		{
			item.InitData(vo);
			if (guideGoodsId != 0 && vo.id == guideGoodsId)
			{
				guideGoodsId = 0;
				haveSelected = true;
                item.OnSelected(null);
            }
			if (guideGoodsId == 0 && !haveSelected && item.data.id == curPartId)
			{
				item.OnSelected(null);
				haveSelected = true;
			}
		}

		/// <summary>
		/// Gives the selected tab's label one color pair and the other tab's label the second pair,
		/// then shows only the matching bottom panel.
		/// </summary>
		private void OnTogSelect(bool state)
		{
			if (state)
			{
				UIToggle tog = UIToggle.current;
				if (tog == tog1)
				{
					tog1.FindInChild<UILabel>("label").color = new Color32(255, 232, 143, 255);
					tog1.FindInChild<UILabel>("label").effectColor = new Color32(122, 38, 12, 255);
					tog2.FindInChild<UILabel>("label").color = new Color32(209, 193, 177, 255);
					tog2.FindInChild<UILabel>("label").effectColor = new Color32(63, 40, 33, 255);
				}
				else
				{
					tog2.FindInChild<UILabel>("label").color = new Color32(255, 232, 143, 255);
					tog1.FindInChild<UILabel>("label").effectColor = new Color32(63, 40, 33, 255);
					tog1.FindInChild<UILabel>("label").color = new Color32(209, 193, 177, 255);
					tog2.FindInChild<UILabel>("label").effectColor = new Color32(122, 38, 12, 255);
				}
				
				right1.SetActive(tog == tog1);
				right2.SetActive(tog == tog2);
			}
		}
		
		/// <summary>
		/// Suit toggles are named by suit number, which byte.Parse relies on. Switching suits
		/// clears the list selection, loads that suit into the slots and rebuilds the list.
		/// </summary>
		private void OnSelect(bool state)
		{
			if (state)
			{
                selectFrame.SetActive(false);
                selectFlag.SetActive(false);

                CancelAllFashionItemSelectedState();
                byte type = byte.Parse(UIToggle.current.name);
                UpdateSuit(type);
                UpdateList();
			}
		}

		/// <summary>
		/// Puts id into the slot for type and marks that slot active.
		/// </summary>
		private void UpdateSuitPart(uint id, byte type)
		{
			switch((ClosetPartType)type)
			{
				case ClosetPartType.hair:
					item1.UpdateData(id, true);
					break;
				case ClosetPartType.body:
					item2.UpdateData(id, true);
					break;
				case ClosetPartType.weapon:
					item3.UpdateData(id, true);
					break;
				case ClosetPartType.glasses:
					item4.UpdateData(id, true);
					break;
				case ClosetPartType.facepiece:
					item5.UpdateData(id, true);
					break;
				case ClosetPartType.bubble:
					item6.UpdateData(id, true);
					break;
			}
		}

		/// <summary>
		/// Does nothing until ClosetMode has its data. Loads the suit into the six slots, or
		/// empties them if the suit is unsaved, and redraws the model. Save is offered as a wear
		/// button only when this suit is not the worn one and has a hair, fashion or weapon.
		/// Finally the slot of curType is reselected.
		/// </summary>
		private void UpdateSuit(byte type)
		{
			if (!Singleton<ClosetMode>.Instance.IsInited)
			{
				return;
			}

			curSuitType = type;

			uint fashionId = 0, hairId = 0, weaponId = 0, glasses = 0, mouth = 0, bubble = 0;
			PCustomDataType.PWardrobeSuit suit = Singleton<ClosetMode>.Instance.GetSuitById(type);
			if (suit != null)
			{
				hairId = suit.hair;
				fashionId = suit.fashion;
				weaponId = suit.weapon;
				glasses = suit.glasses;
				mouth = suit.mouth;
				bubble = suit.bubble;
				
				item1.UpdateData(suit.hair, true);
				item2.UpdateData(suit.fashion, true);
				item3.UpdateData(suit.weapon, true);
				item4.UpdateData(suit.glasses, true);
				item5.UpdateData(suit.mouth, true);
				item6.UpdateData(suit.bubble, true);
			}
			else
			{
				item1.UpdateData(0, false);
				item2.UpdateData(0, false);
				item3.UpdateData(0, false);
				item4.UpdateData(0, false);
				item5.UpdateData(0, false);
				item6.UpdateData(0, false);
			}

			UpdateModel(hairId, fashionId, weaponId, glasses, mouth);
			
			if(Singleton<ClosetMode>.Instance.CurSuitType != curSuitType){
				if(hairId != 0 || fashionId != 0 || weaponId != 0){
					save.SetActive(true);
					save.label.text ="穿戴";
					isWearState = true;
				}else{
					save.SetActive(false);
				}
			}else{
				save.SetActive(false);
			}
			
			revert.SetActive(false);

			//切换过来默认选中装扮
			SelectLeftByType(curType);
		}
		
		/// <summary>
		/// Places id into its slot without saving; an id of 0 or an unknown id leaves the slots
		/// unchanged. The bubble part (curType 7) shows the bubble sprite and hides the model;
		/// other parts redraw the model from all slots.
		/// </summary>
		public void PreWear(uint id, bool actived, bool IsAutoSelect = false)
		{
			//临时预装备
			if (id != 0)
			{
				SysWardrobe vo = BaseDataMgr.instance.GetDataById<SysWardrobe>(id);
				if(vo == null)
				{
					return;
				}
				ClosetPartType parType = (ClosetPartType)vo.type;
				PartItem item = GetItem(parType);
				item.UpdateData(id, actived);
			}
			CheckSuit();

			bool showBubble = curType == 7;
			role.SetVisible(!showBubble);
			NGUITools.SetActive(bubble, showBubble);

			if (showBubble)
			{
				UpdateBubble(item6.GetId());
			}
			else
			{
				UpdateModel(item1.GetId(), item2.GetId(), item3.GetId(), item4.GetId(), item5.GetId());
            }
		}

		/// <summary>
		/// An empty slot falls back to the first listed entry's sprite, but only if that entry is a
		/// bubble.
		/// </summary>
		private void UpdateBubble(uint id)
		{
			NGUITools.SetActive(bubble, true);
			if (id == 0)
			{
				if (firstWardrobe != null && firstWardrobe.type == 7)
				{
					ItemSpriteExt.SetCommon(bubble, firstWardrobe.id.ToString());
				}
			}
			else
			{
				ItemSpriteExt.SetCommon(bubble, id.ToString());
			}
		}

		/// <summary>
		/// Part toggles are named by part type. The slot's current id becomes curPartId before
		/// UpdateList so the list highlights what is already worn. The bubble part hides the model;
		/// other parts replay the model action.
		/// </summary>
		private void OnSelectPart(bool state)
		{
			if (state)
			{
				InitAfterSwitch();

				curType = int.Parse(UIToggle.current.name);

				if (!isPartFirst)
				{
					CancelSelected();
				}
				isPartFirst = false;

                ClosetPartType partType = (ClosetPartType)curType;
                curPartId = GetItem(partType).GetId();
				UpdateList();

				bool showBubble = partType == ClosetPartType.bubble;
				if (role != null)
				{
					role.SetVisible(!showBubble);
				}
				NGUITools.SetActive(bubble, showBubble);

				if (!showBubble)
				{
					if (role != null)
					{
						role.RePlayAction();
					}
                }
				else
				{
					UpdateBubble(item6.GetId());
                }
			}
		}

		/// <summary>
		/// Returns null for types with no slot; callers such as InitFashionTogSelect and PreWear
		/// use the result directly.
		/// </summary>
		private PartItem GetItem(ClosetPartType type)
		{
			switch (type)
			{
				case ClosetPartType.hair:
					return item1;
				case ClosetPartType.body:
					return item2;
				case ClosetPartType.weapon:
					return item3;
				case ClosetPartType.glasses:
					return item4;
				case ClosetPartType.facepiece:
					return item5;
				case ClosetPartType.bubble:
					return item6;
			}
			return null;
		}

		/// <summary>
		/// Selects the part toggle for a part type using the same type-to-toggle mapping as
		/// GetIndexByType; other types do nothing.
		/// </summary>
		public void SelectByType(int type)
		{
			switch (type)
			{
				case 4:
					part1.value = true;
					break;
				case 2:
					part2.value = true;
					break;
				case 3:
					part3.value = true;
					break;
				case 5:
					part4.value = true;
					break;
				case 6:
					part5.value = true;
					break;
				case 7:
					part6.value = true;
					break;
			}
		}

        public void CancelSelected()
        {
            if(curFashionItem != null)
            {
                curFashionItem.CancelSelect();
            }

            selectFrame.SetActive(false);
        }

		/// <summary>
		/// Type 0 means no part is chosen, so nothing is selected.
		/// </summary>
		public void SelectLeftByType(int type)
		{
			if (type == 0)
			{
				return;
			}
			selectFlag.SetActive(false);
			btnGet.SetActive(false);
			PartItem item = GetItem((ClosetPartType)type);
			item.Select();
		}

		private void OnAdd(GameObject go)
		{
		}

		/// <summary>
		/// SaveSuit takes the slots in the order fashion, weapon, glasses, mouth, bubble, hair,
		/// after the suit number and a 0.
		/// </summary>
		private void OnSave(GameObject go)
		{
			if(isWearState){
				Singleton<ClosetControl>.Instance.UseSuit(curSuitType);
			}else{
				Singleton<ClosetControl>.Instance.SaveSuit(curSuitType, 0, item2.GetId(), item3.GetId(), item4.GetId(), item5.GetId(), item6.GetId(), item1.GetId());
			}
		}

		/// <summary>
		/// Drops unsaved edits by reloading the list and the saved suit.
		/// </summary>
		private void OnRevert(GameObject go)
		{
            CancelAllFashionItemSelectedState();
			UpdateList();
			UpdateSuit(curSuitType);
		}

		/// <summary>
		/// In guide mode opens where the goods can be obtained. Otherwise it looks up the goods for
		/// the fashion, records it in activeId and uses it; the result comes back as DataUpdated
		/// code 4.
		/// </summary>
		private void OnShowGet(GameObject go)
		{
			if(selectItem == null)
			{
				return;
			}
			if (isGetState)
			{
				Singleton<GoodsGuideToGetView>.Instance.OpenTheView(selectItem.goods);
			}
			else
			{
				uint goodsId = Singleton<GoodsMode>.Instance.GetFashionGoodsId(selectItem.id);
				Singleton<ClosetMode>.Instance.activeId = goodsId;
				if (goodsId != 0)
				{
					Singleton<GoodsControl>.Instance.UseGoods(goodsId);
				}
			}
		}

		/// <summary>
		/// A hair id of 0 uses the default hair and a weapon id of 0 uses the role's own weapon.
		/// The first call only clones the player model and plays its show animation. Later calls
		/// change each part and refresh the action only when hair or fashion changed, or on the
		/// first call after opening.
		/// </summary>
		private void UpdateModel(uint hairId, uint fashionId, uint weaponId, uint glasses, uint mouth)
		{
			if (hairId == 0)
			{
				hairId = Singleton<ClosetMode>.Instance.GetDefaultHairId();
			}
			
			if (role == null)
			{
				role = DisplayCreater.CloneMe(modParent.transform, Vector3.zero, spin);
				role.PlayShowAnimation();
			}
			else
			{
				role.ChangeBody(null, fashionId, false);
				role.ChangeHair(hairId);
				role.ChangeWeapon(weaponId == 0 ? Singleton<RoleMode>.Instance.GetWeaponId() : weaponId, false, false);
				role.ChangeGlasses(glasses);
				role.ChangeFacepiece(mouth);
			
				if (curHair != hairId || curFashion != fashionId || isOpenView)
				{
					role.RefreshAction(null);
				}

				curHair = hairId;
				curFashion = fashionId;
				curWeapon = weaponId == 0 ? Singleton<RoleMode>.Instance.GetWeaponId() : weaponId;
				curGlasses = glasses;
				curMouth = mouth;
			}
			isOpenView = false;
		}
	}

	/// <summary>
	/// One attribute row: a name label and a value label under the given object.
	/// </summary>
	public class PropItem
	{
		private GameObject go;
		private UILabel name;
		private UILabel val;
		
		public PropItem(GameObject go)
		{
			Init(go);
		}
		
		private void Init(GameObject go)
		{
			this.go = go;
			name = NGUITools.FindInChild<UILabel>(go, "propName");
			val = NGUITools.FindInChild<UILabel>(go, "propVal");
		}
		
		public void UpdateData(string name, string val)
		{
			this.name.text = name;
			this.val.text = val;
		}
		
		public void SetActive(bool visible)
		{
			go.SetActive(visible);
		}
	}
}
