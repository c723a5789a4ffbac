/*
 * Carnival activity window: day toggles, a task list for the selected day, a row of star score
 * rewards and a spinning 3D reward model. It reads everything from the CarnivalModel singleton, so
 * Init needs msg146_1 to be set already, which UpdateCarnivalInfo does before opening the view.
 * Model events come back through dataUpdated to refresh one task list, one reward item or the day
 * markers. A day toggle's index becomes an activity day as index + 1 + (curStage - 1) * 7, and
 * that mapping is reversed when a day has to be located. CarnivalTaskItem and
 * CarnivalScoreRewardItem bind one cloned prefab entry each to config and server data.
 */
using Assets.Scripts.com.game.consts;
using com.game.data;
using com.game.manager;
using PCustomDataType;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.game.Public.Message;
using Proto;
using XLua;

[Hotfix(Flag = HotfixFlag.Stateless)]
public class CarnivalView : BaseView<CarnivalView>
{
    public override string url
    {
        get
        {
            return "UI/Carnival/CarnivalView.assetbundle";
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

    GameObject m_daysPrefab;
    GameObject m_rewardPrefab;
    GameObject m_taskPrefab;

    UIGrid m_daysGrid;
    UIGrid m_rewardGrid;
    UIGrid m_taskGrid;


    UILabel m_activiteTime;

    UILabel myScore;
    UIScrollView m_taskScrollview;
    private SpinWithMouse m_spin;

    List<CarnivalTaskItem> taskItems = new List<CarnivalTaskItem>();
    List<CarnivalScoreRewardItem> scoreRewardItems = new List<CarnivalScoreRewardItem>();
    private List<GameObject> goList = new List<GameObject>();
    /// <summary>
    /// Time of the last countdown refresh; Update rewrites the end-time label at most once per
    /// second.
    /// </summary>
    private float timer = 1f;
    GameObject m_modelParent;
    public override bool isDestroy
    {
        get
        {
            return true;
        }
    }

    #region 初始化

    protected override void Init()
    {
        base.Init();
        // The first child of each grid is kept as the template for cloned entries and deactivated.
        m_daysPrefab = FindChild("right/daysTog/0");
        m_daysPrefab.SetActive(false);
        m_daysGrid = FindInChild<UIGrid>("right/daysTog");

        m_taskGrid = FindInChild<UIGrid>("right/task/scrollview/grid");
        m_taskPrefab = m_taskGrid.transform.GetChild(0).gameObject;
        m_taskPrefab.SetActive(false);

        m_rewardGrid = FindInChild<UIGrid>("right/score/grid");
        m_rewardPrefab = m_rewardGrid.transform.GetChild(0).gameObject;
        m_rewardPrefab.SetActive(false);

        m_taskScrollview = FindInChild<UIScrollView>("right/task/scrollview");


        FindInChild<Button>("btn_close").onClick = o =>
        {
            CloseView();
        };
        m_modelParent = FindChild("left/model");
        m_spin = m_modelParent.GetComponent<SpinWithMouse>();
        m_activiteTime = FindInChild<UILabel>("left/endTime/endtime");
        myScore = FindInChild<UILabel>("right/score/my_score");
        // The grids, scroll view and score label are found before these calls, which fill entries
        // and select a day.
        InitDaysToggles();
        InitRewardToggles();
        InitRewardModel();
        // Runs after InitRewardToggles so the freshly built reward items get the current score.
        UpdateMyScore(Singleton<CarnivalModel>.Instance.msg146_1.star);
        transform.localPosition = new Vector3(-27.68f, 0, 0);
    }
    #endregion

    #region 更新数据

    public override void RegisterUpdateHandler()
    {
        CarnivalModel.Instance.dataUpdated += DataUpdatedWithParam;
    }

    public override void CancelUpdateHandler()
    {
        CarnivalModel.Instance.dataUpdated -= DataUpdatedWithParam;
    }

    /// <summary>
    /// Code 2 marks the rewarded task as state 3 in the cached list, rebuilds the selected day's
    /// tasks and refreshes that toggle's red point. Example: CurTogDay 10 in stage 2 gives toggle
    /// index 10 - 1 - 7 = 2.
    /// </summary>
    private void DataUpdatedWithParam(object sender, int code)
    {
        if (code == CarnivalModel.UPDATE_CARNIVAL_TASKREWARD)
        {
            // 更新当前任务的状态
            var list = Singleton<CarnivalModel>.Instance.msg146_1.list;
            var task = list.Find(g => g.id == Singleton<CarnivalModel>.Instance.msg146_2.id);
            task.state = 3;

            UpdateTaskList(Singleton<CarnivalModel>.Instance.CurTogDay);
            CheckRedPointState(goList[(int)(Singleton<CarnivalModel>.Instance.CurTogDay - 1 - (Singleton<CarnivalModel>.Instance.curStage - 1) * 7)]);


        }
        else if (code == CarnivalModel.UPDATE_CARNIVAL_STARREWARD)
        {
            // 更新当前积分状态
            var starItem = scoreRewardItems.Find(g => g.m_carnivalReward.stars == Singleton<CarnivalModel>.Instance.msg146_3.starId);
            // The matching item is the one whose star threshold equals the claimed starId.
            starItem.UpdateCollectState();
        }
        else if (code == CarnivalModel.UPDATE_CURDAY_TASK)
        {
            // 更新当日天数的状态
            UpdateCurDayTog();
        }
    }

    public void UpdateMyScore(uint score)
    {
        // The MyStar setter can call this before Init has found the label.
        if (myScore != null)
        {
            myScore.text = score.ToString();
        }
        UpdateStarRewardState(score);
    }
    /// <summary>
    /// 更新分数奖励的状态
    /// </summary>
    /// <param name="score"></param>
    private void UpdateStarRewardState(uint score)
    {
        for (int i = 0; i < scoreRewardItems.Count; i++)
        {
            scoreRewardItems[i].UpdateScore(score);
        }
    }


    /// <summary>
    /// 设置展示的模型
    /// </summary>
    private void InitRewardModel()
    {
        var detailVo = Singleton<CarnivalModel>.Instance.GetCarnivalModel();
        if (detailVo == null) {
            return;
        }
        Singleton<CarnivalModel>.Instance.CreateModel((byte)detailVo.model_type, detailVo.model);
    }

    #endregion

    #region 触发列表
    /// <summary>
    /// 初始化触发按钮
    /// </summary>
    public void InitDaysToggles()
    {
        uint openDay = Singleton<CarnivalModel>.Instance.msg146_1.openDays;
        goList.Clear();
        // One toggle per day of a stage (Day, i.e. 7).
        goList = VoUtils.GetGameObjList(m_daysGrid, m_daysPrefab, Singleton<CarnivalModel>.Instance.Day);

        for (int i = 0; i < goList.Count; i++)
        {
            // The "active" child is shown on days not yet reached. Example: openDay 3 shows it on
            // indices 3 to 6.
            NGUITools.FindChild(goList[i], "active").SetActive(openDay <= i);

            // Example: in stage 2 the first toggle reads day 8.
            NGUITools.FindInChild<UILabel>(goList[i], "hightlight/Label").text = string.Format("第{0}天", (i + 1) + (Singleton<CarnivalModel>.Instance.curStage - 1) * 7);
            NGUITools.FindInChild<UILabel>(goList[i], "background/Label").text = string.Format("第{0}天", (i + 1) + (Singleton<CarnivalModel>.Instance.curStage - 1) * 7);

            goList[i].GetComponent<UIToggle>().onStateChange = OnDaysToggleChange;
            CheckRedPointState(goList[i]);
        }
        // Selects the toggle of the current open day. Example: openDay 9 in stage 2 selects index
        // 1.
        goList[(int)openDay - 1 - (int)(Singleton<CarnivalModel>.Instance.curStage - 1) * 7].GetComponent<UIToggle>().value = true;
    }

    public void UpdateCurDayTog()
    {
        for (int i = 0; i < m_daysGrid.transform.childCount; i++)
        {
            // Same "active" rule as InitDaysToggles, now using CurDay over every child of the day
            // grid.
            NGUITools.FindChild(m_daysGrid.transform.GetChild(i).gameObject, "active").SetActive(Singleton<CarnivalModel>.Instance.CurDay <= i);
        }
    }

    public void CheckRedPointState(GameObject toggle)
    {
        GameObject redPointGo = NGUITools.FindChild(toggle, "hhhd");
        // The toggle's name must parse as its zero-based index; the "hhhd" child is shown when
        // that day has a collectable task.
        redPointGo.SetActive(Singleton<CarnivalModel>.Instance.CheckRedPointState((uint.Parse(toggle.name) + 1 + (Singleton<CarnivalModel>.Instance.curStage - 1) *7)));
    }

    private void OnDaysToggleChange(bool state)
    {
        if (state)
        {
            // Only a toggle switching on rebuilds the list, so the deselected one does nothing.
            uint curDay = uint.Parse(UIToggle.current.name) + 1 + (Singleton<CarnivalModel>.Instance.curStage -1) * 7;
            UpdateTaskList(curDay);
            Singleton<CarnivalModel>.Instance.CurTogDay = curDay;
        }
    }

    private void UpdateTaskList(uint curDay)
    {
        var tasks = Singleton<CarnivalModel>.Instance.msg146_1.list.FindAll(g => BaseDataMgr.instance.GetDataById<SysCarnival>(g.id).days == curDay);
        // Collectable tasks (state 2) come first, then undone ones (state 1), then the rest; the
        // stable sort keeps server order within each group.
        tasks = tasks.OrderByDescending(g => g.state == 2).ThenByDescending(g => g.state == 1).ToList();
        // Local list of task entries, separate from the goList field that holds the day toggles.
        List<GameObject> goList = VoUtils.GetGameObjList(m_taskGrid, m_taskPrefab, tasks.Count);
        for (int i = 0; i < goList.Count; i++)
        {
            // A new wrapper is made for each entry on every rebuild and is not stored.
            CarnivalTaskItem item = new CarnivalTaskItem(goList[i]);
            item.InitData(BaseDataMgr.instance.GetDataById<SysCarnival>(tasks[i].id));
            item.UpdateData(tasks[i]);
        }

        m_taskScrollview.ResetPosition();
    }
    #endregion

    #region 积分物品列表

    /// <summary>
    /// 初始化 积分 列表
    /// </summary>
    private void InitRewardToggles(uint stage = 1)
    {
         scoreRewardItems.Clear();
        // Rewards are filtered by the model's curStage.
        List<SysCarnivalReward> modelVos = BaseDataMgr.instance.GetDataListByType<SysCarnivalReward>().FindAll(g => g.act == Singleton<CarnivalModel>.Instance.curStage);

        List<GameObject> goList = VoUtils.GetGameObjList(m_rewardGrid, m_rewardPrefab, modelVos.Count);

        for (int i = 0; i < goList.Count; i++)
        {
            CarnivalScoreRewardItem item = new CarnivalScoreRewardItem(goList[i]);
            item.InitData(modelVos[i]);
            item.SetData(Singleton<CarnivalModel>.Instance.msg146_1.star);
            scoreRewardItems.Add(item);

            if (i == goList.Count - 1)
            {
                // The last reward's first goods entry is looked up as an item. Its press handler
                // is replaced by a click that opens PetTipsView with that item's "other" field
                // parsed as a number.
                var data = BaseDataMgr.instance.GetDataById<SysItemVo>(modelVos[goList.Count - 1].goods[0]);
                // 更改点击时间
                NGUITools.FindInChild<ItemContainer>(goList[goList.Count - 1], "icon").onPress = null;
                GameObject icon = NGUITools.FindChild(goList[goList.Count - 1], "icon");
                NGUITools.FindInChild<ItemContainer>(goList[goList.Count - 1], "icon").onClick = o =>
                {
                    Singleton<PetTipsView>.Instance.OpenView(uint.Parse(data.other), icon);
                };
            }
        }
        // Assumes the stage has at least one reward; the first entry's arrow is hidden.
        NGUITools.FindChild(goList[0], "arrow").SetActive(false);
    }
    #endregion

    public override void Update()
    {
        if (Time.time - timer > 1) {
            timer = Time.time;
            m_activiteTime.text = Singleton<CarnivalModel>.Instance.UpdateEndTime();
        }
        base.Update();
        
        
    }

    public void SetModel(GameObject display)
    {
        // The loaded model is moved under the left anchor and set to the "Mode" layer. It is
        // placed and scaled to fit, and its first child collider is disabled. It starts turned 120
        // degrees and is handed to SpinWithMouse for dragging.
        display.transform.parent = m_modelParent.transform;
        NGUITools.SetLayer(display, LayerMask.NameToLayer("Mode"));
        display.transform.localPosition = new Vector3(0, -188, -501);
        display.transform.localScale = 200 * Vector3.one;

        BoxCollider col = display.gameObject.GetComponentInChildren<BoxCollider>();
        if (col)
        {
            col.enabled = false;
        }
        display.transform.localRotation = Quaternion.AngleAxis(120, Vector3.up);
        if (m_spin)
        {
            m_spin.target = display.transform;
        }
    }
}

[Hotfix(Flag = HotfixFlag.Stateless)]
public class CarnivalTaskItem
{
    /// <summary>
    /// Values match the state numbers the server sends in PActCarnival.state.
    /// </summary>
    public enum TaskState
    {
        NotOpen =0,
        UnDone = 1,
        UnCollect = 2,
        Finished = 3,
    }
    UILabel m_rewardStar;
    UILabel m_taskName;
    ItemContainer m_rewardGoods;
    UISlider m_progress;
    Button m_taskDoingBtn;
    GameObject m_finishObj;
    UILabel m_taskBtnName;
    UILabel progressTxt;
    UISprite m_btnBG;

    private uint curProgress;
    private uint needProgress;
    private uint state;
    private uint type;
    private uint turning;
    private uint id;

    public CarnivalTaskItem(GameObject obj)
    {
        m_progress = NGUITools.FindInChild<UISlider>(obj, "slider");
        m_taskDoingBtn = NGUITools.FindInChild<Button>(obj, "btn_doingTask");
        m_taskBtnName = m_taskDoingBtn.FindInChild<UILabel>("Label");
        m_rewardStar = NGUITools.FindInChild<UILabel>(obj, "reward_star");
        m_taskName = NGUITools.FindInChild<UILabel>(obj, "name");
        m_finishObj = NGUITools.FindChild(obj, "finish");
        progressTxt = NGUITools.FindInChild<UILabel>(obj, "progress");
        m_btnBG = NGUITools.FindInChild<UISprite>(obj, "btn_doingTask/background");
        m_rewardGoods = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(obj, "icon")).initContainer(); 
    }
    /// <summary>
    /// 初始化静态数据
    /// </summary>
    /// <param name="carnivalVo"></param>
    public void InitData(SysCarnival carnivalVo)
    {
        type = carnivalVo.type;
        id = carnivalVo.id;
        turning = carnivalVo.turning;
        needProgress = carnivalVo.progress;
        m_taskName.text = carnivalVo.desc;
        m_rewardGoods.SetItem(carnivalVo.goods[0], carnivalVo.goods[1]);
        m_rewardStar.text = carnivalVo.stars.ToString();
        
    }
    /// <summary>
    /// 更新活动详情
    /// </summary>
    /// <param name="taskInfo"></param>
    public void UpdateData(PActCarnival taskInfo)
    {
        // The id is taken again from the server task, and IsSpecialType later uses it.
        state = taskInfo.state;
        id = taskInfo.id;
        SetBtnFunc((TaskState)taskInfo.state);
        SetTaskProgress(taskInfo.curNum,needProgress);
    }

    private void SetTaskProgress(uint curProgress,uint needProgress)
    {
        // A special task shows 1/1 when collectable or finished and 0/1 otherwise. Other tasks
        // show the server count, raised to the target once collectable or finished. Example:
        // curNum 3 of 5 while undone gives "3/5" and a slider at 0.6.
        if (CarnivalModel.Instance.IsSpecialType(id))
        {
            if (state == 3 || state == 2)
            {
                curProgress = 1;
                needProgress = 1;
            }
            else
            {
                curProgress = 0;
                needProgress = 1;
            }
        }else if (state == 3 || state == 2)
        {
            curProgress = needProgress;
        }

        // The count gets the first colour tag when the target is reached and the second otherwise;
        // "/target" gets its own tag.
        string text = curProgress >= needProgress ? string.Format("[129F31]{0}[-]", curProgress) : string.Format("[ee7474]{0}[-]", curProgress);
        text += string.Format("[62432b]{0}[-]", "/" + needProgress);
        m_progress.value = curProgress / (float)needProgress;
        progressTxt.text = text;
    }

    private void SetBtnFunc(TaskState state)
    {
        // The action button is hidden and the finish marker shown only for Finished.
        m_taskDoingBtn.SetActive(state != TaskState.Finished);
        m_finishObj.SetActive(state == TaskState.Finished);

        string btnText = string.Empty;

        switch (state)
        {
            // NotOpen and Finished return before the label is set, so it keeps its previous text.
            case TaskState.NotOpen:
                return;
            case TaskState.UnDone:
                btnText = "前往";
                m_taskDoingBtn.onClick = o =>
                {
                    // The task's turning value is checked against the level limit, then the guide
                    // for that value opens and the carnival view closes.
                    if (OpenLevelLimitManager.CheckOpenState((int)turning))
                    {
                        UIGuideConst.openByUIGuideID((int)turning);
                        Singleton<CarnivalView>.Instance.CloseView();
                    }
                };
                m_btnBG.spriteName = "anniu2";
                break;
            case TaskState.UnCollect:
                btnText = "领取";
                m_taskDoingBtn.onClick = o =>
                {
                    // Sends the task id to the server; the 146_2 reply then marks the task
                    // finished.
                    CarnivalControl.Instance.GetTaskReward(id);
                };
                m_btnBG.spriteName = "btn_main4";
                break;
            case TaskState.Finished:
                return;
            default: break;
        }
        m_taskBtnName.text = btnText;
    }
}

[Hotfix(Flag = HotfixFlag.Stateless)]
public class CarnivalScoreRewardItem
{
    UILabel m_scoreNeed;
    ItemContainer m_icon;
    Button m_itemBtn;
    GameObject m_canCollect;
    GameObject m_finishObj;
    GameObject m_arrow;
    private uint id;

    public SysCarnivalReward m_carnivalReward;

    /// <summary>
    /// Every indicator starts hidden and the click is cleared until InitData and UpdateScore decide
    /// the state.
    /// </summary>
    public CarnivalScoreRewardItem(GameObject obj)
    {
        m_icon = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(obj, "icon")).initContainer();
        m_icon.transform.localScale = new Vector3(.78f, .78f);
        m_itemBtn = NGUITools.FindInChild<Button>(obj, "icon");
        m_itemBtn.onClick = null;
        m_canCollect = NGUITools.FindChild(obj, "canCollect");
        m_canCollect.SetActive(false);
        m_finishObj = NGUITools.FindChild(obj, "get");
        m_finishObj.SetActive(false);
        m_arrow = NGUITools.FindChild(obj, "arrow/arrow_active");
        m_arrow.SetActive(false);
        m_scoreNeed = NGUITools.FindInChild<UILabel>(obj, "need_score");
        
    }
    /// <summary>
    /// 给物品格子赋值
    /// </summary>
    /// <param name="carnivalReward"></param>
    public void InitData(SysCarnivalReward carnivalReward)
    {
        m_carnivalReward = carnivalReward;
        m_scoreNeed.text = carnivalReward.stars.ToString();
        m_icon.SetItem(carnivalReward.goods[0], carnivalReward.goods[1]);
        UpdateCollectState();
    }
    /// <summary>
    /// 更新领取状态
    /// </summary>
    public void UpdateCollectState()
    {
        // Once claimed, the item shows the arrow and the "get" marker, greys its icon, hides the
        // collectable marker and clicks only show a notice. An unclaimed item is left as it is.
        bool isCollect = CarnivalModel.Instance.CheckIsCollect(m_carnivalReward.stars);
        m_arrow.SetActive(isCollect);
        m_finishObj.SetActive(isCollect);
        if (isCollect)
        {
            m_itemBtn.onClick = o =>
            {
                MessageManager.ShowError("已领取");
            };
            m_icon.FindInChild<UISprite>("icon").IsGray = true;
            m_icon.FindInChild<UISprite>("effect_background").IsGray = true;
        }

        if (m_canCollect.activeSelf && isCollect)
        {
            m_canCollect.SetActive(false);
        }
    }

    public void SetData(uint score)
    {
        UpdateScore(score);
    }

    public void UpdateScore(uint score)
    {
        // A claimed reward only gets its icon greyed.
        if (CarnivalModel.Instance.CheckIsCollect(m_carnivalReward.stars))
        {
            m_icon.FindInChild<UISprite>("icon").IsGray = true;
            m_icon.FindInChild<UISprite>("effect_background").IsGray = true;
            return;
        }
        // Example: threshold 100 with score 120 shows the collectable marker and makes a click
        // request that reward by its threshold.
        m_canCollect.SetActive(score >= m_carnivalReward.stars);
        if (score >= m_carnivalReward.stars)
        {
            m_itemBtn.onClick = o =>
            {
                CarnivalControl.Instance.GetStarReward(m_carnivalReward.stars);
            };
        }
    }

}
