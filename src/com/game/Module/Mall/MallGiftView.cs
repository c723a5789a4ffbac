/*
 * A gift-purchase popup for limited mall goods: the constructor wires the prefab's labels and
 * buttons once, OpenView fills them for one PLimitGoods item, and the quantity buttons all go
 * through the BuyNum setter, which clamps the count and redraws the count and total cost. A friend
 * picker lists the friend list from FriendMode, with each row named by its index so a click can
 * map back to a friend. Buying needs a chosen friend and sends the friend's roleId, openType,
 * goods id and count to MallMode.ApplyGiftGoods before hiding the popup.
 */
using UnityEngine;
using PCustomDataType;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Friend;
using com.game.module.test;
using com.game.consts;
using com.game.Public.Message;

namespace com.game.module.Mall
{
    class MallGiftView
    {
        private GameObject gameObject = null;
        private UILabel labPrice = null;
        private UILabel labNeed = null;
        private UILabel labInput = null;
        private UILabel friendName = null;
        private UISprite spPrice = null;
        private UISprite spNeed = null;
        private Button btnBuy = null;
        private Button btnClose = null;
        private UIWidgetContainer btnfriend = null;
        private GameObject friendListObj = null;
        private UIGrid grid = null;
        /// <summary>
        /// Passed through unchanged to MallMode.ApplyGiftGoods when buying.
        /// </summary>
        private byte openType = 1;

        private PCustomDataType.PLimitGoods plGoods = null;
        /// <summary>
        /// Not cleared by OpenView, so a friend picked on an earlier open stays selected.
        /// </summary>
        private PCustomDataType.PRelationInfo curFriend = null;

        UILabel lab_name;
        ItemContainer ic;
		private int _buyNum;

        /// <summary>
        /// Builds the view once from the prefab and starts it hidden. The friend list is filled
        /// here and refilled each time it is opened.
        /// </summary>
        public MallGiftView(GameObject obj)
        {
            gameObject = obj;
            obj.SetActive(false);
            lab_name = gameObject.FindInChild<UILabel>("price/name");
            ic = gameObject.FindChild("price/item").AddMissingComponent<ItemContainer>().initContainer();
            labPrice = gameObject.FindInChild<UILabel>("price/value");
            labNeed = gameObject.FindInChild<UILabel>("need/value");
            spPrice = gameObject.FindInChild<UISprite>("price/icon");
            spNeed = gameObject.FindInChild<UISprite>("need/icon");
            labInput = gameObject.FindInChild<UILabel>("num/input");
            friendName = gameObject.FindInChild<UILabel>("friend/label");
            btnfriend = gameObject.FindInChild<UIWidgetContainer>("friend");
            btnBuy = gameObject.FindInChild<Button>("btn_buy");
            btnClose = gameObject.FindInChild<Button>("btn_close");
            btnBuy.onClick = onBuyClick;
            btnClose.onClick = onCloseClick;
            btnfriend.onClick = onOpenFriendClick;
            gameObject.FindInChild<Button>("num/btn_a").onClick = ReductionNum;
            gameObject.FindInChild<Button>("num/btn_d").onClick = AddNum;
            gameObject.FindInChild<Button>("num/btn_m").onClick = RideNum;
            friendListObj = gameObject.FindChild("friendList");
            friendListObj.SetActive(false);
            grid = gameObject.FindInChild<UIGrid>("friendList/list/grid");

            InitFriendList();
        }

        public void OpenView(PCustomDataType.PLimitGoods plGoods,byte openType)
        {
            this.openType = openType;
            this.plGoods = plGoods;
            // This must come after plGoods is assigned, because the BuyNum setter reads
            // plGoods.sum, giveMax and price.
            BuyNum = 1;
            byte moneytype = plGoods.moneyType;
            // Money types 10 and 11 show a notice and fall back to the icon for type 1.
            if (moneytype == 10 || moneytype == 11)
            {
                MessageManager.Show(LanguageManager.GetWord("MallGiftView_100"), MessageManager.ShowType.NORMAL);
                moneytype = 1;
            }
            string spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)(moneytype));
            spNeed.spriteName = spPrice.spriteName = spriteName;
            labPrice.text = plGoods.price.ToString();
            // Reads items[0], so the goods must carry at least one item.
            SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>(plGoods.items[0].id);
            string favor = GoodsConst.ConvertColorFormat(item.color, true);
            lab_name.text = string.Format(favor,plGoods.name);

			ic.setGoods(plGoods.items[0].id, 0, true);
			ic.updateGoodsSprite();
			gameObject.SetActive(true);
		}
		private void AddNum(GameObject obj)
		{
			// Lowers the count by one; the setter turns 0 back into 1.
			BuyNum--;
		}
		private void ReductionNum(GameObject obj)
		{
			BuyNum++;
		}
		private void RideNum(GameObject obj)
		{
			// Rounds up to the next ten when the last digit is 1 to 3, else adds ten: 12 becomes
			// 20, 15 becomes 25 and 10 becomes 20.
			int lastDigit = BuyNum % 10;
			if (lastDigit>0 && lastDigit < 4)
			{
				BuyNum += (10 - lastDigit);
			}
			else
			{
				BuyNum+=10;
				
			}
			
		}
		private int BuyNum
		{
			get { return _buyNum; }
			set 
			{
				// Counts of 0 or below become 1. With no cap (sum 0 or giveMax at uint.MaxValue)
				// the label shows only the count; otherwise the count is capped at giveMax and
				// shown as "count/max", e.g. 7 with giveMax 5 shows "5/5".
				_buyNum = value;
				if (_buyNum <= 0)
				{
					_buyNum = 1;
				}
				if (plGoods.sum==0||plGoods.giveMax == uint.MaxValue)
				{
					labInput.text = _buyNum.ToString();
				}
                else
                {
                    if (_buyNum>plGoods.giveMax)
                    {
                        _buyNum = (int)plGoods.giveMax;
                    }
                    labInput.text = _buyNum + "/" + plGoods.giveMax + "";
                }
				
				// The cost label is count times unit price, e.g. 3 at 20 shows 60.
				labNeed.text = (_buyNum * plGoods.price).ToString();
			}
		}
		
        private void InitFriendList()
        {
			int child = grid.transform.childCount;
			GameObject tmpObj = null;
			int dataCount = Singleton<FriendMode>.Instance.friendsList != null ? Singleton<FriendMode>.Instance.friendsList.Count : 0;

            // Walks the larger of the existing row count and the friend count: existing rows named
            // "0", "1"… are reused, missing rows are cloned from the previous row, and rows past
            // the friend count are hidden.
            for (int i = 0; i < child || i < dataCount; i++)
            {
				if(i < child )
				{
					tmpObj = grid.transform.Find(i.ToString()).gameObject;
				}
				else
				{
					tmpObj = NGUITools.AddChild(grid.gameObject,tmpObj);
					tmpObj.name = i.ToString();
				}
				tmpObj.GetComponent<UIWidgetContainer>().onClick = onFriendClick;
				if(i < dataCount)
				{
					tmpObj.SetActive(true);
					PCustomDataType.PRelationInfo f = Singleton<FriendMode>.Instance.friendsList[i];
					UILabel lab = tmpObj.FindInChild<UILabel>("title");
					lab.text = f.name;
					// Online friends (isOnline 1) use Color1_color, the rest gray.
					if (f.isOnline == 1)
					{
						lab.color = com.game.consts.ColorConst.Color1_color;
					}
					else
					{
						lab.color = com.game.consts.ColorConst.GRAY_COLOR;
					}
				}
				else
				{
					tmpObj.SetActive(false);
				}			
            }
        }

        private void onFriendClick(UnityEngine.GameObject obj)
        {
            // The row name is its index in friendsList, so the list must not have changed since
            // the rows were built; onOpenFriendClick rebuilds them before each showing.
            curFriend = Singleton<FriendMode>.Instance.friendsList[int.Parse(obj.name)];
            friendName.text = curFriend.name;
            friendListObj.SetActive(false);
        }

        private void onOpenFriendClick(UnityEngine.GameObject obj)
        {
            // Rebuilds before showing so the rows match the current friend list and online states.
            InitFriendList();
            friendListObj.SetActive(true);
            grid.Reposition();
        }

        private void onBuyClick(UnityEngine.GameObject obj)
        {
            // No gift is sent until a friend is chosen; the error notice is shown instead.
            if (curFriend == null)
            {
                MessageManager.ShowError(LanguageManager.GetWord("MallGiftView_200"));
                return;
            }            
            Singleton<MallMode>.Instance.ApplyGiftGoods(curFriend.roleId,openType, plGoods.id, (uint)BuyNum);
            CloseView();
        }

        private void onCloseClick(GameObject go)
        {
            CloseView();
        }

        public void CloseView()
        {
            gameObject.SetActive(false);
        }
    }
}
