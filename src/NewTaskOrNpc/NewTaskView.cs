/*
 * Dialog panel, parented under NpcDialogView, that shows either one task an NPC offers or an NPC's
 * function menu. The caller picks the mode through one of the two OpenView overloads, which store
 * the task or NPC data and the mode before the base open; HandleAfterOpenView then fills the panel
 * for that mode. In task mode, taskview sets the text by task status, merges item and currency
 * rewards into reward slots, and starts a ten-second countdown that presses the task button by
 * itself. The mask, close and task buttons all go to BtnTaskOnClick, which sends the request for
 * the task's status and then closes this panel and the NPC dialog.
 */
using System.Collections.Generic;
using com.game.manager;
using com.game.module.Task;
using com.game.module.test;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using com.game;
using UnityEngine;
using System.Linq;
using Com.Game.Module.Waiting;
using com.game.module.NpcDialog;
using com.game.utils;
using com.game.Public.Message;
using com.game.consts;
using com.game.data;
using com.game.vo;

namespace NewTaskOrNpc
{
	public class NewTaskView : BaseView<NewTaskView>
	{
		private UILabel taskornpctitle;
		private UILabel TaskOrNpcname;

		private UILabel taskdesc;

		private GameObject reward;

		private GameObject task;

		private GameObject npc;

		private GameObject rewardtitle;

		private UILabel autotips;

		private Button btn_close;
		private Button btn_task;

		/// <summary>
		/// Reward slot objects taken in child order from anchor/task/reward; their count caps how
		/// many rewards can be shown.
		/// </summary>
		private List<GameObject> rewards;

		/// <summary>
		/// Mode set by the OpenView overloads and read by HandleAfterOpenView and BtnTaskOnClick.
		/// </summary>
		private NewTaskType type;

		private TaskVo vo;

		private UILabel btn_tasklabel;

	    public GameObject taskGuide;
        public GameObject taskGuideEffectParent;

		private Button btn_noClick;

	    /// <summary>
	    /// Handle of the auto-press countdown, kept so a new countdown can cancel the previous one.
	    /// </summary>
	    vp_Timer.Handle autoStepHandler = new vp_Timer.Handle();

	    public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.TopUILabyer;
			}
		}

		public override bool IsCloseCantrol
		{
			get
			{
				return false;
			}
		}

		public override string url
		{
            get { return "UI/NewNpcTask/NewTaskView.assetbundle"; }
		}

		protected override void Init()
		{
			// Parenting under the NPC dialog places this panel inside that view's hierarchy, at
			// its origin.
			gameObject.transform.parent =
				Singleton<NpcDialogView>.Instance.gameObject.transform;
			gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
			FindInChild<UIWidgetContainer>("mask").onClick = BtnTaskOnClick;
			btn_tasklabel = FindInChild<UILabel>("anchor/task/btn_task/label");
			taskornpctitle = FindInChild<UILabel>("anchor/Label");

		    task = FindChild("anchor/task");
			task.SetActive(false);

			npc = FindChild("anchor/npc");
            	npc.SetActive(false);

		    TaskOrNpcname = FindInChild<UILabel>("anchor/bg/title_bg/title");

			taskdesc = FindInChild<UILabel>("anchor/desc");
			rewardtitle = FindChild("anchor/task/rewardtitle");
			reward = FindChild("anchor/task/reward");
			rewards = new List<GameObject>();
			for (int i = 0; i < reward.transform.childCount; i++)
			{
				rewards.Add(reward.transform.GetChild(i).gameObject);
			}
			autotips = FindInChild<UILabel>("anchor/task/autotips");
			btn_close = FindInChild<Button>("anchor/btn_close");
			btn_close.onClick = BtnTaskOnClick;
			
			btn_task = FindInChild<Button>("anchor/task/btn_task");
			btn_task.onClick = BtnTaskOnClick;
            npcFunctionView = new NpcFunctionView();
           npcFunctionView.buildView(FindChild("anchor/npc"));
            npcFunctionView.Hide();
            taskGuide = FindChild("anchor/guide");
            taskGuideEffectParent = NGUITools.FindChild(taskGuide, "GuideEffect");
            // NGUITools.SetLayer moves the object and all its children onto the named layer, so
            // the effect and the arrow end up on different layers.
            NGUITools.SetLayer(NGUITools.FindChild(taskGuide, "GuideEffect"), LayerMask.NameToLayer("NGUI"));
            NGUITools.SetLayer(NGUITools.FindChild(taskGuide, "Arrow"), LayerMask.NameToLayer("TopUI"));
            taskGuide.SetActive(false);
        }

		SysNpcVo _currentSysNpcVo;
        public NpcFunctionView npcFunctionView;
		public void OpenView(SysNpcVo _currentSysNpcVo)
		{
			this.type = NewTaskType.NPCFUNCTION;
			this._currentSysNpcVo = _currentSysNpcVo;
			base.OpenView();
		}

		public void OpenView(TaskVo taskvo)
		{
			this.type = NewTaskType.NPCTask;
			// The mode is set even when taskvo is null; in that case the panel is not opened and
			// vo keeps its earlier value.
			if (taskvo == null)
			{
				return;
			}
			vo = taskvo;
			base.OpenView();
		}
		protected override void HandleAfterOpenView()
		{
            // The function menu is hidden first so a task-mode open never shows a menu left from
            // an earlier NPC open.
            npcFunctionView.Hide();
			switch (type)
			{
				case NewTaskType.NPCTask:
					this.taskornpctitle.text = LanguageManager.GetWord("NewTaskView_200");
					task.SetActive(true);
				    taskview();
                    // The guide appears only for Main tasks whose id is at most 100033.
                    if (vo.TaskId <= 100033u && vo.type == TaskType.Main)
                    {
                        taskGuide.SetActive(true);
                    }
                    else
                    {
                        taskGuide.SetActive(false);
                    }
                    break;
				case NewTaskType.NPCFUNCTION:
                    // SetData runs before Npcfunction so ShowView works with the current NPC's
                    // data.
                    npcFunctionView.SetData(_currentSysNpcVo);
                    this.taskornpctitle.text = LanguageManager.GetWord("NewTaskView_300");
                    Npcfunction();
					break;
			}
		}
		
		private void Npcfunction()
		{
            TaskOrNpcname.text = _currentSysNpcVo.name;
            taskdesc.text = _currentSysNpcVo.fixspeak;
            npcFunctionView.ShowView();
		}

		private void taskview()
		{
			TaskOrNpcname.text = vo.SysTaskVo.name;
			reward.SetActive(true);
			rewardtitle.SetActive(true);
			// Status picks the description and button label; an accepted task of subType 5 that
			// cannot be committed yet shows no rewards.
			switch (vo.Statu)
			{
				case TaskStatu.StatuUnAccept:
					btn_tasklabel.text = LanguageManager.GetWord("NewTaskView_700");
					taskdesc.text = TaskUtil.GetNpcTalkAccept(vo.SysTaskVo);
					break;
				case TaskStatu.StatuAccepted:
					taskdesc.text = vo.SysTaskVo.talk_mid;
					if (vo.CanCommit)
					{
						taskdesc.text = TaskUtil.GetNpcTalkComplete(vo.SysTaskVo);
						btn_tasklabel.text = LanguageManager.GetWord("NewTaskView_400");
					}
					else if (vo.SysTaskVo.subType == 5)
					{
						reward.SetActive(false);
						rewardtitle.SetActive(false);
						btn_tasklabel.text = LanguageManager.GetWord("NewTaskView_500");
					}
					break;
				case TaskStatu.StatuFinished:
					taskdesc.text = TaskUtil.GetNpcTalkComplete(vo.SysTaskVo);
                    if (vo.SysTaskVo.type != (int)TaskType.Main)
                        btn_tasklabel.text = LanguageManager.GetWord("NewTaskView_400");
					break;
			}
			// Non-Main tasks scale exp and gold by level: at level 50, xiu is 1 + 50/1000 = 1.05,
			// so 1000 exp shows as 1050; Main tasks use 1.0.
			float xiu = vo.type != TaskType.Main ? (1 + MeVo.instance.Level / 1000.0f) : 1.0f;
			Dictionary<uint, uint> goods = new Dictionary<uint, uint>();
			// item_reward is a string parsed into [id, count] pairs; a length of 2 or less is
			// treated as no item rewards.
			if (vo.SysTaskVo.item_reward.Length > 2)
			{
				int[][] tasks = StringUtils.GetArrayStringToInt2(vo.SysTaskVo.item_reward);
				foreach (int[] item in tasks)
				{
					// Each item id goes through GoodsConst.ConvertEquipBySelf, and DicAddValue
					// sums the counts of repeated ids.
					DicAddValue(goods, GoodsConst.ConvertEquipBySelf((uint)item[0]), (uint)item[1]);
				}
			}
			if (vo.SysTaskVo.guild_con > 0)
			{
				// Guild contribution, exp and gold are added as goods under fixed ids so they
				// share the slot display with items.
				DicAddValue(goods, 900013u, (uint)vo.SysTaskVo.guild_con);
			}
			if (vo.SysTaskVo.exp > 0)
			{
				DicAddValue(goods, 900000u, (uint)(vo.SysTaskVo.exp*xiu));
			}
			if (vo.SysTaskVo.gold > 0)
			{
				DicAddValue(goods, 900003u, (uint)(vo.SysTaskVo.gold*xiu));
			}

			if (goods.Count > 0)
			{
				for (int i = 0; i < rewards.Count; i++)
				{
					// Slot i is filled while i is below goods.Count; leftover slots are hidden,
					// and goods beyond the slot count are not shown.
					if (goods.Count > 0 && goods.Count >= i + 1)
					{
						ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(rewards[i]).initContainer();
						container.setGoods(goods.ElementAt(i).Key, 0, true);
						if (vo.type == TaskType.Exp || vo.type == TaskType.Reward)
						{
							// Exp and Reward tasks multiply counts by the star factor: 100 at 3
							// stars shows as 150; the cast to uint drops any fraction.
							container.setItemCount((uint)(goods.ElementAt(i).Value * GetStarMultip(vo.star)), true,false,false);
						}
						else
						{
							container.setItemCount(goods.ElementAt(i).Value, true, false, false);
						}
						container.updateGoodsSprite();
						rewards[i].SetActive(true);
					}
					else
					{
						rewards[i].SetActive(false);
					}
				}
			}
			else
			{
				rewardtitle.SetActive(false);
				reward.SetActive(false);
			}

		    // Cancelling first stops a countdown from an earlier open from firing into this one.
		    autoStepHandler.Cancel();
			int iterator = 9;

		    autotips.text = string.Format(LanguageManager.GetWord("NewTaskView_100"), iterator + 1);
		    // Runs 10 times at 1-second steps: the label starts at 10, then shows 9 down to 0.
		    // After the tenth run iterator is -1 and, if the panel is still active, the task
		    // button is pressed automatically.
		    vp_Timer.In(1, () =>
		    {
                autotips.text = string.Format(LanguageManager.GetWord("NewTaskView_100"), iterator);
		        iterator--;
                if (iterator < 0 && gameObject.activeSelf)
                {
                    BtnTaskOnClick(null);
                }
            }, iterator + 1, autoStepHandler);
        }
		
		/// <summary>
		/// Adds value to the key's count, creating the entry when the key is new.
		/// </summary>
		private void DicAddValue(Dictionary<uint, uint> goods, uint key,uint value)
		{
			if (goods.ContainsKey(key))
			{
				goods[key] += value;
			}
			else
			{
				goods.Add(key, value);
			}
		}

		/// <summary>
		/// 通过星级换算多少倍奖励
		/// </summary>
		/// <returns></returns>
		public float GetStarMultip(uint i)
		{
			// Star 0 or any value above 5 uses the default 1.0, the same as one star.
			switch (i)
			{
				case 1: return 1.0f;
				case 2: return 1.2f;
				case 3: return 1.5f;
				case 4: return 2.0f;
				case 5: return 3.0f;
				default:return 1.0f;
			}
		}

		private void BtnTaskOnClick(GameObject obj)
		{
		    // Requests go out only in task mode; in NPC function mode the click just closes the
		    // panels.
		    if (type == NewTaskType.NPCTask)
		    {
		        switch (vo.Statu)
		        {
		            case TaskStatu.StatuUnAccept:
		                // The waiting view opens before the accept and commit requests, which
		                // carry the current NPC id from NpcDialogModel.
		                Singleton<WaitingView>.Instance.OpenView();
		                Singleton<TaskModel>.Instance.AccetpTask(vo.TaskId, Singleton<NpcDialogModel>.Instance.CurrentNpcId);
		                break;
		            case TaskStatu.StatuAccepted:
		                if (vo.CanCommit)
		                {
		                    Singleton<WaitingView>.Instance.OpenView();
		                    Singleton<TaskModel>.Instance.CommitTask(vo.TaskId, Singleton<NpcDialogModel>.Instance.CurrentNpcId);
		                }
		                else
		                {
		                    // Tasks of subType 5 or 21 that are not ready to commit send a talk
		                    // request to the target NPC; others only show a not-finished message.
		                    if (vo.SysTaskVo.subType == 5 || vo.SysTaskVo.subType == 21)
		                        Singleton<TaskModel>.Instance.RequestNPCtalk(vo.TaskId, uint.Parse(vo.TargetNpcId.ToString()));
		                    else
		                        MessageManager.Show(LanguageManager.GetWord("NpcDialogView.NotFinished"),
		                            MessageManager.ShowType.NORMAL);
		                }
		                break;
		            case TaskStatu.StatuFinished:
		                // Finished Main tasks send nothing here; other finished tasks commit to
		                // the target NPC.
		                if (vo.SysTaskVo.type != (int)TaskType.Main)
		                    Singleton<TaskModel>.Instance.CommitTask(vo.TaskId, (uint)vo.TargetNpcId);
		                break;
		        }
		    }
		    // Both sections are hidden before closing, and the NPC dialog is closed too so it is
		    // not left open.
		    task.SetActive(false);
			npc.SetActive(false);
			CloseView();
			if (Singleton<NpcDialogView>.Instance.IsOpened)
			{
				Singleton<NpcDialogView>.Instance.CloseView();
			}
		}
	}
}
