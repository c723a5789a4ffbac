/*
 * Shows a top-layer result panel with a countdown label and a loaded effect, then leaves by
 * calling CopyMode.ApplyQuitCopy and closing itself. HandleAfterOpenView resets the counter and
 * its start time, and Update steps the counter once per real-time second. HandleBeforeCloseView
 * destroys the effect instance, so a later opening loads a fresh one.
 */
using Com.Game.Module.Copy;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;
using Assets.Scripts.com.game.module.effect;


[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class CommonFightSuccView : BaseView<CommonFightSuccView>
{
    UISprite sp_bg;
    private GameObject go_effect;
    private UILabel lab_time;
    private Button btn_close;
    /// <summary>
    /// Seconds left to show; set to 5 on each opening and lowered by Update.
    /// </summary>
    private int timer;
    /// <summary>
    /// Real time, unaffected by Time.timeScale, so the countdown keeps running when game time is
    /// paused or scaled.
    /// </summary>
    private float beginTime;
    private GameObject effectGo;

    public override string url
    {
        get { return "UI/SuccussView/CommonFightSuccView.assetbundle"; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.TopLayer; }
    }

    public override ShowTweenType isShowTween
    {
        get { return ShowTweenType.NORMAL; }
    }

    public override bool isDestroy
    {
        get { return true; }
    }

    protected override void Init()
    {
        base.Init();
        sp_bg = FindInChild<UISprite>("root/sp_bg");
        go_effect = FindChild("root/go_effect");
        lab_time = FindInChild<UILabel>("root/lab_time");
        btn_close = FindInChild<Button>("root/btn_close");

    }

    protected override void AfterInit()
    {
        base.AfterInit();
        btn_close.onClick = OnCloseBtnClick;
    }

    protected override void DisposeLangText()
    {
        base.DisposeLangText();
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        timer = 5;
        beginTime = Time.realtimeSinceStartup;
        ShowTime();
        ShowEffect();
    }

    protected override void HandleBeforeCloseView()
    {
        DestroyEffectGo();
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

    void OnCloseBtnClick(GameObject go)
    {
        Singleton<CopyMode>.Instance.ApplyQuitCopy(false, 0u, 0, 0);
        CloseView();
    }

    void ShowTime()
    {
        lab_time.text = string.Format("{0}秒后自动退出", timer);
    }

    public  override void Update()
    {
        base.Update();
        // Trace: the label shows 5 at opening and then 4, 3, 2, 1 and 0 a second apart; the tick
        // after 0 closes the view, about six seconds after it opened.
        if (Time.realtimeSinceStartup - beginTime >= 1f )
        {
            if(timer <=0)
            {
                // Null is passed because the handler never reads its argument.
                OnCloseBtnClick(null);
                return;
            }
            
            beginTime = Time.realtimeSinceStartup;
            timer --;
            ShowTime();
        }
    }

    private void DestroyEffectGo()
    {
        if (effectGo != null)
        {
            GameObject.DestroyImmediate(effectGo);
        }
        effectGo = null;
    }

    private void ShowEffect()
    {
        if (effectGo == null)
        {
            // The load is asynchronous, so the callback can arrive after the view has closed or
            // after an instance already exists.
            AssetManager.Instance.LoadAsset<GameObject>("Effect/UI/10030.assetbundle", (obj) =>
            {
                if (obj != null)
                {
                    // Guards against a late callback adding a second effect, or attaching one to a
                    // view that is no longer open.
                    if (effectGo != null || !IsOpened)
                    {
                        return;
                    }
                    obj.name = "effect";
                    effectGo = GameObject.Instantiate(obj);
                    UtilsHelper.AddChild(go_effect.transform, effectGo.transform, true);
                    EffectDepth ef = NGUITools.AddMissingComponent<Assets.Scripts.com.game.module.effect.EffectDepth>(effectGo);
                    ef.AddLayer(sp_bg, "TopUI", true, 1, false);
                }
            });
            return;
        }
        // When an instance already exists, it is shown again instead of being loaded twice.
        effectGo.SetActive_EX(true);
    }
}
