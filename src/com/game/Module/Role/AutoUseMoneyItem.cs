/*
 * Lists the money item stacks handed in by the caller and lets the player use all of them at once.
 * OpenView(param) copies the list, and HandleAfterOpenView fills one grid row per stack. The use
 * button sends one request per stack and then closes the view. The close button closes without
 * using anything.
 */
using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// 自动使用货币道具: the bag found money items (GoodsView.checkNeedUseMoneyItem) and offers
    /// to use them; "use" uses every stack whole (one 5_3 / 5_4 request each) and closes.
    /// </summary>
    public class AutoUseMoneyItem : BaseView<AutoUseMoneyItem>
    {
        public override string url
        {
            get { return "UI/Bag/AutoUseMoneyItem.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        /// <summary>
        /// Holds the stacks shown and used by this view. It starts empty, so the view shows no rows
        /// and sends no requests if it is opened without a list.
        /// </summary>
        private List<PGoods> goodsList = new List<PGoods>();

        private UIGrid grid;
        private GameObject itemTemplate;

        /// <summary>
        /// param: the money item stacks (List of PGoods).
        /// </summary>
        public override void OpenView(object param)
        {
            // The list is copied, so the caller can change its own list later without changing
            // what is shown or used. The cast throws if param is not a List of PGoods.
            goodsList = new List<PGoods>((List<PGoods>)param);
            OpenView();
        }

        protected override void Init()
        {
            grid = FindInChild<UIGrid>("grid");
            itemTemplate = FindChild("grid/item");
            FindInChild<Button>("btn_close").onClick = OnClickClose;
            FindInChild<Button>("btn_use").onClick = OnUseClick;
        }

        protected override void HandleAfterOpenView()
        {
            List<GameObject> list = grid.GetGameObjList(itemTemplate, goodsList.Count, true);
            for (int i = 0; i < goodsList.Count; i++)
            {
                // AddMissingComponent reuses a container already on a reused row, so reopening the
                // view does not stack extra containers.
                ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(list[i]).initContainer();
                ic.SetItem(goodsList[i].goodsId, goodsList[i].count);
            }
        }

        private void OnUseClick(GameObject go)
        {
            foreach (PGoods goods in goodsList)
            {
                // A stack with count above 1 is used whole in one request. For example, 5 coins
                // send UseGoodsMany(id, 5). A count of 1 or 0 takes the single-use call with an
                // empty argument.
                if (goods.count > 1)
                {
                    Singleton<GoodsControl>.Instance.UseGoodsMany(goods.id, goods.count);
                }
                else
                {
                    Singleton<GoodsControl>.Instance.UseGoods(goods.id, string.Empty);
                }
            }
            // The view closes once every request is sent. It does not wait for any reply.
            CloseView();
        }
    }
}
