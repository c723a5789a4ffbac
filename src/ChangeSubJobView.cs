/*
 * Shows a sub-job choice panel in one of two modes, picked from the size of the skill list in
 * `SubJobSkillModel.SkillInfo`. With an empty list, three learn buttons request sub-jobs 1, 2 and
 * 3. Otherwise two change buttons are bound to the two ids other than the current `SubJobId`, and
 * each is labelled with that job's name. Every choice sends `LearnSkill` to `SubJobSkillControl`
 * and then closes the view.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class ChangeSubJobView : BaseView<ChangeSubJobView>
{
    private GameObject m_learnObj;
    private GameObject m_changeSkill;
    private Button m_learnCook;
    private Button m_learnDoctor;
    private Button m_learnAlchemy;

    private Button m_change1;
    private Button m_change2;

    /// <summary>
    /// Set by `UpdateInfo`: true when the model's skill list is empty, which is also when the learn
    /// group is the one shown.
    /// </summary>
    public bool isFirstChange = false;
	
	public override string url
	{
		get
		{
			return "UI/Role/ChangeSubJobView.assetbundle";
		}
	}
	
	public override ViewLayer layerType
	{
        get
        {
            return ViewLayer.MiddleLayer;
        }
	}

    public override ViewType viewType
    {
        get
        {
            return ViewType.NormalView;
        }
    }

    public override bool IsFullUI
    {
        get
        {
            return false;
        }
    }

    public override bool isDestroy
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
			return 426;
		} 
	}
	
	/// <summary>
	/// The two containers must be found before `UpdateInfo` runs, because it toggles them and
	/// searches inside them.
	/// </summary>
	protected override void Init() 
	{
        base.Init();
        m_learnObj = FindChild("GameObject/LearnSkill");
        m_changeSkill = FindChild("GameObject/changeSkill");

        UpdateInfo();      
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
    }

    public void UpdateInfo()
    {
        // The background sprite closes the view. Assigning with `=` replaces any earlier handler,
        // so repeated calls don't stack closures.
        this.FindInChild<Button>("GameObject/bg/diban/Sprite").onClick = (o) => { CloseView(); };



        Proto.SubjobInfoMsg_141_1 proto = Singleton<SubJobSkillModel>.Instance.SkillInfo;

        // Exactly one of the two groups is visible, chosen by whether the list is empty.
        m_learnObj.SetActive(proto.list.Count ==0);
        m_changeSkill.SetActive(proto.list.Count != 0);

        isFirstChange = proto.list.Count == 0;

        if (isFirstChange)
        {
            m_learnCook = m_learnObj.FindInChild<Button>("btn_cook");
            m_learnDoctor = m_learnObj.FindInChild<Button>("btn_doctor");
            m_learnAlchemy = m_learnObj.FindInChild<Button>("btn_Alchemy");

            m_learnCook = this.FindInChild<Button>("GameObject/LearnSkill/btn_cook");
            m_learnCook.onClick = (o) => {

				Singleton<SubJobSkillControl>.Instance.LearnSkill(1);
                CloseView();
            };

            m_learnDoctor = this.FindInChild<Button>("GameObject/LearnSkill/btn_doctor");
            m_learnDoctor.onClick = (o) => {

				Singleton<SubJobSkillControl>.Instance.LearnSkill(2);
                CloseView();
            };

            m_learnAlchemy = this.FindInChild<Button>("GameObject/LearnSkill/btn_Alchemy");
            m_learnAlchemy.onClick = (o) => {

				Singleton<SubJobSkillControl>.Instance.LearnSkill(3);
                CloseView();
            };
        }
        else
        {
			m_change1 = m_changeSkill.FindInChild<Button>("btn_1");
			m_change2 = m_changeSkill.FindInChild<Button>("btn_2");

            List<Button> btns = new List<Button>();

            btns.Add(m_change1);
            btns.Add(m_change2);

            // `count` tracks how many ids have been placed so far. Example with `SubJobId` 2: id 1
            // gets `m_change1`, id 2 is skipped, and id 3 gets `m_change2`.
            uint count = 0; 
            for (uint i = 0; i < 3; i++)
            {
                if (i + 1 == Singleton<SubJobSkillModel>.Instance.SubJobId)
                {
                    continue;
                }

                Button target = null;
                count++;
                if (count == 1)
                {
                    target = m_change1;
                }
                else
                {
                    target = m_change2;
                }

                // A fresh local on each pass, so each closure keeps its own id. Capturing `i`
                // would make every button see 3 once the loop ends.
                uint skillIndex = i+1;
                target.onClick = (o) => {

					Singleton<SubJobSkillControl>.Instance.LearnSkill(skillIndex);
                    CloseView();
                };

                target.FindInChild<UILabel>("Label").text = Singleton<SubJobSkillControl>.Instance.GetJobName(skillIndex);
            }
        }
    }
}
