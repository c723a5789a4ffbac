/*
 * Shows a story copy's pass condition and, once the copy is cleared, runs a ten-second leave
 * countdown that then moves the player on. TryOpen opens it only in story copies, and opening
 * resets the countdown and shows the map's pass description. A CopyMode update with code 2 calls
 * OnClearCopy, which marks the description completed, shows the Tips countdown and a looping
 * border effect, and hides the battle time bar. Update then ticks leaveTime once a second; at zero
 * it changes scene to the map's transfer point target, or asks CopyMode to quit the copy when
 * there is no transfer point. Clicking the background walks there instead.
 */
using com.game.autoroad;
using com.game.consts;
using com.game.data;
using com.game.module.battle;
using com.game.module.effect;
using com.game.module.Task;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.effect;
using UnityEngine;
using Assets.Scripts.com.game.module.copy;
using com.game.manager;
using Com.Game.Module.Copy;
using com.game;
using com.game.module.map;

namespace Assets.Scripts.com.game.module.battle
{
	public class PassConditionView : BaseView<PassConditionView>, BattleViewNode
	{
		private UILabel condition;
		Button btn;
		GameObject Tips;
		UILabel TipsTime;
		GameObject effectParent;

		/// <summary>
		/// -1 means no countdown is running; Update only decrements positive values.
		/// </summary>
		int leaveTime = -1;
		/// <summary>
		/// Game time of the last one-second tick; starting at -1 makes the first Update tick at
		/// once.
		/// </summary>
		float time = -1f;
		
		public bool TryOpen(BattleView battle)
		{
			if (MapParser.Instance.IsStoryCopy())
			{
				OpenView();
				return true;
			}
			return false;
		}

		protected override void Init()
		{
			condition = FindInChild<UILabel>("condition");
			btn = this.FindInChild<Button>("bg");

			btn.onClick = OnClick;
			Tips = FindChild("Tips");
			Tips.SetActive(false);
			TipsTime = FindInChild<UILabel>("Tips/revive/time");

			//特效
			effectParent = FindChild("bg/effectParent");
            effectParent.SetActive(false);
            effectParent.transform.localPosition = new Vector3(0, -38, 0);
            effectParent.transform.localScale = Vector3.one * 1.9f;

        }

		private void OnClick(GameObject go)
		{
			// Walks the player to the map's transfer point and, on arrival, changes scene to that
			// transfer's target map and tile; with no transfer point the click does nothing.
			MapPointDisplay point = AppMap.Instance.FindMapPoint();
			if (point != null)
				AutoRoad.intance.MoveDislayToTarget(AppMap.Instance.me, point.Position, 0, (me) =>
				{
					Singleton<MapMode>.Instance.changeScene((uint)point.MapTransferVo.tar_Map, false
							, (uint)point.MapTransferVo.tar_tx, (uint)point.MapTransferVo.tar_ty, 0, OnChangeMapOver);
				});
		}

		public override bool IsLazyUI
		{
			get { return true; }
		}

		private void OnChangeMapOver()
		{
			Singleton<TaskModel>.Instance.AutoFindTask(false);
		}

		public void OnClearCopy()
		{
			// The label first reads 10, and the leave happens on the tenth tick after this call.
			leaveTime = 10;
			UpdateRevivelabTime(leaveTime);
			Tips.SetActive(true);
			loadBordEffect(effectParent, true);
			Singleton<BattleView>.Instance.timeBarView.SetActive(false);
			condition.text = MapParser.Instance.MapVo.through_desc + ColorConst.Green1Text("(已完成)");
		}

		private void loadBordEffect(GameObject parent, bool show)
		{
			parent.SetActive(show);
			// A child named "effect" means the effect is already attached, so only the parent's
			// active state changes.
			GameObject find = NGUITools.FindChild(parent, "effect");
			if (find)
			{
				return;
			}
			if (show)
			{
				// Loading is asynchronous, so the callback checks again and destroys its result if
				// another call attached an effect first.
				EffectMgr.Instance.CreateUIEffect("10018", Vector3.zero, null, false, (effect) =>
				{
					if (effect != null)
					{
						if (NGUITools.FindChild(parent, "effect") != null)
						{
							GameObject.Destroy(effect);
							return;
						}
						effect.GetComponent<EffectControler>().SetLoop(true);
						effect.name = "effect";
						effect.transform.parent = parent.transform;
						effect.transform.localScale = Vector3.one;
						effect.transform.localPosition = Vector3.zero;
						NGUITools.SetLayer(effect, LayerMask.NameToLayer("NGUI"));
					}
				});
			}
		}

		public override void RegisterUpdateHandler()
		{
			base.RegisterUpdateHandler();
			Singleton<CopyMode>.Instance.dataUpdated += DataUpdated;
			Singleton<TaskModel>.Instance.dataUpdated += DataUpdated;
		}

		public override void CancelUpdateHandler()
		{
			base.CancelUpdateHandler();
			Singleton<CopyMode>.Instance.dataUpdated -= DataUpdated;
			Singleton<TaskModel>.Instance.dataUpdated -= DataUpdated;
		}

		public override void DataUpdated(object sender, int code)
		{
			base.DataUpdated(sender, code);
			if (sender == Singleton<CopyMode>.Instance)
			{
				switch (code)
				{
					// Only code 2 from CopyMode triggers the cleared state; TaskModel updates
					// reach just the base handler.
					case 2:
						OnClearCopy();
						break;
					default:
						break;
				}
			}
		}

		public override void Update()
		{
			// Ticks once per second of game time; the leaving tick returns before resetting the
			// tick time.
			if (Time.time - time > 1)
			{
				if (leaveTime > 0)
				{
					leaveTime--;
					if (leaveTime == 0)
					{
						// Setting -1 stops further ticks, so the scene change or quit is requested
						// once.
						leaveTime = -1;
						Tips.SetActive(false);
						MapPointDisplay point = AppMap.Instance.FindMapPoint();
						if (point != null)
						{
							Singleton<MapMode>.Instance.changeScene((uint)point.MapTransferVo.tar_Map, false, point.MapTransferVo.tar_tx, point.MapTransferVo.tar_ty, 0, OnChangeMapOver);
						}
						else
						{
							Singleton<CopyMode>.Instance.ApplyQuitCopy();
						}
						return;
					}
					UpdateRevivelabTime(leaveTime);
				}
				time = Time.time;
			}
		}

		protected override void HandleAfterOpenView()
		{
			base.HandleAfterOpenView();
			// Clears any countdown left from a previous opening.
			leaveTime = -1;
			condition.text = MapParser.Instance.MapVo.through_desc;
		}

		protected override void HandleBeforeCloseView()
		{
			base.HandleBeforeCloseView();
			Tips.SetActive(false);
            effectParent.SetActive(false);
        }

		private void UpdateRevivelabTime(int time)
		{
			// Builds the label from one "fh_" piece per digit and always shows two digits: 10
			// gives "fh_1fh_0", 7 gives "fh_0fh_7".
			if (time >= 10)
			{
				string temp = time.ToString();
				string last = string.Empty;
				for (int i = 0; i < temp.Length; i++)
				{
					last += "fh_" + temp[i];
				}
				TipsTime.text = last;
			}
			else
			{
				TipsTime.text = "fh_0" + "fh_" + time;
			}
		}
	}
}
