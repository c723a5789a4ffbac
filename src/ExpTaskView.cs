/*
 * Shows the experience task panel. UpdateInfo reads the Exp-type TaskVo and fills the reward slot,
 * progress slider, counter and description. It also rebinds both buttons according to the task
 * status and accept count. The panel is rebuilt whenever TaskModel raises dataUpdated with code
 * 11. When accept-1 equals 10, both buttons commit the task and a looping effect is attached to
 * btn_tips, which HandleBeforeCloseView destroys. A tips list shows one item chosen from misc row
 * 1055 by player level.
 */
using System.Collections.Generic;
using com.game.module.test;
using com.game.module.effect;
using com.game.module.Task;
using com.game.vo;
using com.game.data;
using UnityEngine;
using com.game.manager;
using Assets.Scripts.com.game.module.effect;

public class ExpTaskView : BaseView<ExpTaskView>
{
    private Button btn_tips;
    private Button btn_get;
    private UILabel lab_desc;
    private UILabel lab_times;
    private UIGrid gri_reward;
    private GameObject reward;
    private UISlider sli_exp;
    private GameObject go_tips;
    private UIGrid gri_tips;
    private UITextureLoader go_over;
    private Button btn_closeTips;
    public override string url
    {
        get { return "UI/ExpTaskView/ExpTaskView.assetbundle"; }
    }

    public override int panelID
    {
        get { return 532; }
    }
    public override bool IsShowMoney
    {
        get { return false; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.MiddleLayer; }
    }

    public override bool isDestroy
    {
        get { return true; }
    }

    protected override void Init()
    {
        btn_tips = this.FindInChild<Button>("btn_tips");
        btn_get = this.FindInChild<Button>("btn_get");
        lab_desc = this.FindInChild<UILabel>("desc");
        lab_times = this.FindInChild<UILabel>("times");
        gri_reward = this.FindInChild<UIGrid>("reward");
        // The first child of the reward grid serves as the single reward slot.
        reward = FindChild("reward/0");
        sli_exp = this.FindInChild<UISlider>("slider");
        go_tips = FindChild("tips");
        gri_tips = this.FindInChild<UIGrid>("tips/scrollview/grid");
        btn_closeTips = this.FindInChild<Button>("tips/btn_close");
        // The close button only hides the tips panel. The view itself stays open.
        btn_closeTips.onClick = o =>
        {
            go_tips.SetActive(false);
        };
        go_over = this.FindInChild<UITextureLoader>("over");
    }

    protected override void HandleAfterOpenView()
    {

        UpdateInfo();
    }

    protected override void HandleBeforeCloseView()
    {
        // Destroys the completion effect and clears the field, so the null check in UpdateInfo
        // creates a fresh effect next time.
        if (experEffObj_20080)
        {
            GameObject.Destroy(experEffObj_20080);
            experEffObj_20080 = null;
        }
    }

    private void UpdateInfo()
    {
        TaskVo vo = TaskModel.Instance.GetTaskVoByType(TaskType.Exp);
        // The reward is drawn as goods 900000, with a count of the task's base exp plus
        // TaskModel's extra exp for this task type.
        ItemContainer container = reward.AddMissingComponent<ItemContainer>().initContainer();
        container.setGoods(900000u);
        ulong extraExp = TaskModel.GetTaskExtraExp(vo.type);
        container.setItemCount((ulong)vo.SysTaskVo.exp + extraExp);
        container.updateGoodsSprite();
        // Rebound on every UpdateInfo so the closure holds the current vo. The view closes before
        // the task action is sent.
        btn_get.onClick = (o) =>
        {
            CloseView();
            if (vo.Statu == TaskStatu.StatuUnAccept)
            {
                // The accept target is the third dot-separated field of trace_accept, e.g.
                // "a.b.123" gives 123. uint.Parse needs at least three fields and a numeric third
                // one.
                TaskModel.Instance.AccetpTask(vo.TaskId, uint.Parse(vo.SysTaskVo.trace_accept.Split('.')[2]));
            }
            else
            {
                // accept-1 equal to 10 is the finished state, which commits the task. Any other
                // count continues it with DoTask.
                if (vo.taskCountInfo.accept-1 == 10)
                {
                    TaskModel.Instance.CommitTask(vo.TaskId);
                }
                else
                {
                    TaskModel.Instance.DoTask(vo.TaskId);

                }
            }
        };
        // accept of 1 or less gives 0, otherwise 0.07 + (accept-2)*0.11. Accept 2 gives 0.07, and
        // accept 11 gives 1.06.
        if (vo.taskCountInfo.accept <= 1)
        {
            sli_exp.value = 0;
        }
        else
        {
            sli_exp.value = 0.07f + ((vo.taskCountInfo.accept-2)*0.11f);
        }
        // The status is switched to Accepted only while the description is built, then restored,
        // so an unaccepted task shows its accepted-form text. Its counter shows accept, while
        // accepted tasks show accept-1.
        if (vo.Statu == TaskStatu.StatuUnAccept)
        {
            vo.Statu = TaskStatu.StatuAccepted;
            lab_desc.text = TaskUtil.GetTaskDescribe(vo);
            vo.Statu = TaskStatu.StatuUnAccept;
            lab_times.text = vo.taskCountInfo.accept + "/" + vo.taskCountInfo.total;
        }
        else
        {
            lab_times.text = (vo.taskCountInfo.accept-1) + "/" + vo.taskCountInfo.total;
            lab_desc.text = TaskUtil.GetTaskDescribe(vo);
        }
        if (vo.taskCountInfo.accept-1 == 10)
        {
            btn_tips.onClick = (o) =>
            {
                CloseView();
                TaskModel.Instance.CommitTask(vo.TaskId);
            };
            btn_get.label.text = "点击领取";
            // The effect is only requested when none is held. The field is set inside the
            // callback, not here.
            if (experEffObj_20080 == null)
            {
                EffectMgr.Instance.CreateUIEffect("30060", btn_tips.transform.position, null, false, Effect20080CreateCallback, false, false, false, global::Priority.UIObj);
            }
            go_over.Load("UI/ExpTaskView/texture/bt_jgrw",null);
        }
        else
        {
            go_over.Load("UI/ExpTaskView/texture/bt_jgrw_1", null);
            btn_get.label.text = "前往任务";
            btn_tips.onClick = (o) =>
            {
                go_tips.SetActive(true);
            };
        }
       
        // Rows are scanned from last to first, and the first row whose [0] is at or below the
        // player's level supplies the item id at [2]. For rows [1,…,A] and [30,…,B], level 35
        // gives B and level 10 gives A. If no row qualifies, id stays 0.
        uint[][] dutyshowUids = BaseDataMgr.instance.GetDataById<SysMiscClient>(1055).num;
        uint id = 0;
        for (int i = dutyshowUids.Length - 1; i >= 0; i--)
        {
            if (MeVo.instance.Level >= dutyshowUids[i][0])
            {
                id = dutyshowUids[i][2];
                break;
            }
        }

        // Exactly one tips entry is requested and filled with the chosen item's name and icon.
        List<GameObject> list = gri_tips.GetGameObjList(1);
        for (int i = 0; i < list.Count; i++)
        {
            SysItemVo itemvo = BaseDataMgr.instance.GetDataById<SysItemVo>(id);
            list[i].FindInChild<UILabel>("name").text = itemvo.name;
            ItemContainer tipContainer = list[i].FindChild("icom").AddMissingComponent<ItemContainer>().initContainer();
            tipContainer.setGoods((uint)itemvo.id);
            tipContainer.updateGoodsSprite();
        }
        gri_tips.Reposition();
    }

    /// <summary>
    /// Holds the looping completion effect between its creation callback and HandleBeforeCloseView.
    /// </summary>
    GameObject experEffObj_20080 = null;
    void Effect20080CreateCallback(GameObject child)
    {
        if (child != null)
        {
            // A non-null effect is set to loop, parented to btn_tips at 1.2× scale, and given
            // depth from the button's widget on the "TopUI" layer.
            child.FindInChild<EffectControler>().SetLoop(true);
            experEffObj_20080 = child;
            child.transform.parent = btn_tips.transform;
            child.transform.localScale = Vector3.one * 1.2f;
            child.transform.localPosition = Vector3.zero;
            EffectDepth scriptEffectDepth = child.AddMissingComponent<EffectDepth>();
            scriptEffectDepth.AddLayer(btn_tips.GetComponent<UIWidget>(), "TopUI");
        }

    }

    public override void CancelUpdateHandler()
    {
        TaskModel.Instance.dataUpdated -= UpdateData;
    }

    public override void RegisterUpdateHandler()
    {

        TaskModel.Instance.dataUpdated += UpdateData;

    }

    private void UpdateData(object sender, int code)
    {
        // Only code 11 rebuilds the panel. Every other TaskModel code is ignored.
        if (code == 11)
            UpdateInfo();
    }

}
