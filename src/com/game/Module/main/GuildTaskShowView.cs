/*
 * Shows guild tasks in grid cells, each wrapped in an Item. An Item finds its task by type 30 plus
 * the cell's numeric name and shows the required item with progress, a refresh countdown and a
 * button. The button walks the player to an NPC and then opens a guide. HandleAfterOpenView closes
 * the view when no type-30 task exists and otherwise builds the Items. Update refreshes the
 * countdowns, and DataUpdated re-reads the task info.
 */
using Assets.Scripts.com.game.consts;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.SystemData;
using com.game.module.Task;
using com.game.module.test;
using com.game.utils;
using Com.Game.Module.Role;
using PCustomDataType;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.main
{
	public class GuildTaskShowView : BaseView<GuildTaskShowView>
	{
		/// <summary>
		/// Init must run before UpdateInfo or UpdateTime, since both use the child widgets it
		/// finds.
		/// </summary>
		public class Item
		{
			private GameObject icon;

			private UILabel time;

			private Button btn;

			private GameObject go;

			private TaskVo taskVo;

			public void Init(GameObject go)
			{
				this.go = go;
				icon = NGUITools.FindChild(go, "icon");
				time = NGUITools.FindInChild<UILabel>(go, "time");
				btn = NGUITools.FindInChild<Button>(go, "btn");
			}

			public void UpdateInfo()
			{
				// The cell's name is parsed as an integer and added to 30, so a cell named "2"
				// shows task type 32.
				taskVo = Singleton<TaskModel>.Instance.GetTaskVoByType(30 + int.Parse(go.name));
				if (taskVo != null)
				{
					// The first number of the first group in the task's requirement string is
					// taken as the item id to display.
					int[][] arrayStringToInt = StringUtils.GetArrayStringToInt2(taskVo.SysTaskVo.req);
					SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)arrayStringToInt[0][0]);
					ItemContainer itemContainer = icon.AddMissingComponent<ItemContainer>().initContainer();
					itemContainer.setGoods((uint)dataById.id, 0u, true);
					itemContainer.updateGoodsSprite();
					itemContainer.labelNumber.text = taskVo.Num + "/" + taskVo.Sum;
					// Remaining time is the entry's value minus the current server timestamp,
					// formatted as minutes and seconds with a fixed suffix; with no entry for the
					// task the label is cleared.
					PKeyValue pKeyValue = Singleton<TaskModel>.Instance.guildTrapsTime.Find((PKeyValue o) => o.key == taskVo.trackId);
					if (pKeyValue != null)
					{
						time.text = TimeUtil.GetTimeMmss((int)pKeyValue.val - ServerTime.Instance.Timestamp) + "s后刷新";
					}
					else
					{
						time.text = string.Empty;
					}
					// onClick is assigned, not added, so repeated UpdateInfo calls leave one
					// handler.
					btn.onClick = delegate
					{
						AppMap.Instance.me.MoveByPoint(AppMap.Instance.GetNpc(104201.ToString()).transform.position, 4, delegate
						{
							ViewManager.CloseAllView();
							UIGuideConst.openByUIGuideID2(515);
						});
					};
				}
			}

			/// <summary>
			/// Refreshes only the countdown text; a cell whose UpdateInfo found no task stays
			/// untouched.
			/// </summary>
			public void UpdateTime()
			{
				if (taskVo != null)
				{
					PKeyValue pKeyValue = Singleton<TaskModel>.Instance.guildTrapsTime.Find((PKeyValue o) => o.key == taskVo.trackId);
					if (pKeyValue != null)
					{
						time.text = TimeUtil.GetTimeMmss((int)pKeyValue.val - ServerTime.Instance.Timestamp) + "s后刷新";
					}
					else
					{
						time.text = string.Empty;
					}
				}
			}
		}

		private List<Item> itemList = new List<Item>();

		private UIGrid gri_task;

		/// <summary>
		/// Set when the view object is created; Update compares Time.time against it.
		/// </summary>
		private float downTime = Time.time;

		public override ViewLayer layerType => ViewLayer.NoneLayer;

		protected override void Init()
		{
			gri_task = FindInChild<UIGrid>("grid");
		}

		protected override void HandleAfterOpenView()
		{
			TaskVo taskVoByType = Singleton<TaskModel>.Instance.GetTaskVoByType(30);
			if (taskVoByType == null)
			{
				CloseView();
				return;
			}
			// Cleared so that reopening the view does not add a second set of Items.
			itemList.Clear();
			SysMiscClient dataById = BaseDataMgr.instance.GetDataById<SysMiscClient>(1082u);
			List<GameObject> gameObjList = gri_task.GetGameObjList(3);
			for (int i = 0; i < gameObjList.Count; i++)
			{
				Item item = new Item();
				item.Init(gameObjList[i]);
				item.UpdateInfo();
				itemList.Add(item);
			}
		}

		public override void Update()
		{
			if (Time.time - downTime >= 1f && itemList.Count > 0)
			{
				for (int i = 0; i < itemList.Count; i++)
				{
					itemList[i].UpdateTime();
				}
			}
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
			Singleton<TaskModel>.Instance.dataUpdated += DataUpdated;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
			Singleton<TaskModel>.Instance.dataUpdated -= DataUpdated;
		}

		public override void DataUpdated(object sender, int code)
		{
			// Only code 12 from a sender other than GoodsMode re-reads the cells' task info.
			if (sender != Singleton<GoodsMode>.Instance && code == 12)
			{
				for (int i = 0; i < itemList.Count; i++)
				{
					itemList[i].UpdateInfo();
				}
			}
		}
	}
}
