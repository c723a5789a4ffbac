/*
 * Lets the player pay a cost item, `formula[0]` × `formula[1]`, to get target goods, with the
 * choice made first by job and then by suit. On open it builds one expandable row per job from
 * `MagicExchangeMode`, shows markers where an exchange is possible and selects a default job.
 * Selecting a job fills that row's nested grid with suits 4 and 5 and picks a default suit, which
 * fills the equipment grid from `SysExchangeCrystalVo` rows. `curJob`, `curSuit`, `lastJobItem`
 * and `lastStae` carry the selection between clicks and are cleared on close. All three lists
 * reuse existing children, instantiate extra ones from templates and hide the surplus.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using com.game.manager;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.data;
using com.game.module;
using com.game.module.test;
using com.game.vo;
using com.game.consts;
using Assets.Scripts.com.game.module.MagicCrystalExchange;
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Role;

public class EquipDestory_ExchangeView : BaseView<EquipDestory_ExchangeView>
{
	public override bool IsLazyUI { get { return true; } }
	public override int panelID { get { return 522; } }

	private GameObject go_markRoot;
	private GameObject go_jobMark;
	private GameObject go_suitMark;

	private GameObject go_funcRoot;
	private GameObject temp_suit;
	private GameObject temp_job;
	private UIScrollView sv_func;
	private UITable tab_func;

	private GameObject go_equipRoot;
	private GameObject temp_equip;
	private UIScrollView sv_equip;
	private UIGrid grid_equip;

	/// <summary>
	/// Job and suit ids parsed from the clicked rows' names; they are the filter for the equipment
	/// list and for exchange lookups, and are reset to 0 on close.
	/// </summary>
	private uint curJob, curSuit;
	/// <summary>
	/// `lastJobItem` is the currently expanded job row; `lastStae` records whether the previous
	/// click left it expanded, which lets a repeated click toggle it.
	/// </summary>
	private GameObject lastJobItem;
	private bool lastStae;

	protected override void Init()
	{
		base.Init();
		go_markRoot = FindChild("go_markRoot");
		go_jobMark = FindChild("go_markRoot/go_jobMark");
		go_suitMark = FindChild("go_markRoot/go_suitMark");

		go_funcRoot = FindChild("go_funcRoot");
		temp_suit = FindChild("go_funcRoot/temp_suit");
		temp_job = FindChild("go_funcRoot/temp_job");
		sv_func = FindInChild<UIScrollView>("go_funcRoot/sv_func");
		tab_func = FindInChild<UITable>("go_funcRoot/sv_func/tab_func");

		go_equipRoot = FindChild("go_equipRoot");
		temp_equip = FindChild("go_equipRoot/temp_equip");
		sv_equip = FindInChild<UIScrollView>("go_equipRoot/sv_equip");
		grid_equip = FindInChild<UIGrid>("go_equipRoot/sv_equip/grid_equip");
	}

	protected override void AfterInit()
	{
		base.AfterInit();
		go_suitMark.GetComponent<UIWidget>().depth = 11;
	}

	protected override void HandleAfterOpenView()
	{
		base.HandleAfterOpenView();
		// Order matters: `ShowJobHHHD` and `SetDefaultShow` both walk the `tab_func` children that
		// `ShowJobList` creates and names.
		ShowJobList();
		ShowJobHHHD();
		SetDefaultShow();
	}

	protected override void HandleBeforeCloseView()
	{
		curJob = 0;
		curSuit = 0;
		lastStae = false;
		if (lastJobItem != null)
		{
			CloseJobItem(lastJobItem);
		}
		lastJobItem = null;
		// The marks are moved back under `go_markRoot` so they are not left inside a job or suit
		// row that may be reused or hidden on the next open.
		UtilsHelper.AddChild(this.go_markRoot.transform, this.go_jobMark.transform, false);
		UtilsHelper.AddChild(this.go_markRoot.transform, this.go_suitMark.transform, false);
		base.HandleBeforeCloseView();
	}

	public override void RegisterUpdateHandler()
	{
		base.RegisterUpdateHandler();
		Singleton<MagicExchangeMode>.Instance.dataUpdated += DataUpdated;
	}
	public override void CancelUpdateHandler()
	{
		base.CancelUpdateHandler();
		Singleton<MagicExchangeMode>.Instance.dataUpdated -= DataUpdated;
	}

	public override void DataUpdated(object sender, int code)
	{
		base.DataUpdated(sender, code);

		// For code 3 the markers and the current equipment list are refreshed; passing false keeps
		// the equipment scroll position.
		if (code == 3)
		{
			ShowJobHHHD();
			if (lastJobItem != null)
				ShowSuitHHHD(MeVo.instance.job, lastJobItem);
			ShowEquipList(curJob, curSuit, false);
		}
	}

	#region UIHandler

	/// <summary>
	/// Example: a first click on row A has `lastItem` null, so A expands and a default suit is
	/// chosen. A second click on A has `tmpStae` true, so A collapses. A third click finds
	/// `tmpStae` false, so A expands again without re-choosing the suit.
	/// </summary>
	private void OnJobBtnClick(GameObject go)
	{
		uint data = 0;
		if (uint.TryParse(go.name, out data))
		{
			GameObject lastItem = lastJobItem;
			if (lastJobItem != null && lastItem != go)
			{
				CloseJobItem(lastJobItem);
				lastJobItem = null;
			}

			bool tmpStae = lastStae;
			lastJobItem = go;
			curJob = data;
			// The job mark is parented under the clicked row and offset down by half the row's
			// height, and it copies the row's label text.
			UtilsHelper.AddChild(go.transform, this.go_jobMark.transform, true, Vector3.one, Vector3.down * go.GetComponent<UIWidget>().height * 0.5f);
			NGUITools.FindInChild<UILabel>(go_jobMark, "label").text = NGUITools.FindInChild<UILabel>(go, "lab_").text;
			ShowSuitList(data, NGUITools.FindInChild<UIGrid>(go, "grid_"));
			ShowSuitHHHD(data, go);

			lastStae = true;
			// Collapsing only happens when the same row is clicked and its previous click left it
			// expanded.
			if (lastItem == go && tmpStae == (lastItem != null))
			{
				lastStae = false;
				CloseJobItem(lastItem);
				tab_func.Reposition();
			}

			if (lastItem != go)
			{
				SetDefaultSuit(go, curJob);
			}
		}
	}
	/// <summary>
	/// The button's parent row is named by equipment part in `ShowEquipList`, so the parsed id is
	/// the part. Together with `curSuit` and `curJob`, it selects the config row.
	/// </summary>
	private void OnExchangeBtnClick(GameObject go)
	{
		uint id = 0;
		if (uint.TryParse(go.transform.parent.name, out id))
		{
			SysExchangeCrystalVo cfg = BaseDataMgr.instance.GetItem<SysExchangeCrystalVo>(x => x.type == curSuit && x.job == curJob && x.part == id);
			if (cfg != null)
			{
				// `formula[0]` is the cost item id and `formula[1]` the required count. If too few
				// are in the bag, the guide view for that item opens instead.
				if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(cfg.formula[0]) >= cfg.formula[1])
				{
					// Exchanges for the player's own job are requested at once; other jobs first
					// show a confirmation alert, and the request is sent only from its callback.
					if (cfg.job == MeVo.instance.job)
					{
						Singleton<MagicExchangeControl>.Instance.request2((ushort)cfg.id, 1);
					}
					else
					{
						ConfirmMgr.Instance.ShowSelectOneAlert2("兑换的非本职业装备将无法穿戴，确认兑换？", "SELECT_ONE", () =>
						{
							Singleton<MagicExchangeControl>.Instance.request2((ushort)cfg.id, 1);
						});
					}
				}
				else
				{
					Singleton<GoodsGuideToGetView>.Instance.OpenTheView(cfg.formula[0]);
				}
			}
			else
			{
				MessageManager.ShowError("数据异常");
			}
		}
	}

	private void OnSuitBtnClick(GameObject go)
	{
		uint data = 0;
		if (uint.TryParse(go.name, out data))
		{
			curSuit = data;
			UtilsHelper.AddChild(go.transform, this.go_suitMark.transform, true, Vector3.one, Vector3.down * go.GetComponent<UIWidget>().height * 0.5f);
			NGUITools.FindInChild<UILabel>(go_suitMark, "label").text = NGUITools.FindInChild<UILabel>(go, "Label").text;
			ShowEquipList(curJob, data);
		}
	}

	#endregion

	/// <summary>
	/// Rows are named by job id so click handlers and the marker pass can parse them back. `restSV`
	/// resets the scroll view first.
	/// </summary>
	private void ShowJobList(bool restSV = true)
	{
		if (restSV)
		{
			ExtendUtils._Reset_(sv_func);
		}
		int i = 0;

		List<uint> job = Singleton<MagicExchangeMode>.Instance.GetEquipChangeJobList();
		if (job != null)
		{
			foreach (uint data in job)
			{
				Transform _func;
				if (i < tab_func.transform.childCount)
				{
					_func = tab_func.transform.GetChild(i);
					_func.gameObject.SetActive_EX(true);
				}
				else
				{
					GameObject go = GameObject.Instantiate<GameObject>(temp_job);
					_func = go.transform;
					UtilsHelper.AddChild(tab_func.transform, _func, true);
					go.GetComponent<Button>().onClick = OnJobBtnClick;
				}
				i++;
				_func.name = data.ToString();
				// The label key is built from the job id, e.g. job 2 gives "PlayerConst_200".
				string text = LanguageManager.GetWord(string.Format("PlayerConst_{0}00", data));
				NGUITools.FindInChild<UILabel>(_func.gameObject, "lab_").text = string.Format("{0}", text);

			}
		}

		int cnt = tab_func.transform.childCount;
		// Children beyond the number of jobs are hidden from the end backwards instead of being
		// destroyed, so they can be reused later.
		while (i < cnt)
		{
			tab_func.transform.GetChild(--cnt).gameObject.SetActive_EX(false);
		}
		tab_func.Reposition();
	}
	private void ShowSuitList(uint job, UIGrid grid)
	{
		int i = 0;
		// The suit list is always the two suit types 4 and 5, whatever the job. The label key is
		// job*100+suit, e.g. job 3 suit 5 gives "..._305".
		for (int j = 4; j <= 5; j++)
		{
			Transform _func;
			if (i < grid.transform.childCount)
			{
				_func = grid.transform.GetChild(i);
				_func.gameObject.SetActive_EX(true);
			}
			else
			{
				GameObject go = GameObject.Instantiate<GameObject>(temp_suit);
				_func = go.transform;
				UtilsHelper.AddChild(grid.transform, _func, true);
				go.GetComponent<Button>().onClick = OnSuitBtnClick;
			}
			i++;
			_func.name = j.ToString();
			NGUITools.FindInChild<UILabel>(_func.gameObject, "Label").text = LanguageManager.GetWord("EquipDestoryView_Exchange_SuitDesc_" + (job * 100 + j));
		}

		int cnt = grid.transform.childCount;
		while (i < cnt)
		{
			grid.transform.GetChild(--cnt).gameObject.SetActive_EX(false);
		}
		grid.Reposition();
		// The outer table is repositioned too, because filling the nested grid changes the
		// expanded row's height.
		tab_func.Reposition();
	}
	/// <summary>
	/// Hides every suit child of the row, which collapses it; the children stay in place so
	/// `ShowSuitList` can reuse them.
	/// </summary>
	private void CloseJobItem(GameObject go)
	{
		UIGrid grid_ = NGUITools.FindInChild<UIGrid>(go, "grid_");
		int cnt = grid_.transform.childCount;
		while (0 < cnt)
		{
			grid_.transform.GetChild(--cnt).gameObject.SetActive_EX(false);
		}
		grid_.Reposition();
	}

	private void ShowEquipList(uint job, uint suit, bool resetSV = true)
	{
		if (resetSV)
		{
			ExtendUtils._Reset_(sv_equip);
		}
		int i = 0;
		// Rows matching suit type and job are sorted by ascending part, and each row is named by
		// its part so `OnExchangeBtnClick` can read it back.
		List<SysExchangeCrystalVo> list = BaseDataMgr.instance.GetItems<SysExchangeCrystalVo>(x => x.type == suit && x.job == job);
		if (list != null)
		{
			list.Sort((x, y) =>
			{
				if (x.part < y.part) return -1;
				if (x.part > y.part) return 1;
				return 0;
			});
			foreach (SysExchangeCrystalVo data in list)
			{
				Transform _func;
				if (i < grid_equip.transform.childCount)
				{
					_func = grid_equip.transform.GetChild(i);
					_func.gameObject.SetActive_EX(true);
				}
				else
				{
					GameObject go = GameObject.Instantiate<GameObject>(temp_equip);
					_func = go.transform;
					UtilsHelper.AddChild(grid_equip.transform, _func, true);
					NGUITools.FindInChild<Button>(go, "btn_exchange").onClick = OnExchangeBtnClick;
				}
				i++;

				_func.name = data.part.ToString();

				ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(_func.Find("go_item").gameObject);
				container.initContainer();
				container.setGoods(data.target[0], 0, true);
				container.SetBind(0);
				container.updateGoodsSprite();
				container.setTipsActive(true);
				container.SetBgVisible(true);
				container.spriteEffectBackground.depth = container.background.depth + 1;
				// The count label is left empty unless more than one target item is given.
				container.labelNumber.text = data.target[1] > 1 ? data.target[1].ToString() : string.Empty;

				NGUITools.FindInChild<UILabel>(_func.gameObject, "lab_name").text = GoodsConst.GetGoods16Color(data.target[0]) + GoodsConst.GetGoodsName(data.target[0]);
				// Below `lvl_limit` the exchange button is replaced by a red label showing the
				// required level.
				if (MeVo.instance.Level >= data.lvl_limit)
				{
					_func.Find("btn_exchange").gameObject.SetActive_EX(true);
					_func.Find("lab_condition").gameObject.SetActive_EX(false);
				}
				else
				{
					_func.Find("btn_exchange").gameObject.SetActive_EX(false);
					_func.Find("lab_condition").gameObject.SetActive_EX(true);
					NGUITools.FindInChild<UILabel>(_func.gameObject, "lab_condition").text = string.Format("[ea0000]{0}级可兑换", data.lvl_limit);
					NGUITools.FindChild(_func.gameObject, "lab_condition").transform.localPosition = new Vector3(271f, -55f, 0f) * 1.5f;
				}

				SysItemVo constItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(data.formula[0]);
				NGUITools.FindInChild<UISprite>(_func.gameObject, "sp_const").SetItemIcon(constItemVo.icon.ToString());
				NGUITools.FindInChild<UISprite>(_func.gameObject, "sp_const").type = UISprite.Type.Simple;

				// Bag count against required count, green-brown when enough and red otherwise;
				// e.g. 3 owned of 5 needed shows "[ea0000]3/5".
				bool iscanexchange = Singleton<GoodsMode>.Instance.getGoodsCountInBag(data.formula[0]) >= data.formula[1];
				NGUITools.FindInChild<UILabel>(_func.gameObject, "lab_const").text = string.Format("[{0}]{1}/{2}", iscanexchange ? "62432b" : "ea0000", Singleton<GoodsMode>.Instance.getGoodsCountInBag(data.formula[0]), data.formula[1]);
			}
		}

		int cnt = grid_equip.transform.childCount;
		while (i < cnt)
		{
			grid_equip.transform.GetChild(--cnt).gameObject.SetActive_EX(false);
		}
		grid_equip.Reposition();
	}

	/// <summary>
	/// Picks the first job row, including hidden ones, whose `EqiupCanExchange(job)` holds.
	/// Otherwise it picks the only row, or the row at index `MeVo.instance.job - 1`.
	/// </summary>
	private void SetDefaultShow()
	{
		foreach (Transform go in tab_func.transform)
		{
			uint data = 0;
			if (uint.TryParse(go.name, out data) && Singleton<MagicExchangeMode>.Instance.EqiupCanExchange(data))
			{
				OnJobBtnClick(go.gameObject);
				return;
			}
		}
		if (tab_func.transform.childCount == 1)
		{
			OnJobBtnClick(tab_func.transform.GetChild(0).gameObject);
		}
		else if (tab_func.transform.childCount >= 1)
		{
			OnJobBtnClick(tab_func.transform.GetChild(MeVo.instance.job - 1).gameObject);
		}
	}

	/// <summary>
	/// Picks the first visible suit that can be exchanged for this job. Otherwise it picks the
	/// first suit child of the row.
	/// </summary>
	private void SetDefaultSuit(GameObject go, uint job)
	{
		foreach (Transform suit in go.transform.Find("grid_"))
		{
			if (suit.gameObject.activeSelf)
			{
				uint data = 0;
				if (uint.TryParse(suit.name, out data) && Singleton<MagicExchangeMode>.Instance.EqiupCanExchange(data, job))
				{
					OnSuitBtnClick(suit.gameObject);
					return;
				}
			}
		}
		OnSuitBtnClick(go.transform.Find("grid_").GetChild(0).gameObject);
	}

	/// <summary>
	/// A job's marker is shown only for the player's own job and only when `EqiupCanExchange`
	/// reports true; all other jobs' markers are hidden.
	/// </summary>
	private void ShowJobHHHD()
	{
		foreach (Transform go in tab_func.transform)
		{
			uint job = 0;
			if (uint.TryParse(go.name, out job))
				go.Find("hhhd_").gameObject.SetActive_EX(job == MeVo.instance.job ? Singleton<MagicExchangeMode>.Instance.EqiupCanExchange(job) : false);
		}
	}
	/// <summary>
	/// Same rule for the visible suits of one job row: the marker can be shown only when `job` is
	/// the player's own job.
	/// </summary>
	private void ShowSuitHHHD(uint job,GameObject item)
	{
		foreach (Transform suit in item.transform.Find("grid_"))
		{
			if (suit.gameObject.activeSelf)
			{
				uint data = 0;
				if (uint.TryParse(suit.name, out data))
				{
					suit.Find("hhhd_").gameObject.SetActive_EX(job == MeVo.instance.job ? Singleton<MagicExchangeMode>.Instance.EqiupCanExchange(data, job) : false);
				}
			}
		}
	}
}
