/*
 * Lists loot targets from LootModel in a recycled grid, refreshing every ten seconds and on
 * demand, and lets the player filter the rows by guild. Opening the view and every refresh send
 * Request_127_2. The model then raises dataUpdated with code 2, and DataUpdated copies the model's
 * list into cacheList and rebuilds the grid. While a search filter is active, isSearchRest makes
 * DataUpdated ignore refreshes, so the filtered rows are not replaced; clearing the search box
 * restores the full list. Each row gets a LootItem component that draws one record.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.core;
using com.game.module.test;
using PCustomDataType;
using Com.Game.Module.SystemSetting;
using Com.Game.Module.Manager;
using Com.Game.Module.Guild;
using com.game;
using Com.Game.Module.Friend;
using Com.Game.Module.Arena;
using com.game.manager;
using com.game.module.map;
using com.game.Public.Message;
using com.game.Public.Confirm;
using Assets.Scripts.com.game.module.ChallengeTheLords;
using Proto;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class LootView : BaseView<LootView>
{
	public override string url {get{return "UI/ChallengeTheLords/LootView.assetbundle";}}
	public override ViewLayer layerType {get{return global::com.game.module.test.ViewLayer.TopUILabyer;}}
	public override bool isDestroy {get{return true;}}
	public override bool IsShowMoney {get{return true;}}
	public override ShowTweenType isShowTween{get{return ShowTweenType.NORMAL;}}
	
	private Button btn_close;
	private GameObject temp_item;
	private UIScrollView sv_;
	private UIGrid grid_;
	private Button btn_refresh;
	private UILabel lab_desc;
	private GameObject go_title;
	private GameObject go_search;
	private UIInput input_search;
	private Button btn_search;

	private List<PChallengeLordSnatch> cacheList;

	private float timer;
	/// <summary>
	/// Refresh period in seconds, used both by Update and by the description text.
	/// </summary>
	private int refre = 10;
	private bool isSearchRest;

	/// <summary>
	/// True until the first Show after opening, so only the first arrival of data resets the scroll
	/// position. Later refreshes keep the place where the player has scrolled.
	/// </summary>
	private bool isFrist = true;

	protected override void Init()
	{
		base.Init();
		btn_close = FindInChild<Button>("btn_close");
		temp_item = FindChild("temp_item");
		sv_ = FindInChild<UIScrollView>("list/sv_");
		grid_ = FindInChild<UIGrid>("list/sv_/grid_");
		btn_refresh = FindInChild<Button>("btn_refresh");
		lab_desc = FindInChild<UILabel>("lab_desc");
		go_title = FindChild("go_title");
		go_search = FindChild("go_search");
		input_search = FindInChild<UIInput>("go_search/input_search");
		btn_search = FindInChild<Button>("go_search/btn_search");
	}
	
	protected override void AfterInit()
	{
		base.AfterInit();
		btn_close.onClick = OnClickClose;
		btn_refresh.onClick = OnRefreshOnClick;
		btn_search.onClick = OnSearchBtnClick;
		input_search.onChange.Add(new EventDelegate(OnSearchInputChange));
	}
	
	protected override void DisposeLangText()
	{
		base.DisposeLangText();
		lab_desc.text = string.Format("每{0}秒钟刷新一次", refre);
	}

	protected override void HandleAfterOpenView()
	{
		base.HandleAfterOpenView();
		timer = Time.realtimeSinceStartup;
		LootControl.Instance.Request_127_2();
	}

	protected override void HandleBeforeCloseView()
	{
		// Resetting both flags means the next opening starts unfiltered and resets the scroll
		// again.
		isSearchRest = false;
		isFrist = true;
		base.HandleBeforeCloseView();
	}

	public override void RegisterUpdateHandler()
	{
		base.RegisterUpdateHandler();
		Singleton<LootModel>.Instance.dataUpdated += DataUpdated;
	}

	public override void CancelUpdateHandler()
	{
		Singleton<LootModel>.Instance.dataUpdated -= DataUpdated;
		base.CancelUpdateHandler();
	}

	public override void DataUpdated(object sender, int code)
	{
		base.DataUpdated(sender, code);
		// Data events from other senders or with other codes are ignored.
		if (sender == Singleton<LootModel>.Instance && code == 2 && !isSearchRest)
		{
			cacheList = Singleton<LootModel>.Instance.GetSnatchInfoList();
			Show(isFrist);
		}
	}

	public override void Update()
	{
		base.Update();
		// Timed refreshes keep being sent during a search, but DataUpdated drops their results
		// until the search is cleared.
		if (Time.realtimeSinceStartup - timer >= refre)
		{
			timer = Time.realtimeSinceStartup;
			LootControl.Instance.Request_127_2();
		}
	}

	private void OnRefreshOnClick(GameObject go)
	{
		LootControl.Instance.Request_127_2();
	}

	private void OnSearchBtnClick(GameObject go)
	{
		if (string.IsNullOrEmpty(input_search.value))
		{
			MessageManager.Show("请先输入你要查找的工会信息");
			return;
		}
		// Search works only after some list data has arrived. The filter always starts from the
		// model's full list, not from an earlier filter result. It keeps rows whose guild name
		// contains the text or whose guild id equals it.
		if (cacheList != null)
		{
			cacheList = Singleton<LootModel>.Instance.GetSnatchInfoList();
			cacheList = cacheList.FindAll(
				(x) => {
					return x.guildName.Contains(input_search.value)
					|| input_search.value == x.guildId.ToString();
				});
			Show();
			isSearchRest = true;
		}
	}

	private void OnSearchInputChange()
	{
		if (string.IsNullOrEmpty(input_search.value) && isSearchRest)
		{
			cacheList = Singleton<LootModel>.Instance.GetSnatchInfoList();
			Show();
			isSearchRest = false;
		}
	}

	/// <summary>
	/// Rebuilds the grid from cacheList. When restSV is true it also resets the scroll view, and
	/// the search and search-clearing paths always pass true.
	/// </summary>
	private void Show(bool restSV = true)
	{
		isFrist = false;
		if (restSV)
		{
			ExtendUtils._Reset_(sv_);
		}
		grid_.gameObject.RecycleGFLoader();
		grid_.gameObject.BuildGFLoader(temp_item, cacheList != null ? cacheList.Count : 0, 0, 1, OnItemShow).Boot(false);
	}

	private void OnItemShow(GameObject go, int index, int fristIndex, bool repostion)
	{
		PChallengeLordSnatch lootInfo = cacheList != null && cacheList.Count > index ? cacheList[index] : null; 
		if (lootInfo != null)
		{
			// Reuses the LootItem already on a recycled row if there is one; Init then does
			// nothing after its first call.
			LootItem item = go.AddMissingComponent<LootItem>();
			item.Init();
			item.SetData (lootInfo);
		}
		else
		{
			go.SetActive_EX(false);
		}
		if (repostion)
		{
			grid_.Reposition();
		}
	}
}
