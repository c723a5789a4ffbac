/*
 * Nested panel that TeilTreasure_OpenedView shows when the player has not joined; that view opens
 * and closes it. It shows a fixed reset description and, on each open, the opener's name from
 * TeilTreasureModel. Its apply button sends Request_165_3.
 */
using com.game.module.test;
using UnityEngine;

public class TeilTreasure_Opened_ApplyView : BaseView<TeilTreasure_Opened_ApplyView>
{
    private Button btn_apply;
    private UILabel lab_desc;
    private UILabel lab_info;
    public override bool IsLazyUI
    {
        get
        {
            return true;
        }
    }

    protected override void Init()
    {
        base.Init();
        this.btn_apply = base.FindInChild<Button>("btn_apply");
        this.lab_desc = base.FindInChild<UILabel>("lab_desc");
        this.lab_info = base.FindInChild<UILabel>("lab_info");
    }

    protected override void AfterInit()
    {
        base.AfterInit();
        this.btn_apply.onClick = new UIWidgetContainer.VoidDelegate(this.OnApplyBtnClick);
    }

    protected override void DisposeLangText()
    {
        base.DisposeLangText();
        // The format has no placeholders, so the empty argument array leaves the text as written.
        this.lab_desc.text = string.Format("[c5c5c3]宝藏开启后[39dc28]7天4点[-]重置", new object[0]);
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        // Set on open rather than in DisposeLangText, so the opener name is current each time the
        // panel appears.
        this.lab_info.text = string.Format("[f8ed6f]本服勇士[39dc28]{0}[-]为全服玩家开启了泰尔宝藏", Singleton<TeilTreasureModel>.Instance.Opener);
    }

    protected override void HandleBeforeCloseView()
    {
        base.HandleBeforeCloseView();
    }

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
    }

    /// <summary>
    /// Adds nothing to the base; the parent view decides when this panel is swapped out on code
    /// 251.
    /// </summary>
    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
    }

    private void OnApplyBtnClick(GameObject go)
    {
        Singleton<TeilTreasureControl>.Instance.Request_165_3();
    }

    private void OnInfoBtnClick(GameObject go)
    {
    }
}
