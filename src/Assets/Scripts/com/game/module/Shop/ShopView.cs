/*
 * Shop window listing the goods ShopMode holds. Opening it requests the normal shop list. When
 * UPDATE_INFOS arrives, grid rows are reused, cloned from a template or hidden to match the list,
 * and each row is renamed to its list index so that clicks and purchase updates can find it. Goods
 * needed by accepted tasks or by the player's active SilkRoad entry get a task marker. Clicking a
 * row opens the goods guide view, and a preset BuyItem opens that view automatically once the list
 * loads.
 */
using com.game.module.test;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.consts;
using com.game.manager;
using com.game.data;
using Com.Game.Module.Role;
using com.game.module.Task;
using com.game.vo;
using com.game.utils;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.module.SilkRoad;

namespace Assets.Scripts.com.game.module.Shop
{
    class ShopView : BaseView<ShopView>
    {

        #region Override

        public override string url
        {
            get { return "UI/Shop/ShopView.assetbundle"; }
        }

    	public override bool isDestroy
    	{
    		get	{ return true; }
    	}

    	public override ViewLayer layerType
    	{
    		get { return ViewLayer.MiddleLayer; }
    	}
        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }
        public override int panelID 
        {
            get 
            {
                return 155;
            }
        }

        #endregion

        #region Interface

    	private UIGrid grid;
    	private GameObject template;
    	private byte index;

        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = o =>
            {
                CloseView();
            };
    		this.grid = this.FindInChild<UIGrid>("duihuan/StoreView/mainView/right/goodsListContainer/grid");
    		// Resets the scroll view's position whenever the grid repositions its rows.
    		this.grid.onReposition = this.FindInChild<UIScrollView>("duihuan/StoreView/mainView/right/goodsListContainer").ResetPosition;
    		// The template is itself a child of the grid, so it counts among the existing rows and
    		// is reused as one of them.
    		this.template = FindChild("duihuan/StoreView/mainView/right/goodsListContainer/grid/0");
    		NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(this.template, "item")).initContainer();
        }

    	
        protected override void HandleAfterOpenView()
        {
            Singleton<ShopControl>.Instance.GetInfo(ShopMode.Type.Normal);
        }

    	/// <summary>
    	/// Goods id set before the list loads. When it does, the guide view opens for the matching
    	/// entry and the value is reset to 0, so this happens only once.
    	/// </summary>
    	public uint BuyItem;
        public override void RegisterUpdateHandler()
        {
            // The handler is removed again in CancelUpdateHandler, so the view only receives shop
            // updates while registered.
            Singleton<ShopMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ShopMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Updates from any other sender are ignored.
            if (sender == Singleton<ShopMode>.Instance)
            {
                if (code == ShopMode.UPDATE_INFOS)
                {
                    updateInfo();
                }
                else if (code == ShopMode.UPDATE_BUY)
                {
                    getTaskGoods();
                    setInfo(NGUITools.FindChild(grid.gameObject, Singleton<ShopMode>.Instance.ShopBuyIndex.ToString()), Singleton<ShopMode>.Instance.ShopBuyIndex);
                }
            }
        }
        #endregion

        #region Function

        private void updateInfo()
    	{
    		List<PCustomDataType.PNpcShopGoods> list = Singleton<ShopMode>.Instance.Infos;
    		int shopCount = list.Count;
            int gridCount = grid.transform.childCount;
            // Loops over the larger of the goods count and the row count. With 5 goods and 8 rows,
            // rows 5 to 7 are hidden; with 10 goods and 8 rows, the 8 rows are reused and 2 more
            // are cloned.
            int count = (shopCount > gridCount) ? shopCount : gridCount;

            // Task goods are computed before the rows are filled, because setInfo reads them for
            // the markers.
            getTaskGoods();

            for (int i = 0; i < count; i++)
            {
                if (i + 1 > shopCount)
                {
                    grid.transform.GetChild(i).gameObject.SetActive(false);
                }
                else if (i + 1 > gridCount)
                {
                    GameObject go = NGUITools.AddChild(grid.gameObject, template);
                    setInfo(go, i);
                }
                else
                {
                    setInfo(grid.transform.GetChild(i).gameObject, i);
                }
            }
            grid.Reposition();

            CheckGuideOpenItem();
    	}

        /// <summary>
        /// Goods ids that get the task marker. This list is rebuilt from scratch on each call to
        /// getTaskGoods.
        /// </summary>
        private List<uint> taskGoods = new List<uint>();
        private void getTaskGoods()
        {
            taskGoods = new List<uint>();
            foreach (TaskVo taskvo in Singleton<TaskModel>.Instance.TaskList.Values)
            {
                // Only tasks that are accepted, not yet committable, of subType 3 or 10, and whose
                // req text is longer than two characters are considered.
                if (taskvo.Statu == TaskStatu.StatuAccepted && (taskvo.SysTaskVo.subType == 3 || taskvo.SysTaskVo.subType == 10)
                    && !taskvo.CanCommit
                    && taskvo.SysTaskVo.req.Length > 2)
                {
                    // req parses into pairs of goods id and count. One pair applies to every job;
                    // three pairs are picked by the player's job, with job 1 taking the first. Any
                    // other length leaves goodsId at 0, so the task is skipped.
                    int[][] reqArray = taskvo.SysTaskVo.req.GetArrayStringToInt2();
                    uint goodsId = 0;
                    uint goodsNum = 0;
                    if (reqArray.Length == 1)
                    {
                        goodsId = (uint)reqArray[0][0];
                        goodsNum = (uint)reqArray[0][1];
                    }
                    else if (reqArray.Length == 3)
                    {
                        goodsId = (uint)reqArray[MeVo.instance.job - 1][0];
                        goodsNum = (uint)reqArray[MeVo.instance.job - 1][1];
                    }


                    if (goodsId > 0 && Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId) < goodsNum)
                    {
                        taskGoods.Add(goodsId);
                    }
                }
            }

            //判定悬赏
            PCustomDataType.PSilkRoads vo = Singleton<SilkRoadMode>.Instance.GetInfo(MeVo.instance.Id);
            // For the player's own SilkRoad entry in status 2, each box whose bag count and nowNum
            // are both below its num is marked.
            if (vo != null && vo.status == 2)
            {
                for (int i = 0; i < vo.boxes.Count; i++)
                {
                   uint count= Singleton<GoodsMode>.Instance.getGoodsCountInBag(vo.boxes[i].goodsId);
                   if (count < vo.boxes[i].num && vo.boxes[i].nowNum<vo.boxes[i].num)
                    {
                        taskGoods.Add(vo.boxes[i].goodsId);
                    }
                }
            }
        }
        private void setInfo(GameObject go, int i)
        {
            go.SetActive(true);
            // The row's name carries its list index: onItem parses it, and DataUpdated looks rows
            // up by it.
            go.name = i.ToString();
            ItemContainer con = NGUITools.FindInChild<ItemContainer>(go, "item");
            PCustomDataType.PNpcShopGoods info = Singleton<ShopMode>.Instance.Infos[i];
            con.setGoods(info.goodsId);
    		con.setItemCount(1);
            con.updateGoodsSprite();
            string name, clolor;
            GoodsConst.GetNameColor(info.goodsId,out name,out clolor);
    		NGUITools.FindInChild<UILabel>(go, "mz").text = name;
    		NGUITools.FindInChild<UISprite>(go, "jb").spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)info.priceType);
    		NGUITools.FindInChild<UILabel>(go, "price").text = info.price.ToString();
            go.GetComponent<Button>().onClick = onItem;
            NGUITools.FindChild(go, "task").SetActive(taskGoods.Contains(info.goodsId));
        }

        private void onItem(GameObject go)
        {
            // Records the clicked row's index for onBuy. Every branch below opens the goods guide
            // view for the item's goods id.
            index = byte.Parse(go.name);
            PCustomDataType.PNpcShopGoods vo = Singleton<ShopMode>.Instance.Infos[index];
            SysItemVo vo2 = BaseDataMgr.instance.GetDataById<SysItemVo>(vo.goodsId);
            if (vo2 != null)
            {
                if (vo2.type == 2)
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(vo.goodsId);
                }
                else {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(vo.goodsId);
                }
            }
            else {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(vo.goodsId);
            }
        }

    	private void CheckGuideOpenItem(){
    		if (this.BuyItem != 0) {
    			// Every entry with the preset goods id opens the guide view, and index ends on the
    			// last match.
    			for(int i=0; i<Singleton<ShopMode>.Instance.Infos.Count; i++){
    				if(Singleton<ShopMode>.Instance.Infos[i].goodsId == this.BuyItem){
    		            index = (byte)i;
    		            PCustomDataType.PNpcShopGoods vo = Singleton<ShopMode>.Instance.Infos[i];
                        SysItemVo vo2 = BaseDataMgr.instance.GetDataById<SysItemVo>(vo.goodsId);
                        if (vo2 != null)
                        {
                            if (vo2.type == 2)
                            {
                                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(vo.goodsId);
                            }
                            else
                            {
                                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(vo.goodsId);
                            }
                        }
                        else
                        {
                            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(vo.goodsId);
                        }
    				}
    			}
    			this.BuyItem = 0;
    		}
    	}
    	
        private void onBuy(ushort num)
        {
            // Uses index from the last row click or preset match, so a row must have been chosen
            // first.
            PCustomDataType.PNpcShopGoods vo = Singleton<ShopMode>.Instance.Infos[index];
            Singleton<ShopControl>.Instance.Buy(vo.id, vo.goodsId, num);
        }
    	public byte BuyCount;
        private void onCloseClick(GameObject o)
        {
    		CloseView ();
        }
        #endregion
    }
}
