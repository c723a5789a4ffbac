/*
 * Hosts the two YuLing tabs and switches between them with two toggles, building YuLingRLView from
 * the "ronglian" child and YuLingDZView from the "dazao" child in Init. While the window is open
 * it listens to YuLingModel and DevilsTowerMode events and routes each numeric code to the
 * matching subview refresh. RegisterUpdateHandler and CancelUpdateHandler add and remove the same
 * three handlers. InitOpenView records which tab to start on, and HandleAfterOpenView selects that
 * tab once the window is open and then sets the tab red points.
 */
using Assets.Scripts.com.game.module.DevilsTower;
using UnityEngine;
using com.game.module.test;
using Proto;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class YuLingView : BaseView<YuLingView>
{

    private UIToggle m_dazao;
    private UIToggle m_ronglian;
    private GameObject m_rlRedPoint;
    private GameObject m_dzRedPoint;

    /// <summary>
    /// Both subviews are created with the window and share its lifetime; Init attaches them to
    /// their child objects.
    /// </summary>
    public YuLingRLView m_rongLianView = new YuLingRLView();
    public YuLingDZView m_daZaoView = new YuLingDZView();

    /// <summary>
    /// 437 selects the dazao tab on open; any other value selects the ronglian tab.
    /// </summary>
    public int UI_OPEN_TYPE = 437;

    public override string url
    {
        get
        {
            return "UI/YuLingView/YuLingView.assetbundle";
        }
    }

    public override ShowTweenType isShowTween
    {
        get { return ShowTweenType.NORMAL; }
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
            return true;
        }
    }

    public override bool IsShowMoney
    {
        get
        {
            return true;
        }
    }

    public override int panelID
    {
        get
        {
            return 437;
        }
    }

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        Singleton<DevilsTowerMode>.Instance.dataUpdated += DataUpdate1;
        Singleton<YuLingModel>.Instance.dataUpdated += DataUpdate;
        Singleton<YuLingModel>.Instance.dataUpdatedWithParam += DataUpdateWithParam;
    }

    /// <summary>
    /// The type of param depends on code: 9 and 6 carry an ElemSoulInlayMsg_148_5, while 4 and 5
    /// carry a boxed uint. A mismatch throws InvalidCastException, and unknown codes are ignored.
    /// </summary>
    private void DataUpdateWithParam(object sender, int code, object param)
    {
        switch (code)
        {
            case 9://洗练锁定处理
                {
                    ElemSoulInlayMsg_148_5 data = (ElemSoulInlayMsg_148_5)param;
                    m_daZaoView.UpdateLeftBalls(data);
                    m_daZaoView.UpdateCenterInfo();
                }
                break;
            case 6://洗练初始化云灵
                {
                    ElemSoulInlayMsg_148_5 data = (ElemSoulInlayMsg_148_5)param;
                    // Same message type as code 9, but passed with false as the second argument
                    // and without the centre refresh.
                    m_daZaoView.UpdateLeftBalls(data, false);
                }
                break;
            case 4://云灵标签页内材料替换处理
                {
                    uint id = (uint)param;
                    m_daZaoView.UpdateLZInlay(id);
                }
                break;
            case 5://点击魂石处理
                 {
                    uint id = (uint)param;
                    m_daZaoView.SetTogInfo(id);
                    m_daZaoView.UpdateCenterInfo();
                    m_daZaoView.UpdatePromoteState();
                     // This red point is set directly, without the canUpdateRedPoint check that
                     // UpdateTogRedPoint applies.
                     m_dzRedPoint.SetActive(Singleton<YuLingModel>.Instance.CheckDZTogRedPoint());
                    m_daZaoView.UpdateAttribute();
                }
                break;
        }
    }

    private void DataUpdate1(object sender, int code)
    {
        // Only code 1 from DevilsTowerMode is handled; it refreshes which balls are open on the
        // dazao tab.
        if (code == 1)
        {
            m_daZaoView.UpdateBallOpenState();
        }
    }

    private void DataUpdate(object sender, int code)
    {
        switch (code)
        {
           
            case 1://更新灵力
                {
                    m_rongLianView.UpdateOwenrLingLi();
                    UpdateTogRedPoint();
                }
                break;
            case 2://更新魂图界面信息
                {
                    // Called with the default true, so a level change plays the upgrade effect.
                    m_rongLianView.UpdateLvlInfo();
                    UpdateTogRedPoint();
                }
                break;
            case 4://当前页签处理
                {
                    m_daZaoView.SetTogInfo();
                    UpdateTogRedPoint();
                    m_daZaoView.UpdateAttribute();
                }
                break;
            case 8://使用道具更新数据
                {
                    // The bag refresh after item use happens only while the model allows red point
                    // updates.
                    if (Singleton<YuLingModel>.Instance.canUpdateRedPoint)
                    {
                        m_daZaoView.UpdateBagInfo(Singleton<YuLingModel>.Instance.m_TogType);
                    }
                }
                break;
            case 9://更新右边背包物品
                {
                    m_daZaoView.UpdateBagInfo(Singleton<YuLingModel>.Instance.m_TogType);
                    m_daZaoView.SetTogInfo();
                }
                break;
            case 10://云灵材料替换
                {
                    m_daZaoView.UpdateBagInfo(Singleton<YuLingModel>.Instance.m_TogType);
                    m_daZaoView.UpdateAttribute();
                    // After a material swap the dazao red point is cleared unconditionally.
                    m_dzRedPoint.SetActive(false);
                    m_daZaoView.ClosePromoteState();
                }
                break;
        }
    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
        Singleton<DevilsTowerMode>.Instance.dataUpdated -= DataUpdate1;
        Singleton<YuLingModel>.Instance.dataUpdated -= DataUpdate;
        Singleton<YuLingModel>.Instance.dataUpdatedWithParam -= DataUpdateWithParam;
    }

    protected override void Init()
    {
        base.Init();
        m_dazao = FindInChild<UIToggle>("tog/tog_dazao");
        m_ronglian = FindInChild<UIToggle>("tog/tog_ronglian");
        // One handler serves both toggles and tells them apart by the name of UIToggle.current.
        m_dazao.onStateChange = m_ronglian.onStateChange = OnTogStateChange;
        m_rongLianView.buildView(FindChild("ronglian"));
        // Both subviews start hidden until a toggle turns on.
        m_rongLianView.Hide();
        m_daZaoView.buildView(FindChild("dazao"));
        m_daZaoView.Hide();
        FindInChild<Button>("btn_close").onClick = delegate(GameObject o) { CloseView(); };
        m_rlRedPoint = FindChild("tog/tog_ronglian/hhhd");
        m_rlRedPoint.SetActive(false);
        m_dzRedPoint = FindChild("tog/tog_dazao/hhhd");
        m_dzRedPoint.SetActive(false);
    }

    private void UpdateTogRedPoint()
    {
        // While the model disallows updates, both red points keep their current state.
        if (!Singleton<YuLingModel>.Instance.canUpdateRedPoint)
        {
            return;
        }
        m_dzRedPoint.SetActive(Singleton<YuLingModel>.Instance.CheckDZTogRedPoint());
        m_rlRedPoint.SetActive(Singleton<YuLingModel>.Instance.CheckRLTogRedPoint());
    }

    private void OnTogStateChange(bool state)
    {
        // Only a toggle turning on acts; the one turning off is ignored.
        if (state)
        {
            if (UIToggle.current.name == "tog_dazao")
            {
                m_daZaoView.Show();
                m_rongLianView.Hide();
            }
            else
            {
                m_daZaoView.Hide();
                m_rongLianView.Show();
            }
        }
    }
    

   public void InitOpenView(int openType = 437)
    {
        // All other views are closed before the open type is stored and the window opened, and
        // HandleAfterOpenView reads UI_OPEN_TYPE afterwards.
        ViewManager.CloseAllView();
        UI_OPEN_TYPE = openType;
        OpenView();
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        if (UI_OPEN_TYPE == 437)
        {
            m_dazao.value = true;
        }
        else
        {
            m_ronglian.value = true;
        }
        UpdateTogRedPoint();
    }
}
