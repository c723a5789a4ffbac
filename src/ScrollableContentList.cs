/*
 * Shows a long list through a fixed set of grid children inside an NGUI scroll view by moving
 * children from one end of the grid to the other as content scrolls. Build stores the pooled
 * count, total count, cell size, pivot and a fill callback, and leaves the component disabled.
 * Boot enables it, and Recycle disables it and drops the callback. Each Update compares the last
 * child's edge with the panel's clip rectangle, moves a group of maxPerLine children, shifts
 * curFristIndex and calls the callback so the moved objects show new data.
 */
using System;
using UnityEngine;

[XLua.HotfixAttribute(XLua.HotfixFlag.Stateless)]
public class ScrollableContentList : MonoBehaviour
{
    private UIGrid grid;
    private Vector4 limitRect;
    private UIScrollView sv;
    private UIPanel panel;
    /// <summary>
    /// Data index shown by the first grid child; it changes by one per moved child, not per row, so
    /// the last child shows index curFristIndex + minCount - 1.
    /// </summary>
    private int curFristIndex;
    /// <summary>
    /// Update's index math treats minCount as the number of pooled children and maxCount as the
    /// total item count; Update does nothing while minCount &gt;= maxCount.
    /// </summary>
    private int minCount;
    private int maxCount;
    private Vector2 cellSize;
    private UIWidget.Pivot pivot;
    private Action<GameObject, int, int, bool> showCB;
    private bool begin = false;
    private bool isMoving = false;

    private int maxPerLine = 0;

    private UIGrid Grid
    {
        get
        {
            if (grid == null)
            {
                grid = GetComponent<UIGrid>();
                // Clamped to at least 1 so every step moves one or more children; read only when
                // the grid is first fetched.
                this.maxPerLine = grid.maxPerLine > 0 ? grid.maxPerLine : 1;
            }
            return grid;
        }
    }

    void CalculateRect()
    {
        // The panel position is taken in the scroll view's parent space, the same space the
        // GetLastCell methods use, so edges compare directly; this runs once, from the SV getter.
        Vector3 pos = SV.transform.parent.InverseTransformPoint(Panel.transform.position);
        // x为左边值
        limitRect.x = pos.x + Panel.finalClipRegion.x - (Panel.finalClipRegion.z) * 0.5f;
        // y为右边值
        limitRect.y = pos.x + Panel.finalClipRegion.x + (Panel.finalClipRegion.z) * 0.5f;
        // z为上边值
        limitRect.z = pos.y + Panel.finalClipRegion.y + (Panel.finalClipRegion.w) * 0.5f;
        // w为下边值
        limitRect.w = pos.y + Panel.finalClipRegion.y - (Panel.finalClipRegion.w) * 0.5f;
    }

    private UIScrollView SV
    {
        get
        {
            if (sv == null)
            {
                sv = GetComponentInParent<UIScrollView>();
                // sv is stored before this call because CalculateRect reads Panel, which reads SV;
                // with sv still null the getter would start over.
                CalculateRect();
            }
            return sv;
        }
    }

    private UIPanel Panel
    {
        get
        {
            if (panel == null && SV != null)
                panel = SV.GetComponent<UIPanel>();
            return panel;
        }
    }

    /// <summary>
    /// 构建滑动容器
    /// </summary>
    /// <param name="minIndex">最小索引</param>
    /// <param name="minCount">最小数量</param>
    /// <param name="maxCount">最大数量</param>
    /// <param name="cellSize">item大小</param>
    /// <param name="pivot">item锚点</param>
    /// <param name="showCB">回调</param>
    public ScrollableContentList Build(int minIndex, int minCount, int maxCount,
     Vector2 cellSize, UIWidget.Pivot pivot, Action<GameObject, int, int, bool> showCB)
    {
        // Only stores settings and disables the component, so Update stays idle until Boot;
        // minIndex becomes the data index of the first child, and no callback runs here.
        this.minCount = minCount;
        this.maxCount = maxCount;
        this.cellSize = cellSize;
        this.pivot = pivot;
        this.showCB = showCB;
        curFristIndex = minIndex;
        begin = false;
        isMoving = false;
        this.enabled = false;

        return this;
    }

    public ScrollableContentList Boot()
    {
        if (Panel == null)
        {
            // Only logs; begin and enabled are still set afterwards.
            Debug.LogError("没有panel 组件");
        }
        begin = true;
        this.enabled = true;

        return this;

    }

    public void Recycle()
    {
        // Clearing begin keeps Update idle even if the component is enabled again; the callback
        // must be supplied anew through Build.
        this.enabled = false;
        begin = false;
        showCB = null;
    }

    private void OnDragStart()
    {
        isMoving = true;
    }

    private void OnMoveStoped()
    {
        isMoving = false;
    }

    void Update()
    {
        if (!begin)
            return;

        // Every item fits in the pool, so nothing is moved.
        if (this.minCount >= this.maxCount)
            return;

        if (SV.movement == UIScrollView.Movement.Vertical)
        {
            while (true)
            {
                // Each pass re-measures the current last child, so after a move the loop checks
                // the next row and catches up on a long jump within one frame.
                float yPos = GetLastCellYPos();
                //这里的cellheight可能为0,因此需要特殊处理
                if (Grid.cellHeight > 0)
                {
                    // Last cell's measured y is above the bottom edge limitRect.w: move the first
                    // row to the end.
                    if (yPos > limitRect.w)
                    {
                        // Stops once the last child already holds the final item.
                        if (this.curFristIndex + minCount >= maxCount)
                            break;
                        float lastitemY = Grid.transform.GetChild(Grid.transform.childCount - 1).localPosition.y;
                        // Each moved child keeps its own x, so columns stay lined up only while
                        // the child count is a multiple of maxPerLine.
                        for (int i = 0; i < this.maxPerLine; ++i)
                        {
                            Transform t = Grid.transform.GetChild(0);
                            t.SetAsLastSibling();
                            t.localPosition = new Vector3(t.localPosition.x, lastitemY - Grid.cellHeight, 0);
                            curFristIndex++;
                            // Example: minCount 10, maxCount 25, maxPerLine 2, curFristIndex 14;
                            // the first move gives index 24 and is shown, the second gives 25 and
                            // is hidden with no callback.
                            t.gameObject.SetActive_EX(this.curFristIndex + minCount - 1 < maxCount);
                            if (showCB != null && this.curFristIndex + minCount - 1 < maxCount)
                                showCB(t.gameObject, this.curFristIndex + minCount - 1, this.curFristIndex, false);
                        }
                    }
                    else if (yPos + Math.Abs(Grid.cellHeight) < limitRect.w)
                    {
                        // Reached when the last row sits more than a cell below the bottom edge;
                        // its children move to the front, one row above the first child.
                        if (this.curFristIndex <= 0)
                            return;
                        float firstitemY = Grid.transform.GetChild(0).localPosition.y;
                        for (int i = 0; i < this.maxPerLine; ++i)
                        {
                            Transform t = Grid.transform.GetChild(Grid.transform.childCount - 1);
                            t.SetAsFirstSibling();
                            t.localPosition = new Vector3(t.localPosition.x, firstitemY + Grid.cellHeight, 0);
                            curFristIndex--;
                            // Backward moves take indices below the old first one, so the child is
                            // shown without a range check and its data index equals the new
                            // curFristIndex.
                            t.gameObject.SetActive_EX(true);
                            if (showCB != null)
                                showCB(t.gameObject, this.curFristIndex, this.curFristIndex, false);
                        }
                    }
                    else
                        break;
                }
                else
                {
                    // For zero or negative cellHeight the top edge limitRect.z is the threshold
                    // and rows go to lastY + cellHeight or firstY - cellHeight; with cellHeight 0
                    // they share the anchor child's y.
                    if (yPos > limitRect.z)
                    {
                        if (this.curFristIndex + minCount >= maxCount)
                            break;
                        float lastitemY = Grid.transform.GetChild(Grid.transform.childCount - 1).localPosition.y + Grid.cellHeight;
                        for (int i = 0; i < this.maxPerLine; ++i)
                        {
                            Transform t = Grid.transform.GetChild(0);
                            t.SetAsLastSibling();
                            t.localPosition = new Vector3(t.localPosition.x, lastitemY, 0);
                            curFristIndex++;
                            t.gameObject.SetActive_EX(this.curFristIndex + minCount - 1 < maxCount);
                            if (showCB != null && this.curFristIndex + minCount - 1 < maxCount)
                                showCB(t.gameObject, this.curFristIndex + minCount - 1, this.curFristIndex, false);
                        }
                    }
                    else if (yPos + Math.Abs(Grid.cellHeight) < limitRect.z)
                    {
                        if (this.curFristIndex == 0)
                            return;
                        float firstitemY = Grid.transform.GetChild(0).localPosition.y - Grid.cellHeight;
                        for (int i = 0; i < this.maxPerLine; ++i)
                        {
                            Transform t = Grid.transform.GetChild(Grid.transform.childCount - 1);
                            t.SetAsFirstSibling();
                            t.localPosition = new Vector3(t.localPosition.x, firstitemY, 0);
                            curFristIndex--;
                            t.gameObject.SetActive_EX(true);
                            if (showCB != null)
                                showCB(t.gameObject, this.curFristIndex, this.curFristIndex, false);
                        }
                    }
                    else
                        break;
                }
            }
        }
        else
        {
            // There is no loop here, so at most one group moves per frame and a fast drag catches
            // up over several frames.
            float xPos = GetLastCellXPos();
            if (Grid.cellWidth > 0)
            {
                // Last cell's edge is left of the right edge limitRect.y: move the first group to
                // the end at lastX + cellWidth.
                if (xPos < limitRect.y)
                {
                    if (this.curFristIndex + minCount >= maxCount)
                        return;
                    float lastitemY = Grid.transform.GetChild(Grid.transform.childCount - 1).localPosition.x + Grid.cellWidth;
                    for (int i = 0; i < this.maxPerLine; ++i)
                    {
                        Transform t = Grid.transform.GetChild(0);
                        t.SetAsLastSibling();
                        t.localPosition = new Vector3(lastitemY, t.localPosition.y, 0);
                        curFristIndex++;
                        t.gameObject.SetActive_EX(this.curFristIndex + minCount - 1 < maxCount);
                        if (showCB != null && this.curFristIndex + minCount - 1 < maxCount)
                            showCB(t.gameObject, this.curFristIndex + minCount - 1, this.curFristIndex, false);
                    }
                }
                else if (xPos - Grid.cellWidth > limitRect.y)
                {
                    // Reached when the last cell's edge, less one width, is still right of the
                    // right edge; the last group moves to the front, one width left of the first
                    // child.
                    if (this.curFristIndex <= 0)
                        return;
                    float firstLeftItemX = Grid.transform.GetChild(0).localPosition.x - grid.cellWidth;
                    for (int i = 0; i < this.maxPerLine; ++i)
                    {
                        Transform t = Grid.transform.GetChild(Grid.transform.childCount - 1);
                        t.SetAsFirstSibling();
                        t.localPosition = new Vector3(firstLeftItemX, t.localPosition.y, 0);
                        curFristIndex--;
                        t.gameObject.SetActive_EX(true);
                        if (showCB != null)
                            showCB(t.gameObject, this.curFristIndex, this.curFristIndex, false);
                    }
                }
            }
            else
            {
                // For zero or negative cellWidth the left edge limitRect.x is the threshold: below
                // it the last group moves to the front, otherwise while xPos + cellWidth exceeds
                // it the first group moves to the end.
                if (xPos < limitRect.x)
                {
                    if (this.curFristIndex <= 0)
                        return;
                    float firstitemX = Grid.transform.GetChild(0).localPosition.x - Grid.cellWidth;
                    for (int i = 0; i < this.maxPerLine; ++i)
                    {
                        Transform t = Grid.transform.GetChild(Grid.transform.childCount - 1);
                        t.SetAsFirstSibling();
                        t.localPosition = new Vector3(firstitemX, t.localPosition.y, 0);
                        curFristIndex--;
                        t.gameObject.SetActive_EX(true);
                        if (showCB != null)
                            showCB(t.gameObject, this.curFristIndex, this.curFristIndex, false);
                    }
                }
                else if (xPos + Grid.cellWidth > limitRect.x)
                {
                    if (this.curFristIndex + minCount >= maxCount)
                        return;
                    float lastitemX = Grid.transform.GetChild(Grid.transform.childCount - 1).localPosition.x + Grid.cellWidth;
                    for (int i = 0; i < this.maxPerLine; ++i)
                    {
                        Transform t = Grid.transform.GetChild(0);
                        t.SetAsLastSibling();
                        t.localPosition = new Vector3(lastitemX, t.localPosition.y, 0);
                        curFristIndex++;
                        t.gameObject.SetActive_EX(this.curFristIndex + minCount - 1 < maxCount);
                        if (showCB != null && this.curFristIndex + minCount - 1 < maxCount)
                            showCB(t.gameObject, this.curFristIndex + minCount - 1, this.curFristIndex, false);
                    }
                }
            }
        }
    }

    float GetLastCellXPos()
    {
        // Needs at least one grid child; the position is converted into the scroll view's parent
        // space so it compares with limitRect.
        var lastItem = Grid.transform.GetChild(grid.transform.childCount - 1);

        var pos = SV.transform.parent.InverseTransformPoint(lastItem.transform.position);

        float xPos = pos.x;

        // Example with cellWidth 100, cellSize.x 80: Center gives pos.x + 50, a left pivot pos.x +
        // 90, a right pivot pos.x - 10; Top and Bottom keep pos.x.
        switch (this.pivot)
        {
            case UIWidget.Pivot.Center:
                {
                    xPos = pos.x + Math.Abs(Grid.cellWidth * 0.5f);
                    break;
                }
            case UIWidget.Pivot.BottomLeft:
            case UIWidget.Pivot.TopLeft:
            case UIWidget.Pivot.Left:
                {
                    xPos = pos.x - (Math.Abs(Grid.cellWidth) - cellSize.x) * 0.5f + Math.Abs(Grid.cellWidth);
                    break;
                }
            case UIWidget.Pivot.BottomRight:
            case UIWidget.Pivot.Right:
            case UIWidget.Pivot.TopRight:
                {
                    xPos = pos.x - (Math.Abs(Grid.cellWidth) - cellSize.x) * 0.5f;
                    break;
                }
        }

        return xPos;
    }

    float GetLastCellYPos()
    {
        // Same space conversion as GetLastCellXPos; needs at least one child.
        var lastItem = Grid.transform.GetChild(grid.transform.childCount - 1);

        var pos = SV.transform.parent.InverseTransformPoint(lastItem.transform.position);

        float yPos = pos.y;

        // Example with cellHeight 100, cellSize.y 80: a top pivot gives pos.y - 90, Center pos.y -
        // 50, a bottom pivot pos.y - 10; Left and Right keep pos.y.
        switch (this.pivot)
        {
            case UIWidget.Pivot.Top:
            case UIWidget.Pivot.TopLeft:
            case UIWidget.Pivot.TopRight:
                {
                    yPos = pos.y + (Math.Abs(Grid.cellHeight) - cellSize.y) * 0.5f - Math.Abs(Grid.cellHeight);
                    break;
                }
            case UIWidget.Pivot.Center:
                {
                    yPos = pos.y - Math.Abs(Grid.cellHeight * 0.5f);
                    break;
                }
            case UIWidget.Pivot.Bottom:
            case UIWidget.Pivot.BottomLeft:
            case UIWidget.Pivot.BottomRight:
                {
                    yPos = pos.y - (Math.Abs(Grid.cellHeight) - cellSize.y) * 0.5f;
                    break;
                }
        }

        return yPos;
    }

}
