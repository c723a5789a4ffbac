/*
 * Hosts the treasure activity screen and decides which of two child panels it shows. Init binds
 * the singleton TeilTreasure_NoOpenView and TeilTreasure_OpenedView to child objects already under
 * go_child in this view's prefab, then closes both, so neither is visible until data arrives.
 * Opening the view sends Request_165_1 through TeilTreasureControl. When TeilTreasureModel then
 * raises code 255, DataUpdated opens the panel that matches IsOpened() and closes the other.
 * Closing this view closes both panels.
 */
using Assets.Scripts.com.game.utils;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class TeilTreasureView : BaseView<TeilTreasureView>
{
    private UITexture tex_ads;
    private UITexture tex_bg;
    private Button btn_close;
    private GameObject go_markRoot;
    private GameObject go_funcMark;
    private GameObject go_title;
    private GameObject go_child;
    public override string url
    {
        get
        {
            return "UI/Activity/TeilTreasureView.assetbundle";
        }
    }

    public override bool IsHideMainView
    {
        get
        {
            return true;
        }
    }

    public override ShowTweenType isShowTween
    {
        get
        {
            return ShowTweenType.NORMAL;
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.MiddleLayer;
        }
    }

    public override bool isDestroy
    {
        get
        {
            return false;
        }
    }

    protected override void Init()
    {
        base.Init();
        this.tex_ads = base.FindInChild<UITexture>("bg/tex_ads");
        this.tex_bg = base.FindInChild<UITexture>("bg/tex_bg");
        GameUtils.AdaptGameObject(this.tex_bg.gameObject);
        this.btn_close = base.FindInChild<Button>("RT/btn_close");
        this.go_markRoot = base.FindChild("go_markRoot");
        this.go_funcMark = base.FindChild("go_markRoot/go_funcMark");
        this.go_title = base.FindChild("go_title");
        this.go_child = base.FindChild("go_child");
        // The child views are given an existing child object as their gameObject. The CloseView
        // call right after keeps each one hidden until DataUpdated picks which to show.
        Singleton<TeilTreasure_NoOpenView>.Instance.gameObject = NGUITools.FindChild(this.go_child, "TeilTreasure_NoOpenView");
        Singleton<TeilTreasure_NoOpenView>.Instance.CloseView();
        Singleton<TeilTreasure_OpenedView>.Instance.gameObject = NGUITools.FindChild(this.go_child, "TeilTreasure_OpenedView");
        Singleton<TeilTreasure_OpenedView>.Instance.CloseView();
    }

    protected override void AfterInit()
    {
        base.AfterInit();
        this.btn_close.onClick = new UIWidgetContainer.VoidDelegate(this.OnClickClose);
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        // The request goes out on every open, so the panel choice is refreshed each time the
        // screen appears instead of reusing the last result.
        Singleton<TeilTreasureControl>.Instance.Request_165_1();
    }

    protected override void HandleBeforeCloseView()
    {
        // Closing both panels here means the next open starts with neither shown until the next
        // code 255 update.
        Singleton<TeilTreasure_NoOpenView>.Instance.CloseView();
        Singleton<TeilTreasure_OpenedView>.Instance.CloseView();
        base.HandleBeforeCloseView();
    }

    public override void RegisterUpdateHandler()
    {
        Singleton<TeilTreasureModel>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
        base.RegisterUpdateHandler();
    }

    public override void CancelUpdateHandler()
    {
        Singleton<TeilTreasureModel>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
        base.CancelUpdateHandler();
    }

    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
        // Only code 255 switches panels here; other codes are left to the child views' own
        // handlers.
        if (code == 255)
        {
            if (Singleton<TeilTreasureModel>.Instance.IsOpened())
            {
                // The IsOpened check stops an already visible panel from being opened again and
                // rerunning its open handling. For OpenedView that would restart its timer and
                // redraw its boxes. The other panel is closed either way.
                if (!Singleton<TeilTreasure_OpenedView>.Instance.IsOpened)
                {
                    Singleton<TeilTreasure_OpenedView>.Instance.OpenView();
                }
                Singleton<TeilTreasure_NoOpenView>.Instance.CloseView();
            }
            else
            {
                if (!Singleton<TeilTreasure_NoOpenView>.Instance.IsOpened)
                {
                    Singleton<TeilTreasure_NoOpenView>.Instance.OpenView();
                }
                Singleton<TeilTreasure_OpenedView>.Instance.CloseView();
            }
        }
    }
}
