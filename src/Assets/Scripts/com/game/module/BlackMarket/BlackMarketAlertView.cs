/*
 * Drives the purchase prompt for one black-market slot. Init caches the widgets under the prefab
 * root and wires the buttons. setCurrentGoods stores the slot, snapshots the player's black-market
 * coin from BlackMarketMode, shows the panel on the TopUI layer and fills its labels. Confirming
 * hides the panel and asks BlackMarketControl to buy that slot position. Init must run before
 * setCurrentGoods, because every other member works on the widgets it finds; the quantity stepper
 * keeps a clamped count in _buyNum and writes that count and its total cost to two labels.
 */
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
using com.game.Public.Message;

using Com.Game.Module.Role;

/**
 * 黑市道具购买提示框
 * */ 
namespace Assets.Scripts.com.game.module.BlackMarket
{
    using Com.Game.Module.CommonNewItemsAlert;

    /// <summary>
    /// One shared instance reached through Singleton; it holds the widget references and the slot
    /// currently on show.
    /// </summary>
    public class BlackMarketAlertView : Singleton<BlackMarketAlertView>
    {
        //容器
        private GameObject gameObject;
        //item组件
        private GameObject item;
        //关闭按钮;
        private Button btn_close;
        //确认按钮
        private Button btn_comfirm;
        //价钱图标
        private UISprite currencryPriceIcon;
        //标题;
        private UILabel nameLabel;
        //拥有数量;
        private UILabel countLabel;
        //道具描述;
        private UILabel descriptionLabel;
        //价钱;
        private UILabel priceValueLabel;
        //输入的数量;
        private UILabel labInput;
        //实际银币
        private UILabel labNeed;
        //当前道具的属性
        private SysEquipVo sysEquip;

        /// <summary>
        /// Set in setCurrentGoods when the goods id resolves to a SysEquipVo; when false, the item
        /// icon, name and description are left as they were.
        /// </summary>
        private bool isEquip = false;

        /// <summary>
        /// Slot currently offered. Its pos is what the confirm button sends, and its price and num
        /// drive the price label and the stepper limits.
        /// </summary>
        private PCustomDataType.PBlackMarket shopItemVo;

        /// <summary>
        /// Coin balance copied from BlackMarketMode in setCurrentGoods; it is not refreshed while
        /// the panel stays open.
        /// </summary>
        private long myMoney =0l;
        //是否在窗口打开状态;
        private bool isOpen = false;
        private byte pos=0;

        /// <summary>
        /// Backing field for BuyNum; it stays 0 until a stepper button first sets it.
        /// </summary>
        private int _buyNum;     
        public void Init(GameObject obj)
        {
            gameObject = obj;
            // Stays hidden until setCurrentGoods shows it.
            gameObject.SetActive(false);
            this.initView();
            this.initClick();
            this.initLanguage();
        }
        private void initView()
        {
            btn_close = NGUITools.FindInChild<Button>(gameObject, "window/btn_close");
            btn_comfirm = NGUITools.FindInChild<Button>(gameObject, "window/btn_buy");
            item = NGUITools.FindChild(gameObject, "window/item");
            // Gives the item slot an ItemContainer so that ItemManager.InitItem can fill it later.
            NGUITools.AddMissingComponent<ItemContainer>(item).initContainer();
            nameLabel = NGUITools.FindInChild<UILabel>(gameObject, "window/name");
            countLabel = NGUITools.FindInChild<UILabel>(gameObject, "window/hav");
            descriptionLabel = NGUITools.FindInChild<UILabel>(gameObject, "window/desc");
            priceValueLabel = NGUITools.FindInChild<UILabel>(gameObject, "window/price/value");
            labInput = NGUITools.FindInChild<UILabel>(gameObject, "window/num/input");
            labNeed = NGUITools.FindInChild<UILabel>(gameObject, "window/need/value");
            // btn_a raises the count by one, btn_d lowers it by one and btn_m adds ten; each goes
            // through the BuyNum setter.
            NGUITools.FindInChild<Button>(gameObject, "window/num/btn_a").onClick = ReductionNum;
            NGUITools.FindInChild<Button>(gameObject, "window/num/btn_d").onClick = AddNum;
            NGUITools.FindInChild<Button>(gameObject, "window/num/btn_m").onClick = RideNum;
            // Both coin icons reuse BlackMarketView's sprite setter, so they match the icons on
            // the main panel.
            Singleton<BlackMarketView>.Instance.SetBlackCoinIcon(NGUITools.FindInChild<UISprite>(gameObject, "window/need/icon"));
            Singleton<BlackMarketView>.Instance.SetBlackCoinIcon(NGUITools.FindInChild<UISprite>(gameObject, "window/price/icon"));
        }
        private void initClick()
        {
            btn_close.onClick = this.closeOnClick;
            btn_comfirm.onClick = this.comfirmOnClick;
        }

        private void initLanguage()
        {
            btn_comfirm.label.text = LanguageManager.GetWord("StoreShopAlertView.confirmBuy");
        }


        /**关闭**/
        private void closeOnClick(GameObject go)
        {
            this.closeView();
        }
        /**确认购买*/
        private void comfirmOnClick(GameObject go)
        {
            // The panel hides before the request goes out, and the result comes back in
            // BlackMarketControl.Fun_70_3. Only the slot position is sent, not the stepper count.
            this.closeView();
            Singleton<BlackMarketControl>.Instance.request3(shopItemVo.pos);
        }
        /**关闭界面**/
        private void closeView()
        {

            // Only hides the panel; the stored slot, coin snapshot and count remain until the next
            // setCurrentGoods.
            isOpen = false;
            gameObject.SetActive(false);
        }
        private void setCurrentGoodsInfo()
        {
            //道具刷新
            if(isEquip)
            {
                //道具
                Singleton<ItemManager>.Instance.InitItem(this.item, (uint)this.sysEquip.id, global::com.game.consts.ItemType.Equip, null);
                nameLabel.text = sysEquip.name;
                nameLabel.color = GoodsConst.ConvertColor(sysEquip.color);
                descriptionLabel.text = sysEquip.desc;

            }
            priceValueLabel.text = string.Empty + shopItemVo.price;
            // Example: with 300 coins, a price of 250 shows green and a price of 350 shows red.
            priceValueLabel.color = (myMoney >= shopItemVo.price) ? ColorConst.GREEN_COLOR : ColorConst.RED_COLOR;
            
            //计算有多少个
            uint count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(shopItemVo.goodsId);            
            // The owned count comes from the bag and is wrapped in localized prefix and suffix
            // words.
            countLabel.text = LanguageManager.GetWord("StoreShopAlertView.own") + count + LanguageManager.GetWord("StoreShopAlertView.piece");
        }
        /**说设置当前道具的数据**/
        public void setCurrentGoods(PCustomDataType.PBlackMarket shopVo)
        {
            shopItemVo = shopVo;
            // Goods that are not equipment return null here, which makes isEquip false.
            this.sysEquip = BaseDataMgr.instance.GetDataById<SysEquipVo>(shopVo.goodsId);
            isEquip = this.sysEquip != null;
            myMoney = Singleton<BlackMarketMode>.Instance.coin;
            isOpen = true;
            gameObject.SetActive(true);
            // BlackMarketView sits in ViewLayer.MiddleLayer; this panel and all its children are
            // moved to the TopUI layer every time it opens.
            NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("TopUI"));
            // Runs last because setCurrentGoodsInfo reads shopItemVo, sysEquip and myMoney, all
            // set above.
            this.setCurrentGoodsInfo();
        }

        /// <summary>
        /// The setter clamps the count to at least 1. When the slot's num is nonzero it also caps
        /// the count at num and shows count/num; a num of 0 means no cap and shows the bare count.
        /// Example: num 5, price 20, current 3, then plus ten gives 13, which clamps to 5; the
        /// input shows 5/5 and the need label shows 100.
        /// </summary>
        private int BuyNum
        {
            get
            {
                return _buyNum;
            }
            set
            {
                _buyNum = value;
                if(_buyNum<1)
                {
                    _buyNum = 1;
                }
                if(shopItemVo.num==0)
                {
                    labInput.text = _buyNum.ToString();
                }
                else if(_buyNum>shopItemVo.num)
                {
                    _buyNum = shopItemVo.num;
                    labInput.text = _buyNum + "/" + shopItemVo.num;
                }
                else
                {
                    labInput.text = _buyNum + "/" + shopItemVo.num;
                }
                // The total is recomputed after clamping, so it always matches the count shown.
                labNeed.text = (_buyNum * shopItemVo.price).ToString() ;
            }
        }

        private void AddNum(GameObject obj)
        {
            // Lowers the count by one; the setter keeps it at 1 or more.
            BuyNum--;
        }

        private void ReductionNum(GameObject obj)
        {
            // Raises the count by one, up to num when num is nonzero.
            BuyNum++;
        }

        private void RideNum(GameObject obj)
        {
            // Adds ten in one step; when num is 0 there is no cap.
            BuyNum += 10;
        }

        //关闭确认和道具输入框
        public void closeAlertAndInputView()
        {
            // Hides the panel but leaves isOpen true, unlike closeView.
            gameObject.SetActive(false);
        }
    }
}
