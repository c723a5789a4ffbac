/*
 * Drives a refine panel for equipment slots laid out on a ring. It builds one RefineItem per child
 * of left/equips, keyed by slot 1 upward, picks the slot with the lowest refine level and rotates
 * the ring to it, then shows that slot's cost and attribute gain from SysRefine rows. The manual
 * and auto buttons check magicCrystal and gold against the next row, send Request14_3 for the slot
 * and set isPlaying until the RefineMode reply arrives through DataUpdatedWithParam, which stores
 * the new level and, in auto mode, clicks again. refineAttrDic holds attribute totals summed over
 * all slots and feeds the power label. A second set of members works from an equipment chosen in
 * SimpleEquipList, through updateAll, the ShowMessage purchase chain and doRefine.
 */
using PCustomDataType;
using com.game.module.test;
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.effect;
using Assets.Scripts.com.game.utils;
using com.game.consts;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.manager;
using com.game.vo;
using com.game.utils;
using Com.Game.Module.Dungeon;
using Com.Game.Module.Guild;
using com.game.module.Mall;
using com.game.module.Role;
using Com.Game.Module.Role;
using Com.Game.Module.Tips;
using UnityEngine;
using com.game.module.GameSetting;
using com.u3d.bases.display.controler;
using com.game.module.core;
using Proto;
using com.game.sound;
using com.game.start;
using com.game.module.fight.arpg;
using com.game.module.fight.vo;
using com.game.module.effect;
using Assets.Scripts.com.game.module.Alchemy.Refine;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.module.Role.Equip;
using com.game.Public.Message;
using com.game.Public.Confirm;
using com.game.manager;
using com.game.module.test;
using Assets.Scripts.com.game.consts;

namespace Assets.Scripts.com.game.module.Alchemy.Refine
{
	class RefineView : BaseView<RefineView>
	{
		
		UILabel fightpoint;
		UILabel rate;
		UILabel gold;

		public Button refineBtn;
		public Button refineBtn_auto;
		public Button refineBtn_up;
		public Button refineBtn_stop;
		GameObject showItem;
		GameObject none;

		/// <summary>
		/// Set together with curEquipPos by selectEquip; updateAll, doRefine and the auto-refine
		/// members read them.
		/// </summary>
		PGoods curEquip;
		PEquipPos curEquipPos;
		UISprite sn;
		UISprite sl;
		/// <summary>
		/// Set by doRefine when a star boundary is found, so that a confirm dialog is shown before
		/// requestRefine runs.
		/// </summary>
		bool isHint = false;
		Button btnAutoRefine;
		/// <summary>
		/// Id of the equipment that auto refining started on; 0 means none. doAutoRefine stops when
		/// the selected equipment's id no longer matches.
		/// </summary>
		uint curAutoRefineEquiptId;
		/// <summary>
		/// Must be true before onRefineAutoClick starts auto refining, and doAutoRefine stops when
		/// it is false.
		/// </summary>
		bool canUseAutoRefine;
		/// <summary>
		/// True while the SimpleEquipList auto loop runs; setButton uses it to choose between the
		/// stop button and the refine/auto pair.
		/// </summary>
		bool isDoingAuto = false;
		UIToggle ckbAutoMyjz;
		/// <summary>
		/// Only element 0 is read, as the item id whose bag count updateMyjzItem and
		/// ckbMyjzOnStateChange check.
		/// </summary>
		uint[] myjzItem;
		string str = string.Empty;
		bool isAutoUseMyjz = false;
		/// <summary>
		/// While true, doRefine returns false at once; updateMyjzItem sets it when the item runs
		/// out during auto refining.
		/// </summary>
		bool isStopAutoMyjz = false;
		string myjzItemName = LanguageManager.GetWord("RefineView_1100");
		/// <summary>
		/// Stays -1 until updateMyjzItem counts the bag.
		/// </summary>
		int ownMyjzCount = -1;
		ItemContainer itemNow;
		ItemContainer itemNext;
		ItemContainer itemProtec;
		UIToggle autoBuy;
		UILabel needLvl;
		UILabel labReborn;
		GameObject goldIcon;

		UILabel m_equipPartName;	// 当前装备部位
		UILabel m_equipLevelInfo;	// 当前装备等级
		UIGrid m_grid;				// 属性预览
		GameObject m_prefab;		// 属性预览预设
		UILabel costName1;			// 消耗物品名字
		UILabel costName2;			// 消耗物品名字 金币
		UILabel costNum1;			// 消耗物品数量
		UILabel costNum2;			// 消耗物品数量
		GameObject cost1;			// 消耗物品栏位置
		GameObject cost2;			// 消耗物品栏位置
		/// <summary>
		/// True while the ring's auto chain runs: the manual button ignores clicks and
		/// DataUpdatedWithParam schedules the next request.
		/// </summary>
		public bool m_isAuto = false;
		/// <summary>
		/// Slot data of the displayed ring item; its pos is sent with Request14_3.
		/// </summary>
		private PEquipPos m_equipPos;
		/// <summary>
		/// Slot shown on the right panel; UpdateRefineEquipInfo ignores any other item.
		/// </summary>
		private RefineItem m_curRefineItem;
		/// <summary>
		/// Refine level last shown, compared with the reply's star to tell whether the level rose.
		/// </summary>
		private uint m_level;
		List<UISprite> stars = new List<UISprite>();

		UILabel lab_power;
		Button btn_auto;

		List<ItemContainer> useItems = new List<ItemContainer>();
		/// <summary>
		/// Blocks new requests from the time Request14_3 is sent until a reply, the auto timer or
		/// the ring tween clears it.
		/// </summary>
		private bool isPlaying = false;
		/// <summary>
		/// Null at max level or when no row exists for the next star; OnRefineButtonClick treats
		/// null as already full.
		/// </summary>
		private SysRefine m_nextRefine;
		private SysRefine m_refine;

		public override bool IsLazyUI
		{
			get
			{
				return true;
			}
		}

		List<StrengthenAttrItem> m_attrItems = new List<StrengthenAttrItem>();
		GameObject equipParent;
		GameObject PowerEffect;

		/// <summary>
		/// Keyed by slot pos, 1 to the number of ring children; SetEquipPos and SeachMinLevel index
		/// keys from 1 upward.
		/// </summary>
		Dictionary<uint, RefineItem> m_refineItems = new Dictionary<uint, RefineItem>();
		Dictionary<uint, Vector3> m_refinePos = new Dictionary<uint, Vector3>();

		/// <summary>
		/// Attribute id to value summed over all slots' current refine rows; filled once per slot
		/// in InitRefineItem, then moved by the level difference on each reply.
		/// </summary>
		public Dictionary<uint, uint> refineAttrDic = new Dictionary<uint, uint>();

		/// <summary>
		/// Runs in Init so that the ring and the totals are rebuilt from scratch; InitRefineItem
		/// only fills an empty dictionary.
		/// </summary>
		void ClearData()
		{
			m_refinePos.Clear();
			m_refineItems.Clear();
			m_attrItems.Clear();
			m_curRefineItem = null;
			refineAttrDic.Clear();
		}

		protected override void Init()
		{
			ClearData();

			// Hands the "addition" child to AlchemyAdditionView, which the detail button later
			// opens.
			Singleton<AlchemyAdditionView>.Instance.gameObject = this.FindChild("addition");

			m_equipPartName = FindInChild<UILabel>("right/equip_info/title/name");
			m_equipLevelInfo = FindInChild<UILabel>("right/equip_info/title/level");

			cost1 = FindChild("right/cost/obj1/item");
			cost2 = FindChild("right/cost/obj2/item");

			costName1 = NGUITools.FindInChild<UILabel>(cost1, "name");
			costNum1 = NGUITools.FindInChild<UILabel>(cost1, "num");
			costName2 = NGUITools.FindInChild<UILabel>(cost2, "name");
			costNum2 = NGUITools.FindInChild<UILabel>(cost2, "num");
			
			m_grid = FindInChild<UIGrid>("right/equip_info/GameObject/grid");
			// Row "0" is the template for attribute rows; it is hidden so only the copies show.
			m_prefab = m_grid.FindChild("0");
			m_prefab.SetActive(false);

			FindInChild<Button>("right/btns/btn_jinglian").onClick = (x) =>
			{
				// While the auto chain runs, manual clicks are dropped; otherwise a second
				// Request14_3 could be sent.
				if (m_isAuto == false)
				{
					OnRefineButtonClick(false);
				}
				
			};

			btn_auto = FindInChild<Button>("right/btns/btn_zidong_jinglian");

			btn_auto.onClick = (x) =>
			{
				// One button toggles: stopAuto while running, otherwise the label changes to the
				// cancel text and the first auto request goes out.
				if (m_isAuto)
				{
					stopAuto();
				}
				else
				{
					btn_auto.label.text = "取消";
					m_isAuto = true;
					OnRefineButtonClick(true);
				}
				
			};

			equipParent = this.FindChild("left/equips");

			FindInChild<Button>("detail_btn").onClick = OnDetailBtnClick;

			lab_power = FindInChild<UILabel>("power");
		}

		private void OnDetailBtnClick(GameObject go)
		{
			Singleton<AlchemyAdditionView>.Instance.OpenView();
		}

		/// <summary>
		/// Sends one refine request for m_equipPos. Resource checks run first. For example, with
		/// magicCrystal 50 and goodsnum1 80, auto stops and the get-item guide opens for goods1
		/// with no request. Gold is checked against goodsnum2 only after crystal passes.
		/// </summary>
		void OnRefineButtonClick(bool isAuto)
		{
			if (isPlaying) return;

			// Max level: shows the full message and ends auto.
			if (m_nextRefine == null)
			{
				stopAuto();
				isPlaying = false;
				MessageManager.Show("已满级", MessageManager.ShowType.NORMAL);
			}
			else
			{
				if (MeVo.instance.magicCrystal < m_nextRefine.goodsnum1)
				{
					stopAuto();
					isPlaying = false;
					Singleton<GoodsGuideToGetView>.Instance.OpenTheView(m_nextRefine.goods1);
					return;
				}
				else if (MeVo.instance.gold < m_nextRefine.goodsnum2)
				{
					stopAuto();
					isPlaying = false;
					Singleton<GoodsGuideToGetView>.Instance.OpenTheView(m_nextRefine.goods2);
					return;
				}

				// Records the mode so the reply handler knows whether to chain another request.
				m_isAuto = isAuto;
				Singleton<RefineControl>.Instance.Request14_3(m_equipPos.pos);
				// Blocks further clicks until the auto chain, the slot rotation or a reply without a
				// rise clears it.
				isPlaying = true;
			}
		}

		/// <summary>
		/// Leaves isPlaying as it is; only the reply or the timers clear it.
		/// </summary>
		void stopAuto()
		{
			m_isAuto = false;
			btn_auto.label.text = "一键注灵";
		}

		/// <summary>
		/// InitRefineItem must run first: it builds the slots, fills refineAttrDic and selects
		/// m_curRefineItem, which the power and info updates read.
		/// </summary>
		protected override void HandleAfterOpenView()
		{
			base.HandleAfterOpenView();
			InitRefineItem();
			LoadEffect();
			UpdatePowerInfo();

			if (m_curRefineItem != null)
			{
				UpdateRefineEquipInfo(m_curRefineItem);
			}
		}

		/// <summary>
		/// Code 2 carries SmeltRefineMsg_14_3 with the slot pos and its new star.
		/// </summary>
		private void DataUpdatedWithParam(object sender, int code, System.Object param)
		{
			switch (code)
			{
				case 2:
					SmeltRefineMsg_14_3 infoMsg = (SmeltRefineMsg_14_3)param;

					// The level before this reply is kept so that UpdateRefineAttrDic adds only
					// the difference between old and new rows.
					uint curLevel = m_level;

					// The level rose: store the star and reselect the lowest slot, which may
					// rotate the ring; after the 0.5 s tween SetEquipPos clears isPlaying.
					if (m_level < infoMsg.star)
					{
						m_refineItems[infoMsg.pos].m_dataInfo.refine = infoMsg.star;
						m_refineItems[infoMsg.pos].SetQualityIcon(infoMsg.star);
						SetRefinePart();
					}
					else
					{
						UpdateRefineEquipInfo(m_refineItems[infoMsg.pos]);
						if (!m_isAuto)
						{
							isPlaying = false;
						}
					}
	
					if (m_isAuto)
					{
						// The short delay lets this handler finish before the next request;
						// OnRefineButtonClick then stops auto itself when resources run out or the
						// level is full.
						vp_Timer.In(0.01f, () =>
						{
							isPlaying = false;
							OnRefineButtonClick(true);
						});
					}

					m_refineItems[infoMsg.pos].SetData(m_refineItems[infoMsg.pos].m_dataInfo);
					// With an unchanged star the old and new rows are the same, so every attribute
					// gains 0.
					UpdateRefineAttrDic(m_refineItems[infoMsg.pos].m_dataInfo, true, curLevel);
					CheckAutoState(infoMsg);
					break;
			}
		}
	  
		void CheckAutoState(SmeltRefineMsg_14_3 msg)
		{

		}

		/// <summary>
		/// Fills one cost slot: icon and needed count, item name, and "owned/needed" text, such as
		/// 30/50. The Sprite child shows only when owned is below needed, and its click then opens
		/// the get-item guide for that goods id.
		/// </summary>
		private void SetCostItemInfo(uint goodsId, uint ownerCount, uint count, GameObject obj, UILabel itemName, UILabel itemNum)
		{
			ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(obj).initContainer();
			item.setGoods(goodsId);
			item.setItemCount(count);
			item.updateGoodsSprite();
			itemName.text = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId).name;
			itemNum.text = VoUtils.GetStringValue(ownerCount) + "/" + count;
			NGUITools.FindChild(itemName.transform.parent.gameObject, "Sprite").SetActive(count > ownerCount);
			if (count > ownerCount)
			{
				NGUITools.FindInChild<Button>(itemName.transform.parent.gameObject, "Sprite").onClick = (o) =>
				{
					Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goodsId);
				};
			}
		}

		/// <summary>
		/// 更新装备强化信息
		/// </summary>
		/// <param name="item"></param>
		public void UpdateRefineEquipInfo(RefineItem item)
		{
			// Replies or refreshes for other slots never overwrite the panel of the selected slot.
			if (item != m_curRefineItem)
				return;
			m_equipPos = item.m_dataInfo;
			PEquipPos equipInfo = item.m_dataInfo;
			SetRefinePartName(equipInfo.pos);
			SetRefineLevel(equipInfo.refine);
			uint level = equipInfo.refine;
			// 500 is treated as the cap: there the next level equals the current one, so
			// m_nextRefine becomes null. Level 7 looks up star 8.
			uint nextLevel = level == 500 ? 500 : level + 1;
			item.SetData(m_equipPos);
			m_level = level;
			SysRefine curRefine = BaseDataMgr.instance.GetDataListByType<SysRefine>().Find(g => g.pos == equipInfo.pos && g.star == level);        //当前星级属性及消耗信息
			SysRefine nextRefine = BaseDataMgr.instance.GetDataListByType<SysRefine>().Find(g => g.pos == equipInfo.pos && g.star == nextLevel);        //下一进阶等级属性及消耗信息
			// Without a next row the current row stands in, so the cost and attribute code below
			// still has data.
			if (nextRefine == null)
			{
				nextRefine = curRefine;
				costNum1.text = "[402D27]已满级";
				costNum2.text = "[402D27]已满级";
			}
			SetCostItemInfo(900004, MeVo.instance.magicCrystal, nextRefine.goodsnum1, cost1, costName1, costNum1);
			SetCostItemInfo(900003, MeVo.instance.gold, nextRefine.goodsnum2, cost2, costName2, costNum2);
			// Null at the cap or when the current row stood in; OnRefineButtonClick then reports
			// full level.
			m_nextRefine = (nextLevel == level || nextRefine == curRefine) ? null : nextRefine;
			m_refine = curRefine;

			uint[][] attribute = new uint[2][];
			List<PKeyValue> curList = null;
			Dictionary<string, string> curAttr = null;
			Dictionary<string, string> attr = new Dictionary<string, string>();
			// Only reached when neither row exists.
			if (nextRefine == null)
				return;
			//当前属性为0的时候，取下一阶完整属性，下一阶属性比当前高的时候，取差值属性
			if (level != 0)
			{
				attribute = GetAttritubeAddInfo(curRefine.attribute, nextRefine.attribute);
				curList = PlayerConst.GetPKeyValueBySysVo(curRefine.attribute);
				curAttr = PlayerConst.GetAttrByPKeyValue(curList, true);
			}
			else
			{
				attribute = nextRefine.attribute;
			}
			List<PKeyValue> list = PlayerConst.GetPKeyValueBySysVo(attribute);
			attr = PlayerConst.GetAttrByPKeyValue(list, true);
			CreateAttributeItem(curAttr,attr);
		}
		/// <summary>
		/// 整理XXX,XXX,XXX格式的属性值
		/// </summary>
		/// <param name="attribute"></param>
		/// <returns></returns>
		public List<PKeyValue> GetPKeyValueBySysVo(uint[][] attribute)
		{
			if (attribute.Length < 1)
			{
				return null;
			}
			List<PKeyValue> atts = new List<PKeyValue>();
			for (int i = 0; i < attribute.Length; i++)
			{
				PKeyValue att = new PKeyValue();
				att.key = attribute[i][0];
				att.val = attribute[i][1];
				atts.Add(att);
			}
			return atts;
		}
		
		/// <summary>
		/// 取得属性增加信息
		/// </summary>
		/// <param name="attribute"></param>
		/// <param name="nextAttribute"></param>
		/// <returns></returns>
		public uint[][] GetAttritubeAddInfo(uint[][] attribute,uint[][] nextAttribute)
		{
			uint[][] resultAttri = new uint[nextAttribute.Length][];
			Dictionary<uint, uint> ResultDic = new Dictionary<uint, uint>();

			for (int i = 0; i < nextAttribute.Length; i++)
			{
				bool b = true;
				for (int j = 0; j < attribute.Length; j++)
				{
					if (attribute[j][0] == nextAttribute[i][0])
					{
						b = false;
						resultAttri[i] = new uint[2];
						resultAttri[i][0] = attribute[j][0];
						resultAttri[i][1] = nextAttribute[i][1] - attribute[j][1];
						break;
					}
				}
				if (b)
				{
					resultAttri[i] = new uint[2];
					resultAttri[i][0] = nextAttribute[i][0];
					resultAttri[i][1] = nextAttribute[i][1];
				}
			}
			return resultAttri;
		}

		void ClearItems()
		{
			for (int i = 0; i < m_attrItems.Count; i++)
			{
				UnityEngine.Object.Destroy(m_attrItems[i].m_thisObj);
			}
			m_attrItems.Clear();
		}

		/// <summary>
		/// Builds one StrengthenAttrItem per gain entry, in dictionary order, on the row objects
		/// from VoUtils.GetGameObjList, then writes current values onto them.
		/// </summary>
		void CreateAttributeItem(Dictionary<string,string> Attr, Dictionary<string, string> attribute)
		{
			List<GameObject> objs = VoUtils.GetGameObjList(m_grid, m_prefab, attribute.Count, true);
			int index = 0;
			m_attrItems.Clear();
			foreach (var item in attribute)
			{
				StrengthenAttrItem attrItem = new StrengthenAttrItem(objs[index]);
				attrItem.SetData(item.Key, item.Value);
				m_attrItems.Add(attrItem);
				index++;
			}
			SetAddInfo(Attr);
		}

		/// <summary>
		/// Current values are matched to rows by display name, first match only; a null dictionary
		/// blanks every row's extra text.
		/// </summary>
		void SetAddInfo(Dictionary<string, string> attribute)
		{
			if (attribute != null)
			{
				foreach (KeyValuePair<string, string> info in attribute)
				{
					for (int i = 0; i < m_attrItems.Count; i++)
					{
						if (m_attrItems[i].GetName() == info.Key)
						{
							m_attrItems[i].SetRefineAddAttrData(info.Value);
							break;
						}
					}
				}
			}
			else
			{
				for (int i = 0; i < m_attrItems.Count; i++)
				{
					m_attrItems[i].SetRefineAddAttrData(string.Empty);
				}
			}
		}

		/// <summary>
		/// Key 0 is skipped. Special properties are formatted from the whole list through
		/// PlayerConst, and a later key with the same display name overwrites an earlier one.
		/// </summary>
		Dictionary<string, string> GetAttrByPKeyValue(List<PKeyValue> attr)
		{
			Dictionary<string, string> list = new Dictionary<string, string>();

			for (int i = 0; i < attr.Count; i++)
			{
				if (attr[i].key == 0) continue;
				if (PlayerConst.IsSpecialPro(attr[i].key))
				{
					list[PlayerConst.getPropertyNameById((PropertyConst)attr[i].key, true)] = PlayerConst.GetSpecialPropertyByList(attr[i], attr);
				}
				else
				{
					list[PlayerConst.getPropertyNameById((PropertyConst)attr[i].key)] = attr[i].val.ToString();
				}
			}
			return list;
		}

		/// <summary>
		/// Slot positions 1 to 10 map to part names; any other value leaves the label empty.
		/// </summary>
		void SetRefinePartName(uint pos)
		{
			string name = string.Empty;
			switch (pos)
			{
				case 1:
					name = "武器";
					break;
				case 2:
					name = "头盔";
					break;
				case 3:
					name = "盔甲";
					break;
				case 4:
					name = "裤子";
					break;
				case 5:
					name = "项链";
					break;
				case 6:
					name = "戒指";
					break;
				case 7:
					name = "腰带";
					break;
				case 8:
					name = "鞋子";
					break;
				case 9:
					name = "护肩";
					break;
				case 10:
					name = "手套";
					break;
			}
			m_equipPartName.text = name;
		}

		/// <summary>
		/// Tens give the stage and units the star: 23 shows "2阶3星" and 7 shows only "7星", because
		/// the stage part is empty below 10.
		/// </summary>
		void SetRefineLevel(uint level)
		{
			string stage = level / 10 == 0 ? string.Empty : level / 10 + "阶";
			m_equipLevelInfo.text = stage + level % 10 + "星";
		}

		/// <summary>
		/// Runs once while the dictionary is filled, so reopening the view does not add slot
		/// attributes to refineAttrDic twice. Child i becomes slot i + 1, and each slot's full
		/// current row is added to the totals.
		/// </summary>
		void InitRefineItem()
		{
			if (m_refineItems.Count > 0) return;
			List<PEquipPos> equipPos = Singleton<RoleMode>.Instance.equipPos;
			for (uint i = 0; i < equipParent.transform.childCount; i++)
			{
				PEquipPos pEquipPos = equipPos.Find(g => g.pos == i + 1);
				RefineItem refineItem = new RefineItem(equipParent.transform.GetChild((int)i).gameObject);
				m_refineItems[i + 1] = refineItem;
				m_refinePos[i + 1] = refineItem.m_thisObj.transform.localPosition;
				refineItem.SetData(pEquipPos);
				UpdateRefineAttrDic(pEquipPos);
			}
			SetRefinePart();
		}

		/// <summary>
		/// Loads the power effect only once and parents it to the power label with the label's NGUI
		/// layer depth; if the label is gone when loading ends, nothing is added.
		/// </summary>
		void LoadEffect()
		{
			if (PowerEffect == null)
			{
				AssetManager.Instance.LoadAsset<GameObject>(
					"Effect/UI/10457.assetbundle",
					(GameObject obj) =>
					{
						if (obj != null)
						{
							if (lab_power != null)
							{
								obj.name = "effect";
								PowerEffect = NGUITools.AddChild(lab_power.gameObject, obj);
								EffectDepth ef = PowerEffect.AddMissingComponent<EffectDepth>();
								ef.AddLayer(lab_power, "NGUI");
							}
						}
					},
					null,
					true, true
					);
			}
		}

		void UpdatePowerInfo()
		{
			uint power = GoodsConst.CalcFightPoint(VoUtils.RevertFormatAttr(refineAttrDic), true);
			lab_power.text = power.ToString();
		}

		/// <summary>
		/// Slots at refine 0 add nothing. With change set, only the step from the old row is added:
		/// attack 100 at star 3 and 120 at star 4 adds 20, and a key missing from the old row, or
		/// an old level with no row, adds the full new value. Without change the full row is added.
		/// The power label is redrawn at the end.
		/// </summary>
		private void UpdateRefineAttrDic(PEquipPos info, bool change = false, uint oldrefineLvl = 0)
		{
			if (info.refine == 0)
			{
				return;
			}

			if (change)
			{
				SysRefine curRefine = BaseDataMgr.instance.GetDataListByType<SysRefine>().Find(g => g.pos == info.pos && g.star == info.refine);        //当前星级属性及消耗信息
				List<PKeyValue> curList = PlayerConst.GetPKeyValueBySysVo(curRefine.attribute);
				SysRefine oldRefine = BaseDataMgr.instance.GetDataListByType<SysRefine>().Find(g => g.pos == info.pos && g.star == oldrefineLvl);       //原星级属性及消耗信息
				List<PKeyValue> oldList = new List<PKeyValue>();
				if (oldRefine != null)
				{
					oldList = PlayerConst.GetPKeyValueBySysVo(oldRefine.attribute);
				}

				for (int i = 0; i < curList.Count; i++)
				{
					bool isSame = false;
					uint oldValue = 0;
					for (int j = 0; j < oldList.Count; j++)
					{
						if (curList[i].key == oldList[j].key)
						{
							oldValue = curList[i].val - oldList[j].val;
							if (refineAttrDic.ContainsKey(curList[i].key))
							{
								refineAttrDic[curList[i].key] += oldValue;
							}
							else
							{
								refineAttrDic.Add(curList[i].key, oldValue);
							}
							isSame = true;
							// The scan keeps going after a match, so each old entry with this key
							// adds its difference.
							continue;
						}
						else
						{
							continue;
						}
					}
					if (isSame == false)
					{
						if (refineAttrDic.ContainsKey(curList[i].key))
						{
							refineAttrDic[curList[i].key] += curList[i].val;
						}
						else
						{
							refineAttrDic.Add(curList[i].key, curList[i].val);
						}
					}
				}
			}
			else
			{
				SysRefine curRefine = BaseDataMgr.instance.GetDataListByType<SysRefine>().Find(g => g.pos == info.pos && g.star == info.refine);        //当前星级属性及消耗信息
				List<PKeyValue> curList = PlayerConst.GetPKeyValueBySysVo(curRefine.attribute);
				for (int i = 0; i < curList.Count; i++)
				{
					if (refineAttrDic.ContainsKey(curList[i].key))
					{
						refineAttrDic[curList[i].key] += curList[i].val;
					}
					else
					{
						refineAttrDic.Add(curList[i].key, curList[i].val);
					}
				}
			}

			UpdatePowerInfo();
		}

		/// <summary>
		/// Picks the first slot met whose level equals the minimum and rotates the ring to it.
		/// </summary>
		void SetRefinePart()
		{
			if (m_refineItems.Count == 0) return;
			uint level = SeachMinLevel();
			foreach (var item in m_refineItems)
			{
				if (item.Value.m_dataInfo.refine == level)
				{
					m_curRefineItem = item.Value;
					m_curRefineItem.handlList(item.Value);
					SetEquipPos(m_curRefineItem.m_dataInfo.pos);
					break;
				}
			}
		}
		/// <summary>
		/// The first SetEquipPos call snaps into place; later calls tween.
		/// </summary>
		bool isFrist = true;
		/// <summary>
		/// Ten slots, 36 degrees apart. Each item turns by +(pos-1)*36 while the parent turns by
		/// -(pos-1)*36, so the chosen slot lands at the parent's zero angle and the icons keep
		/// their upright look. Slot 4 gives items 108 and parent -108. Keys 1 to 10 must exist.
		/// </summary>
		void SetEquipPos(uint pos)
		{
			if (m_refineItems.Count == 0) return;
			for (int i = 1; i < 11; i++)
			{
				if (isFrist)
				{
					m_refineItems[(uint)i].m_thisObj.transform.localRotation = Quaternion.Euler(0, 0, ((pos - 1)) * 36);
				}
				else
				{
					// Slots 1 and 2 lie near 0/360. Presetting 1 or 359 fixes the start angle so
					// that the tweens end at 359 and 1, or at 36 and 324 (that is, -36).
					if (pos == 1)
					{
						TweenRotation.Begin(m_refineItems[(uint)i].m_thisObj, 0.5f, Quaternion.Euler(0, 0, 359));
					}
					else if (pos == 2)
					{
						m_refineItems[(uint)i].m_thisObj.transform.localRotation = Quaternion.Euler(0, 0, 1);
						TweenRotation.Begin(m_refineItems[(uint)i].m_thisObj, 0.5f, Quaternion.Euler(0, 0, 36));
					}
					else
					{
						TweenRotation.Begin(m_refineItems[(uint)i].m_thisObj, 0.5f, Quaternion.Euler(0, 0, ((pos - 1)) * 36));
					}
				}
			}
			// The first placement returns before the timer, so it leaves isPlaying as it is.
			if (isFrist)
			{
				equipParent.transform.localRotation = Quaternion.Euler(0, 0, ((pos - 1)) * (-36));
				isFrist = false;
				return;
			}
			else
			{
				if (pos == 1)
				{
					TweenRotation.Begin(equipParent, 0.5f, Quaternion.Euler(0, 0, 1));
				}
				else if (pos == 2)
				{
					equipParent.transform.localRotation = Quaternion.Euler(0, 0, 359);
					TweenRotation.Begin(equipParent, 0.5f, Quaternion.Euler(0, 0, 324));
				}
				else
				{
					TweenRotation.Begin(equipParent, 0.5f, Quaternion.Euler(0, 0, ((pos - 1)) * (-36)));
				}
			}
			
			// Unlocks the buttons when the 0.5 s rotation ends.
			vp_Timer.In(0.5f, () =>
			{
				isPlaying = false;
			});
		}

		/// <summary>
		/// Collects levels for keys 1 to Count. The inner loop runs j from 1 for every i, and on
		/// the first pass every smaller value is swapped into index 0, so index 0 ends as the
		/// minimum: [5,2,7] becomes [2,5,7] and returns 2. SetRefinePart guards against an empty
		/// dictionary.
		/// </summary>
		uint SeachMinLevel()
		{
			List<uint> levelList = new List<uint>();
			for (uint i = 0; i < m_refineItems.Count; i++)
			{
				levelList.Add(m_refineItems[i + 1].m_dataInfo.refine);
			}
			uint level = 0;
			for (int i = 0; i < levelList.Count - 1; i++)
			{
				for (int j = 1; j < levelList.Count; j++)
				{
					uint iValue = 0;
					if (levelList[i] > levelList[j])
					{
						iValue = levelList[i];
						levelList[i] = levelList[j];
						levelList[j] = iValue;
					}
				}
			}

			return level = levelList[0];
		}

		void onRefineStopClick(GameObject go)
		{
			StopAutoRefine();
		}

		/// <summary>
		/// Each needCosts row is [item id, count]; the first one short in the bag opens its guide
		/// and stops, otherwise Request14_46 is sent for curEquipPos.
		/// </summary>
		void onRefineUpClick(GameObject go)
		{
			if (needCosts != null)
			{
				foreach (uint[] cost in needCosts)
				{
					uint itemid = cost[0];
					uint itemNum = cost[1];
					uint curNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(itemid, -1);
					if (curNum < itemNum)
					{
						Singleton<GoodsGuideToGetView>.Instance.OpenTheView(itemid);
						return;
					}
				}
			}
		   
			Singleton<RefineControl>.Instance.Request14_46(curEquipPos.pos);
		}

		/// <summary>
		/// Null needCosts passes. The first item short in the bag ends auto refining and resets the
		/// buttons, optionally opening its guide.
		/// </summary>
		bool CheckNeedCosts(bool IsOpenGoodsGuideToGetView = false)
		{
			if (needCosts != null)
			{
				foreach (uint[] cost in needCosts)
				{
					uint itemid = cost[0];
					uint itemNum = cost[1];
					uint curNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(itemid, -1);
					if (curNum < itemNum)
					{
						if (IsOpenGoodsGuideToGetView)
						{
							Singleton<GoodsGuideToGetView>.Instance.OpenTheView(itemid);
						}
						isDoingAuto = false;
						setButton(false);
						return false;
					}
				}
			}
			return true;
		}

		void onRefineAutoClick(GameObject go)
		{
		   
			// With auto-buy on, the bag check is skipped because ShowMessage offers purchases for
			// short items.
			if (autoBuy.value)
			{
				if (!canUseAutoRefine)
				{
					MessageManager.Show(LanguageManager.GetWord("RefineView_1900"));
				}
				else
				{
					isDoingAuto = canUseAutoRefine;
					curAutoRefineEquiptId = curEquip.id;
					ShowMessage();

				}
			}
			else if (CheckNeedCosts(true))
			{
				if (!canUseAutoRefine)
				{
					MessageManager.Show(LanguageManager.GetWord("RefineView_1900"));
				}
				else
				{
					isDoingAuto = canUseAutoRefine;
					curAutoRefineEquiptId = curEquip.id;
					ShowMessage();
				}
			}
		}

		void onRefineClick(GameObject go)
		{

			if (autoBuy.value)
			{
				ShowMessage();

			}
			else if (CheckNeedCosts(true))
			{
				ShowMessage();
			}
		}


		/// <summary>
		/// IsGuideClose stays false unless every check passes. The gold check uses the cost of
		/// refine + 1. The star loop reads stars/0 to stars/11 and looks for a lit star followed by
		/// an unlit one; when found, a confirm dialog is shown whose cancel stops auto. It returns
		/// true even while the dialog is open.
		/// </summary>
		private bool doRefine()
		{
			IsGuideClose = false;
			if (curEquip == null) return false;
			if (!GoodsConst.isGoldEnough(Singleton<RefineMode>.Instance.GetCostMoney((uint)(curEquipPos.refine + 1)))) return false;

			if (isStopAutoMyjz)
			{
				return false;
			}
			if (Singleton<RefineMode>.Instance.AutoBuyItem == false && CheckNeedCosts(false) == false)
			{
				return false;
			}

			IsGuideClose = true;
			for (int i = 0; i < 11; i++)
			{
				sn = FindInChild<UISprite>("stars/" + i);
				sl = FindInChild<UISprite>("stars/" + (i + 1));
				if (ckbAutoMyjz.gameObject.activeInHierarchy)
				{
					if ((sl.GetComponent<UISprite>().spriteName == "star01") && (sn.GetComponent<UISprite>().spriteName == "star02"))
					{

						str = LanguageManager.GetWord("RefineView_2000") + "[f60001]" + (i + 1) + "[-]" + LanguageManager.GetWord("RefineView_2100") + "[f60001]"
							+ (i + 2) + "[-]" + LanguageManager.GetWord("RefineView_2200") + "[f60001]" + i + "[-]" + LanguageManager.GetWord("RefineView_2300");

						isHint = true;
						break;
					}
				}
				else
					isHint = false;
			}

			if (!isHint)
			{
				requestRefine();

			}
			else
			{
				ConfirmMgr.Instance.ShowCommonAlert2(str, string.Empty, requestRefine, "确定",
						() =>
						{
							StopAutoRefine();
						}, "取消");
			}

			return true;
		}

		void requestRefine()
		{
		}

		/// <summary>
		/// Must stay paired one-to-one with CancelUpdateHandler, or handlers would run after close
		/// or more than once.
		/// </summary>
		public override void RegisterUpdateHandler()
		{
			Singleton<SimpleEquipList>.Instance.EquipSelectHandler += selectEquip;
			Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
			Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
			Singleton<RefineMode>.Instance.dataUpdated += DataUpdated;
			Singleton<RefineMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<SimpleEquipList>.Instance.EquipSelectHandler -= selectEquip;
			Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
			Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
			Singleton<RefineMode>.Instance.dataUpdated -= DataUpdated;
			Singleton<RefineMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
		}

		/// <summary>
		/// Goods and fortune updates redraw the owned/needed counts of the selected slot;
		/// RefineMode code 100 refreshes the SimpleEquipList panel and continues its auto loop.
		/// </summary>
		public override void DataUpdated(object sender, int code)
		{
			if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
			{
				Singleton<SimpleEquipList>.Instance.UpdateUpTip();
				if (m_curRefineItem != null)
				{
					UpdateRefineEquipInfo(m_curRefineItem);
				}
			}
			else if (sender == Singleton<RoleMode>.Instance && code == Singleton<RoleMode>.Instance.UPDATE_FORTUNE)
			{
				Singleton<SimpleEquipList>.Instance.UpdateUpTip();
				if (m_curRefineItem != null)
				{
					UpdateRefineEquipInfo(m_curRefineItem);
				}
			}
			else if (sender == Singleton<RefineMode>.Instance && code == 100)
			{
				updateAll();
				updateMyjzItem(true);
				Singleton<SimpleEquipList>.Instance.UpdateUpTip();
				doAutoRefine();
			}
		}

		/// <summary>
		/// A null goods is ignored, leaving the previous selection.
		/// </summary>
		void selectEquip(PEquipPos equipPos, PGoods pGoods)
		{
			if (pGoods != null)
			{
				curEquip = pGoods;
				curEquipPos = equipPos;
				updateAll();
				updateMyjzItem();
			}
		}

		/// <summary>
		/// canUp true shows only the up button; otherwise isDoingAuto shows stop alone, or the
		/// refine and auto pair.
		/// </summary>
		void setButton(bool canUp)
		{
			refineBtn_up.SetActive(canUp);
			refineBtn.SetActive(!canUp && !isDoingAuto);
			refineBtn_auto.SetActive(!canUp && !isDoingAuto);
			refineBtn_stop.SetActive(!canUp && isDoingAuto);
		}

		uint[][] needCosts;

		/// <summary>
		/// needCosts is fetched for refine + 1, so the costs are those of the next step.
		/// </summary>
		public void updateAll()
		{
			if (curEquip == null) return;

			needCosts = Singleton<RefineMode>.Instance.GetItemCost((uint)(curEquipPos.refine + 1));

			SysEquipVo equip = BaseDataMgr.instance.GetDataById<SysEquipVo>(curEquip.goodsId);

			string colorGoodsName;

			Color colorGoods;

			GoodsConst.GetNameColor(curEquip.goodsId, out colorGoodsName, out colorGoods);

			// 获取装备整阶数 
			uint curCompleteLevel = curEquipPos.refine;
			// 更新星级 
			updateStars(curEquipPos);

			// No reborn text at refine 0.
			labReborn.text = curEquipPos.refine != 0 ? string.Format(LanguageManager.GetWord("RefineView_2400"), curEquipPos.refine) : null;
			ckbAutoMyjz.SetActive(myjzItem != null && myjzItem.Length > 0);
			NGUITools.SetActive(needLvl, false);

			TweenPosition moveDown = refineBtn.GetComponent<TweenPosition>();
			none.SetActive(true);
			setButton(false);
			showItem.SetActive(false);

			refineBtn.SetActive(false);
			btnAutoRefine.SetActive(false);
			NGUITools.SetActive(rate, false);
			NGUITools.SetActive(fightpoint, false);

			updateEquip();
		}

		void updateEquip()
		{
			itemNow.GoodsInfo = curEquip;
			itemNext.GoodsInfo = curEquip;
			itemNext.updateGoodsSprite();

			uint curLevel = curEquipPos.refine;
			// A separate copy for the next-level tip, so changes to it do not touch curEquipPos.
			PEquipPos nextRefinePos = curEquipPos.DeepCopy();

			TweenPosition tw = itemNow.GetComponent<TweenPosition>();

			// 下阶暂藏
			itemNext.SetActive(false);
			// 装备坐标复原
			itemNow.transform.localPosition = tw.to;


			setEquipTips(itemNow, curEquipPos);
			setEquipTips(itemNext, nextRefinePos);

			fightpoint.text = LanguageManager.GetWord("RefineView_2700") + (GoodsConst.CalcEquipFightPoint(curEquip, nextRefinePos) - GoodsConst.CalcEquipFightPoint(curEquip, curEquipPos));
		}

		void setEquipTips(ItemContainer it, PEquipPos equipPos)
		{
			// 去阶段
			NGUITools.FindChild(it.gameObject, "stren").SetActive(false);
			NGUITools.FindInChild<UILabel>(it.gameObject, "refine").text = " " + equipPos.refine;
			// The tip opens with the PEquipPos given here, so each container shows its own refine
			// data.
			it.onClick = delegate (GameObject go)
			{
				Singleton<EquiptTipsView>.Instance.OpenViewByVo(
					curEquip,
					EquiptTipsState.NoBtns,
					PopupRule.Default,
					it.gameObject.transform.position.x,
					it.gameObject.transform.position.y,
					MeVo.instance.Id,
					false,
					equipPos);
			};
		}

		/// <summary>
		/// refine % 12 stars are lit; star i is lit when i is below that count, so refine 14 lights
		/// stars 0 and 1.
		/// </summary>
		void updateStars(PEquipPos _equipPos)
		{
			int nowStars = _equipPos.refine % 12;
			if (nowStars == 0 && _equipPos.refine * 12 < _equipPos.refine)
			{
				nowStars = 12;
			}

			for (int i = 0; i < stars.Count; i++)
			{
				if (nowStars <= i)
				{
					stars[i].spriteName = "star01";
				}
				else
				{
					stars[i].spriteName = "star02";
				}
			}

		}

		/// <summary>
		/// Shows the cost item and "owned/needed" text in red when short, white otherwise: owning 2
		/// of 5 gives red "2/5".
		/// </summary>
		void UpdateProtecItem(ItemContainer ic, uint[] cost)
		{
			ic.gameObject.SetActive(true);
			ic.setGoods(cost[0], 0);
			ic.updateGoodsSprite();
			uint num = cost[1];
			uint ownNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(cost[0], -1);
			ic.labelNumber.text = ColorUtils.GetColorText(num > ownNum ? "[DB0606]" : "[FFFFFF]", ownNum + "/" + num);
		}

		void UpdateOneItem(ItemContainer ic, uint[] cost)
		{
			ic.gameObject.SetActive(true);
			ic.setGoods(cost[0], 0);
			ic.updateGoodsSprite();
			uint num = cost[1];
			uint ownNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(cost[0], -1);
			ic.labelNumber.text = ColorUtils.GetColorText(num > ownNum ? "[DB0606]" : "[FFFFFF]", ownNum + "/" + num);
		}

		/// <summary>
		/// Called with autoUpdate it does nothing while the box is unchecked. isStopAutoMyjz is
		/// cleared on each call and set again only if the item runs out during auto refining, which
		/// also unchecks the box and stops.
		/// </summary>
		void updateMyjzItem(bool autoUpdate = false)
		{
			isStopAutoMyjz = false;
			if (autoUpdate && !ckbAutoMyjz.value) return;
			if (ckbAutoMyjz.value && myjzItem != null && myjzItem.Length > 0)
			{
				ownMyjzCount = (int)Singleton<GoodsMode>.Instance.getGoodsCountInBag(myjzItem[0], -1);
				isAutoUseMyjz = ownMyjzCount >= 1;
				if (!isAutoUseMyjz && isDoingAuto)
				{
					MessageManager.Show(myjzItemName + LanguageManager.GetWord("RefineView_1400"));
					ckbAutoMyjz.value = false;
					isStopAutoMyjz = true;
					StopAutoRefine();
				}
				else if (!isAutoUseMyjz)
				{
					MessageManager.Show(myjzItemName + LanguageManager.GetWord("RefineView_1500"));
					ckbAutoMyjz.value = false;
				}
			}
		}

		/// <summary>
		/// Checking the box needs at least one item in the bag when an item id exists; with none
		/// the box unchecks itself. Unchecking clears both flags.
		/// </summary>
		void ckbMyjzOnStateChange(bool state)
		{
			if (state)
			{
				if (myjzItem != null && myjzItem.Length > 0)
				{
					uint num = Singleton<GoodsMode>.Instance.getGoodsCountInBag(myjzItem[0], -1);
					if (num >= 1)
					{
						isAutoUseMyjz = true;
					}
					else
					{
						MessageManager.Show(myjzItemName + LanguageManager.GetWord("RefineView_1600"));
						ckbAutoMyjz.value = false;
					}
				}
				else
				{
					isAutoUseMyjz = true;
				}
			}
			else
			{
				isAutoUseMyjz = false;
				isStopAutoMyjz = false;
			}
		}

		public override void Clear()
		{
			base.Clear();
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.NoneLayer;
			}
		}

		public override int panelID
		{
			get
			{
				return 408;
			}
		}

		/// <summary>
		/// Ends the ring's auto chain on close so no further requests are sent from the closed
		/// view.
		/// </summary>
		protected override void HandleBeforeCloseView()
		{
			stars.Clear();
			
			stopAuto();
		}

		/// <summary>
		/// Waits 0.5 s, then refines again only if the view is still open, auto is still on and the
		/// same equipment is selected; a failed doRefine ends the loop.
		/// </summary>
		void doAutoRefine()
		{
			if (!isDoingAuto) return;
			if (!canUseAutoRefine || curAutoRefineEquiptId == 0)
			{
				StopAutoRefine();
				return;
			}
			uint curLevel = curEquipPos.refine;
			if (curLevel % 12 == 0 && curEquipPos.refine * 12 < curLevel)
			{
				StopAutoRefine();
				return;
			}
			vp_Timer.In(0.5f, () =>
			{
				if (gameObject == null || !IsOpened || !isDoingAuto) return;
				if (curEquip.id != curAutoRefineEquiptId)
				{
					StopAutoRefine();
					return;
				}

				if (!doRefine())
				{
					StopAutoRefine();
				}

			});
		}

		/// <summary>
		/// Does nothing once the view is closed. Otherwise it clears auto state and redraws through
		/// updateAll.
		/// </summary>
		public void StopAutoRefine()
		{
			if (gameObject == null || !IsOpened) return;
			if (isDoingAuto == true)
			{
				isStopAutoMyjz = false;
				isDoingAuto = false;
				curAutoRefineEquiptId = 0;
				updateAll();
			}
		}

		/// <summary>
		/// First of up to three steps, one per needCosts row: with auto-buy on and the bag below
		/// the need, the auto-buy view opens and its callback moves on; otherwise the next step
		/// runs. For example, need 5 with 3 in the bag opens the buy view, and with a single row
		/// ShowMessage2 then calls doRefine.
		/// </summary>
		private void ShowMessage()
		{
			if (needCosts[0][1] >= Singleton<GoodsMode>.Instance.getGoodsCountInBag(needCosts[0][0], -1) && autoBuy.value)
			{
				Singleton<MallMode>.Instance.ShowAutoBuyView(
					needCosts[0][0], 
					needCosts[0][0].ToString(), 
					true, 
					() => 
					{
						ShowMessage2();
					}, 
					null
				);
			}
			else
			{
				ShowMessage3();
			}
		}

		/// <summary>
		/// Second row; with fewer than two rows it refines directly.
		/// </summary>
		private void ShowMessage2()
		{
			if (needCosts.Length < 2)
			{
				doRefine();
				return;
			}
			if (needCosts[1][1] >= Singleton<GoodsMode>.Instance.getGoodsCountInBag(needCosts[1][0], -1) && autoBuy.value)
			{
				Singleton<MallMode>.Instance.ShowAutoBuyView(needCosts[1][0], needCosts[1][0].ToString(), true, () => 
				{
					ShowMessage3();
				}, null);
			}
			else
			{
				ShowMessage3();
			}
		}

		/// <summary>
		/// Third and last row; each path ends in doRefine.
		/// </summary>
		private void ShowMessage3()
		{
			if (needCosts.Length < 3)
			{
				doRefine();
				return;
			}
			if (needCosts[2][1] >= Singleton<GoodsMode>.Instance.getGoodsCountInBag(needCosts[2][0], -1) && autoBuy.value)
			{
				Singleton<MallMode>.Instance.ShowAutoBuyView(needCosts[2][0], needCosts[2][0].ToString(), true, () => 
				{
					doRefine();
				}, null);
			}
			else
			{
				doRefine();
			}
		}
	}
}
