/*
 * Main black-market panel, loaded from an asset bundle into the middle layer. Show asks the server
 * for coin and slot data, and the info reply opens the view. Its open handler closes the goods
 * panel and draws the coin balance, refresh-item count, slot grid and refresh cost; closing
 * reopens the goods panel. After that the view redraws from BlackMarketMode notifications for
 * coin, slot list or purchase, and countdown tick. Slot cells are reused grid children cloned from
 * a hidden template, and each cell's name holds its index into posInfo so a click can find its
 * slot. Buying goes through an OK/cancel prompt, and refreshing pays with the item or with
 * diamonds.
 */
using System.Collections.Generic;

using UnityEngine;

using com.game.module.test;
using com.game.manager;
using com.game.utils;
using com.game.sound;
using Com.Game.Module.Manager;
using com.game.data;
using com.game;
using com.game.consts;
using com.game.vo;
using com.game.Public.Confirm;

using Com.Game.Module.Role;

using Proto;
using com.game.Public.Message;

/**
 * 黑市面板
 * */
namespace Assets.Scripts.com.game.module.BlackMarket
{
    class BlackMarketView : BaseView<BlackMarketView>
    {
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        public override string url
        {
            get
            {
                return "UI/BlackMarket/BlackMarketView.assetbundle";
            }
        }
        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        private UILabel txtCoinOwn;

        private UILabel txtItemCount;
        private UILabel txtDiam;
        private UILabel txtTime;

        private UIScrollView scrollView;


        private UIGrid grid;

        private GameObject gridItemTemplate;

        private UILabel txtCost;

        public Button btnRefresh;

        protected override void Init()
        {
            this.FindInChild<Button>("window/btn_close").onClick = (go) =>{
                this.CloseView();
            };

            btnRefresh = this.FindInChild<Button>("window/bottom/btn_refresh");
            btnRefresh.onClick = OnBtnRefreshClick;

            scrollView = this.FindInChild<UIScrollView>("window/part1/ScrollView");
            grid = this.FindInChild<UIGrid>("window/part1/ScrollView/Grid");
            // Child 01 is the template and stays hidden as grid child 0; UpdateGrid clones it and
            // fills children from index 1 onward.
            gridItemTemplate = this.FindChild("window/part1/ScrollView/Grid/01");
            gridItemTemplate.SetActive(false);

            txtTime = this.FindInChild<UILabel>("window/bottom/time");
            txtCoinOwn = this.FindInChild<UILabel>("window/bottom/moneyValue");
            txtItemCount = this.FindInChild<UILabel>("window/bottom/cost/item/num");
            txtDiam = this.FindInChild<UILabel>("window/bottom/cost/money/num");
            txtCost = this.FindInChild<UILabel>("window/bottom/cost/txt");

            // The template gets the coin icon before any cloning, so every clone inherits it.
            SetBlackCoinIcon(NGUITools.FindInChild<UISprite>(gridItemTemplate, "icon"));
            SetBlackCoinIcon(NGUITools.FindInChild<UISprite>(gameObject, "window/bottom/jb"));
            UISprite icon = this.FindInChild<UISprite>("window/bottom/cost/item/icon");
            icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            // Item 100012 is the item that pays for a refresh, counted in the bag; its icon comes
            // from the CommonIcon atlas.
            icon.spriteName = BaseDataMgr.instance.GetDataById<SysItemVo>(100012u).icon.ToString();
        }
        public void Show()
        {

            // The coin request is skipped once coin data exists. The info request always goes out,
            // and its reply opens the view.
            Singleton<BlackMarketControl>.Instance.request1();
            Singleton<BlackMarketControl>.Instance.request2();
        }
        
        protected override void HandleAfterOpenView()
        {
            // The goods panel stays closed while this one is open and is reopened in
            // HandleBeforeCloseView.
            Singleton<GoodsView>.Instance.CloseView();

            txtItemCount.text = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100012u).ToString();
            UpdateCoin();

            UpdateGrid();
            updateRefreshInfo();
        }
        protected override void HandleBeforeCloseView()
        {
            Singleton<GoodsView>.Instance.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<BlackMarketMode>.Instance.dataUpdated += new DataUpateHandler(DataUpdated);
        }
        public override void CancelUpdateHandler()
        {
            // A new delegate built from the same method removes the one added earlier, because
            // delegate equality compares target and method.
            Singleton<BlackMarketMode>.Instance.dataUpdated -= new DataUpateHandler(DataUpdated);
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<BlackMarketMode>.Instance)
            {
                if (code == Singleton<BlackMarketMode>.Instance.UPDATE_CODE_1)
                {
                    UpdateCoin();
                }
                else if (code == Singleton<BlackMarketMode>.Instance.UPDATE_CODE_2 || code == Singleton<BlackMarketMode>.Instance.UPDATE_CODE_3)
                {
                    // Codes 2 and 3 redraw the grid and cost text. Any pending updateCallback then
                    // runs once and is cleared.
                    UpdateGrid(false);
                    updateRefreshInfo();
                    if (updateCallback != null)
                    {
                        updateCallback();
                        updateCallback = null;
                    }
                }
                else if (code == Singleton<BlackMarketMode>.Instance.UPDATE_CODE_4)
                {
                    // Each countdown tick rewrites only the time label.
                    updateTime();
                }
            }
        }

        private void UpdateCoin()
        {
            txtCoinOwn.text = Singleton<BlackMarketMode>.Instance.coin.ToString();
        }
        private void UpdateGrid(bool resetScrollView = true)
        {
            //清除旧的
            for (int i = grid.transform.childCount - 1; i >= 0; --i)
            {
                // Every child, the template included, is hidden first, so cells left over from a
                // longer list stay hidden.
                grid.transform.GetChild(i).gameObject.SetActive(false);
            }

            List<PCustomDataType.PBlackMarket> blackMarkets = Singleton<BlackMarketMode>.Instance.posInfo;
            PCustomDataType.PBlackMarket blackMarket;
            GameObject tempGameObject;
            SysEquipVo sEquipVo = null;
            SysItemVo sysItemVo = null;
            
            for (int i = 0; i < blackMarkets.Count; ++i)
            {
                // Child 0 is the template, so slot i uses child i+1. Example: with 2 children and
                // 3 slots, slot 0 reuses child 1 and slots 1 and 2 become new clones.
                if (i + 1 >= grid.transform.childCount)
                {
                    tempGameObject = NGUITools.AddChild(grid.gameObject, gridItemTemplate);
                }
                else
                {
                    tempGameObject = grid.transform.GetChild(i + 1).gameObject;
                }
                // The name is the slot index that OnShopItemClick parses back.
                tempGameObject.name = i.ToString();
                tempGameObject.SetActive(true);
                tempGameObject.GetComponent<Button>().onClick = OnShopItemClick;
                if (i == 0)
                {
                    // The first cell's button is stored in guideButton.
                    guideButton = tempGameObject.GetComponent<Button>();
                }
                blackMarket = blackMarkets[i];
                // Equipment rows read SysEquipVo and all others read SysItemVo; the name text and
                // its color both come from the chosen table.
                bool isEquip = GoodsConst.IsEquip(blackMarket.goodsId);
                if (isEquip)
                {
                    sEquipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(blackMarket.goodsId);
                }
                else
                {
                    sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(blackMarket.goodsId);
                }
                
                ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(tempGameObject.transform.Find("item").gameObject).initContainer();
                container.equipTipsModeClick = false;
                container.setGoods(blackMarket.goodsId);
                container.updateGoodsSprite();
                // The sold-out mark is shown exactly when the slot can no longer be bought.
                NGUITools.SetActive(NGUITools.FindInChild<UISprite>(tempGameObject, "sellout"), !blackMarket.canBuy);
                UILabel nameLabel = NGUITools.FindInChild<UILabel>(tempGameObject, "mz");
                if (isEquip)
                {
                    nameLabel.text = ColorUtils.GetEquipColor(sEquipVo.color, sEquipVo.name + "X" + blackMarket.num);
                }
                else
                {
                    nameLabel.text = ColorUtils.GetEquipColor(sysItemVo.color, sysItemVo.name + "X" + blackMarket.num);
                }
                UILabel priceLabel = NGUITools.FindInChild<UILabel>(tempGameObject, "price");
                priceLabel.text = string.Empty + blackMarket.price;
                // Green when the current coin balance covers the price, red otherwise.
                priceLabel.color = (Singleton<BlackMarketMode>.Instance.coin >= blackMarket.price) ? ColorConst.GREEN_COLOR : ColorConst.RED_COLOR;
                
            }

            // Lays out the cells after all of them are filled.
            grid.Reposition();
            
        }

        public override void CloseView()
        {
            base.CloseView();
        }
        private void updateRefreshInfo()
        {
            uint goodsCount=Singleton<GoodsMode>.Instance.getGoodsCountInBag(100012u);
            SysItemVo sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(100012u);
            // Owning any refresh item shows its name and count; otherwise the text shows the
            // diamond price and the refresh counts.
            if (goodsCount>0)
            {
                txtCost.text = string.Format(LanguageManager.GetWord("BlackMarketView_100"), sysItemVo.name, goodsCount);
            }
            else
            {
                SysPriceVo sysPriceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4604u);
                // The diamond cost indexes the price array by refreshes used and holds at the last
                // entry once the array runs out. Example: with an array of 10, 20, 50, one refresh
                // used gives 20 and four used give 50.
                uint diamCost = (Singleton<BlackMarketMode>.Instance.diamRefreshCount >= sysPriceVo.diam.Length) ? sysPriceVo.diam[sysPriceVo.diam.Length-1] : sysPriceVo.diam[Singleton<BlackMarketMode>.Instance.diamRefreshCount];
                txtCost.text = string.Format(LanguageManager.GetWord("BlackMarketView_200"), diamCost, Singleton<BlackMarketMode>.Instance.diamRefreshCount, Singleton<BlackMarketMode>.Instance.diamRefreshCountMax);
            }
        }
        private void updateTime()
        {
            // nextTimeRe is formatted as hh:mm:ss after a localized prefix.
            txtTime.text = LanguageManager.GetWord("BlackMarketView_300")+TimeUtil.GetTimeHhmmss(Singleton<BlackMarketMode>.Instance.nextTimeRe);
        }
        
        private void OnShopItemClick(GameObject go)
        {
            // The cell name is its index into posInfo, set by UpdateGrid.
            int index=int.Parse(go.name);
            PCustomDataType.PBlackMarket blackMarket = Singleton<BlackMarketMode>.Instance.posInfo[index];
            // Clicks on sold slots are ignored.
            if (!blackMarket.canBuy)
            {
                return;
            }
            bool isEquip = GoodsConst.IsEquip(blackMarket.goodsId);
            SysEquipVo equipVo;
            SysItemVo itemVo;
            string desc=string.Empty;
            if (isEquip)
            {
                equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(blackMarket.goodsId);
                desc = string.Format(LanguageManager.GetWord("BlackMarketView_400"), ColorUtils.GetEquipColor(equipVo.color, equipVo.name) + "X" + blackMarket.num);
            }
            else
            {
                itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(blackMarket.goodsId);
                desc = string.Format(LanguageManager.GetWord("BlackMarketView_500"), ColorUtils.GetEquipColor(itemVo.color, itemVo.name) + "X" + blackMarket.num);
            }
            // request3 is sent only on OK, with the slot position captured by the lambda.
            ConfirmMgr.Instance.ShowOkCancelAlert(desc, "Equip_Destory", () =>
            {
                Singleton<BlackMarketControl>.Instance.request3(blackMarket.pos);
            }, 0);
        }

        private void OnBtnRefreshClick(GameObject go)
        {
            // Type 1 when the bag holds item 100012 and type 2 otherwise, matching the two cost
            // texts in updateRefreshInfo.
            bool usegoods = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100012u)!=0;
            Singleton<BlackMarketControl>.Instance.request4(usegoods?(byte)1:(byte)2);
        }

        /// <summary>
        /// Every black-coin icon on this panel and on the alert is set to this sprite from the
        /// common atlas.
        /// </summary>
        public void SetBlackCoinIcon(UISprite sp)
        {
            sp.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
            sp.spriteName = "900022";
        }
    }
}
