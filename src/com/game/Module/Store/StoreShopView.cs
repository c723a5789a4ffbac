/*
 * Shows a shop window for the shop type stored in StoreMode and fills a fixed pool of 20 goods
 * slots from StoreMode's item list. OpenView stores the type and asks StoreMode for items, then
 * opens the view. On open it sets up the shared StoreShopAlertView detail panel once, reads the
 * player's balance in the shop's currency, draws the slots, and shows the refresh time and source
 * text. Handlers registered on several mode singletons redraw the balance or the goods when their
 * update codes arrive. Selecting a slot, a preselected goodsid or a purchase pushes the chosen
 * item, its 1-based slot position and myMoney to StoreShopAlertView.setCurrentGoods.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PCustomDataType;
using com.game.module.test;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.Public.Message;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.data;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Guild;
using com.game.consts;
using com.game.Public;
using com.game.module.core;
using com.game.module.Experience;
using com.game.module.CrossTeamDuel;

namespace com.game.module.Store
{
    public class StoreShopView : BaseView<StoreShopView>
    {
        private Button btn_refresh;
        private Button btn_npcHead;
        private List<Transform> commonGoodsList;
        private UIScrollView commonGoodsListScrollView;
        private UIGrid commonGoodsGrid;
        private GameObject shopItem;
        private UILabel refreshLabel;
        private UILabel moneyValueLabel;
        private UISprite moneyIcon;
        private UILabel titleLabel;
        private UISprite npcSayLabel;
        private UILabel lab_source;
        /// <summary>
        /// Guards the one-time Init of StoreShopAlertView. The view object is kept when it closes,
        /// so the flag keeps its value across reopenings.
        /// </summary>
        private bool isInstantiationAlertView = false;

        /// <summary>
        /// Reloaded from StoreMode in showRightGoods and commonItemOnClick. Slot i always shows
        /// storeItems[i].
        /// </summary>
        private List<PShopItem> storeItems;

        /// <summary>
        /// When true, the next showRightGoods skips the grid reposition and the scroll. Every
        /// showRightGoods call sets it back to false, and so does closing the view.
        /// </summary>
        public bool isClickBuy;

        /// <summary>
        /// Balance in the current shop's currency. Prices are coloured red or green against it, and
        /// it is passed to the alert view.
        /// </summary>
        private long myMoney = 0L;
        #region 初始化

        public override string url
        {
            get { return "UI/Store/StoreShopView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool IsFullUI
        {
            get { return false; }
        }

        /// <summary>
        /// False keeps the view object after it closes, so Init, the cloned slots and the alert
        /// view setup are not repeated when it opens again.
        /// </summary>
        public override bool isDestroy
        {
            get { return false; }
        }
        //列表滚动条左右滑动
        UIArrowScrollMove ScrollArrow;

        ItemAsynCreater itemCreat;
        //拖动条左右滑动
        bool bMove = false;

        /// <summary>
        /// Goods id to preselect when the list is drawn. 0 means the first slot is selected
        /// instead. It is reset to 0 on close.
        /// </summary>
        public uint goodsid;
        /// <summary>
        /// Row number that the scroll arrow moves to after a redraw. It is set by updateCommonGoods
        /// for the selected slot.
        /// </summary>
        private int itemcount;
        /// <summary>
        /// Item and 1-based position of the last selection. updateViewAfterBuy reuses shopItemInfo.
        /// </summary>
        private PShopItem shopItemInfo;
        private int indexpos;

        protected override void Init()
        {
            initView();
            initClick();
            initTextLanguage();
        }

        /// <summary>
        /// The "01" slot in the grid is the template. It becomes the first entry of both
        /// commonGoodsList and the async creator's list before initClick clones it.
        /// </summary>
        private void initView()
        {
            btn_refresh = this.FindInChild<Button>("mainView/btn_refresh");
            refreshLabel = this.FindInChild<UILabel>("mainView/txt_refresh");
            npcSayLabel = this.FindInChild<UISprite>("mainView/npctalk");
            moneyIcon = this.FindInChild<UISprite>("mainView/jb");
            moneyValueLabel = this.FindInChild<UILabel>("mainView/moneyValue");

            commonGoodsListScrollView = this.FindInChild<UIScrollView>("mainView/right/goodsListContainer");
            commonGoodsGrid = this.FindInChild<UIGrid>("mainView/right/goodsListContainer/grid");
            shopItem = FindChild("mainView/right/goodsListContainer/grid/01");
            commonGoodsList = new List<Transform>();
            commonGoodsList.Add(shopItem.GetComponent<Transform>());
            // The template is hidden until showRightGoods activates the slots that have data.
            shopItem.SetActive(false);
            lab_source = this.FindInChild<UILabel>("mainView/lab_source");
            itemCreat = commonGoodsGrid.gameObject.AddMissingComponent<ItemAsynCreater>();
            itemCreat.itemList.Add(shopItem);
            // The scroll arrow is bound to the scroll view and the item creator, so it can move to
            // a given row later.
            ScrollArrow = FindChild("mainView/right/ScrollArrow").AddMissingComponent<UIArrowScrollMove>().Init(commonGoodsListScrollView.gameObject, itemCreat);
            ScrollArrow.autoHideBtn = false;
        }

        private void initClick()
        {
            // Clones the template until the pool holds 20 slots. The template is already at index
            // 0, so this adds 19 clones. Items beyond the twentieth never get a slot.
            while(commonGoodsList.Count < 20)
            {
                GameObject commonGoods = NGUITools.AddChild(commonGoodsGrid.gameObject, shopItem.gameObject);
                Transform trans = commonGoods.GetComponent<Transform>();
                commonGoodsList.Add(trans);
                itemCreat.itemList.Add(trans.gameObject);
            }
            // Every slot shares one click handler. commonItemOnClick works out which slot was
            // clicked by matching its ItemContainer.
            foreach(Transform item in commonGoodsList)
            {
                Button btn_goods = item.gameObject.GetComponent<Button>();
                btn_goods.onClick = commonItemOnClick; 
            }

            btn_refresh.onClick = refreshOnClick;
            this.FindInChild<Button>("btn_close").onClick = closeOnClick;
        }

        private void initTextLanguage()
        {  }

        private void closeOnClick(GameObject go)
        {
            CloseView();
        }
        #endregion

        #region 手动刷新处理
        /// <summary>
        /// A null RefreshVo or a moneyType of 0 means no manual refresh is left, so only a message
        /// is shown. Otherwise a confirm dialog lists the cost, the currency name and the count,
        /// and the OK button calls refreshSureOnClick.
        /// </summary>
        private void refreshOnClick(GameObject go)
        {
            RefreshVo refreshVo = Singleton<StoreMode>.Instance.GetRefreshInfo();
            if (null == refreshVo || refreshVo.moneyType == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("StoreShopView.refreshOver"));
                return;
            }

            string confirmContent = LanguageManager.GetWord("StoreShopView.refreshTip1") + refreshVo.money
                + VoUtils.GetMoneyType(refreshVo.moneyType) + LanguageManager.GetWord("StoreShopView.refreshTip21")+ refreshVo.num + LanguageManager.GetWord("StoreShopView.refreshTip22");
            ConfirmMgr.Instance.ShowCommonAlert(confirmContent, "STROE_REFRESH", refreshSureOnClick, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        private void refreshSureOnClick()
        {
            StoreShopConst.StoreType storeType = Singleton<StoreMode>.Instance.shopType;
            // The shop type is sent as a byte. The resulting StoreMode update comes back through
            // updateCommonGoodsHandler.
            Singleton<StoreControl>.Instance.RefreshStore((byte)storeType);
        }

        private void refreshCancelOnClick(GameObject go)
        {
            DateTime now = TimeUtil.GetServerDateTime(); 
        }
        #endregion

        #region 更新处理

        /// <summary>
        /// The alert view must be initialised before updateMoneyInfo, because that call ends in
        /// showRightGoods, which calls clickOpenTips and in turn
        /// StoreShopAlertView.setCurrentGoods. updateMoneyInfo already draws the goods once, and
        /// the explicit showRightGoods call then runs with isClickBuy already false.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();

            StoreShopConst.StoreType shopType = Singleton<StoreMode>.Instance.shopType;

            instanticationAlertView();
            updateMoneyInfo();
            showRightGoods();
            updateOtherInfo();
            setTitle(shopType);

            if (shopType == StoreShopConst.StoreType.SHOPTYPE_GUILD)
            {
                // The contribution value arrives later through updateGuildContribution, which then
                // refreshes the balance.
                Singleton<GuildMode>.Instance.RequestGuildContribution();
            }
        }

        /// <summary>
        /// Shop types with no case here, such as the general and guild shops, get only the source
        /// prefix with an empty name after it. The money icon is always chosen by store type.
        /// </summary>
        private void setTitle(StoreShopConst.StoreType shopType)
        {
            UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
            moneyIcon.atlas = atlas;
            string str = string.Empty;
            switch (shopType)
            {
                case StoreShopConst.StoreType.SHOPTYPE_ARENA:
                    str = LanguageManager.GetWord("StoreShopView_300"); break;
                case StoreShopConst.StoreType.SHOPTYPE_WANGXIANTAI:
                    str = LanguageManager.GetWord("StoreShopView_500"); break;
                case StoreShopConst.StoreType.SHOPTYPE_YUANZHENG:
                    str = LanguageManager.GetWord("StoreShopView_600"); break;
                case StoreShopConst.StoreType.SHOPTYPE_LIVENESS:
                    str = LanguageManager.GetWord("StoreShopView_700"); break;
                case StoreShopConst.StoreType.SHOPTYPE_CTD:
                    str = LanguageManager.GetWord("StoreShopView_900"); break;
            }
            lab_source.text = ColorConst.Color2Text(LanguageManager.GetWord("StoreShopView_800")) + ColorConst.Color1Text(str);
            moneyIcon.spriteName = StoreShopConst.getMoneyIconByStoreType(shopType);
        }

        /// <summary>
        /// The shop type has to be stored before CheckAndGetStoreItems and OpenView, because every
        /// open-time step reads it back from StoreMode.
        /// </summary>
        public void OpenView(StoreShopConst.StoreType shopType)
        {
            Singleton<StoreMode>.Instance.shopType = shopType;
            Singleton<StoreMode>.Instance.CheckAndGetStoreItems();
            base.OpenView();
        }

        /// <summary>
        /// Clearing goodsid makes the next open select the first slot again. The named timers
        /// belong to the NPC speech fade and hide.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            goodsid = 0;
            isClickBuy = false;
            vp_Timer.CancelAll("fadeOutSayContent");
            vp_Timer.CancelAll("hideSayContent");
        }

        /// <summary>
        /// Only the list is emptied here. The slot objects themselves stay under the grid.
        /// </summary>
        public override void Clear()
        {
            if (null != commonGoodsList) { commonGoodsList.Clear(); }
            base.Clear();
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        /// <summary>
        /// Calls the alert view's UpdateNum every frame while this view updates.
        /// </summary>
        public override void Update()
        {
            Singleton<StoreShopAlertView>.Instance.UpdateNum();

            base.Update();
        }

        /// <summary>
        /// Each subscription here has a matching removal in CancelUpdateHandler. Both lists need to
        /// change together, or a handler stays attached after close.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<StoreMode>.Instance.dataUpdated += updateCommonGoodsHandler;
            Singleton<RoleMode>.Instance.dataUpdated += updateRoleMoneyInfoHandler;
            Singleton<GuildMode>.Instance.dataUpdated += updateGuildContribution;
            Singleton<ExperienceMode>.Instance.dataUpdated += updateLivenessCard;
            Singleton<CrossTeamDuelMode>.Instance.dataUpdated += updateCtdCoin;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<StoreMode>.Instance.dataUpdated -= updateCommonGoodsHandler;
            Singleton<RoleMode>.Instance.dataUpdated -= updateRoleMoneyInfoHandler;
            Singleton<GuildMode>.Instance.dataUpdated -= updateGuildContribution;
            Singleton<ExperienceMode>.Instance.dataUpdated -= updateLivenessCard;
            Singleton<CrossTeamDuelMode>.Instance.dataUpdated -= updateCtdCoin;
        }

        /// <summary>控制背包货币</summary>        
        private void updateMoneyInfo()
        {
            // Shop types with no branch here (for example SHOPTYPE_NPCSHOP) keep whatever
            // myMoney held before.
            StoreShopConst.StoreType storeType = Singleton<StoreMode>.Instance.shopType;

            if (storeType == StoreShopConst.StoreType.SHOPTYPE_GERNAL)
            {
                myMoney = MeVo.instance.gold;
            }
            else if (storeType == StoreShopConst.StoreType.SHOPTYPE_ARENA)
            {
                myMoney = MeVo.instance.arenaCoin;
            }
            else if (storeType == StoreShopConst.StoreType.SHOPTYPE_YUANZHENG)
            {
                myMoney = MeVo.instance.expedition;
            }
            else if (storeType == StoreShopConst.StoreType.SHOPTYPE_WANGXIANTAI)
            {
                myMoney = MeVo.instance.justice;
            }
            else if (storeType == StoreShopConst.StoreType.SHOPTYPE_GUILD)
            {
                myMoney = Singleton<GuildMode>.Instance.contribution;
            }
            else if (storeType == StoreShopConst.StoreType.SHOPTYPE_LIVENESS)
            {
                myMoney = MeVo.instance.livenessCoin;//活跃度
            }
            else if (storeType == StoreShopConst.StoreType.SHOPTYPE_CTD)
            {
                myMoney = MeVo.instance.ctdCoin;
            }

            moneyValueLabel.text = myMoney.ToString();
            showRightGoods();
        }

        private void updateRoleMoneyInfoHandler(object sender, int code)
        {
            // Only the fortune update code refreshes the balance. Other RoleMode events are
            // ignored.
            if (Singleton<RoleMode>.Instance.UPDATE_FORTUNE == code)
            {
                updateMoneyInfo();
            }
        }

        private void updateGuildContribution(object sender, int code)
        {
            StoreShopConst.StoreType storeType = Singleton<StoreMode>.Instance.shopType; 
            // Runs only for the contribution code, and only while the guild shop is the current
            // shop.
            if (Singleton<GuildMode>.Instance.UPDATE_CONTRIBUTION == code && storeType == StoreShopConst.StoreType.SHOPTYPE_GUILD)
            {
                updateMoneyInfo(); 
            }
        }

        private void updateCtdCoin(object sender, int code)
        {
            StoreShopConst.StoreType storeType = Singleton<StoreMode>.Instance.shopType;
            // Reacts only to code 5 from CrossTeamDuelMode, and only while the CTD shop is shown.
            if (5  == code && storeType == StoreShopConst.StoreType.SHOPTYPE_CTD)
            {
                updateMoneyInfo();
            }
        }

        private void updateCampTicke(object sender, int code) 
        {
        }

        private void updateDragonCard(object sender, int code) 
        {
            StoreShopConst.StoreType storeType = Singleton<StoreMode>.Instance.shopType;
        }

        private void updateLivenessCard(object sender, int code)
        {
            StoreShopConst.StoreType storeType = Singleton<StoreMode>.Instance.shopType;
            // Reacts only to code 4 from ExperienceMode, and only while the liveness shop is
            // shown.
            if (4 == code && storeType == StoreShopConst.StoreType.SHOPTYPE_LIVENESS)
            {
                updateMoneyInfo();
            }
        }

        private void updateOtherInfo()
        {
            string nextRefreshTime = Singleton<StoreMode>.Instance.GetNexRefreshTimeStr();
            refreshLabel.text = ColorConst.Color2Text(LanguageManager.GetWord("StoreShopView.nextAutoRefresh")) + ColorConst.Color1Text(nextRefreshTime);
        }

        //下面几个都是商城货物的更新
        private void updateCommonGoodsHandler(object sender, int code)
        {
            // The refresh-time label is updated for every StoreMode event. UPDATE_GOODS redraws
            // all slots, while UPDATE_BUYGOODS marks only the slot at StoreMode.buyPos.
            updateOtherInfo();
            if (code == Singleton<StoreMode>.Instance.UPDATE_GOODS)
            {
                showRightGoods();
            }
            else if (code == Singleton<StoreMode>.Instance.UPDATE_BUYGOODS)
            {
                updateViewAfterBuy(Singleton<StoreMode>.Instance.buyPos);
            }
        }

        /// <summary>
        /// Holds the containers of the slots filled in the latest draw, in slot order, so ics[i]
        /// belongs to position i+1. It is rebuilt on each draw.
        /// </summary>
        private List<ItemContainer> ics = new List<ItemContainer>();

        private void showRightGoods()
        {
            ics.Clear();
            StoreMode sm = Singleton<StoreMode>.Instance;
            storeItems = sm.GetStoreItems(sm.shopType);
            // With no item list it returns before touching the slots, so they keep whatever the
            // previous draw left.
            if (null == storeItems) { return; }
            int gridNum = sm.GetGridNum();
            for (int i = 0; i < commonGoodsList.Count; i++)
            {
                Transform item = commonGoodsList[i];
                item.gameObject.SetActive(true);
                if (i < storeItems.Count)
                {
                    updateCommonGoods(item, storeItems[i],i);
                }
                else
                {
                    item.gameObject.SetActive(false);
                }
            }
            // A redraw caused by a purchase keeps the current scroll. Any other redraw repositions
            // the grid and scrolls to the selected row.
            if(!isClickBuy)
            {
                commonGoodsGrid.Reposition();
                ScrollArrow.AutoMoveAppointedPosionY2(itemcount); 
            }
            isClickBuy = false;
            if(goodsid>0)
            {
                // Positions are 1-based bytes, and 100 means not found because the pool never
                // reaches 100 slots. For example, goodsid matching ics[3] gives pos 4, and
                // storeItems[3] is sent to the alert view.
                byte pos = 100;
                for (byte i = 0; i < ics.Count; i++)
                {
                    if (ics[i].GoodsId == goodsid)
                    {
                        pos = (byte)(i + 1);
                        break;
                    }
                }
                if (pos == 100||storeItems==null) return;
                PCustomDataType.PShopItem shopInfo = storeItems[pos - 1];
                clickOpenTips(goodsid, pos, shopInfo);               
            }         
        }

        private void updateCommonGoods(Transform item, PShopItem shopInfo,int index)
        {
            // Three cases. With no preselected id, slot 0 is selected, the scroll row becomes 1
            // and its details open. If the id matches, only the scroll row is computed and the
            // slot is toggled on. Every other slot is toggled off.
            if(goodsid==0&&index==0)
            {
                itemcount = 1;
                item.gameObject.FindInChild<UIToggle>("bg").value = true;
                clickOpenTips(shopInfo.goodsId, 1, shopInfo);
                this.shopItemInfo = shopInfo;
                this.indexpos = 1;
            }
            else if (goodsid == shopInfo.goodsId)
            {
                // Equals the ceiling of (index+1)/2. Index 4 gives 5, which is odd, so 2+1=3.
                // Index 5 gives 6, which is even, so 3.
                if ((index + 1) % 2 == 1)
                {
                    itemcount = (((index + 1) / 2) + 1);
                }
                else
                {
                    itemcount = (index + 1) / 2;
                }
                item.gameObject.FindInChild<UIToggle>("bg").value = true;
            }
            else
            {
                item.gameObject.FindInChild<UIToggle>("bg").value = false;
            }
            string nameStr = string.Empty;
            // AddMissingComponent reuses the container left by earlier draws instead of stacking
            // new ones.
            ItemContainer ic = item.Find("item").gameObject.AddMissingComponent<ItemContainer>().initContainer();
            ic.setGoods(shopInfo.goodsId);
            ic.updateGoodsSprite();
            ics.Add(ic);
            UISprite sp = ic.gameObject.FindInChild<UISprite>(ItemContainer.IC_ICON);
            // A count of 0 greys the icon and shows the sold-out sprite.
            NGUITools.SetSpriteGray(sp, shopInfo.count == 0);
            NGUITools.SetActive(item.gameObject.FindInChild<UISprite>("sellout"), shopInfo.count == 0);
            //显示兑换数量
            UILabel count = item.gameObject.FindInChild<UILabel>("allNum");
            count.text = LanguageManager.GetWord("StoreShopView_200") + "[00cc2d]" + shopInfo.count + "/" + shopInfo.countLimit;
            // The exchange-count label appears only for items of type 2 that still have a count
            // above 0.
            NGUITools.SetActive(count, shopInfo.type == 2 && shopInfo.count > 0);   
            Color nameColor;
            GoodsConst.GetNameColor(shopInfo.goodsId, out nameStr, out nameColor);
            UILabel nameLabel = item.Find("mz").GetComponent<UILabel>();
            nameLabel.text = nameStr + " ×" + shopInfo.num;
            nameLabel.color = nameColor;
            UILabel priceLabel = item.Find("price").GetComponent<UILabel>();
            priceLabel.text = string.Empty + shopInfo.price;
            // The price is red when the balance is below it, otherwise green. It relies on myMoney
            // having been set by updateMoneyInfo before the draw.
            priceLabel.color = myMoney < shopInfo.price ? ColorConst.RED_COLOR : ColorConst.GREEN_COLOR; 
            setGoodsCostIcon(item, shopInfo);
        }

        /// <summary> 设置对应物品所要花费的货币种类
        /// 
        /// </summary>
        /// <param name="item"></param>
        /// <param name="shopInfo"></param>
        private void setGoodsCostIcon(Transform item, PShopItem shopInfo)
        {
            UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
            UISprite moneySprite = item.Find("jb").GetComponent<UISprite>();
            item.Find("jb").GetComponent<UISprite>().atlas = atlas;
            moneySprite.spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)shopInfo.priceType);
        }

        /// <summary>
        /// The 1-based position comes from finding the clicked slot's ItemContainer in
        /// commonGoodsList. The item list is then reread, and storeItems[pos-1] is the clicked
        /// item.
        /// </summary>
        private void commonItemOnClick(GameObject go)
        {
            byte pos = 100;
            ItemContainer ic = go.transform.Find("item").gameObject.GetComponent<ItemContainer>();
            for (byte i = 0; i < commonGoodsList.Count; i++)
            {
                if(ic == commonGoodsList[i].Find("item").gameObject.GetComponent<ItemContainer>())
                {
                    pos = (byte)(i+1);
                    break;
                }
            }
            StoreMode sm = Singleton<StoreMode>.Instance;
            storeItems = sm.GetStoreItems(sm.shopType);
            if (pos == 100 || null == storeItems)
            {
                return; 
            }
            PCustomDataType.PShopItem shopInfo = storeItems[pos - 1]; 
            go.FindInChild<UIToggle>("bg").value = true;
            // The alert panel's object is activated before its content is set.
            Singleton<StoreShopAlertView>.Instance.alertViewGameObject.SetActive(true);
            clickOpenTips(ic.GoodsId, pos, shopInfo);
            this.shopItemInfo = shopInfo;
            this.indexpos = pos;
        }
        /// <summary>
        /// Equipment ids are looked up as SysEquipVo and all others as SysItemVo, so one of the two
        /// is always null when sent to the alert view.
        /// </summary>
        private void clickOpenTips(uint GoodsId, byte pos, PCustomDataType.PShopItem shopItem)
        {
            SysEquipVo eqipVo = null;
            SysItemVo itemVo = null;
            if (GoodsConst.IsEquip(GoodsId))
            {
                eqipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(GoodsId);
            }
            else
            {
                itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(GoodsId);
            }
            Singleton<StoreShopAlertView>.Instance.setCurrentGoods(pos, shopItem, itemVo, eqipVo, myMoney);
        }
        private void instanticationAlertView()
        {
            // Init runs only on the first open of this view object.
            if (!isInstantiationAlertView) {
                Singleton<StoreShopAlertView>.Instance.Init(NGUITools.FindChild(gameObject, "alertView"));
            }   
            isInstantiationAlertView = true;
        }

        private void fadeOutSayContent()
        {
            vp_Timer.CancelAll("hideSayContent");
            // The pending hide is cancelled before a new one is scheduled 2 seconds later,
            // matching the 2-second fade from alpha 1 to 0.
            vp_Timer.In(2, hideSayContent, 1, 1);
            changeContentAlpha(2, 1, 0);
        }

        private void changeContentAlpha(float time, float fromAlpha, float toAlpha)
        {
            // Any earlier TweenAlpha is destroyed and a new one added, so each call starts from
            // its own from, to and duration values.
            TweenAlpha tAlpha = npcSayLabel.GetComponent<TweenAlpha>();
            if (null != tAlpha)
            {
                UnityEngine.Object.Destroy(tAlpha);
            }
            tAlpha = npcSayLabel.gameObject.AddComponent<TweenAlpha>();
            tAlpha.from = fromAlpha;
            tAlpha.to = toAlpha;
            tAlpha.style = UITweener.Style.Once;
            tAlpha.method = UITweener.Method.EaseIn;
            tAlpha.duration = time;
        }

        private void hideSayContent()
        {
            NGUITools.SetActive(npcSayLabel, false);
        }

        /// <summary>
        /// pos comes from StoreMode.buyPos and is 1-based. The slot is marked sold out and greyed
        /// without a full redraw.
        /// </summary>
        private void updateViewAfterBuy(byte pos)
        {
            NGUITools.SetActive(commonGoodsList[pos - 1].gameObject.FindInChild<UISprite>("sellout"), true);
            ItemContainer ic = commonGoodsList[pos - 1].transform.Find("item").gameObject.GetComponent<ItemContainer>();
            NGUITools.SetSpriteGray(ic.gameObject.FindInChild<UISprite>(ItemContainer.IC_ICON), true);

            SysEquipVo eqipVo = null;
            SysItemVo itemVo = null;
            if (GoodsConst.IsEquip(ic.GoodsId))
            {
                eqipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(ic.GoodsId);
            }
            else
            {
                itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(ic.GoodsId);
            }
            // Sends shopItemInfo, the item last selected in this view, along with the bought
            // position.
            Singleton<StoreShopAlertView>.Instance.setCurrentGoods(pos, shopItemInfo, itemVo, eqipVo, myMoney);
        }
        #endregion
    }

    public class StoreConstVo
    {
    }


    /// <summary> 被选中的商品
    /// 
    /// </summary>
    #region 临时添加
    public class SelectedGoods
    {
        public uint id = 0;          //选中商品的id
        public uint num = 0;          //所有选中商品的数量
        public ushort type = 0;      //选中商品的类型
        public ushort subType = 0;   //选中商品的子类型
    }

    /// <summary> 商城限购物品信息
    /// 
    /// </summary>
    public class LimitGoods
    {
        public uint id = 0;                //限购商品的ID
        public uint sum = 0;               //限购商品的数量
        public byte pos = 0;                 //限购商品在服务器商城数据存储数组中的位置
        public uint price = 0;               //限购商品的价格
        public uint count = 0;               //商城限购物品的个数限制
    }

    public class GoldGoods
    {
        public uint id = 0;
        public uint remain = 0;
    }

    /// <summary>
    /// Manual refresh info read in refreshOnClick. A moneyType of 0 there means no refresh is
    /// offered. money is the cost and num is the count shown in the tip.
    /// </summary>
    public class RefreshVo
    {
        public byte moneyType = 0;
        public uint money = 0;
        public ushort num = 0;
    }
    #endregion
}
