/*
 * Shows a detail popup for one auction listing where the player picks a quantity and confirms a
 * purchase. Show stores the listing, caps the quantity at its count and fills the name, price and
 * icon. The num property checks each change and refreshes the quantity and total labels. The add
 * and reduce buttons step the quantity on click, and while held, the press handlers and UpdateNum
 * repeat the step on a timer. Buying opens a confirm dialog whose OK action calls the auction
 * control and hides the view.
 */
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.consts;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using PCustomDataType;


namespace Assets.Scripts.com.game.module.Auction
{
    public class DetailView : SimpleView
    {
        public ItemContainer icon;
        private UILabel lab_totalPrice;
        private UILabel lab_num;
        private UILabel lab_name;
        private UILabel lab_price;
        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        private uint _num = 1;

        /// <summary>
        /// Only values from 1 to MaxNum are accepted; any other value shows a message and leaves
        /// _num and the labels unchanged. The total is price/MaxNum*value in unsigned integer math,
        /// so price 100 with count 4 and value 3 gives 25*3 = 75.
        /// </summary>
        private uint num
        {
            set
            {
                if (MaxNum >= value && value >= 1)
                {
                    _num = value;
                    lab_num.text = value.ToString();
                    lab_totalPrice.text = (data.price/MaxNum*value).ToString();
                }
                else if (MaxNum < value)
                {
                    MessageManager.Show("数量已达最大", MessageManager.ShowType.NORMAL);
                }
                else if (value < 1)
                {
                    MessageManager.Show("数量已达最小", MessageManager.ShowType.NORMAL);
                }
            }
            get { return _num; }
        }

        private uint MaxNum;

        private string goodsName;
        private string goodsColor;
        private PCustomDataType.PAuctionHouse data;

        public void Show(PCustomDataType.PAuctionHouse data)
        {
            this.data = data;
            // The cap must be set before num, because the setter checks against MaxNum.
            MaxNum = data.count;
            num = 1;
            GoodsConst.GetNameColor(data.goodsId, out goodsName, out goodsColor);
            lab_name.text = ColorUtils.GetColorText(goodsColor ,goodsName);
            lab_price.text = data.price.ToString();
            FindInChild<UILabel>("price").text = data.price.ToString();
            icon.setGoods(data.goodsId, 0u, true);
            icon.setItemCount(data.count, true, false, false, 1u);
            icon.updateGoodsSprite();
            base.Show();
        }

        protected override void Init()
        {
            ItemSpriteExt.SetItemIcon(NGUITools.FindInChild<UISprite>(view, "price/priceIcon"), Singleton<AuctionMode>.Instance.MoneyType);
            ItemSpriteExt.SetItemIcon(NGUITools.FindInChild<UISprite>(view, "totalPrice/pocessIcon"), Singleton<AuctionMode>.Instance.MoneyType);
            lab_totalPrice = FindInChild<UILabel>("totalPrice");
            lab_num = FindInChild<UILabel>("num");
            FindInChild<UIWidgetContainer>("mask").onClick = obj => { Hide(); };
            lab_name = FindInChild<UILabel>("name");
            lab_price = FindInChild<UILabel>("price");
            // Decrementing from 1 passes 0 to the setter, which rejects it, so _num cannot wrap
            // below 1.
            FindInChild<Button>("reduce").onClick = p => { num--; };
            FindInChild<Button>("add").onClick = p => { num++; };
            FindInChild<Button>("reduce").onPress = (obj, state) => ReductionNum(obj, state);
            FindInChild<Button>("add").onPress = (obj, state) => AddNum(obj, state);
            FindInChild<Button>("btnBuy").onClick = p =>
            {
                // The dialog text uses the same per-unit total formula as the num setter.
                ConfirmMgr.Instance.ShowCommonAlert(
                        string.Format("是否花费{0}金币购买{1}！", (data.price/MaxNum*num), ColorUtils.GetColorText(goodsColor, goodsName)),
                        "OK_CANCEL", delegate
                        {
                            Singleton<AuctionControl>.Instance.Buy(data.id, 1);
                            Hide();
                        }, "购买", null, string.Empty, 0, null);
            };
            icon = FindChild("icon").AddMissingComponent<ItemContainer>().initContainer();
        }

        private bool statea;
        private bool stater;
        /// <summary>
        /// Both buttons share this timer. A press sets it 0.5 s ahead, and each repeated step in
        /// UpdateNum moves it 0.065 s ahead.
        /// </summary>
        private float nextTime;

        private void AddNum(UnityEngine.GameObject obj, bool state)
        {
            if (state) nextTime = UnityEngine.Time.time + 0.5f;
            statea = state;
        }

        private void ReductionNum(UnityEngine.GameObject obj, bool state)
        {
            if (state) nextTime = UnityEngine.Time.time + 0.5f;
            stater = state;
        }

        /// <summary>
        /// Each call steps the quantity once if a button is still held and the delay has passed.
        /// After the first 0.5 s, steps come no faster than one per 0.065 s.
        /// </summary>
        public void UpdateNum()
        {
            if (stater && UnityEngine.Time.time > nextTime)
            {
                num--;
                nextTime = UnityEngine.Time.time + 0.065f;
            }

            if (statea && UnityEngine.Time.time > nextTime)
            {
                num++;
                nextTime = UnityEngine.Time.time + 0.065f;
            }
        }
    }
}
