/*
 * Drives left and right arrow buttons for an NGUI scroll panel that holds cells from an
 * ItemAsynCreater. The arrows step the panel by one cell, methods spring it to a given item, and
 * each arrow hides when the panel sits near its end. Init must run first: it records the panel's
 * starting local position, which is one scroll limit, and hooks the drag event so the arrows
 * update during drags. The other limit comes from how far the active cells exceed what the view
 * can fit, counted again on each call. The vertical variants move the panel up with positive y,
 * and one variant counts rows as half the active items, rounded up.
 */
using UnityEngine;

namespace com.game.Public
{
    public class UIArrowScrollMove : MonoBehaviour
    {
        private Button leftBtn;

        private Button rightBtn;

        public UIPanel panel;

        public ItemAsynCreater itemList;
        /// <summary>
        /// 是否自动隐藏左右箭头
        /// </summary>
        public bool autoHideBtn = true;

        private UIScrollView scrollView;
        /// <summary>
        /// Panel local x at Init, the rightmost allowed position; moving toward later items lowers
        /// x.
        /// </summary>
        private float initialX;
        /// <summary>
        /// Panel local y at Init, the lowest allowed position for the vertical moves.
        /// </summary>
        private float initialY;
        /// <summary>
        /// Scratch count rewritten by each end-position calculation.
        /// </summary>
        private int item_ShowCount;
        public UIArrowScrollMove Init(GameObject panelObj,ItemAsynCreater itemList)
        {
            this.leftBtn = NGUITools.FindInChild<Button>(gameObject, "btn_left");
            this.rightBtn = NGUITools.FindInChild<Button>(gameObject, "btn_right");
            
            this.panel = panelObj.GetComponent<UIPanel>();
            this.itemList = itemList;

            this.initialX = this.panel.transform.localPosition.x;
            this.initialY = this.panel.transform.localPosition.y;

            this.scrollView = NGUITools.FindInChild<UIScrollView>(panelObj, null);
            if (scrollView)
            {
                scrollView.onDragProcess += OnScrollViewDragProcess;
            }

            if (leftBtn != null && rightBtn != null)
            {
                leftBtn.onClick = OnLeftBtnClick;
                rightBtn.onClick = OnRightBtnClick;
            }
            // Sets arrow visibility straight away so it matches the starting position before any
            // drag.
            UpdateArrow();

            return this;
        }

        private void OnScrollViewDragProcess(Vector3 delta)
        {
                UpdateArrow();
        }

        public void UpdateArrow()
        {
            if (autoHideBtn)
            {
                if (leftBtn != null)
                {
                    // There is half a cell of slack, so the left arrow shows only once the panel
                    // has moved more than half a cell left of its start. Example: initialX 0 and
                    // cellWidth 100 show it below x -50.
                    leftBtn.SetActive(panel.transform.localPosition.x + itemList.grid.cellWidth / 2 < initialX);
                }
                if (rightBtn != null)
                {
                    // Example: initialX 0, endX 300 and cellWidth 100: the right arrow shows while
                    // x - 50 > -300, that is while x is above -250.
                    float tempEndX = getEndX();
                    float tempCurrent = panel.transform.localPosition.x - itemList.grid.cellWidth / 2;
                    rightBtn.SetActive(tempCurrent > -tempEndX);
                }
            }

        }

        /// <summary>
        /// 滑动到指定的条目，并且隐藏箭头
        /// </summary>
        public void AutoMoveAppointedPosion(int itemCount)
        {
            // itemCount is 1-based, and anything below 1 targets the first item.
            if (itemCount < 1) itemCount = 1;
            // Example: initialX 0, cellWidth 100 and item 4 give -300, which is then clamped
            // between -endX and initialX so the panel passes neither end.
            float targetX = initialX - (itemList.grid.cellWidth * (itemCount-1));
            float tempEndX = getEndX();
            if (targetX > initialX)
            {
                targetX = initialX;
            }
            else if (targetX < -tempEndX)
            {
                targetX = -tempEndX;
            }
            // SpringPanel eases the panel with strength 10 and calls back during the motion so the
            // arrows follow it.
            SpringPanel.Begin(panel.gameObject, new Vector3(targetX, this.panel.transform.localPosition.y, 0), 10).onScrollProcess = () =>
                                                                                                                   {
                                                                                                                       UpdateArrow();
                                                                                                                   };
        }
		
		/// <summary>
		/// 滑动到指定的条目，并且隐藏箭头
		/// </summary>
		public void AutoMoveAppointedPosionY(int itemCount)
		{
			if (itemCount < 1) itemCount = 1;
			// Vertical scrolling raises y to reveal later rows, so the target is clamped between
			// initialY and the end y.
			float targetY = initialY + (itemList.grid.cellHeight * (itemCount-1));
			float tempEndY = getEndY();
			if (targetY < initialY)
			{
				targetY = initialY;
			}
			else if (targetY > tempEndY)
			{
				targetY = tempEndY;
			}
			SpringPanel.Begin(panel.gameObject, new Vector3(this.panel.transform.localPosition.x, targetY, 0), 10).onScrollProcess = () =>
			{
				UpdateArrow();
			};
		}


        public void AutoMoveAppointedPosionY2(int itemCount)
        {
            if (itemCount < 1) itemCount = 1;
            float targetY = initialY + (itemList.grid.cellHeight * (itemCount - 1));
            // Uses the two-per-row end position instead of getEndY.
            float tempEndY = getEndY2();
            if (targetY < initialY)
            {
                targetY = initialY;
            }
            else if (targetY > tempEndY)
            {
                targetY = tempEndY;
            }
            SpringPanel.Begin(panel.gameObject, new Vector3(this.panel.transform.localPosition.x, targetY, 0), 10).onScrollProcess = () =>
            {
                UpdateArrow();
            };
        }

        private float getEndY2()
        {
            if (itemList == null)
            {
                return initialY;
            }
            //能显示的物品个数
            float item_Item_Can_ShowCount = panel.GetViewSize().y / itemList.grid.cellHeight;
            item_ShowCount = 0;
            for (int i = 0; i < itemList.itemList.Count; i++)
            {
                if (itemList.itemList[i].activeSelf)
                {
                    item_ShowCount++;
                }
            }

            // Two items share a row, and odd counts round up. Example: 7 active items make 4 rows,
            // and 6 make 3.
            if (item_ShowCount %2 == 1)//象棋组
            {
                item_ShowCount = item_ShowCount / 2 + 1;
            } else
            {
                item_ShowCount = item_ShowCount / 2;
            }

            float tempEndY = initialY;
            // Example: a view height of 400 with cellHeight 100 fits 4 rows, so 7 rows give an end
            // y of initialY + 300.
            if (item_ShowCount > item_Item_Can_ShowCount)
            {
                tempEndY = ((item_ShowCount - item_Item_Can_ShowCount) * itemList.grid.cellHeight + initialY);
            }
            return tempEndY;
        }





        /// <summary>
        /// Uses the supplied initialY instead of the field and applies no clamp, so the target is
        /// exactly that base plus cellHeight*(itemCount-1).
        /// </summary>
        public void AutoMoveAppointedPosionY2(int itemCount,float initialY)
        {
            if (itemCount < 1) itemCount = 1;
            float targetY = initialY + (itemList.grid.cellHeight * (itemCount - 1));
            float tempEndY = getEndY();
            SpringPanel.Begin(panel.gameObject, new Vector3(this.panel.transform.localPosition.x, targetY, 0), 10).onScrollProcess = () =>
            {
                UpdateArrow();
            };
        }

        private void OnLeftBtnClick(GameObject go)
        {
            // Moves one cell back toward the start, never past initialX.
            float targetX = panel.transform.localPosition.x + itemList.grid.cellWidth;
            if (targetX > initialX)
            {
                targetX = initialX;
            }
            SpringPanel.Begin(panel.gameObject, new Vector3(targetX, this.panel.transform.localPosition.y, 0), 10).onScrollProcess = () =>
                                                                                                                   {
                                                                                                                       UpdateArrow();
                                                                                                                   };
        }

        private void OnRightBtnClick(GameObject go)
        {
            float tempEndX = getEndX();
            // Moves one cell forward, never beyond -endX.
            float targetX = panel.transform.localPosition.x - itemList.grid.cellWidth;
            if (targetX < -tempEndX)
            {
                targetX = -tempEndX;
            }
            SpringPanel.Begin(panel.gameObject, new Vector3(targetX, this.panel.transform.localPosition.y, 0), 10).onScrollProcess = () =>
                                                                                                                   {
                                                                                                                       UpdateArrow();
                                                                                                                   };
        }
        
        private float getEndX()
        {
            // Without an item list the end equals the start, so no leftward travel is allowed.
            if (itemList == null)
            {
                return -initialX;
            }
            //能显示的物品个数
            float item_Item_Can_ShowCount = panel.GetViewSize().x / itemList.grid.cellWidth;
            item_ShowCount = getItemListIsShowCount(true);

            float tempEndX = -initialX;
            if (item_ShowCount > item_Item_Can_ShowCount)
            {
                // The fit count may be fractional. Example: initialX 20, a 450-wide view with
                // 100-wide cells (4.5 fit) and 8 active items give 350 - 20 = 330, so the panel
                // may reach x -330. With no overflow the limit stays at initialX.
                tempEndX = ((item_ShowCount - item_Item_Can_ShowCount) * itemList.grid.cellWidth - initialX);
            }
            return tempEndX;
        }
		
		private float getEndY()
		{
			if (itemList == null)
			{
				return initialY;
			}
			//能显示的物品个数
			float item_Item_Can_ShowCount = panel.GetViewSize().y / itemList.grid.cellHeight;
			item_ShowCount = getItemListIsShowCount(true);
			
			float tempEndY = initialY;
			if (item_ShowCount > item_Item_Can_ShowCount)
			{
				tempEndY = ((item_ShowCount - item_Item_Can_ShowCount) * itemList.grid.cellHeight + initialY);
			}
			return tempEndY;
		}
        /// <summary>
        /// Unhooks the drag handler so the scroll view stops calling into this destroyed component.
        /// </summary>
        void OnDestroy()
        {
            if (scrollView)
            {
                scrollView.onDragProcess -= OnScrollViewDragProcess;
            }
        }

        /*
         * 获取itemList.itemList 隐藏或显示的数量
         */
        private int getItemListIsShowCount(bool isShow = true){
            // Counts the items whose activeSelf equals isShow (pass false for hidden ones) and
            // also overwrites the item_ShowCount field.
            item_ShowCount = 0;
            for (int i = 0; i < itemList.itemList.Count; i++)
            {
                if (itemList.itemList[i].activeSelf == isShow)
                {
                    item_ShowCount++;
                }
            }
            return item_ShowCount; 
        }
    }
}
