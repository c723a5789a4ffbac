/*
 * Builds and runs the task tracker panel on the main screen. The panel is an NGUI scroll list
 * whose rows are pooled children of a grid. Init binds the view objects, subscribes to model
 * update events and asks the task model for data. Those events then call SetAllTask, which refills
 * the rows from TaskModel's navigator list and appends daily-activity rows. For each row it sets
 * icons, names, click handlers and texts (through UpdateTaskText), and then restarts the
 * AutoMainTask coroutine, which acts only when the main task's key differs from the stored
 * taskKey. Rows are named by task type, task id or activity id, and the click and refresh handlers
 * later find or parse rows by those names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.BloodTask;
using Assets.Scripts.com.game.module.effect;
using Assets.Scripts.com.game.module.main;
using Com.Game.Module.Arena;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game;
using com.game.consts;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.UICommon;
using com.game.data;
using com.game.manager;
using com.game.module.Experience;
using com.game.module.main;
using com.game.module.map;
using com.game.module.SystemData;
using com.game.module.Task;
using com.game.module.Team;
using com.game.module.WorldLeader;
using com.game.module.effect;
using com.game.utils;
using com.game.vo;
using com.net.debug;
using com.u3d.bases.display;
using com.game.module.test;
using UnityEngine;
using Int64 = System.Int64;

namespace Assets.Scripts.com.game.module.Task
{
    /// <summary>
    /// Single shared instance. All of its state lives in instance fields, and the row objects it
    /// manages are children of the grid found under the panel passed to Init.
    /// </summary>
    class TaskNavigator : Singleton<TaskNavigator>
    {
        /// <summary>
        /// Time.time of the last team-task click that was accepted. Further clicks within 0.5
        /// seconds of it are ignored.
        /// </summary>
        private float Btn_TimeCd = 0;

        /// <summary>
        /// Root of the panel, assigned in Init. Most public methods return early while it is null,
        /// so they do nothing before Init has run.
        /// </summary>
        private GameObject gameObject;
        /// <summary>
        /// The grid's first child. NGUITools.AddChild clones it whenever the list needs more rows
        /// than the grid currently has.
        /// </summary>
        private GameObject taskItemTemplate;
        private UIPanel scrollPanel;
        private UIScrollView scrollView;
        private UIGrid grid;
        /// <summary>
        /// Task list from the most recent SetAllTask, in sorted order. AutoMainTask walks this
        /// list, so it sees the state of the last rebuild.
        /// </summary>
        private List<TaskVo> taskVOList = new List<TaskVo>();

        public GameObject taskGuide;
        public GameObject taskGuideEffectParent;
        public GameObject zhixiantaskEffectParent;
        private GameObject effectGo;
        private GameObject towerGo;

        /// <summary>
        /// Clip offset of the scroll panel, recorded as it was when Init ran.
        /// </summary>
        private Vector2 clipOffset;

        /// <summary>
        /// The "doingEff" child of the row that CheckDoingEffect handled last (possibly null), or
        /// an instance created later by an async load. It is overwritten for each row in turn, and
        /// the drag-finished callback reads it.
        /// </summary>
        private GameObject doingEff;
        private GameObject doingEffChild;

        private bool _canShowHHHDCanAccept = false;

        /// <summary>
        /// Acts only when asked to show and the task toggle in MainLeftView is on. In that case it
        /// hides the MainTeam panel and shows this panel unless the map is the excluded guild map.
        /// A false argument changes nothing here.
        /// </summary>
        public void SetActive(bool isActive)
        {
            if (isActive && MainLeftView.Instance.TogTask != null && MainLeftView.Instance.TogTask.value)
            {
                MainTeam.Instance.gameObject.SetActive(false);
                if (!MapParser.Instance.IsGuildRobber)//大摆龙门阵地图不显示
                    gameObject.SetActive(true);
                else
                    gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Must run with the panel root before the other methods can do anything. It caches child
        /// objects, prepares the rows, hides the guide and side-task effects, subscribes to events
        /// and asks the model for task data.
        /// </summary>
        public void Init(GameObject obj)
        {
            gameObject = obj;
            towerGo = NGUITools.FindChild(gameObject, "tower");

            scrollView = NGUITools.FindInChild<UIScrollView>(gameObject, "ScrollView");
            scrollPanel = scrollView.GetComponent<UIPanel>();
            // After a drag ends, the doing-effect's child is shown only if its parent's world
            // position lies inside the scroll panel's visible area. This keeps the effect from
            // showing for a row that has been scrolled out of view.
            scrollView.onDragFinished = () =>
            {
                if (doingEff)
                {
                    Vector3 pos = doingEff.transform.parent.position;
                    if (doingEffChild)
                    {
                        doingEffChild.SetActive(scrollView.GetComponent<UIPanel>().IsVisible(pos, pos, pos, pos));
                    }
                }
            };
            clipOffset = scrollPanel.clipOffset;

            grid = NGUITools.FindInChild<UIGrid>(gameObject, "ScrollView/Grid");
            // The template is child 0, so the grid prefab needs at least one row.
            taskItemTemplate = grid.transform.GetChild(0).gameObject;
            // Applies the CommonIcon atlas to the quick-finish button of every existing row. Rows
            // cloned later copy the already-modified template, so they get the same settings.
            for (int i = 0; i < grid.transform.childCount; i++)
            {
                GameObject task_item_go = grid.transform.GetChild(i).gameObject;
                //for 快速完成
                Button faster_finish = NGUITools.FindInChild<Button>(task_item_go, "quickly_finish");
                // If the Button exposes its highlight sprite, both the atlas and the sprite are
                // set. Otherwise the child named "hightlight" is found by name and only its atlas
                // is set. The background sprite below follows the same rule.
                if (faster_finish.highLight != null)
                {
                    faster_finish.highLight.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                    faster_finish.highLight.spriteName = "100238";
                }
                else
                {
                    faster_finish.FindInChild<UISprite>("hightlight").atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                }
                if (faster_finish.background != null)
                {
                    faster_finish.background.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                    faster_finish.background.spriteName = "100238";
                }
                else
                {
                    faster_finish.FindInChild<UISprite>("background").atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                }
            }

            taskGuide = NGUITools.FindChild(gameObject, "guide");
            taskGuideEffectParent = NGUITools.FindChild(taskGuide, "GuideEffect");
            // The guide effect is placed on the NGUI layer and the arrow on the TopUI layer.
            NGUITools.SetLayer(NGUITools.FindChild(taskGuide, "GuideEffect"), LayerMask.NameToLayer("NGUI"));
            NGUITools.SetLayer(NGUITools.FindChild(taskGuide, "Arrow"), LayerMask.NameToLayer("TopUI"));
            taskGuideEffectParent.SetActive(false);

            zhixiantaskEffectParent = NGUITools.FindChild(gameObject, "zhixianTaskEffect");
            zhixiantaskEffectParent.SetActive(false);

            taskGuide.SetActive(false);
            // RegisterEvent first removes the handlers, so running Init again does not subscribe
            // them twice.
            RegisterEvent();
            // The list is not built here. It is built later by SetAllTask, from the model update
            // handlers or from OpenView.
            TaskModel.Instance.GetTaskInfo();
        }
        //-------------------------指引任务--------------------------start
        /// <summary>
        /// 显示指引
        /// </summary>
        public void ShowGuide(bool value)
        {
            // Returns before Init has run, because every object used below comes from the panel.
            if (!gameObject) return;
            zhixiantaskEffectParent.SetActive(false);
            if (MeVo.instance.Level <= 1)
            {
                Vector3 pos = taskGuide.transform.localPosition;
                taskGuide.transform.localPosition = pos;
                scrollView.enabled = !value;
                taskGuideEffectParent.SetActive(true);
            }
            else
            {
                if (scrollView.transform.childCount > 0)
                {
                    scrollView.enabled = true;
                    taskGuideEffectParent.SetActive(false);
                }
            }
            if (value)
            {
                scrollView.ResetPosition();
                // The effect is loaded only into an empty parent, so repeated calls do not stack
                // copies.
                if (taskGuideEffectParent.transform.childCount <= 0)
                {
                    loadEffect(taskGuideEffectParent);
                }
            }
            taskGuide.SetActive(value);

            if (value && MeVo.instance.Level >= 2)
            {
                for (int i = 0; i < grid.transform.childCount; i++)
                {
                    GameObject go = grid.gameObject.transform.GetChild(i).gameObject;
                    if (go.activeInHierarchy == true)
                    {
                        // Reparenting to the first active row makes the effect follow that row as
                        // the list scrolls or is repositioned.
                        zhixiantaskEffectParent.transform.parent = go.transform;
                        if (zhixiantaskEffectParent.transform.childCount == 0)
                        {
                            loadEffect(zhixiantaskEffectParent);
                        }
                        break;
                    }
                }
                // (-30, 37.5, 0) × 1.5 gives (-45, 56.25, 0) in the row's local space. This uses
                // the same 1.5 factor as the row layout positions in SetAllTask.
                zhixiantaskEffectParent.transform.localPosition = new Vector3(-30, 37.5f, 0) * 1.5f;
                zhixiantaskEffectParent.SetActive(true);
            }
        }

        void loadEffect(GameObject parent)
        {
        }

        /// <summary>
        /// Shows or hides the row's "effectParent". When showing and no child named "effect" exists
        /// yet, it starts an async load of UI effect "10018".
        /// </summary>
        void loadBordEffect(GameObject parent, bool show)
        {
            GameObject effParent = NGUITools.FindChild(parent, "effectParent");
            effParent.SetActive(show);

            GameObject existingEffect = NGUITools.FindChild(effParent, "effect");
            if (!existingEffect)
            {
                if (show)
                {
                    EffectMgr.Instance.CreateUIEffect("10018", Vector3.zero, null, false, (effect) =>
                    {
                        if (effect != null)
                        {
                            // The load is async, so the check is repeated when it completes. If
                            // the panel is gone, or another load has already attached an "effect"
                            // child, the new instance is destroyed so each row keeps at most one.
                            if (gameObject == null || NGUITools.FindChild(effParent, "effect") != null)
                            {
                                GameObject.Destroy(effect);
                            }
                            else
                            {

                                NGUITools.RemoveComponent<EffectControler>(effect);
                                // The name "effect" is what both the pre-load check and the
                                // callback check look for, so renaming it would allow duplicates.
                                effect.name = "effect";
                                effect.transform.parent = effParent.transform;
                                // Uses the same 1.5 scale factor as the other row elements.
                                effect.transform.localScale = Vector3.one * 1.5f;
                                effect.transform.localPosition = Vector3.zero;
                                NGUITools.SetLayer(effect, LayerMask.NameToLayer("NGUI"));
                            }
                        }

                    }, false);

                }
            }
        }
        //-------------------------指引任务--------------------------end

        public void OpenView()
        {
            // Does nothing before Init. Otherwise it re-subscribes (RegisterEvent removes the
            // handlers first, so they never stack) and rebuilds the list.
            if (gameObject != null)
            {

                RegisterEvent();

                SetAllTask(true);
            }
        }

        public void ClearData()
        {
            // With taskKey set to null, the next AutoMainTask run only records the current
            // main-task key and does not act. ResetTaskKey instead sets string.Empty, which passes
            // the null check, so the next run compares keys and acts when they differ.
            taskKey = null;
        }

        public override void Clear()
        {
            // Unsubscribes from the model events before the singleton base clears itself, so the
            // models stop calling into this instance.
            RemoveEvent();
            base.Clear();
        }

        /// <summary>
        /// 有正在做的提示
        /// </summary>
        /// <param name="vo">Vo.</param>
        private void CheckDoingEffect(GameObject go, TaskVo taskVo)
        {
            int effectId = 0;
            bool isDoingEffect = taskVo.Statu != TaskStatu.StatuFinished
                                && TaskModel.Instance.NeedShowTaskDoingEffect(taskVo.TaskId, ref effectId);

            doingEff = NGUITools.FindChild(go, "doingEff");
            if (doingEff != null)
            {
                doingEffChild = NGUITools.FindChild(doingEff, "effect");
                // The existing object is toggled from the current state, so a reused row hides a
                // hint left over from a task it showed earlier.
                doingEff.gameObject.SetActive_EX(isDoingEffect);
                if (isDoingEffect)
                {
                    EffectDepth depth = NGUITools.AddMissingComponent<EffectDepth>(doingEff.gameObject);
                    if (depth != null)
                    {
                        depth.AddLayer(NGUITools.FindInChild<UIWidget>(go, "xian"), "NGUI", true);
                    }
                }
            }
            else
            {
                if (isDoingEffect)
                {
                    AssetManager.Instance.LoadAsset<GameObject>(string.Format("Effect/UI/{0}.assetbundle", effectId), (obj) =>
                    {
                        if (obj != null)
                        {
                            // The load is async, so the callback checks again. It stops if the row
                            // gained a "doingEff" in the meantime, for example from another
                            // rebuild, or if the task was clicked meanwhile (OnTaskClicked records
                            // the click).
                            if (go.transform.Find("doingEff") != null || TaskModel.Instance.GetTaskClickState(taskVo.TaskId))
                            {
                                return;
                            }
                            GameObject doingEffInstance = GameObject.Instantiate(obj);
                            // The name "doingEff" is the key used by the lookups in this method
                            // and in OnTaskClicked, so it must not change.
                            doingEffInstance.name = "doingEff";
                            doingEffInstance.transform.localPosition = new Vector3(60, 0, 0);
                            doingEff = doingEffInstance;
                            doingEffChild = NGUITools.FindChild(doingEff, "effect");
                         
                    
                            UtilsHelper.AddChild(go.transform, doingEffInstance.transform, true);
                            EffectDepth depth = NGUITools.AddMissingComponent<EffectDepth>(doingEffInstance);//解决特效层级问题（挡住指引）
                            depth.AddLayer(NGUITools.FindInChild<UIWidget>(go, "xian"), "NGUI", true);

                            UIWidget[] widgets = obj.GetComponentsInChildren<UIWidget>(true);
                            if (widgets != null && widgets.Length > 0)
                            {
                                UIWidget refer = NGUITools.FindInChild<UIWidget>(go, "tips");
                                if (refer != null)
                                {
                                    foreach (UIWidget widget in widgets)
                                    {
                                        widget.depth += refer.depth;
                                    }
                                }
                            }
                        }
                    }, null);
                }
            }
        }

        /// <summary>
        /// Repeats the hint test from CheckDoingEffect. If the hint applies, it records the click
        /// in TaskModel and hides the row's "doingEff", which also stops pending loads from
        /// attaching a new one.
        /// </summary>
        private void OnTaskClicked(GameObject go, TaskVo taskVo)
        {
            int effectId = 0;
            bool isDoingEffect = taskVo.Statu != TaskStatu.StatuFinished && TaskModel.Instance.NeedShowTaskDoingEffect(taskVo.TaskId, ref effectId);
            if (isDoingEffect)
            {
                TaskModel.Instance.SetTaskClick(taskVo.TaskId);
                Transform transform = go.transform.Find("doingEff");
                if (transform != null)
                {
                    transform.gameObject.SetActive_EX(false);
                }
            }
        }
        // 任务列表只显示 主线 日常 成就  身上有新任务，没接则自动接
        public void SetAllTask(bool resetScrollView = false)
        {
            // Cleared before the early return so the flag never outlives a rebuild. The loop below
            // sets it again if an Exp task with config is present.
            TaskModel.Instance.HaveExeTask = false;

            if (gameObject == null)
            {
                return;
            }

            // Every row is hidden first and only the rows used below are shown again, so a shorter
            // list leaves the extra rows hidden.
            for (int i = 0; i < grid.transform.childCount; i++)
            {
                grid.transform.GetChild(i).gameObject.SetActive(false);
            }

            taskVOList = TaskModel.Instance.GetTaskNavigatorList();
            // AutoMainTask walks taskVOList in this same order, so the sort also decides which
            // main task it looks at.
            taskVOList.Sort(TaskUtil.TaskListSort__);

            GameObject taskItemGo;
            // Index of the next grid child to fill. Example: with 3 children and 5 tasks, tasks
            // 0–2 reuse the children and tasks 3–4 clone the template, leaving 5 children for the
            // next rebuild.
            int biaojiTask = 0;

            //任务相关
            for (int k = 0; k < taskVOList.Count(); k++)
            {
                if (taskVOList[k].SysTaskVo != null && taskVOList[k].type == TaskType.Exp)
                {
                    TaskModel.Instance.HaveExeTask = true;
                }

                var taskVo = taskVOList[k];
                if (taskVo.SysTaskVo != null)
                {
                    if (taskVo.type == TaskType.Main)
                    {
                        // When several Main tasks have config, MainTask ends up as the last one in
                        // sorted order.
                        TaskModel.Instance.MainTask = taskVo;
                    }
                }

                if (biaojiTask < grid.transform.childCount)
                {
                    taskItemGo = grid.transform.GetChild(biaojiTask).gameObject;
                }
                else
                {
                    taskItemGo = NGUITools.AddChild(grid.gameObject, taskItemTemplate);
                }

                biaojiTask++;
                taskItemGo.SetActive(true);

                CheckDoingEffect(taskItemGo, taskVo);

                // Reused rows may have been daily-activity rows before. So every setting that the
                // activity branch changes (add button, positions, tips, label effect) is reset
                // here for task rows.
                NGUITools.FindChild(taskItemGo, "btn_addTimes").gameObject.SetActive(false);
                // Layout values are scaled by 1.5. The icon goes to (-151.5, 10.5) and the name to
                // (-135, 7.5). Activity rows use y = 0 instead.
                NGUITools.FindChild(taskItemGo, "icon").transform.localPosition = new Vector3(-101, 7, 0) * 1.5f;
                NGUITools.FindChild(taskItemGo, "tips").gameObject.SetActive_EX(true);
                NGUITools.FindChild(taskItemGo, "name").transform.localPosition = new Vector3(-90, 5, 0) * 1.5f;
                UILabel labName = NGUITools.FindChild(taskItemGo, "name").GetComponent<UILabel>();
                labName.effectStyle = UILabel.Effect.None;
                Button taskDoBtn = NGUITools.FindInChild<Button>(taskItemGo, "btn_renwu");
                // taskItemGo is declared outside the loop, so the lambda would otherwise capture
                // the shared variable and see the last row. This per-iteration copy keeps each
                // click tied to its own row.
                var taskItemGo1 = taskItemGo;
                //默认
                taskDoBtn.onClick = (o) =>
                {
                    OnClickTask(taskVo);
                    OnTaskClicked(taskItemGo1, taskVo);
                };
                UISprite icon = NGUITools.FindInChild<UISprite>(taskItemGo, "icon");
                var bg = NGUITools.FindInChild<UISprite>(taskItemGo, "icon/bg");


                //图标相关
                switch (taskVo.IsTeamTask ? TaskType.Exp : taskVo.type)
                {
                    case TaskType.Main:
                        icon.spriteName = "rw_zhu";
                        bg.spriteName = "rw_r";
                        break;
                    case TaskType.Week:
                    case TaskType.Guild:
                    case TaskType.Exp:
                    case TaskType.Guild1:
                    case TaskType.Guild2:
                    case TaskType.Guild3:
                        icon.spriteName = "rw_ri";
                        bg.spriteName = "rw_g";
                        break;
                    case TaskType.ChangeJob:
                        icon.spriteName = "rw_zhuan";
                        bg.spriteName = "rw_b";
                        break;
                    default:
                        icon.spriteName = "rw_zhi";
                        bg.spriteName = "rw_o";
                        break;
                }

                //指线任务 特殊显示
                if (taskVo.IsZhiXian)
                {
                    icon.spriteName = "rw_zhi";
                    bg.spriteName = "rw_o";
                }

                //快速完成

                Button faster = NGUITools.FindInChild<Button>(taskItemGo, "quickly_finish");
                // Clears the quick-finish handler on every reused row so a handler from an earlier
                // task does not carry over. Only the final else branch below assigns it again.
                if (faster)
                {
                    faster.SetActive(false);
                    faster.onClick = null;
                }

                //-----------------------------临时任务（一直存在，以便指引教学）----start
                if (taskVo.TaskId == 281)
                {
                    taskItemGo.name = "xiaolingshidazuozhan";
                    string[] s = { "n", "10000", "100009" };

                    //特殊更改
                    taskDoBtn.onClick = (o) =>
                    {
                        UIGuideConst.openByUIGuideID2((int)taskVo.TaskId);
                    };

                }
                else if (taskVo.type == TaskType.ChangeJob)
                {
                    // Change-job rows are named by their config type and are also registered with
                    // ChangeJobTaskModel as its current task.
                    taskItemGo.name = taskVo.SysTaskVo.type.ToString();
                    ChangeJobTaskModel.Instance.CurTaskVo = taskVo;
                }
                //-----------------------------临时任务（一直存在，以便指引教学）----end

                //非订制任务类型
                else if (TaskModel.Instance.dailyTaskIdList.Contains(taskVo.TaskId)) //日常任务
                {
                    taskItemGo.name = taskVo.TaskId.ToString();
                }
                else if (taskVo.TaskId == UInt32.MaxValue) //每日必玩
                {
                    taskItemGo.name = "meiribiwan";


                    List<SysDailyActivityVo> listVo = BaseDataMgr.instance.GetDataListByType<SysDailyActivityVo>().FindAll(v =>
                    {
                        if (v.each == 0)
                            return false;

                        if (v.level > MeVo.instance.Level)
                            return false;

                        return true;
                    });
                    if (listVo.Count > 0)
                    {
                        // With Sort, activities already over come before the rest, and ReturnVo
                        // then picks the one to show from this order.
                        listVo.Sort(Sort);
                    }
                    ExperienceMode.Instance.TaskDailyActivityVo = ReturnVo(listVo);
                    showEffect((taskDoBtn).gameObject, false);
                    // When the chosen activity is over, the button effect is shown and the click
                    // sends Send_53_6 with that activity's id instead of running DoTask.
                    if (ExperienceMode.Instance.TaskDailyActivityVo != null && ExperienceMode.CheckIsOver((uint)ExperienceMode.Instance.TaskDailyActivityVo.id))
                    {
                        showEffect((taskDoBtn).gameObject, true);

                        taskDoBtn.onClick = (_obj) =>
                        {
                            if (ExperienceMode.Instance.TaskDailyActivityVo != null)
                            {
                                ExperienceControl.Instance.Send_53_6((uint)ExperienceMode.Instance.TaskDailyActivityVo.id);
                            }
                        };
                    }
                }
                else if (taskVo.type == TaskType.Main && taskVo.Level > MeVo.instance.Level)
                {
                    taskItemGo.name = taskVo.SysTaskVo.type.ToString();
                }
                else if (taskVo.IsTeamTask)
                {
                    taskItemGo.name = "TeamTask";
                    //特殊处理
                    taskDoBtn.onClick = (obj) =>
                    {
                        if (TeamMode.Instance.MyTeamInfo != null && TeamMode.Instance.IsLeader() && TeamMode.Instance.MyTeamInfo.list.Count > 1)
                        {
                            //点击
                            if (Time.time - Btn_TimeCd > 0.5f)
                            {
                                BloodTaskMode.Instance.OnTeamTask();
                                Btn_TimeCd = Time.time;
                            }
                          
                        }
                        else if (TeamMode.Instance.MyTeamInfo == null)
                        {
                            MessageManager.Show("请先组队");
                        }
                        else if (TeamMode.Instance.MyTeamInfo.list.Count <= 1)
                        {
                            MessageManager.Show("改任务需要2人以上进行");
                        }
                        else
                        {
                            MessageManager.Show("仅队长可前往");
                        }
                    };
                }
                else
                {
                    taskItemGo.name = taskVo.SysTaskVo.type.ToString();
                    // The quick-finish handler is attached only when the daily-task config allows
                    // finishing and the task has been accepted.
                    if (taskVo.SysDailyTask != null && taskVo.SysDailyTask.finish && taskVo.Statu != TaskStatu.StatuUnAccept)
                    {
                        TaskVo task = taskVo;
                        faster.onClick = (o) => { OnQuicklyFinishClick(task); };
                    }

                }
                // The last argument is read only by the UInt32.MaxValue branch of UpdateTaskText.
                // It comes from ExperienceMode, which that same branch above assigns.
                UpdateTaskText(taskVo, taskItemGo, ExperienceMode.Instance.TaskDailyActivityVo);
            }
            //设置每日必玩为最后一个       
            List<SysDailyActivityVo> listMeiriVo = ExperienceMode.Instance.GetActList_main();
            if (listMeiriVo != null)
            {
                listMeiriVo.Sort((x, y) =>
                {
                    if (x.order < y.order)
                        return -1;
                    else if (x.order > y.order)
                        return 1;

                    return 0;
                });

                // Index advances once before the loop, so one grid child between the last task row
                // and the first activity row is skipped and stays hidden. Example: 4 task rows
                // fill children 0–3 and the activities start at child 5.
                biaojiTask++;
                for (int k = 0; k < listMeiriVo.Count; k++)
                {
                    if (biaojiTask < grid.transform.childCount)
                    {
                        taskItemGo = grid.transform.GetChild(biaojiTask).gameObject;
                    }
                    else
                    {
                        taskItemGo = NGUITools.AddChild(grid.gameObject, taskItemTemplate);
                    }

                    biaojiTask++;
                    taskItemGo.SetActive(true);

                    // The row name must stay the activity id, because OnDailyTaskBtnClick and
                    // OnDailyTaskAddBtnClick parse the clicked button's parent name as that id.
                    taskItemGo.name = listMeiriVo[k].id.ToString();
                    NGUITools.FindChild(taskItemGo, "btn_addTimes").gameObject.SetActive(listMeiriVo[k].can_add == 1);
                    NGUITools.FindChild(taskItemGo, "btn_addTimes").GetComponent<Button>().onClick = OnDailyTaskAddBtnClick;
                    NGUITools.FindChild(taskItemGo, "icon").transform.localPosition = new Vector3(-101, 0, 0) * 1.5f;
                    NGUITools.FindChild(taskItemGo, "name").transform.localPosition = new Vector3(-90, 0, 0) * 1.5f;
                    NGUITools.FindChild(taskItemGo, "tips").gameObject.SetActive_EX(false);
                    Button taskDoBtn = NGUITools.FindInChild<Button>(taskItemGo, "btn_renwu");
                    taskDoBtn.onClick = OnDailyTaskBtnClick;
                    UISprite icon = NGUITools.FindInChild<UISprite>(taskItemGo, "icon");
                    UISprite bg = NGUITools.FindInChild<UISprite>(taskItemGo, "icon/bg");

                    icon.spriteName = "rw_ri";
                    bg.spriteName = "rw_g";
                    Button faster = NGUITools.FindInChild<Button>(taskItemGo, "quickly_finish");
                    faster.SetActive(false);
                    UILabel labName = NGUITools.FindChild(taskItemGo, "name").GetComponent<UILabel>();
                    // Activity rows use a black shadow and task rows set no effect. Because rows
                    // are reused between the two kinds, each kind sets its own label style.
                    labName.effectStyle = UILabel.Effect.Shadow;
                    labName.effectColor = Color.black;
                    // The label is the green name followed by a count. For id 117 the maximum is
                    // fixed at 5; otherwise it is the server's totalTimes when positive, else the
                    // config limit. Example: count 2, totalTimes 0, limit 3 gives "(2/3)". An
                    // activity with no info shows "(0/limit)".
                    string btnName = "[b3eb63]" + listMeiriVo[k].name + "[-]";
                    if (ExperienceMode.Instance.Infos.ContainsKey((UInt32)listMeiriVo[k].id))
                    {

                        PCustomDataType.PLiveness dailyInfo = ExperienceMode.Instance.Infos[(uint)listMeiriVo[k].id];
                        if (dailyInfo.totalTimes > 0)
                        {
                            btnName += "(" + dailyInfo.count + "/" + ((listMeiriVo[k].id == 117 ? 5 : dailyInfo.totalTimes)) + ")";
                        }
                        else
                        {
                            btnName += "(" + dailyInfo.count + "/" + ((listMeiriVo[k].id == 117 ? 5 : listMeiriVo[k].limit)) + ")";
                        }
                    }
                    else
                    {
                        btnName += "(0/" + ((listMeiriVo[k].id == 117 ? 5 : listMeiriVo[k].limit)) + ")";
                    }

                    labName.text = btnName;
                }
            }

            grid.Reposition();
            // Only task rows are counted here: with 3 or fewer, the scroll position is reset
            // whatever the number of activity rows.
            if (taskVOList.Count() <= 3)
            {
                scrollView.ResetPosition();
            }

            if (MeVo.instance.Level >= 0)
            {
                // When the level check passes, each rebuild restarts the auto-main-task coroutine,
                // which then compares the new list against taskKey.
                AutoDoMainTask();
            }
        }

        public void AutoDoMainTask()
        {
            // Any running instance is stopped first, so at most one AutoMainTask started from here
            // runs at a time.
            if (task != null)
            {
                CoroutineManager.StopCoroutine(task);
            }
            task = CoroutineManager.StartCoroutine(AutoMainTask(), true);
        }

        /// <summary>
        /// Stops the coroutine and sets the key to string.Empty. Unlike ClearData's null, this lets
        /// the next run act as soon as the key differs.
        /// </summary>
        public void ResetTaskKey()
        {
            if (task != null)
            {
                CoroutineManager.StopCoroutine(task);
                task = null;
            }
            taskKey = string.Empty;
        }

        /// <summary>
        /// Handle of the running AutoMainTask coroutine, used to stop it before a restart or reset.
        /// </summary>
        private CoroutineTask task = null;
        /// <summary>
        /// Key of the main task last seen by AutoMainTask. Null means no key has been recorded yet.
        /// </summary>
        private string taskKey;
        /// <summary>
        /// Set when the main-task key has changed and auto action should happen. It is reset to
        /// false on every exit path of AutoMainTask.
        /// </summary>
        private bool doTask = false;
        /// <summary>
        /// Waits for any scene change to finish, then works only on a common map. It looks at the
        /// first Main task in the list and then stops. It does nothing if that task is unaccepted,
        /// is task 100085, or has subType 47 or TongTianTa. Otherwise it compares the task's key
        /// with taskKey and acts only when the key changed and the task is not waiting on a guide.
        /// </summary>
        private IEnumerator AutoMainTask()
        {
            string key = null;
            while (Singleton<MapMode>.Instance.IsChangingScene)
            {
                yield return 0;
            }
            // 在城市地图的时候才自动
            if (MapParser.Instance.IsCommonMap() == false)
            {
                yield break;
            }
            // 正在做主线任务，且没有在领取奖励的时候
            foreach (TaskVo vo in taskVOList)
            {
                if (vo.type == TaskType.Main)
                {
                    if (vo.Statu == TaskStatu.StatuUnAccept) break;
                    //竞技场任务不做自动寻路
                    if (vo.TaskId == 100085) break;
                    //先锋竞技 通天塔 不做自动
                    if (vo.SysTaskVo != null)
                        if (vo.SysTaskVo.subType == 47 || vo.SysTaskVo.subType == (uint)TaskSubType.TongTianTa) break;

                    key = TaskUtil.GetTaskKey(vo);

                    // On the first run after ClearData (taskKey null), the current key is only
                    // recorded. The task already present is not auto-run.
                    if (taskKey == null)
                    {
                        taskKey = key;
                        break;
                    }
                    if (doTask == false)
                    {
                        // The flag is set only when the key differs from the last one recorded, so
                        // the same task is never auto-run twice.
                        doTask = key != taskKey;
                    }
                    // 如果是引导任务的话，则不继续自动任务(等待后端检测)
                    if (doTask)
                    {
                        string info = TaskUtil.GetTraceInfo(vo);
                        string[] array = info.Split('.');
                        // A trace string such as "gd.12" names guide 12. If FunOpenMgr includes
                        // that guide, auto action is cancelled. A second part that is not an
                        // integer makes Int32.Parse throw.
                        if (array.Length > 1 && array[0] == "gd")
                        {
                            int idx = Int32.Parse(array[1]);
                            if (FunOpenMgr.Instance.IsIncludeGuide(idx))
                            {
                                doTask = false;
                            }
                        }
                    }

                    // 不重复做自己以前做的任务

                    if (doTask)
                    {
                        // The key is recorded before acting, so a restart during the loop below
                        // does not redo this task.
                        taskKey = key;
                        // 等一段时间再做任务，直到场景完成才开始做任务
                        yield return 0;
                        // Each frame it calls TaskUtil.AutoDoMainTask until that returns true or
                        // the player leaves the common map. An open FadeView stops the loop early
                        // and is handed the task id.
                        while (MapParser.Instance.IsCommonMap())
                        {
                            //过场动画中  停止自动任务
                            if (Singleton<Com.Game.Module.Story.FadeView>.Instance.IsOpened)
                            {
                                Singleton<Com.Game.Module.Story.FadeView>.Instance.TaskId = vo.TaskId;
                                doTask = false;
                                yield break;
                            }
                            if (TaskUtil.AutoDoMainTask(vo, taskKey) == false)
                            {
                                yield return 0;
                            }
                            else
                            {
                                doTask = false;
                                yield break;
                            }
                        }
                    }

                    doTask = false;
                    break;
                }
            }
            doTask = false;
            yield return 0;
        }

        private void OnDailyTaskBtnClick(GameObject go)
        {
            // Only rows with a numeric name (the activity rows) open the daily-task sub view;
            // other names fail TryParse and are ignored.
            uint explicitId = 0;
            if (uint.TryParse(go.transform.parent.name, out explicitId))
            {
                Singleton<ExperienceView>.Instance.OpenSubView(ExperienceView.SubViewType.DailyTask, explicitId);
            }
        }

        private void OnDailyTaskAddBtnClick(GameObject go)
        {
            // The parent row's name is the activity id. Ids with no case, and non-numeric names,
            // do nothing.
            uint explicitId = 0;
            if (uint.TryParse(go.transform.parent.name, out explicitId))
            {
                switch (explicitId)
                {
                    //世界BOSS  增加时间购买
                    case 117:
                        {
                            //增加时间
                            ConfirmView3.Instance.InitOpenView(WorldLeaderMode.Instance.bossInfo.remain, (uint)RobTimeModel.ActionkeyWorldBoss.actionkey_5, 0, null, null, 0);
                        }
                        break;
                    //每日竞技场
                    case 18:
                        {
                            //特殊处理  需要做cd时间判断
                            uint buyTimesFree = (uint)(ArenaMode.Instance.myArenaVo.buyTimes + BaseDataMgr.instance.GetDataById<SysPriceVo>(1901).diam.Length - ArenaMode.Instance.myArenaVo.challengeRemainTimes);
                            // Opens the buy dialog with the arena record's buyTimes and activity
                            // id 18.
                            ConfirmView3.Instance.InitOpenView(ArenaMode.Instance.myArenaVo.buyTimes, (uint)RobTimeModel.ActionkeyArena.actionkey_5, 0, null, null, 18);
                        }
                        break;
                    //经验本
                    case 441:
                        {
                            // For 441, the dialog opens for the first exp-type material dungeon
                            // whose map has data. If no such dungeon is found, nothing happens.
                            List<SysDungeonMaterial> listMaterial = BaseDataMgr.instance.GetDataListByType<SysDungeonMaterial>();
                            if (listMaterial == null)
                                return;

                            for (int i = 0; i < listMaterial.Count; i++)
                            {
                                if (listMaterial[i].type == (uint)MaterialCopyModel.copyType.exp)
                                {
                                    var bookMap = MaterialCopyModel.Instance.GetSysDungeonMaterial(listMaterial[i].map);
                                    if (bookMap != null)
                                    {
                                        ConfirmView3.Instance.InitOpenView(bookMap.buyTimes, (uint)RobTimeModel.ActionkeyMaterial.actionkey_4, 0, null, null, 441);
                                        return;
                                    }
                                }
                            }

                        }
                        break;
                    //银币副本
                    case 442:
                        {
                            List<SysDungeonMaterial> listMaterial = BaseDataMgr.instance.GetDataListByType<SysDungeonMaterial>();
                            if (listMaterial == null)
                                return;

                            for (int i = 0; i < listMaterial.Count; i++)
                            {
                                if (listMaterial[i].type == (uint)MaterialCopyModel.copyType.copy_money)
                                {
                                    var bookMap = MaterialCopyModel.Instance.GetSysDungeonMaterial(listMaterial[i].map);
                                    if (bookMap != null)
                                    {
                                        return;
                                    }
                                }
                            }

                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Orders ascending by Check, so finished activities come first. Example: A with order 5,
        /// not over, scores 5; B with order 8, over, scores -92; so B sorts before A.
        /// </summary>
        int Sort(SysDailyActivityVo vo, SysDailyActivityVo vo1)
        {
            return Check(vo) - Check(vo1);
        }

        int Check(SysDailyActivityVo vo)
        {
            // Subtracting 100 moves finished activities ahead of unfinished ones only while all
            // order values differ by less than 100.
            if (ExperienceMode.CheckIsOver((uint)vo.id))
            {
                return vo.order - 100;
            }
            return vo.order;
        }

        private void showEffect(GameObject go, bool isShow)
        {
        }


        /// <summary>
        ///  选取显示  //先取没有领取的，如果全领取，取默认显示的第一个
        /// </summary>
        /// <param name="listVo"></param>
        /// <returns></returns>
        private SysDailyActivityVo ReturnVo(List<SysDailyActivityVo> listVo)
        {
            foreach (SysDailyActivityVo vo in listVo)
            {
                if (ExperienceMode.Instance.Infos.ContainsKey((uint)vo.id) && ExperienceMode.Instance.Infos[(uint)vo.id].isReward == 0)
                {
                    return vo;
                }
            }

            foreach (SysDailyActivityVo vo in listVo)
            {
                if (!ExperienceMode.CheckIsOver((uint)vo.id))
                {
                    return vo;
                }
            }
            return null;
        }

        private void InitIcon(ItemContainer ic, SysDailyActivityVo vo)
        {
            // Sets the icon sprite from vo.icon and the frame from vo.color. The frame sprite is
            // also kept in the sp field.
            ItemSpriteExt.SetCommon(NGUITools.FindInChild<UISprite>(ic.gameObject, ItemContainer.IC_ICON), vo.icon);
            sp = NGUITools.FindInChild<UISprite>(ic.gameObject, ItemContainer.IC_EFFECT_BACKGROUND);
            ItemSpriteExt.SetCommon(sp, UIUtils.getItemFrameBorder(vo.color));
        }

        UISprite sp;

        /// <summary>
        /// 前往
        /// </summary>
        /// <param name="vo">Vo.</param>
        private void OnFlyToTask(TaskVo vo)
        {
            // Clicks less than 2 seconds after the last accepted one are ignored. Example: clicks
            // at 10.0 and 11.5 accept only the first, and a click at 12.1 is accepted again.
            if (Time.time - _btnClickLastTime < 2f)
            {
                return;
            }
            _btnClickLastTime = Time.time;

            TaskUtil.OnFlyToTask(vo);
            ShowGuide(false);
        }


        private float _btnClickLastTime;

        /// <summary>
        /// 快速完成
        /// </summary>
        /// <param name="taskVo"></param>
        private void OnQuicklyFinishClick(TaskVo taskVo)
        {
            // Number of remaining runs. Example: total 10 and accept 7 give 4. The price per run
            // is diam[0] of price record 4901.
            int needQuicklyCount = taskVo.taskCountInfo.total - taskVo.taskCountInfo.accept + 1;
            SysPriceVo sysPriceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4901);
            string warning = string.Empty;
            warning = string.Format(LanguageManager.GetWord("TaskNavigator_1700"), needQuicklyCount, (int)sysPriceVo.diam[0]);

            // The two buttons lead to OnOnceClick with the task type or OnAllClick with the task;
            // both later send the quick-finish request to TaskModel.
            ConfirmMgr.Instance.ShowCommonAlert(warning, "mainQuickFinish", () =>
            {
                byte type = (byte)taskVo.type;
                OnOnceClick(type);
            }, "扫荡一次", () =>
            {
                var task = taskVo;
                OnAllClick(task);
            }, "扫荡全部", 0, null);
        }

        private void OnOnceClick(byte type)
        {
            // If item 100238 is not in the bag, a confirm dialog keyed "TaskQuickFinishUseDiam"
            // must be accepted before request mode 1 is sent. With the item, mode 1 is sent
            // directly.
            uint has = GoodsMode.Instance.getGoodsCountInBag(100238, -1);
            string warning = string.Empty;
            string key = string.Empty;
            if (has <= 0)
            {
                warning = LanguageManager.GetWord("TaskNavigator_1600");
                key = "TaskQuickFinishUseDiam";
                ConfirmMgr.Instance.ShowOkCancelAlert2(warning, key, () =>
                {
                    TaskModel.Instance.RequsetFinishTaskQuickly(type, 1);
                });
            }
            else
            {
                TaskModel.Instance.RequsetFinishTaskQuickly(type, 1);
            }
        }
        private void OnAllClick(TaskVo selectTask)
        {
            uint has = GoodsMode.Instance.getGoodsCountInBag(100238, -1);
            int needQuicklyCount = selectTask.taskCountInfo.total - selectTask.taskCountInfo.accept + 1;
            SysPriceVo sysPriceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4901);
            string warning = string.Empty;
            string key = string.Empty;
            string taskName = TaskUtil.GetTaskTypeDesc(selectTask.type, true);
            // The dialog prices only the shortfall. Example: need 4, have 1, price 20 gives (4 -
            // 1) × 20 = 60. Mode 2 is sent after confirming, or directly when enough items are
            // held.
            if (has < needQuicklyCount)
            {
                warning = string.Format(LanguageManager.GetWord("TaskView_1000"), (needQuicklyCount - has) * (int)sysPriceVo.diam[0], taskName);

                key = "TaskQuickFinishUseDiam";

                ConfirmMgr.Instance.ShowOkCancelAlert2(warning, key, () =>
                {
                    TaskModel.Instance.RequsetFinishTaskQuickly((byte)selectTask.type, 2);
                });
            }
            else
            {
                TaskModel.Instance.RequsetFinishTaskQuickly((byte)selectTask.type, 2);
            }
        }

        private void OnClickTask(GameObject go)
        {
            // Requires the parent row's name to be a numeric task type; any other name makes
            // int.Parse throw.
            TaskType type = (TaskType)int.Parse(go.transform.parent.name);
            OnClickTask(type);
        }

        public void OnClickTask(TaskType type)
        {
            // Logs newbie step 10060 before every task click routed by type.
            StatisLog.SendNewbieStep(10060);
            // 更新
            TaskVo vo = TaskModel.Instance.GetTaskVoByType((int)type);
            OnClickTask(vo);
        }

        private void OnClickTask(TaskVo vo)
        {
            // Hides the guide first, so clicking a task always dismisses it before TaskUtil runs
            // the task.
            ShowGuide(false);
            TaskUtil.DoTask(vo);
        }

        /// <summary>
        /// Reads the current main task's trace string in the form "n.map.npc", for example
        /// "n.1001.55". If the map part equals the current map and the display's id equals the npc
        /// part, a TaskNpcEffect with the task icon is attached and remembered for
        /// UpdateNpcTaskEffect. Non-numeric parts make UInt32.Parse throw.
        /// </summary>
        public void SetNpcTaskEffect(BaseDisplay display)
        {
            if (display == null)
            {
                return;
            }
            if (display.gameObject == null)
            {
                return;
            }
            TaskVo vo = TaskModel.Instance.CurrentMainTaskVo;
            if (vo == null)
            {
                return;
            }
            string info = TaskUtil.GetTraceInfo(vo);
            string[] array = info.Split('.');
            if (array[0] == "n")
            {
                uint ID = UInt32.Parse(array[1]);

                if (ID == MapParser.Instance.MapId && display.GetVo().Id == UInt32.Parse(array[2]))
                {

                    TaskNpcEffect te = NGUITools.AddMissingComponent<TaskNpcEffect>(display.gameObject);
                    te.Display = display;
                    te.EffectId = vo.TaskIcon;
                    _lastNPCId = ID;
                    _lastNPCEffect = te;
                }
            }
        }

        TaskNpcEffect _lastNPCEffect = null;
        uint _lastNPCId = 0;
        /// <summary>
        /// First turns off the previously marked NPC effect by setting its EffectId to 0. Then it
        /// picks a trace string by status: trace_accept for unaccepted tasks, trace_com for
        /// accepted tasks that can be committed. When that string is "n.map.npc" on the current
        /// map, the npc part, held in mapId, selects the display that gets the effect. Other states
        /// leave mapId at 0 and mark nothing.
        /// </summary>
        public void UpdateNpcTaskEffect()
        {
            if (_lastNPCEffect != null)
            {
                _lastNPCEffect.EffectId = 0;
                _lastNPCEffect = null;
            }

            TaskVo vo = TaskModel.Instance.CurrentMainTaskVo;
            if (vo == null)
            {
                return;
            }
            if (vo.SysTaskVo == null)
            {
                return;
            }
            uint mapId = 0;
            switch (vo.Statu)
            {
                case TaskStatu.StatuUnAccept:
                    {
                        var data = vo.SysTaskVo.trace_accept;

                        var strArry = data.Split('.');
                        if (strArry[0] == "n")
                        {
                            UInt32 nid = UInt32.Parse(strArry[1]);
                            if (nid == MapParser.Instance.MapId)
                            {
                                mapId = UInt32.Parse(strArry[2]);
                            }
                        }
                        break;
                    }
                case TaskStatu.StatuAccepted:
                    {
                        if (vo.CanCommit)
                        {
                            var data = vo.SysTaskVo.trace_uncom;
                            var strArry = data.Split('.');
                            data = vo.SysTaskVo.trace_com;
                            strArry = data.Split('.');
                            if (strArry[0] == "n")
                            {
                                UInt32 nid = UInt32.Parse(strArry[1]);
                                if (nid == MapParser.Instance.MapId)
                                {
                                    mapId = UInt32.Parse(strArry[2]);
                                }
                            }
                        }
                        else
                        {
                            var data = vo.SysTaskVo.trace_accept;
                            var strArry = data.Split('.');
                        }
                        break;
                    }
                case TaskStatu.StatuFinished:
                    {
                        var data = vo.SysTaskVo.trace_com;
                        var strArry = data.Split('.');
                    }
                    break;
            }
            if (mapId > 0)
            {
                BaseDisplay display = AppMap.Instance.GetNpcDisplay(mapId);
                if (display != null && display.gameObject != null)
                {
                    TaskNpcEffect te = NGUITools.AddMissingComponent<TaskNpcEffect>(display.gameObject);
                    te.Display = display;
                    te.EffectId = vo.TaskIcon;
                    _lastNPCId = mapId;
                    _lastNPCEffect = te;
                }
            }
        }

        /// <summary>
        /// Refreshes the texts of the three Guild sub-type rows only.
        /// </summary>
        public void Udpate()
        {
            UpdateTaskTextByType(TaskType.Guild1);
            UpdateTaskTextByType(TaskType.Guild2);
            UpdateTaskTextByType(TaskType.Guild3);
        }

        public void UpdateTaskTextByType(TaskType type)
        {
            UpdateTaskTextByVo(TaskModel.Instance.GetTaskVoByType((int)type));
        }

        /// <summary>
        /// Refreshes one task row's text. It returns before Init or for a null task. The row is
        /// found by a name equal to the numeric task type; if no such row exists, nothing happens.
        /// A player below the type's open level gets the row hidden.
        /// </summary>
        public void UpdateTaskTextByVo(TaskVo task)
        {
            if (gameObject == null)
            {
                return;
            }
            if (task == null)
            {
                return;
            }

            // Map types 7 and 8 pass false to SetActive; all other maps pass true.
            if (MapParser.Instance.MapVo.type == 7 || MapParser.Instance.MapVo.type == 8)
            {
                SetActive(false);
            }
            else
            {
                SetActive(true);
            }
            GameObject taskItemGo = NGUITools.FindChild(grid.gameObject, ((int)task.type).ToString());
            if (taskItemGo == null)
            {
                return;
            }

            if (task == null || MeVo.instance.Level < TaskModel.Instance.GetTaskTypeOpenLv(task.type))
            {
                taskItemGo.SetActive(false);
                return;
            }
            taskItemGo.SetActive(true);
            UpdateTaskText(task, taskItemGo);
        }

        /// <summary>
        /// Fills a row's "name" label and "tips" label. The first matching branch wins: daily task,
        /// team task, the 600000 task, the daily-activity summary, Guild, ChangeJob, and then a
        /// general branch. Several branches return early; the rest fall through to the shared
        /// description step at the end.
        /// </summary>
        private void UpdateTaskText(TaskVo task, GameObject taskItemGo, SysDailyActivityVo vo = null)
        {
            UILabel labTaskType = NGUITools.FindInChild<UILabel>(taskItemGo, "tips");
            UILabel text = NGUITools.FindInChild<UILabel>(taskItemGo, "name");

            if (task == null || taskItemGo == null)
            {
                return;
            }
            bool isExt = false;

            // The border effect shows for tasks that can be committed, except Exp tasks.
            loadBordEffect(taskItemGo, task.CanCommit && task.type != TaskType.Exp);

            //全部都是本地数据读取了
            if (TaskModel.Instance.dailyTaskIdList.Contains(task.TaskId)) //日常任务
            {
                if (ExperienceMode.Instance.Infos.ContainsKey(task.TaskId))
                {
                    // Uses the server total when positive, else the config number. Example: count
                    // 1, totalTimes 0, number 3 gives "name(1/3)". Without a server record the
                    // count shows 0.
                    if (ExperienceMode.Instance.Infos[task.TaskId].totalTimes > 0)
                    {
                        SetTaskText(string.Format("{0}({1}/{2})",
                            task.sysDailyTaskVo.name,
                            ExperienceMode.Instance.Infos[task.TaskId].count,
                            ExperienceMode.Instance.Infos[task.TaskId].totalTimes), text, task.type);
                    }
                    else
                    {
                        SetTaskText(string.Format("{0}({1}/{2})",
                            task.sysDailyTaskVo.name,
                            ExperienceMode.Instance.Infos[task.TaskId].count,
                            task.sysDailyTaskVo.number), text, task.type);
                    }
                    SetTaskContentText(task.sysDailyTaskVo.desc, labTaskType, task.type);
                }
                else
                {
                    SetTaskContentText(task.sysDailyTaskVo.desc, labTaskType, task.type);
                    SetTaskText(string.Format("{0}({1}/{2})", task.sysDailyTaskVo.name, 0, task.sysDailyTaskVo.number), text, task.type);
                }
                return;
            }
            else if (task.IsTeamTask)//血脉任务
            {
                // The shown count is the next run. Example: 2 done with max 5 shows "(3/5)"; 5
                // done with max 5 gives 6 > 5, so the full text is shown.
                int num = BloodTaskMode.Instance.TeamTaksNum + 1;
                int maxNum = BloodTaskMode.Instance.TeamTaskMaxNum;
                if (num > maxNum)
                {
                    text.text = "血脉任务（次数已满）";
                }
                else
                {
                    text.text = string.Format("血脉任务({0}/{1})", num, maxNum);
                }
                labTaskType.text = task.SysTeamTask.describe;
                return;
            }
 
            else if (task.TaskId == 600000) //酒馆任务
            {
                text.text = "酒馆任务";
                labTaskType.text = "找到酒馆老板";
            }
            else if (task.TaskId == UInt32.MaxValue) //每日必玩
            {
                SetTaskText(LanguageManager.GetWord("TaskNavigator_1200"), text, task.type);

                // With no activity chosen, a fallback text is shown. For a finished activity the
                // count shows limit/limit followed by a green suffix. Otherwise it shows
                // count/totalTimes when totalTimes is positive, else count/limit, or 0/limit
                // without a server record.
                if (vo == null)
                {
                    SetTaskContentText(LanguageManager.GetWord("TaskNavigator_1300"), labTaskType, task.type);
                }
                else if (ExperienceMode.CheckIsOver((uint)vo.id))
                {
                    SetTaskContentText("[FFFFFF]" + string.Format("{0}({1}/{2})", vo.name, vo.limit, vo.limit) + "[00ff00]" + LanguageManager.GetWord("TaskNavigator_1800"), labTaskType, task.type);
                }
                else
                {
                    if (ExperienceMode.Instance.Infos.ContainsKey((uint)vo.id))
                    {
                        if (ExperienceMode.Instance.Infos[(uint)vo.id].totalTimes > 0)
                        {
                            SetTaskContentText("[FFFFFF]" + string.Format("{0}({1}/{2})", vo.name,
                                          ExperienceMode.Instance.Infos[(uint)vo.id].count,
                                          ExperienceMode.Instance.Infos[(uint)vo.id].totalTimes), labTaskType, task.type);
                        }
                        else
                        {
                            SetTaskContentText("[FFFFFF]" + string.Format("{0}({1}/{2})", vo.name,
                                          ExperienceMode.Instance.Infos[(uint)vo.id].count,
                                          vo.limit), labTaskType, task.type);
                        }
                    }
                    else
                    {
                        SetTaskContentText("[FFFFFF]" + string.Format("{0}({1}/{2})", vo.name, 0, vo.limit), labTaskType, task.type);
                    }
                }
                return;
            }
            else if (task.type == TaskType.Guild) //军团任务
            {
                // Only the loop record with type 30 is used. Without one, the Guild row's labels
                // are left unchanged.
                PCustomDataType.PTaskCount taskLoopInfo = TaskModel.Instance.TaskLoopInfo.Find((PCustomDataType.PTaskCount p) => { return p.type == 30; });
                if (taskLoopInfo != null)//有军团任务 则显示
                {
                    SetTaskText(string.Format("{0}[00ff00]({1}/{2})[-]", task.SysTaskVo.name, taskLoopInfo.accept, taskLoopInfo.total), text, task.type);
                    if (task.CanCommit)
                    {
                        labTaskType.text = string.Format(task.SysTaskVo.com_text);
                    }
                    else
                    {
                        labTaskType.text = string.Format(task.SysTaskVo.uncom_text);
                    }
                    PCustomDataType.PKeyValue info = TaskModel.Instance.guildTrapsTime.Find(p => p.key == task.trackId);
                    if (info != null)
                    {
                        // The refresh countdown is the record's value minus the server timestamp.
                        // Example: 1000 − 940 = 60 seconds, shown in mm:ss form.
                        labTaskType.text = labTaskType.text + "[00ff00]" + TimeUtil.GetTimeMmss(((int)info.val - ServerTime.Instance.Timestamp)) + " 刷新";
                    }
                }
                return;
            }
            else if (task.type == TaskType.ChangeJob)//转职任务
            {
                SetTaskText(task.SysTaskVo.name, text, task.type);
                string des = TaskUtil.GetTaskDescribe(task);
                SetTaskContentText(des, labTaskType, task.type);
                return;
            }
            else
            {
                if (task.IsZhiXian && task.SysTaskVo.subType == (uint)TaskSubType.Lvl40_DufuChallege)
                {
                    // This sub-type shows a live countdown instead of the type text;
                    // showZhiXianTime drives the label once per second.
                    showZhiXianTime(text, task);
                }
                else if (task.type == TaskType.ZhiXian)//挑战任务
                {
                    SetTaskText(TaskUtil.GetTaskTypeDesc(task, true, true), text, task.type);
                    // The first two integers of req select the fight-point title record. The label
                    // is green when the player's fight point meets that record's score and red
                    // otherwise.
                    int[] fightPointArr = StringUtils.GetArrayStringToInt(task.SysTaskVo.req);
                    int fightPoint = BaseDataMgr.instance.GetDataById<SysFightPointTitleVo>((uint)fightPointArr[0], (uint)fightPointArr[1]).score;
                    string msg;
                    if (MeVo.instance.FightPoint >= (uint)fightPoint)
                    {
                        msg = "战力要求:" + "[129F31]" + MeVo.instance.FightPoint + "/[FFFFFF]" + fightPoint;
                    }
                    else
                    {
                        msg = "战力要求:" + "[ee7474]" + MeVo.instance.FightPoint + "/[FFFFFF]" + fightPoint;
                    }
                    SetTaskContentText(msg, labTaskType, task.type);
                    return;
                }
                else if (task.type == TaskType.Main)//主线任务
                {
                    //处理等级不够 不显示描述的问题
                    if (!task.CanTake && task.Level > MeVo.instance.Level)
                    {
                        SetTaskText(string.Format("升级至{0}级", task.Level), text, task.type);
                    }
                    else
                    {
                        //特殊处理
                        if (task.SysTaskVo.subType == (uint)(TaskSubType.TongTianTa))
                        {
                            SetTaskText(TaskUtil.GetTaskTypeDesc(task, true, true) + string.Format("[00ff00]({0}/{1})", task.Num, task.Sum), text, task.type);
                        }
                        else
                        {
                            SetTaskText(TaskUtil.GetTaskTypeDesc(task, true, true), text, task.type);
                        }
                    }
                }
                else
                {
                    //其他    藏宝事件就这里
                    SetTaskText(TaskUtil.GetTaskTypeDesc(task, true, true), text, task.type);
                }
            }

            if (isExt)
                SetTaskText("敬请期待", text, task.type);

            // The description is written here for every branch that did not return. For a task
            // that cannot be taken it is then replaced by lvlup_text: used as-is for Main tasks,
            // and formatted with the task level for the others.
            SetTaskContentText(TaskUtil.GetTaskDescribe(task), labTaskType, task.type);

            //未达到接取等级的 描述不一样
            if (task.type == TaskType.Main)
            {
                if (!task.CanTake)
                {
                    SetTaskContentText(task.SysTaskVo.lvlup_text, labTaskType, task.type);
                }
            }
            else
            {
                if (!task.CanTake)
                {
                    SetTaskContentText(string.Format(task.SysTaskVo.lvlup_text, task.Level), labTaskType, task.type);
                }
            }
        }


        /// <summary>
        /// 设置任务描述
        /// </summary>
        /// <param name="txt"></param>
        /// <param name="text"></param>
        public void SetTaskContentText(string txt, UILabel text, TaskType type)
        {
            text.text = txt;
        }

        /// <summary>
        /// Wraps the text in an NGUI colour tag chosen by type. Main is "ee7474", the listed daily,
        /// guild and change-job types are white, and every other type is "ffde7a". Example: Main
        /// with "abc" gives "[ee7474]abc[-]".
        /// </summary>
        public void SetTaskText(string txt, UILabel text, TaskType type)
        {
            string format = null;
            switch (type)
            {
                case TaskType.Main:
                    format = "[ee7474]{0}[-]";
                    break;
                case TaskType.Week:
                    format = "[ffffff]{0}[-]";
                    break;
                case TaskType.Guild:
                    format = "[ffffff]{0}[-]";
                    break;
                case TaskType.Exp:
                    format = "[ffffff]{0}[-]";
                    break;
                case TaskType.ChangeJob:
                    format = "[ffffff]{0}[-]";
                    break;
                case TaskType.Guild1:
                    format = "[ffffff]{0}[-]";
                    break;
                case TaskType.Guild2:
                    format = "[ffffff]{0}[-]";
                    break;
                case TaskType.Guild3:
                    format = "[ffffff]{0}[-]";
                    break;

                default:
                    format = "[ffde7a]{0}[-]";
                    break;
            }

            text.text = string.Format(format, txt);
        }
        //刷新军团任务
        public void updateGuildText(TaskVo task)
        {
            UpdateTaskTextByVo(task);
        }
        //刷新主线任务
        public void updateMainTaskText(TaskVo task)
        {
            UpdateTaskTextByVo(task);
        }

        #region DataUpdated
        /// <summary>
        /// 注册事件
        /// </summary>
        void RegisterEvent()
        {
            // Removing before adding means RegisterEvent can be called any number of times and
            // each handler stays subscribed once.
            RemoveEvent();
            TaskModel.Instance.dataUpdated += this.DataUpdated;
            RoleMode.Instance.dataUpdated += this.DataUpdated;
            TaskModel.Instance.dataUpdatedWithParam += this.DataUpdatedWithParam;
            ExperienceMode.Instance.dataUpdated += this.DataUpdated;
        }

        /// <summary>
        /// 移除事件
        /// </summary>
        void RemoveEvent()
        {
            TaskModel.Instance.dataUpdated -= this.DataUpdated;
            TaskModel.Instance.dataUpdatedWithParam -= this.DataUpdatedWithParam;
            RoleMode.Instance.dataUpdated -= this.DataUpdated;
            ExperienceMode.Instance.dataUpdated -= this.DataUpdated;
        }

        /// <summary>
        /// 数据更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="code"></param>
        private void DataUpdated(object sender, int code)
        {
            // TaskModel codes 10, 11 and 13 rebuild the whole list; other codes are ignored.
            if (sender == TaskModel.Instance)
            {
                if (code == 10)
                {
                    SetAllTask(true);
                }
                else if (code == 11 || code == 13)
                {
                    SetAllTask(true);
                }
            }
            else if (sender == RoleMode.Instance)
            {
                // A player upgrade rebuilds the list, since level gates decide names and texts. An
                // attribute update refreshes only the ZhiXian row, whose label shows the
                // fight-point requirement.
                if (code == RoleMode.Instance.PLAYER_UPGRADE_INFO)
                {
                    SetAllTask(true);
                }
                else if (code == RoleMode.Instance.UPDATE_ROLE_ATTR)
                {
                    UpdateTaskTextByType(TaskType.ZhiXian);
                }
            }
            if (sender == ExperienceMode.Instance)
            {
                if (code == 10)
                {
                    // ExperienceMode code 10 rebuilds the list after a 0.3-second delay through
                    // vp_Timer; codes 2 and 11 rebuild it at once.
                    vp_Timer.In(0.3f, () =>
                    {
                        SetAllTask(true);
                    }, null);
                }
                if (code == 2 || code == 11)
                {
                    SetAllTask(false);             //更新可领取状态
                }
            }
        }
        private void DataUpdatedWithParam(object sender, int code, object args)
        {
            if (sender == TaskModel.Instance)
            {
                // Code 12 carries a TaskVo and refreshes only that row. Any other argument type
                // becomes null through as, and UpdateTaskTextByVo ignores null.
                if (code == 12)
                {
                    TaskVo task = args as TaskVo;
                    UpdateTaskTextByVo(task);
                }
            }
        }
        #endregion

        #region   限时任务
        /// <summary>
        /// 倒计时提示时间
        /// </summary>
        public void showZhiXianTime(UILabel txtTaskType, TaskVo vo, bool isStop = false)
        {
            // With isStop, the remaining time is zeroed and timers registered under "showZXTime"
            // are cancelled. Otherwise the task's remaining time and the label are stored: more
            // than 1 second starts the countdown, and 1 or less shows the expired text at once.
            if (isStop)
            {
                remainTime = 0;
                vp_Timer.CancelAll("showZXTime");
            }
            else
            {
                remainTime = (int)vo.RemainTime;
                txtZhiXian = txtTaskType;
                if (remainTime > 1)
                {
                    showZXTime();
                }
                else
                {
                    SetTaskText(LanguageManager.GetWord("TaskNavigator_1400"), txtTaskType, vo.type);
                }
            }
        }

        /// <summary>
        /// Seconds left on the countdown, shared by every call, so starting a new countdown
        /// replaces the old one.
        /// </summary>
        private int remainTime = 0;
        /// <summary>
        /// The label the countdown writes to. Only one label is tracked at a time.
        /// </summary>
        UILabel txtZhiXian;
        private void showZXTime()
        {
            // Cancels pending "showZXTime" timers before each tick so repeated starts do not
            // schedule extra ticks.
            vp_Timer.CancelAll("showZXTime");

            // Decrements before displaying. Example: starting at 3, the label shows 2, then 1, and
            // when the value reaches 0 no further tick is scheduled.
            remainTime--;
            if (txtZhiXian != null && remainTime > 0)
            {
                String time = TimeUtil.GetTimeHhmmss(remainTime);
                txtZhiXian.text = LanguageManager.GetWord("TaskNavigator_1500") + "(" + time + ")";
                vp_Timer.In(1f, showZXTime, null);
            }
        }

        #endregion
    }
}
