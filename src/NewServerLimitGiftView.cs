/*
 * Shows a horizontal row of gift packs taken from gift table entry 2000000, with left and right
 * buttons that step the row one cell at a time. ShowList reuses or clones one row per gift, binds
 * each row to a NewServerLimitGiftItem, and counts the rows in betterGoodsNum, which sets the
 * scroll limits the buttons use. Callers can open the view with a gift type to be listed first.
 * Code 322 from dataUpdated redraws the list in place, and Update closes the view once the
 * activity countdown reaches zero.
 */
using UnityEngine;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using System;
using com.game.utils;
using System.Collections.Generic;
using com.game.Public.Message;
using com.game.vo;

/// <summary>
/// XLua.Hotfix marks the class for XLua hotfix patching.
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class NewServerLimitGiftView : BaseView<NewServerLimitGiftView>
{
    private UITexture tex_bg;
    private Button btn_left;
    private Button btn_right;

    private GameObject temp_goodsItem;

    private GameObject temp_;
    private UIScrollView sv_;
    private UIPanel panel_;
    private UIGrid grid_;
    private Button btn_close;

    private GameObject go_markRoot;
    private GameObject go_funcMark;

    /// <summary>
    /// Number of gifts shown in the last draw. GetMaxX, GetMinX and ShowLeftRightBtn derive the
    /// scroll limits from it.
    /// </summary>
    private int betterGoodsNum = 0;

    public override int panelID { get { return (int)ViewName.NewServerLimitGiftView; } }

    public override string url { get { return "UI/Activity/NewServerLimitGiftView.assetbundle"; } }


    public override ShowTweenType isShowTween { get { return ShowTweenType.NORMAL; } }

    public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }

    public override bool IsHideMainView { get { return true; } }

    public override bool isDestroy { get { return false; } }

    protected override void Init()
    {
        base.Init();
        tex_bg = FindInChild<UITexture>("tex_bg");
        Assets.Scripts.com.game.utils.GameUtils.AdaptGameObject(tex_bg.gameObject);
        btn_left = FindInChild<Button>("btn/btn_left");
        btn_left.onClick = OnLeftBtnClick;
        btn_right = FindInChild<Button>("btn/btn_right");
        btn_right.onClick = OnRightBtnClick;

        temp_goodsItem = FindChild("temp_goodsItem");

        temp_ = FindChild("temp_");
        sv_ = FindInChild<UIScrollView>("list/sv_");
        sv_.onDragFinished += OnSV_DragEnd;
        panel_ = sv_.GetComponent<UIPanel>();
        grid_ = FindInChild<UIGrid>("list/sv_/grid_");

        btn_close = FindInChild<Button>("RT/btn_close");
        btn_close.onClick = OnClickClose;

        go_markRoot = FindChild("go_markRoot");
        go_funcMark = FindChild("go_markRoot/go_funcMark");

        // With sorting off, the grid keeps the child order that ShowList produces.
        grid_.sorted = false;
    }

    /// <summary>
    /// Gift type to list first on the next draw. 0 means no preference, and ShowList resets it to 0
    /// after one use.
    /// </summary>
    byte ShowFirstType = 0;
    public void OpenViewToType(byte type)
    {
        ShowFirstType = type;
        OpenView();
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        ShowList(true);
    }

    protected override void HandleBeforeCloseView()
    {
        restSV = false;
        cacheData = null;
        // Destroy is called on every gift item under the view when it closes.
        var items = transform.GetComponentsInChildren<NewServerLimitGiftItem>();
        if (items != null)
        {
            foreach (var item in items)
            {
                item.Destroy();
            }
        }
        base.HandleBeforeCloseView();
    }

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        Singleton<NewServerActivityMode>.Instance.dataUpdated += DataUpdated;
    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
        Singleton<NewServerActivityMode>.Instance.dataUpdated -= DataUpdated;
    }

    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
        // Code 322 redraws the list without resetting the scroll position.
        if (code == 322)
            ShowList(false);
    }

    List<SysGiftVo> cacheData;
    bool restSV = false;

    void ShowList(bool restSV = true)
    {
        this.restSV = restSV;
        if (restSV)
            ExtendUtils._Reset_(sv_, Vector3.zero);
        betterGoodsNum = 0;
        int index = 0;
        List<SysGiftVo> list = BaseDataMgr.instance.GetGiftListByID(2000000);
        // When a preferred type is set, gifts of that type come first. Otherwise gifts are ordered
        // by type plus 100 if already bought, so every bought gift falls behind every unbought
        // one. For example, types 1, 2 and 3 with type 1 bought give keys 101, 2 and 3, so the
        // order is 2, 3, 1.
        list.Sort((x, y) =>
        {
            if (ShowFirstType > 0 && x.type != y.type)
            {
                if (x.type == ShowFirstType)
                    return -1;
                else if (y.type == ShowFirstType)
                    return 1;
            }
            int xx = x.type + (Singleton<NewServerActivityMode>.Instance.IsBuyedWithGiftType((byte)x.type) ? 100 : 0);
            int yy = y.type + (Singleton<NewServerActivityMode>.Instance.IsBuyedWithGiftType((byte)y.type) ? 100 : 0);
            return xx < yy ? -1 : xx > yy ? 1 : 0;
        });
        ShowFirstType = 0;

        if (list != null)
        {
            foreach (var vo in list)
            {
                Transform temp;
                if (index < grid_.transform.childCount)
                {
                    temp = grid_.transform.GetChild(index);
                    ExtendUtils.SetActive_EX(temp.gameObject, true);
                }
                else
                {
                    GameObject go = GameObject.Instantiate(temp_);
                    temp = go.transform;
                    UtilsHelper.AddChild(grid_.transform, temp, true);
                }
                index++;
                betterGoodsNum++;

                var script = NGUITools.AddMissingComponent<NewServerLimitGiftItem>(temp.gameObject);
                script.SetData(vo, temp_goodsItem, restSV);
            }
        }
        int end = grid_.transform.childCount;
        while (index < end)
        {
            ExtendUtils.SetActive_EX(grid_.transform.GetChild(--end).gameObject, false);
        }
        grid_.Reposition();
        if (restSV)
        {
            // A row wider than the panel is moved to the GetMaxX limit, where the left button is
            // hidden. For example, 5 cells of 200 in a 600 view give w = 1000 and x = 200.
            // OnSV_DragEnd then starts polling the buttons while the move runs.
            float w = grid_.cellWidth * betterGoodsNum;
            if (w > panel_.GetViewSize().x)
            {
                Vector3 pos = Vector3.right * (w - panel_.GetViewSize().x) * 0.5f;
                ExtendUtils._MoveTo(sv_, pos, 100);
                OnSV_DragEnd();
            }
            else
            {
                ShowLeftRightBtn(sv_.transform.localPosition);
            }
        }
        else
        {
            ShowLeftRightBtn(sv_.transform.localPosition);
        }
    }

    /// <summary>
    /// Binds cacheData[index] to a pooled row and counts it in betterGoodsNum. With no cached data,
    /// the row is hidden instead.
    /// </summary>
    void OnShowItem(GameObject go, int index, int fristIndex, bool reposition)
    {
        if (cacheData == null)
        {
            ExtendUtils.SetActive_EX(go, false);
            return;
        }
        betterGoodsNum++;
        SysGiftVo vo = cacheData[index];
        NewServerLimitGiftItem temp = NGUITools.AddMissingComponent<NewServerLimitGiftItem>(go);
        temp.SetData(vo, temp_goodsItem, restSV);
    }

    /// <summary>
    /// Places the row the same way as the end of ShowList, but sizes it from cacheData.Count and
    /// passes 1000 as the last _MoveTo argument.
    /// </summary>
    void OnCreateOver()
    {
        grid_.Reposition();
        if (restSV)
        {
            float w = grid_.cellWidth * (cacheData != null ? cacheData.Count : 0);
            if (w > panel_.GetViewSize().x)
            {
                Vector3 pos = Vector3.right * (w - panel_.GetViewSize().x) * 0.5f;
                ExtendUtils._MoveTo(sv_, pos, 1000);
                OnSV_DragEnd();
            }
            else
            {
                ShowLeftRightBtn(sv_.transform.localPosition);
            }
        }
        else
        {
            ShowLeftRightBtn(sv_.transform.localPosition);
        }
    }

    /// <summary>
    /// After a drag ends or a move starts, dragEnd makes Update refresh the buttons every 0.1
    /// seconds until dragEndTimer_1, two seconds later, while the scroll view settles.
    /// </summary>
    bool dragEnd = false;
    float dragEndTimer = 0;
    float dragEndTimer_1 = 0;

    public override void Update()
    {
        base.Update();
        if (dragEnd && Time.realtimeSinceStartup - dragEndTimer >= 0.1f)
        {
            dragEndTimer = Time.realtimeSinceStartup;
            ShowLeftRightBtn(sv_.transform.localPosition);
            if (dragEndTimer >= dragEndTimer_1)
                dragEnd = false;
        }
        // Checked every frame, so the view closes itself as soon as the activity time runs out.
        int cd = Singleton<NewServerActivityMode>.Instance.CD((uint)panelID);
        if (cd <= 0)
            CloseView();
    }

    void OnLeftBtnClick(GameObject go)
    {
        // Each click shifts the row by one cell, clamped at GetMaxX. The buttons are updated from
        // the target position, not the current one.
        Vector3 pos = Vector3.right * (sv_.transform.localPosition.x + grid_.cellWidth);
        float m = GetMaxX();
        if (pos.x > m)
            pos.x = m;
        ExtendUtils._MoveTo(sv_, pos, 8);
        ShowLeftRightBtn(pos);
    }

    void OnRightBtnClick(GameObject go)
    {
        Vector3 pos = Vector3.right * (sv_.transform.localPosition.x - grid_.cellWidth);
        float m = GetMinX();
        if (pos.x < m)
            pos.x = m;
        ExtendUtils._MoveTo(sv_, pos, 8);
        ShowLeftRightBtn(pos);
    }

    void OnSV_DragEnd()
    {
        dragEnd = true;
        dragEndTimer = Time.realtimeSinceStartup;
        dragEndTimer_1 = dragEndTimer + 2;
    }

    /// <summary>
    /// The limits are half the overflow on each side of zero. For example, 5 cells of 200 in a 600
    /// view overflow by 400, giving limits of +200 and -200.
    /// </summary>
    float GetMaxX()
    {
        return (betterGoodsNum * grid_.cellWidth - panel_.GetViewSize().x) * 0.5f;
    }

    float GetMinX()
    {
        return -(betterGoodsNum * grid_.cellWidth - panel_.GetViewSize().x) * 0.5f;
    }

    void ShowLeftRightBtn(Vector3 svPos)
    {
        if (betterGoodsNum * grid_.cellWidth > panel_.GetViewSize().x)
        {
            // A 5-unit tolerance treats a position near a limit as being at it. At the maximum the
            // left button hides, and at the minimum the right button hides.
            bool isMax = svPos.x >= GetMaxX() - 5.0f;
            bool isMin = svPos.x <= GetMinX() + 5.0f;
            btn_right.gameObject.SetActive(!isMin);
            btn_left.gameObject.SetActive(!isMax);
        }
        else
        {
            ExtendUtils.SetActive_EX(btn_left.gameObject, false);
            ExtendUtils.SetActive_EX(btn_right.gameObject, false);
        }
    }
}
