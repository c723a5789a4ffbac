/*
 * Shows a detail popup for one bag item and runs the actions offered on it: use, batch use, sell
 * or preview, show in chat, jump to compound, auction, recycle, and the "where to get it" source
 * list. OpenView picks the goods record and caches its item config, its source entries and the
 * auction flag before the base view opens. HandleAfterOpenView then places the panel and builds
 * every section from those cached values. showGoodsDetail and CheckIsMerge set the shared use
 * state (currentUseCount, curCanUseMaxCount, combimeGoodId, CanMerge), which onUseClicked passes
 * to GoodsMode.UseGoods. Update ticks the auction countdown once a second, and
 * HandleBeforeCloseView resets the use state.
 */
using System;
using UnityEngine;
using com.game.module.test;
using com.game.data;
using System.Collections.Generic;
using com.game.utils;
using com.game.manager;
using com.game.consts;
using com.game.module.Team;
using com.game.module.Chat;
using com.game.module.Mall;
using Com.Game.Module.Skill;
using Com.Game.Module.Role;
using com.u3d.bases.display;
using com.game.Public.Message;
using com.game.vo;
using com.game.Public;
using com.game.module.Experience;
using com.game.module.map;
using Assets.Scripts.com.game.module.effect;
using com.game.module.effect;
using com.game.Public.Confirm;
using Com.Game.Module.Chat;
using Assets.Scripts.com.game.vo;
using com.game.module.SystemData;
using Com.Game.Module.Tips;
using Assets.Scripts.com.game.module.Auction;
using Assets.Scripts.com.game.module.Preview;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using Proto;

namespace Assets.Scripts.com.game.module.Role.Goods
{
	

	public class GoodsDetail2View:BaseView<GoodsDetail2View>
	{
		private  UISprite Bg_Floor;
		private  UISprite Bg_Box;
		private  Button closeButton;
		private  UILabel lblGoodsName;
		private  UILabel lblGoodsType;
		private  UILabel lblGoodsLvL;
		private  UILabel lblUseTip;
		private UILabel labfare;
		public  UILabel lblUse;
		private UILabel lblSell;
		private UILabel lblMergeCost;
		private UILabel lblMerge;
		public  Button btnUse;
		private Button btnSell;
		private Button btnShow;
		private Button btnCompound;
		private Button btn_output;
		private Button btn_auction;
		private Button btn_recycling;
		private UIGrid btnparent;
		private GameObject mergeCostObj;
		private ItemContainer iconContainer;
		private UISprite ItemIcon;
		private UISprite background;

		/// <summary>
		/// Target item id for a merge, found by CheckIsMerge; 0 means no merge. It is passed to
		/// GoodsMode.UseGoods and is cleared by showGoodsDetail and on close.
		/// </summary>
		private  uint combimeGoodId = 0;
		private  uint combimeOneCost = 0; // 每合成一个消耗的道具数量（不是所需道具数量）
		
		private uint disPlayId = 0;
		private bool isShowPreview = false;
		private bool isDisPlay = false;
		private GameObject arrow;
		/// <summary>
		/// Set by showGoodsDetail or CheckIsMerge each time the view opens, then passed to
		/// GoodsMode.UseGoods as the amount to use.
		/// </summary>
		public int currentUseCount = 1;//当前使用数量，遵循数量将大于1可选批量使用，否则一个一个使用
		/// <summary>
		/// Upper bound for the amount to use. OpenUseView reads it to choose between using one item
		/// and opening the batch-use view.
		/// </summary>
		private int curCanUseMaxCount = 1;//当前物品最大数量
		private bool isGuideCompound = false; //是否是引导合成
		/// <summary>
		/// Source entries from GetGoodsData for the current item. ShowThisView builds the output
		/// buttons from them, and OnBTNClick finds the clicked entry again by id.
		/// </summary>
		List<GuideSourceItemVO> voList = new List<GuideSourceItemVO>();
		/// <summary>
		/// Cleared when an output-panel tween starts and set again in showOutPutfinish, so OnOutPut
		/// ignores clicks while a slide is still running.
		/// </summary>
		private bool changeFinish = true;
		private UILabel lblTips;
		private UILabel bind;
		/// <summary>
		/// True while the goods' canAuction timestamp is still in the future. While it holds, the
		/// auction button replaces the use and recycle buttons.
		/// </summary>
		private bool canAuction = false;
		private GameObject AuctionDescGo;
		private UILabel AuctionTime;
		private GameObject outputNone;
		private UIGrid OutPutGrid;
		private GameObject OutPutMode;
		/// <summary>
		/// Item id passed to the source panel and to the mall lookup. OpenView sets it to the shown
		/// item, and OnBTNClick can replace it with a source entry's OtherId.
		/// </summary>
		private uint OutPutGoodsid = 0;
		private GameObject go_output;
		private TweenPosition outputView;
		private Button btn_OutPut;
		private UIScrollView sv_;
		private UITable tab_;
		private GameObject temp_attr;
		private UITable tab_attr;
		private GameObject go_fare;
		private GameObject go_lblMerge;
		private GameObject go_lblTips;
		private GameObject go_UseInfo;
		private GameObject go_Attr;
		private GameObject access;

		private GoodsDetailImageView ImageView;

		/// <summary>
		/// When true, the item is shown outside the bag: the sell, show, use, recycle and compound
		/// buttons stay hidden.
		/// </summary>
		private bool isNoBag = false;

		/// <summary>
		/// Goods record being shown. It comes from OpenView's argument or, when that is null, from
		/// GoodsView.currentGoods.
		/// </summary>
		public PCustomDataType.PGoods cureentGoods;

		/// <summary>
		/// Config row for cureentGoods.goodsId, read by OpenView. Almost every display method
		/// depends on it, so it must be set before base.OpenView runs.
		/// </summary>
		private SysItemVo sysItemVo;

		/// <summary>
		/// True when a goods record was passed in explicitly. HandleAfterOpenView uses it to choose
		/// between two sets of panel positions.
		/// </summary>
		private bool isMoveUI;

		private bool showAccess;

		public override string url
		{
			get
			{
				return "UI/Bag/GoodsDetailView.assetbundle";
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.TopUILabyer;
			}
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}
		
		/// <summary>
		/// Looks up the child widgets by path and wires the button handlers. It runs once before
		/// any open, so the later handlers can assume these fields are set. The local position set
		/// here is replaced on every open by HandleAfterOpenView.
		/// </summary>
		protected override void Init()
		{
			ImageView = new GoodsDetailImageView();
			ImageView.buildView(FindChild("ImageView"));
			transform.localPosition = new Vector3(-215,0,0);
			closeButton = this.FindInChild<Button>("close");
			if (closeButton != null)
			{
				closeButton.clickDelegate += delegate
				                                  {
													  CloseView();
				                                  };
			}
			Bg_Floor = this.FindInChild<UISprite>("Floor");
			Bg_Box = this.FindInChild<UISprite>("Box");
			background = this.FindInChild<UISprite>("bg");
			lblGoodsName = this.FindInChild<UILabel>("background/lblGoodsName");	
			lblGoodsType = this.FindInChild<UILabel>("background/lblGoodsType");
			lblGoodsLvL = this.FindInChild<UILabel>("background/lblGoodsLvL");		

			sv_ = this.FindInChild<UIScrollView>("background/list/sv_");
			// The tab_ table holds the sections that are shown or hidden per item. ShowGoodsAttr,
			// updateUseInfo and the fare and tips code toggle them, and HandleAfterOpenView
			// repositions the table afterwards.
			tab_=NGUITools.FindInChild<UITable>(sv_.gameObject, "tab_");
			temp_attr=this.FindChild("background/temp_attr");
			
			go_UseInfo=this.tab_.FindChild("go_UseInfo");
			go_Attr=this.tab_.FindChild("go_Attr");
			tab_attr=tab_.FindInChild<UITable>("tab_attr");

			lblUseTip = tab_.FindInChild<UILabel>("go_desc/lblUseTip");
			go_fare= tab_.FindChild("go_fare");
			labfare=NGUITools.FindInChild<UILabel>(go_fare, "lab_fare");
            go_lblMerge = tab_.FindChild("go_lblMerge");
			lblUse = this.FindInChild<UILabel>("background/Grid/btn_use/lblUse");	
			lblSell = this.FindInChild<UILabel>("background/Grid/btn_sell/lblSell");
			btnUse = this.FindInChild<Button>("background/Grid/btn_use");
			btnSell = this.FindInChild<Button>("background/Grid/btn_sell");
			btnShow = this.FindInChild<Button>("background/Grid/btn_show");
			btn_output = this.FindInChild<Button>("background/Grid/btn_output");
            access = this.FindChild("background/Access");
			btnCompound = this.FindInChild<Button>("background/Grid/btn_compound");
			btn_auction =this.FindInChild<Button>("background/Grid/btn_auction");
			btn_recycling = this.FindInChild<Button>("background/Grid/btn_recycling");
			go_lblTips = tab_.FindChild("lblTips");
			lblTips = NGUITools.FindInChild<UILabel>(go_lblTips, "lblTips");
            NGUITools.FindInChild<Button>(access, "btn_OutPut").onClick = OnOutPut;

			go_output = this.FindChild("OutPut");
			outputView = NGUITools.FindInChild<TweenPosition>(go_output, "view");
			outputNone = NGUITools.FindChild(outputView.gameObject, "none");
			OutPutGrid = NGUITools.FindInChild<UIGrid>(outputView.gameObject, "sc_/Grid");

			// The first grid child is the template for the output-source buttons. It stays
			// inactive, and ShowThisView clones it for each source entry.
			OutPutMode = OutPutGrid.FindChild("0");
			OutPutMode.SetActive(false);

			bind = this.FindInChild<UILabel>("background/bind");
			btnparent = this.FindInChild<UIGrid>("background/Grid");
			ItemIcon = this.FindInChild<UISprite>("background/sprite_icon");

			AuctionDescGo = tab_.FindChild("AuctionDesc");
			AuctionTime = NGUITools.FindInChild<UILabel>(AuctionDescGo, "time");

			mergeCostObj = tab_.FindChild("MergeCost");

			btnUse.onClick = OpenUseView;
			btnSell.onClick = onSellClicked;
			btnShow.onClick = onShowClicked;
			btnCompound.onClick = OncompoundClisked;
			btn_output.onClick = showOutput;
			btn_auction.onClick = OpenAuctionView;
			btn_recycling.onClick = OnRecycling;
		}

		protected override void AfterInit()
		{
			base.AfterInit();
			this.btnShow.SetActive(false);//暂时屏蔽
			this.btn_output.SetActive(false);//暂时屏蔽
		}

		/// <summary>
		/// 读取道具并使用
		/// </summary>
		private void OpenUseView(GameObject go)
		{
			if(this.sysItemVo.show_num == 1)
			{
				if(this.curCanUseMaxCount == 1)//只能使用1个
				{
					this.currentUseCount = 1;
					onUseClicked(null);
				}
				else//可以大于1个
				{
					this.currentUseCount = 1;
					Singleton<GoodsBatchUseView>.Instance.OpenView();
					Singleton<GoodsBatchUseView>.Instance.SetGoodsInfo(this.cureentGoods);
				}
			}
			else
			{
				this.onUseClicked(null);
			}
		}

		/// <summary>
		/// 打开拍卖面板
		/// </summary>
		private void OpenAuctionView(GameObject go)
		{
			Singleton<AuctionSellTipsView>.Instance.Open(cureentGoods.goodsId,cureentGoods.id,cureentGoods, AuctionMode.Opr.On);
		}

		/// <summary>
		/// 回收
		/// </summary>
		private void OnRecycling(GameObject go)
		{
			if (Singleton<GoodsMode>.Instance.skillCanDestory(cureentGoods))
			{
				List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();
				PCustomDataType.PKeyValue item = new PCustomDataType.PKeyValue();
				item.key = cureentGoods.id;
				item.val = 1;
				list.Add(item);

				Singleton<SkillDestoryControl>.Instance.Sen_164_2(list);
			}
			else
			{
				MessageManager.Show("技能等级还没满级，不能熔炼", MessageManager.ShowType.NORMAL);
			}
		}

		/// <summary>
		/// 使用道具
		/// </summary>
		/// <param name="go">Go.</param>
		private void onUseClicked(GameObject go)
		{
			Singleton<GoodsMode>.Instance.UseGoods(cureentGoods, currentUseCount,CanMerge,combimeGoodId,btnUse,() => {CloseView();});
		}

		/// <summary>
		/// 点击使用查看弹框
		/// </summary>
		/// <param name="go">Go.</param>
		private void showOutput(GameObject go)
		{
			Singleton<GoodsGuideToGetView>.Instance.OpenTheView(cureentGoods.goodsId);
		}

		/// <summary>
		/// 道具展示
		/// </summary>
		/// <param name="go">Go.</param>
		private void onShowClicked(GameObject go)
		{
			string name = ColorUtils.GetEquipColor(sysItemVo.color, sysItemVo.name + "*" + cureentGoods.count);
			string content = string.Format(LanguageManager.GetWord("GoodsDetailView_2100"), "SHOWITEM", cureentGoods.goodsId, cureentGoods.count, name);
			if(MeVo.instance.guildId!=0)
			{
				ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("TrumpInfoView_1700"),
				    LanguageManager.GetWord("TrumpInfoView_1800"), () => 
				    {
					    Singleton<ChatMode>.Instance.SendPublicMsg(ChannelConst.World, content);
				    }, LanguageManager.GetWord("TrumpInfoView_1900"), () => 
				    {
					    Singleton<ChatMode>.Instance.SendPublicMsg((byte)ChatType.GUILD, content);
					    }, LanguageManager.GetWord("TrumpInfoView_1800"));
			}
			else
			{
				Singleton<ChatMode>.Instance.SendPublicMsg(ChannelConst.World, content);
			}
		}

		/// <summary>
		/// 跳转合成
		/// </summary>
		private void OncompoundClisked(GameObject go)
		{

			Singleton<GoodsView>.Instance.SkipCompound();
			CloseView();
		}

		/// <summary>
		/// 点击回收道具
		/// </summary>
		/// <param name="go">Go.</param>
		private void onSellClicked(GameObject go)
		{
			// 预览相关

			if(isShowPreview)
			{
				Singleton<GiftBagPreviewView>.Instance.OpenView(cureentGoods.goodsId);
				return;
			}

			// 预览相关
			if(isDisPlay)
			{
				return;
			}
			// 回收
			Singleton<GoodsSellView>.Instance.OpenView();
		}
		
		/// <summary>
		/// Call this instead of the base OpenView. It must cache the goods, its item config, its
		/// source list and the auction flag before base.OpenView runs, because HandleAfterOpenView
		/// reads them. A null goods falls back to the item selected in GoodsView.
		/// </summary>
		public void OpenView(PCustomDataType.PGoods goods=null, bool isGuideCompound = false, bool isNoBag = false,bool showAccess=true)
		{
            this.showAccess = showAccess;
			this.isNoBag = isNoBag;
			this.isGuideCompound = isGuideCompound;
			if (goods == null )
			{
				isMoveUI = false;
				cureentGoods = Singleton<GoodsView>.Instance.currentGoods;
			}
			else
			{
				isMoveUI = true;
				cureentGoods = goods;
			}
			// canAuction is a unix timestamp. The item can still be auctioned only while that
			// moment is later than the current server time.
			canAuction = (cureentGoods != null && (long)cureentGoods.canAuction-ServerTime.Instance.Timestamp>0);

			sysItemVo=BaseDataMgr.instance.GetDataById<SysItemVo>(cureentGoods.goodsId);
			voList = GetGoodsData(cureentGoods.goodsId);
			OutPutGoodsid = cureentGoods.goodsId;
			base.OpenView();
		}
		
		/// <summary>
		/// The order matters here. showGoodsDetail must set the buttons and counts before
		/// UpdateAuctionTime, which may rebuild them when the auction window has passed. The scroll
		/// view is reset and the table repositioned only after every section has been toggled, so
		/// the layout matches what is shown.
		/// </summary>
		protected override void HandleAfterOpenView()
		{
			ExtendUtils.SetActive_EX(access, showAccess);
			
			// The panel is placed further right when the item image is shown beside it. Explicitly
			// opened goods sit at y 0; goods opened from the bag selection sit at y 40.
			if (isMoveUI)
			{
				if(Singleton<GoodsMode>.Instance.IsShowImage(sysItemVo))
				{
					gameObject.transform.localPosition = new Vector3(290, 0);
                    ImageView.Show(sysItemVo);
				}
				else
				{
					gameObject.transform.localPosition = new Vector3(200, 0);
                    ImageView.Hide();
				}
			}
			else 
			{
				if(Singleton<GoodsMode>.Instance.IsShowImage(sysItemVo))
				{
                    gameObject.transform.localPosition = new Vector3(250, 40);
                    ImageView.Show(sysItemVo);
				}
				else
				{
                    gameObject.transform.localPosition = new Vector3(100, 40);
                    ImageView.Hide();
				}
			}
			ExtendUtils.SetActive_EX(mergeCostObj, false);
			ExtendUtils.SetActive_EX(go_lblMerge, false);
			showGoodsDetail(cureentGoods);
			UpdateAuctionTime();
			ShowThisView();
			updateUseInfo();

			ExtendUtils._Reset_(sv_);
			tab_.Reposition();

			UpdateItemFloorAndBox();
		}

		/// <summary>
		/// Only for type 18 with subtype 29 or 30. It shows "current use: cur/num" for the four
		/// wing and mount items, where cur is the trait already raised and num is its cap. Any
		/// other item of those subtypes keeps 0/0. Other types hide both info sections.
		/// </summary>
		private void updateUseInfo()
		{
			if(sysItemVo.type==18&&(sysItemVo.subtype==29||sysItemVo.subtype==30))//是否显示翅膀和坐骑当前属性
			{
				go_UseInfo.SetActive(true);
				int num=0;
				uint cur=0;
				string color=string.Empty;
				if(sysItemVo.id==100302)//翅膀天赋
				{
					WingInfoMsg_51_1 msg=Singleton<WingMode>.Instance.winginfo;
					SysWingGrowVo winggrow=WingMode.CurSysGrow;
					num=winggrow.aptitude_max[1];
					cur=msg.talent;
					color = cur<num? "[00cc2d]":"[DB0606]";
				}
				else if(sysItemVo.id==100303)//翅膀成长
				{
					WingInfoMsg_51_1 msg=Singleton<WingMode>.Instance.winginfo;
					SysWingGrowVo winggrow=WingMode.CurSysGrow;
					num=Singleton<WingMode>.Instance.GetMaxCZ();
					cur=msg.grow;
					color = cur<num? "[00cc2d]":"[DB0606]";
				}
				else if(sysItemVo.id==100403)//坐骑天赋
				{
					MountInfoMsg_68_1 mountinfo=Singleton<MountMode>.Instance.m_CurMountInfo;
					// The mount cap comes from the growth row whose level equals the current
					// mount's level, and talent uses element 1 of its aptitude_max.
					SysMountGrow MountGrow = Singleton<MountMode>.Instance.mountDic.Find(o => o.level == mountinfo.level);
					num=MountGrow.aptitude_max[1];
					cur=Singleton<MountMode>.Instance.m_CurMountInfo.talent;
					color = cur<num? "[00cc2d]":"[DB0606]";
				}
				else if(sysItemVo.id==100404)//坐骑成长
				{
					MountInfoMsg_68_1 mountinfo=Singleton<MountMode>.Instance.m_CurMountInfo;
					SysMountGrow MountGrow = Singleton<MountMode>.Instance.mountDic.Find(o => o.level == mountinfo.level);
					num=Singleton<MountMode>.Instance.GetMaxCZ();
					cur=Singleton<MountMode>.Instance.m_CurMountInfo.grow;
					color = cur<num? "[00cc2d]":"[DB0606]";
				}
				NGUITools.FindInChild<UILabel>(go_UseInfo, "lab_useInfo").text="当前使用："+cur+"/"+num;
				UpdateUseAttrInfo();
			}
			else
			{
				go_UseInfo.SetActive(false);
				go_Attr.SetActive(false);
			}
		}

		/// <summary>
		/// Lists each special attribute as a name in one label and a value with its bonus in a
		/// second label, line by line. The bonus comes from pkv[0] when its key equals this item's
		/// id and from pkv[1] otherwise, so one attribute table serves both the talent item and the
		/// growth item.
		/// </summary>
		private void UpdateUseAttrInfo()
		{
			Dictionary<int,ItemSAttr> sattrs=new Dictionary<int,ItemSAttr>();
			if(sysItemVo.id==100302||sysItemVo.id == 100303)
			{
				sattrs=Singleton<WingMode>.Instance.GetItemSAttr();
			}
			else if(sysItemVo.id==100403||sysItemVo.id == 100404)
			{
				sattrs=Singleton<MountMode>.Instance.GetItemSAttr();
			}
			
			string attr=string.Empty;
			string add=string.Empty;
			foreach(var pair in sattrs)
			{
				attr+=string.Format("[bea98e]{0}\n", global::Assets.Scripts.com.game.consts.PlayerConst.getPropertyNameById((global::Assets.Scripts.com.game.consts.PropertyConst)pair.Key));
				// The leading spaces push the values past the name column, because the two labels
				// overlap.
				add+=string.Format("                         [ffffff]{0}[129f31](+{1})\n",pair.Value.value,sysItemVo.id==pair.Value.pkv[0].key?pair.Value.pkv[0].val:pair.Value.pkv[1].val);
			}
			NGUITools.FindInChild<UILabel>(go_Attr, "attr").text=attr;
			NGUITools.FindInChild<UILabel>(go_Attr, "add").text=add;
		}

		/// <summary>
		/// Picks the floor and frame sprites and a tips effect from the item color. The effect
		/// loads asynchronously, so the callback may run after the panel is gone.
		/// </summary>
		private void UpdateItemFloorAndBox()
		{
			Bg_Floor.spriteName = GoodsConst.GetTipsFloor(sysItemVo.color);
			Bg_Box.spriteName = GoodsConst.GetTipsBox(sysItemVo.color);

			global::com.game.module.effect.EffectMgr.Instance.CreateUIEffect(GoodsConst.GetTipsEffectId(sysItemVo.color).ToString(), Vector3.zero, null, false, delegate(GameObject obj)
			{
				var depth = NGUITools.AddMissingComponent<EffectDepth>(obj.gameObject);
				TipsEffect = obj.GetComponent<EffectControler>();

				if (!Bg_Floor)//超边界时，Bg_Floor 被隐藏，然后执行回调，此时Bg_Floor==null，且有残留引用
				{
					TipsEffect.Clear();
					return;
				}
				// The depth layer draws the effect over Bg_Floor. Parenting it there keeps it at a
				// fixed offset from the floor sprite.
				depth.AddLayer(Bg_Floor, "TopUI");

				TipsEffect.gameObject.transform.parent = Bg_Floor.transform;
				TipsEffect.gameObject.transform.localPosition = new Vector3(-120, -37, 0);
				TipsEffect.gameObject.transform.localScale = Vector3.one;
			},false,false,false,global::Priority.UIObj);
		}

		/// <summary>
		/// Resets the use and merge state, and GoodsMode's mergeGoodsId, so the next item opened
		/// does not inherit this one's counts or merge target.
		/// </summary>
		protected override void HandleBeforeCloseView()
		{
			currentUseCount = 1;
			curCanUseMaxCount = 1;
			combimeGoodId = 0;
			isMoveUI = false;
			Singleton<GoodsMode>.Instance.mergeGoodsId = 0;
		
		
		}
		
		/// <summary>
		/// 物品详情框显示
		/// </summary>
		/// <param name="goods"></param>
		public void showGoodsDetail(PCustomDataType.PGoods goods)
		{
			combimeGoodId = 0;
			currentUseCount = 1;
			curCanUseMaxCount = 1;
			_IsMerge = false;
			NGUITools.SetActive(this.bind,false);
			
			ItemSpriteExt.SetItemIcon(ItemIcon, sysItemVo.icon);
			lblGoodsName.text = ColorUtils.GetGoodsColorName(this.sysItemVo);
			lblGoodsType.text = sysItemVo.type == (byte)BagConst.GoodsType.Packs ? "礼包" : "道具";
			lblGoodsLvL.text = sysItemVo.lvl + "级";
			
			string tipString = string.Empty;
			bool isExpire = false;
			// Type 30 or items with a time limit show an expiry line. It is green when more than
			// 24 hours remain: with now at 1000 and expire at 90000, 1000 + 86400 - 90000 < 0, so
			// green. Once the expiry time has passed, an extra expired note is added.
			if(sysItemVo.type == 30 || sysItemVo.time_type>0)
			{
				tipString = sysItemVo.desc;
				if(sysItemVo.subtype == 2 && GoodsConst.isExpire(goods))
				{
					tipString += "";
					isExpire = true;
				}
				else
				{
					var isGreen=ServerTime.Instance.Timestamp + 24 * 3600  -goods.expire<0;
					string str = isGreen ? "[00cc2d]{0}[-]" : "[DB0606]{0}[-]";
					tipString += string.Format(str,LanguageManager.GetWord("GoodsDetailView_1000") + TimeUtil.GetTimeYyyymmddHhmmss(goods.expire));
					
					if(ServerTime.Instance.Timestamp > goods.expire)
					{
						tipString += LanguageManager.GetWord("GoodsDetailView_1800");
					}
				}
			}
			else
			{
				tipString = sysItemVo.desc;
			}
			
			// 预览相关
			isDisPlay = sysItemVo.display.Length > 1;
			if(isDisPlay)
			{
				disPlayId = (uint)StringUtils.GetStringToInt(sysItemVo.display)[0];
			}
			
			isShowPreview = GoodsConst.isShowPreview(goods.goodsId);
			
			lblUseTip.text = tipString;
			btnSell.SetActive((sysItemVo.can_sell || isShowPreview || isDisPlay) && !isNoBag);
			if (sysItemVo.can_sell)
			{
				btnSell.label.text = LanguageManager.GetWord("GoodsDetailView_1900");
			}
			else if (isShowPreview || isDisPlay)
			{
				btnSell.label.text = LanguageManager.GetWord("GoodsDetailView_2000");
			}
			
			ShowGoodsAttr(); //根据配置显示物品属性
			
			ExtendUtils.SetActive_EX(go_fare, false);
			// need_goods is checked by string length first, then parsed. A leading 900001 means a
			// currency cost whose amount is ns[1]. The fare line shows that amount in green when
			// MeVo.diamond covers it and in red when it does not.
			if (sysItemVo.need_goods.Length > 2)
			{
				var ns = StringUtils.GetStringToInt(sysItemVo.need_goods);
				if (ns.Length >= 2&&ns[0]==900001)
				{
					ExtendUtils.SetActive_EX(go_fare, true);
					if (MeVo.instance.diamond >= ns[1])
					{
						labfare.text = string.Format("{1}开启宝箱需要[6cd000]{0}[-]贝利", ns[1], "[9d7354]");
					}
					else{
						labfare.text = string.Format("{1}开启宝箱需要{0}贝利", (ns[1].ToString()).RedText(), "[9d7354]");
					}
				}
			}
			btnShow.SetActive(!isNoBag);
			
			bool isGreenOrBlue = false;
			// Expired items skip the merge check, so they keep the use limits set below.
			if (!isExpire)
			{
				isGreenOrBlue = CheckIsMerge(goods);
			}
			
			btnUse.isEnabled = true;
			// Gift packs other than subtype 9 are limited by max_use and the stack size, then by
			// every cost in need_goods. With the 900001 currency cost, the limit is diamond
			// divided by the price. Other costs are (item id, amount) pairs: with max_use 10 and a
			// cost of 3 of an item the bag holds 7 of, 7 / 3 = 2 packs. When nothing can be paid,
			// the use button is disabled.
			if(sysItemVo.type == (int)BagConst.GoodsType.Packs && sysItemVo.subtype != 9)
			{
				curCanUseMaxCount = Math.Min((int)sysItemVo.max_use,goods.count);
				currentUseCount = curCanUseMaxCount;
				if (sysItemVo.need_goods.Length > 2)
				{
					var ns = StringUtils.GetStringToInt(sysItemVo.need_goods);
					if(ns[0]==900001)
					{
						curCanUseMaxCount = Math.Min(curCanUseMaxCount,(int)MeVo.instance.diamond/ns[1]);
						currentUseCount = curCanUseMaxCount;
					}
					else
					{
						for (int i = 0; i < ns.Length; i+=2)
						{
							var bag_yb_goods_count = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)ns[i],-1)/(uint)ns[i+1];
							curCanUseMaxCount = (int)Math.Min(curCanUseMaxCount,bag_yb_goods_count);
							currentUseCount = curCanUseMaxCount;
						}
					}
				}
				btnUse.isEnabled = curCanUseMaxCount > 0;
			}
			else if(sysItemVo.type == 6 && sysItemVo.subtype == 19)
			{
				curCanUseMaxCount = Math.Min((int)sysItemVo.max_use,goods.count);
				currentUseCount = curCanUseMaxCount;
			}
			// Merge items and capped gift packs keep the limits worked out above.
			if(_IsMerge || (sysItemVo.type == (int)BagConst.GoodsType.Packs && sysItemVo.subtype != 9))
			{
				
			}
			else
			{
				// When CheckIsMerge did not run or returned early, this sets the limit for items
				// other than the gift types capped above. A max_use of 0 means no cap, so the whole stack is the limit: max_use 5
				// with 12 owned gives 5, max_use 0 gives 12.
				curCanUseMaxCount = sysItemVo.max_use!=0? Math.Min((int)sysItemVo.max_use,goods.count) : goods.count;
				currentUseCount = curCanUseMaxCount;
			}
			
			// While the item can still be auctioned, the use button gives way to the auction
			// button. Recycling needs open-feature 550 to be unlocked and a furnace config row for
			// the item.
			btnUse.SetActive((sysItemVo.can_use) && !canAuction && !isNoBag);
			btn_auction.SetActive(canAuction);
			btn_recycling.SetActive(OpenLevelLimitManager.CheckOpenState(550) && !isNoBag && BaseDataMgr.instance.GetDataById<SysFurnaceItem>(cureentGoods.goodsId) != null && !canAuction);
			
			// cost 0 hides the compound button and the CAN value shows it. Any other cost value
			// leaves it as it was from the previous item.
			if (sysItemVo.cost == 0 || isNoBag)
			{
				btnCompound.SetActive(false);
			} 
			else if (sysItemVo.cost==(int)GoodsConst.CanAlchemy.CAN)
			{
				btnCompound.SetActive(true);
			}

		
			// The action buttons share one grid, so it must be repositioned after their visibility
			// changes.
			btnparent.Reposition();
		}

		/// <summary>
		/// 根据tips表里面的tips来显示物品属性
		/// </summary>
		private void ShowGoodsAttr()
		{
			SysItemTips sysItemTips=BaseDataMgr.instance.GetDataById<SysItemTips>(cureentGoods.goodsId);
			int index=0;
			
			if(sysItemTips!=null&&sysItemTips.tips!=null)
			{
				string tips=sysItemTips.tips;
				
				string[] tipslist=tips.Split('#');//按#拆分一条件数据（info|2）
				
				if(tipslist != null) 
				{
					foreach(string info in tipslist) 
					{
						if(string.IsNullOrEmpty(info))
						{
							continue;
						}
						string[] infotype=info.Split('|');
						
						if(infotype != null && infotype.Length==2) 
						{
							Transform cell_go;
							if(index<tab_attr.transform.childCount)
							{
								cell_go=tab_attr.transform.GetChild(index);
								cell_go.gameObject.SetActive_EX(true);
							}
							else
							{
								GameObject go=GameObject.Instantiate(temp_attr);
								cell_go=go.transform;
								UtilsHelper.AddChild(tab_attr.transform,cell_go);
							}
							index++;
							cell_go.transform.localPosition=new Vector3(16,0,0);
							NGUITools.FindInChild<UILabel>(cell_go.gameObject,"lab_attrK").text=string.Format("[E49E7C]{0}",infotype[0]);
							// Config text stores line breaks as a backslash followed by n, and
							// this turns them into real newlines.
							NGUITools.FindInChild<UILabel>(cell_go.gameObject,"lab_attrV").text=string.Format("{0}",infotype[1].Replace("\\n","\n"));

							var grid=NGUITools.FindInChild<UIGrid>(cell_go.gameObject,"grid_");
							grid.transform.localPosition=new Vector3(-90,-40,0);
							if(sysItemTips.show.Length>=index)
							{
								ShowItem(grid,sysItemTips.show[index-1]);
							}
							else
							{
								ShowItem(grid,null);
							}
						}
					}
				}
			}
			// 隐藏多余
			for (int i = index, imax = tab_attr.transform.childCount; i < imax; )
			{
				var child = tab_attr.transform.GetChild(imax = imax - 1);
				ExtendUtils.SetActive_EX(child.gameObject, false);
			}
			tab_attr.padding.y = 3;
			tab_attr.Reposition();
		}

		/// <summary>
		/// Each entry is {goods id, count} shown in an ItemContainer. Cells are reused first; new
		/// ones are 56x56 widgets that can drag the scroll view. A null list hides every cell.
		/// </summary>
		private void ShowItem(UIGrid grid, uint[][] items)
		{
			int index = 0;
			if (items != null)
			{
				foreach (var item in items)
				{
					Transform cell_go=null;
					if(index<grid.transform.childCount)
					{
						cell_go=grid.transform.GetChild(index);
						cell_go.gameObject.SetActive_EX(true);
					}
					else
					{
						GameObject go = new GameObject();
						
						UIWidget uiWidget=go.AddComponent<UIWidget>();
						uiWidget.width=56;
						uiWidget.height=56;
						uiWidget.depth=5;
						
						cell_go=go.transform;
						UtilsHelper.AddChild(grid.transform,cell_go);
						NGUITools.AddMissingComponent<UIDragScrollView>(go);
					}
					index++;
					var itemContainer = NGUITools.AddMissingComponent<ItemContainer>(cell_go.gameObject);
					itemContainer.initContainer();
					itemContainer.setGoods(item[0]);
					itemContainer.setItemCount(item[1]);
					itemContainer.SetBind(0);
					itemContainer.updateGoodsSprite();
					itemContainer.transform.localScale=Vector3.one*0.8f;
				}
			}
			//隐藏多余
			for (int i = index, imax = grid.transform.childCount; i < imax; )
			{
				var child = grid.transform.GetChild(imax = imax - 1);
				ExtendUtils.SetActive_EX(child.gameObject, false);
			}
			grid.Reposition();
		}
		
		/// <summary>
		/// 检查是否要显示合成按钮（点击的项是否1级，这个物品有没合成公式）
		/// </summary>
		private bool CheckIsMerge(PCustomDataType.PGoods goods)
		{
			uint goodsId = goods.goodsId;
			if(sysItemVo.cost != (int)GoodsConst.CanAlchemy.CAN)
				return false;
			
			// 背包里Item数量
			uint totalItemCount=Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId,goods.bind);
			int itemcount = 0;
			string str = string.Empty;
			if(sysItemVo.type == 20 && sysItemVo.subtype == 1)//觉醒公式特殊处理
			{
				var formulas= StringUtils.GetArrayStringToInt(sysItemVo.formula);
				combimeGoodId = (uint)sysItemVo.id;
				itemcount = formulas[1];
				SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo((uint)formulas[0]);
				str = ColorUtils.GetEquipColor(equipVo.color, equipVo.name);
				combimeOneCost = (uint)formulas[2];
			}
			else
			{
				if(!BaseDataMgr.instance.getCompositeRelations().ContainsKey(goodsId))
					return false;

				combimeGoodId = BaseDataMgr.instance.getCompositeRelations()[goodsId];
				if(combimeGoodId ==0)
				{
					return false;
				}
				SysItemVo targetVo = BaseDataMgr.instance.getGoodsVo(combimeGoodId);
				var formulas=StringUtils.GetArrayStringToInt(targetVo.formula);// 合成公式
				itemcount = formulas[1];
				str=ColorUtils.GetEquipColor(targetVo.color, targetVo.name);
				if(sysItemVo.type == 20 && sysItemVo.subtype == 3)
				{
					combimeOneCost = 0;//宝石特殊处理
				}
				else
				{
					combimeOneCost = (uint)formulas[2];
				}
			}
			// The number of merges is the whole number of complete sets in the bag: 25 owned with
			// 3 needed per merge gives 8.
			curCanUseMaxCount = (int)(totalItemCount / itemcount);	// 最大可合成次数
			currentUseCount = Math.Max(0, curCanUseMaxCount);
			
			//宝石特殊处理
			if(sysItemVo.type == 20 && sysItemVo.subtype == 3)
			{
				if(totalItemCount > itemcount)
				{
					Dictionary<uint, uint> propMergeCost = BaseDataMgr.instance.getCompositeRelations();
					uint nextItemId = propMergeCost.ContainsKey((uint)sysItemVo.id)?propMergeCost[(uint)sysItemVo.id]:0;
					curCanUseMaxCount=1;
					currentUseCount=1;
				}
			}

			CanMerge = curCanUseMaxCount > 0;
			_IsMerge=true;
			return true;
		}

		/// <summary>
		/// Awakening items close this view and open equipment tips for the target in formula[0].
		/// Type 20 subtype 2 parses the item's other field and closes every view when it is
		/// positive.
		/// </summary>
		private void showSubTips(GameObject go)
		{
			var temp=cureentGoods;
			uint onGoodsId=0;
			if(temp!=null)
			{
				if(sysItemVo.type == 20 && sysItemVo.subtype == 1)
				{
					var formulas = StringUtils.GetArrayStringToInt(sysItemVo.formula);
					onGoodsId = (uint)formulas[0];
					if(onGoodsId>0)
					{
						CloseView();
						Singleton<EquiptTipsView>.Instance.OpenViewById(onGoodsId, EquiptTipsState.NoBtns);
					}
				}
				else if(sysItemVo.type == 20 && sysItemVo.subtype == 2)
					{
					onGoodsId=uint.Parse(sysItemVo.other);
					if(onGoodsId>0)
					{
						ViewManager.CloseAllView();
					}
				}
			}
		}

		/// <summary>
		/// 读取物品数据
		/// </summary>
		/// <returns>The goods data.</returns>
		public List<GuideSourceItemVO> GetGoodsData(uint goodsId)
		{
			List<GuideSourceItemVO> vos = new List<GuideSourceItemVO>();
			SysGuideProduct sys = BaseDataMgr.instance.GetDataById<SysGuideProduct>(goodsId);
			//单独包装数据
			if(sys != null)
			{					
				string guide_to = sys.guide_to;
				int[][] arrInt=StringUtils.GetArrayStringToInt2(guide_to);
				foreach (var vo in arrInt)
				{
					if(vo.Length<2)
						continue;

					GuideSourceItemVO vo1 = new GuideSourceItemVO(vo[0],vo[1]);
					if(vo.Length==3)
					{
						vo1.OtherId = (uint)vo[2];
					}
					else if (vo.Length==5)
						{
						vo1.parm1 = vo[2];
						vo1.parm2 = vo[3];
						vo1.OtherId = (uint)vo[4];
						}
					vos.Add(vo1);
				}
			}
			return vos;
		}
		
		/// <summary>
		/// 计算拍卖倒计时
		/// </summary>
		private void UpdateAuctionTime()
		{
			if (canAuction)
			{
				if ((long)cureentGoods.canAuction-ServerTime.Instance.Timestamp>0)
				{
					AuctionDescGo.SetActive(true);
					AuctionTime.text = TimeUtil.GetTimeDdHhmmss((cureentGoods.canAuction-ServerTime.Instance.Timestamp)) + "\n";
				}
				else
				{
					canAuction = false;
					AuctionDescGo.SetActive(false);
					showGoodsDetail(cureentGoods);
				}
			}
			else
			{
				AuctionDescGo.SetActive(false);
			}
		}

		private bool CanMerge;

		private bool _IsMerge;

		private EffectControler TipsEffect;

		private bool IsOwn ;

		private float timer = 0;

		private byte pagetype;
		
		/// <summary>
		/// Time.time is compared with the last tick, so the countdown refreshes at most once per
		/// second and not every frame.
		/// </summary>
		public override void Update()
		{
			if (Time.time - timer >= 1)
			{
				timer = Time.time;
				UpdateAuctionTime();
				
			}

		}
		
		bool IsOutPutShow=false;

		/// <summary>
		/// Toggles the output panel, sliding it between x -540 and x -170. The finish callback is
		/// added only when the list is empty, so repeated clicks do not stack callbacks.
		/// </summary>
		private void OnOutPut(GameObject go)
		{
			if (!changeFinish)
				return;
			changeFinish = false;
			if (IsOutPutShow)
			{
				if (outputView.onFinished.Count == 0)
					EventDelegate.Add(outputView.onFinished, showOutPutfinish);
				outputView.gameObject.SetActive_EX(true);
				outputView.style = UITweener.Style.Once;
				outputView.from = new Vector3(-170, 0, 0);
				outputView.to = new Vector3(-540, 0, 0);
				outputView.Begin();
				IsOutPutShow = false;
			}
			else
			{
				if (outputView.onFinished.Count == 0)
					EventDelegate.Add(outputView.onFinished, showOutPutfinish);
				outputView.gameObject.SetActive_EX(true);
				outputView.style = UITweener.Style.Once;
				outputView.from = new Vector3(-540, 0, 0);
				outputView.to = new Vector3(-170, 0, 0);
				outputView.Begin();
				IsOutPutShow = true;
			}
		}

		private void showOutPutfinish()
		{
			changeFinish = true;
		}

		/// <summary>
		/// Adds one cloned button per source entry, skipping id 1000. Each button is named after
		/// its entry id so OnBTNClick can find the entry again. Entries above the player's level
		/// are disabled and show the level they unlock at. The same names are joined with newlines
		/// into the tips label.
		/// </summary>
		private void ShowThisView()
		{
			string tipString = string.Empty;
			int index = 0;
			foreach (var vo in voList)
			{
				int id = (int)vo.id;
				SysGuideLimitVo GuideLimitVo=BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(vo.id);
				if(id == 1000)//这个id的道具是本地跳转
				{
					continue;
				}
				
				int page = vo.parm1;
				int BtnType = vo.parm2;
				GameObject go = NGUITools.AddChild(OutPutGrid.gameObject, OutPutMode);
				go.SetActive(true);
				if (vo.parm1 == 1 && vo.id == 446)
				{
					NGUITools.FindInChild<UILabel>(go, "lblUse").text = "特惠礼包";
					tipString += "特惠礼包" + (index == voList.Count - 1 ? string.Empty : "\n");
				}
				else
				{
					NGUITools.FindInChild<UILabel>(go, "lblUse").text = GuideLimitVo.name;
					tipString += GuideLimitVo.name + (index == voList.Count - 1 ? string.Empty : "\n");
				}
				Button go_btn = NGUITools.FindInChild<Button>(go, null);
				go_btn.name = vo.id.ToString();
				if (GuideLimitVo.lvl > MeVo.instance.Level)
				{
					go_btn.isEnabled = false;
					NGUITools.FindInChild<UILabel>(go, "disable/name").text = GuideLimitVo.name;
					NGUITools.FindInChild<UILabel>(go, "disable/desc").text = string.Format("({0}级开启)", GuideLimitVo.lvl);
				}
				else
				{
					go_btn.onClick = OnBTNClick;
				}
				index++;
			}

			if (tipString == string.Empty)
			{
				go_lblTips.SetActive(false);
			}
			else
			{
				go_lblTips.SetActive(true);
				lblTips.text = tipString;
			}

			outputNone.SetActive(tipString == string.Empty);
			// The default background fits 4 entries; each extra one adds 30 px, so 6 entries give
			// (6 - 4) * 30 + 180 = 240.
			if (index > 4)
				NGUITools.FindInChild<UISprite>(outputView.gameObject, "bg").SetDimensions(240, (index - 4) * 30 + 180);
		}

		/// <summary>
		/// Finds the clicked entry by parsing the button name. If the entry is a closed activity,
		/// it stops with a message. Guide type 2 changes the map scene, id 451 opens the bag
		/// destroy page, and the rest open the goods guide panel with OpenBuyItemView as its
		/// callback. The view closes after any of these.
		/// </summary>
		private void OnBTNClick(GameObject obj)
		{
			GuideSourceItemVO vo = voList.Find(o => o.id == int.Parse(obj.name));

			PCustomDataType.PActivityStatus activityInfo = Singleton<ExperienceMode>.Instance.activityList.Find(o => o.actId == vo.id);
			if (activityInfo != null && !ExperienceMode.CheckTime((int)activityInfo.actId))
			{
				MessageManager.Show("活动未开启");
				return;
			}
			pagetype = (byte)vo.parm1;
			//跳转到地图场景
			SysGuideLimitVo GuideLimitVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(vo.id);
			if(GuideLimitVo.type == 2)
			{
				Singleton<MapMode>.Instance.changeScene(GuideLimitVo.jump_id);
			}
			else
			{
				if(vo.id == 10000)
				{
					MessageManager.Show("请关注运营活动");
					return;
				}
			
				if (vo.id == 451)//是否是分解
				{
					Singleton<GoodsView>.Instance.OpenViewWithParam(Com.Game.Module.Role.GoodsView.BagSubPageType.Destroy,0,0);
				}
				else
				{
					// A positive OtherId on the entry replaces the item to buy. Otherwise the last
					// value is kept, which is the shown item after OpenView.
					OutPutGoodsid = vo.OtherId>0? vo.OtherId:OutPutGoodsid;
					Singleton<CommonMode>.Instance.OpenGoodsGuidePanel((int)vo.id, OpenBuyItemView, OutPutGoodsid, vo);
				}
			}
			
			CloseView();
		}

		/// <summary>
		/// Uses the page type and goods id saved by OnBTNClick to find a limited mall entry, and
		/// opens the buy view only if one exists.
		/// </summary>
		public void OpenBuyItemView()
		{
			PCustomDataType.PLimitGoods limitGoods = Singleton<MallMode>.Instance.GetPLimitgoods(pagetype, OutPutGoodsid);

			if (limitGoods !=null)
			{
				Singleton<MallPuyView>.Instance.OpenView(limitGoods, pagetype);
			}
		}
	}
}
