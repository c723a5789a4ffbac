/*
 * Shows the growth fund panel, with three page toggles that each list the funds CActivityMode
 * holds for that page. Picking a toggle sets page from the toggle's name and redraws the rows,
 * labels and tips. An UPDATE_GROWTHFUND event forces the current page toggle on again. Rows are
 * pooled: children under buy/grid are wrapped at Init, extra rows are cloned from row 0 when a
 * page needs more, and surplus rows are hidden. Each row either pays for the unbought type 0 fund
 * or requests a claim, and type 0 rows also fill the panel-wide price and instant reward labels.
 */
using System;
using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;
using PCustomDataType;
using Assets.Scripts.com.game.module.CActivity;
using com.game.data;
using com.game.manager;
using Assets.Scripts.com.game.module.Mall;
using Assets.Scripts.com.game.utils;

namespace Assets.Scripts.com.game.module.CActivity
{
public class GrowthFundView : BaseView<GrowthFundView>
{
	public override bool				IsLazyUI						{ get { return true; } }
	
	public override ViewLayer 			layerType 						{ get { return ViewLayer.NoneLayer; } }

	private UnityEngine.GameObject		back_1;
	private UnityEngine.GameObject		back_2;
	private UnityEngine.GameObject		back_3;

	private UILabel price;
	private UILabel instantGet;
	private UILabel TotalGet;
	private UILabel claimedReward;

	private UnityEngine.GameObject 		funds;
	private UnityEngine.GameObject 		fund_0;

	private UIToggle[]                      tog_function = new UIToggle[3];
	private UISprite[]                      tip_function = new UISprite[3];
    private UIScrollView                    scrollView;
    private UIGrid grid_funds;

	//当前页数，每一页一个基金数据列表
	private byte							page = 1;
	/// <summary>
	/// Row wrappers indexed like the page's fund list, so wrapper k shows GrowthFundList[page -
	/// 1][k].
	/// </summary>
	private List<Fund>                           	growthFundList = new List<Fund>();

	protected override void Init () {
		back_1 = FindChild ("back_1");
		back_2 = FindChild ("back_2");
		back_3 = FindChild ("back_3");
		price = FindInChild<UILabel>("price");
		instantGet = FindInChild<UILabel>("reward");
        TotalGet = FindInChild<UILabel>("totalReward");
        claimedReward = FindInChild<UILabel>("claimedReward");

        for (int i = 0; i < 3; ++i)
		{
			// Toggles are named 1 to 3, so OnPage can parse the name straight into a page number.
			tog_function[i] = FindInChild<UIToggle>("function/" + (i + 1));
			tip_function[i] = FindInChild<UISprite>("function/" + (i + 1) + "/tip");
			tog_function[i].onStateChange = OnPage;
		}

        scrollView = FindInChild<UIScrollView>("buy");
        funds = FindChild ("buy/grid");
		grid_funds = NGUITools.FindInChild<UIGrid> (funds);
		fund_0 = NGUITools.FindChild (funds, "0");
		int count = funds.transform.childCount;
		// Wraps every existing row child; children other than 0 must be named by their index.
		for (int i = 0; i < count; ++i) {
			Fund fund = new Fund();
			if(i == 0){
				fund.InitFund (fund_0);
			}else{
				fund.InitFund (NGUITools.FindChild (funds, i.ToString()));
			}
			growthFundList.Add(fund);
		}
	}

	private void OnPage(bool state)
	{
		// Only the toggle turning on reacts, so the one turning off does not trigger a second
		// redraw.
		if (state == true) {
			page = byte.Parse (UIToggle.current.name);
			UpdateGrowthFund();
		}
	}

	protected override void HandleAfterOpenView ()
	{
		// Reopening the view selects the last page used.
		this.tog_function[page - 1].ForceSetValueTrue();
		base.HandleAfterOpenView ();
	}

	/// <summary>
	/// Hides and forgets the wrappers; the next InitGrowthFundList starts from zero and finds the
	/// existing named children again before cloning any.
	/// </summary>
	protected override void HandleBeforeCloseView ()
	{
		growthFundList.ForEach(f => f.SetActive(false));
		growthFundList.Clear();
		base.HandleBeforeCloseView ();
	}

	public override void RegisterUpdateHandler()
	{
		Singleton<CActivityMode>.Instance.dataUpdated += DataUpdate;
	}
	
	public override void CancelUpdateHandler()
	{
		Singleton<CActivityMode>.Instance.dataUpdated -= DataUpdate;
	}

	private void DataUpdate(object sender, int code)
	{
		if (code == CActivityMode.UPDATE_GROWTHFUND) {
			this.tog_function[page - 1].ForceSetValueTrue();
		}
	}

	/// <summary>
	/// Ensures at least fundCount wrappers and hides those beyond it. With 5 wrappers and 8 funds,
	/// k runs 5-7 and adds wrappers, found or cloned; with 8 wrappers and 5 funds, k runs 5-7 and
	/// hides them.
	/// </summary>
	private void InitGrowthFundList(int fundCount)
	{
		int i = growthFundList.Count < fundCount ? growthFundList.Count : fundCount;
		int j = growthFundList.Count > fundCount ? growthFundList.Count : fundCount;

		for (int k = i; k < j; ++k) {
			if(k < fundCount){
				GameObject goFund = NGUITools.FindChild(funds, k.ToString());
				if(!goFund)
				{
					goFund = NGUITools.AddChild(funds, fund_0);
					goFund.name = k.ToString();
				}
				Fund fund = new Fund();
				fund.InitFund (goFund);
				growthFundList.Add(fund);
			}else{
				growthFundList[k].SetActive(false);
			}
		}
		// Repositions the grid and resets scrolling after the row count changes.
		grid_funds.Reposition ();
        scrollView.ResetPosition();
	}

	/// <summary>
	/// Refreshes all three page tips, shows only the current page's background, sizes the rows,
	/// fills them, and writes the total and claimed diamond labels for the page.
	/// </summary>
	private void UpdateGrowthFund()
	{
		for (int i = 0; i < 3; ++i) {
			NGUITools.SetActive(tip_function[i], Singleton<CActivityMode>.Instance.growthFundTips[i]);
		}

		back_1.SetActive (page == 1);
		back_2.SetActive (page == 2);
		back_3.SetActive (page == 3);
		int pageIndex = page - 1;
		int j = Singleton<CActivityMode>.Instance.GrowthFundList [pageIndex].Count;
		InitGrowthFundList (j);

		for (int k = 0; k < j; ++k) {
			PGrowFund item = Singleton<CActivityMode>.Instance.GrowthFundList [pageIndex][k];
			growthFundList[k].SetFund(item);
			growthFundList[k].SetActive(true);
		}
		TotalGet.text = Singleton<CActivityMode>.Instance.totalDiamond[pageIndex].ToString();
		claimedReward.text = "已领取:" + Singleton<CActivityMode>.Instance.claimedDiamond[pageIndex] + "/" + Singleton<CActivityMode>.Instance.totalDiamond[pageIndex];
	}

	/// <summary>
	/// One fund row: it binds widgets from a row object, shows one PGrowFund, and sends either a
	/// payment or a claim request.
	/// </summary>
	private class Fund
	{

		public UnityEngine.GameObject	claimOrBuy;
		public UnityEngine.GameObject	yiling;

		private UILabel info;
		private UILabel num;
		private UILabel lab_claimOrBuy;
		private UISprite icon;

		private Button btn_claimOrBuy;
		private bool isBuy;
		public ushort id;

		public uint diamond;
		private PGrowFund data;
		private GameObject dis;
		private GameObject gameObject;

		public Fund(){}

        public void InitFund(GameObject go)
        {
            gameObject = go;
            info = NGUITools.FindInChild<UILabel>(go, "info");
            num = NGUITools.FindInChild<UILabel>(go, "num");
            icon = NGUITools.FindInChild<UISprite>(go, "icon");
            claimOrBuy = NGUITools.FindChild(go, "claimOrBuy");
            yiling = NGUITools.FindChild(go, "yiling");
            lab_claimOrBuy = NGUITools.FindInChild<UILabel>(claimOrBuy, "label");
            btn_claimOrBuy = NGUITools.FindInChild<Button>(claimOrBuy);
            dis = NGUITools.FindChild(claimOrBuy, "dis");
            btn_claimOrBuy.onClick = OnClaimOrBuy;
        }

        public void SetActive(bool isActive)
		{
			gameObject.SetActive (isActive);
		}

		private void OnClaimOrBuy(GameObject go)
		{
			// An unbought type 0 fund goes to payment with its max as the amount. Any other click
			// sends a claim, first copying the view's page into the mode so the reply is applied
			// to that page.
			if (isBuy == true) {
				PayUtils.GoToPay(1, (int)data.max, diamond.ToString(), "成长基金", true);
			}else{
				Singleton<CActivityMode>.Instance.page = Singleton<GrowthFundView>.Instance.page;
				Singleton<CActivityControl>.Instance.GetGrowFundReward(id);
			}
		}

		public void SetFund(PGrowFund item)
		{
			data = item;
			// The type picks the condition text; type 0 is the purchase entry and also writes the
			// panel's price and instant reward labels.
			switch(item.type)
			{
			case 0:
				info.text = "购买后立即获得";
				Singleton<GrowthFundView>.Instance.price.text = "￥" + item.max;
				Singleton<GrowthFundView>.Instance.instantGet.text = item.reward[0].count.ToString();
				break;
			case 1:
				info.text = "等级达到" + item.max + "级";
				break;
			case 2:
				info.text = "装备最高强化等级达到" + item.max + "级";
				break;
			case 3:
				info.text = "VIP等级达到" + item.max + "级";
				break;
			case 4:
				info.text = "人物转职达到" + item.max + "转";
				break;
			}
			id = item.id;
            diamond = item.reward[0].count;
            isBuy = (item.state == 0 && item.type == 0);
			num.text = item.reward[0].count.ToString();
			uint itemID = item.reward[0].id;
			// The icon comes from the item table when the id is found there, otherwise the raw
			// item id is passed.
			SysItemVo itemDefine = BaseDataMgr.instance.GetDataById<SysItemVo>(itemID);
			if (itemDefine != null) {
				icon.SetItemIcon(itemDefine.icon);
			} else {
				icon.SetItemIcon(itemID);
			}
            // The button offers purchase only for unbought type 0 and otherwise claims. dis shows
            // on condition funds still at state 0, and state 2 hides the button and shows yiling.
            lab_claimOrBuy.text = item.state == 0 && item.type == 0 ? "￥" + item.max + "购买" : "领取";
			dis.SetActive(item.state == 0 && item.type != 0);
			yiling.SetActive (item.state == 2);
			claimOrBuy.SetActive (item.state != 2);
		}

	}

}
}
