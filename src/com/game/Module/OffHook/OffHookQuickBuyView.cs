/*
 * Quick-buy dialog for one mall item. InitOpenView looks up the item's sale record for a page
 * type, falling back to page 2, sets the purchase cap and opens the view. HandleAfterOpenView then
 * fills in the icons, name and prices. Every input path changes the count through the CurBuyCount
 * setter, which keeps it between 1 and the cap: plus and minus clicks, press-and-hold repeat
 * driven by Update, the max button and the numeric keyboard. Buying compares the currency in the
 * bag with price times count, then either sends the mall purchase or opens the guide for getting
 * that currency.
 */
namespace Com.Game.Module.OffHook
{
    using com.game.data;
    using com.game.manager;
    using com.game.module.Mall;
    using com.game.module.test;
    using com.game.vo;
    using com.game.Public.Message;
    using Com.Game.Module.KeyBoard;
    using Com.Game.Module.Role;
    using PCustomDataType;
    using Assets.Scripts.com.game.consts;
    using Assets.Scripts.com.game.module.Role.Goods;
    using UnityEngine;

    public class OffHookQuickBuyView : BaseView<OffHookQuickBuyView>
    {
        /// <summary>
        /// Upper bound for the count: 999 unless a limited sale sets it to the remaining count.
        /// </summary>
        private int curCanUseMaxCount;
        private ItemContainer guajiItem;
        private UILabel guajiItemName;
        private UILabel guajiItemPrice;
        private UISprite guajiItemPriceIcon;
        private Button btn_max;
        private UILabel BuyCount;
        private UILabel AllPrice;
        private int _curBuyCount;
        private UISprite AllPriceIcon;
        /// <summary>
        /// Sale record for the current page, source of price, moneyType, saleType and count;
        /// UpdateInfo and the CurBuyCount setter read it, so it must be set before the view opens.
        /// </summary>
        private PLimitGoods limitGoods;
        private uint goodsID;
        /// <summary>
        /// statea and stater track whether the increase or decrease button is held; nextTime is the
        /// earliest time the next repeat step may fire.
        /// </summary>
        private bool statea;
        private bool stater;
        private float nextTime;
        private int selectType;
        /// <summary>
        /// Mall page whose sale record is used; it picks the currency icon and is sent with the
        /// purchase.
        /// </summary>
        private byte PageType;

        public OffHookQuickBuyView()
        {
            this.curCanUseMaxCount = 0x3e7;
            this._curBuyCount = 1;
            this.selectType = 1;
            this.PageType = 2;
        }

        protected override void Init()
        {
            base.FindInChild<Button>("close").onClick = delegate (GameObject o)
            {
                this.CloseView();
            };
            this.guajiItem = NGUITools.AddMissingComponent<ItemContainer>(this.FindChild("info/item")).initContainer();
            this.guajiItemName = base.FindInChild<UILabel>("info/itemName");
            this.guajiItemPrice = base.FindInChild<UILabel>("info/itemPrice");
            this.guajiItemPriceIcon = base.FindInChild<UISprite>("info/itemPrice/icon");
            this.BuyCount = base.FindInChild<UILabel>("info/numSelect/use_count/Label");
            base.FindInChild<Button>("info/numSelect/use_count/Background").onClick = new UIWidgetContainer.VoidDelegate(this.openKeyBoard);
            base.FindInChild<Button>("info/numSelect/btn_decrease").onClick = new UIWidgetContainer.VoidDelegate(this.onDecreaseCount);
            base.FindInChild<Button>("info/numSelect/btn_increase").onClick = new UIWidgetContainer.VoidDelegate(this.onIncreaseCount);
            // Press events drive hold-to-repeat stepping in UpdateNum, while the click handlers
            // above give the single step.
            base.FindInChild<Button>("info/numSelect/btn_decrease").onPress = delegate (GameObject obja, bool isPress)
            {
                this.ReductionNum(obja, isPress);
            };
            base.FindInChild<Button>("info/numSelect/btn_increase").onPress = delegate (GameObject obja, bool isPress)
            {
                this.AddNum(obja, isPress);
            };
            this.btn_max = base.FindInChild<Button>("info/numSelect/btn_max");
            this.btn_max.onClick = new UIWidgetContainer.VoidDelegate(this.MaxOnClick);
            this.AllPrice = base.FindInChild<UILabel>("info/price/price");
            this.AllPriceIcon = base.FindInChild<UISprite>("info/price/icon");
            base.FindInChild<Button>("info/btn_buy").onClick = new UIWidgetContainer.VoidDelegate(this.onBuy);
        }

        private void openKeyBoard(GameObject obj)
        {
            Singleton<KeyBoardView>.Instance.OpenView(this.CurBuyCount.ToString(), obj, new Vector3(0f, 100f, 0f), new OnKeyBoard(this.UpdateKeyBoardNum));
        }
        private void MaxOnClick(GameObject go)
        {
            CurBuyCount = curCanUseMaxCount;
        }
        /// <summary>
        /// Keyboard entries above the cap are lowered to it; entries below 1 are ignored by the
        /// setter, which keeps the old count.
        /// </summary>
        private void UpdateKeyBoardNum(string str)
        {
            int count = int.Parse(str);
            this.CurBuyCount = count > this.curCanUseMaxCount ? this.curCanUseMaxCount : count;
        }

        private void onDecreaseCount(GameObject go)
        {
            this.CurBuyCount--;
        }

        private void onIncreaseCount(GameObject go)
        {
            this.CurBuyCount++;
        }

        /// <summary>
        /// On press the first repeat is delayed 0.5 seconds; on release the flag clears and
        /// repeating stops.
        /// </summary>
        private void AddNum(GameObject obj, bool state)
        {
            if (state)
            {
                this.nextTime = Time.time + 0.5f;
            }
            this.statea = state;
        }

        private void ReductionNum(GameObject obj, bool state)
        {
            if (state)
            {
                this.nextTime = Time.time + 0.5f;
            }
            this.stater = state;
        }

        /// <summary>
        /// Runs every frame: while a button is held past nextTime it steps the count by one and
        /// schedules the next step 0.065 seconds later, about 15 steps a second.
        /// </summary>
        public void UpdateNum()
        {
            if (this.stater && (Time.time > this.nextTime))
            {
                this.CurBuyCount--;
                this.nextTime = Time.time + 0.065f;
            }
            if (this.statea && (Time.time > this.nextTime))
            {
                this.CurBuyCount++;
                this.nextTime = Time.time + 0.065f;
            }
        }

        private void onBuy(GameObject go)
        {
            uint moneyId = VoUtils.GetMoneyId(this.limitGoods.moneyType);
            // Compares the bag's count of the sale currency with the total cost, so price 20 and
            // count 5 need 100; too little opens the way-to-get guide and keeps the dialog open.
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(moneyId) < (this.limitGoods.price * this.CurBuyCount))
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(moneyId);
            }
            else
            {
                Singleton<MallMode>.Instance.ApplyBuyGoods(this.PageType, this.limitGoods.id, (uint)this.CurBuyCount);
                this.CloseView();
            }
        }

        private void UpdateInfo()
        {
            SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>(this.goodsID);
            // The currency icon follows the page type: pages 2, 3 and 5 have their own icon, and
            // any other page uses a fallback sprite.
            if (this.PageType == 2)
            {
                this.AllPriceIcon.spriteName = "icon_ls_1";
                this.guajiItemPriceIcon.spriteName = "icon_ls_1";
            }
            else
            {
                if (this.PageType == 3)
                {
                    this.AllPriceIcon.spriteName = "icon_bz_1";
                    this.guajiItemPriceIcon.spriteName = "icon_bz_1";
                }
                else
                {
                    if (this.PageType == 5)
                    {
                        this.AllPriceIcon.spriteName = "900013";
                        this.guajiItemPriceIcon.spriteName = "900013";
                    }
                    else
                    {
                        this.AllPriceIcon.spriteName = "900005";
                        this.guajiItemPriceIcon.spriteName = "900005";
                    }
                }
            }
            this.guajiItem.setGoods((uint)dataById.id, 0, true);
            this.guajiItem.updateGoodsSprite();
            this.guajiItemName.text = com.game.utils.ColorUtils.GetGoodsColorName(dataById);
            this.guajiItemPrice.text = this.limitGoods.price.ToString();
            this.BuyCount.text = this.CurBuyCount.ToString();
            this.AllPrice.text = (this.CurBuyCount * this.limitGoods.price).ToString();
            // The max button is hidden for saleType 1.
            this.btn_max.SetActive(this.limitGoods.saleType != 1);
        }

        /// <summary>
        /// Resets the count to 1 and finds the sale record, retrying page 2 when the requested page
        /// has none; with no record on either page only a message is shown and the view does not
        /// open.
        /// </summary>
        public void InitOpenView(uint goodsID, byte type = 2)
        {
            this.goodsID = goodsID;
            this.PageType = type;
            this._curBuyCount = 1;
            this.limitGoods = Singleton<MallMode>.Instance.GetPLimitgoods(this.PageType, goodsID);
            if (this.limitGoods == null)
            {
                this.PageType = 2;
                this.limitGoods = Singleton<MallMode>.Instance.GetPLimitgoods(2, goodsID);
            }
            if (this.limitGoods == null)
            {
                MessageManager.Show("商城没有该商品出售", MessageManager.ShowType.NORMAL);
            }
            else
            {
                // saleType 2 opens with the default cap.
                if (this.limitGoods.saleType == 2)
                {
                    this.curCanUseMaxCount = 0x3e7;
                    this.OpenView();
                }
                else if (this.limitGoods.saleType == 3)
                {
                    // For saleType 3 the cap becomes the remaining count. At 0 the request falls
                    // back to page 2, unless page 2 was the requested page. It closes with a
                    // limit-reached message when page 2 has nothing left either.
                    if (this.limitGoods.count == 0)
                    {
                        if (type == 2)
                        {
                            MessageManager.Show("道具购买数量已达上限", MessageManager.ShowType.NORMAL);
                            this.CloseView();
                        }
                        else
                        {
                            this.PageType = 2;
                            this.limitGoods = Singleton<MallMode>.Instance.GetPLimitgoods(this.PageType, goodsID);
                            if ((this.limitGoods == null) || (this.limitGoods.count == 0))
                            {
                                MessageManager.Show("道具购买数量已达上限", MessageManager.ShowType.NORMAL);
                                this.CloseView();
                            }
                            else
                            {
                                // After falling back to page 2 the view opens with the default cap
                                // of 999.
                                this.curCanUseMaxCount = 0x3e7;
                                this.OpenView();
                            }
                        }
                    }
                    else
                    {
                        this.curCanUseMaxCount = (int)this.limitGoods.count;
                        this.OpenView();
                    }
                }
                else
                {
                    this.curCanUseMaxCount = 0x3e7;
                    this.OpenView();
                }
            }
        }

        public override void RegisterUpdateHandler()
        {
        }

        public override void CancelUpdateHandler()
        {
        }

        public void UpdateGoodsHandler(object sender, int code)
        {
            if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
            }
        }

        private void UpdateHandler(object sender, int code)
        {
            switch (code)
            {
                case 1:
                    break;

                case 2:
                    break;
            }
        }

        /// <summary>
        /// Called each frame; drives hold-to-repeat through UpdateNum.
        /// </summary>
        public override void Update()
        {
            this.Updatedata();
            this.UpdateNum();
        }

        private void Updatedata()
        {
        }

        /// <summary>
        /// Fills icons, name and prices each time the view opens, from the record chosen in
        /// InitOpenView.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            this.UpdateInfo();
        }

        public override string url
        {
            get
            {
                return "UI/OffHook/OffHookQuickBuyView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return false;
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
        /// Out-of-range values are dropped, not clamped: with a cap of 5, setting 6 leaves the
        /// count as it was. Valid values also refresh the count and total-price labels, so
        /// limitGoods must already be set.
        /// </summary>
        private int CurBuyCount
        {
            get
            {
                return this._curBuyCount;
            }
            set
            {
                if ((value <= this.curCanUseMaxCount) && (value >= 1))
                {
                    this._curBuyCount = value;
                    this.BuyCount.text = this.CurBuyCount.ToString();
                    this.AllPrice.text = (this.CurBuyCount * this.limitGoods.price).ToString();
                }
            }
        }
    }
}
