/*
 * Drives the experience-dungeon entry panel. On open it sends a copy-info request, and UpdateInfo
 * picks the dungeon row whose level range contains the player's level, falling back to the final
 * row if none does. UpdateInfo then fills the floor strip, reward grid, ticket count, tip text,
 * scroll offset and entry counter. CopyMode and GoodsMode both raise dataUpdated into UpdateData,
 * which either refreshes only the counter or rebuilds the whole panel. The enter button compares
 * costNum and vo from the last UpdateInfo against vo.num and the remaining entries, so those
 * fields must be filled before any click. When the checks fail it sends the player to buying
 * entries or tickets instead of changing scene.
 */
using System;
using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;
using com.game.vo;
using com.game.module.map;
using Com.Game.Module.Copy;
using com.game.data;
using com.game.manager;
using com.game.module.Experience;
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Role;
using com.game.Public.Confirm;
using com.game.Public.Message;
using Com.Game.Module.SystemSetting;
using UnityEngine;

public class ExpCopyView : BaseView<ExpCopyView>
{

    private UILabel lab_enterNum;

    private UILabel lab_enterCost;

    private UILabel lab_name;
    private UILabel lab_tips;

    private UILabel lab_level;

    private UIGrid gri_reward;

    private UIGrid gri_layer;

    private UISprite sp_cost;

    /// <summary>
    /// Dungeon row chosen by UpdateInfo. OnEnterBtnClick reads vo.id, vo.num and vo.item from it,
    /// so it is only meaningful after UpdateInfo has run.
    /// </summary>
    private SysExpDungeonVo vo;
    private UIScrollView scrollView;
	private GameObject buyTips;
    uint max;
	/// <summary>
	/// Count of vo.item in the bag, taken at the last UpdateInfo. Entry checks compare it with
	/// vo.num per run.
	/// </summary>
	int costNum;
	private Button btn_hookHelper;
	private Button btn_add;

    public override string url
    {
        get { return "UI/ExpCopy/ExpCopyView.assetbundle"; }
    }


    public override bool isDestroy
    {
        get { return false; }
    }

    /// <summary>
    /// 484 is also the key into ExperienceMode.Infos in SetTimes, and the id passed to the hook
    /// helper, the rules window and HookHelperModel lookups.
    /// </summary>
    public override int panelID
    {
        get { return 484; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.MiddleLayer; }
    }

    protected override void Init()
    {
        max = BaseDataMgr.instance.GetDataById<SysMiscClient>(1017).num[0][0];
        buyTips = FindChild("buyTips");
        lab_enterNum = this.FindInChild<UILabel>("enter_num/num");

        lab_enterCost = this.FindInChild<UILabel>("enter_cost/num");

        lab_name = this.FindInChild<UILabel>("title/name");
        lab_tips = this.FindInChild<UILabel>("tips");
        lab_level = this.FindInChild<UILabel>("title/level");
        sp_cost = this.FindInChild<UISprite>("enter_cost/icon");
        gri_layer = this.FindInChild<UIGrid>("scrollview/grid");
        gri_reward = this.FindInChild<UIGrid>("obtain");
        scrollView = this.FindInChild<UIScrollView>("scrollview");
        // Handlers are bound once here. Because isDestroy is false, they are not rebound on each
        // open.
        this.FindInChild<Button>("btns/enter_btn").onClick = OnEnterBtnClick;
        this.FindInChild<Button>("btns/wen_btn").onClick = OnWenBtnClick;
        this.btn_hookHelper = this.FindInChild<Button>("btns/btn_hookHelper");
        this.btn_hookHelper.onClick = this.OnHookHelperBtnClick;
        this.btn_add = this.FindInChild<Button>("btn_add");
        this.btn_add.onClick = OnAddBtnClick;
    }

    private void OnHookHelperBtnClick(GameObject go)
    {
        // Opens the settings window on its hook-helper page with this panel's id, then closes this
        // view.
        Singleton<SystemSettingNewView>.Instance.OpenView(Com.Game.Module.SystemSetting.SystemSettingNewView.SubView.HookHelper, (uint)panelID);

        this.CloseView();
    }

    protected override void HandleAfterOpenView()
    {
        // The request goes out before UpdateInfo, so the first draw uses whatever CopyMode already
        // holds. Later changes arrive through UpdateData.
        Singleton<CopyControl>.Instance.Request_8_69();
        UpdateInfo();
        // The hook-helper button is visible only while HookHelperModel.FuncIsOpen returns true.
        this.btn_hookHelper.gameObject.SetActive_EX(Singleton<HookHelperModel>.Instance.FuncIsOpen());
    }

    private void UpdateInfo()
    {
        // Cleared so the null check after the loop can tell that no row matched the player's
        // level.
        vo = null;
        int index = 0;
        // Every exp-dungeon row except id 32201, in the data manager's order. Position i in this
        // list pairs with floor button gos[i].
        List<SysExpDungeonVo> voList = BaseDataMgr.instance.GetDataListByType<SysExpDungeonVo>().FindAll(o => o.id != 32201);
        List<GameObject> gos = new List<GameObject> ();
        List<GameObject> gos2 = new List<GameObject> ();
        gos = gri_layer.GetGameObjList (voList.Count);
        for (int i = 0; i < gos.Count; i++) {
            gos [i].FindInChild<UILabel> ("label").text = "[FFFFFF]" + voList [i].floor;
            // Each floor starts grey with a white label, and a matching row is recoloured. The
            // loop never breaks, so when ranges overlap, the last matching row sets vo and index.
            gos [i].FindInChild<UISprite> ().IsGray = true;
            if (voList [i].level [0] <= MeVo.instance.Level && voList [i].level [1] >= MeVo.instance.Level) {
                gos [i].FindInChild<UISprite> ().IsGray = false;
                gos [i].FindInChild<UILabel> ("label").text = "[FFE25D]" + voList [i].floor;
                vo = voList [i];
                index = i;
            }
        }
        // No range contains the level, so the last row is used and highlighted. The tip then shows
        // that row's minimum level and floor; with 8 rows, index becomes 7.
        if (vo == null) {
            index = voList.Count -1;
            vo = voList [index];
            gos [index].FindInChild<UISprite> ().IsGray = false;
            gos [index].FindInChild<UILabel> ("label").text = "[FFE25D]" + voList [index].floor;
            lab_tips.text = string.Format (LanguageManager.GetWord ("DungeonTeamBaggleView_100"), voList [index].level [0], voList [index].floor);
        } else {
            // If the matched row is the last one, a top-floor message is shown. Otherwise the tip
            // announces the next row's minimum level and floor.
            if (index >= voList.Count - 1) {
                lab_tips.text = string.Format("已达到最高层");
            } else {
                lab_tips.text = string.Format (LanguageManager.GetWord ("DungeonTeamBaggleView_100"), voList [index + 1].level [0], voList [index + 1].floor);
            }
        }

        // The dungeon id doubles as the map id here. The same vo.id is later passed to
        // changeScene.
        SysMapVo mapvo = BaseDataMgr.instance.GetDataById<SysMapVo>(vo.id);
        SysItemVo itemvo = BaseDataMgr.instance.GetDataById<SysItemVo>(vo.item);
        lab_name.text = mapvo.name;
        lab_level.text = vo.level[0] + "-" + vo.level[1] + "级";
        // One reward slot per entry in vo.prize, each filled with that prize's goods.
        gos2 = gri_reward.GetGameObjList(vo.prize.Length);
        sp_cost.SetItemIcon(itemvo.icon);
        // This is the only place costNum is refreshed. Goods updates reach it through UpdateData
        // calling UpdateInfo.
        costNum = (int)Singleton<GoodsMode>.Instance.getGoodsCountInBag (vo.item);
        lab_enterCost.text = costNum.ToString();
        for (int i = 0; i < gos2.Count; i++)
        {
            ItemContainer container = gos2[i].AddMissingComponent<ItemContainer>().initContainer();
            container.setGoods(vo.prize[i]);
            container.updateGoodsSprite();
        }
        gri_layer.Reposition();
        gri_reward.Reposition();
        // Floors past the fourth scroll left by (index-2) cells, capped at (floors-6) cells plus
        // 20. With cellWidth 100 and 10 floors, index 5 gives min(300, 420)=300, while index 9
        // gives min(700, 420)=420.
        if (index > 3) {
            scrollView._MoveTo (Vector3.left * Mathf.Min ((index - 2)*gri_layer.cellWidth, (gos.Count - 6) * gri_layer.cellWidth + 20), 8);
        } else {
            scrollView._MoveTo (Vector3.zero, 8);
        }
        SetTimes ();
        SetbuyTips();
    }

    private void SetbuyTips()
    {
        // The buy hint shows whenever the bag holds goods 100069, the same item OnAddBtnClick
        // offers to use.
        uint expBook = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100069u);
        buyTips.SetActive(expBook != 0);
    }

    private void SetTimes()
    {
        
        // The counter pairs CopyMode's remaining entries with the total stored in ExperienceMode
        // under key 484, e.g. "2/4".
        PLiveness expVO = Singleton<ExperienceMode>.Instance.Infos[484u];
        lab_enterNum.text = Singleton<CopyMode>.Instance.expCopyInfo.remainTimes+"" + "/" + expVO.totalTimes;

    }

    public override void RegisterUpdateHandler()
    {
        // Both models feed the same UpdateData. CancelUpdateHandler must remove both, or the
        // handler stays attached.
        Singleton<CopyMode>.Instance.dataUpdated += UpdateData;

        Singleton<GoodsMode>.Instance.dataUpdated += this.UpdateData;
    }

    public override void CancelUpdateHandler()
    {
        Singleton<CopyMode>.Instance.dataUpdated -= UpdateData;

        Singleton<GoodsMode>.Instance.dataUpdated -= this.UpdateData;
    }

    void UpdateData(object sender, int code)
    {

        // Code 3 only rewrites the entry counter. The goods-update code rebuilds the whole panel,
        // including costNum, rewards and the buy hint.
        if (code == 3)
        {
            SetTimes();
        }
        else if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
        {
            UpdateInfo();
        }

    }

    private void OnAddBtnClick(GameObject go)
    {
        uint expBook = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100069);
        // With at least one 100069 in the bag, a confirm alert uses one. UseGoods receives the bag
        // entry's id from GetPGoodsByGoodsId, not the goods id. Otherwise the guide-to-get view
        // opens for that item.
        if (expBook > 0)
        {
            ConfirmMgr.Instance.ShowCommonAlert2("确定消耗1张经验魔窟挑战券，增加1次进入次数吗？\n（经验副本进入次数每日4点会重置）", "USE_EXPITEM", () =>
            {
                PGoods pgood = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(100069);
                Singleton<GoodsControl>.Instance.UseGoods(pgood.id);
            });
        }
        else
        {
            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(100069);
        }
    }

    private void OnWenBtnClick(GameObject go)
    {
        com.game.Public.Rules.RulesView.instance.ShowWindow(this.panelID, null);
    }

    private void OnEnterBtnClick(GameObject go)
    {
        // At least one remaining entry is required before any ticket check.
        if (Singleton<CopyMode>.Instance.expCopyInfo.remainTimes > 0)
        {
			if (Singleton<HookHelperModel>.Instance.IsOpen((uint)this.panelID))
			{
				// num is the run count the hook helper has set for this panel.
				int num = Singleton<HookHelperModel>.Instance.GetCurTimes ((uint)this.panelID);

				// The helper wants more runs than remain, so the player chooses between buying
				// entries (via OnAddBtnClick) and going now. Going now checks tickets against the
				// remaining entries rather than num.
				if (num > Singleton<CopyMode>.Instance.expCopyInfo.remainTimes)
				{
					ConfirmMgr.Instance.ShowCommonAlert(string.Format("内挂助手提醒您:当前次数不足{0}次，是否需要购买次数，补足最大效果?", num), "SELECT_ONE", () =>
						{
							this.OnAddBtnClick(null);
						}, "确认购买", () =>
						{

							// With vo.num 2 and 3 remaining entries, 6 tickets are needed. costNum
							// 6 enters directly, costNum 1 (below one run) opens the ticket guide,
							// and costNum 4 asks whether to buy or go anyway.
							if (costNum >= vo.num * Singleton<CopyMode>.Instance.expCopyInfo.remainTimes)
							{
								Singleton<MapMode>.Instance.changeScene(vo.id);
							}
							else
							{
								if (costNum < vo.num)
								{

									Singleton<GoodsGuideToGetView>.Instance.OpenTheView(vo.item);
								}
								else
								{
									ConfirmMgr.Instance.ShowCommonAlert("门票不足，是否需要购买门票?", "SELECT_ONE", () =>
										{
											Singleton<GoodsGuideToGetView>.Instance.OpenTheView(vo.item);
										}, "前往购买", () =>
										{
											Singleton<MapMode>.Instance.changeScene(vo.id);
										}, "直接前往");
								}
							}
						}, "直接前往");
				}
				else
				{
					// Entries cover the helper's runs, so tickets are checked for num runs. The
					// same three outcomes follow: enter, guide, or ask.
					if (costNum >= vo.num * num)
					{
						Singleton<MapMode>.Instance.changeScene (vo.id);
					} else {
						if (costNum < vo.num) {

							Singleton<GoodsGuideToGetView>.Instance.OpenTheView (vo.item);
						} else {
							ConfirmMgr.Instance.ShowCommonAlert ("门票不足，是否需要购买门票?", "SELECT_ONE", () => {
								Singleton<GoodsGuideToGetView>.Instance.OpenTheView (vo.item);
							}, "前往购买", () => {
								Singleton<MapMode>.Instance.changeScene (vo.id);
							}, "直接前往");
						}
					}
				}
			}
			else
			{
				// Without the hook helper, only one run's worth of tickets (vo.num) is needed to
				// enter.
				if (costNum < vo.num)
				{

					Singleton<GoodsGuideToGetView>.Instance.OpenTheView (vo.item);
					return;
				}
				Singleton<MapMode>.Instance.changeScene(vo.id);
			}
        }
        else
        {
            // No remaining entries: only an error message is shown, and nothing is requested.
            MessageManager.ShowError("次数不足");
        }

    }
}
