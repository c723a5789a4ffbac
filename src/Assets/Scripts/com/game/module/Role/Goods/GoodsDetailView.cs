/*
 * Shows the tooltip panel for one bag item and wires its action buttons to other modules. OpenView
 * stores the item and the caller's flags, loads the item's SysItemVo and its list of obtain
 * sources, then HandleAfterOpenView positions the panel and fills it in a fixed order: detail
 * labels and buttons, auction countdown, source list, wing/mount use stats, then layout and the
 * color frame. Fields such as currentUseCount, curCanUseMaxCount, combimeGoodId and CanMerge are
 * computed during that refresh and read by the use handler, and HandleBeforeCloseView resets them.
 * Update reruns the auction countdown once per second, and a sliding side panel lists the sources,
 * whose buttons jump to scenes, shops or other views.
 */
using com.game.data;
using com.game.manager;
using com.game.utils;
using Proto;
using UnityEngine;
using System.Collections.Generic;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.module.effect;
using com.game.consts;
using com.game;
using Com.Game;
using com.game.module.Experience;
using Com.Game.Module.Role;
using Com.Game.Module.Skill;
using com.game.vo;
using com.game.module.Mall;
using Com.Game.Module.Tips;
using com.game.module.test;
using com.game.module.map;
using com.game.module.SystemData;
using System;
using Assets.Scripts.com.game.module;
using Com.Game.Module.Chat;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using Assets.Scripts.com.game.module.Preview;
using Assets.Scripts.com.game.module.effect;
using Assets.Scripts.com.game.module.Auction;
using Object = UnityEngine.Object;
using Assets.Scripts.com.game.module.Role.Goods;
using XLua;

namespace Assets.Scripts.com.game.module.Role.Goods
{
    [Hotfix(HotfixFlag.Stateless)]
    public class GoodsDetailView : BaseView<GoodsDetailView>
    {
        public override string url
        {
            get { return "UI/Bag/GoodsDetailView.assetbundle"; }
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
        

        private UISprite Bg_Floor;
        private UISprite Bg_Box;
        private Button closeButton;
        private UILabel lblGoodsName;
        private UILabel lblGoodsType;
        private UILabel lblGoodsLvL;
        private UILabel lblUseTip;
        private UILabel labfare;

        public UILabel lblUse;
        private UILabel lblSell;
        private UILabel lblMergeCost;
        private UILabel lblMerge;
        public Button btnUse;
        private Button btnSell;
        private Button btnShow;
        private Button btnCompound;
        private Button btn_output;
        private GameObject access;
        private Button btn_auction;
        private Button btn_recycling; //回收功能按钮
        private UIGrid btnparent;

        private GameObject mergeCostObj;
        private ItemContainer iconContainer;
        private UISprite ItemIcon;
        private UISprite background; // tips的背景
        /// <summary>
        /// Target id for a merge, set by CheckIsMerge and passed to UseGoods. It is reset to 0 at
        /// the start of every detail refresh and on close, so a stale merge target never carries
        /// over to the next item.
        /// </summary>
        private UInt32 combimeGoodId = 0;
        private uint combimeOneCost = 0;
        private uint disPlayId = 0;
        /// <summary>
        /// Quantity the use button submits. showGoodsDetail and CheckIsMerge set it to the largest
        /// allowed count, and OpenUseView forces it to 1 on single-use paths.
        /// </summary>
        public int currentUseCount = 1;
        private int curCanUseMaxCount = 1;   //当前可以使用的最大数量，小于等于道具上限和背包数量的最小值

        private bool isShowPreview = false;
        private bool isDisPlay = false;

        private GameObject arrow;
        private bool isGuideCompound = false;
        private UILabel lblTips;
        private UILabel bind;

        /// <summary>
        /// True while the item's canAuction timestamp is still in the future. It hides the use and
        /// recycling buttons, shows the auction button, and is cleared by UpdateAuctionTime once
        /// the window passes.
        /// </summary>
        private bool canAuction = false;
        private GameObject AuctionDescGo = null;
        private UILabel AuctionTime = null;

        private GameObject outputNone = null;  //透视功能背景界面
        private UIGrid OutPutGrid = null;   //透视功能背景界面
        private GameObject OutPutMode = null;   //透视功能背景界面
        /// <summary>
        /// Item id used by the source panel. It starts as the current goods id, OnBTNClick may
        /// replace it with a source's OtherId, and OpenBuyItemView reads it afterwards.
        /// </summary>
        private uint OutPutGoodsid = 0;
        /// <summary>
        /// Guards the source panel's slide tween. OnOutPut clears it and the tween's onFinished
        /// callback sets it again, so clicks during a slide are ignored.
        /// </summary>
        private bool changeFinish = true;
        private GameObject go_output = null; //透视功能节点操作
        private TweenPosition outputView = null; //透视功能两级界面部分
        private Button btn_OutPut; //透视功能图标     
        private UIScrollView sv_;
        private UITable tab_;
        private GameObject temp_attr;
        private UITable tab_attr;

        private GameObject go_fare; //出售
        private GameObject go_lblMerge; //合成    
        private GameObject go_lblTips; //获取方式
        private GameObject go_UseInfo; //使用相关
        private GameObject go_Attr; //属性相关

        private GoodsDetailImageView ImageView; //图片显示部分

        private bool isNoBag = false;
        /// <summary>
        /// Item shown by the panel, assigned in OpenView either from the caller or from GoodsView's
        /// current selection.
        /// </summary>
        public PCustomDataType.PGoods cureentGoods;
        /// <summary>
        /// Obtain sources parsed from the item's SysGuideProduct row by GetGoodsData. ShowThisView
        /// builds buttons from it, and OnBTNClick finds entries by id.
        /// </summary>
        private List<GuideSourceItemVO> voList = new List<GuideSourceItemVO>();
        private SysItemVo sysItemVo;
        /// <summary>
        /// True when OpenView was given an explicit item. HandleAfterOpenView uses it to pick
        /// between two sets of panel positions.
        /// </summary>
        private bool isMoveUI;
        private bool isSource = false; //是否显示出处
        private bool showAccess;

        private EffectControler TipsEffect;

        /// <summary>
        /// Looks up every widget by its path in the prefab and attaches the click handlers. The
        /// position set here is only a starting value, because HandleAfterOpenView moves the panel
        /// again on each open: (-215, 0, 0) × 1.5 gives (-322.5, 0, 0).
        /// </summary>
        protected override void Init()
        {
            ImageView = new GoodsDetailImageView();
            ImageView.buildView(FindChild("ImageView"));
            this.transform.localPosition = new Vector3(-215f, 0f, 0f) * 1.5f;
            closeButton = FindInChild<Button>("close");
            if (closeButton != null)
            {
                closeButton.clickDelegate += () => { CloseView(); };}

                Bg_Floor = FindInChild<UISprite>("Floor");
            Bg_Box = FindInChild<UISprite>("Box");
            background = FindInChild<UISprite>("bg");
            lblGoodsName = FindInChild<UILabel>("background/lblGoodsName");
            lblGoodsType = FindInChild<UILabel>("background/lblGoodsType");
            lblGoodsLvL = FindInChild<UILabel>("background/lblGoodsLvL");

            sv_ = FindInChild<UIScrollView>("background/list/sv_");

            tab_ = sv_.gameObject.FindInChild<UITable>("tab_");
            temp_attr = FindChild("background/temp_attr");
            go_UseInfo = tab_.FindChild("go_UseInfo");
            go_Attr = tab_.FindChild("go_Attr");
            tab_attr = tab_.FindInChild<UITable>("tab_attr");

            lblUseTip = tab_.FindInChild<UILabel>("go_desc/lblUseTip");

            go_fare = tab_.FindChild("go_fare"); //出售
            labfare = go_fare.FindInChild<UILabel>("lab_fare");
            go_lblMerge = tab_.FindChild("go_lblMerge"); //合成    
            go_lblTips = tab_.FindChild("lblTips"); //获取方式
            lblTips = go_lblTips.FindInChild<UILabel>("lblTips");

            lblUse = FindInChild<UILabel>("background/Grid/btn_use/lblUse");
            lblSell = FindInChild<UILabel>("background/Grid/btn_sell/lblSell");
            btnUse = FindInChild<Button>("background/Grid/btn_use");
            btnSell = FindInChild<Button>("background/Grid/btn_sell");
            btnShow = FindInChild<Button>("background/Grid/btn_show");
            btn_output = FindInChild<Button>("background/Grid/btn_output");
            access = FindChild("background/Access");
            btnCompound = FindInChild<Button>("background/Grid/btn_compound");
            btn_auction = FindInChild<Button>("background/Grid/btn_auction");
            btn_recycling = FindInChild<Button>("background/Grid/btn_recycling");

            // The Access node's button toggles the sliding source panel, while btn_output in the
            // button grid opens a separate guide view instead.
            access.FindInChild<Button>("btn_OutPut").onClick = OnOutPut;
            //透视功能变量
            go_output = this.FindChild("OutPut");
            outputView = go_output.FindInChild<TweenPosition>("view");
            outputNone = outputView.gameObject.FindChild("none");
            OutPutGrid = outputView.gameObject.FindInChild<UIGrid>("sc_/Grid");
            // Child "0" of the source grid is the row template. It stays inactive, and
            // ShowThisView clones it once for each source row.
            OutPutMode = OutPutGrid.FindChild("0");
            OutPutMode.SetActive(false);
            // The source panel starts hidden. OnOutPut activates it before each slide.
            outputView.gameObject.SetActive_EX(false);
            bind = this.FindInChild<UILabel>("background/bind");
            btnparent = FindInChild<UIGrid>("background/Grid");
            ItemIcon = FindInChild<UISprite>("background/sprite_icon");

            AuctionDescGo = tab_.FindChild("AuctionDesc");
            AuctionTime = AuctionDescGo.FindInChild<UILabel>("time");



            // The merge cost node is found here but only switched off in HandleAfterOpenView.
            mergeCostObj = tab_.FindChild("MergeCost");

            btnUse.onClick = OpenUseView;
            btnSell.onClick = onSellClicked;
            btnShow.onClick = onShowClicked; //分享逻辑
            btnCompound.onClick = OncompoundClisked;
            btn_output.onClick = showOutput;
            btn_auction.onClick = OpenAuctionView;
            btn_recycling.onClick = OnRecycling;
        }

        protected override void AfterInit()
        {
            base.AfterInit();
            // Share and output buttons are switched off once after Init, and the shown code has no
            // path that activates them again.
            this.btnShow.SetActive(false);
            
            this.btn_output.SetActive(false);
        }

        /// <summary>
        /// Chooses how to use the item. For items with show_num == 1, one usable unit triggers an
        /// immediate use of 1, and more than one opens the batch-use view with the item, after
        /// resetting the count to 1. Any other show_num uses the item directly with the
        /// currentUseCount computed by showGoodsDetail.
        /// </summary>
        private void OpenUseView(GameObject go)
        {
            if (sysItemVo.show_num == 1)
            {
                if (curCanUseMaxCount == 1)
                {
                    currentUseCount = 1;
                    onUseClicked(null);
                }
                else
                {
                    currentUseCount = 1;
                    Singleton<GoodsBatchUseView>.Instance.OpenView();
                    Singleton<GoodsBatchUseView>.Instance.SetGoodsInfo(cureentGoods);
                }
            }
            else
            {
                onUseClicked(null);
            }
            
        }

        private void OpenAuctionView(GameObject go)
        {
            // Opens the auction sell dialog with both the template id (goodsId) and the instance
            // id (id) of the item, in the On operation mode.
            Singleton<Assets.Scripts.com.game.module.Auction.AuctionSellTipsView>.Instance.Open(cureentGoods.goodsId, cureentGoods.id, cureentGoods, Assets.Scripts.com.game.module.Auction.AuctionMode.Opr.On);
        }

        /// <summary>
        /// Smelting sends exactly one entry, keyed by the item's instance id with a quantity of 1,
        /// and only when GoodsMode.skillCanDestory approves the item. Otherwise it shows a message
        /// saying the skill level is not yet maxed.
        /// </summary>
        private void OnRecycling(GameObject go)
        {
            if (Singleton<GoodsMode>.Instance.skillCanDestory(cureentGoods))
            {
                List<PCustomDataType.PKeyValue> itemList = new List<PCustomDataType.PKeyValue>();
                PCustomDataType.PKeyValue item = new PCustomDataType.PKeyValue();
                item.key = cureentGoods.id;
                item.val = 1;
                itemList.Add(item);
                Singleton<SkillDestoryControl>.Instance.Sen_164_2(itemList);
            }
            else
            {
                MessageManager.Show("技能等级还没满级，不能熔炼");
            }

        }

        private void onUseClicked(GameObject go)
        {
            // Passes the computed count, the merge flag and the merge target to GoodsMode, along
            // with the use button and a callback that closes this view when GoodsMode invokes it.
            Singleton<GoodsMode>.Instance.UseGoods(cureentGoods, currentUseCount, CanMerge, combimeGoodId, btnUse,()=>{
				CloseView();
			});
        }

        private void showOutput(GameObject go)
        {
            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(cureentGoods.goodsId);
        }

        private void onShowClicked(GameObject go)
        {
            // The link text is "name*count" in the item's color. The language template receives,
            // in order, the marker "SHOWITEM", the goods id, the count and that colored text.
            string colorStr = ColorUtils.GetEquipColor(sysItemVo.color, sysItemVo.name + "*" + cureentGoods.count);
            string content = string.Format(LanguageManager.GetWord("GoodsDetailView_2100"), "SHOWITEM", cureentGoods.goodsId, cureentGoods.count, colorStr);

            // A player in a guild (guildId not 0) gets a two-button confirm dialog that posts to
            // the world or the guild channel. A player without a guild posts to the world channel
            // at once.
            if (MeVo.instance.guildId != 0)
            {
                ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("TrumpInfoView_1700"), LanguageManager.GetWord("TrumpInfoView_1800"), () =>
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

        private void OncompoundClisked(GameObject go)
        {
            // Asks the bag view to switch to its compound page, then closes this tooltip.
            Singleton<GoodsView>.Instance.SkipCompound();
            CloseView();
        }

        /// <summary>
        /// The sell button serves three roles. showGoodsDetail labels it "sell" when can_sell is
        /// set and "preview" for preview or display items. A display-only item that is not a
        /// preview gift does nothing here.
        /// </summary>
        private void onSellClicked(GameObject go)
        {
            if (isShowPreview)
            {
                // 礼包类型道具，且道具特性指向特定礼包时，设置预览按钮
                Singleton<GiftBagPreviewView>.Instance.OpenView(cureentGoods.goodsId);
            }
            else if (!isDisPlay)
            {
                Singleton<GoodsSellView>.Instance.OpenView();
            }

        }

        /// <summary>
        /// Stores the caller's flags and item, then loads the data that the open handlers need. It
        /// must run before base.OpenView because HandleAfterOpenView reads sysItemVo, voList,
        /// canAuction and the flags set here. A null goods falls back to GoodsView's current
        /// selection and keeps the default placement (isMoveUI false).
        /// </summary>
        public void OpenView(PCustomDataType.PGoods goods = null, bool isGuideCompound = false, bool isNoBag = false, bool isSource = false, bool showAccess = true)
        { //isSource为true则只显示出处，为false显示tips
            this.showAccess = showAccess;
            this.isSource = isSource; //只有主角界面打造时显示
            this.isNoBag = isNoBag;
            this.isGuideCompound = isGuideCompound;
            if (goods == null)
            {
                isMoveUI = false;
                cureentGoods = Singleton<GoodsView>.Instance.currentGoods;
            }
            else
            {
                isMoveUI = true;
                cureentGoods = goods;
            }
            // canAuction is positive only while the auction timestamp is later than server time.
            // For example, canAuction 5000 with a timestamp of 4900 leaves 100 seconds, which
            // shows the auction button.
            canAuction = cureentGoods != null && cureentGoods.canAuction - ServerTime.Instance.Timestamp > 0;
            sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(cureentGoods.goodsId);
            voList = GetGoodsData(cureentGoods.goodsId);
            OutPutGoodsid = cureentGoods.goodsId;
            base.OpenView();
        }

        /// <summary>
        /// Places the panel, then refreshes its content. showGoodsDetail runs before
        /// UpdateAuctionTime because an expired auction window makes UpdateAuctionTime call
        /// showGoodsDetail again with canAuction cleared. The scroll reset and the table Reposition
        /// come last so the layout uses the final set of active rows.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            access.SetActive_EX(showAccess);
            closeButton.gameObject.SetActive_EX(true);

            // Positions are scaled by 1.5. With an explicit item the panel goes to (435, 0) when
            // the image is shown and (300, 0) otherwise. Without one it goes to (375, 60) or (150,
            // 60).
            if (isMoveUI)
            {
                if (Singleton<GoodsMode>.Instance.IsShowImage(sysItemVo))
                {
                    gameObject.transform.localPosition = new Vector3(290, 0f) * 1.5f;
                    ImageView.Show(sysItemVo);
                }
                else
                {
                    gameObject.transform.localPosition = new Vector3(200f, 0) * 1.5f;
                    ImageView.Hide();
                }
            }
            else
            {
                if (Singleton<GoodsMode>.Instance.IsShowImage(sysItemVo))
                {
                    gameObject.transform.localPosition = new Vector3(250f, 40f) * 1.5f;
                    ImageView.Show(sysItemVo);
                }
                else
                {
                    gameObject.transform.localPosition = new Vector3(100f, 40f) * 1.5f;
                    ImageView.Hide();
                }
            }
            //出处
            if (isSource)
            {
                transform.localPosition = Vector3.left * 40;
                closeButton.gameObject.SetActive_EX(false);
            }

            mergeCostObj.SetActive_EX(false);
            go_lblMerge.SetActive_EX(false);
            showGoodsDetail(cureentGoods);
            UpdateAuctionTime();
            ShowThisView();
            updateUseInfo();
            sv_._Reset_();

            tab_.Reposition();
            UpdateItemFloorAndBox();
        }

        /// <summary>
        /// For wing or mount material items, shows a "current use: cur/max" line and the attribute
        /// table. Four specific ids select the source of the numbers: talent or grow from WingMode
        /// or MountMode, each against its own cap. Any other wing or mount material leaves both at
        /// 0 and shows "0/0". All other items hide both sections.
        /// </summary>
        private void updateUseInfo()
        {
            if (sysItemVo.type == (byte)BagConst.GoodsType.Material)
            {
                if (sysItemVo.subtype == (byte)BagConst.MaterialType.Wing || sysItemVo.subtype == (byte)BagConst.MaterialType.Mount)
                {
                    go_UseInfo.SetActive(true);
                    int max = 0;
                    uint cur = 0;
                    string colorStr = string.Empty;
                    if (sysItemVo.id == 100302)
                    {
                        WingInfoMsg_51_1 mes = Singleton<WingMode>.Instance.winginfo;
                        SysWingGrowVo tempVo = WingMode.CurSysGrow;
                        max = tempVo.aptitude_max[1];
                        cur = mes.talent;
                        colorStr = cur < max ? "[00cc2d]" : "[DB0606]";
                    }
                    else if (sysItemVo.id == 100303)
                    {
                        WingInfoMsg_51_1 mes = Singleton<WingMode>.Instance.winginfo;
                        SysWingGrowVo tempVo = WingMode.CurSysGrow;
                        max = Singleton<WingMode>.Instance.GetMaxCZ();
                        cur = mes.grow;
                        colorStr = cur < max ? "[00cc2d]" : "[DB0606]";
                    }
                    else if (sysItemVo.id == 100403)
                    {
                        MountInfoMsg_68_1 mount = Singleton<MountMode>.Instance.m_CurMountInfo;
                        // Looks up the growth row that matches the current mount level.
                        // aptitude_max[1] gives the talent cap for that level.
                        SysMountGrow info = Singleton<MountMode>.Instance.mountDic.Find(o => o.level == mount.level);
                        max = info.aptitude_max[1];
                        cur = Singleton<MountMode>.Instance.m_CurMountInfo.talent;
                        colorStr = cur < max ? "[00cc2d]" : "[DB0606]";
                    }
                    else if (sysItemVo.id == 100404)
                    {
                        MountInfoMsg_68_1 mount = Singleton<MountMode>.Instance.m_CurMountInfo;
                        SysMountGrow info = Singleton<MountMode>.Instance.mountDic.Find(o => o.level == mount.level);
                        max = Singleton<MountMode>.Instance.GetMaxCZ();
                        cur = Singleton<MountMode>.Instance.m_CurMountInfo.grow;
                        colorStr = cur < max ? "[00cc2d]" : "[DB0606]";
                    }
                    go_UseInfo.FindInChild<UILabel>("lab_useInfo").text = "当前使用：" + cur + "/" + max;

                    UpdateUseAttrInfo();
                }
                else
                {
                    go_UseInfo.SetActive(false);
                    go_Attr.SetActive(false);
                }
            }
            else
            {
                go_UseInfo.SetActive(false);
                go_Attr.SetActive(false);
            }
        }

        /// <summary>
        /// Builds two aligned label columns with one line per property. The left column holds
        /// property names. The right column holds the current value plus a bonus, taken from
        /// pkv[0].val when pkv[0].key equals this item's id and from pkv[1].val otherwise. Ids
        /// outside the four handled ones leave the dictionary empty and both labels blank.
        /// </summary>
        private void UpdateUseAttrInfo()
        {
            Dictionary<int, ItemSAttr> dic = new Dictionary<int, ItemSAttr>();
            if (sysItemVo.id == 100302 || sysItemVo.id == 100303)//翅膀/光环
            {
                dic = Singleton<WingMode>.Instance.GetItemSAttr();
            }
            else if (sysItemVo.id == 100403 || sysItemVo.id == 100404)//骑兽/军师
            {
                dic = Singleton<MountMode>.Instance.GetItemSAttr();
            }
            string attr = string.Empty;
            string add = string.Empty;

            foreach (KeyValuePair<int, ItemSAttr> kvp in dic)
            {
                attr += string.Format("[bea98e]{0}\n", Assets.Scripts.com.game.consts.PlayerConst.getPropertyNameById((Assets.Scripts.com.game.consts.PropertyConst)kvp.Key));
                // The run of leading spaces pushes the value column to the right of the names in
                // the other label.
                add += string.Format("                         [ffffff]{0}[129f31](+{1})\n", kvp.Value.value, sysItemVo.id == (int)kvp.Value.pkv[0].key ? kvp.Value.pkv[0].val : kvp.Value.pkv[1].val);
            }
            go_Attr.FindInChild<UILabel>("attr").text = attr;
            go_Attr.FindInChild<UILabel>("add").text = add;
        }

        /// <summary>
        /// Picks the floor and frame sprites by item color and loads the matching effect
        /// asynchronously. The callback checks Bg_Floor, because the view may have been destroyed
        /// before loading finished. In that case the effect is cleared. Otherwise it is parented
        /// under the floor at (-180, -55.5) with a depth layer.
        /// </summary>
        private void UpdateItemFloorAndBox()
        {
            Bg_Floor.spriteName = GoodsConst.GetTipsFloor(sysItemVo.color);
            Bg_Box.spriteName = GoodsConst.GetTipsBox(sysItemVo.color);
            EffectMgr.Instance.CreateUIEffect(GoodsConst.GetTipsEffectId(sysItemVo.color).ToString(), Vector3.zero, null, false, (GameObject obj) =>
            {
                EffectDepth depth = NGUITools.AddMissingComponent<EffectDepth>(obj.gameObject);
                TipsEffect = obj.GetComponent<EffectControler>();
                if (!Bg_Floor)
                {
                    TipsEffect.Clear();
                    return;
                }
                depth.AddLayer(Bg_Floor, "Viewport", true, 1);
                TipsEffect.gameObject.transform.parent = Bg_Floor.transform;
                TipsEffect.gameObject.transform.localPosition = new Vector3(-120f, -37f, 0) * 1.5f;
                TipsEffect.gameObject.transform.localScale = Vector3.one;
            });
        }

        /// <summary>
        /// Resets the per-open state so that the next OpenView starts clean, including GoodsMode's
        /// mergeGoodsId.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            isSource = false;
            currentUseCount = 1;
            curCanUseMaxCount = 1;
            combimeGoodId = 0;
            isMoveUI = false;
            Singleton<GoodsMode>.Instance.mergeGoodsId = 0;
        }

        /// <summary>
        /// Refreshes labels and button states for the given goods and computes how many units may
        /// be used at once. The count is decided in stages: CheckIsMerge may set it from material
        /// stock, the pack branch recomputes it from max_use and costs, and the final branch sets
        /// it for non-pack items unless a merge applied.
        /// </summary>
        public void showGoodsDetail(PCustomDataType.PGoods goods)
        {
            combimeGoodId = 0;
            currentUseCount = 1;
            curCanUseMaxCount = 1;
            _IsMerge = false;
            bind.SetActive(false);
            ItemSpriteExt.SetItemIcon(ItemIcon, sysItemVo.icon);
            lblGoodsName.text = ColorUtils.GetGoodsColorName(sysItemVo);
            lblGoodsType.text = sysItemVo.type == (byte)BagConst.GoodsType.Packs ? "礼包" : "道具";
            lblGoodsLvL.text = sysItemVo.lvl + "级";

            string desc;
            bool hasExpire = false;
            //幻化显示的时限
            if (sysItemVo.type == (byte)GoodsConst.GoodsType.DECAL || sysItemVo.time_type > 0)
            {
                desc = sysItemVo.desc;
                if (sysItemVo.subtype == (byte)BagConst.EquipType.BasicEquip && GoodsConst.isExpire(goods))
                {
                    desc += string.Empty;
                    hasExpire = true;
                }
                else
                {
                    // Green when the expiry is more than one day away, red otherwise. With now
                    // 1000, one day 86400 and expire 100000: 1000 + 86400 - 100000 = -12600, which
                    // is below 0, so green.
                    var expireFormat = ServerTime.Instance.Timestamp + OtherConst.ONE_DAY_SECOND - goods.expire < 0 ? "[00cc2d]{0}[-]" : "[DB0606]{0}[-]";
                    desc += string.Format(expireFormat, LanguageManager.GetWord("GoodsDetailView_1000") + TimeUtil.GetTimeYyyymmddHhmmss(goods.expire));
                    if (ServerTime.Instance.Timestamp > goods.expire)
                    {
                        desc += LanguageManager.GetWord("GoodsDetailView_1800");
                    }
                }
            }
            else
            {
                desc = sysItemVo.desc;
            }

            // A display string longer than one character marks a display item. Its first parsed
            // integer becomes disPlayId.
            isDisPlay = sysItemVo.display.Length > 1;
            if (isDisPlay)
            {
                disPlayId = (uint)StringUtils.GetStringToInt(sysItemVo.display)[0];
            }
            isShowPreview = GoodsConst.isShowPreview(goods.goodsId);
            lblUseTip.text = desc;
            // The sell button appears for sellable, preview or display items, but never when the
            // view was opened outside the bag (isNoBag).
            btnSell.SetActive((sysItemVo.can_sell || isShowPreview || isDisPlay) && !isNoBag);
            if (sysItemVo.can_sell)
            {
                btnSell.label.text = LanguageManager.GetWord("GoodsDetailView_1900");
            }
            else if (isShowPreview || isDisPlay)
            {
                btnSell.label.text = LanguageManager.GetWord("GoodsDetailView_2000");
            }

            ShowGoodsAttr();

            go_fare.SetActive_EX(false);
            // need_goods is parsed as integers. When the first value is 900001, the second is an
            // amount compared with the player's diamond field. The label shows that amount in
            // green when the player has enough and in red otherwise.
            if (sysItemVo.need_goods.Length > 2)
            {
                int[] need_goods = StringUtils.GetStringToInt(sysItemVo.need_goods);
                if (need_goods.Length >= 2 && need_goods[0] == 900001)
                {
                    go_fare.SetActive_EX(true);
                    if (MeVo.instance.diamond >= need_goods[1])
                    {
                        labfare.text = string.Format("{1}开启宝箱需要[6cd000]{0}[-]贝利", need_goods[1], "[9d7354]");
                    }
                    else
                    {
                        labfare.text = string.Format("{1}开启宝箱需要{0}贝利", ColorConst.RedText(need_goods[1].ToString()), "[9d7354]");
                    }
                }
            }
            if (!hasExpire)
            {
                bool result = CheckIsMerge(goods);
            }
            btnUse.isEnabled = true;
            // Packs other than AddExp are capped by max_use and the stack count, then by what
            // their opening cost allows. With max_use 10 and 6 held the cap is 6. Cost pairs
            // "A,2,B,3" with 9 A and 7 B in the bag give 4 and 2, so the cap ends at 2. A cap of 0
            // disables the use button.
            if (sysItemVo.type == (int)BagConst.GoodsType.Packs && sysItemVo.subtype != (int)BagConst.PacksType.AddExp)
            {
                curCanUseMaxCount = Math.Min((int)sysItemVo.max_use, goods.count);
                currentUseCount = curCanUseMaxCount;

                if (sysItemVo.need_goods.Length > 2)
                {
                    int[] need_goods = StringUtils.GetStringToInt(sysItemVo.need_goods);
                    if (need_goods[0] == 900001)
                    {
                        // Integer division gives how many openings the diamond field can pay for.
                        // For example, 250 / 100 gives 2.
                        curCanUseMaxCount = Math.Min(curCanUseMaxCount, (int)MeVo.instance.diamond / need_goods[1]);
                        currentUseCount = curCanUseMaxCount;
                    }
                    else
                    {
                        // Any other need_goods list is read as (item id, amount) pairs. Each pair
                        // limits the count to the bag stock divided by the amount.
                        for (int i = 0; i < need_goods.Length; i += 2)
                        {
                            var maxNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)need_goods[i]) / (uint)need_goods[i + 1];
                            curCanUseMaxCount = (int)Math.Min(curCanUseMaxCount, maxNum);
                            currentUseCount = curCanUseMaxCount;
                        }
                    }
                }
                btnUse.isEnabled = curCanUseMaxCount > 0;
            }
            else if(sysItemVo.type == (int)GoodsConst.GoodsType.PRETEND_EXCHG_FRAME && sysItemVo.subtype == (int)BagConst.PreTendExchgFrameType.PRETENDEXCHGFRMAE)
            {
                curCanUseMaxCount = Math.Min((int)sysItemVo.max_use, goods.count);
                currentUseCount = curCanUseMaxCount;
            }

            // This runs after the pack branch. When no merge applies, the counts of other items
            // are set here, and btnUse.isEnabled keeps the earlier result. A max_use of 0 means no
            // per-use cap: max_use 0 with 25 held gives 25, while max_use 10 with 25 held gives
            // 10.
            if(_IsMerge)
            {
                    
            }
            else if (sysItemVo.type != (int)BagConst.GoodsType.Packs || sysItemVo.subtype == (int)BagConst.PacksType.AddExp)
            {
                curCanUseMaxCount = sysItemVo.max_use != 0 ? Math.Min((int)sysItemVo.max_use, goods.count) : goods.count;
                currentUseCount = curCanUseMaxCount;
            }


            // Use is hidden while the item is still in its auction window and outside the bag.
            // Recycling also needs the recycle feature unlocked and a SysFurnaceItem row for this
            // goods id.
            btnUse.SetActive(sysItemVo.can_use && !canAuction && !isNoBag);
            btn_auction.SetActive(canAuction);
            btn_recycling.SetActive(OpenLevelLimitManager.CheckOpenState((int)OpenLevelLimitManager.OpenLevelLimitType.RECYCLE) &&
                !isNoBag && BaseDataMgr.instance.GetDataById<SysFurnaceItem>(cureentGoods.goodsId)!=null && !canAuction);
            

            // Compound shows only for bag items whose cost equals CanAlchemy.CAN. Other nonzero
            // cost values leave the button as it was.
            if (sysItemVo.cost == 0 || isNoBag)
            {
                btnCompound.SetActive(false);
            }
            else if (sysItemVo.cost == (int)GoodsConst.CanAlchemy.CAN)
            {
                btnCompound.SetActive(true);
            }
            // Re-lays out the button grid after the visibility changes.
            btnparent.Reposition();
        }

        /// <summary>
        /// Parses the SysItemTips text as '#'-separated entries of "key|value". Entries that are
        /// empty or do not split into exactly two parts are skipped. Rows are reused from tab_attr
        /// by index or cloned from temp_attr when more are needed, and any surplus rows are hidden.
        /// Example: "A|1#B|2#C" yields two rows. If three rows already exist, the third is hidden.
        /// </summary>
        private void ShowGoodsAttr()
        {
            SysItemTips itemTips = BaseDataMgr.instance.GetDataById<SysItemTips>(cureentGoods.goodsId);
            int num = 0;
            if (itemTips != null && itemTips.tips != null)
            {
                string tipsText = itemTips.tips;
                string[] entries = tipsText.Split('#');
                if (entries != null)
                {
                    foreach (string shuxing in entries)
                    {
                        if(string.IsNullOrEmpty(shuxing))
                        {
                            continue;
                        }
                        string[] values = shuxing.Split('|');
                        if (values == null || values.Length != 2)
                        {
                            continue;
                        }
                        Transform child;
                        if (num < tab_attr.transform.childCount)
                        {
                            child = tab_attr.transform.GetChild(num);
                            child.gameObject.SetActive_EX(true);
                        }
                        else
                        {
                            GameObject go = Object.Instantiate(temp_attr);
                            child = go.transform;
                            UtilsHelper.AddChild(tab_attr.transform, child, true);
                        }
                        num++;
                        child.transform.localPosition = new Vector3(16, 0, 0) * 1.5f;
                        child.gameObject.FindInChild<UILabel>("lab_attrK").text = string.Format("[E49E7C]{0}", values[0]);
                        // A literal backslash-n in the table text becomes a real line break.
                        child.gameObject.FindInChild<UILabel>("lab_attrV").text = string.Format("{0}", values[1].Replace("\\n", "\n"));

                        UIGrid grid = child.gameObject.FindInChild<UIGrid>("grid_");
                        grid.transform.localPosition = new Vector3(-90, -40, 0) * 1.5f;
                        // show[n-1] lists the icons for the nth kept row. Rows past the end of
                        // show get an empty grid.
                        if (itemTips.show.Length >= num)
                        {
                            ShowItem(grid, itemTips.show[num - 1]);
                        }
                        else
                        {
                            ShowItem(grid, null);
                        }
                    }
                }
            }
            var length = tab_attr.transform.childCount;
            while (num < length)
            {
                tab_attr.transform.GetChild(--length).gameObject.SetActive_EX(false);
            }
            tab_attr.padding.y = 3f;
            tab_attr.Reposition();
        }

        /// <summary>
        /// Each item is read as [goods id, count]. Existing grid children are reused by index, and
        /// new ones are created as 84×84 widgets at depth 5 with drag-scroll support, so the icons
        /// scroll with the list. Unused trailing children are hidden and the grid is repositioned.
        /// </summary>
        private void ShowItem(UIGrid grid, uint[][] items)
        {
            int num = 0;
            if (items != null)
            {
                foreach (uint[] item in items)
                {
                    Transform child = null;
                    if (num < grid.transform.childCount)
                    {
                        child = grid.transform.GetChild(num);
                        child.gameObject.SetActive_EX(true);
                    }
                    else
                    {
                        GameObject go = new GameObject();
                        UIWidget widget = go.AddComponent<UIWidget>();
                        widget.width = 84;
                        widget.height = 84;
                        widget.depth = 5;
                        child = go.transform;
                        UtilsHelper.AddChild(grid.transform, child, true);
                        NGUITools.AddMissingComponent<UIDragScrollView>(go);
                    }
                    num++;
                    var iconContainer = NGUITools.AddMissingComponent<ItemContainer>(child.gameObject);
                    iconContainer.initContainer();
                    // Each icon is shown unbound and drawn at 0.8 scale.
                    iconContainer.setGoods(item[0]);
                    iconContainer.setItemCount(item[1], true);
                    iconContainer.SetBind(0);
                    iconContainer.updateGoodsSprite();
                    iconContainer.transform.localScale = Vector3.one * 0.8f;
                }
            }
            var length = grid.transform.childCount;
            while (num < length)
            {
                grid.transform.GetChild(--length).gameObject.SetActive_EX(false);
            }
            grid.Reposition();
        }

        /// <summary>
        /// Set by CheckIsMerge when the item takes part in a merge. showGoodsDetail then keeps the
        /// merge-based count instead of recomputing it from max_use.
        /// </summary>
        private bool _IsMerge = false;
        /// <summary>
        /// Passed to UseGoods. It is true when the bag holds enough of the item for at least one
        /// merge.
        /// </summary>
        private bool CanMerge = false;
        private bool IsOwn;
        /// <summary>
        /// 显示合成相关信息
        /// </summary>
        private bool CheckIsMerge(PCustomDataType.PGoods goods)
        {
            // Only items whose cost equals CanAlchemy.CAN can merge. The count available is the
            // bag stock with the same bind state as this item.
            uint currentGoodsId = goods.goodsId;
            if (sysItemVo.cost != (int)GoodsConst.CanAlchemy.CAN)
            {
                return false;
            }
            uint combineCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(currentGoodsId, goods.bind);
            int needCount = 0; //每个合成消耗的材料数量

            string combineName = string.Empty;
            // For bag equipment, the item's own formula is read as [equip id, pieces needed,
            // cost], and the merge target passed on is the item's own id. Other items look up
            // their product in the composite relation table and read the product's formula. An
            // item with no product returns false and leaves the counts unchanged.
            if (sysItemVo.type == (int)BagConst.GoodsType.EQUIP && sysItemVo.subtype == (int)BagConst.EquipType.BagEquip)
            {
                int[] peices = StringUtils.GetArrayStringToInt(sysItemVo.formula);
                combimeGoodId = (uint)sysItemVo.id;
                needCount = peices[1];
                var equipVO = BaseDataMgr.instance.getEquipVo((uint)peices[0]);
                combineName = ColorUtils.GetEquipColor(equipVO.color, equipVO.name);
                combimeOneCost = (uint)peices[2];
            }
            else
            {
                Dictionary<uint, uint> relation = BaseDataMgr.instance.getCompositeRelations();
                combimeGoodId = (relation.ContainsKey(currentGoodsId)) ? relation[currentGoodsId] : 0;
                if (combimeGoodId == 0)
                {
                    return false;
                }
                SysItemVo combineVo = BaseDataMgr.instance.getGoodsVo(combimeGoodId);
                int[] peices = StringUtils.GetArrayStringToInt(combineVo.formula);
                needCount = peices[1];
                combineName = ColorUtils.GetEquipColor(combineVo.color, combineVo.name);
                // Normal function items merge at no cost.
                if (sysItemVo.type == (int)BagConst.GoodsType.FUNCTION && sysItemVo.subtype == (int)BagConst.FunctionItem.NORMAL)
                {
                    combimeOneCost = 0;
                }
                else
                {
                    combimeOneCost = (uint)peices[2];
                }
            }
            // Integer division gives the number of whole merges. With 7 in the bag and 3 needed,
            // the count is 2, and 2 in the bag with 3 needed gives 0.
            curCanUseMaxCount = (int)(combineCount / needCount);
            currentUseCount = Math.Max(0, curCanUseMaxCount);
            // 1个绿色符文可堆沙子
            if (sysItemVo.type == (int)BagConst.GoodsType.FUNCTION && sysItemVo.subtype == (int)BagConst.FunctionItem.NORMAL &&
                combineCount > needCount)
            {
                curCanUseMaxCount = 1;
                currentUseCount = 1;
            }

            // 没材料、材料不够一个合成、购买链接满足最后一个合成时均标记无法合成
            CanMerge = curCanUseMaxCount > 0;
            _IsMerge = true;
            return true;
        }

        /// <summary>
        /// For bag equipment, closes this view and opens the equipment tips of the piece at
        /// formula[0]. For basic equipment, the other field is parsed as an id, and a positive id
        /// closes every view. uint.Parse throws if that field is not a number.
        /// </summary>
        private void showSubTips(GameObject go)
        {
            var cg = cureentGoods;
            uint id = 0;
            if (cg != null)
            {
                if (sysItemVo.type == (int)BagConst.GoodsType.EQUIP && sysItemVo.subtype == (int)BagConst.EquipType.BagEquip)
                {
                    int[] relation = StringUtils.GetArrayStringToInt(sysItemVo.formula);
                    id = (uint)relation[0];
                    if (id > 0)
                    {
                        CloseView();
                        Singleton<EquiptTipsView>.Instance.OpenViewById(id, EquiptTipsState.NoBtns, PopupRule.A_AutoRule);
                    }
                }
                else if (sysItemVo.type == (int)BagConst.GoodsType.EQUIP && sysItemVo.subtype == (int)BagConst.EquipType.BasicEquip)
                {
                    id = uint.Parse(sysItemVo.other);
                    if (id > 0)
                    {
                        ViewManager.CloseAllView();
                    }
                }
            }
        }

        /// <summary>
        /// Turns the guide_to table text into source entries. Rows with fewer than two integers are
        /// skipped, and the first two integers go to the constructor. A third value is OtherId,
        /// while five values carry parm1, parm2 and OtherId. Rows of four or more than five values
        /// keep only the first two. An item with no SysGuideProduct row yields an empty list.
        /// </summary>
        public List<GuideSourceItemVO> GetGoodsData(uint goodsId)
        {
            List<GuideSourceItemVO> list = new List<GuideSourceItemVO>();
            SysGuideProduct sp = BaseDataMgr.instance.GetDataById<SysGuideProduct>(goodsId);
            if (sp != null)
            {
                List<int[]> items = new List<int[]>(StringUtils.GetArrayStringToInt2(sp.guide_to));
                foreach (int[] item in items)
                {
                    if (item.Length < 2)
                    {
                        continue;
                    }
                    GuideSourceItemVO vo = new GuideSourceItemVO(item[0], item[1]);
                    if (item.Length == 3)
                    {
                        vo.OtherId = (uint)item[2];
                    }
                    else if (item.Length == 5)
                    {
                        vo.parm1 = item[2];
                        vo.parm2 = item[3];
                        vo.OtherId = (uint)item[4];
                    }
                    list.Add(vo);
                }
            }

            return list;
        }

        /// <summary>
        /// Shows the remaining auction time while it is positive. The first call after it runs out
        /// clears canAuction, hides the countdown and rebuilds the detail, so the use, recycling
        /// and auction buttons switch state without reopening the view.
        /// </summary>
        private void UpdateAuctionTime()
        {
            if (canAuction)
            {
                if (cureentGoods.canAuction - ServerTime.Instance.Timestamp > 0)
                {
                    AuctionDescGo.SetActive(true);
                    AuctionTime.text = TimeUtil.GetTimeDdHhmmss(cureentGoods.canAuction - ServerTime.Instance.Timestamp) + "\n";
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
        private float timer;
        /// <summary>
        /// Time.time minus the last tick throttles the countdown to about one refresh per second.
        /// timer starts at 0, so the first frame after one second of game time already refreshes.
        /// </summary>
        public override void Update()
        {
            if (Time.time - timer >= 1)
            {
                timer = Time.time;
                UpdateAuctionTime();
            }
        }

        private bool IsOutPutShow = false;
        /// <summary>
        /// Toggles the source panel with a one-shot slide between x = -540 (hidden) and x = -170
        /// (shown). The finish callback is added only when onFinished is empty, which keeps it from
        /// stacking across clicks. The panel stays active after sliding out.
        /// </summary>
        private void OnOutPut(GameObject go)
        {
            if (!changeFinish)
                return;
            changeFinish = false;
            if (IsOutPutShow)
            {
                if (outputView.onFinished.Count == 0)
                {
                    EventDelegate.Add(outputView.onFinished, showOutPutfinish);
                }
                outputView.gameObject.SetActive_EX(true);
                outputView.style = UITweener.Style.Once;
                outputView.from = new Vector3(-170f, 0f, 0f);
                outputView.to = new Vector3(-540f, 0f, 0f);
                outputView.Begin();
                IsOutPutShow = false;
            }
            else
            {
                if (outputView.onFinished.Count == 0)
                {
                    EventDelegate.Add(outputView.onFinished, showOutPutfinish);
                }
                outputView.gameObject.SetActive_EX(true);
                outputView.style = UITweener.Style.Once;
                outputView.from = new Vector3(-540f, 0f, 0f);
                outputView.to = new Vector3(-170f, 0f, 0f);
                outputView.Begin();
                IsOutPutShow = true;
            }
        }

        void showOutPutfinish()
        {
            changeFinish = true;
        }

        /// <summary>
        /// Adds one cloned row per source entry to the slide panel and collects the source names
        /// into the tips label, separated by newlines. Id 1000 is skipped. Each button is named
        /// with its source id so that OnBTNClick can find the entry again. Sources whose
        /// SysGuideLimitVo level is above the player's level are disabled and show the unlock
        /// level. With no rows the tips are hidden and the "none" node is shown.
        /// </summary>
        private void ShowThisView()
        {
            string str = string.Empty;
            int i = 0;
            foreach (var vo in voList)
            {
                int id = (int)vo.id;
                SysGuideLimitVo data = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(vo.id);
                if (id == 1000)
                {
                    continue;
                }
                int page = vo.parm1;
                int tab = vo.parm2;
                GameObject item = NGUITools.AddChild(OutPutGrid.gameObject, OutPutMode);
                item.SetActive(true);
                // Source 446 with parm1 == 1 is labelled with a fixed gift-pack name instead of
                // its table name.
                if (vo.parm1 == 1 && vo.id == 446) //商店一般道具特殊处理	
                {
                    item.FindInChild<UILabel>("lblUse").text = "特惠礼包";
                    str += "特惠礼包" + (i == voList.Count - 1 ? string.Empty : "\n");
                }
                else
                {
                    item.FindInChild<UILabel>("lblUse").text = data.name;
                    str += data.name + (i == voList.Count - 1 ? string.Empty : "\n");
                }
                Button btn = item.FindInChild<Button>(null);
                btn.name = vo.id.ToString();
                if (data.lvl > MeVo.instance.Level)
                {
                    btn.isEnabled = false;
                    item.FindInChild<UILabel>("disable/name").text = data.name;
                    item.FindInChild<UILabel>("disable/desc").text = string.Format("({0}级开启)", data.lvl);
                }
                else
                {
                    btn.onClick = OnBTNClick;
                }
                i++;
            }
            if ((str == string.Empty))
            {
                go_lblTips.SetActive(false);
            }
            else
            {
                go_lblTips.SetActive(true);
                lblTips.text = str;
            }
            outputNone.SetActive((str == string.Empty));
            // More than four rows grow the background by 30 per extra row, scaled by 1.5. For
            // example, 6 rows give (2 × 30 + 180) × 1.5 = 360.
            if (i > 4)
            {
                outputView.gameObject.FindInChild<UISprite>("bg").SetDimensions(360, (int)(((i - 4) * 30 + 180) * 1.5f));
            }
        }

        byte pagetype;
        /// <summary>
        /// Runs the source row whose id is stored in the button name. An activity source that is
        /// outside its time shows a message and keeps the view open. A type 2 source changes scene
        /// to jump_id. Source 10000 only shows a message, source 451 opens the bag's destroy page,
        /// and any other source opens the guide panel with OpenBuyItemView as its callback. Every
        /// path that reaches the end closes this view.
        /// </summary>
        private void OnBTNClick(GameObject obj)
        {
            GuideSourceItemVO vo = voList.Find(o => o.id == int.Parse(obj.name));
            PCustomDataType.PActivityStatus info = Singleton<ExperienceMode>.Instance.activityList.Find(o => o.actId == vo.id);
            if (info != null)
            {
                if (!ExperienceMode.CheckTime((int)info.actId))
                {
                    MessageManager.Show("活动未开启");
                    return;
                }
            }
            // The page type and OutPutGoodsid are kept in fields because OpenBuyItemView runs
            // later as a callback and reads them.
            pagetype = (byte)vo.parm1;
            SysGuideLimitVo data = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(vo.id);
            if (data.type == 2)
            {
                Singleton<global::com.game.module.map.MapMode>.Instance.changeScene(data.jump_id);
            }
            else
            {
                if (vo.id == 10000)
                {
                    MessageManager.Show("请关注运营活动");
                    return;
                }
                if (vo.id == 451)
                {
                    Singleton<GoodsView>.Instance.OpenViewWithParam(GoodsView.BagSubPageType.Destroy, 0, 0);
                }
                else
                {
                    // A source's OtherId, when nonzero, replaces the item to buy. Otherwise the
                    // previous value stays.
                    OutPutGoodsid = vo.OtherId != 0 ? vo.OtherId : OutPutGoodsid;
                    Singleton<CommonMode>.Instance.OpenGoodsGuidePanel((int)vo.id, OpenBuyItemView, OutPutGoodsid, vo);
                }
            }
            CloseView();
        }
        /// <summary>
        /// Looks up the mall's limited-goods entry for the stored page type and item id, and opens
        /// the purchase view only when one exists.
        /// </summary>
        public void OpenBuyItemView()
        {
            PCustomDataType.PLimitGoods pLimitGoods = Singleton<MallMode>.Instance.GetPLimitgoods(pagetype, OutPutGoodsid);
            if (pLimitGoods != null)
            {
                Singleton<MallPuyView>.Instance.OpenView(pLimitGoods, pagetype);
            }
        }
    }
}
