/*
 * Shows a top-layer confirmation dialog for buying one more attempt or item with a cost item, and
 * sends the purchase request when the player confirms. A caller passes the purchases made so far,
 * a table id, a VIP privilege type and callbacks to InitOpenView. InitOpenView stores them in
 * fields and opens the view only if the SysMiscClient row allows a nonzero total. Once the view is
 * open, HandleAfterOpenView calls Show, which reads the same row again to pick the next price and
 * fill one of two panels. Confirming hands the caller a clone of the goods template, requests the
 * buy through ActivityControl and closes the view.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module_cmd;
using com.game.Public.Message;
using com.game.vo;
using System;
using UnityEngine;
using Com.Game.Module.Activity;
using XLua;

/// <summary>
/// 消耗确认面板
/// </summary>
[Hotfix(HotfixFlag.Stateless)]
public class ConfirmView3 : BaseView<ConfirmView3>
{
	private onBuyTimesCallBack oneCallBack;
	/// <summary>
	/// Optional; when set, OnConfirmClick passes it a new copy of temp_goods before the request is
	/// sent.
	/// </summary>
	private Action<GameObject> cloneCB;

	#region models
	public override ViewLayer layerType
	{
		get { return ViewLayer.TopLayer; }
	}

	public override string url
	{
		get { return "UI/Confirm/ConfirmView3.assetbundle"; }
	}

	public override ShowTweenType isShowTween
	{
		get { return ShowTweenType.NORMAL; }
	}

	#endregion

	#region defines

	uint vipType = 0;
	/// <summary>
	/// Holds the scId from InitOpenView; it is the SysMiscClient row id in Show and is mapped to a
	/// request type on confirm.
	/// </summary>
	uint priceType = 0;
	uint curNum = 0;
	/// <summary>
	/// Nonzero switches Show to the goods panel, using the SysGuideLimitVo entry with this id for
	/// the header icon and name.
	/// </summary>
	uint panelId = 0;
	#endregion

	#region fields
	private UILabel m_vipBuyNum;
	private UILabel m_personByNum;
	private UILabel m_titleLabel;

	private UILabel m_vipLevel;
	private UILabel m_nextVipLevel;

	private GameObject m_nextObj;
	private GameObject m_personalObj;

	/// <summary>
	/// Purchases already made, as passed to InitOpenView; Show derives the next price from it and
	/// subtracts it from the day's total.
	/// </summary>
	private int buyNum;

	//购买物品
	private GameObject go_goods;
	GameObject temp_goods;
	UILabel lab_desc_goods;
	UILabel lab_desc1_goods;
	UILabel lab_name;
	UISprite sp_cost_goods;
	UISprite sp_icon;

	//购买次数
	private GameObject go_times;
	UILabel lab_desc_times;
	UILabel lab_desc1_times;
	UISprite sp_const_times;

	#endregion

	#region inits 初始化UI

	/// <summary>
	/// 初始化组件
	/// </summary>
	protected override void Init()
	{
		base.Init();

		m_vipBuyNum = FindInChild<UILabel>("vip/cost");
		m_personByNum = FindInChild<UILabel>("personal/cost");
		m_titleLabel = FindInChild<UILabel>("title/cost");

		m_nextVipLevel = FindInChild<UILabel>("vip/myvip");
		m_vipLevel = FindInChild<UILabel>("personal/myvip");

		m_nextObj = FindChild("vip");
		m_personalObj = FindChild("personal");

		sp_icon = FindInChild<UISprite>("go_goods/icon");
		lab_name = FindInChild<UILabel>("go_goods/lab_name");

		go_goods = FindChild("go_goods");
		// Show fills this slot with an ItemContainer and OnConfirmClick clones it, so it must
		// exist under go_goods.
		temp_goods = NGUITools.FindChild(go_goods, "temp_goods");
		lab_desc_goods = NGUITools.FindInChild<UILabel>(go_goods, "lab_desc");
		lab_desc1_goods = NGUITools.FindInChild<UILabel>(go_goods, "lab_desc1");
		sp_cost_goods = NGUITools.FindInChild<UISprite>(go_goods, "sp_icon");

		go_times = FindChild("go_times");
		lab_desc_times = NGUITools.FindInChild<UILabel>(go_times, "lab_desc");
		lab_desc1_times = NGUITools.FindInChild<UILabel>(go_times, "lab_desc1");
		sp_const_times = NGUITools.FindInChild<UISprite>(go_times, "sp_icon");
	}

	/// <summary>
	/// 初始化数据
	/// </summary>
	protected override void AfterInit()
	{
		base.AfterInit();
		// Both VIP sections start hidden, and Show does not change them.
		ExtendUtils.SetActive_EX(m_personalObj, false);
		ExtendUtils.SetActive_EX(m_nextObj, false);

		FindInChild<Button>("btns/btn_confirm").onClick = OnConfirmClick;
		// Cancel only closes the view; it calls no callback and sends no request.
		FindInChild<Button>("btns/btn_cancel").onClick = OnCloseClick;
	}
	#endregion

	protected override void DisposeLangText() { base.DisposeLangText(); }

	private void OnCloseClick(GameObject go)
	{
		CloseView();
	}

	private void OnCancelClick(GameObject go)
	{
		if (oneCallBack != null) { oneCallBack(1); }
		CloseView();
	}

	private void OnConfirmClick(GameObject go)
	{
		if (cloneCB != null)
		{
			// The clone is placed at the template's current world position with no rotation, and
			// it is made before the request and CloseView.
			cloneCB(GameObject.Instantiate(temp_goods, temp_goods.transform.position, Quaternion.identity));
		}
		// A priceType with no mapping is sent as copy type 0.
		Singleton<ActivityControl>.Instance.Request_136_4(GetBuyTimesCopyType(priceType));

		CloseView();
	}

	/// <summary>
	/// Maps a price table id to the byte copy type sent by Request_136_4, e.g. 1040 gives 20; any
	/// other id gives 0.
	/// </summary>
	byte GetBuyTimesCopyType(uint type)
	{
		switch (type)
		{
			case 1038://竞技场购买挑战次数
				return 1;
			case 1041://精英副本
				return 4;
			case 1039://精英泰坦
				return 5;
			case 1040://经验副本
				return 20;
			case 1042://资源副本挑战
				return 21;
			case 1043://勇者英灵殿挑战
				return 22;
			case 1044://亡灵巢穴挑战
				return 23;
			default:
				return 0;
		}
	}

	/// <summary>
	/// Sets every field that Show reads, so it must run before the view opens. If the misc row
	/// exists and its base count num[0][1] plus the VIP bonus is 0, it shows a message and returns
	/// without opening. If the row is missing, the view still opens, and Show then closes it with
	/// an error.
	/// </summary>
	public void InitOpenView(int buyNum, uint scId, uint vipType, onBuyTimesCallBack oneCallBack, Action<GameObject> cloneCB = null, uint panelId = 0)
	{
		this.cloneCB = cloneCB;
		this.priceType = scId;
		this.panelId = panelId;
		this.vipType = vipType;
		this.oneCallBack = oneCallBack;
		this.buyNum = buyNum;

		SysMiscClient he = BaseDataMgr.instance.GetDataById<SysMiscClient>(this.priceType);
		if (he != null)
		{
			int plusValue = 0;
			// Extra purchases granted at the player's current VIP level for this privilege type;
			// if no entry is found, the bonus stays 0.
			SysVipDroitVo vipdata = BaseDataMgr.instance.GetDataById<SysVipDroitVo>(MeVo.instance.vip, this.vipType);
			if (vipdata != null)//会员额外增加购买次数
			{
				plusValue = int.Parse(vipdata.value);
			}

			uint base_value = he.num[0][0];//普通玩家购买次数
			int total_value = (int)he.num[0][1] + plusValue;//玩家总购买次数
			if (total_value == 0)
			{
				MessageManager.Show("没有可购买次数", MessageManager.ShowType.NORMAL);
				return;
			}
		}

		OpenView();
	}

	protected override void HandleAfterOpenView()
	{
		base.HandleAfterOpenView();
		// Fills the panels from the fields set by InitOpenView each time the view opens.
		Show();
	}

	private void InitData()
	{
		uint vip_value = 0; // 会员额外增加次数
		uint vip_grade = 0; // 会员额外增加次数(会员下一级)

		SysVipDroitVo tempLocal = BaseDataMgr.instance.GetDataListByType<SysVipDroitVo>().Find(g => g.type == vipType && g.vip == MeVo.instance.vip);
		if (tempLocal != null)
		{
			vip_value = uint.Parse(tempLocal.value);
		}

		SysPriceVo priceLocal = BaseDataMgr.instance.GetDataById<SysPriceVo>(priceType);
		uint[] nums = priceLocal.diam;

		SysVipDroitVo nextLocal = BaseDataMgr.instance.GetDataListByType<SysVipDroitVo>().Find(g => g.type == vipType && g.vip > MeVo.instance.vip);
		if (nextLocal != null)
		{
			m_vipBuyNum.text = string.Format(LanguageManager.GetWord("ConfirmView_200"), nextLocal.value);
			m_nextVipLevel.text = "VIP" + nextLocal.vip;
			m_nextObj.SetActive(true);

			m_personalObj.transform.localPosition = new Vector3(-64.6f, 75.7f, 0);
		}
		else
		{
			m_nextObj.SetActive(false);
			m_personalObj.transform.localPosition = new Vector3(24f, 75.7f, 0);
		}

		m_vipLevel.text = MeVo.instance.vip == 0 ? "普通用户" : "VIP" + MeVo.instance.vip;
		m_personByNum.text = string.Format(LanguageManager.GetWord("ConfirmView_200"), buyNum + "/" + vip_value);
		buyNum = buyNum > nums.Length ? nums.Length : buyNum;
		m_titleLabel.text = string.Format(LanguageManager.GetWord("ConfirmView_100"), nums[buyNum - 1 <= 0 ? 0 : buyNum - 1]);
	}

	private void Show()
	{
		SysMiscClient he = BaseDataMgr.instance.GetDataById<SysMiscClient>(this.priceType);
		if (he != null)
		{
			int plusValue = 0;
			SysVipDroitVo vipdata = BaseDataMgr.instance.GetDataById<SysVipDroitVo>(MeVo.instance.vip, this.vipType);
			if (vipdata != null)//会员额外增加购买次数
			{
				plusValue = int.Parse(vipdata.value);
			}

			// Row num[0] is laid out in order: index 0 is looked up as the cost item's SysItemVo
			// id, index 1 is the base purchase count, index 2 is the goods id to show (0 for
			// none), and index 3 onward holds one price per purchase.
			uint base_value = he.num[0][0];//普通玩家购买次数
			int total_value = (int)he.num[0][1] + plusValue;//玩家总购买次数
			uint our_value = he.num[0][2];//第一个显示的物品(会随着次数改变物品的值是在表值[3]之后的数据)
			int val = buyNum + 1;//玩家已购买的次数
			// The next purchase is number buyNum + 1, capped at the day's total and at the number
			// of price entries, then offset by 2 to reach its price. With 4 prices (length 7) and
			// buyNum 0, the cost is num[0][3]; with buyNum 5 and a total of at least 6, it stays
			// on the last price, num[0][6].
			val = val > total_value ? total_value : val;
			val = val > he.num[0].Length - 3 ? he.num[0].Length - 3 : val;//存储在表中 1，20，50，100，200，300，500，无限制
			uint cost = he.num[0][val + 2];//玩家下次购买花费

			// Exactly one panel is active: goods when there is a goods id or a panel id, otherwise
			// the plain purchase-count panel.
			ExtendUtils.SetActive_EX(go_goods, our_value != 0 || panelId != 0);
			ExtendUtils.SetActive_EX(go_times, our_value == 0 && panelId == 0);

			// Purchases left today; e.g. a total of 5 with buyNum 2 shows 3.
			int total_overnum = total_value - this.buyNum;

			// NGUI color tags, each closed by [-] in the text: overno is green when val is
			// positive, and costno is green only if the player's diamonds cover cost; otherwise
			// they are red.
			string overno = val > 0 ? "[129F31]" : "[db0606]";
			string costno = MeVo.instance.diamond >= cost ? "[129F31]" : "[db0606]";

			// panelId takes priority over our_value: the template slot is hidden and the
			// guide-limit entry supplies the header icon and name.
			if (panelId != 0)
			{
				temp_goods.SetActive(false);
				NGUITools.SetActive(sp_icon, true);
				SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(base_value);
				lab_desc_goods.text = string.Format("{0}是否消耗        {1}{2}[-]{3}购买1次", "[925d3c]", costno, cost, vo.name);
				lab_desc1_goods.text = string.Format("{0}(今日还可购买{1}{2}[-]次)", "[925d3c]", overno, total_overnum);
				ItemSpriteExt.SetItemIcon(sp_cost_goods, vo.icon.ToString());
				sp_cost_goods.MakePixelPerfect();

				var vvo= BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(panelId);
				// Without a SysGuideLimitVo entry, the header icon and name keep whatever they
				// last showed.
				if (vvo != null)
				{
					ItemSpriteExt.SetCommon(sp_icon, vvo.show_icon);
					lab_name.text = "[402b27]" + vvo.name;
				}
			}
			else if (our_value != 0)
			{
				temp_goods.SetActive(true);
				NGUITools.SetActive(sp_icon, false);
				SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(base_value);

				lab_desc_goods.text = string.Format("{0}是否消耗        {1}{2}[-]{3}购买{4}", "[925d3c]", costno, cost, vo.name, GoodsConst.GetGoodsName(our_value));
				lab_desc1_goods.text = string.Format("{0}(今日还可购买{1}{2}[-]次)", "[925d3c]", overno, total_overnum);
				// AddMissingComponent reuses an ItemContainer already on temp_goods, so reopening
				// does not add another; the container is then set to show goods our_value with
				// tips enabled.
				ItemContainer tempItem = NGUITools.AddMissingComponent<ItemContainer>(temp_goods);
				tempItem.initContainer();
				tempItem.setGoods(our_value, 0, true);
				tempItem.SetBind(0);
				tempItem.updateGoodsSprite();
				tempItem.setTipsActive(true);
				lab_name.text = "[402b27]" + GoodsConst.GetGoodsName(our_value);
				ItemSpriteExt.SetItemIcon(sp_cost_goods, vo.icon.ToString());
				sp_cost_goods.MakePixelPerfect();
			}
			else
			{
				// Times panel: it offers one purchase priced in the cost item, with no goods
				// preview.
				SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(base_value);
				lab_desc_times.text = string.Format("{0}是否消耗        {1}{2}[-]{3}购买1次", "[925d3c]", costno, cost, vo.name);
				lab_desc1_times.text = string.Format("{0}(今日还可购买{1}{2}[-]次)", "[925d3c]", overno, total_overnum);
				ItemSpriteExt.SetItemIcon(sp_const_times, vo.icon.ToString());
				sp_const_times.MakePixelPerfect();
			}
		}
		else
		{
			// A missing misc row closes the view before showing the error.
			CloseView();
			MessageManager.ShowError("数据错误");
		}
	}
}
