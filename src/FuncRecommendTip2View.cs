/*
 * Shows a short-lived tip beside a main-view widget and reacts to a tap on its background.
 * OpenView records the widget, its position in MainView's local space and the tip type, then opens
 * the view. HandleAfterOpenView loads the textures and places the root at an offset from that
 * point. Update closes the tip once the configured time has passed and, in follow mode, keeps
 * moving it with the widget. FirstPay is the only handled type.
 */
using com.game.module.test;
using com.game.consts;
using com.game.module.main;
using com.game.module.Mall;
using com.game.data;
using com.game.manager;
using com.game.vo;
using UnityEngine;
using XLua;

/// <summary>
/// 功能推荐界面
/// </summary>
[Hotfix]
public class FuncRecommendTip2View : BaseView<FuncRecommendTip2View>
{
    public enum FuncType
    {
        FirstPay,
    }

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

        showTime = GetShowTime();

        go_root = FindChild("go_root");
        tex_bg = FindInChild<UITexture>("go_root/tex_bg");
        go_pos = FindChild("go_root/go_pos");
        tex_flag = FindInChild<UITextureLoader>("go_root/tex_flag");

        // The whole background texture acts as the button. A FirstPay tap sets MallMode's
        // ClickFirstPay flag, opens the first-pay gift view and closes this tip.
        btn_exit = tex_bg.gameObject.AddMissingComponent<Button>();
        btn_exit.onClick = (o) =>
        {
            switch (funcType)
            {
                case FuncType.FirstPay:
			        MallMode.Instance.ClickFirstPay = true;
                    FristPayGiftView.Instance.OpenView();
                    CloseView();
                    break;
            }
        };
    }

    /// <summary>
    /// 获得界面显示时间
    /// </summary>
    /// <returns></returns>
    float GetShowTime()
    {
        // Uses the first number of misc config row 1027 as the display time in seconds, and falls
        // back to 5 when the row or its numbers are missing.
        SysMiscClient vo = BaseDataMgr.instance.GetDataById<SysMiscClient>(1027);
        if (vo != null && vo.num != null && vo.num.Length > 0)
        {
            return vo.num[0][0];
        }
        else
        {
            return 5;
        }
    }

    public void OpenView(GameObject go, int type, bool follow = false)
    {
        target = go;
        // The widget's world position is stored in MainView's local space and later assigned to
        // the root's localPosition.
        pos = MainView.Instance.transform.InverseTransformPoint(go.transform.position);
        funcType = (FuncType)type;
        this.follow = follow;

        // Only FirstPay sets a background path. Any other value keeps the bgTex from an earlier
        // opening.
        switch ((FuncType)type)
        {
            case FuncType.FirstPay:
                bgTex = "UI/Main/texture/schl_diban";
                break;
        }
        base.OpenView();
    }

    /// <summary>
    /// 尝试关闭界面
    /// </summary>
    /// <param name="type"></param>
    public void TryClose(int type)
    {
        // Closes only when the view is open and showing the same type, so a close request for one
        // type leaves a tip of another type open.
        if (IsOpened && type == (int)funcType)
        {
            CloseView();
        }
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();

        // The show timer uses real time, so it ignores Time.timeScale.
        timer = Time.realtimeSinceStartup;

        tex_bg.GetComponent<UITextureLoader>().Load(bgTex);
        // Shifts the tip 20 units left and 20 up from the widget point. Update applies the same
        // offset while following.
        pos.x -= 20;
        pos.y += 20;
        go_root.transform.localPosition = pos;
        tex_flag.Load(string.Format("UI/Main/texture/schl_{0}", MeVo.instance.job));
    }

    protected override void HandleBeforeCloseView()
    {
        // Clearing the target and follow flag stops tracking after close. The type returns to
        // FirstPay.
        target = null;
        follow = false;
        funcType = FuncType.FirstPay;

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

    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
    }
    public override void Update()
    {
        base.Update();

        // With showTime 5, the tip closes on the first frame that comes more than 5 real seconds
        // after opening.
        if (Time.realtimeSinceStartup - timer > showTime)
        {
            CloseView();
        }

        if (follow && target != null)
        {
            // Following begins only 0.1 s after opening, so the first frames keep the position set
            // in HandleAfterOpenView.
            if (Time.realtimeSinceStartup - timer > 0.1f)
            {
                pos = MainView.Instance.transform.InverseTransformPoint(target.transform.position);
                pos.x -= 20;
                pos.y += 20;
                go_root.transform.localPosition = pos;
            }
        }
    }
    #endregion

    #region members ~
    private GameObject go_root;
    private UITexture tex_bg;
    private GameObject go_pos;
    private Button btn_exit;

    private UITextureLoader tex_flag;

    #endregion

    #region functions ~
    private FuncType funcType;
    private float timer;
    private Vector3 pos;
    private string bgTex;
    private string model;
    private float showTime;
    private bool follow;
    private GameObject target;
    #endregion
}
