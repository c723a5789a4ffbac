/*
 * Drives the store's purchase popup: Init binds the widgets once, setCurrentGoods loads one shop
 * slot into it, and the confirm button sends a buy request for that slot through StoreControl. The
 * quantity lives in BuyNum, which clamps to the slot's remaining count and redraws the quantity
 * and price labels on every write. Each quantity button changes it by one step per click, and
 * while a button is held UpdateNum repeats the step after a short delay, so UpdateNum must be
 * called repeatedly for the hold to repeat. setCurrentGoods has to run before any button or BuyNum
 * use, since they read shopItemVo.
 */
using com.game.module.test;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using com.game.consts;
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.Public.Message;

namespace com.game.module.Store
{
    public class StoreShopAlertView : Singleton<StoreShopAlertView>
    {

        /// <summary>
        /// Root of the popup, hidden by Init.
        /// </summary>
        public GameObject alertViewGameObject;
        private ItemContainer item;
        private Button btn_close, btn_comfirm;
        private Transform currencryPriceIcon;

        private UILabel nameLabel,countLabel;
        private UILabel descriptionLabel;
        private UILabel priceValueLabel,priceLabel;

        private SysItemVo currentItemVo;
        private SysEquipVo currentEquipVo;
        private bool isEquip;

        private PCustomDataType.PShopItem shopItemVo;
        private long myMoney;

        /// <summary>
        /// Set by setCurrentGoods and cleared by closeView; closeAlertAndInputView hides the popup
        /// without clearing it.
        /// </summary>
        private bool isOpen = false;

        /// <summary>
        /// One-based slot of the shown item, sent as is in the buy request.
        /// </summary>
        private byte pos;

        private UILabel labInput;
        /// <summary>
        /// Hold flags: statea is set by presses on num/btn_d and stater by presses on num/btn_a,
        /// whatever the handler names suggest.
        /// </summary>
        private bool statea = false;
        private bool stater = false;

        /// <summary>
        /// Time.time before which UpdateNum ignores a held button.
        /// </summary>
        private float nextTime = 0;
        /// <summary>
        /// Must run once before any other member, because every widget field is resolved here.
        /// </summary>
        public void Init(GameObject obj)
        {
            alertViewGameObject = obj;
            alertViewGameObject.SetActive(false);

            initView();
            initClick();
        }

        private void initView()
        {
            this.btn_close = NGUITools.FindInChild<Button>(alertViewGameObject, "btn_close");
            this.btn_comfirm = NGUITools.FindInChild<Button>(alertViewGameObject, "btn_buy");
            this.item = NGUITools.FindChild(alertViewGameObject, "item").AddComponent<ItemContainer>().initContainer();
            this.currencryPriceIcon = NGUITools.FindInChild<Transform>(alertViewGameObject, "need/icon");
            this.nameLabel = NGUITools.FindInChild<UILabel>(alertViewGameObject, "name");
            this.countLabel = NGUITools.FindInChild<UILabel>(alertViewGameObject, "hav");
            this.descriptionLabel = NGUITools.FindInChild<UILabel>(alertViewGameObject, "desc");
            this.priceLabel = NGUITools.FindInChild<UILabel>(alertViewGameObject, "priceLabel");
            this.priceValueLabel = NGUITools.FindInChild<UILabel>(alertViewGameObject, "price/value");

            // Press handlers only record hold state and the clicks below do the single step, so
            // btn_a raises the quantity and btn_d lowers it, both on click and while held.
            NGUITools.FindInChild<Button>(alertViewGameObject, "num/btn_a").onPress = delegate(GameObject obja, bool isPress) { ReductionNum(obja, isPress); };
            NGUITools.FindInChild<Button>(alertViewGameObject, "num/btn_d").onPress = delegate(GameObject objb, bool isPress) { AddNum(objb, isPress); };
            NGUITools.FindInChild<Button>(alertViewGameObject, "num/btn_a").onClick = delegate(GameObject o) { BuyNum++; };
            NGUITools.FindInChild<Button>(alertViewGameObject, "num/btn_d").onClick = delegate(GameObject o) { BuyNum--; };
            this.labInput = NGUITools.FindInChild<UILabel>(alertViewGameObject, "num/input");


        }

        private void initClick()
        {
            this.btn_close.onClick = closeOnClick;
            this.btn_comfirm.onClick = comfirmOnClick;
        }

        private void initLanguage()
        {
            this.btn_comfirm.label.text = LanguageManager.GetWord("StoreShopAlertView.confirmBuy");
        }

        private void closeOnClick(GameObject go)
        {
            closeView();
        }
        /**购买，请求服务器*/
        private void comfirmOnClick(GameObject go)
        {
            // When priceType is 2, the request is dropped unless GoodsConst.isGoldEnough accepts
            // the price; other price types go straight to the server.
            if (shopItemVo.priceType == 2 && !GoodsConst.isGoldEnough(shopItemVo.price))
            {
                return;
            }

            StoreShopConst.StoreType type = Singleton<StoreMode>.Instance.shopType;
            Singleton<StoreShopView>.Instance.goodsid = this.shopItemVo.goodsId;
            // The request carries the store type selected in StoreMode, the slot and the goods id,
            // and the popup stays open.
            Singleton<StoreControl>.Instance.BuyGoods((byte)type, this.pos, this.shopItemVo.goodsId);
            Singleton<StoreShopView>.Instance.isClickBuy = true;
            
        }

        private void closeView()
        {
            isOpen = false;
            alertViewGameObject.SetActive(false);
        }


        private void setCurrentGoodsInfo()
        {
            // A sold-out slot (count 0) leaves the confirm button disabled.
            this.btn_comfirm.isEnabled = shopItemVo.count > 0 ? true : false;
            // Resetting to 1 also rewrites the quantity and price labels through the BuyNum
            // setter.
            this.BuyNum = 1;
            if (this.isEquip)
            {
                this.item.setGoods((uint)currentEquipVo.id, 0);
                this.item.updateGoodsSprite();
                this.nameLabel.text = currentEquipVo.name;
                nameLabel.color = GoodsConst.ConvertColor(currentEquipVo.color, false);
                this.descriptionLabel.text = currentEquipVo.desc;
            }
            else
            {
                item.setGoods((uint)currentItemVo.id, 0);
                this.item.updateGoodsSprite();
                this.nameLabel.text = currentItemVo.name;
                nameLabel.color = GoodsConst.ConvertColor(currentItemVo.color, false);
                this.descriptionLabel.text = currentItemVo.desc;
            }
            //购买力
            this.priceValueLabel.text = "" + shopItemVo.price;
            // The bag lookup uses whichever vo isEquip selected, so the caller must pass a
            // non-null itemVo whenever equipVo is null.
            uint goodsid = isEquip ? (uint)currentEquipVo.id : (uint)currentItemVo.id;
            uint num = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsid);
            // A count of zero uses a different colour tag than a positive count; the surrounding
            // text is the same.
            if (num == 0)
            {
                this.countLabel.text = string.Format("[925d3c]{0}[-]", LanguageManager.GetWord("MallPuyView_100")) + string.Format("[ee7474]{0}[-]", num.ToString()) + string.Format("[925d3c]{0}[-]", LanguageManager.GetWord("MallPuyView_200"));
            }
            else
            {
                this.countLabel.text = string.Format("[925d3c]{0}[-]", LanguageManager.GetWord("MallPuyView_100")) + string.Format("[129F31]{0}[-]", num.ToString()) + string.Format("[925d3c]{0}[-]", LanguageManager.GetWord("MallPuyView_200"));
            }
        }

        private void setCurretnCostIcon()
        {
            UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
            UISprite sprite = currencryPriceIcon.GetComponent<UISprite>();
            sprite.atlas = atlas;
            // priceType cast to MoneyType picks the sprite name within the common atlas.
            sprite.spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)shopItemVo.priceType);
        }

        public void setCurrentGoods(byte pos, PCustomDataType.PShopItem shopVo, SysItemVo itemVo, SysEquipVo equipVo, long ownMoney)
        {
            nextTime = 0;
            // Equipment takes precedence whenever equipVo is non-null, whatever itemVo holds.
            this.isEquip = equipVo != null;
            this.pos = pos;
            this.currentItemVo = itemVo;
            this.currentEquipVo = equipVo;
            this.shopItemVo = shopVo;
            this.myMoney = ownMoney;
            isOpen = true;
            // Moves the popup to the TopUI layer so it draws above the store view.
            NGUITools.SetLayer(alertViewGameObject, LayerMask.NameToLayer("TopUI"));

            setCurrentGoodsInfo();

            setCurretnCostIcon();
        }

        public void closeAlertAndInputView()
        {
            alertViewGameObject.SetActive(false);
        }
        private int _buyNum;
        private void AddNum(GameObject obj, bool state)
        {
            // A press puts the first repeat 0.5 s out; e.g. pressed at t=10.0, UpdateNum first
            // steps after 10.5 and then every 0.065 s, about 15 steps a second.
            if (state) nextTime = Time.time + 0.5f;
            statea = state;
        }
        private void ReductionNum(GameObject obj, bool state)
        {
            if (state) nextTime = Time.time + 0.5f;
            stater = state;
        }

        public void UpdateNum()
        {
            // statea tracks num/btn_d, so holding that button lowers the quantity and holding
            // num/btn_a raises it.
            if (statea && Time.time > nextTime)
            {
                this.BuyNum--;
                nextTime = Time.time + 0.065f;
            }
            if (stater && Time.time > nextTime)
            {
                this.BuyNum++;
                nextTime = Time.time + 0.065f;
            }
        }
        private int BuyNum
        {
            set
            {
                _buyNum = value;
                // Values below 1 become 1 while stock remains, and values at or above count become
                // count; e.g. with count 5 and price 20, setting 7 shows "5/5" and 100, and
                // setting 0 shows "1/5" and 20; with count 0 every value ends as 0.
                if (_buyNum <= 0 && shopItemVo.count > 0) _buyNum = 1;
                if (_buyNum >= shopItemVo.count) _buyNum = shopItemVo.count;
                labInput.text = _buyNum + "/" + shopItemVo.count;

                // A quantity of 0 still shows the price of one unit.
                this.priceValueLabel.text = ((_buyNum == 0 ? 1 : _buyNum) * shopItemVo.price).ToString();
            }
            get
            {
                return _buyNum;
            }
        }
    }
}
