/*
 * Hosts the sub-job production window. The window switches between a random-making panel, an
 * assigned-making panel for cooks and doctors, and an equipment-making panel for any other skill;
 * all three are built once in Init from child objects and start hidden. InitOpenView must store
 * the SubSkillItem before opening, because opening, every refresh and closing read it. Picking the
 * random toggle shows its panel at once. Picking the assign toggle first asks SubJobSkillControl
 * for sub-job info, and the reply returns through SubJobSkillMakeModel as an event that DataUpdate
 * turns into a refresh. Production results arrive the same way and update the item's skill
 * experience, which is handed to SkillMainView when the window closes.
 */
using com.game.module.test;
using UnityEngine;
using com.game;
using com.game.Public.Message;
using com.game.manager;
using com.game.vo;
using PCustomDataType;
using Proto;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class SubJobMakeView : BaseView<SubJobMakeView>
{
    public enum ToggleType
    {
        Random = 1,
        Assign = 2,
        Assign_Equip = 3
    }

    private SubSkilType m_jobType;

    ToggleType m_togType;
    
    UIToggle m_randomMakeTog;

    UIToggle m_assignMakeTog;

    /// <summary>
    /// Whichever toggle was last switched on; OpenWitchView chooses the panel from it, so it must
    /// be set before that call.
    /// </summary>
    UIToggle m_curTog;

    /// <summary>
    /// Item passed to InitOpenView; it is null until then, and the panels, DataUpdate and the close
    /// handler all dereference it.
    /// </summary>
    SubSkillItem m_curItem;

    public SubSkillRadomMakeView m_randomView = new SubSkillRadomMakeView();
    public SubSkillAssignMakeView m_assignView = new SubSkillAssignMakeView();
    public SubSkillEquipMakeView m_assign_equipView = new SubSkillEquipMakeView();

	public override void CloseView()
	{
		base.CloseView();
	}

    public override string url
    {
        get
        {
            return "UI/Role/SubSkilMakeView.assetbundle";
        }
    }

    public override bool isDestroy
    {
        get
        {
            return true;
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
        get { return true; }
    }

    protected override void Init()
    {
        base.Init();
        m_randomView.buildView(FindChild("random_skill"));
        m_randomView.Hide();
        m_assignView.buildView(FindChild("assgin_made"));
        m_assignView.Hide();
        m_assign_equipView.buildView(FindChild("assgin_made_equip"));
        m_assign_equipView.Hide();
        m_randomMakeTog = FindInChild<UIToggle>("menu/random_tog");
        m_assignMakeTog = FindInChild<UIToggle>("menu/assign_tog");
        // Both toggles share one handler, which tells them apart through UIToggle.current.
        m_randomMakeTog.onStateChange = m_assignMakeTog.onStateChange = OnTogStateChange;
        FindInChild<Button>("btn_close").onClick = (GameObject o) =>
        {
            CloseView();
        };
        // When the window sits at a world x of zero, its local position is moved 18 units to the
        // left.
        if (transform.position.x == 0)
        {
            transform.localPosition -= new Vector3(18, 0, 0);
        }
    }

    void OnTogStateChange(bool state)
    {
        if (state)
        {
            if (UIToggle.current == m_assignMakeTog)
            {
                m_curTog = m_assignMakeTog;
                // Does not show a panel yet: type 2 makes the reply load the fixed product list,
                // and the resulting UpdateMyFixedSkillListRes event then calls OpenWitchView.
                Singleton<SubJobSkillControl>.Instance.GetSubJobInfo(2);
            }
            else if (UIToggle.current == m_randomMakeTog)
            {
                m_curTog = m_randomMakeTog;
                OpenWitchView();
            }
        }

    }

    /// <summary>
    /// Shows one of the three panels and hides the others, and changes nothing if m_curTog matches
    /// neither toggle. Under the assign toggle, Cook and Doctor get the assigned panel and any
    /// other skill type gets the equipment panel.
    /// </summary>
    public void OpenWitchView()
    {
        //根据刷新显示制作跟随界面
        //随机制作
        if (m_curTog == m_randomMakeTog)
        {
            m_randomView.InitShow(m_curItem);
            m_assignView.Hide();
            m_assign_equipView.Hide();
        }
        //定点制作
        else if (m_curTog == m_assignMakeTog)
        {
            //厨师 医生
            if (m_curItem.m_skillType == SubSkilType.Cook || m_curItem.m_skillType == SubSkilType.Doctor)
            {
                m_randomView.Hide();
                m_assignView.InitShow(m_curItem);
                m_assign_equipView.Hide();
            }
            else//锻造师
            {
                m_randomView.Hide();
                m_assignView.Hide();
                m_assign_equipView.InitShow(m_curItem);
            }
        }
    }

    /// <summary>
    /// Entry point for opening: the item is stored first because OpenView leads to
    /// HandleAfterOpenView, which reads it.
    /// </summary>
    public void InitOpenView(SubSkillItem item)
    {
        m_curItem = item;
        OpenView();
    }

    //监听数据
    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        // Subscribed here and removed in CancelUpdateHandler, so model events reach DataUpdate
        // only between those two calls.
        Singleton<SubJobSkillMakeModel>.Instance.dataUpdatedWithParam += DataUpdate;
    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
        Singleton<SubJobSkillMakeModel>.Instance.dataUpdatedWithParam -= DataUpdate;
    }

    /// <summary>
    /// Each event code carries a different payload: a boxed uint experience for fixed products, the
    /// whole random product message for random ones, and nothing for the fixed product list.
    /// </summary>
    void DataUpdate(object sender, int code, object param)
    {
        switch (code)
        {
            case SubJobSkillMakeModel.UpdateMyFixedProductRes:
                // The cast holds because SubJobSkillMakeModel.UpdateMyFixedProduct passes
                // msg.skillExp, a uint, as the parameter.
                m_curItem.m_jobSkill.exp = (uint)param;
                OpenWitchView();
                break;
            case SubJobSkillMakeModel.UpdateMyRandomProductRes:
                SubjobRandomProductMsg_141_4 msg = (SubjobRandomProductMsg_141_4)param;
                m_curItem.m_jobSkill.exp = msg.skillExp;
                OpenWitchView();
                break;
            case SubJobSkillMakeModel.UpdateMyFixedSkillListRes:
                // Selects the assign toggle and redraws, so the assigned panel appears once the
                // product list has arrived.
                m_assignMakeTog.value = true;
                OpenWitchView();
                break;
            default:
                break;
        }
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        // IronSmith hides both toggles and goes straight to the equipment panel, since m_curTog
        // becomes the assign toggle and the skill type is neither Cook nor Doctor.
        if (m_curItem.m_skillType == SubSkilType.IronSmith)
        {
            m_assignMakeTog.value = true;
            m_randomMakeTog.gameObject.SetActive(false);
            m_assignMakeTog.gameObject.SetActive(false);
            m_curTog = m_assignMakeTog;
            OpenWitchView();
            return;
        }
        m_randomMakeTog.gameObject.SetActive(true);
        m_assignMakeTog.gameObject.SetActive(true);
        // Any other skill type shows both toggles and starts on the random toggle.
        m_randomMakeTog.value = true;        
    }

    public override void Update()
    {
        base.Update();
        // Only the random panel receives per-frame updates.
        m_randomView.Update();
    }

    /// <summary>
    /// Before closing, passes the item's current skill experience, as updated by production
    /// results, to SkillMainView's sub-skill view.
    /// </summary>
    protected override void HandleBeforeCloseView()
    {        
        base.HandleBeforeCloseView();
        //关闭制造界面开始刷新技能数据
        Singleton<SkillMainView>.Instance.m_subSkillView.UpdateExp(m_curItem.m_jobSkill.exp);
    }
}
