/*
 * A shared base for bag-style grid views. Subclasses supply the items per page, page count,
 * capacity and a goods dictionary keyed by 1-based slot, and this class builds, fills and locks
 * the cells. HandleAfterOpenView asks GameUtils.CreateItemrenders for PageItemNum * PageNumMax
 * cells. Each created cell returns through InitItemCallBack to SetBagItem, which numbers it,
 * registers it in posDic and passes it to OnAddCompleteEx. UpdateGoodsInfo later refreshes every
 * registered cell from GoodsDic, and UpdateLockState moves the first-locked-slot description after
 * Capacity changes.
 */
using com.game.data;
using com.game.manager;
using com.game.module.Bag;
using com.game.module.test;
using com.game.module.Warehouse;
using com.game.utils;
using com.game.vo;
using System.Collections.Generic;
using UnityEngine;
using com.game.consts;

namespace com.game.module.Warehouse
{
    public abstract class BagBaseView<T> : BaseView<T> where T : new()
    {
        int _pageIndex = 0;

        GameObject gridGOTemplete;

        UIGrid pageViewGrid;
        UICenterOnChild centerOnChild;
        UIScrollView scrollView;
        private ItemAsynCreater itemCreater;
        private UILabel lab_capacity;
        /// <summary>
        /// startCount and UpdateCount record how many cells have been requested so far; see
        /// UpdateRecentAchievements.
        /// </summary>
        int startCount = 0;
        int UpdateCount = 0;
        /// <summary>
        /// The cell at Capacity + 1 that shows the unlock description, or null while that cell has
        /// not been marked.
        /// </summary>
        BagItemView firstLockItem = null;

        protected abstract int PageItemNum
        {
            get;
        }

        protected abstract int PageNumMax
        {
            get;
        }

        /// <summary>
        /// Keys are slot positions starting at 1, matching BagItemView.pos.
        /// </summary>
        protected abstract Dictionary<int, PCustomDataType.PGoods> GoodsDic
        {
            get;
        }

        protected abstract int Capacity
        {
            get;
        }
        

        protected abstract void OnAddCompleteEx(BagItemView itemView);
        protected abstract void OnItemClick(BagItemView cell);

        /// <summary>
        /// Cells by slot position. The Add in SetBagItem throws on a repeated position, so the
        /// dictionary is cleared before every full rebuild.
        /// </summary>
        private Dictionary<int, BagItemView> posDic = new Dictionary<int, BagItemView>();

        protected BagBaseView()
        {

        }

        public override ViewLayer layerType 
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        protected override void Init()
        {
            scrollView = FindInChild<UIScrollView>("content");
            lab_capacity = FindInChild<UILabel>("lab_capacity");
            
            pageViewGrid = FindInChild<UIGrid>("content/grid");
            // With the grid component turned off, layout comes from the Reposition call in
            // SetBagItem.
            pageViewGrid.enabled = false;
            // The template cell that is cloned for every slot.
            gridGOTemplete = FindChild("content/grid/item");
            posDic.Clear();
        }
        void InitRecentAchievementsSV()
        {
            scrollView.onDragProcess = (o) =>
            {

                Vector4 clipRange = scrollView.panel.finalClipRegion;
                Bounds b = scrollView.bounds;
                Vector2 minAccessible = b.min;
                Vector2 maxAccessible = b.max;
                int num = (int)((b.max.y - clipRange.y) / clipRange.w) + 1;
                if (startCount - 1 <= num * PageItemNum && num > 0)
                {
                    this.UpdateRecentAchievements(false);

                }


            };
        }

        protected override void HandleAfterOpenView()
        {
            UpdateCapacity();
            UpdateRecentAchievements(true);

        }

        private void InitItemCallBack(BagItemView item, PCustomDataType.PGoods goods, int index)
        {
            SetBagItem(item, index);
        }

        protected void UpdateRecentAchievements(bool IsUpdate)
        {
            // A full refresh requests all cells at once and drops old registrations; for example,
            // 25 per page and 4 pages asks for 100 cells, leaving startCount at 100 and
            // UpdateCount at 125.
            if (IsUpdate)
            {
                UpdateCount = PageItemNum * PageNumMax;
                startCount = 1;
                posDic.Clear();
            }
            if (startCount > PageItemNum * PageNumMax)
                return;
            List<PCustomDataType.PGoods> dataitemlist = null;      
            // No data list is passed; each cell's content comes from GoodsDic by position inside
            // SetBagItem.
            Assets.Scripts.com.game.utils.GameUtils.CreateItemrenders<BagItemView, PCustomDataType.PGoods>(pageViewGrid,dataitemlist,InitItemCallBack,gridGOTemplete,5,UpdateCount);
            
            startCount = UpdateCount;
            UpdateCount += PageItemNum;
        }

        private void SetBagItem(BagItemView itemView, object oindex)
        {
            // The creator's index starts at 0, so index 0 becomes slot 1; the name, pos and
            // GoodsDic lookup all use this 1-based value.
            int index = (int)oindex + 1;
            itemView.name = index.ToString();
            itemView.onClick = (GameObject o) =>
            {
                OnItemClick(itemView);
            };
            itemView.pos = index;
            // Slots past Capacity are locked and drawn with a 45 by 45 icon; with Capacity 30,
            // slot 31 is the first locked one.
            itemView.isLock = itemView.pos > Capacity;
            if (itemView.isLock)
            {
                itemView.item.spriteIcon.width = 45;
                itemView.item.spriteIcon.height = 45;
            }
            PCustomDataType.PGoods goods = null;
            if (GoodsDic.ContainsKey(index))
            {
                goods = GoodsDic[index];
            }
            itemView.SetInfo(goods);
            posDic.Add(itemView.pos, itemView);
            // Runs after each registration, so the description appears on slot Capacity + 1 as
            // soon as that cell exists.
            UpdateUnLockText();
            OnAddCompleteEx(itemView);

            pageViewGrid.Reposition();
        }

        protected void UpdateCapacity()
        {
        }

        protected void UpdateGoodsInfo()
        {
            Dictionary<int, PCustomDataType.PGoods> tempDic = GoodsDic;
            // guideButton ends as the first cell with goods met while going through posDic, or
            // null if every cell is empty.
            guideButton = null;
            foreach (BagItemView itemView in posDic.Values)
            {
                PCustomDataType.PGoods goods = null;
                if (tempDic.ContainsKey(itemView.pos))
                {
                    goods = tempDic[itemView.pos];
                }
                // Lock state and icon size (96 when open, 45 when locked) are recomputed because
                // Capacity may have changed since the cell was built.
                itemView.isLock = itemView.pos > Capacity;
                if (itemView.isLock)
                {
                    itemView.item.spriteIcon.width = 45;
                    itemView.item.spriteIcon.height = 45;
                }
                else
                {
                    itemView.item.spriteIcon.width = 96;
                    itemView.item.spriteIcon.height = 96;
                }
                if (goods != null && guideButton == null)
                {
                    guideButton = itemView.item;
                }
                itemView.SetInfo(goods);
                OnAddCompleteEx(itemView);
            }
            UpdateLockState();
            // updateCallback runs once after the refresh and is then cleared.
            if (updateCallback!=null)
            {
                updateCallback();
                updateCallback = null;
            }
        }

        protected void UpdateLockState()
        {
            int startIndex = 0;
            if (firstLockItem != null)
            {
                startIndex = firstLockItem.pos;

                // If the marked cell is still at Capacity + 1 nothing has moved and the method
                // stops; otherwise its description is hidden and the cells from its position up to
                // the new Capacity + 1 are recomputed.
                if (firstLockItem.pos != Capacity + 1)
                {
                    firstLockItem.ShowFristLockdesc(false);
                }
                else
                {
                    return;
                }
            }
            firstLockItem = null;
            // Example: Capacity grows from 30 to 35 with cell 31 marked. Cells 31 to 35 become
            // open with 96 icons, and cell 36 stays locked at 45 and then receives the
            // description.
            for (int i = startIndex; i <= Capacity + 1; i++)
            {
                if (posDic.ContainsKey(i))
                {
                    BagItemView itemView = posDic[i];
                    itemView.isLock = itemView.pos > Capacity;
                    if (itemView.isLock)
                    {
                        itemView.item.spriteIcon.width = 45;
                        itemView.item.spriteIcon.height = 45;
                    }
                    else
                    {
                        itemView.item.spriteIcon.width = 96;
                        itemView.item.spriteIcon.height = 96;
                    }
                }
            }
            UpdateUnLockText();
        }

        private void UpdateUnLockText()
        {
            // A new cell is marked only when none is marked and the cell at Capacity + 1 has been
            // created.
            if (firstLockItem == null && posDic.ContainsKey(Capacity + 1))
            {
                BagItemView itemView = posDic[Capacity + 1];
                firstLockItem = itemView;
                firstLockItem.ShowFristLockdesc(true);
            }
        }
    }
}
