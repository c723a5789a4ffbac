/*
 * Shows a confirmation popup filled at open time with a title, body text, button label, function
 * icon sprite and an OK action. OpenView stores these values, and HandleAfterOpenView writes them
 * into the labels and sprite. Closing clears them.
 */
using System;
using com.game.module.test;
using com.game.data;
using com.game.module.map;
using com.game.manager;
using Com.Game.Module.Skill;
using com.game.Public.Message;
using UnityEngine;
using XLua;

[Hotfix]
public class FuncRecommendTipView : BaseView<FuncRecommendTipView>
{
    #region override functions ~
    public override bool IsCloseCantrol
    {
        get
        {
            return false;
        }
    }

    protected override void Init()
    {
        base.Init();
        
        sp_func = FindInChild<UISprite>("root/sp_func");
        btn_OK = FindInChild<Button>("root/btn_OK");
        labBtn = FindInChild<UILabel>("root/btn_OK/label");
        fdi = FindInChild<Button>("root/btn_close");
        lab_context = FindInChild<UILabel>("root/lab_context");
        go_title = FindChild("root/go_title");
        lab_title = FindInChild<UILabel>("root/go_title/lab_title");

        // The OK button runs the stored action, and the close button is wired to OnClickClose.
        btn_OK.onClick = OnOKBtnClick;
        fdi.onClick = OnClickClose;
    }

    public void OpenView(string title,string context,string btnLab,string funcIcon,Action callback)
    {
        // Values are stored before OpenView because the widgets are filled later, in
        // HandleAfterOpenView.
        this.title = title;
        this.context = context;
        this.btnLab = btnLab;
        this.funcIcon = funcIcon;
        this.callback = callback;

        OpenView();
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();

        lab_title.text = title;
        lab_context.text = context;
        labBtn.text = btnLab;
        sp_func.spriteName = funcIcon;
    }

    protected override void HandleBeforeCloseView()
    {
        base.HandleBeforeCloseView();

        // Clearing on close keeps the next opening from showing stale text or running an earlier
        // callback.
        title = context = btnLab = funcIcon = string.Empty;
        callback = null;
    }

    private void OnOKBtnClick(GameObject go)
    {
        // The callback runs before CloseView, while the popup is still open. CloseView then clears
        // it.
        if (callback != null)
        {
            callback();
        }
        CloseView();
    }

    #endregion

    #region members ~
    private UISprite sp_func;
    private Button btn_OK;
    private UILabel labBtn;
    private UILabel lab_context;
    private GameObject go_title;
    private UILabel lab_title;
    #endregion

    #region functions ~
    private string title;
    private string context;
    private string btnLab;
    private string funcIcon;
    private Action callback;
    #endregion
}
