using System;
using com.game.consts;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.Bag
{
    /// <summary>
    /// 背包格子: one slot of a bag or warehouse page. pos is its 1-based slot number, pGoods
    /// the stack in it (null for an empty slot), isLock whether the slot is still locked. It
    /// draws the stack through its ItemContainer; a press runs onClick and OnClickHandler. For
    /// equipment, compareType says how it compares with what is worn.
    /// </summary>
    public class BagItemView : ItemRender
    {
        public ItemContainer item;
        public int pos;
        public PGoods pGoods;
        public bool isLock;
        public EquipCompare compareType = EquipCompare.None;

        public UIWidgetContainer.VoidDelegate onClick;
        public Action<BagItemView> OnClickHandler;

        private void Awake()
        {
            Init();
        }

        public override void Init()
        {
            if (IsInitial)
            {
                return;
            }
            base.Init();
            item = NGUITools.AddMissingComponent<ItemContainer>(gameObject).initContainer();
            item.setTipsActive(false);
            item.onClick = OnItemClick;
        }

        private void OnItemClick(GameObject go)
        {
            if (onClick != null)
            {
                onClick(go);
            }
            if (OnClickHandler != null)
            {
                OnClickHandler(this);
            }
        }

        public override void UpdateData(object obj)
        {
            SetInfo(obj as PGoods);
        }

        /// <summary>
        /// Shows goods in the slot, or clears it for null.
        /// </summary>
        public void SetInfo(PGoods goods)
        {
            Init();
            pGoods = goods;
            if (goods == null)
            {
                compareType = EquipCompare.None;
                item.Clear();
                return;
            }
            item.setGoods(goods.goodsId, goods.id);
            // The slot's own stack: a warehouse stack is in no bag list setGoods could find it in.
            item.GoodsInfo = goods;
            item.setItemCount(goods.count, true);
            item.updateGoodsSprite();
            compareType = GoodsConst.IsEquip(goods.goodsId) ? GoodsConst.CompareOnBodyEquipt(goods) : EquipCompare.None;
        }

        /// <summary>
        /// The first locked slot carries the "unlock" hint.
        /// </summary>
        public void ShowFristLockdesc(bool show)
        {
            GameObject desc = FindChild("lockdesc");
            if (desc != null)
            {
                desc.SetActive(show);
            }
        }
    }
}
