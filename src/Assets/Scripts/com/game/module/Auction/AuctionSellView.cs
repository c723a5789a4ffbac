/*
 * A full sell form for putting goods up for auction or managing a listing. It shows market
 * statistics, the VIP tax rate and a price box that drives the total. Open stores the goods id,
 * instance id, goods record, operation and an optional current price, then calls the base
 * OpenView, because this class overrides OpenView with an empty body. After opening, the config
 * row is loaded, the buttons are laid out for the operation, the tax label is filled and the
 * quantity is reset. The quantity buttons work the same way as in the quick-sell popup, including
 * hold-to-repeat. OK checks the typed price against the config price, and only the On operation
 * sends a sell request.
 */
using com.game.consts;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using System;
using com.game.module.test;
using com.game.manager;
using Assets.Scripts.com.game.module.VIP;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Auction
{
    class AuctionSellView : BaseView<AuctionSellView>
    {
        public override ViewLayer layerType { get { return ViewLayer.TopUILabyer; } }

        public override string url { get { return "UI/Auction/AuctionSellView.assetbundle"; } }

        public override bool isDestroy { get { return true; } }

        private SysAuctionVo CurVo;
        private UILabel labelCount;
        private UILabel labelPMin;
        private UILabel labelPMax;
        private UILabel labelPAverage;
        private UILabel labelPStall;
        private UILabel labelPSell;
        private UILabel labName;
        private UILabel tax;
        private UILabel lab_totalPrice;
        private UILabel lab_num;
        private UILabel lab_recommendPrice;
        private UIInput inputPSell;
        private PCustomDataType.PGoods p;
        private uint goodsId;
        private uint id;
        private uint price;
        private AuctionMode.Opr opr;
        private Button btnOK;
        private Button btnCancel;
        private Button btnOff;
        private ItemContainer item;
        private object currentEquipVo;
        private uint _num = 1;
        private int bagCount;
        /// <summary>
        /// Same 1..bagCount rule as the quick sell popup. The total is the parsed price times the
        /// quantity, e.g. 120 × 3 shows 360. Empty price text shows a total of 0.
        /// </summary>
        private uint num
        {
            get { return _num; }
            set
            {
                // This is the same three-way check as the quick-sell popup, so a bagCount of 0
                // leaves the quantity unchanged and shows no message.
                if (bagCount >= value && value >=1)
                {
                    _num = value;
                    lab_num.text = value.ToString();
                    // The price text is parsed again on every change, so the total always follows
                    // what the box currently holds.
                    lab_totalPrice.text = string.IsNullOrEmpty(inputPSell.value) ? "0" : (uint.Parse(inputPSell.value) * value).ToString();
                }
                else if (bagCount != 0 && bagCount < value)
                {
                    MessageManager.Show("数量已达最大", MessageManager.ShowType.NORMAL);
                }
                else if (value < 1)
                {
                    MessageManager.Show("数量已达最小", MessageManager.ShowType.NORMAL);
                }
            }
        }

        protected override void Init()
        {
            // Equipment is counted as one piece; other goods use the stack count from p, which
            // Open must already have set.
            if (GoodsConst.IsEquip(goodsId))
            {
                bagCount = 1;
            }
            else
            {
                bagCount = p.count;
            }
            // The price rows and background icons use the auction currency from AuctionMode. The
            // stall row uses a fixed item id instead.
            NGUITools.FindInChild<UISprite>(gameObject, "priceMin/type").SetItemIcon(Singleton<AuctionMode>.Instance.MoneyType);
            NGUITools.FindInChild<UISprite>(gameObject, "priceMax/type").SetItemIcon(Singleton<AuctionMode>.Instance.MoneyType);
            NGUITools.FindInChild<UISprite>(gameObject, "priceAverage/type").SetItemIcon(Singleton<AuctionMode>.Instance.MoneyType);
            NGUITools.FindInChild<UISprite>(gameObject, "priceStall/type").SetItemIcon(900003);
            NGUITools.FindInChild<UISprite>(gameObject, "bg/icon").SetItemIcon(Singleton<AuctionMode>.Instance.MoneyType);
            NGUITools.FindInChild<UISprite>(gameObject, "bg/price/icon").SetItemIcon(Singleton<AuctionMode>.Instance.MoneyType);
            lab_totalPrice = FindInChild<UILabel>("totalPrice");
            lab_num = FindInChild<UILabel>("num");

            FindInChild<Button>("reduce").onClick = new UIWidgetContainer.VoidDelegate(OnReduce);
            FindInChild<Button>("add").onClick = new UIWidgetContainer.VoidDelegate(OnAdd);
            FindInChild<Button>("all").onClick = new UIWidgetContainer.VoidDelegate(OnAll);
            FindInChild<Button>("add").onPress = new UIWidgetContainer.BoolDelegate((GameObject obja, bool isPress) => { AddNum(obja, isPress); });
            FindInChild<Button>("reduce").onPress = new UIWidgetContainer.BoolDelegate((GameObject obja, bool isPress) => { ReductionNum(obja, isPress); });

            FindInChild<UIWidgetContainer>("mask").onClick = delegate(GameObject o) { CloseView(); };
            labelCount = FindInChild<UILabel>("count");
            labelPMin = FindInChild<UILabel>("priceMin");
            labelPMax = FindInChild<UILabel>("priceMax");
            labName = FindInChild<UILabel>("name");
            labelPAverage = FindInChild<UILabel>("priceAverage");
            labelPStall = FindInChild<UILabel>("priceStall");
            lab_recommendPrice = FindInChild<UILabel>("recommendPrice");
            inputPSell = FindInChild<UIInput>("priceSell");
            // onInput runs on every edit of the price box, not only when the edit is committed.
            EventDelegate.Add(inputPSell.onChange, onInput);
            btnCancel = FindInChild<Button>("close");
            btnCancel.onClick = onBtnCancel;
            btnOK = FindInChild<Button>("btnOK");
            btnOK.onClick = onBtnOK;
            btnOff = FindInChild<Button>("btnOff");
            btnOff.onClick = onBtnOff;
            item = FindChild("icon").AddMissingComponent<ItemContainer>().initContainer();
            FindInChild<UIWidgetContainer>("rule").onClick = delegate(GameObject go) 
            {
                // The rule text comes from the language table and is shown in a plain OK alert.
                ConfirmMgr.Instance.ShowOkAlert(LanguageManager.GetWord("AuctionSellView_100"), "OK", null);
            };
            tax = FindInChild<UILabel>("tax");
        }

        private void AddNum(GameObject obj, bool state)
        {
            // The first repeat step waits half a second after the press. Releasing the button only
            // clears the flag.
            if (state)
                nextTime = Time.time + 0.5f;
            statea = state;
        }

        private void ReductionNum(GameObject obj, bool state)
        {
            if (state)
                nextTime = Time.time + 0.5f;
            stater = state;
        }
        bool statea = false;
        bool stater = false;
        float nextTime;
        /// <summary>
        /// Runs every frame from Update. After nextTime, it steps the quantity and re-arms the
        /// timer for 0.065 s. The reduce check comes first, so if both buttons are held, only the
        /// decrease fires in that frame.
        /// </summary>
        public void UpdateNum()
        {
            if (stater && Time.time > nextTime)
            {
                num--;
                nextTime = Time.time + 0.065f;
            }
            if (statea && Time.time > nextTime)
            {
                num++;
                nextTime = Time.time + 0.065f;
            }
        }
        public override void Update()
        {
            UpdateNum();
        }
        private void OnAdd(GameObject go)
        {
            num++;
        }

        private void OnReduce(GameObject go)
        {
            num--;
        }

        private void OnAll(GameObject go)
        {
            // This goes through the setter, so the total is recomputed for the whole stack.
            num = (uint)bagCount;
        }

        private void UpdatePrice()
        {            
        }

        private void onBtnCancel(GameObject go)
        {
            CloseView();
        }

        /// <summary>
        /// The stall label always shows 5000, whatever price is typed.
        /// </summary>
        private void updatePriceStall()
        {
            uint sell = Convert.ToUInt32(inputPSell.value);
            labelPStall.text = (5000).ToString();
        }

        private void onInput()
        {
            // Clearing the box sets the stall label to 0 but leaves the last total on screen.
            if (string.IsNullOrEmpty(inputPSell.value))
            {
                labelPStall.text = "0";
                return;
            }
            int sell = Convert.ToInt32(inputPSell.value);
            updatePriceStall();
            // For example, typing 250 with a quantity of 2 shows 500.
            lab_totalPrice.text = (uint.Parse(inputPSell.value) * num).ToString();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<AuctionMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<AuctionMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            // Only events raised by the auction mode singleton are handled here.
            if (Singleton<AuctionMode>.Instance == sender)
            {
                
            }
        }

        /// <summary>
        /// Fills the market count and the minimum, maximum and average prices, then the icon and
        /// name. The price box depends on the operation: On puts the config price in an editable
        /// box, Off shows the stored price locked, and OnAgain shows the stored price editable. The
        /// stall label is then refreshed.
        /// </summary>
        private void update(SellVo vo)
        {
            labelCount.text = vo.num.ToString();
            labelPMin.text = vo.minPrice.ToString();
            labelPMax.text = vo.maxPrice.ToString();
            labelPAverage.text = vo.avePrice.ToString();
            item.setGoods(goodsId);
            item.updateGoodsSprite();
            labName.text = item.MyName;
            labName.color = GoodsConst.ConvertColor(item.MyColor);
            switch (opr)
            {
                case AuctionMode.Opr.On:
                    inputPSell.value = CurVo.price.ToString();
                    inputPSell.enabled = true;
                    break;
                case AuctionMode.Opr.Off:
                    inputPSell.value = price.ToString();
                    inputPSell.enabled = false;
                    break;
                case AuctionMode.Opr.OnAgain:
                    inputPSell.value = price.ToString();
                    inputPSell.enabled = true;
                    break;
                default:
                    break;
            }                        
            updatePriceStall();
        }

        protected override void HandleAfterOpenView()
        {
            // CurVo has to be loaded here because onBtnOK compares the typed price against its
            // price.
            CurVo = BaseDataMgr.instance.GetDataById<SysAuctionVo>(goodsId);
            setBtnLabel(opr);
            UpdateTax();
            // Runs the setter, which shows a total of 0 while the price box is still empty.
            num = 1;
        }

        private void UpdateTax()
        {
            // Looks up the VIP privilege row for the current VIP level.
            SysVipDroitVo vipDroitVo = BaseDataMgr.instance.GetGrowFreeTime(Singleton<VIPModel>.Instance.vipLevel, 11u);
            int tick = 20;
            if (vipDroitVo != null)
            {
                // The stored value is divided by 100 using integer division, so "1500" gives 15
                // and "1550" also gives 15. Without a row, the rate stays at 20.
                tick = int.Parse(vipDroitVo.value) / 100;
            }
            tax.text = string.Format("含税{0}%", tick);
        }

        private void setBtnLabel(AuctionMode.Opr opr)
        {
            // The OK button is moved back to its default spot first, so the shifted OnAgain layout
            // does not carry over to another operation.
            btnOK.gameObject.transform.localPosition = new UnityEngine.Vector3(140, -167.5f, 0);
            // The Off button is visible only for OnAgain, where the two buttons are placed side by
            // side.
            btnOff.gameObject.SetActive(opr == AuctionMode.Opr.OnAgain);
            switch (opr)
            {
                case AuctionMode.Opr.On:
                    btnOK.label.text = LanguageManager.GetWord("AuctionSellView_200");
                    break;
                case AuctionMode.Opr.Off:
                    btnOK.label.text = LanguageManager.GetWord("AuctionSellView_400");
                    break;
                case AuctionMode.Opr.OnAgain:
                    btnOK.label.text = LanguageManager.GetWord("AuctionSellView_600");
                    btnOK.gameObject.transform.localPosition = new UnityEngine.Vector3(210, -167.5f, 0);
                    btnOff.gameObject.transform.localPosition = new UnityEngine.Vector3(70, -167.5f, 0);
                    break;
                default: break;
            }            
        }

        /// <summary>
        /// For On and OnAgain, the typed price must equal the config price. With a config price of
        /// 100, typing 90 shows the first message and 110 shows the second, and the form stays
        /// open. On then sends Sell for the instance and quantity. Off and OnAgain just close the
        /// form.
        /// </summary>
        private void onBtnOK(GameObject go)
        {
            switch (opr)
            {
                case AuctionMode.Opr.On:
                    if (string.IsNullOrEmpty(inputPSell.value) || Convert.ToUInt32(inputPSell.value) < CurVo.price)
                    {
                        MessageManager.Show(string.Format(LanguageManager.GetWord("AuctionSellView_800"), CurVo.price), MessageManager.ShowType.NORMAL);
                        return;
                    }
                    else if (string.IsNullOrEmpty(inputPSell.value) || Convert.ToUInt32(inputPSell.value) > CurVo.price)
                    {
                        MessageManager.Show(string.Format(LanguageManager.GetWord("AuctionSellView_900"), CurVo.price), MessageManager.ShowType.NORMAL);
                        return;
                    }
                    Singleton<AuctionControl>.Instance.Sell(id, num);
                    break;
                case AuctionMode.Opr.Off:
                    break;
                case AuctionMode.Opr.OnAgain:
                    if (string.IsNullOrEmpty(inputPSell.value) || Convert.ToUInt32(inputPSell.value) < CurVo.price)
                    {
                        MessageManager.Show(string.Format(LanguageManager.GetWord("AuctionSellView_800"), CurVo.price), MessageManager.ShowType.NORMAL);
                        return;
                    }
                    else if (string.IsNullOrEmpty(inputPSell.value) || Convert.ToUInt32(inputPSell.value) > CurVo.price)
                    {
                        MessageManager.Show(string.Format(LanguageManager.GetWord("AuctionSellView_900"), CurVo.price), MessageManager.ShowType.NORMAL);
                        return;
                    }
                    break;
                default:
                    break;
            }
            CloseView();
        }

        private void onBtnOff(GameObject go)
        {
            CloseView();
        }

        /// <summary>
        /// price defaults to 0 and is only shown in the box for Off and OnAgain.
        /// </summary>
        public void Open(uint goodsId, uint id, PCustomDataType.PGoods p, AuctionMode.Opr opr, uint price =0)
        {
            this.p = p;
            this.goodsId = goodsId;
            this.id = id;
            this.opr = opr;
            this.price = price;
            // The base call is required because this class's own OpenView does nothing.
            base.OpenView();
        }

        /// <summary>
        /// Calling OpenView on this view does nothing, so the form opens only through Open.
        /// </summary>
        public override void OpenView()
        {
        }
    }
}
