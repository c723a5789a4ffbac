/*
 * Hosts four blood-equipment sub-panels in one window and switches between them with tab buttons.
 * Init binds each singleton sub-view to its child object and closes it, and AfterInit registers
 * each one in subView by tab. curView holds the open sub-view: each tab handler closes it, moves
 * the shared highlight mark under the clicked button, records funcType and opens its own panel.
 * OpenView(type, pos) sets the starting tab and position, which HandleAfterOpenView replays as a
 * tab click. Closing resets to the Attr tab and position 0, and the callbacks from SetExitCB
 * report exits and tab openings.
 */
using com.game.module.test;
using Assets.Scripts.com.game.module.Blood;
using System;
using System.Collections.Generic;
using UnityEngine;

public class BloodEquipView : BaseView<BloodEquipView>
{
    /// <summary>
    /// Values are cast straight from the int passed to OpenView(int, byte) and also serve as
    /// subView keys.
    /// </summary>
    public enum FuncType
    {
        Attr = 0,
        Intensify = 1,
        Compound = 2,
        Exchange = 3,
    }
    private Button btn_return;
    private Button btn_Attr;
    private Button btn_Intensify;
    private GameObject intensifyHD;
    private Button btn_Exchange;
    private Button btn_Compound;
    private GameObject go_markRoot;
    private GameObject go_funcBtnMark;
    private GameObject go_child;
    private GameObject go_bgRoot;
    public override bool IsLazyUI
    {
        get { return true; }
    }

    public override int panelID
    {
        get { return 545; }
    }
    protected override void Init()
    {
        base.Init();
        go_bgRoot = FindChild("bg");
        // The return button is hidden at setup, so OnExitBtnClick cannot be clicked until
        // something shows it again.
        btn_return = this.FindInChild<Button>("btn_return"); btn_return.gameObject.SetActive_EX(false);
        btn_Attr = this.FindInChild<Button>("funcBtns/btn_Attr");
        btn_Intensify = this.FindInChild<Button>("funcBtns/btn_Intensify");
        // Child of the intensify button whose visibility Update sets every frame.
        intensifyHD = btn_Intensify.FindChild("hhhd");
        btn_Exchange = this.FindInChild<Button>("funcBtns/btn_Exchange");
        btn_Compound = this.FindInChild<Button>("funcBtns/btn_Compound");

        go_markRoot = FindChild("go_markRoot");
        go_funcBtnMark = FindChild("go_markRoot/go_funcBtnMark");
        go_child = FindChild("go_child");

        //子界面
        Singleton<BloodEquipAtrrView>.Instance.gameObject = NGUITools.FindChild(go_child, "BloodEquipAttrView");
        // Each sub-view is closed right after binding, so none shows until a tab opens it.
        Singleton<BloodEquipAtrrView>.Instance.CloseView();
        Singleton<BloodEquipIntensifyView>.Instance.gameObject = NGUITools.FindChild(go_child, "BloodEquipIntensifyView");
        Singleton<BloodEquipIntensifyView>.Instance.CloseView();
        Singleton<BloodEquipCompoundView>.Instance.gameObject = NGUITools.FindChild(go_child, "BloodEquipCompoundView");
        Singleton<BloodEquipCompoundView>.Instance.CloseView();
        Singleton<BloodEquipExchangeView>.Instance.gameObject = NGUITools.FindChild(go_child, "BloodEquipExchangeView");
        Singleton<BloodEquipExchangeView>.Instance.CloseView();
    }
    public FuncType OpenType
    {
        get { return funcType; }
    }
    protected override void AfterInit()
    {
        base.AfterInit();
        btn_return.onClick = OnExitBtnClick;
        btn_Attr.onClick = OnAttrBtnClick;
        btn_Intensify.onClick = OnIntensifyBtnClick;
        btn_Exchange.onClick = OnExchangeBtnClick;
        btn_Compound.onClick = OnCompoundBtnClick;
        // The ContainsKey guards let AfterInit run again without a duplicate-key exception.
        if (!subView.ContainsKey(FuncType.Attr))
        {
            subView.Add(FuncType.Attr, Singleton<BloodEquipAtrrView>.Instance);
        }
        if (!subView.ContainsKey(FuncType.Intensify))
        {
            subView.Add(FuncType.Intensify, Singleton<BloodEquipIntensifyView>.Instance);
        }
        if (!subView.ContainsKey(FuncType.Compound))
        {
            subView.Add(FuncType.Compound, Singleton<BloodEquipCompoundView>.Instance);
        }
        if (!subView.ContainsKey(FuncType.Exchange))
        {
            subView.Add(FuncType.Exchange, Singleton<BloodEquipExchangeView>.Instance);
        }
    }

    public override void Update()
    {
        // Visible while BloodMode reports CanStren and the intensify tab is not the active one.
        intensifyHD.SetActive_EX(Singleton<BloodMode>.Instance.CanStren && funcType != FuncType.Intensify);
    }

    protected override void DisposeLangText()
    {
        base.DisposeLangText();
        btn_Attr.label.text = "血脉装备";
    }
    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        // Replays the click for the stored tab so the window opens on the panel chosen by
        // OpenView(type, pos).
        switch (funcType)
        {
            case FuncType.Attr:
                OnAttrBtnClick(btn_Attr.gameObject);
                break;
            case FuncType.Intensify:
                OnIntensifyBtnClick(btn_Intensify.gameObject);
                break;
            case FuncType.Compound:
                OnCompoundBtnClick(btn_Compound.gameObject);
                break;
            case FuncType.Exchange:
                OnExchangeBtnClick(btn_Exchange.gameObject);
                break;
            default:
                break;
        }
    }

    protected override void HandleBeforeCloseView()
    {
        // Also closes the related selector and evolve windows so they do not outlive this window.
        Singleton<BagGoodsSelecterView>.Instance.CloseView();
        Singleton<BloodEquipEvolveView>.Instance.CloseView();
        curView = null;
        foreach (var item in subView)
        {
            item.Value.CloseView();
        }
        // Reset so a later plain OpenView starts on the Attr tab at position 0.
        funcType = FuncType.Attr;
        curPos = 0;
        // Returns the highlight mark to its root so it is not left under a tab button.
        UtilsHelper.AddChild(go_markRoot.transform, go_funcBtnMark.transform, true);
        base.HandleBeforeCloseView();
    }

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        Singleton<BloodMode>.Instance.dataUpdated += DataUpdated;
    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
        Singleton<BloodMode>.Instance.dataUpdated -= DataUpdated;
    }
    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
        if (sender == Singleton<BloodMode>.Instance)
        {
            switch (code)
            {
                // Pushes the current position to the active panel again and reports it through
                // openCB.
                case 11:
                    UpdateShow(curPos);
                    if (openCB != null) openCB(curView);
                    break;
                default:
                    break;
            }
        }
    }
    private BloodEquipView.FuncType funcType = FuncType.Attr;
    private byte curPos = 0;
    private byte equipListPos = 0;
    private IView curView;

    /// <summary>
    /// The tab and position are stored before opening so HandleAfterOpenView can use them. Example:
    /// OpenView(2, 3) opens the compound tab at position 3.
    /// </summary>
    public void OpenView(int type,byte pos)
    {
        funcType = (FuncType)type;
        curPos = pos;

        OpenView();
    }
    /// <summary>
    /// Only the intensify, exchange and compound panels receive the position. On the Attr tab it is
    /// just stored for the next tab opened.
    /// </summary>
    public void UpdateShow(byte pos)
    {
        curPos = pos;
        switch (funcType)
        {
            case FuncType.Intensify:
                Singleton<BloodEquipIntensifyView>.Instance.UpdatePos(pos);
                break;
            case FuncType.Exchange:
                Singleton<BloodEquipExchangeView>.Instance.UpdatePos(pos);
                break;
            case FuncType.Compound:
                Singleton<BloodEquipCompoundView>.Instance.UpdatePos(pos);
                break;
            default:
                break;
        }
    }

    Dictionary<FuncType, IView> subView = new Dictionary<FuncType, IView>();

    System.Action<IView> exitCB = null;
    System.Action<IView> openCB = null;
    /// <summary>
    /// exitCB runs after the window closes through OnExitBtnClick; opencb runs each time a tab
    /// opens a panel or a code-11 update refreshes it.
    /// </summary>
    public void SetExitCB(System.Action<IView> cb, System.Action<IView> opencb)
    {
        exitCB = cb;
        openCB = opencb;
    }

    public void OnExitBtnClick(GameObject go)//返回按钮
    {
        this.CloseView();
        if (exitCB != null) exitCB(this);
    }

    private void CloseCurView()
    {
        if (curView != null)
        {
            curView.CloseView();
            curView = null;
        }
    }

    /// <summary>
    /// Does nothing if the attribute panel is already open. This tab hides the background, while
    /// the other three show it, and it opens its panel without a position.
    /// </summary>
    private void OnAttrBtnClick(GameObject go)
    {
        if (!Singleton<BloodEquipAtrrView>.Instance.IsOpened)
        {
            go_bgRoot.SetActive_EX(false);
            CloseCurView();
            UtilsHelper.AddChild(go.transform, go_funcBtnMark.transform, true);
            funcType = FuncType.Attr;
            Singleton<BloodEquipAtrrView>.Instance.OpenView();
            curView = Singleton<BloodEquipAtrrView>.Instance;
            if (openCB != null) openCB(curView);
        }
    }

    /// <summary>
    /// Opens the intensify panel at the stored position. The same steps, in the same order, are
    /// repeated for the exchange and compound tabs.
    /// </summary>
    private void OnIntensifyBtnClick(GameObject go)
    {
        if (!Singleton<BloodEquipIntensifyView>.Instance.IsOpened)
        {
            go_bgRoot.SetActive_EX(true);
            CloseCurView();
            UtilsHelper.AddChild(go.transform, go_funcBtnMark.transform, true);
            funcType = FuncType.Intensify;
            Singleton<BloodEquipIntensifyView>.Instance.OpenView(curPos);
            curView = Singleton<BloodEquipIntensifyView>.Instance;
            if (openCB != null) openCB(curView);

        }
    }
    private void OnExchangeBtnClick(GameObject go)
    {
        if (!Singleton<BloodEquipExchangeView>.Instance.IsOpened)
        {
            go_bgRoot.SetActive_EX(true);
            CloseCurView();
            UtilsHelper.AddChild(go.transform, go_funcBtnMark.transform, true);
            funcType = FuncType.Exchange;
            Singleton<BloodEquipExchangeView>.Instance.OpenView(curPos);
            curView = Singleton<BloodEquipExchangeView>.Instance;
            if (openCB != null) openCB(curView);
        }
    }
    private void OnCompoundBtnClick(GameObject go)
    {
        if (!Singleton<BloodEquipCompoundView>.Instance.IsOpened)
        {
            go_bgRoot.SetActive_EX(true);
            CloseCurView();
            UtilsHelper.AddChild(go.transform, go_funcBtnMark.transform, true);
            funcType = FuncType.Compound;
            Singleton<BloodEquipCompoundView>.Instance.OpenView(curPos);
            curView = Singleton<BloodEquipCompoundView>.Instance;
            if (openCB != null) openCB(curView);
        }
    }


}
