/*
 * Shows boss drop rewards in pages of up to eight item slots. Callers add goods one at a time with
 * addOneGoods, then call addComplete, which queues the batch and opens the view.
 * HandleAfterOpenView takes a batch from needLoadItemQueue, fills the slots and starts a
 * per-second countdown. Clicking the mask, or the countdown reaching zero, shows the next page,
 * shows the next batch or closes the view. Closing clears both queues and cancels the timers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.utils;
using XLua;
using com.game.module.test;
using com.game.module.map;
using Assets.Scripts.com.game.module.Tips;
using com.game.module.GetTrumpEffectView;
using com.game.manager;
using com.game.Public.Message;
using com.game.sound;
using PCustomDataType;



/// <summary>
/// 副本boss奖励界面
/// </summary>
[Hotfix(HotfixFlag.Stateless)]
public class DungeonBossRewardView : BaseView<DungeonBossRewardView>
{
    public override string url
    {
        get { return "UI/Boss/DungeonBossRewardView.assetbundle"; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.TopUILabyer; }
    }

    public override ShowTweenType isShowTween
    {
        get { return ShowTweenType.SCALE; }
    }

    public override bool isDestroy
    {
        get { return true; }
    }

    private string _strTitle = string.Empty;
    public static bool islovetask = false;
    private GameObject lblBottom;
    private UILabel lblDesc;
    private UIPanel panel;
    public bool ShowAfterTrumpEffect { get; private set; }
    private bool _needReShow;
    private int closeTime;
    private System.Action guideCallBack;
    private uint CountDown;

    //最大显示部件数
    public const int ITEM_MAX = 8;
    /// <summary>
    /// One container per slot; index i maps to the grid child named i+1.
    /// </summary>
    private List<ItemContainer> itemContainerList = new List<ItemContainer>();
    private List<UILabel> itemNameList = new List<UILabel>();
    private UILabel lab_rank;
    private UIGrid gri_grid;
    private string desc;
    private uint rank = 0;
    //待添加的零时物品列表
    List<PGoodsSimple> tempItemDataList = new List<PGoodsSimple>();
    //待加载的物品
    List<PGoodsSimple> needLoadItemDataList = new List<PGoodsSimple>();
    //待加载的物品队列
    Queue<List<PGoodsSimple>> needLoadItemQueue = new Queue<List<PGoodsSimple>>();


    /// <summary>
    /// Seconds remaining, lowered by one each second by ChangeTime; addComplete copies the current
    /// value into CountDown.
    /// </summary>
    private int autoCloseS = 5;
    //是否开启点击特效
    private bool isShowEffect = true;

    /// <summary>
    /// Shared by every countdown run, so a single Cancel stops the run in progress before a new one
    /// starts.
    /// </summary>
    private vp_Timer.Handle autoStepHandler = new vp_Timer.Handle();

    /// <summary>
    /// 是否需要开启该界面
    /// </summary>
    private bool needOpenView = true;

    protected override void Init()
    {
        lblBottom = FindChild("down");

        panel = gameObject.GetComponent<UIPanel>();
        for (int i = 0; i < ITEM_MAX; i++)
        {
            lab_rank = FindInChild<UILabel>("down/rank");
            gri_grid = FindInChild<UIGrid>("grid");
            // Slots are looked up as grid/1 to grid/8, and an ItemContainer is added if the child
            // has none.
            ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>((FindInChild<UnityEngine.Transform>("grid/" + (i + 1)).gameObject));
            item.initContainer();
            itemContainerList.Add(item);
        }
        //遮罩层添加监听
        FindInChild<UIWidgetContainer>("mask").onClick = delegate (GameObject go)
        {
            //有下一批物品，需要显示
            if (_needReShow)
            {
                //如果是需要显示tween
                if (isShowTween != ShowTweenType.NONE)
                {
                    showTween.PlayForward();
                }
                //删除显示完的物品
                needLoadItemDataList.RemoveRange(0, ITEM_MAX);


                // The old countdown is cancelled before CountDown is reset and a new run starts,
                // so two timers never tick together.
                autoStepHandler.Cancel();
                CountDown = 5;
                //设置新物品
                HandleAfterOpenView();
            }
            else if (needLoadItemQueue.Count > 0)
            {

                if (isShowTween != ShowTweenType.NONE)
                {
                    showTween.PlayForward();
                }
                autoStepHandler.Cancel();
                CountDown = 5;
                //开启下一个面板
                HandleAfterOpenView();
            }
            else
            {
                //物品以显示完毕，可以关闭boss奖励界面
                CloseView();
                // Runs once after the last page is dismissed by click, then is cleared.
                if (updateCallback != null)
                {
                    updateCallback();
                    updateCallback = null;
                }
            }
        };

        lblDesc = FindInChild<UILabel>("desc");
        lblDesc.text = desc;
        // The description label is hidden whenever desc is null or empty.
        NGUITools.SetActive(lblDesc, !string.IsNullOrEmpty(desc));
    }

    /// <summary>
    /// Queued goods are dropped without showing anything while the scene is changing, or when the
    /// last addOneGoods call passed an excluded id.
    /// </summary>
    public override void OpenView()
    {
        //如果正在换图
        if (Singleton<MapMode>.Instance.IsChangingScene)
        {
            //清除缓存数据，不在显示boss掉落
            this.resetGoods();
            return;
        }

        if (!needOpenView)
        {
            resetGoods();
            return;
        }
        base.OpenView();
    }

    /// <summary>
    /// 界面打开后处理事务
    /// </summary>
    protected override void HandleAfterOpenView()
    {

        //如果还有数据未显示 就不需要加队列中去加载
        if (!_needReShow)
        {
            // A new batch is taken only when no page of the current one is pending; otherwise the
            // list already has its shown items removed. Dequeue throws if the queue is empty.
            needLoadItemDataList = needLoadItemQueue.Dequeue();
        }
        //切换界面层级 避免被遮挡
        NGUITools.SetLayer(FindChild("mask"), LayerMask.NameToLayer("Viewport"));

        //界面切深度 添加1000 100有点小
        panel.depth += 1000;
        lab_rank.text = rank.ToString();

        //生成掉落的物品

        ShowAfterTrumpEffect = false;
        // Example: with 19 items, the first page shows 8 and sets _needReShow. Advancing removes
        // 8, leaving 11, and shows 8 more. The next advance leaves 3 with _needReShow false.
        int num = needLoadItemDataList.Count;

        if (num > ITEM_MAX)
        {
            num = ITEM_MAX;
            _needReShow = true;
        }
        else
        {
            _needReShow = false;
        }

        // All slots are hidden first so that items from a longer previous page do not stay
        // visible.
        for (int i = 0; i < itemContainerList.Count; i++)
        {
            itemContainerList[i].SetActive(false);
        }

        for (int i = 0; i < num; i++)
        {
            itemContainerList[i].setGoods(needLoadItemDataList[i].id);
            itemContainerList[i].SetBind(needLoadItemDataList[i].bind);
            itemContainerList[i].updateGoodsSprite();
            itemContainerList[i].setItemCount(needLoadItemDataList[i].count);
            itemContainerList[i].SetActive(true);
        }
        gri_grid.Reposition();

        //开启自动关闭计时
        if (CountDown > 0)
        {
            // Ticks first after 0.1 s and then every second, CountDown times in all, so the last
            // tick brings CountDown to zero.
            vp_Timer.In(0.1f, CountDownFunc, (int)CountDown, 1, autoStepHandler);
        }

        SoundMgr.Instance.PlayUIAudio("3006");

        // Turning the object off and on again re-runs OnDisable and OnEnable on its components.
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 关闭界面后处理事务
    /// </summary>
    protected override void HandleBeforeCloseView()
    {
        if (guideCallBack != null)
        {
            guideCallBack();
            guideCallBack = null;
        }

        // The bottom row with the rank is shown only when rank is non-zero.
        lblBottom.SetActive(rank != 0);
        this.resetGoods();
        // Timers are cancelled by method name, which also covers any ChangeTime chain still
        // running.
        vp_Timer.CancelAll("CountDownFunc");

        vp_Timer.CancelAll("ChangeTime");

        CountDown = 0;
        _strTitle = string.Empty;
        isShowEffect = true;

        if (Singleton<GoodsTipsView>.Instance.IsOpened)
        {
            Singleton<GoodsTipsView>.Instance.CloseView();
        }
    }

    /// <summary>
    /// 重置参数
    /// </summary>
    public void resetGoods()
    {
        needLoadItemDataList.Clear();
        needLoadItemQueue.Clear();
    }

    /// <summary>
    /// 设置倒计时关闭
    /// </summary>
    /// <param name="second"></param>
    public void SetCountDownClose(uint second = 5)
    {
        // The value applies to the next HandleAfterOpenView call; zero starts no auto-advance
        // timer.
        CountDown = second;
    }


    /// <summary>
    /// When CountDown reaches zero, a pending page is shown. Otherwise the view closes, even if
    /// more batches are still queued, because the queue is checked only on mask click.
    /// </summary>
    private void CountDownFunc()
    {
        --CountDown;
        if (CountDown > 0)
        {
        }
        else
        {
            //还有物品要显示
            if (_needReShow)
            {
                if (isShowTween != ShowTweenType.NONE)
                {
                    showTween.PlayForward();
                }
                //删除显示完的物品
                needLoadItemDataList.RemoveRange(0, ITEM_MAX);


                autoStepHandler.Cancel();
                CountDown = 5;
                //设置新物品
                HandleAfterOpenView();
            }
            else
            {
                CloseView();
            }
        }
    }


    /// <summary>
    /// 设置掉落物品信息
    /// </summary>
    /// <param name="tgoodsId">物品ID</param>
    /// <param name="tcount">物品奖励</param>
    /// <param name="tbind">物品是否绑定  0：未绑定 1：已绑定</param>
    public void addOneGoods(uint tgoodsId, uint tcount, byte tbind)
    {
        needOpenView = true;

        // These two ids are not stored and turn off opening. Every call first sets needOpenView to
        // true, so only the id of the last call decides it.
        if (tgoodsId == 900003 || tgoodsId == 900000)
        {
            needOpenView = false;
            return;
        }
        else
        {
            needOpenView = true;
        }

        //把每个物品构造成物品对象
        PGoodsSimple item = new PGoodsSimple
        {
            id = tgoodsId,
            count = tcount,
            bind = tbind,
        };
        tempItemDataList.Add(item);
    }

    /// <summary>
    /// 设置物品添加完毕
    /// </summary>
    public void addComplete(uint rank = 0)
    {
        // autoCloseS is not restored anywhere here. Example: a second addComplete three seconds
        // after the first gets CountDown 2, and each call with a positive value starts another
        // ChangeTime chain.
        CountDown = (uint)autoCloseS;
        if (autoCloseS > 0)
        {
            ChangeTime();
        }
        this.rank = rank;
        // The list is queued by reference, so a new list is created for the next batch instead of
        // clearing this one.
        needLoadItemQueue.Enqueue(tempItemDataList);
        tempItemDataList = new List<PGoodsSimple>();
        if (Singleton<CommonGetTreasureView>.Instance.IsOpened)
        {
            // While the treasure view is open, this view is not opened here; the flag is left for
            // other code to read.
            ShowAfterTrumpEffect = true;
        }
        else if (!IsOpened)
        {
            OpenView();
        }
    }

    /// <summary>
    /// service 转化到面板需要确定的时间
    /// </summary>
    private void ChangeTime()
    {
        //剩余时间大于0秒
        if (autoCloseS > 0)
        {
            // Each step schedules the next one a second later, until autoCloseS reaches zero.
            --autoCloseS;
            vp_Timer.In(1, ChangeTime);
        }
        else if (closeTime > 0)
        {
            CloseView();
        }
    }

    /// <summary>
    /// CallBack fires on every close, including auto-close, and is then cleared so it runs only
    /// once.
    /// </summary>
    public override void CloseView()
    {
        base.CloseView();
        //关闭时回调
        if (CallBack != null)
        {
            CallBack();
        }

        CallBack = null;
    }


    /// <summary>
    /// 回调
    /// </summary>
    public Action CallBack;
}
