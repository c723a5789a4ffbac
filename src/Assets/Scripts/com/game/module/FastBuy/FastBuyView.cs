//------------------------------------------------------------------------------
//此文件是快速购买。购买某个物品，物品数量不够时触发
//------------------------------------------------------------------------------
using UnityEngine;
using com.game.utils;
using com.game.module.test;

using com.game.manager;
using com.game.consts;
using com.game.data;
using Com.Game.Module.Role;

namespace Assets.Scripts.com.game.module.FastBuy
{
    /// <summary>
    /// Quick-purchase dialog. Open records the goods, unit price, quantity cap and callback, and
    /// the base view then loads the panel. HandleAfterOpenView fills the panel through setInfo. The
    /// chosen quantity goes to the callback when buy is pressed or when the auto-buy countdown in
    /// Update runs out.
    /// </summary>
    class FastBuyView : BaseView<FastBuyView>
    {

        public override string url
        {
            get { return "UI/FastBuy/FastBuyView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool isDestroy { get { return true; } }

        public override int panelID { get { return (int)UIEnum.FAST_BUY; } }

        //控件
        /// <summary>
        /// 物品图标和个数展现
        /// </summary>
        public ItemContainer item;
        private UILabel labelName;
        private UILabel labelHave;
        private UILabel labelDesc;
        private UILabel labelNeed;
        private UILabel labelPrice;
        private UILabel labelInput;
        private UILabel labelAutoBuy;
        private uint goodsId;
        private uint price;
        private ushort _buyNum;
        /// <summary>
        /// Upper limit for the quantity; the buyNum setter clamps every value to it.
        /// </summary>
        private ushort count;
        private bool _isAutoBuy;

        private BuyCallBack buyCallBack;
        private StoreShopConst.MoneyType priceType;
        private UISprite iconPrice;
        private UISprite iconNeed;
        /// <summary>
        /// Time.time at which Update buys automatically; every assignment to IsAutoBuy moves it to
        /// five seconds ahead.
        /// </summary>
        private float autoBuyTime;

        /// <summary>
        /// Receives the final quantity; only onBuy calls it, after the dialog has been closed.
        /// </summary>
        public delegate void BuyCallBack(ushort num);

        private bool IsAutoBuy
        {
            get { return _isAutoBuy; }
            // Any assignment, true or false, restarts the five-second deadline. When true, the
            // button label shows a countdown starting at 5; otherwise it shows the plain buy text.
            // The label is skipped while it has not been found yet.
            set
            {
                _isAutoBuy = value;
                autoBuyTime = Time.time + 5;
                if (labelAutoBuy != null)
                {
                    if (_isAutoBuy)
                    {
                        labelAutoBuy.text = string.Format(LanguageManager.GetWord("FastBuyView_100"), 5);
                    }
                    else
                    {
                        labelAutoBuy.text = LanguageManager.GetWord("FastBuyView_200");
                    }
                }
                
            }
        }

        private ushort buyNum
        {
            get { return _buyNum; }
            // Clamps the value to 1..count, then refreshes the "n/count" text and the total cost.
            // Example: with count 25 and price 50, a value of 30 becomes 25 and shows 25/25 and
            // 1250. Going below 1 comes back as 1, but a count of 0 still ends at 0 because the
            // upper clamp runs last.
            set
            {
                _buyNum = value;
                if (_buyNum <= 0)
                {
                    _buyNum = 1;
                }
                if (_buyNum > count)
                {
                    _buyNum = count;
                }
                // Only labelInput is tested; labelNeed is written with it because Init finds both
                // together.
                if (labelInput != null)
                {
                    labelInput.text = _buyNum + "/" + count;
                    labelNeed.text = (_buyNum * price).ToString();
                }
            }
        }

        protected override void Init()
        {
            // ItemContainer is added to the item slot at runtime, and initContainer's result is
            // what setInfo fills later.
            item = NGUITools.FindChild(gameObject, "window/item").AddComponent<ItemContainer>().initContainer();
            labelName = FindInChild<UILabel>("window/name");
            labelHave = FindInChild<UILabel>("window/hav");
            labelDesc = FindInChild<UILabel>("window/desc");
            labelNeed = FindInChild<UILabel>("window/need/value");
            labelPrice = FindInChild<UILabel>("window/price/value");
            labelInput = FindInChild<UILabel>("window/num/input");
            labelAutoBuy = FindInChild<UILabel>("window/btn_buy/label");

            iconPrice = FindInChild<UISprite>("window/price/icon");
            iconNeed = FindInChild<UISprite>("window/need/icon");
            FindInChild<Button>("window/btn_close").onClick = delegate(GameObject o)
            {
                CloseView();
            };
            FindInChild<Button>("window/btn_buy").onClick = onBuy;
            FindInChild<Button>("window/num/btn_d").onClick = onReduce;
            FindInChild<Button>("window/num/btn_a").onClick = onAdd;
            FindInChild<Button>("window/num/btn_m").onClick = onAddTen;
        }

        /// <summary>
        /// Entry point for showing the dialog. count is stored before buyNum is assigned so the
        /// clamp uses it. An autoBuyCount of 0 preselects 1 and leaves auto-buy off. A positive
        /// value preselects that many, capped at count, and starts the countdown.
        /// </summary>
        public void Open(uint goodsId, uint count, uint price, StoreShopConst.MoneyType type, BuyCallBack buyCallBack,byte autoBuyCount = 0)
        {
            this.goodsId = goodsId;
            this.count = (ushort)count;
            this.price = price;
            this.priceType = type;
            this.buyCallBack = buyCallBack;
            buyNum = autoBuyCount;
            IsAutoBuy = autoBuyCount > 0;
            base.OpenView();
        }


        /// <summary>
        /// Empty, so a plain OpenView call shows nothing; Open calls the base implementation
        /// directly once its data is set.
        /// </summary>
        public override void OpenView()
        {

        }

        private void setInfo()
        {
            // Re-assigning both values pushes them to labels that may still have been null when
            // Open ran. It also restarts the auto-buy deadline from the moment the panel is
            // filled.
            buyNum = _buyNum;
            IsAutoBuy = _isAutoBuy;
            item.setGoods(goodsId);
            item.setItemCount(1);
            item.updateGoodsSprite();
            string name;
            string desc;
            int colorIndex;
            // Equipment and ordinary items come from different tables, but both give a name, a
            // description and a colour index.
            if (GoodsConst.IsEquip(goodsId))
            {
                var equipVo = BaseDataMgr.instance.getEquipVo(goodsId);
                name = equipVo.name;
                desc = equipVo.desc;
                colorIndex = equipVo.color;
            }
            else
            {
                var sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
                name = sysItemVo.name;
                desc = sysItemVo.desc;
                colorIndex = sysItemVo.color;
            }
            labelName.text = name;
            // The colour index is 1-based, so colour 1 uses ColorUtils.colors[0].
            labelName.color = ColorUtils.colors[colorIndex - 1];
            labelPrice.text = price.ToString();
            // The unit-price icon and the total-cost icon both get the sprite for the same
            // currency type.
            UISprite iconPrice2 = iconNeed;
            string iconSpriteName = StoreShopConst.getMoneyIconByMoneyType(priceType);
            iconPrice.spriteName = iconSpriteName;
            iconPrice2.spriteName = iconSpriteName;
            // The bag count is shown in green between two brown text pieces, using NGUI inline
            // colour tags closed by [-].
            labelHave.text =
                "[9d7354]" + LanguageManager.GetWord("MallPuyView_100") + "[-]" +
                "[00cc2d]" + Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId).ToString() + "[-]" +
                "[9d7354]" + LanguageManager.GetWord("MallPuyView_200") + "[-]";

            labelDesc.text = desc;
        }

        protected override void HandleAfterOpenView()
        {
            setInfo();
        }

        protected void onBuy(GameObject go)
        {
            // Auto-buy is cleared first so Update cannot call onBuy a second time. The view is
            // closed before the callback runs, and a quantity of 0, possible only when count is 0,
            // calls nothing.
            IsAutoBuy = false;
            CloseView();

            if (buyCallBack != null && _buyNum != 0)
            {
                buyCallBack(_buyNum);
            }
        }

        /// <summary>
        /// Each quantity button also cancels auto-buy, so after any change the player must press
        /// buy.
        /// </summary>
        protected void onAdd(GameObject go)
        {
            buyNum += 1;
            IsAutoBuy = false;
        }

        protected void onReduce(GameObject go)
        {
            buyNum -= 1;
            IsAutoBuy = false;
        }

        protected void onAddTen(GameObject go)
        {
            // Steps past count are clamped; for example 18 of 20 plus 10 gives 20.
            buyNum += 10;
            IsAutoBuy = false;
        }

        public override void Update()
        {
            if (IsAutoBuy)
            {
                // Remaining seconds are shown rounded up, so 3.4 seconds displays 4. Once the
                // remainder reaches 0, the purchase runs as if buy were pressed.
                var more = autoBuyTime - Time.time;
                // Uses Unity's boolean test on the object, so a destroyed label also stops the
                // countdown, and no purchase happens while the label is missing.
                if (!labelAutoBuy)
                {
                    return;
                }
                if (more > 0)
                {
                    labelAutoBuy.text = string.Format(LanguageManager.GetWord("FastBuyView_100"), (uint)more + 1);
                }
                else
                {
                    onBuy(null);
                }
            }
        }
    }
}
