/*
 * Shows the guild auction panel, with a list of auction rows and a dividend panel. It asks
 * GuildAuctionControl for the list when the view opens, after a successful buy and after a bid
 * update. The reply arrives through GuildAuctionModel's dataUpdatedWithParam event and redraws the
 * reused AuctionItem rows. Every frame the view passes time to each row, and each row redraws its
 * countdown about once per second. When a countdown runs out, the first row to notice requests a
 * fresh list and sets GuildAuctionModel.IsReset. UpdateAuctionList clears IsReset, so each expiry
 * leads to just one request until the new list has been drawn.
 */
using System;
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.core;
using com.game.module.effect;
using com.game.sound;
using com.game.vo;
using Kit;
using Proto;
using PCustomDataType;
using UnityEngine;
using com.game.module.test;
using com.game;
using Com.Game.Module.Guild;
using Com.Game;
using com.game.module.SystemData;
using Com.Game.Module.Functions;
using com.game.utils;
using Assets.Scripts.com.game.module.ChallengeTheLords;

namespace Assets.Scripts.com.game.module.Auction
{
    /// <summary>
    /// Panel view that owns the row pool, the category toggles and the dividend widgets, and
    /// handles list replies from the server.
    /// </summary>
    class SubGuildAuctionView : BaseView<SubGuildAuctionView>
    {
        /// <summary>
        /// Hidden prototype row; UpdateAuctionList clones it with NGUITools.AddChild whenever the
        /// list is longer than the pool.
        /// </summary>
        private GameObject m_auctionItem;

        private UIGrid m_grid;

        private GameObject toggleGrid;
        private UIToggle togMode;

        /// <summary>
        /// Row pool. Entry i always shows entry i of the ordered auction list; surplus rows are
        /// hidden rather than destroyed, so they can be reused on the next refresh.
        /// </summary>
        public List<AuctionItem> items = new List<AuctionItem>();
        /// <summary>
        /// Category passed to every GetAuctionItemsInfo request the view makes; starts at 1 and is
        /// changed only by OnTagClick.
        /// </summary>
        public byte m_auctionType = 1;

        private Button m_guildEquip;
        private Button m_guildJewel;
        private Button m_guildMeterials;
        private Button m_guildDebris;
        private Button m_serverEquip;
        private Button m_serverJewel;
        private Button m_serverMeterials;
        private Button m_serverDebris;

        private GameObject go_dividend;
        private GameObject go_dividend_state_0;
        private UILabel lab_dividend_state_0_title;
        private GameObject go_dividend_state_1;
        private UILabel lab_dividend_state_1_title;
        private UILabel lab_dividend_state_1_num;


        private UILabel lab_shop_title1;
        private UILabel lab_shop_title2;
        private UILabel lab_shop_title3;

        /// <summary>
        /// Last full list reply (code 162_1), kept so HandleAfterOpenView can redraw the dividend
        /// panel on reopen before a new reply arrives.
        /// </summary>
        Proto.GuildAuctionInfoMsg_162_1 listInfo;

        public override bool IsLazyUI
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        /// <summary>
        /// The find order matters: toggleGrid and togMode must be set before InitToggles clones
        /// from togMode.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            items.Clear();

            lab_shop_title1 = FindInChild<UILabel>("diban/shop_title/lab_shop_title1");
            lab_shop_title1.text = LanguageManager.GetWord("GuildAuctionView_Shop_title_1");

            lab_shop_title2 = FindInChild<UILabel>("diban/shop_title/lab_shop_title2");
            lab_shop_title2.text = LanguageManager.GetWord("GuildAuctionView_Shop_title_2");

            lab_shop_title3 = FindInChild<UILabel>("diban/shop_title/lab_shop_title3");
            lab_shop_title3.text = LanguageManager.GetWord("GuildAuctionView_Shop_title_3");

            this.m_auctionItem = this.FindChild("bg_right/auction/Grid/0");
            // Hides the prototype itself so that only clones, which UpdateAuctionList activates,
            // appear in the grid.
            this.m_auctionItem.gameObject.SetActive(false);
            this.m_grid = this.FindInChild<UIGrid>("bg_right/auction/Grid");
            this.toggleGrid = this.FindChild("toggles");
            this.togMode = this.FindInChild<UIToggle>("toggles/0");
            InitToggles();

            go_dividend = FindChild("bg_right/go_dividend");
            go_dividend_state_0 = NGUITools.FindChild(go_dividend, "go_dividend_0");
            lab_dividend_state_0_title = NGUITools.FindInChild<UILabel>(go_dividend_state_0, "lab_dividend_0");
            go_dividend_state_1 = NGUITools.FindChild(go_dividend, "go_dividend_1");
            lab_dividend_state_1_title = NGUITools.FindInChild<UILabel>(go_dividend_state_1, "lab_dividend_1");
            lab_dividend_state_1_num = NGUITools.FindInChild<UILabel>(go_dividend_state_1, "lab_dividendNum");
        }

        /// <summary>
        /// Makes sure toggles named "1" and "2" exist under toggleGrid, cloning togMode for any
        /// that are missing. Both labels of a toggle get the same text. Toggle 1 starts active and
        /// toggle 2 is hidden, and the togMode template is hidden last.
        /// </summary>
        private void InitToggles()
        {
            for (int i = 1; i <= 2; i++)
            {
                UIToggle tog = NGUITools.FindInChild<UIToggle>(toggleGrid.gameObject, i.ToString());
                if (tog == null)
                {
                    tog = NGUITools.AddMissingComponent<UIToggle>(NGUITools.AddChild(toggleGrid.gameObject, togMode.gameObject));
                    tog.name = i.ToString();
                    // Clones are stacked 65 units downward: i = 1 sits at y 0 and i = 2 at y -65.
                    tog.transform.localPosition = new Vector3(0, (i - 1) * -65, 0);
                }
                string content = string.Empty;
                switch (i)
                {
                    case 1:
                        content = "家族拍卖";
                        break;
                    case 2:
                        content = "全服拍卖";
                        break;
                    default:
                        break;
                }
                tog.FindInChild<UILabel>("select/name").text = content;
                tog.FindInChild<UILabel>("Sprite/name").text = content;
                byte m_Type = (byte)i;
                if (i == 1)
                    tog.startsActive = true;
                else if (i == 2)
                {
                    tog.gameObject.SetActive(false);
                }
            }
            this.togMode.gameObject.SetActive(false);
        }

        /// <summary>
        /// The dividend panel stays hidden until data is known; a cached reply from an earlier open
        /// redraws it at once.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            go_dividend.SetActive(false);
            if (listInfo != null)
                ShowDividendInfo(listInfo.isJoin == 1, listInfo.profitRebate);
        }

        /// <summary>
        /// Must mirror RegisterUpdateHandler so the singletons stop calling into this view after it
        /// closes.
        /// </summary>
        public override void CancelUpdateHandler()
        {
            AuctionMode.Instance.dataUpdated -= DataUpdated;
            GuildAuctionModel.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        /// <summary>
        /// Subscribes to both models and also replaces GuildMode's RedPoints with a new empty list
        /// each time the view registers.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            AuctionMode.Instance.dataUpdated += DataUpdated;
            GuildAuctionModel.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            GuildMode.Instance.RedPoints = new List<UInt16>();
        }

        /// <summary>
        /// Dispatches by protocol code. 162_1 caches the full list, rebuilds the rows and the
        /// dividend panel. 162_2 only casts its payload. 162_3 requests the whole list again
        /// instead of patching one row.
        /// </summary>
        void DataUpdatedWithParam(object sender, int code, object param)
        {
            switch (code)
            {
                case GuildAuctionControl.CODE_162_1:
                    listInfo = (Proto.GuildAuctionInfoMsg_162_1)param;
                    UpdateAuctionList(listInfo.auctionList);
                    ShowDividendInfo(listInfo.isJoin == 1, listInfo.profitRebate);
                    break;
                case GuildAuctionControl.CODE_162_2:
                    Proto.GuildAuctionBidMsg_162_2 response_bid = (Proto.GuildAuctionBidMsg_162_2)param;
                    break;
                case GuildAuctionControl.CODE_162_3:
                    Proto.GuildAuctionBidMsg_162_2 updateAuctionItemInfo = (Proto.GuildAuctionBidMsg_162_2)param;
                    UpdateAuctionItemInfo(updateAuctionItemInfo);
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Only a buy success from AuctionMode triggers a refetch of the current category; any
        /// other sender or code is ignored.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == AuctionMode.Instance && code == AuctionMode.UPDATE_BUY_SUCCESS)
            {
                GuildAuctionControl.Instance.GetAuctionItemsInfo(m_auctionType);
            }
        }

        /// <summary>
        /// The request goes out before base.OpenView; the reply comes back asynchronously through
        /// DataUpdatedWithParam.
        /// </summary>
        public override void OpenView()
        {
            GuildAuctionControl.Instance.GetAuctionItemsInfo(m_auctionType);
            base.OpenView();
        }

        /// <summary>
        /// Always shows the dividend panel. When the player has not joined, only state 0 with its
        /// description shows. When joined, state 1 shows a title formatted with ":" and the rebate
        /// number as plain text.
        /// </summary>
        private void ShowDividendInfo(bool isJoined, uint num)
        {
            go_dividend.SetActive_EX(true);
            if (!isJoined)
            {
                lab_dividend_state_0_title.text = String.Format(LanguageManager.GetWord("GuildAuctionView_Dividend_desc"));
                go_dividend_state_0.SetActive_EX(true);
                go_dividend_state_1.SetActive_EX(false);
            }
            else
            {
                go_dividend_state_0.SetActive_EX(false);
                go_dividend_state_1.SetActive_EX(true);
                lab_dividend_state_1_title.text = String.Format(LanguageManager.GetWord("GuildAuctionView_Dividend_title"), ":");
                lab_dividend_state_1_num.text = num.ToString();
            }
        }

        /// <summary>
        /// The payload is not read; the whole list for m_auctionType is requested again.
        /// </summary>
        private void UpdateAuctionItemInfo(Proto.GuildAuctionBidMsg_162_2 updateAuctionItemInfo)
        {
            GuildAuctionControl.Instance.GetAuctionItemsInfo(m_auctionType);
        }

        /// <summary>
        /// Sends the frame delta to every pooled row, hidden ones included; each row limits its own
        /// redraw to about once per second.
        /// </summary>
        public override void Update()
        {
            base.Update();
            if (items != null)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    items[i].Update(Time.deltaTime);
                }
            }
        }

        /// <summary>
        /// Moves the first entry whose goodsId is 191050 to the front and keeps the order of the
        /// others. It changes the list in place and returns the same list. Example: [A, B,
        /// X(191050), C] becomes [X, A, B, C]. With no match the list is unchanged.
        /// </summary>
        List<PGuildAuction> TogHongHuangEquipt(List<PGuildAuction> auctionList)
        {

            PGuildAuction hmEquipt = auctionList.Find(
                (PGuildAuction p) =>
                {
                    return p.goodsId == 191050;
                }
                );

            if (hmEquipt != null)
            {
                auctionList.Remove(hmEquipt);
                auctionList.Insert(0, hmEquipt);
            }

            return auctionList;
        }

        static Predicate<PGuildAuction> buf;

        /// <summary>
        /// Puts a qualifying a before b. Otherwise it returns 1 whether or not b qualifies, so no
        /// path ever returns 0.
        /// </summary>
        private int Compare(PGuildAuction a, PGuildAuction b)
        {
            if (isHongHuangEquipt(a.goodsId))
            {
                return -1;
            }
            else if (isHongHuangEquipt(b.goodsId))
            {
                return 1;
            }
            return 1;
        }

        /// <summary>
        /// For ids that GoodsConst.IsEquip accepts, the equip table decides: pos 1 and grade 10
        /// qualify. Otherwise only id 191050 qualifies.
        /// </summary>
        private bool isHongHuangEquipt(uint goodsId)
        {

            if (GoodsConst.IsEquip(goodsId))
            {
                SysEquipVo equipData = BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsId);
                return (equipData.pos == 1 && equipData.grade == 10) ? true : false;
            }
            else if (goodsId == 191050)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reuses pooled rows by index and clones new ones from the template when the list is
        /// longer. It then hides the surplus rows from the tail, repositions the grid and clears
        /// IsReset.
        /// </summary>
        private void UpdateAuctionList(List<PGuildAuction> list)
        {
            List<PGuildAuction> orderList = TogHongHuangEquipt(list);
            for (int i = 0; i < orderList.Count; i++)
            {
                if (items.Count > i)
                {
                    items[i].SetData(orderList[i], i);
                }
                else
                {
                    GameObject go = NGUITools.AddChild(m_grid.gameObject, m_auctionItem);
                    go.SetActive(true);
                    AuctionItem item = new AuctionItem(go);
                    items.Add(item);
                    item.SetData(orderList[i], i);
                }

                // The returned bool is ignored; the call is made for its side effect of toggling
                // the disabled overlays on both buttons.
                items[i].CheckState(orderList[i].state);
                items[i].m_thisObj.SetActive(true);
            }
            if (items.Count > orderList.Count)
            {
                // Hides the tail. Example: 5 rows and 3 entries give a count of 2; i = 0 hides
                // items[4] and i = 1 hides items[3].
                for (int i = 0; i < (items.Count - orderList.Count); i++)
                {
                    items[items.Count - i - 1].m_thisObj.SetActive(false);
                }
            }
            m_grid.Reposition();
            // Clearing the flag lets the next expired countdown in ShowCD send one more list
            // request.
            GuildAuctionModel.Instance.IsReset = false;
        }


        /// <summary>
        /// Destroys every row object and empties the pool, so the next UpdateAuctionList rebuilds
        /// all rows from the template.
        /// </summary>
        private void ClearList()
        {
            for (int i = 0; i < items.Count; i++)
            {
                UnityEngine.Object.Destroy(items[i].m_thisObj.gameObject);
            }
            items.Clear();
        }

        private void OnCloseBtnClick(GameObject go)
        {
            CloseView();
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        /// <summary>
        /// The parameter hides the field, so "this." is needed to store it before the request is
        /// sent.
        /// </summary>
        private void OnTagClick(byte m_auctionType)
        {
            this.m_auctionType = m_auctionType;
            GuildAuctionControl.Instance.GetAuctionItemsInfo(m_auctionType);
        }

    }

    /// <summary>
    /// One auction row bound to a cloned GameObject. It keeps the last PGuildAuction given to
    /// SetData so its countdown can be redrawn later.
    /// </summary>
    class AuctionItem
    {

        public GameObject m_thisObj;

        private GameObject go_joinedFlag;

        private GameObject go_selledFlag;

        private ItemContainer m_itemIcon;
        public UILabel m_curAuctionPrice;
        private UILabel m_curAuctionPriceState;

        private UILabel m_itemName;
        private UISprite bg;

        private GameObject go_bidding;
        private UILabel m_addPrice;
        private UILabel m_fixedPrice;
        private Button m_buyButton;
        private UILabel lab_auctionPrice;

        private Button m_auctionButton;


        private GameObject m_buyBtnDis;
        private GameObject m_auctionBtnDis;

        private UILabel lab_biddingCD;
        private UILabel lab_biddingState;
        private GameObject go_curPrice;

        /// <summary>
        /// Copy of auction.state taken in SetData.
        /// </summary>
        public byte m_state;

        /// <summary>
        /// Auction id sent by both the bid and the buy button.
        /// </summary>
        public uint m_goodsAuctionId;

        PCustomDataType.PGuildAuction auction;

        /// <summary>
        /// Time.time of the last countdown redraw; Update compares against it to redraw about once
        /// per second.
        /// </summary>
        private float startTime;

        /// <summary>
        /// Current price as displayed by SetData.
        /// </summary>
        public uint price;

        /// <summary>
        /// Looks up child widgets by fixed paths. Both price labels are named "fixedPrice", but
        /// m_fixedPrice sits under the buy button and lab_auctionPrice under the bid button. The
        /// sold flag starts hidden.
        /// </summary>
        public AuctionItem(GameObject obj)
        {

            this.m_thisObj = obj;
            go_joinedFlag = NGUITools.FindChild(m_thisObj, "go_joinedFlag");
            go_selledFlag = NGUITools.FindChild(m_thisObj, "go_selledFlag");
            go_selledFlag.SetActive(false);
            m_itemIcon = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(m_thisObj, "itemIcon")).initContainer();
            this.m_itemName = NGUITools.FindInChild<UILabel>(m_thisObj, "itemName");
            this.bg = NGUITools.FindInChild<UISprite>(m_thisObj, "background");

            this.m_curAuctionPrice = NGUITools.FindInChild<UILabel>(this.m_thisObj, "curPrice/auctionPrice");
            this.m_curAuctionPriceState = NGUITools.FindInChild<UILabel>(this.m_thisObj, "curPrice/lab_priceBiddingState");

            go_bidding = NGUITools.FindChild(this.m_thisObj, "go_bidding");
            m_auctionButton = NGUITools.FindInChild<Button>(go_bidding, "btn_auctionBuy");
            m_auctionButton.onClick = OnAuctionButtonClick;
            m_buyButton = NGUITools.FindInChild<Button>(go_bidding, "btn_buy");
            m_buyButton.onClick = OnBuyButtonClick;


            m_fixedPrice = m_buyButton.FindInChild<UILabel>("fixedPrice");
            m_addPrice = m_auctionButton.FindInChild<UILabel>("addPrice");

            m_buyBtnDis = m_buyButton.FindChild("disable");
            m_auctionBtnDis = m_auctionButton.FindChild("disable");

            lab_auctionPrice = m_auctionButton.FindInChild<UILabel>("fixedPrice");

            lab_biddingCD = NGUITools.FindInChild<UILabel>(go_bidding, "lab_biddingCD");
            lab_biddingState = NGUITools.FindInChild<UILabel>(go_bidding, "lab_biddingState");

            go_curPrice = NGUITools.FindChild(m_thisObj, "curPrice");
        }

        /// <summary>
        /// Stores this row as the model's current item before sending the bid request with this
        /// row's auction id.
        /// </summary>
        private void OnAuctionButtonClick(GameObject go)
        {
            GuildAuctionModel.Instance.CurItem = this;
            GuildAuctionControl.Instance.Send_162_3(this.m_goodsAuctionId);
        }

        /// <summary>
        /// Buys one unit; success returns as AuctionMode.UPDATE_BUY_SUCCESS, and the view's
        /// DataUpdated then refetches the list.
        /// </summary>
        private void OnBuyButtonClick(GameObject go)
        {
            AuctionControl.Instance.Buy(this.m_goodsAuctionId, 1);
        }

        /// <summary>
        /// Fills the row from one auction entry and restarts the countdown timer. Example: a fixed
        /// price of 100 with num 3 shows 300 on the buy button.
        /// </summary>
        public void SetData(PCustomDataType.PGuildAuction auction, int index = 0)
        {
            this.auction = auction;
            this.startTime = Time.time;
            this.m_state = auction.state;

            m_fixedPrice.text = (auction.fixedPrice * auction.num).ToString();
            m_addPrice.text = string.Empty;
            string itemName = string.Empty;
            // The name comes from the item table, falling back to the equip table when no item
            // record exists.
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(auction.goodsId);
            if (itemVo == null)
            {
                SysEquipVo equipData = BaseDataMgr.instance.GetDataById<SysEquipVo>(auction.goodsId);
                itemName = equipData.name;
            }
            else
            {
                itemName = itemVo.name;
            }

            // Index 0 keeps the prefab background; other rows alternate, with even indexes using
            // diban15 and odd ones diban16.
            if (index != 0)
            {
                bg.spriteName = index % 2 == 0 ? "diban15" : "diban16";
            }

            this.m_itemIcon.setGoods(auction.goodsId, 0, true);
            this.m_itemIcon.setItemCount(auction.num, true);
            this.m_itemIcon.updateGoodsSprite();
            m_goodsAuctionId = auction.auctionId;
            this.m_itemName.text = "[62432b]" + itemName;
            // With no bidder (currRoleId 0) the shown price is auction.price. Otherwise it is
            // price minus perPrice: for example, 1200 - 100 = 1100. The bid button always shows
            // the full auction.price.
            this.price = auction.currRoleId == 0 ? auction.price : auction.price - auction.perPrice;
            this.m_curAuctionPrice.text = this.price.ToString();

            lab_auctionPrice.text = auction.price.ToString();

            // State 1 shows an end countdown and the joined flag, state 2 a start countdown; any
            // other state is drawn as sold. The "00:00:00" text is a placeholder that ShowCD
            // replaces at the end of SetData.
            if (auction.state == 1)
            {
                lab_biddingCD.text = String.Format(LanguageManager.GetWord("GuildAuctionView_Biddend_EndCD"), "00:00:00");

                go_joinedFlag.SetActive_EX(auction.isBidder == 1);
                lab_biddingState.gameObject.SetActive(false);
                m_buyButton.gameObject.SetActive(true);
                m_auctionButton.gameObject.SetActive(true);
                // Status text: the player's own bid uses BiddendState_1, another player's bid
                // BiddendState_0, and no bid BiddendState_3.
                if (auction.currRoleId == MeVo.instance.Id)
                {
                    this.m_curAuctionPriceState.text = LanguageManager.GetWord("GuildAuctionView_BiddendState_1");
                }
                else
                {
                    this.m_curAuctionPriceState.text = LanguageManager.GetWord(auction.currRoleId != 0 ? "GuildAuctionView_BiddendState_0" : "GuildAuctionView_BiddendState_3");
                }
                // With no bidder the cost icon and price are hidden, and the sprite and status
                // label drop to y 4; with a bidder they sit at y 26.
                if (auction.currRoleId == 0)
                {
                    NGUITools.FindChild(go_curPrice, "costItem").SetActive_EX(false);
                    NGUITools.FindChild(go_curPrice, "auctionPrice").SetActive_EX(false);
                    NGUITools.FindChild(go_curPrice, "Sprite").transform.localPosition = Vector3.up * 4;
                    this.m_curAuctionPriceState.transform.localPosition = Vector3.up * 4;
                }
                else
                {
                    NGUITools.FindChild(go_curPrice, "costItem").SetActive_EX(true);
                    NGUITools.FindChild(go_curPrice, "auctionPrice").SetActive_EX(true);
                    NGUITools.FindChild(go_curPrice, "Sprite").transform.localPosition = Vector3.up * 26;
                    this.m_curAuctionPriceState.transform.localPosition = Vector3.up * 26;
                }
            }
            else if (auction.state == 2)
            {
                lab_biddingCD.text = String.Format(LanguageManager.GetWord("GuildAuctionView_Biddend_StartCD"), "00:00:00");
                go_joinedFlag.SetActive_EX(false);
                lab_biddingState.gameObject.SetActive(false);
                m_buyButton.gameObject.SetActive(true);
                m_auctionButton.gameObject.SetActive(true);
                if (auction.currRoleId == MeVo.instance.Id)
                {
                    this.m_curAuctionPriceState.text = LanguageManager.GetWord("GuildAuctionView_BiddendState_1");
                }
                else
                {
                    this.m_curAuctionPriceState.text = LanguageManager.GetWord(auction.currRoleId != 0 ? "GuildAuctionView_BiddendState_0" : "GuildAuctionView_BiddendState_3");
                }
                if (auction.currRoleId == 0)
                {
                    NGUITools.FindChild(go_curPrice, "costItem").SetActive_EX(false);
                    NGUITools.FindChild(go_curPrice, "auctionPrice").SetActive_EX(false);
                    NGUITools.FindChild(go_curPrice, "Sprite").transform.localPosition = Vector3.up * 4;
                    this.m_curAuctionPriceState.transform.localPosition = Vector3.up * 4;
                }
                else
                {
                    NGUITools.FindChild(go_curPrice, "costItem").SetActive_EX(true);
                    NGUITools.FindChild(go_curPrice, "auctionPrice").SetActive_EX(true);
                    NGUITools.FindChild(go_curPrice, "Sprite").transform.localPosition = Vector3.up * 26;
                    this.m_curAuctionPriceState.transform.localPosition = Vector3.up * 26;
                }

            }
            else
            {
                // Sold rows hide both buttons and show the winning buyer's name, formatted with
                // ":" as the first argument.
                lab_biddingCD.text = String.Format(LanguageManager.GetWord("GuildAuctionView_Biddend_StartCD"), "00:00:00");

                NGUITools.FindChild(go_curPrice, "costItem").SetActive_EX(true);
                NGUITools.FindChild(go_curPrice, "auctionPrice").SetActive_EX(true);
                NGUITools.FindChild(go_curPrice, "Sprite").transform.localPosition = Vector3.up * 26;
                this.m_curAuctionPriceState.transform.localPosition = Vector3.up * 26;

                this.m_curAuctionPriceState.text = LanguageManager.GetWord("GuildAuctionView_BiddendState_2");

                m_buyButton.gameObject.SetActive(false);
                m_auctionButton.gameObject.SetActive(false);
                lab_biddingState.gameObject.SetActive(true);
                lab_biddingState.text = String.Format(LanguageManager.GetWord("GuildAuctionView_Biddend_Succer"), ":", auction.buyerName);
            }
            ShowCD();
        }

        /// <summary>
        /// Redraws the countdown once more than one second has passed since startTime, then resets
        /// startTime; a row with no data clears its label.
        /// </summary>
        public void Update(float delta)
        {
            if (auction != null)
            {
                if (Time.time - 1 > startTime)
                {
                    ShowCD();
                    startTime = Time.time;
                }
            }
            else
            {
                lab_biddingCD.text = string.Empty;
            }
        }

        /// <summary>
        /// The countdown is the auction's endTime minus the server timestamp, shown as hh:mm:ss.
        /// State 1 uses the end text; every other state uses the start text.
        /// </summary>
        private void ShowCD()
        {
            long cd = auction.endTime - ServerTime.Instance.Timestamp;
            if (cd >= 0)
            {
                if (auction.state == 1)
                {
                    lab_biddingCD.text = String.Format(LanguageManager.GetWord("GuildAuctionView_Biddend_EndCD"), TimeUtil.GetTimeHhmmss((int)cd));
                }
                else
                {
                    lab_biddingCD.text = String.Format(LanguageManager.GetWord("GuildAuctionView_Biddend_StartCD"), TimeUtil.GetTimeHhmmss((int)cd));
                }
            }
            else
            {
                // After expiry, the first active row in state 1 or 2 to see IsReset false clears
                // its label, requests the list for category 1 and sets IsReset. Other rows then
                // skip this until UpdateAuctionList clears the flag.
                if (!GuildAuctionModel.Instance.IsReset && m_thisObj.activeSelf && (auction.state == 1 || auction.state == 2))
                {
                    lab_biddingCD.text = string.Empty;

                    GuildAuctionControl.Instance.GetAuctionItemsInfo(1);
                    GuildAuctionModel.Instance.IsReset = true;
                }
                return;
            }
        }

        /// <summary>
        /// Shows the disabled overlays on both buttons only for state 2, and returns true only for
        /// state 1.
        /// </summary>
        public bool CheckState(byte state)
        {
            m_buyBtnDis.SetActive(state == 2);
            m_auctionBtnDis.SetActive(state == 2);
            return state == 1;
        }
    }
}
