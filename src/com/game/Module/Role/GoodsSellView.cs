using System.IO;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// 出售: sells some of the stack selected in the bag (GoodsView.currentGoods): the count runs
    /// from 1 to what the stack holds, the label shows count times the item's price, and
    /// "sell" sends 5_5. A successful reply (GoodsControl.Fun_5_5) calls updateSellCount, which
    /// closes the view once the stack is gone and otherwise keeps the count within what is left.
    /// </summary>
    public class GoodsSellView : BaseView<GoodsSellView>
    {
        public override string url
        {
            get { return "UI/Bag/GoodsSellView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        private PGoods goods;
        private int sellCount = 1;

        private ItemContainer item;
        private UILabel labName;
        private UILabel labCount;
        private UILabel labPrice;

        protected override void Init()
        {
            item = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item")).initContainer();
            labName = FindInChild<UILabel>("lab_name");
            labCount = FindInChild<UILabel>("lab_count");
            labPrice = FindInChild<UILabel>("lab_price");
            FindInChild<Button>("btn_close").onClick = OnClickClose;
            FindInChild<Button>("btn_sell").onClick = OnSellClick;
            FindInChild<Button>("btn_minus").onClick = go => SetCount(sellCount - 1);
            FindInChild<Button>("btn_plus").onClick = go => SetCount(sellCount + 1);
            FindInChild<Button>("btn_max").onClick = go => SetCount(MaxCount);
        }

        protected override void HandleAfterOpenView()
        {
            goods = Singleton<GoodsView>.Instance.currentGoods;
            if (goods == null)
            {
                CloseView();
                return;
            }
            item.setGoods(goods.goodsId, goods.id);
            item.updateGoodsSprite();
            SysItemVo vo = BaseDataMgr.instance.getGoodsVo(goods.goodsId);
            labName.text = vo != null ? vo.name : string.Empty;
            SetCount(1);
        }

        public int SellCount
        {
            get { return sellCount; }
        }

        private int MaxCount
        {
            get { return goods != null && goods.count > 1 ? goods.count : 1; }
        }

        public void SetCount(int count)
        {
            sellCount = Mathf.Clamp(count, 1, MaxCount);
            SysItemVo vo = goods != null ? BaseDataMgr.instance.getGoodsVo(goods.goodsId) : null;
            labCount.text = sellCount.ToString();
            labPrice.text = vo != null ? (vo.price * sellCount).ToString() : "0";
        }

        private void OnSellClick(GameObject go)
        {
            if (goods == null)
            {
                return;
            }
            MemoryStream data = Module_5.write_5_5(goods.id, (ushort)sellCount);
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// After a sale: closes when the stack is gone, else clamps the count to what is left.
        /// </summary>
        public void updateSellCount()
        {
            if (!IsOpened || goods == null)
            {
                return;
            }
            goods = Singleton<GoodsMode>.Instance.GetPGoodsById(goods.id);
            if (goods == null || goods.count == 0)
            {
                CloseView();
                return;
            }
            SetCount(sellCount);
        }
    }
}
