/*
 * Shows ten equipment slots inside a caller's panel, fills them from the role's current equip set
 * and reports the chosen slot through EquipSelectHandler. Init builds one EquipItem per child
 * object named "1" to "10" and stores each at the matching list index, leaving index 0 null.
 * updateEquip runs when the view opens and on RoleMode's UPDATE_EQUIP. It redraws the slots,
 * settles curSelectPos, refreshes the per-mode badges in UpdateUpTip, then calls selectEquip to
 * highlight the slot and raise the event. EquipSetControl and EquipSetMode turn equip-set server
 * replies into MeVo fields and data-update notifications.
 */
using System;
using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using com.game.cmd;
using com.game.Public.UICommon;
using Assets.Scripts.com.game.module.Alchemy;
using com.game.manager;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using com.net.interfaces;
namespace Assets.Scripts.com.game.module.Role.Equip
{
	/// <summary>
	/// 装备面板【物品（锻造、强化、炼妖】装备列表
	/// </summary>
	public class SimpleEquipList : BaseView<SimpleEquipList>
	{
		public override string url
		{
			get
			{
				return "UI/Role/SimpleEquipList.assetbundle";
			}
		}
		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.NoneLayer;
			}
		}
		public override ViewType viewType
		{
			get
			{
				return ViewType.CityView;
			}
		}
		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}
		public event EquipNotification EquipSelectHandler;
		/// <summary>
		/// Slot count; slots are addressed 1..ITEM_NUM_MAX, so equipList holds ITEM_NUM_MAX + 1
		/// entries.
		/// </summary>
		private const int ITEM_NUM_MAX = 10;
		private List<EquipItem> equipList = new List<EquipItem>();
		/// <summary>
		/// Slot index 1..10 currently highlighted; 0 means nothing chosen yet, and equipList[0] is
		/// the null placeholder.
		/// </summary>
		private int curSelectPos = 0;
		
		public uint curSelectId;
		private UIPanel pPanel;
		private Vector3 pos;
		/// <summary>
		/// One-shot selection request: updateEquip uses it when it is above 0 and then resets it to
		/// 0.
		/// </summary>
		public int preSelectPos = 0;
		/// <summary>
		/// Optional filter consulted on every click; returning false cancels that click.
		/// </summary>
		public CheckSelectDelegate checkSelectFunc;
		/// <summary>
		/// Decides which badges UpdateUpTip shows and whether Polish level locks apply; set only by
		/// the OpenView overload.
		/// </summary>
		private SimpleEquipParentType parentType;
		private uint[] PolishPosArr = { 1, 3, 5, 7, 9,2,4,6,8,10 };
		

		
		/// <summary>
		/// Adding null first makes equipList[i] line up with child object "i" and with equipment
		/// position i, so slot numbers index the list directly.
		/// </summary>
		protected override void Init()
		{		
			//获取装备提示模版
			GameObject template = FindChild("uptipsTemplate");
			template.SetActive(false);		
			equipList.Clear ();
			equipList.Add (null);
			for (int i = 0; i < ITEM_NUM_MAX; i++) 
			{
				EquipItem equipItem=new EquipItem();
				GameObject item=this.FindChild((i+1).ToString());
				equipItem.sprite = item.FindInChild<UISprite> ("icon");
				equipItem.select = item.FindInChild<UISprite> ("select");
				equipItem.pzk = item.FindInChild<UISprite> ("pzk");
				equipItem.bindTips = item.FindChild("bind") ;
				equipItem.effectBackground = item.FindInChild<UISprite> ("effect_background");
				equipItem.bindTips.SetActive(false);
				// Each slot gets its own copy of the hidden template as its upgrade hint, starting
				// inactive.
				equipItem.upTips = NGUITools.AddChild(item,template);//添加装备提示模版

				equipItem.upTips.transform.localScale = new Vector3(0.3f,0.5f);
				equipItem.upTips.transform.localEulerAngles = new Vector3(0,0,180);
				equipItem.upTips.SetActive(false);
				equipItem.refineGo = item.FindChild("refine");
				equipItem.refine = equipItem.refineGo.FindInChild<UILabel> ();
				equipItem.stren = item.FindInChild<UILabel> ("stren");
				equipItem.element = item.FindInChild<UISprite> ("element");				
				equipItem.gem = item.FindInChild<UILabel> ("gemgrade");
				equipItem.polishGo = item.FindChild ("polish");
				equipItem.polishlvl = item.FindInChild<UILabel> ("polish/lvl");
				equipItem.go = item;
				equipList.Add (equipItem);
				item.GetComponent<UIWidgetContainer> ().onClick=(onEquipClick);
			}
			ViewManager.UnRegister(this);
		}
		
		
		/// <summary>
		/// The clicked object's name is its slot number, so the same value indexes equipList.
		/// </summary>
		void onEquipClick(GameObject go)
		{
			int pos= Convert.ToInt32(go.name);
			if (checkSelectFunc!=null&&!checkSelectFunc(pos,equipList[pos].data))
				return;
			// Empty slots do not react to a click; a click allowed by checkSelectFunc on an empty
			// slot changes nothing.
			if (equipList[pos].data!=null)
			{
				
				curSelectPos=pos;
				selectEquip();
			}
		}
		
		
		/// <summary>
		/// Index 0 holds null, so a curSelectPos of 0 returns at once without raising the event.
		/// </summary>
		private void selectEquip(){
			if (equipList[curSelectPos]==null)
				return;
			PCustomDataType.PGoods pGoods=null;
			PCustomDataType.PEquipPos  equipPos=null;
			//多种途径可以进入试炼炉界面，确保 equipPos 不为 null。
			if (equipList[curSelectPos].data==null)
			{
				for (int i=1;i<equipList.Count;i++)
				{
					if (equipList[i].data!=null)
					{
						pGoods=equipList[i].data;
						equipPos=equipList[i].equipPos;
						curSelectPos=equipPos.pos;
						break;
					}
				}
			}
			else
			{
				pGoods=equipList[curSelectPos].data;
				equipPos=equipList[curSelectPos].equipPos;
			}
			if (pGoods==null)
				return;
			curSelectId=pGoods.id;
			// Only the selected slot's highlight stays on; every other slot's highlight is turned
			// off.
			for (int i=1;i<equipList.Count;i++)
			{
				if (curSelectPos==i)
				{
					NGUITools.SetActive(equipList[i].select,true);
				}
				else
				{
					NGUITools.SetActive(equipList[i].select,false);
				}
			}
			if (EquipSelectHandler!=null)
				EquipSelectHandler(equipPos,pGoods);
		
		}
		
		/// <summary>
		/// HandleAfterOpenView reads pPanel and pos, which only this overload assigns, so the list
		/// must be opened through it to attach to a parent.
		/// </summary>
		public void OpenView(UIPanel panel, Vector3 pos, SimpleEquipParentType type = SimpleEquipParentType.Alchemy)
		{
			parentType=type;
			this.pPanel=panel;
			this.pos=pos;
			OpenView();
		}
		
		public UIPanel GetParentPanel()
		{
			return pPanel;
		}
		
		public override void RegisterUpdateHandler()
		{
			Singleton<RoleMode>.Instance.dataUpdated+=updateInfoHandler;
		}
		
		public override void CancelUpdateHandler()
		{
			Singleton<RoleMode>.Instance.dataUpdated-=updateInfoHandler;
		}
		
		
		protected override void HandleAfterOpenView()
		{	
			transform.parent=pPanel.transform;
			transform.localPosition=pos;
			// One depth above the parent keeps this list drawn over the panel it is attached to.
			gameObject.GetComponent<UIPanel>().depth=pPanel.depth+1;
			updateEquip();
		}

		private void updateInfoHandler(object sender, int code)
		{
			// Other RoleMode update codes are ignored.
			if (code==Singleton<RoleMode>.Instance.UPDATE_EQUIP)
			{
				updateEquip();
			}
		}
		
		
		private void updateEquip()
		{
			List<PCustomDataType.PGoods> equipSetList=Singleton<RoleMode>.Instance.GetCurEquipSetList(2,false);
			// Eleven flags so slot numbers 1..10 index it directly; an entry is true when an equip
			// for that slot was found.
			bool[] isPos=new bool[11];
			
			
			for (int i=0;i<equipSetList.Count;i++)
			{
				SysEquipVo equipVo= BaseDataMgr.instance.GetDataById<SysEquipVo>(equipSetList[i].goodsId);
				// Equips whose table position is 11 or higher are skipped.
				if (   equipVo!=null&& equipVo.pos<isPos.Length)
				{
					isPos[equipVo.pos]=true;
					EquipItem equipItem=equipList[equipVo.pos];
					
					NGUITools.SetActive(equipItem.sprite,true);
					NGUITools.SetActive(equipItem.pzk,true);
					NGUITools.SetActive(equipItem.effectBackground,true);
					NGUITools.SetActive(equipItem.element,true);
					equipItem.polishGo.gameObject.SetActive (false);
					
					equipItem.sprite.SetItemIcon(equipVo.icon);
					equipItem.bindTips.SetActive(equipSetList[i].bind==1);
					
					equipItem.pzk.atlas=Singleton<AtlasManager>.Instance.GetAtlas("common");
					equipItem.pzk.spriteName=UIUtils.getItemFrameBorder(equipVo.color);
					
					//新增装备效果背景
					equipItem.effectBackground.atlas=Singleton<AtlasManager>.Instance.GetAtlas("common");
					equipItem.effectBackground.spriteName=UIUtils.getItemFrameBorder(equipVo.color)+"1";
					
					// elemType 0 clears the icon, 1 gives "sx_huo", 2 gives "sx_lei", and any
					// other value gives "sx_bing".
					equipItem.element.spriteName=equipSetList[i].equip[0].elemType==0?string.Empty
						:equipSetList[i].equip[0].elemType==1?"sx_huo":equipSetList[i].equip[0].elemType==2?"sx_lei":"sx_bing";
					
					equipItem.data=equipSetList[i];
					equipItem.equipPos= Singleton<RoleMode>.Instance.GetEquipPos(equipSetList[i].pos);				
				}
			}				
			// Order matters here: a selection whose slot is now empty is dropped first, then
			// preSelectPos overrides, then the loop below picks the first usable slot if still 0.
			if (!isPos[curSelectPos])
				curSelectPos=0;
			if (preSelectPos>0)
			{
				curSelectPos=preSelectPos;
				preSelectPos=0;
			}
			for (int i=1;i<equipList.Count;i++){
				
				EquipItem equipItem=equipList[i];
				if (isPos[i])
				{
					equipItem.polishGo.SetActive (false);
					if (parentType==SimpleEquipParentType.Polish)
					{
						// The limit row is looked up by 540 plus the slot number; for slot 3 the
						// id is 543.
						SysGuideLimitVo guids = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(540+((uint)i));				
						// The slot is locked while the player's level is under the row's level. It
						// shows that level, hides the equip visuals and clears data, and continue
						// skips auto-selection for it.
						if (guids != null && MeVo.instance.Level < guids.lvl) {	
							int level = guids.lvl;
							equipItem.polishlvl.text = VoUtils.GetLevelString((uint)level, false)[0];
								
							NGUITools.SetActive (equipItem.sprite, false);
							equipItem.bindTips.gameObject.SetActive (false);
							NGUITools.SetActive (equipItem.pzk, false);
							NGUITools.SetActive (equipItem.effectBackground, false);
							equipItem.element.enabled = false;
							equipItem.data=null;
							equipItem.equipPos=null;	
							equipItem.polishGo.SetActive (true);
							continue;
						}
					}
					
					if (curSelectPos==0)
					{
						curSelectPos=i;
					}					
				}
				else
				{
					//没装备的装备位空字段，不然出问题。
					equipItem.data=null;
					equipItem.equipPos=null;
				}
			}
			UpdateUpTip();
			selectEquip();
		}
		
		/// <summary>
		/// Returns null for index 0; positions 1..10 give that slot's click container.
		/// </summary>
		public UIWidgetContainer GetEquipByPos(int pos){
			if (equipList[pos]==null)
				return null;
			return equipList[pos].go.GetComponent<UIWidgetContainer>();			
		}

		public override void Update ()
		{

		}
		
		/// <summary>
		/// Starts at 0 but skips the null placeholder. The upgrade hint appears only in the
		/// Strength, Gem, Refine and Soul modes for filled slots; any other mode leaves it hidden.
		/// </summary>
		public void UpdateUpTip()
		{
			for(int i=0;i<equipList.Count;i++)
			{
				EquipItem item=equipList[i];
				if (item==null)
					continue;
				bool tipsShow = false;
				if(item.data == null)
				{
					tipsShow = false;
                }
				else
				{
					switch (parentType)
					{
						case SimpleEquipParentType.Strength :
							tipsShow = Singleton<AlchemyMode>.Instance.GetPartsUpTipShow(item.data,item.equipPos);
							break;
						case SimpleEquipParentType.Gem:
							tipsShow = Singleton<AlchemyMode>.Instance.GetPartsUpTipShow(item.data,item.equipPos);
							break;
						case SimpleEquipParentType.Refine:
							tipsShow = Singleton<AlchemyMode>.Instance.GetPartsUpTipShow(item.data,item.equipPos);
							break;
                        case SimpleEquipParentType.Soul:
                            tipsShow = Singleton<AlchemyMode>.Instance.GetPartsUpTipShow(item.data, item.equipPos);
                            break;
                    }
		        }
                item.upTips.SetActive(tipsShow);

                //refine为0则不显示
				if(parentType == SimpleEquipParentType.Refine&&item.equipPos!=null&&item.equipPos.refine>0){
					item.refineGo.SetActive(true);
					item.refine.text = " "+ item.equipPos.refine;
				}else{
					item.refineGo.SetActive(false);
				}

				// Enhancement shows only in Strength mode when above 0, e.g. stren 5 shows "+5".
				if (parentType == SimpleEquipParentType.Strength&&item.equipPos!=null&&item.equipPos.stren > 0)
				{
					NGUITools.SetActive(item.stren, true);
					item.stren.text = "+" + item.equipPos.stren;
				}
				else
				{
					NGUITools.SetActive(item.stren, false);
				}
				// The gem label is shown when the slot has at least one gem; no count is written
				// to it.
				if (parentType == SimpleEquipParentType.Gem&&item.equipPos!=null&&item.equipPos.gemList.Count > 0)
				{
					NGUITools.SetActive(item.gem, true);
				}
				else
				{
					NGUITools.SetActive(item.gem, false);
				}
			}
		}
		
		public override void Clear()
		{
			// Dropping the filter keeps a later opening from reusing the previous owner's click
			// rule.
			checkSelectFunc=null;
			base.Clear();
		}
		
	    /// <summary>
	    /// Raised by selectEquip with the selected slot's equipment position data and goods.
	    /// </summary>
	    public delegate void EquipNotification(PCustomDataType.PEquipPos equipPos,
                                               PCustomDataType.PGoods pGoods);

	    /// <summary>
	    /// Gets the clicked slot number and its goods, which may be null; return false to block the
	    /// selection.
	    /// </summary>
	    public delegate bool CheckSelectDelegate(int pos, PCustomDataType.PGoods pGoods);

    }

	/// <summary>
	/// Widgets and data for one slot; data and equipPos are null when the slot is empty or
	/// level-locked in Polish mode.
	/// </summary>
	class EquipItem
	{
		public UISprite sprite;
		public UISprite select;
		public UISprite pzk;
		public UISprite effectBackground;
		public UISprite element;
		public GameObject go;
		public PCustomDataType.PGoods data;
		public GameObject upTips;
		public GameObject bindTips;
		public GameObject refineGo;
		public PCustomDataType.PEquipPos equipPos;
		public UILabel refine;
		public UILabel stren;
		public UILabel gem;
		public GameObject polishGo;
		public UILabel polishlvl;
	}
}	

namespace Com.Game.Module.Role
{
    /// <summary>
    /// 装备设置
    /// </summary>
    class EquipSetControl: BaseControl<EquipSetControl>
    {
	    protected override void NetListener()
	    {
	    }

		/// <summary>
		/// Closes the waiting view before parsing; a code of 0 passes the bought set list to
		/// EquipSetMode, any other code shows that error.
		/// </summary>
		private void Fun_5_33(INetData data)
		{
			Singleton<Waiting.WaitingView>.Instance.CloseView();
			Proto.GoodsBuyEquipSetMsg_5_33 msg = new Proto.GoodsBuyEquipSetMsg_5_33();
			msg.read(data.GetMemoryStream());

			//code为0代表成功
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
			}
			else
			{
				Singleton<EquipSetMode>.Instance.OnBuyEquipSet(msg.setList);
			}
		}

		/// <summary>
		/// Same pattern as Fun_5_33 without closing the waiting view; on success the new active set
		/// number goes to EquipSetMode.
		/// </summary>
		private void Fun_5_32(INetData data)
		{
			Proto.GoodsSwitchEquipMsg_5_32 msg = new Proto.GoodsSwitchEquipMsg_5_32();
			msg.read(data.GetMemoryStream());

			//code为0代表成功
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
			}
			else
			{
				Singleton<EquipSetMode>.Instance.OnSwitchEquip(msg.@set);
			}
		}

	    public void BuyEquipSet()
	    {
	    }

	    public void SwitchEquip(byte @set)
	    {
	    }

    }

    /// <summary>
    /// 装备设置
    /// </summary>
    class EquipSetMode : BaseMode<EquipSetMode>
    {
        /// <summary>
        /// Update codes passed with DataUpdateWithParam so listeners can tell a set-list change
        /// from an active-set change.
        /// </summary>
        public const byte UPDATE_SETLIST = 1;
        public const byte UPDATE_SET = 2;

	    /// <summary>
	    /// Stores the list on MeVo before notifying, so listeners read the new value.
	    /// </summary>
	    public void OnBuyEquipSet(List<byte> setList)
	    {
		    MeVo.instance.EquipSetList = setList;
		    DataUpdateWithParam(UPDATE_SETLIST, setList);
	    }

	    public void OnSwitchEquip(byte @set)
	    {
		    MeVo.instance.EquipSet = @set;
		    DataUpdateWithParam(UPDATE_SET, @set);
	    }
    }
}
