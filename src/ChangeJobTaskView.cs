/*
 * Shows the job-change tiers of the player's job as numbered toggles. For the selected tier it
 * shows the names, head icons, attribute bonuses and skill icons, and it shows the current
 * job-change task on the right. Init caches the child widgets and hides the templates that are
 * cloned later. HandleAfterOpenView then reads the stage and task from ChangeJobTaskModel, marks
 * the active stage, builds the tier toggles and clones the player model. Tier and stage toggles
 * are named "1", "2", and so on, so their handlers get back the 1-based tier or stage by parsing
 * the name of UIToggle.current's object.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using UnityEngine;
using com.game.module.test;
using com.game.vo;
using com.game.Public.Message;
using com.game.module.Task;
using Assets.Scripts.com.game.module.Task;
using Assets.Scripts.com.game.consts;
using PCustomDataType;
using com.u3d.bases.display.character;
using com.u3d.bases.consts;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class ChangeJobTaskView : BaseView<ChangeJobTaskView>
{
    private UIGrid m_togGrid;
    private UIGrid m_skillGrid;


    private GameObject m_togPrefab;
    private GameObject m_skillPrefab;
    private UIToggle[] m_uiToggle;
    private GameObject[] m_attributes;
    /// <summary>
    /// The "doing" marker under each stage tag, in child order, so element i belongs to stage i+1.
    /// </summary>
    private GameObject[] m_taskDoings;

    private UISprite m_iconCur;
    private UISprite m_iconNext;

    private UILabel m_curJobName;
    private UILabel m_nextJobName;
    private UILabel m_btnTaskDesc;

    /// <summary>
    /// The 1-based stage last chosen on a stage toggle, used as an index into the SysJob string1
    /// and string2 arrays.
    /// </summary>
    private uint m_stage;
    /// <summary>
    /// The tier being shown. InitTog first sets it to the toggle count, and UpdateJobInfo replaces
    /// it with the chosen tier; zero makes UpdateTaskStage and UpdateCurTask return early.
    /// </summary>
    private uint m_changeLvl;

    private Button m_taskBtn;
    private UIToggle[] m_stageTog;

    private UILabel m_taskTitle;
    private UILabel m_taskDesc;
    private UILabel m_taskName;
    private UILabel m_taskContent;
    private GameObject m_modelParent;
    private GameObject m_taskObj;
    private GameObject m_succObj;

    /// <summary>
    /// Clones of m_skillPrefab that are kept across tier switches, so SetSkillIcon reuses them
    /// instead of rebuilding.
    /// </summary>
    private List<GameObject> m_skillPrefabs = new List<GameObject>();
    /// <summary>
    /// The stage from ChangeJobTaskModel.GetTaskStage, refreshed in both OpenView and
    /// HandleAfterOpenView.
    /// </summary>
    private uint m_curStage = 0;
    private SpinWithMouse spin;
    #region override function

    public override string url
    {
        get { return "UI/ChangeJob/ChangeJobTaskView.assetbundle"; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.MiddleLayer; }
    }

    public override ViewType viewType
    {
        get { return ViewType.NormalView; }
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

    protected override void Init()
    {
        base.Init();
        m_togGrid = this.FindInChild<UIGrid>("Grid");
        m_togPrefab = FindChild("Grid/item");

        m_iconCur = this.FindInChild<UISprite>("left/head_icon/icon_job/head_icon");
        m_iconNext = this.FindInChild<UISprite>("left/head_icon/icon_job_next/head_icon");
        // The template stays hidden so that only the clones made in InitTog appear in the grid.
        m_togPrefab.SetActive(false);

        GameObject attrGird = FindChild("left/attr/attr");
        m_attributes = new GameObject[attrGird.transform.childCount];

        m_curJobName = this.FindInChild<UILabel>("left/head_icon/icon_job/job_name_bg/name");
        m_nextJobName = this.FindInChild<UILabel>("left/head_icon/icon_job_next/job_name_bg/name");

        m_taskBtn = this.FindInChild<Button>("right/task/btn_submit");
        
        this.FindInChild<Button>("btn_close").onClick = (GameObject o) =>
            {
                CloseView();
            };

        m_skillGrid = this.FindInChild<UIGrid>("left/skill/scrollview/grid");
        // The grid's first child is the skill template; hiding it leaves only the clones from
        // SetSkillIcon visible.
        m_skillPrefab = m_skillGrid.transform.GetChild(0).gameObject;
        m_skillPrefab.SetActive(false);

        m_taskTitle = this.FindInChild<UILabel>("right/task_bg/task_name");
        m_taskDesc = this.FindInChild<UILabel>("right/task_bg/task_content");
        m_taskName = this.FindInChild<UILabel>("right/task/task_name");
        m_taskContent = this.FindInChild<UILabel>("right/task/content");
        m_btnTaskDesc = NGUITools.FindInChild<UILabel>(m_taskBtn.gameObject, "label");

        // Runs the model's current task through TaskUtil and then closes this view.
        m_taskBtn.onClick = (GameObject o) =>
            {
                TaskUtil.DoTask(Singleton<ChangeJobTaskModel>.Instance.CurTaskVo);
                CloseView();
            };
        spin = this.FindInChild<SpinWithMouse>("center/model");

        m_modelParent = FindChild("center/model");
        m_taskObj = FindChild("right/task");
        m_succObj = FindChild("right/succ");

        GameObject tagGrid = FindChild("right/tag");
        m_taskDoings = new GameObject[tagGrid.transform.childCount];
        // Every tag child is expected to have a "doing" child; the array is indexed by child
        // position.
        for (uint i = 0; i < tagGrid.transform.childCount; i++)
        {
            m_taskDoings[i] = NGUITools.FindChild(tagGrid.transform.GetChild((int)i).gameObject, "doing");
            
        }


        for (int i = 0; i < attrGird.transform.childCount; i++)
        {
            m_attributes[i] = attrGird.transform.GetChild(i).gameObject;
        }
    }

    #region 数据设置

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        
        // Must be set before InitTog, because InitStageTog reads m_curStage to choose which stage
        // toggle starts on.
        m_curStage = Singleton<ChangeJobTaskModel>.Instance.GetTaskStage();

        // The title is the stage name, five spaces, then the task's configured name.
        m_taskName.text = Singleton<ChangeJobTaskModel>.Instance.GetStageName(
            Singleton<ChangeJobTaskModel>.Instance.GetTaskStage())
            + "     "
            + Singleton<ChangeJobTaskModel>.Instance.CurTaskVo.SysTaskVo.name;
        Singleton<TaskNavigator>.Instance.SetTaskText(TaskUtil.GetTaskDescribe(Singleton<ChangeJobTaskModel>.Instance.CurTaskVo), m_taskContent, Singleton<ChangeJobTaskModel>.Instance.CurTaskVo.type);

        SetTaskDoingIcon(m_curStage);

        InitTog();

        SetModel();
    }

    public override void OpenView()
    {
        m_curStage = Singleton<ChangeJobTaskModel>.Instance.GetTaskStage();
        // Opening is refused with an error message, and base.OpenView is not called, when the
        // stage comes back as 999 unless _changJobLevel is 1.
        if (MeVo.instance._changJobLevel != 1 && m_curStage == 999)
        {
            ErrorCodeManager.ShowError("没有获得转职任务，请稍后再试");
            return;
        }
        base.OpenView();
       
    }

    protected override void HandleBeforeCloseView()
    {

    }
    #endregion

    /// <summary>
    /// Wires every child of right/tag as a stage toggle, naming it by its 1-based position so
    /// OnStageTogChange can parse the stage back. A stage is switched on only when it lies in
    /// 1..child count; for example, stage 2 turns on the second child, while 0 or 999 leaves all of
    /// them off.
    /// </summary>
    private void InitStageTog()
    {
        GameObject tagGrid = FindChild("right/tag");

        m_stageTog = new UIToggle[tagGrid.transform.childCount];

        for (uint index = 0; index < tagGrid.transform.childCount; index++)
        {
            m_stageTog[index] = tagGrid.transform.GetChild((int)index).GetComponent<UIToggle>();
            m_stageTog[index].name = (index + 1).ToString();
            m_stageTog[index].onStateChange = OnStageTogChange;
        }
        
        if (m_curStage >= 1 && m_curStage <= m_stageTog.Length)
        {
            m_stageTog[m_curStage-1].value = true;
        }
    }

    /// <summary>
    /// Shows only the marker whose 1-based position equals index. For example, index 3 lights
    /// element 2, while 0 or any value past the count hides every marker.
    /// </summary>
    private void SetTaskDoingIcon(uint index)
    {
        for (int i = 0; i < m_taskDoings.Length;i++)
        {
            m_taskDoings[i].SetActive((i+1)==index);
        }
    }

    private void OnStageTogChange(bool state)
    {
        if (state)
        {
            // Relies on the 1-based naming set in InitStageTog.
            uint index = uint.Parse(UIToggle.current.gameObject.name);
            UpdateTaskStage(index);
        }
    }

    /// <summary>
    /// Picks which SysJob rows of the player's job become tier toggles. When the job has at least
    /// _changJobLevel+1 rows, only rows with lvl up to _changJobLevel+1 are kept; for example, rows
    /// at lvl 1, 2 and 3 with _changJobLevel 1 keep lvl 1 and 2, giving two toggles. Otherwise
    /// every row of the job is kept.
    /// </summary>
    private void InitTog()
    {
        List<SysJob> jobList = null;

        if (BaseDataMgr.instance.GetDataListByType<SysJob>().FindAll(g => g.job == MeVo.instance.job).Count >= MeVo.instance._changJobLevel + 1)
        {
          jobList = BaseDataMgr.instance.GetDataListByType<SysJob>().FindAll(
            g => g.job == MeVo.instance.job &&
                (MeVo.instance._changJobLevel + 1) >= g.lvl);
        }
        else
        {
            jobList = BaseDataMgr.instance.GetDataListByType<SysJob>().FindAll(
            g => g.job == MeVo.instance.job);
        }
        m_changeLvl = (uint)jobList.Count;
        m_uiToggle = new UIToggle[jobList.Count];
        for (int i = 0; i < jobList.Count; i++)
        {
            GameObject obj = NGUITools.AddChild(m_togGrid.gameObject, m_togPrefab);
            obj.SetActive(true);
            // Each clone is named by its 1-based position, which TogChange parses back into the
            // tier.
            obj.name = (i+1).ToString();
            NGUITools.FindInChild<UILabel>(obj, "name").text = (i+1).ToString() + "转";
            m_uiToggle[i] = obj.GetComponent<UIToggle>();
            m_uiToggle[i].onStateChange = TogChange;
            // Only the last, highest tier is switched on; after that the stage toggles are wired
            // and UpdateCurTask runs.
            if (i == jobList.Count - 1)
            {
                m_uiToggle[i].value = true;
                InitStageTog();
                UpdateCurTask();
            }
        }
        m_togGrid.Reposition();
    }

    private void TogChange(bool state)
    {
        if (state)
        {
            uint level = uint.Parse(UIToggle.current.gameObject.name);
            UpdateJobInfo(level);
        }
    }

    /// <summary>
    /// Shows the success panel when the player's _changJobLevel has reached this tier, and the task
    /// panel otherwise. The row with lvl level-1 gives the left name, and the row with lvl level
    /// gives the right name, the attributes and the skills.
    /// </summary>
    private void UpdateJobInfo(uint level)
    {
        m_changeLvl = level;
        SysJob curJobData = null;
        SysJob nextJobData = null;
        m_succObj.SetActive(MeVo.instance._changJobLevel >= level);
        m_taskObj.SetActive(MeVo.instance._changJobLevel < level);
        // The guard keeps level-1 from wrapping around as a uint when level is 0.
        if (level != 0)
        { 
            curJobData = BaseDataMgr.instance.GetDataListByType<SysJob>().Find(
            g => g.job == MeVo.instance.job &&
                (m_changeLvl - 1) == g.lvl);
        }
        // A row with lvl equal to level must exist for the job, because its name, attribute and
        // skill_show are read with no null check.
        nextJobData = BaseDataMgr.instance.GetDataListByType<SysJob>().Find(
            g => g.job == MeVo.instance.job &&
                m_changeLvl == g.lvl);
        m_nextJobName.text = nextJobData.name;

        if (curJobData == null)
        {
            // When there is no previous-tier row, the model supplies the current job name.
            m_curJobName.text = Singleton<ChangeJobTaskModel>.Instance.GetJobName();
        }
        else
        {
            m_curJobName.text = curJobData.name;
        }
        
        uint preLvl = curJobData == null ? 0 : curJobData.lvl;

        // Both head icons use the player's current _changJobLevel, not the selected tier.
        m_iconCur.SetHeadIcon(string.Empty,
            MeVo.instance.job,
            MeVo.instance.sex,
            MeVo.instance._changJobLevel,true);

        m_iconNext.SetHeadIcon(string.Empty,
            MeVo.instance.job,
            MeVo.instance.sex,
            MeVo.instance._changJobLevel,true);

        SetJobAttr(nextJobData.attribute);
        SetSkillIcon(nextJobData.skill_show);

        UpdateCurTask();
    }

    /// <summary>
    /// Returns early while m_changeLvl is 0. The 1-based stage indexes the tier row's string1 for
    /// the title and string2 for the description; for example, stage 2 reads element 1.
    /// </summary>
    private void UpdateTaskStage(uint stage)
    {
        if (m_changeLvl == 0)
        {
            return;
        }

        m_stage = stage;
        SysJob jobData = BaseDataMgr.instance.GetDataListByType<SysJob>().Find(
            g => g.job == MeVo.instance.job &&
                m_changeLvl == g.lvl);

        m_taskTitle.text = jobData.string1[m_stage - 1];
        m_taskDesc.text = jobData.string2[m_stage - 1];
    }

    public void UpdateCurTask()
    {
        if (m_changeLvl == 0)
        {
            return;
        }
    }

    /// <summary>
    /// Turns the tier's attribute table into PKeyValue pairs and then into a name-to-value
    /// dictionary. It fills the attribute rows in dictionary order with a "+" before each value,
    /// then hides the unused trailing rows. With 5 rows and 3 entries, rows 0 to 2 are filled and
    /// the closing loop hides rows 4 and 3.
    /// </summary>
    void SetJobAttr(uint[][] attr)
    {
        List<PKeyValue> pkList = PlayerConst.GetPKeyValueBySysVo(attr);
        Dictionary<string, string> attrDic = PlayerConst.GetAttrByPKeyValue(pkList);

        uint index = 0;

        foreach (KeyValuePair<string, string> kv in attrDic)
        {
            if ((index + 1) > attrDic.Count)
            {
                m_attributes[index].SetActive(false);
                continue;
            }
            else
            {
                m_attributes[index].SetActive(true);
            }

            NGUITools.FindInChild<UILabel>(m_attributes[index].gameObject, "name").text = kv.Key;
            NGUITools.FindInChild<UILabel>(m_attributes[index].gameObject, "num").text = "+"+kv.Value;
            index++;
        }

        if (m_attributes.Length > attrDic.Keys.Count)
        {
            int cnt = m_attributes.Length - attrDic.Keys.Count;

            for (int i = 0; i < cnt; i++)
            {
                m_attributes[m_attributes.Length - i - 1].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Clones the local player's display under m_modelParent at y -120, linked to the spin
    /// component so it can be rotated, and plays its show animation.
    /// </summary>
    private void SetModel()
    {
        PlayerVo playerVo = new PlayerVo();

        var item = DisplayCreater.CloneMe(m_modelParent.transform,
            new Vector3(0, -120, 0),
            spin, 150, 125, -1, 345,null);

        item.PlayShowAnimation();
    }

    /// <summary>
    /// Reuses the clones in m_skillPrefabs across calls. With more clones than skills, the first
    /// skills.Length clones get icons and the rest are hidden; for example, 4 clones and 2 skills
    /// leave clones 2 and 3 hidden. Otherwise existing clones are reused and the extra ones are
    /// cloned from the template and added to the pool; for example, 1 clone and 3 skills adds two
    /// more.
    /// </summary>
    private void SetSkillIcon(uint[] skills)
    {
        if (m_skillPrefabs.Count > skills.Length)
        {
            GameObject tempObj = null;

            for (int i = 0; i < m_skillPrefabs.Count; i++)
            {
                tempObj = m_skillPrefabs[i];
                tempObj.SetActive(i < skills.Length);
                if (i < skills.Length)
                {
                    NGUITools.FindInChild<UISprite>(tempObj, "icon").SetSkillIcon(BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((skills[i])).icon);
                }
            }
        }
        else
        {
            GameObject tempObj = null;

            for (int i = 0; i < skills.Length; i++)
            {  
                if (i < m_skillPrefabs.Count)
                {
                    tempObj = m_skillPrefabs[i];
                }
                else
                {
                    tempObj = NGUITools.AddChild(m_skillGrid.gameObject, m_skillPrefab);
                    m_skillPrefabs.Add(tempObj);
                }
                tempObj.SetActive(true);
                NGUITools.FindInChild<UISprite>(tempObj, "icon").SetSkillIcon(BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((skills[i])).icon);
                tempObj.SetActive(i<m_skillPrefabs.Count);
            }
        }

        // Reposition lays the grid out at once, and repositionNow also asks UIGrid to lay it out
        // again on its next update.
        m_skillGrid.Reposition();

        m_skillGrid.repositionNow = true;
    }
    #endregion
}
