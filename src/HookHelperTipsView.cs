/*
 * High-layer pop-up opened by the hook-helper trial handler. Its go button opens the settings view
 * on the hook-helper page, then closes both this pop-up and the goods view.
 */
using UnityEngine;
using com.game.module.test;
 

public class HookHelperTipsView : BaseView<HookHelperTipsView>
{
    public override string url
    {
        get
        {
            return "UI/SystemSetting/HookHelperTipsView.assetbundle";
        }
    }
    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.HighLayer;
        }
    }
    public override ShowTweenType isShowTween
    {
        get
        {
            return ShowTweenType.NORMAL;
        }
    }

    private GameObject go_title;
    private UILabel lab_title;
    private Button btn_go;

    protected override void Init()
    {
        base.Init();
        go_title = FindChild("root/go_title");
        lab_title = FindInChild<UILabel>("root/go_title/lab_title");
        btn_go = FindInChild<Button>("root/btn_go");
    }
    protected override void AfterInit()
    {
        base.AfterInit();
        btn_go.onClick = OnGoBtnClick;
    }

    private void OnGoBtnClick(GameObject go)
    {
        // The settings view is opened before either view is closed.
        Singleton<Com.Game.Module.SystemSetting.SystemSettingNewView>.Instance.OpenView(Com.Game.Module.SystemSetting.SystemSettingNewView.SubView.HookHelper);
		CloseView();
		Singleton<Com.Game.Module.Role.GoodsView>.Instance.CloseView();
	}
}
