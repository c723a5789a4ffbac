/*
 * Drives a task window whose left grid lists tasks from one of two tabs (taken or can-take) and
 * whose right panel shows the selected entry's details, rewards and action buttons. OpenView
 * records the tab and HandleAfterOpenView activates the matching toggle, copies the time counters
 * from TaskModel, picks a task to select and calls showAll. showAll rebuilds the grid through
 * SetGrid and then passes one item to onGridItemClick. That handler reads the item's GameObject
 * name: if it is a daily id it shows the daily panel, otherwise it treats the name as a TaskType
 * number and calls ShowTaskDetails. TaskModel's dataUpdated event re-enters this path while the
 * view is registered, and selectTask, curSelectBtn and togType carry the selection between these
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.game.Public.Confirm;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module.Experience;
using com.game.module.Guide;
using com.game.sound;
using com.game.utils;
using com.game.vo;
using UnityEngine;
using Com.Game.Module.Role;

namespace com.game.module.Task
{
	public class TaskView:BaseView<TaskView>
	{
		public UIToggle togTaken;			//已接
		public UIToggle togCanTake;			//可接

		private GameObject baseGridItemGo;

		private GameObject noneGo;

		private UIScrollView scrollView;	//左侧滚动列表
		private UIGrid grid;				//左侧列表
		/// <summary>
		/// Static, so it keeps its value across openings of the view. The can-take tips sprite is
		/// shown only while this flag is set and TaskModel reports a takeable task, and choosing
		/// the can-take tab clears it.
		/// </summary>
		private static bool _canShowHHHDCanAccept = false;

		private GameObject rightGo;
		private GameObject line;

		private GameObject reward;				//奖励父节点
		private GameObject rewardGridItemTemplate;
		private UIGrid rewardGrid;

		private UILabel txtTaskName;
		public Button btnGo;					//前往
		public Button btnGiveup;				//放弃
	    public Button btn_one;					//喇叭
		public Button btn_QuickFinish;			//一键完成


		private UILabel txt1;
		private UILabel txt2;
		private UILabel txt3;

		private UILabel title1;
		private UILabel title2;
		private UILabel title3;

		private UILabel snacksNum;          //当前零食拥有数量

		private UISprite hhhdCanAccept;		//护花行动可接任务
		/// <summary>
		/// The task whose details fill the right panel. It is set on open and by clicks on task
		/// items, cleared on close, and read later by the Go, give-up and quick-finish handlers.
		/// </summary>
		public TaskVo selectTask;

		private GameObject txt2Parent;
		private GameObject txt3Parent;
		private SysPriceVo m_StarPriceVo;

		private UILabel lab_free_times;
		private int goldTimes;
		private int expTimes;

		/// <summary>
		/// Maps a daily id to its grid item. SetDailyInfo fills it, and ShowTaskDetails shows or
		/// hides these items depending on whether ExperienceMode holds an entry for the id.
		/// </summary>
		private Dictionary<uint , GameObject> dailyDic = new Dictionary<uint, GameObject>();

	    private GameObject rewardParent;
        private GameObject snacksNumParent;
        private GameObject snacksGo;
	    /// <summary>
	    /// The currently highlighted grid button. onGridItemClick uses it to switch the previous
	    /// highlight off, and OnBtnGoClick reads its name, so it must be set before Go is pressed.
	    /// </summary>
	    private Button curSelectBtn = null;
	    private UILabel goLabel;

        public int ExpTimes
	    {
	        get { return expTimes; }
	        set { expTimes = value; }
	    }

	    public int GoldTimes
	    {
            get { return goldTimes;}
            set { goldTimes = value; }
	    }

        /// <summary>
        /// The active tab. It defaults to taken, is set by OpenView and OnTogChange, and is reset
        /// to taken on close; panelID and isTakenTog both read it.
        /// </summary>
        TaskTogView togType;

        private bool isTakenTog
        {
            get { return togType == TaskTogView.taken; }
        }

        public enum TaskTogView
        {
            taken,
            canTake
        }

        public TaskView ()
		{

		}

		public override string url {
			get{
				return "UI/Task/TaskView.assetbundle";
			}
		}

		public override ViewLayer layerType {
			get {
				return ViewLayer.MiddleLayer;
			}
		}

		public override bool isDestroy {
			get {
				return true;
			}
		}

		public override bool IsHideMainView {
			get {
				return true;
			}
		}

		/// <summary>
		/// Reports 168 while the can-take tab is active and 167 otherwise, so the value follows the
		/// tab.
		/// </summary>
		public override int panelID
	    {
	        get
	        {
                if (togType == TaskTogView.canTake)
                    return 168;

	            return 167;
	        }
	    }

		/// <summary>
		/// Widgets are found by fixed hierarchy paths. The first child of the task grid and of the
		/// reward grid is kept as the clone template, so the prefab needs at least one child in
		/// each. The reward block, line, free-times label and snack counter start hidden.
		/// </summary>
		protected override void Init ()
		{
			this.FindInChild<Button>("window/btn_close").onClick = e => CloseView();
			
			togTaken = this.FindInChild<UIToggle>("window/function/cur");
			togCanTake = this.FindInChild<UIToggle>("window/function/cantake");
			// Both toggles share one handler, which uses UIToggle.current to tell which toggle
			// fired.
			togCanTake.onStateChange = togTaken.onStateChange = OnTogChange;
			hhhdCanAccept = this.FindInChild<UISprite>("window/function/cantake/tips");
			hhhdCanAccept.gameObject.SetActive (false);

			noneGo = this.FindChild ("window/left/none");
			scrollView = this.FindInChild<UIScrollView> ("window/left/body/ScrollView");
			grid = this.FindInChild<UIGrid> ("window/left/body/ScrollView/Grid");
			// The template is also slot 0 of the grid, because SetGrid reuses existing children by
			// index before it clones new ones.
			baseGridItemGo = grid.transform.GetChild (0).gameObject;
			noneGo.SetActive (false);
			btnGo = this.FindInChild<Button> ("window/right/btn_go");
		    btn_one = this.FindInChild<Button>("window/right/btn_one");
		    btn_one.onClick = OnClickBtnOne;
		    btn_QuickFinish = this.FindInChild<Button>("window/right/btn_QuickFinish");
		    btn_QuickFinish.onClick = OnQuickFinishClick;
		    btnGiveup = this.FindInChild<Button>("window/right/btn_giveup");
			rightGo = this.FindChild ("window/right");

			line = FindChild ("window/right/line");
			line.SetActive (false);
			reward = FindChild ("window/right/reward/reward");
			rewardParent = FindChild("window/right/reward");
			rewardParent.SetActive(false);
			rewardGrid = this.FindInChild<UIGrid> ("window/right/reward/items");
			rewardGridItemTemplate = rewardGrid.transform.GetChild (0).gameObject;

			txtTaskName = this.FindInChild<UILabel> ("window/right/taskName");

			txt1 = this.FindInChild<UILabel> ("window/right/txt1/txt1");
			this.FindInChild<Button> ("window/right/txt1").onClick = OnClickTask;

			txt2 = this.FindInChild<UILabel> ("window/right/txt2/txt2");
			txt2Parent = FindChild("window/right/txt2");
			txt3 = this.FindInChild<UILabel> ("window/right/txt3/txt3");
			txt3Parent = FindChild("window/right/txt3");


            title1 = this.FindInChild<UILabel>("window/right/txt1/title");
            title2 = this.FindInChild<UILabel>("window/right/txt2/title");
            title3 = this.FindInChild<UILabel>("window/right/txt3/title");
            InitTxtColorChange();

			lab_free_times = this.FindInChild<UILabel>("window/right/lab_free_times");
			lab_free_times.gameObject.SetActive(false);

			btnGiveup.onClick = OnBtnGiveupClick;
			m_StarPriceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4800);

		    snacksNum = this.FindInChild<UILabel>("window/right/snackNum/snackNum");
		    snacksNumParent = FindChild("window/right/snackNum");
            snacksNumParent.SetActive(false);
        }

	    private void InitTxtColorChange()
	    {
	    }

		public void OpenView(TaskTogView type = TaskTogView.taken)
        {   
            // The tab is stored before base.OpenView so that HandleAfterOpenView and panelID
            // already see it.
            togType = type;
            base.OpenView();
		}

		/// <summary>
		/// Also runs again for model update codes 10 and 11, so it must be able to rebuild a view
		/// that is already open.
		/// </summary>
		protected override void HandleAfterOpenView ()
		{
            switch (togType)
			{
			    case TaskTogView.taken:
			        togTaken.startsActive = true;//配合togCanTake.startsActive = true
			        togTaken.value = true;
			        break;

                case TaskTogView.canTake:
			        togCanTake.startsActive = true;
			        togCanTake.value = true;
			        break;

			}
			
            expTimes = TaskModel.Instance.ExpTimes;
            goldTimes = TaskModel.Instance.GoldTimes;

			// Prefers TaskUtil.m_CurrTask, which OnClickBtnOne sets, and otherwise falls back to
			// the main task. Either value may be null, and showAll handles that case.
			selectTask = TaskUtil.m_CurrTask ?? TaskModel.Instance.GetTaskVoByType(TaskType.Main);
		
			showAll ();
		}

		protected override void HandleBeforeCloseView ()
		{
			// Clearing the selection and resetting the tab means the next open starts fresh on the
			// taken tab unless OpenView is passed another tab.
			selectTask = null;
			curSelectBtn = null;
            togType = TaskTogView.taken;
		}

		public override void RegisterUpdateHandler ()
		{
			TaskModel.Instance.dataUpdated += ModeUpdate;
		}
		public override void CancelUpdateHandler ()
		{
			TaskModel.Instance.dataUpdated -= ModeUpdate;
		}

		/// <summary>
		/// Only events raised by TaskModel.Instance are handled. Codes 10 and 11 rebuild the whole
		/// view, and code 14 redraws only the right panel for the current selectTask.
		/// </summary>
		private void ModeUpdate(object sender,int code)
		{
			if (sender == TaskModel.Instance) {
				if (code == 10 || code == 11) {
					HandleAfterOpenView ();
				} else if (code == 14) {
					ShowTaskDetails (selectTask);
				}
                else if(code == 16)
                {

                }
			}
		}

	    #region 左侧列表

	    /// <summary>
	    /// Selection priority is: the item matching selectTask's type, then the first active grid
	    /// child, then nothing. With nothing selected the right panel is hidden. While guide type
	    /// 122 is running the method returns at once, leaving the grid as it was.
	    /// </summary>
	    private void showAll()
        {   
			if (GuideModel.Instance.IsShowGuide && GuideScriptManager.Instance.curGuideType == 122) {
				return;
			}

            SetGrid();//左

            // GetChild(0) relies on the template child that always stays in the grid. If no child
            // is active, the loop ends on the last child, which is inactive, so the final else
            // branch hides the right panel.
            GameObject firstItem = grid.transform.GetChild(0).gameObject;
            if (!firstItem.activeSelf)
            {
                for (int i = 0; i < grid.transform.childCount; i++)
                {
                    firstItem = grid.transform.GetChild(i).gameObject;

                    if (firstItem.activeSelf)
                        break;
                }
            }

            Button selectBtn = selectTask != null ? GetLeftGridItemByType(selectTask.type) : null;
            if (selectBtn != null)
                onGridItemClick(selectBtn.gameObject);
            else if (firstItem.activeSelf)
                onGridItemClick(firstItem);
            else
                rightGo.SetActive(false);

			// The pending callback fires once after a completed refresh and is then cleared, so it
			// does not run on later refreshes.
			if (updateCallback != null) {
				updateCallback();
				updateCallback = null;
			}
		}

		/// <summary>
		/// All children are hidden first, then slot i is reused or cloned for list entry i. An
		/// entry whose is_visible is not 1 is skipped with its slot left hidden. For example, with
		/// three tasks where the second is invisible, children 0 and 2 are shown and child 1 stays
		/// hidden. Each item is named after its task type number, which onGridItemClick and
		/// GetLeftGridItemByType parse.
		/// </summary>
		private void SetGrid()
        {
			for (int i = 0; i < grid.transform.childCount; i++) {
				grid.transform.GetChild (i).gameObject.SetActive (false);
			}

			List<TaskVo> list = new List<TaskVo> ();

			if (isTakenTog) {
			    list = TaskModel.Instance.GetDoingTaskList();

				// Only the taken list is sorted, ascending by type; the can-take list keeps the
				// model's order.
				list.Sort ((l ,r)=>{return l.type.CompareTo(r.type);});
            }
            else {
                list = TaskModel.Instance.GetCanTakeReallyTaskList();
            }
                

            // The empty hint appears only on the can-take tab. An empty taken tab just ends with
            // the right panel hidden by showAll.
            noneGo.SetActive (!isTakenTog && list.Count() <= 0);
			hhhdCanAccept.gameObject.SetActive (_canShowHHHDCanAccept && TaskModel.Instance.HasCanTakeTask ());

			for (int i = 0; i < list.Count(); i++)
            {
			    TaskVo taskVo = list[i];

			    if (taskVo.SysTaskVo.is_visible != 1) continue;
				GameObject itemGo;
				if (i < grid.transform.childCount) {
					itemGo = grid.transform.GetChild (i).gameObject;
				} else {
					itemGo = NGUITools.AddChild (grid.gameObject, baseGridItemGo);
				}
				itemGo.SetActive (true);
				itemGo.name = taskVo.SysTaskVo.type.ToString ();
                UILabel txt1 = itemGo.FindInChild<UILabel>("bg1/txt");

                UILabel txt2 = itemGo.FindInChild<UILabel>("bg2/txt");

                // Accepted tasks are described from the task object; unaccepted ones only from
                // their type.
                if (taskVo.Statu != TaskStatu.StatuUnAccept)
                {
                    txt2.text = TaskUtil.GetTaskTypeDesc(taskVo, true, true);
                    txt1.text = TaskUtil.GetTaskTypeDesc(taskVo, true, true);
                }
                else
                {
                    txt2.text = TaskUtil.GetTaskTypeDesc(taskVo.type, true, true);
                    txt1.text = TaskUtil.GetTaskTypeDesc(taskVo.type, true, true);
                }
                


				Button btn = itemGo.GetComponent <Button>();
				btn.onClick = onGridItemClick;
                // Restores the highlight of the previous selection by comparing TaskIds after the
                // rebuild.
                btn.highLight.SetActive(selectTask != null && taskVo.TaskId == selectTask.TaskId);
                
            }

            grid.Reposition();
			scrollView.ResetPosition ();
		}

	    private void SetDailyInfo()
	    {
            // Items are found by their unikey name before cloning, so repeated calls reuse grid
            // children. Each unikey must be unique in dailyTaskList, because Add throws on a
            // repeated key.
            dailyDic.Clear();
            foreach (var siDailyTaskVo in TaskModel.Instance.dailyTaskList)
            {

                // Entries whose progress count has reached the required number are left out. For
                // example, count 3 with number 3 is skipped, while count 2 is listed as
                // "name(2/3)".
                if (ExperienceMode.Instance.Infos.ContainsKey(siDailyTaskVo.unikey) && ExperienceMode.Instance.Infos[siDailyTaskVo.unikey].count >= siDailyTaskVo.number)
                  continue;

                snacksGo = NGUITools.FindChild(grid.gameObject, siDailyTaskVo.unikey.ToString());
                if (snacksGo == null)
                {
                    snacksGo = NGUITools.AddChild(grid.gameObject, baseGridItemGo);
                    snacksGo.name = siDailyTaskVo.unikey.ToString();
                }

                dailyDic.Add(siDailyTaskVo.unikey, snacksGo);
                snacksGo.SetActive(true);
                UILabel txt1 = snacksGo.FindInChild<UILabel>("bg1/txt");

                UILabel txt2 = snacksGo.FindInChild<UILabel>("bg2/txt");

                if (ExperienceMode.Instance.Infos.ContainsKey(siDailyTaskVo.unikey))
                {
                    // The bg1 label gets colour markup and the bg2 label gets the same text
                    // without it.
                    txt1.text = string.Format("[62432b]{0}({1}/{2})[-]", siDailyTaskVo.name, ExperienceMode.Instance.Infos[siDailyTaskVo.unikey].count, siDailyTaskVo.number);
                    txt2.text = string.Format("{0}({1}/{2})", siDailyTaskVo.name, ExperienceMode.Instance.Infos[siDailyTaskVo.unikey].count, siDailyTaskVo.number);

                    // Because this runs per entry, the counter ends up showing the last listed
                    // entry's count.
                    snacksNum.text = ExperienceMode.Instance.Infos[siDailyTaskVo.unikey].count.ToString();
                }
                else
                {
                    txt1.text = "[96612d]" + siDailyTaskVo.name;
                    txt2.text = siDailyTaskVo.name;

                    snacksNum.text = "0";

                }


                Button btn = snacksGo.GetComponent<Button>();
                btn.onClick = onGridItemClick;
                btn.highLight.SetActive(false);

            }
            // On the can-take tab, daily items with an ExperienceMode entry are hidden and the
            // others shown. This is the reverse of what ShowTaskDetails does on the taken tab.
            if (UIToggle.current == togCanTake)
	        {
	            foreach (var element in dailyDic)
	            {
	                if (ExperienceMode.Instance.Infos.ContainsKey(element.Key))
	                {
	                    dailyDic[element.Key].SetActive(false);
	                }
	                else
	                {
	                    dailyDic[element.Key].SetActive(true);
	                }
	            }
	        }
	    }

	    private uint dailyId;
	    private uint daily;
	    private int Snacklvl;
        private void onGridItemClick(GameObject go)
        {
            //分辨是不是零食
	        if (curSelectBtn != null)
	        {
                curSelectBtn.highLight.SetActive(false);
	        }
            // The clicked object must carry a Button; its highlight is switched on after the
            // previous one is switched off.
            curSelectBtn = go.GetComponent<Button>();
            curSelectBtn.highLight.SetActive(true);

            goLabel = NGUITools.FindChild(go, "bg1/txt").GetComponent<UILabel>();

            

            // The item's name decides the path: a numeric name found in dailyTaskIdList opens the
            // daily panel. Task items also have numeric names, so a type number that is also
            // listed as a daily id would take this branch. TryParse writes the dailyId field even
            // when the test fails.
            if (uint.TryParse(go.name, out dailyId) && TaskModel.Instance.dailyTaskIdList.Contains(dailyId))
            {
                //进入零食界面
                SysDailyActivityVo siDailyActivityVo = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(dailyId);
                // The same id is looked up in three tables (activity, guide limit and daily task),
                // so each table needs a row for every daily id.
                Snacklvl = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(dailyId).lvl;
                SysDailyTaskVo siDailyTaskVo = BaseDataMgr.instance.GetDataById<SysDailyTaskVo>(dailyId);
                txt1.text = string.Format("[96612d]{0}[-]", siDailyTaskVo.desc);
                txtTaskName.text = siDailyActivityVo.name;
                title1.text = LanguageManager.GetWord("TaskView_200");

                if (ExperienceMode.Instance.Infos.ContainsKey(dailyId))
                {
                    snacksNum.text = ExperienceMode.Instance.Infos[dailyId].count.ToString();
                }
                else
                {
                    snacksNum.text = "0";   
                }

                // On the can-take tab this branch shows the activity description, the level
                // requirement and the counter, then returns before the button and reward setup
                // below.
                if (!isTakenTog)//可接
                {
                    txt3.text = siDailyActivityVo.des;
                    if (MeVo.instance.Level < Snacklvl)
                    {
                        txt2.text = string.Format("等级>=" + Snacklvl);
                    }
                    else
                    {
                        txt2.text = string.Format("等级>=" + Snacklvl);
                    }
                    snacksNumParent.SetActive(true);
                    return;
                }

                btnGiveup.SetActive(false);
                btn_one.SetActive(false);
                btn_QuickFinish.SetActive(false);
                txt2Parent.SetActive(false);
                txt3Parent.SetActive(false);

                rewardParent.SetActive(true);

                for (int i = 0; i < rewardGrid.transform.childCount; i++)
                {
                    rewardGrid.transform.GetChild(i).gameObject.SetActive(false);
                }
                // Two fixed goods ids, each shown with a count of 0. They are the same ids
                // ShowTaskDetails uses for task exp and gold.
                uint[] items=new uint[]{900000, 900003};
                GameObject itemGo;
                for (int i = 0; i < 2; i++)
                {

                    if (i < rewardGrid.transform.childCount)
                    {
                        itemGo = rewardGrid.transform.GetChild(i).gameObject;
                    }
                    else
                    {
                        // Clones get the template's local scale copied onto them, so new slots
                        // match the template's size.
                        itemGo = NGUITools.AddChild(rewardGrid.gameObject, rewardGridItemTemplate);
                        itemGo.transform.localScale = rewardGridItemTemplate.transform.localScale;
                    }
                    itemGo.SetActive(true);

                    var iContainer = NGUITools.AddMissingComponent<ItemContainer>(itemGo).initContainer();
                       iContainer.FindChild("effect_background").GetComponent<UISprite>().SetDimensions(80, 80);
                       iContainer.setGoods(items[i]);
                       iContainer.setItemCount(0, true, false, false, 1);
                       iContainer.updateGoodsSprite();
                }
                rewardGrid.Reposition();
                snacksNumParent.SetActive(true);
                return;
            }
          
            // Regular tasks hide the snack counter, which the daily branches show.
            snacksNumParent.SetActive(false);

	        // uint.Parse throws on a non-numeric name. Task items get numeric names from SetGrid.
	        TaskType type =(TaskType)uint.Parse(go.name);
            selectTask = TaskModel.Instance.GetTaskVoByType(type);
            ShowTaskDetails(selectTask);

        }

        #endregion

        #region 任务详情
        private void OnClickTask(GameObject o)
        {

            TaskUtil.DoTask(selectTask);
            CloseView();
        }

        /// <summary>
        /// Maps a star value of 1 to 5 onto multipliers 1, 1.2, 1.5, 2 and 3, and any other value
        /// to 1. For example, 100 exp at 4 stars is shown as 200.
        /// </summary>
        public float GetStarMultip(uint i)
        {
            switch (i)
            {
                case 1:
                    return 1;
                case 2:
                    return 1.2f;
                case 3:
                    return 1.5f;
                case 4:
                    return 2;
                case 5:
                    return 3;
                default: 
                    return 1;
            }
        }

		private void ShowTaskDetails(TaskVo taskVo)
        {
			// All action buttons, the reward block and the second and third text rows are reset
			// first, so each selection starts from the same state before the tab-specific branch
			// fills it in.
			rightGo.SetActive (true);

            btnGiveup.SetActive(false);
		    btn_one.SetActive(false);
		    btn_QuickFinish.SetActive(false);
            txt2Parent.SetActive(!isTakenTog);
            txt3Parent.SetActive(!isTakenTog);
			rewardParent.SetActive (false);
			btnGo.onClick = OnBtnGoClick;

			if (isTakenTog)
			{
                // On the taken tab, daily items with an ExperienceMode entry are shown and the
                // rest hidden.
                foreach (var element in dailyDic)
                {
                    if (ExperienceMode.Instance.Infos.ContainsKey(element.Key))
                    {
                        dailyDic[element.Key].SetActive(true);
                    }
                    else
                    {
                        dailyDic[element.Key].SetActive(false);
                    }
                }

			    lab_free_times.gameObject.SetActive(false);
                title1.text = LanguageManager.GetWord("TaskView_200");
                txtTaskName.text = TaskUtil.GetTaskTypeDesc(taskVo, true, false);
                txt1.text = string.Format("[96612d]{0}[-]", TaskUtil.GetTaskDescribe(taskVo));

                // Extra exp for the task type is added onto the base exp before the reward is
                // shown.
                var taskExtraExp = TaskModel.GetTaskExtraExp(taskVo.type);

                Dictionary<uint, ulong> goods = new Dictionary<uint, ulong>();
                // Item rewards are parsed only when the field is longer than two characters. Each
                // parsed pair is an id and a count, and the id passes through ConvertEquipBySelf.
                // Repeated ids are summed by DicAddValue; for example, two entries for the same id
                // with counts 2 and 3 become one slot showing 5.
                if (taskVo.SysTaskVo.item_reward.Length > 2)
                {
                    int[][] items = StringUtils.GetArrayStringToInt2(taskVo.SysTaskVo.item_reward);
                    foreach (int[] item in items)
                    {
                        DicAddValue(goods, GoodsConst.ConvertEquipBySelf((uint)item[0]), (uint)item[1]);
                    }
                }

                if (taskVo.SysTaskVo.guild_con > 0)
                {
                    DicAddValue(goods, 900013, (uint)taskVo.SysTaskVo.guild_con);
                }

                if (taskVo.SysTaskVo.exp > 0)
                    DicAddValue(goods, 900000, (ulong)taskVo.SysTaskVo.exp + taskExtraExp);

                if (taskVo.SysTaskVo.gold > 0)
                    DicAddValue(goods, 900003, (uint)taskVo.SysTaskVo.gold);
                

                rewardParent.SetActive(goods.Count > 0);

                for (int i = 0; i < rewardGrid.transform.childCount; i++)
                {
                    rewardGrid.transform.GetChild(i).gameObject.SetActive(false);
                }
                GameObject itemGo;
                // One reward slot per distinct goods id. Slots are reused by index, and the others
                // were hidden just above.
                for (int i = 0; i < goods.Count; i++)
                {

                    if (i < rewardGrid.transform.childCount)
                    {
                        itemGo = rewardGrid.transform.GetChild(i).gameObject;
                    }
                    else
                    {
                        itemGo = NGUITools.AddChild(rewardGrid.gameObject, rewardGridItemTemplate);
                        itemGo.transform.localScale = rewardGridItemTemplate.transform.localScale;
                    }
                    itemGo.SetActive(true);
                    var iContainer = NGUITools.AddMissingComponent<ItemContainer>(itemGo).initContainer();
                    iContainer.FindChild("effect_background").GetComponent<UISprite>().SetDimensions(80, 80);
                    iContainer.setGoods(goods.ElementAt(i).Key);
                    // Only Exp and Reward tasks scale their counts by star. The float product is
                    // truncated to uint; for example, 150 at 2 stars shows 180.
                    if (taskVo.type == TaskType.Exp || taskVo.type == TaskType.Reward)
                    {
                        iContainer.setItemCount((uint)(goods.ElementAt(i).Value * GetStarMultip(taskVo.star)), true, false, false, 1);
                    }
                    else
                    {
                        iContainer.setItemCount(goods.ElementAt(i).Value, true, false, false, 1);
                    }
                    iContainer.updateGoodsSprite();
                }
                rewardGrid.Reposition();

                //判断任务已完成，则不显示沾、消耗按钮
                if (taskVo.SysDailyTask != null && taskVo.SysDailyTask.finish)
				{
                    btnGo.gameObject.SetActive(true);
                    btn_QuickFinish.gameObject.SetActive(false);
                    btn_one.gameObject.SetActive(false);
				}
				else
				{
                    btnGo.gameObject.SetActive(true);
                    btn_QuickFinish.gameObject.SetActive(false);
                    btn_one.gameObject.SetActive(false);
				}
            }
			else
            {
                // On the can-take tab the visibility rule is reversed: daily items with an
                // ExperienceMode entry are hidden.
                foreach (var element in dailyDic)
                {
                    if (ExperienceMode.Instance.Infos.ContainsKey(element.Key))
                    {
                        dailyDic[element.Key].SetActive(false);
                    }
                    else
                    {
                        dailyDic[element.Key].SetActive(true);
                    }
                }
				btnGiveup.SetActive (false);
				lab_free_times.gameObject.SetActive(false);
				btnGo.gameObject.SetActive (true);
                title1.text = LanguageManager.GetWord("TaskView_400");
                title2.text = LanguageManager.GetWord("TaskView_500");
                title3.text = LanguageManager.GetWord("TaskView_600");
				txtTaskName.text =  TaskUtil.GetTaskTypeDesc(taskVo.type, true, false);

				SysNpcVo npcVo = BaseDataMgr.instance.GetNpcVoById((uint)taskVo.TargetNpcId);

				// If no NPC row exists, the label shows the TaskView_700 word followed by the raw
				// target id.
				txt1.text = npcVo != null ? string.Format("[96612d]{0}[-]", npcVo.name) :  string.Format("[96612d]{0}[-]", LanguageManager.GetWord("TaskView_700") + taskVo.TargetNpcId);

                var conStr = taskVo.type == TaskType.Guild ? LanguageManager.GetWord("TaskView_800") : string.Empty;
                int taskOpenLevel = TaskModel.Instance.GetTaskTypeOpenLv(taskVo.type);
                // The open level is shown in red when the player's level is below it, and in the
                // normal text colour otherwise.
                conStr += string.Format(LanguageManager.GetWord("TaskView_900"), (MeVo.instance.Level < taskOpenLevel) ? string.Format("[DB0606]{0}[-]", taskOpenLevel) : string.Format("[96612d]{0}[-]", taskOpenLevel));

                txt2.text = conStr;
                // The daily task row is looked up using the task type value as its id, and its
                // desc is read directly.
                var dailyTaskSys = BaseDataMgr.instance.GetDataById<SysDailyTaskVo>((uint)taskVo.type);
                txt3.text = dailyTaskSys.desc;
            }

            grid.Reposition();
		}

        //key相同，则数量相加
        private void DicAddValue(Dictionary<uint, ulong> goods, uint key, ulong value)
        {
            // Adding to an existing key sums the counts, so rewards from several sources with the
            // same goods id show as one slot.
            if (goods.ContainsKey(key))
            {
                goods[key] = goods[key]+value;
            }
            else
                goods.Add(key, value);
        }

         /// <summary>
         /// 一键完成任务
         /// </summary>
         /// <param name="go"></param>
        private void OnQuickFinishClick(GameObject go)
        {
            // The type is captured as a byte before the dialog opens. needCount is total minus
            // accept plus one; for example, total 10 and accept 7 give 4. If the bag holds 1 of
            // goods 100238, the prompt quotes (4 - 1) times diam[0] of price row 4901. Otherwise
            // it quotes 4 items. Confirming sends mode 2 either way.
            var type = (byte)selectTask.SysTaskVo.type;

            SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4901);

            var count = GoodsMode.Instance.getGoodsCountInBag(100238, -1);

            var needCount = selectTask.taskCountInfo.total - selectTask.taskCountInfo.accept+1;

            var confirmTxt = string.Empty;
            var confirmType = string.Empty;
            var msg = string.Empty;
            var unit = string.Empty;
            var taskName = TaskUtil.GetTaskTypeDesc(selectTask.type, true, false);
            if (count< needCount)
            {
                confirmTxt = string.Format(LanguageManager.GetWord("TaskView_1000"), (needCount - count) * (int)priceVo.diam[0], taskName);
                confirmType = "TaskQuickFinishUseDiam";
            }
            else
            {
                confirmTxt = string.Format(LanguageManager.GetWord("TaskView_1100"), needCount, taskName);
                confirmType = "TaskQuickFinishUseItem";
            }
            ConfirmMgr.Instance.ShowOkCancelAlert2(confirmTxt, confirmType, () =>
            {
                TaskModel.Instance.RequsetFinishTaskQuickly(type, 2);
            });
        }
        private void OnClickBtnOne(GameObject go)
        {
            var taskName = TaskUtil.GetTaskTypeDesc(selectTask.type, true, false);
            var count= GoodsMode.Instance.getGoodsCountInBag(100238, -1);
            var priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4901);
            var confirmMsg = string.Empty;
            var confirmType=string.Empty;
            // With none of goods 100238 in the bag, the diamond prompt is chosen; otherwise the
            // item prompt.
            if (count <= 0)
            {
                confirmMsg = LanguageManager.GetWord("TaskView_1700");
                confirmType = "TaskQuickFinishUseDiam";
            }
            else
            {
                confirmMsg = LanguageManager.GetWord("TaskView_1800");
                confirmType = "TaskQuickFinishUseItem";
            }
            ConfirmMgr.Instance.ShowOkCancelAlert2(confirmMsg, confirmType, () =>
            {
                // On confirm, mode 1 is requested and the task is stored in TaskUtil.m_CurrTask,
                // so the next HandleAfterOpenView selects it again.
                TaskModel.Instance.RequsetFinishTaskQuickly((byte)selectTask.type, 1);
                TaskUtil.m_CurrTask = selectTask;
            });
        }

        /// <summary>
        /// Daily items open the experience entry and keep this view open. Task items run the task
        /// and close the view. curSelectBtn must already be set by a grid click.
        /// </summary>
        private void OnBtnGoClick(GameObject go)
        {
            //判断零食还是任务
	        if (uint.TryParse(curSelectBtn.name, out daily)&& TaskModel.Instance.dailyTaskIdList.Contains(daily))
	        {

	            //显示零食界面

                ExperienceMode.Instance.OpenExperieItem((int)daily);
	            return;

	        }
            TaskUtil.DoTask(selectTask);
            CloseView();
        }
		private void OnBtnGiveupClick(GameObject go)
		{
			// selectTask is read when the player confirms, not when the dialog opens, so the id
			// given up is whatever is selected at that moment.
			ConfirmMgr.Instance.ShowOkCancelAlert (LanguageManager.GetWord("TaskView_1200"), "OK_CANCEL", () => { TaskModel.Instance.GiveUpTask(selectTask.TaskId); } );
		}

		private void OnTogChange(bool state)
		{   
			// The toggle turning off is ignored, so each tab switch is handled once, by the toggle
			// that turns on.
			if (!state){return;}
            
                
			if (UIToggle.current == togTaken)
			{
				togType = TaskTogView.taken;
			}
			else
			{
				togType = TaskTogView.canTake;
				// Opening the can-take tab clears the static flag, so the tips sprite stays hidden
				// after the next grid rebuild.
				_canShowHHHDCanAccept = false;                                    
			}
			showAll ();
			grid.Reposition ();
		}

		private void SetTaskStar(uint star)
		{
		}

		/// <summary>
		/// Matches a child whose name equals the type's byte value and that is active. Slots hidden
		/// by SetGrid are ignored, and null is returned when the tab does not list the type.
		/// </summary>
		public Button GetLeftGridItemByType(TaskType type)
		{
			byte id = (byte)type;
			for (int i = 0; i < grid.transform.childCount; i++) {
				Transform tf = grid.transform.GetChild (i);
				if (tf.gameObject.name == id.ToString () && tf.gameObject.GetActive ()) {
					return tf.gameObject.GetComponent <Button>();
				}
			}
			return null;
		}
        #endregion
    }
}
