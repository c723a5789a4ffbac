/*
 * Runs a three-tab skill window: a role skill tab, a skill setting tab and a subjob tab. Init
 * finds the title label, the close button and the toggles. AfterInit sends every toggle change to
 * one handler and attaches child objects to the setting view, the learn view and m_subSkillView.
 * The setting view and m_subSkillView start hidden. OpenView stores which tab to select, and
 * HandleAfterOpenView switches that tab on. Turning a tab on fires the handler, which sets the
 * title and shows only that tab's content. Destroy closes and clears all three content views.
 */
using Com.Game;
using com.game.Public.Confirm;
using com.game.cmd;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.u3d.bases.debug;
using UnityEngine;
using com.game.module.effect;

public class SkillMainView : BaseView<SkillMainView>
{
    public override string url { get { return "UI/Role/RoleSkillView.assetbundle"; } }
    public override bool isDestroy { get { return true; } }

    public override bool IsHideMainView
    {
        get { return true; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.MiddleLayer; }
    }

    public override ShowTweenType isShowTween
    {
        get { return ShowTweenType.NORMAL; }
    }
    public override bool IsShowMoney
    {
        get { return true; }
    }

    private UILabel lab_title;
    private Button btn_close;
    private UIToggle tog_roleSkill;
    private UIToggle tog_skillSetting;
		private UIToggle tog_subjob;

    public SubJobSkillView m_subSkillView = new SubJobSkillView();

    /// <summary>
    /// HandleAfterOpenView reads this value: 162 selects the role skill tab, and any other value
    /// selects the subjob tab.
    /// </summary>
    int DefaultPanel = 162;

    /// <summary>
    /// The parameter shadows the field, so this.DefaultPanel is needed. The value is stored before
    /// base.OpenView so that HandleAfterOpenView can read it.
    /// </summary>
    public void OpenView(int DefaultPanel = 162)
    {
        this.DefaultPanel = DefaultPanel;
        base.OpenView();
    }

    protected override void Init()
    {
        base.Init();
        lab_title = FindInChild<UILabel>("lab_title");
        btn_close = FindInChild<Button>("btn_close");
        tog_roleSkill = FindInChild<UIToggle>("menu/tog_roleSkill");
        tog_skillSetting = FindInChild<UIToggle>("menu/tog_skillSetting");
        tog_subjob = FindInChild<UIToggle>("menu/tog_subjob");
    }

    protected override void AfterInit()
    {
        base.AfterInit();
        // All three toggles share this handler, which tells them apart through UIToggle.current.
        tog_roleSkill.onStateChange = tog_skillSetting.onStateChange = tog_subjob.onStateChange = OnPageToggleChangedHandler;

        // The game object is assigned before CloseView, so the close acts on the child found here.
        Singleton<RoleSkillSettingView>.Instance.gameObject = FindChild("SkillSettingView");
        Singleton<RoleSkillSettingView>.Instance.CloseView();

				m_subSkillView.buildView(FindChild("SubjobSkill"));
				m_subSkillView.Hide();

        Singleton<RoleSkillLearnView>.Instance.gameObject = FindChild("RoleSkill");

    }

    protected override void HandleAfterOpenView()
    {
				// Whether the subjob tab is shown depends on
				// OpenLevelLimitManager.CheckOpenState(414, false), and this is checked again on
				// every open.
				tog_subjob.SetActive(OpenLevelLimitManager.CheckOpenState(414, false));
        base.HandleAfterOpenView();

        // Setting a toggle's value fires OnPageToggleChangedHandler through onStateChange, which
        // shows that tab's content.
        if (DefaultPanel == 162)
        {
            tog_roleSkill.value = true;
        }

        else
        {
            tog_subjob.value = true;
        }
    }

    void OnPageToggleChangedHandler(bool state)
    {
        // Only the toggle being switched on is handled, so the toggle that switches off makes no
        // change.
        if (state)
        {
            if (tog_subjob == UIToggle.current)
            {
                lab_title.text = LanguageManager.GetWord("RoleSkillView_Title_SubJob");
                m_subSkillView.Show();
                Singleton<SubJobSkillControl>.Instance.GetSubJobInfo(1);
                Singleton<RoleSkillLearnView>.Instance.CloseView();
                Singleton<RoleSkillSettingView>.Instance.CloseView();
            }

            else if (tog_skillSetting == UIToggle.current)
            {
                lab_title.text = LanguageManager.GetWord("RoleSkillView_Title_SkillSetting");
                // This branch opens no view itself. It calls GetMySkillInfo(2), closes the learn
                // view and hides m_subSkillView.
                Singleton<RoleSkillViewControl>.Instance.GetMySkillInfo(2);
                Singleton<RoleSkillLearnView>.Instance.CloseView();
                m_subSkillView.Hide();
            }
            else if (tog_roleSkill == UIToggle.current)
            {
                lab_title.text = LanguageManager.GetWord("RoleSkillView_Title_Skill");

                Singleton<RoleSkillSettingView>.Instance.CloseView();

                Singleton<RoleSkillLearnView>.Instance.OpenView();

                m_subSkillView.Hide();
            }

        }
    }

    public override void Destroy()
    {
        // Each child view is closed or hidden here, and the learn view and m_subSkillView are also
        // cleared.
        HandleBeforeCloseView();
        Singleton<RoleSkillSettingView>.Instance.CloseView();
        Singleton<RoleSkillLearnView>.Instance.CloseView();
        Singleton<RoleSkillLearnView>.Instance.Clear();
        m_subSkillView.Clear();
        m_subSkillView.Hide();
    }
}
