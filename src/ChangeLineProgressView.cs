/*
 * Progress bar shown while the player switches lines. It fills over time, and when full it runs
 * the callback passed to InitOpenView and then closes. If the local player leaves the Idle state
 * while it fills, the view closes and the slider is reset.
 */
using UnityEngine;
using com.game;
using com.game.module.test;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class ChangeLineProgressView : BaseView<ChangeLineProgressView>
{
    public override string url
    {
        get
        {
            return "UI/ChangeLine/ChangeLineProgressView.assetbundle";
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.MiddleLayer;
        }
    }
	public override bool IsShowMoney
	{
		get
		{
			return true;
		}
	}
    public override bool isDestroy
    {
        get
        {
            return true;
        }
    }

    private EventDelegate.Callback oneCallBack;
    private UISlider m_slider;
    private float m_time;

    private bool m_canMove = false;

    protected override void Init()
    {
        // The slider is looked up before base.Init runs.
        m_slider = this.FindInChild<UISlider>("slider");
        base.Init();
    }
    public override void Update()
    {
        base.Update();
        if (m_slider.value < 1)
        {
            if(AppMap.Instance.me.ActionEventController.curActionState != EntityCtrlState.Idle)
            {
                this.CloseView();
                m_slider.value = 0;
            }
            // The step is doubled, so the bar fills in half the given time: with time 1 it is full
            // after about 0.5 seconds.
            m_slider.value += Time.deltaTime / m_time * 2;
        }
        else
        {
            // The callback runs before the view closes.
            oneCallBack();
            this.CloseView();
        }
    }
    /// <summary>
    /// time must be non-zero, because it divides the per-frame step.
    /// </summary>
    public void InitOpenView(EventDelegate.Callback oneCallBack, float time,bool canMove = false)
    {
        m_canMove = canMove;
        m_time = time;
        this.oneCallBack = oneCallBack;
        OpenView();
    }
    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        // Resetting to 0 on every open starts the fill over, even if the previous run ended full.
        m_slider.value = 0;
    }
}
