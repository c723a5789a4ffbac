/*
 * Runs the purchase dialog for one mall or auction item. OpenView(PLimitGoods, openType) stores
 * the goods record and the page mode, then the base open leads to HandleAfterOpenView, which fills
 * the icon, name, description, limit, price, preview and buttons from that record. Quantity
 * buttons, long-press repeat, a keyboard pop-up and a round-up button all change the BuyNum
 * property, which clamps the value and reprices the labels. The buy button either sends an auction
 * or mall purchase or opens a guide to get more currency, and a gift button opens an embedded gift
 * panel. Update runs a once-per-second countdown, and a mall data event keeps the limit labels
 * current.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using Com.Game.Module.KeyBoard;
using Com.Game.Module.Role;
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.SystemData;
using Assets.Scripts.com.game.module.Preview;
using Assets.Scripts.com.game.utils;
using com.game.utils;
using Assets.Scripts.com.game.module.Role.Goods;
using com.u3d.bases.display.character;
using Assets.Scripts.com.game.module.Auction;
using PCustomDataType;

namespace com.game.module.Mall
{
    public class MallPuyView : BaseView<MallPuyView>
    {
        #region 成员变量

        /// <summary>
        /// Tells the base view the UI is built lazily, so Init runs when the view is first opened
        /// rather than at startup.
        /// </summary>
        public override bool IsLazyUI
        {
            get
            {
                return true;
            }
        }

        private GameObject rolePreViewGo;
        private GameObject labelPreViewGo;

        private ItemContainer item;
        private UILabel labName;
        private UILabel labDesc;
        private UILabel labNeed;
        private Button btn_need;
        private UISprite icon;
        private UILabel labInput;
        private UILabel labNamePreview;
        private UILabel labTimeLeft;
        private GameObject timeLeft;
        private UILabel labLimit;
        private UILabel labPrefix;
        private GameObject limit;

        public Button btnBuy;
        public Button btnGift;
        private UILabel vipTip;

        /// <summary>
        /// Sale end as a server timestamp in seconds; -1 switches the countdown in Update off, and
        /// 0 means the item has no end time.
        /// </summary>
        private int endTimeStamp = -1;

        /// <summary>
        /// Time.time of the last countdown refresh, used to limit Update to one label update per
        /// second.
        /// </summary>
        private float time;

        private RoleDisplay RoleModel;
        private SpinWithMouse modelSpin;

        /// <summary>
        /// Page mode from MallPageType; the Auction value changes how the quantity buttons and the
        /// buy button behave.
        /// </summary>
        byte openType = 1;

        /// <summary>
        /// Backing field for BuyNum; always set through the property so the clamping and the price
        /// label stay in step.
        /// </summary>
        private int _buyNum = 0;

        private bool isFashion = false;
        private bool isShowPreview = false;
        private bool isDisPlay = false;
        private bool isColorChange = false;
        /// <summary>
        /// First number parsed from the item's display field, stored only when that field is longer
        /// than one character.
        /// </summary>
        uint disPlayId = 0;

        TweenPosition tweenPosition;

        /// <summary>
        /// Optional one-shot hook run at the end of HandleAfterOpenView and then cleared, so it
        /// fires for a single open only.
        /// </summary>
        public EventDelegate.Callback guideCallback = null;
        public PLimitGoods plGoods;
        public AuctionItemView auction;
        private MallGiftView giftView;
        #endregion 成员变量

        #region 重写父类方法

        protected override void Init()
        {
            labLimit = FindInChild<UILabel>("window/limit/limit");
            labPrefix = FindInChild<UILabel>("window/limit/limitPrefix");
            limit = FindChild("window/limit");

            giftView = new MallGiftView(gameObject.FindChild("window/gift"));
            tweenPosition = gameObject.FindInChild<TweenPosition>("window");

            rolePreViewGo = gameObject.FindChild("window/modelpreview");
            rolePreViewGo.SetActive(false);

            labelPreViewGo = gameObject.FindChild("window/labelpreview");
            labelPreViewGo.SetActive(false);
            labNamePreview = labelPreViewGo.FindInChild<UILabel>("name");

            // Attaches a fresh ItemContainer to the item slot; this must happen once, which is why
            // it sits in Init.
            item = gameObject.FindChild("window/item").AddComponent<ItemContainer>().initContainer();

            labName = gameObject.FindInChild<UILabel>("window/name");

            labDesc = gameObject.FindInChild<UILabel>("window/desc/Label");

            timeLeft = FindChild("window/timeLeft");
            labTimeLeft = gameObject.FindInChild<UILabel>("window/timeLeft/timeLeft");

            labNeed = gameObject.FindInChild<UILabel>("window/need/value");

            btn_need = FindInChild<Button>("window/need");
            // Clicking the price area opens the guide for the currency this goods costs, not for
            // the item itself.
            btn_need.onClick = delegate(GameObject o)
                {
                    if (plGoods != null)
                    {
                        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(VoUtils.GetMoneyId(plGoods.moneyType));

                    }
                };

            icon = gameObject.FindInChild<UISprite>("window/need/icon");

            labInput = gameObject.FindInChild<UILabel>("window/num/input");

            gameObject.FindInChild<UIWidgetContainer>("window/num/diban").onClick = openKeyBoard;

            btnBuy = gameObject.FindInChild<Button>("window/btn_buy");

            vipTip = FindInChild<UILabel>("window/vipTip");

            btnGift = gameObject.FindInChild<Button>("window/btnGift");
            btnGift.SetActive(false);

            // On press-and-hold, btn_a sets the stater flag through ReductionNum, which UpdateNum
            // reads to repeat BuyNum++; btn_d does the reverse through AddNum and statea.
            gameObject.FindInChild<Button>("window/num/btn_a").onPress = delegate(GameObject obja, bool isPress)
                {
                    ReductionNum(obja, isPress);
                };
            gameObject.FindInChild<Button>("window/num/btn_d").onPress = delegate(GameObject objb, bool isPress)
                {
                    AddNum(objb, isPress);
                };

            gameObject.FindInChild<Button>("window/num/btn_m").onClick = RideNum;

            // A single click on btn_a adds one, except on the auction page, where the amount is
            // fixed. On VIP-only goods it refuses and shows a message with the needed VIP level.
            gameObject.FindInChild<Button>("window/num/btn_a").onClick = delegate(GameObject o)
                {
                    if (openType == (byte)MallPageType.Auction)
                    {
                        return;
                    }
                    if (plGoods.saleType == (byte)LimitGoodsSaleType.Vipsuper && MeVo.instance.vip < plGoods.vipLimit)
                    {
                        MessageManager.Show(string.Format(LanguageManager.GetWord("MallPuyView_400"), plGoods.vipLimit));
                        return;
                    }
                    BuyNum++;
                }; 
            
            gameObject.FindInChild<Button>("window/num/btn_d").onClick =delegate(GameObject o) {
                if (openType == (byte)MallPageType.Auction)
                {
                    return;
                }
                BuyNum--; 
            };

            btnBuy.onClick = onBuyClick;

            btnGift.onClick = onGiftClick;
            // Run once at startup so the colour-name preview matches the tween's starting
            // position.
            OnTweenFinised();
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();

            // Hides the countdown when there is no end time (0) or the sale has already ended, and
            // sets -1 so Update skips it.
            if (endTimeStamp == 0 || endTimeStamp < ServerTime.Instance.Timestamp)
            {
                timeLeft.SetActive(false);
                endTimeStamp = -1;
            }
            else
            {
                timeLeft.SetActive(true);
            }
            nextTime = 0;
            // Resetting to 1 through the property also rewrites the input and price labels for the
            // new goods.
            BuyNum = 1;
            //数据
            item.setGoods(plGoods.items[0].id, 0, false);
            item.setItemCount(plGoods.items[0].count);
            item.SetBind(plGoods.items[0].bind);
            item.updateGoodsSprite();
            SysItemVo goodVo = BaseDataMgr.instance.GetDataById<SysItemVo>(plGoods.items[0].id);
            // A '|' found past the first character means one name per job, picked by job-1; for
            // example "A|B|C" with job 2 shows "B". The colour comes from the item's colour grade
            // minus one.
            if (plGoods.name.IndexOf('|') > 0)
            {
                string[] namestr = plGoods.name.Split('|');
                labName.text = namestr[MeVo.instance.job - 1];
                labName.color = ColorUtils.colors[goodVo.color - 1];
            }
            else
            {
                labName.text = plGoods.name;
                labName.color = ColorUtils.colors[goodVo.color - 1];
            }

            // A sum of 0 means no purchase limit, so the limit row is hidden. Otherwise it shows
            // count/sum, in green while count > 0 and in red at 0. The prefix is a lifetime-limit
            // label for Personal sales and a daily-limit label for the rest.
            if (0 == plGoods.sum)
            {
                limit.SetActive(false);
            }
            else
            {
                labLimit.text = (plGoods.count > 0 ? "[25a750]" : "[ff0000]") + plGoods.count + "/" + plGoods.sum;
                labPrefix.text = plGoods.saleType == (byte)LimitGoodsSaleType.Personal ? "终身限购" : "今日限购";
                limit.SetActive(true);
            };

            uint needMoney = VoUtils.GetMoneyId(plGoods.moneyType);

            // Compares the wallet with price times the current quantity; when it is short, the
            // price text is prefixed with the NGUI red colour tag.
            bool enough = Singleton<GoodsMode>.Instance.getGoodsCountInBag(needMoney) >= (uint)(plGoods.price * BuyNum);

            labNeed.text = (enough ? string.Empty : "[ff0000]") + plGoods.price;

            uint num = Singleton<GoodsMode>.Instance.getGoodsCountInBag(plGoods.items[0].id);

            if (plGoods.describe.IndexOf('|') > 0)
            {
                string[] namestr = plGoods.describe.Split('|');
                labDesc.text = namestr[MeVo.instance.job - 1];
            }
            else
            {
                labDesc.text = plGoods.describe;
            }
            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(plGoods.items[0].id);
            if (vo != null)
            {
                // Only a display string longer than one character counts as a model display; its
                // first parsed integer becomes disPlayId.
                isDisPlay = vo.display.Length > 1;
                if (isDisPlay)
                {

                    disPlayId = (uint)StringUtils.GetStringToInt(vo.display)[0];

                }
               
            }
            else
            {
                isDisPlay = false;
            }
            isShowPreview = GoodsConst.isShowPreview(plGoods.items[0].id);
            isColorChange = GoodsConst.IsNameColorChangeCard(plGoods.items[0].id);

            // The gift button appears only when giveMax is non-zero, and the buy button moves 60
            // units right to make room for it.
            btnGift.SetActive(plGoods.giveMax != 0);
            btnBuy.transform.localPosition = new Vector3((btnGift.gameObject.activeSelf ? 60 : 0), btnBuy.transform.localPosition.y);
            labelPreViewGo.SetActive(false);
            //打开界面的时候清除
            Singleton<LabelColorAutoChangeUtils>.Instance.Remove(labNamePreview);
            if (isColorChange || isDisPlay)
            {
                onPreViewClick();
            }

            if (guideCallback != null)
            {
                guideCallback();
                guideCallback = null;
            }

            // Buying is allowed while stock remains or the goods are unlimited. Below the VIP
            // requirement, the buy button is hidden and vipTip shows the needed level instead.
            btnBuy.isEnabled = plGoods.count > 0 || plGoods.sum == 0; 
             bool isBuy = MeVo.instance.vip >= plGoods.vipLimit;
           btnBuy.SetActive(isBuy);
            if (!isBuy)
            {
                vipTip.text="vip"+plGoods.vipLimit+"可购买";
            }
           NGUITools.SetActive(vipTip, !isBuy); 
											
        }
        #endregion 重写父类方法
        /// <summary>
        /// The goods and mode must be set before OpenView, because HandleAfterOpenView reads
        /// plGoods at once.
        /// </summary>
        public void OpenView(PLimitGoods plGoods,byte openType)
        {
            endTimeStamp = plGoods.endTime;
            this.openType = openType;
            this.plGoods = plGoods;
            OpenView();
        }

        float nextTime = 0;
        bool statea = false;//长按
        bool stater = false;

        float btn_cd = 0;
        /// <summary>
        /// Long-press repeat: after the 0.5 s delay set on press, the held button changes BuyNum by
        /// one every 0.065 s while its flag stays set.
        /// </summary>
        public void UpdateNum()
        {

            if (statea && Time.time > nextTime)
            {
                BuyNum--;
                nextTime = Time.time + 0.065f;
            }
            if (stater && Time.time > nextTime)
            {
                BuyNum++;
                nextTime = Time.time + 0.065f;
            }
        }

        /// <summary>
        /// Pressing down schedules the first repeat half a second ahead, so a short tap is handled
        /// by onClick alone; releasing clears the flag.
        /// </summary>
        void AddNum(GameObject obj, bool state)
        {
            if (state)
                nextTime = Time.time + 0.5f;
            statea = state;
        }
        void ReductionNum(GameObject obj, bool state)
        {
            if (state)
                nextTime = Time.time + 0.5f;
            stater = state;
        }

        /// <summary>
        /// Opens the number pad 100 units above the tapped field, seeded with the current quantity;
        /// the entered text comes back through UpdateKeyBoardNum.
        /// </summary>
        private void openKeyBoard(GameObject obj)
        {
            Singleton<KeyBoardView>.Instance.OpenView(_buyNum.ToString(), obj, new Vector3(0, 100, 0), UpdateKeyBoardNum);
        }

        private void UpdateKeyBoardNum(string str)
        {
            // The parsed value goes through the BuyNum setter, so out-of-range input is clamped
            // there.
            BuyNum = int.Parse(str);
        }

        /// <summary>
        /// Rounds up to the next multiple of ten when the last digit is 1–3, and otherwise adds
        /// ten. For example, 3 becomes 10, 7 becomes 17 and 10 becomes 20.
        /// </summary>
        void RideNum(GameObject obj)
        {
            int _num = BuyNum % 10;
            if (_num > 0 && _num < 4)
            {
                BuyNum += 10 - _num;
            }
            else
            {
                BuyNum += 10;
            }
        }
        /// <summary>
        /// Clamps the quantity to 1–999. For limited goods it also caps it at the remaining count,
        /// so count 5 with value 8 gives 5 and shows "5/5". A count of 0 can leave it at 0, in
        /// which case the price label shows the price for one.
        /// </summary>
        int BuyNum{
            get { return _buyNum; }
            set { 
                _buyNum = value;
                 if (_buyNum <= 0)
                {
                    _buyNum = 1;
                }
                else if (_buyNum > 999)
                {
                    _buyNum = 999;
                }
                // uint.MaxValue as count is treated like sum 0: no cap and no "/count" suffix.
                if (plGoods.sum == 0 || plGoods.count == uint.MaxValue)
                {
                   labInput.text = _buyNum+"";
                }
                else
                {
                    if (_buyNum > plGoods.count)
                    {
                        _buyNum = (int)plGoods.count;
                    }
                    labInput.text = _buyNum + "/" + plGoods.count;
                }
                uint needMoney = VoUtils.GetMoneyId(plGoods.moneyType);

                bool enough = Singleton<GoodsMode>.Instance.getGoodsCountInBag(needMoney) >= (uint)(plGoods.price * BuyNum);

                labNeed.text = (enough ? string.Empty : "[ff0000]") + ((_buyNum == 0 ? 1 : _buyNum) * plGoods.price);
                icon.SetItemIcon(VoUtils.GetMoneyIcon(plGoods.moneyType));
            }
        }
        private void onBuyClick(GameObject obj)
        {
            // Ignores clicks within 0.5 s of the last accepted one, so a double tap does not send
            // two requests.
            if (btn_cd <= Time.time)
            {
                btn_cd = Time.time + 0.5F;

                if (openType == (byte)MallPageType.Auction)
                {
                    // Auction buys always ask for one unit of the auction entry, and the goods id
                    // is recorded on AuctionMode first.
                    Singleton<AuctionMode>.Instance.buyGoodsId = this.auction.Data.goodsId;
                    Singleton<AuctionControl>.Instance.Buy(this.auction.Data.id, 1);
                }

                else if (BuyNum * plGoods.price > Singleton<GoodsMode>.Instance.getGoodsCountInBag(VoUtils.GetMoneyId(plGoods.moneyType)))
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(VoUtils.GetMoneyId(plGoods.moneyType));
                    return;
                }
                else
                {
                    Singleton<MallMode>.Instance.ApplyBuyGoods(openType, plGoods.id, (uint)BuyNum);
                }
            }
            
        }

        public override void Update()
        {
            // Runs only when a countdown is active and at least one second has passed since the
            // last refresh.
            if (endTimeStamp == -1 || Time.time - time < 1)
            {
                return;
            }
            time = Time.time; 
            if ( endTimeStamp == 0)
            {
                endTimeStamp = -1;
                timeLeft.SetActive(false);
                return;
            }
           // Remaining seconds, floored at 0. The label shows the two largest non-zero units:
           // 90061 s gives 1 day (_timehour) and 1 hour, and 3700 s gives 1 hour and 1 minute.
           int  remainSeconds = endTimeStamp - ServerTime.Instance.Timestamp > 0 ? endTimeStamp - ServerTime.Instance.Timestamp : 0;
            int _timehour = remainSeconds / 24 / 3600;
            remainSeconds -= _timehour * 3600 * 24;
            int _timeminute = remainSeconds / 3600;
            if (_timehour != 0)
            {
                labTimeLeft.text = "剩" + _timehour + "天" + _timeminute + "小时";
                return;
            }
            remainSeconds -= _timeminute * 3600;
            int _timesecond = remainSeconds / 60;
            if (_timeminute != 0)
            {
                labTimeLeft.text = "剩" + _timeminute + "小时" + _timesecond + "分";
                return;
            }
            remainSeconds -= _timesecond * 60;
            int _timethird = remainSeconds;
            if (_timesecond != 0)
            {
                labTimeLeft.text = "剩" + _timesecond + "分" + _timethird + "秒";
                return;
            }
            labTimeLeft.text = "剩" + _timethird + "秒";
        }

        #region 其他方法

        private void onGiftClick(GameObject go=null)
        {
            // Gifting is gated by MallMode.CanGif; when it is false, only a message is shown.
            if (!Singleton<MallMode>.Instance.CanGif)
            {
                MessageManager.Show(LanguageManager.GetWord("MallPuyView_300"));
                return;
            }
            giftView.OpenView(plGoods, openType);
        }

        /// <summary>
        /// Checks in order: a gift-bag preview view first, then model display goods, which end
        /// here, then the name-colour card preview.
        /// </summary>
        private void onPreViewClick()
        {
            if (isShowPreview)
            {
                Singleton<GiftBagPreviewView>.Instance.OpenView(plGoods.items[0].id);
                return;
            }

            if (isDisPlay)
            {
                if (disPlayId > 0)
                {
                }
                return;
            }

            if (!isColorChange)
            {
                return;
            }

            if (isColorChange)
            {
                // Shows the player's own name with the colour cycler attached, as a preview of the
                // colour card.
                labelPreViewGo.SetActive(true);
                Singleton<LabelColorAutoChangeUtils>.Instance.Add(labNamePreview);
                labNamePreview.text = MeVo.instance.Name;
            }
            else
            {
                labelPreViewGo.SetActive(false);
                Singleton<LabelColorAutoChangeUtils>.Instance.Remove(labNamePreview);
            }
        }

        //点击关闭按钮
        private void onCloseClick(GameObject go)
        {

            gameObject.SetActive(false);
        }

        /// <summary>
        /// Releases the role model and the colour cycler, clears the shop's open callback and
        /// closes the gift panel along with this view.
        /// </summary>
        private void CloseView()
        {
            DestroyRole();

            Singleton<LabelColorAutoChangeUtils>.Instance.Remove(labNamePreview);
            this.gameObject.SetActive(false);
            Singleton<MallShopView>.Instance.openShopViewcallback = null;
            giftView.CloseView();
        }

        /// <summary>
        /// The colour-name preview is shown only when the window tween rests at its end position;
        /// at any other position it is hidden and cycling stops.
        /// </summary>
        private void OnTweenFinised()
        {
            if(tweenPosition.transform.localPosition == tweenPosition.to)
            {
                if (isColorChange)
                {
                    labelPreViewGo.SetActive(true);
                    Singleton<LabelColorAutoChangeUtils>.Instance.Add(labNamePreview);
                    labNamePreview.text = MeVo.instance.Name;
                }
            }
            else
            {
                labelPreViewGo.SetActive(false);
                Singleton<LabelColorAutoChangeUtils>.Instance.Remove(labNamePreview);
            }
        }

        public void destroy()
        {
            DestroyRole();
        }
        private void DestroyRole()
        {
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
        }
        #endregion 其他方法
        /// <summary>
        /// Subscribes to MallMode updates while the view is registered; CancelUpdateHandler must
        /// remove the same handler so it is not called after the view closes.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<MallMode>.Instance.dataUpdatedWithParam += DataUpdateWithParam;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<MallMode>.Instance.dataUpdatedWithParam -= DataUpdateWithParam;
        }
        /// <summary>
        /// On a buy-info update for the goods being shown, refreshes the buy button state and the
        /// limit labels with the same rules used when the view opens.
        /// </summary>
        private void DataUpdateWithParam(object sender, int code, object param)
        {
            if (code == Singleton<MallMode>.Instance.UPDATE_BUY_INFO)
            {
                PLimitGoods _pLimitGoods = (PLimitGoods)param;
                if (_pLimitGoods.id == plGoods.id)
                {
                    btnBuy.isEnabled =(_pLimitGoods.count > 0||_pLimitGoods.sum==0);
                    labLimit.text = (_pLimitGoods.count > 0 ? "[25a750]" : "[ff0000]") + _pLimitGoods.count + "/" + _pLimitGoods.sum;
                    labPrefix.text = _pLimitGoods.saleType == (byte)LimitGoodsSaleType.Personal ? "终身限购" : "今日限购";
                }
            } 
        }
    }
}
