/*
 * A quick-sell popup for one goods entry, where the seller picks a quantity and sees the opening
 * bid and price scaled by it. Open stores the goods id, the instance id, the goods record and the
 * operation, then opens the view. Init reads goodsId and p, so these fields must be set before the
 * view initialises. After opening, the auction config row for the goods is loaded, the quantity is
 * reset to 1 and the icon and name are filled in. OK sends a sell request for the chosen quantity,
 * and Off closes the goods tip views and asks the goods control to remove the auction.
 */
using com.game.manager;
using com.game.consts;
using com.game.data;
using com.game.module.test;
using com.game.Public.Message;
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Role;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Auction
{
    class AuctionSellTipsView : BaseView<AuctionSellTipsView>
    {
        public override ViewLayer layerType { get { return ViewLayer.TopUILabyer; } }

        public override string url { get { return "UI/Auction/AuctionSellTipsView.assetbundle"; } }

        public override bool isDestroy { get { return true; } }
        private SysAuctionVo CurVo;
        private UILabel labName;
        private UILabel lab_totalPrice;
        private UILabel lab_clapPrice;
        private UILabel lab_num;
        public PCustomDataType.PGoods p;
        private AuctionMode.Opr opr;
        private uint goodsId;
        private uint id;
        private uint _num = 1;
        private Button btnOK;

        private Button btnOff;
        private ItemContainer item;
        private object currentEquipVo;
        private int bagCount;
        /// <summary>
        /// Quantity to sell, kept within 1..bagCount. With bagCount 5, setting 6 shows the maximum
        /// message and leaves 5. Because the value is a uint, decrementing from 1 gives 0 and shows
        /// the minimum message. If bagCount is 0, no branch applies and nothing happens.
        /// </summary>
        private uint num
        {
            get { return _num; }
            set
            {
                if (bagCount >= value && value >= 1)
                {
                    _num = value;
                    lab_num.text = value.ToString();
                    // For example, an opening bid of 200 and a quantity of 3 shows 600. CurVo must
                    // be loaded before this runs.
                    lab_clapPrice.text = (CurVo.opening_bid * _num).ToString();
                    lab_totalPrice.text = (CurVo.price * _num).ToString();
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
            // Equipment is always counted as one piece; other goods use the stack count from p.
            if (GoodsConst.IsEquip(goodsId))
            {
                bagCount = 1;
            }
            else
            {
                bagCount = p.count;
            }
            lab_clapPrice = FindInChild<UILabel>("clapPrice");
            lab_totalPrice = FindInChild<UILabel>("totlePrice");
            lab_num = FindInChild<UILabel>("num");

            FindInChild<Button>("reduce").onClick = new UIWidgetContainer.VoidDelegate(OnReduce);
            // Holding a button starts auto-repeat. The press handlers only set flags, and Update
            // does the stepping.
            FindInChild<Button>("reduce").onPress = new UIWidgetContainer.BoolDelegate((GameObject obja, bool isPress) => { ReductionNum(obja, isPress); });
            FindInChild<Button>("add").onClick = new UIWidgetContainer.VoidDelegate(OnAdd);
            FindInChild<Button>("add").onPress = new UIWidgetContainer.BoolDelegate((GameObject obja, bool isPress) => { AddNum(obja, isPress); });
            FindInChild<Button>("all").onClick = new UIWidgetContainer.VoidDelegate(OnAll);

            FindInChild<UIWidgetContainer>("mask").onClick = delegate(GameObject o) { CloseView(); };
            labName = FindInChild<UILabel>("name");
            btnOK = FindInChild<Button>("btnOK");
            btnOK.onClick = onBtnOK;
            btnOff = FindInChild<Button>("btnOff");
            btnOff.onClick = onBtnOff;
            item = FindChild("icon").AddMissingComponent<ItemContainer>().initContainer();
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
        /// <summary>
        /// Runs every frame from Update. Once nextTime has passed, it steps the quantity and
        /// re-arms the timer for 0.065 s. Both directions share nextTime, so if both buttons are
        /// held, the decrease step re-arms the timer first and the increase step waits.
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
            // This goes through the setter, so a bagCount of 0 becomes 0 and shows the minimum
            // message.
            num = (uint)bagCount;
        }

        private void updateItem()
        {
            item.setGoods(goodsId);
            item.updateGoodsSprite();
            labName.text = item.MyName;
            labName.color = GoodsConst.ConvertColor(item.MyColor);
        }

        protected override void HandleAfterOpenView()
        {
            // CurVo is loaded before num = 1 because the setter reads its opening bid and price.
            CurVo = BaseDataMgr.instance.GetDataById<SysAuctionVo>(goodsId);
            num = 1;
            updateItem();
        }
        float nextTime;
        private void onBtnOK(GameObject go)
        {
            Singleton<AuctionControl>.Instance.Sell(id, num);
            CloseView();
        }

        private void onBtnOff(GameObject go)
        {
            // Closes the equipment and goods detail tips before removing the auction by instance
            // id.
            Singleton<EquiptTipsView>.Instance.CloseView();
            Singleton<GoodsDetailView>.Instance.CloseView();
            Singleton<GoodsControl>.Instance.RemoveAuction(id);
        }

        public void Open(uint goodsId, uint id, PCustomDataType.PGoods p, AuctionMode.Opr opr)
        {
            this.p = p;
            this.goodsId = goodsId;
            this.id = id;
            this.opr = opr;
            OpenView();
        }
    }
}
