/*
 * Shows a panel listing every SysHelper config row in a recycled scroll list, together with the
 * helper's price and status text, and lets the player buy or renew the helper or toggle single
 * rows. Opening the view rebuilds the list from the top and refreshes the price, the description
 * and the button label. Model update code 255 rebuilds the list without moving the scroll, and
 * code 254 refreshes only the price and the button. cacheData and fristIndex hold the list data
 * and the first visible index the loader last reported, and both are cleared when the view closes.
 * Rows of type 2 also show a cost and a reward grid, which ShowAward fills.
 */
using com.game.module.test;
using UnityEngine;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using com.game.utils;
using Com.Game.Module.Role;
using Com.Game.Module.SystemSetting;
using Proto;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.Public.Rules;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class HookHelperView : BaseView<HookHelperView>
{
	/// <summary>
	/// Panel id 559 is also the key passed to RulesView when the help button is clicked.
	/// </summary>
	public override int panelID
	{
		get { return 559; }
	}

	private Button btn_open;
	private UILabel lab_desc;

	/// <summary>
	/// Item template the list loader copies for each SysHelper row.
	/// </summary>
	private GameObject temp_;
	/// <summary>
	/// Template ShowAward clones only when a reward grid has fewer children than drops.
	/// </summary>
	private GameObject temp_goods;
    private UIScrollView sv_;
    private UIGrid grid_;
    private GameObject go_cost;
    private UILabel lab_cost_price;
    private UISprite sp_cost_icon;
    private Button btn_helper;
    

	protected override void Init()
	{
		base.Init();

		btn_open = FindInChild<Button>("btn_open");
		btn_open.onClick = OnBuyBtnClick;

		lab_desc = FindInChild<UILabel>("lab_desc");

        temp_ = FindChild("temp_");
        temp_goods = FindChild("temp_goods");
        sv_ = FindInChild<UIScrollView>("list/sv_");
        grid_ = FindInChild<UIGrid>("list/sv_/grid_");
        go_cost = FindChild("go_cost");
        lab_cost_price = FindInChild<UILabel>("go_cost/lab_cost_price");
        sp_cost_icon = FindInChild<UISprite>("go_cost/sp_cost_icon");
        btn_helper = FindInChild<Button>("btn_helper");
    }

	protected override void AfterInit()
	{
		base.AfterInit();

        this.btn_helper.onClick = (o) =>
        {
            RulesView.instance.ShowWindow(this.panelID);
        };
	}

	protected override void DisposeLangText()
	{
		base.DisposeLangText();
	}

    protected override void HandleAfterOpenView()
	{
        base.HandleAfterOpenView();

        ShowList();
        ShowPrice();
        ShowBtn();
    }

    protected override void HandleBeforeCloseView()
    {
        // Clearing these here makes the next open start from an empty cache and index zero.
        this.fristIndex = 0;
        this.cacheData = null;

        base.HandleBeforeCloseView();
    }

	public override void RegisterUpdateHandler()
	{
		base.RegisterUpdateHandler();

		HookHelperModel.Instance.dataUpdated += DataUpdated;
	}

	public override void CancelUpdateHandler()
	{
		// Mirrors RegisterUpdateHandler, so a closed view stops getting helper model updates.
		HookHelperModel.Instance.dataUpdated -= DataUpdated;

		base.CancelUpdateHandler();
	}

	public override void DataUpdated(object sender, int code)
	{
		base.DataUpdated(sender, code);
        // Only events raised by the helper model are handled; other senders reach just the base
        // handler.
        if (sender == HookHelperModel.Instance)
		{            
            // Code 255 rebuilds the list without resetting the scroll, so rows redraw in place;
            // code 254 leaves the list alone, and any other code does nothing here.
            if (code == 255)
            {
                this.ShowList(false);
                this.ShowBtn();
                this.ShowPrice();
            }
            else if (code == 254)
            {
                this.ShowBtn();
                this.ShowPrice();
            }
		}
	}

	private void OnBuyBtnClick(GameObject go)
	{
        // Price row 4883 holds the cost: diam[0] is the amount, and money picks the currency whose
        // bag count is compared against it.
        SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4883);
        uint moneyID = VoUtils.GetMoneyId((uint)priceVo.money);
        uint price = GoodsMode.Instance.getGoodsCountInBag(moneyID);
        // Example: with diam[0] at 100 and 80 in the bag, the player is routed to a source view
        // and no request is sent.
        if (priceVo.diam[0] > price)
        {
            // For money id 900001 the guide with id 41 opens and the settings view closes; any
            // other currency opens the item-source view for that id.
            if (moneyID == 900001)
            {
                UIGuideConst.openByUIGuideID2(41);
                SystemSettingNewView.Instance.CloseView();
            }
            else
            {
                GoodsGuideToGetView.Instance.OpenTheView(moneyID);
            }
        }
        else
        {
            HookHelperControl.Instance.Requet_171_2();
        }

    }

    /// <summary>
    /// The description shows the remaining time only while the helper is open, and it takes the
    /// buff text from buff row 1005101, or empty text if that row is missing. The cost is colored
    /// red when the bag holds less than the price and green otherwise.
    /// </summary>
    private void ShowPrice()
    {
        SysBuffVo cfgBuff = BaseDataMgr.instance.GetDataById<SysBuffVo>(1005101);

        if (HookHelperModel.Instance.IsOpen())
        {
            this.lab_desc.text = string.Format("[402d27]已开通内挂助手，剩余[00af00]{0}[-]，获得[db0606]{1}[-]的BUFF", TimeUtil.GetTimeDdHh(HookHelperModel.Instance.CD()), cfgBuff != null ? cfgBuff.desc : string.Empty);
        }
        else
        {
            this.lab_desc.text = string.Format("[402d27]开通内挂助手，活动双倍挑战，获得[db0606]{0}[-]的BUFF", cfgBuff != null ? cfgBuff.desc : string.Empty);
        }

        SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4883);
        sp_cost_icon.SetItemIcon(VoUtils.GetMoneyIcon((uint)priceVo.money));
        uint money = GoodsMode.Instance.getGoodsCountInBag(VoUtils.GetMoneyId((uint)priceVo.money));
        lab_cost_price.text = string.Format("{0}{1}", priceVo.diam[0] > money ? "[ff0000]" : "[25a750]", priceVo.diam[0]);
    }

    private void ShowBtn()
    {
        if (HookHelperModel.Instance.IsOpen())
        {
            this.btn_open.label.text = "续费助手";
        }
        else
        {
            this.btn_open.label.text = "开通助手";
        }
    }

    /// <summary>
    /// When restSV is true, the scroll and the stored first index are reset; when false, both are
    /// kept. The loader is recycled before it is rebuilt with one item per config row, or zero
    /// items when the list is null.
    /// </summary>
    private void ShowList(bool restSV = true)
    {
        if (restSV)
        {
            this.sv_._Reset_();
            this.fristIndex = 0;
        }

        cacheData = BaseDataMgr.instance.GetDataListByType<SysHelper>();
        this.grid_.gameObject.RecycleGFLoader();
        this.grid_.gameObject.BuildGFLoader(temp_, cacheData != null ? cacheData.Count : 0, 0, 1, this.OnItemShowCB, this.OnCreateOver).Boot(false);
    }

    /// <summary>
    /// Called for each row the loader shows. index selects the config row, and fristIndex is stored
    /// as the loader reports it. When reposition is true, the grid is repositioned and a
    /// drag-scroll component is added so the item can drag the scroll view.
    /// </summary>
    private void OnItemShowCB(GameObject go, int index, int fristIndex, bool reposition)
    {
        this.fristIndex = fristIndex;
        if (reposition)
        {
            this.grid_.Reposition();
            NGUITools.AddMissingComponent<UIDragScrollView>(go);
        }

        // An out-of-range index or missing data hides the item instead of filling it.
        SysHelper cfg = cacheData != null && cacheData.Count > index ? cacheData[index] : null;
        if (cfg != null)
        {
            go.name = cfg.id.ToString();

            NGUITools.FindInChild<UILabel>(go, "lab_name").text = "[402d27]" + cfg.name;
            NGUITools.FindInChild<UILabel>(go, "lab_desc").text = "[925d3c]" + cfg.desc;

            // The row's own open state picks which flag child is active and whether the toggle
            // button is grayed.
            bool isOpen = HookHelperModel.Instance.IsOpen((uint)cfg.id);

            NGUITools.FindChild(go, "btn_state/flag_0").SetActive_EX(isOpen);
            NGUITools.FindChild(go, "btn_state/flag_1").SetActive_EX(!isOpen);

            SysGuideLimitVo guildVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)cfg.act_icon);
            NGUITools.FindInChild<UISprite>(go, "sp_icon").SetCommon(guildVo != null ? guildVo.show_icon : string.Empty);

            UISprite btn = NGUITools.FindInChild<UISprite>(go, "btn_state");
            btn.IsGray = !isOpen;
            NGUITools.FindInChild<Button>(go, "btn_state").onClick = (o) =>
            {
                if (HookHelperModel.Instance.IsOpen())
                {
                    // The flag is read from flag_1 at click time: a row shown as closed sends 1,
                    // and one shown as open sends 0.
                    HookHelperControl.Instance.Request_171_8((byte)cfg.id, (byte)(NGUITools.FindChild(o, "flag_1").gameObject.activeSelf ? 1 : 0));
                }
                else
                {
                    MessageManager.Show("请先开启助手");
                }
            };

            GameObject go_other = NGUITools.FindChild(go, "go_other");
            if (cfg.type == 2)
            {
                // go_other shows only when num1 or num2 is nonzero; the cost and award parts
                // inside it hide on their own when their data is missing.
                go_other.SetActive_EX(cfg.num1 != 0 || cfg.num2 != 0);

                GameObject go_cost = NGUITools.FindChild(go_other, "go_cost");
                SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>((uint)cfg.num2);//num1为奖励，num2为价格
                if (priceVo != null)
                {
                    go_cost.SetActive_EX(true);
                    UILabel lab_cost_price = NGUITools.FindInChild<UILabel>(go_cost, "lab_cost_price");
                    UISprite sp_cost_icon = NGUITools.FindInChild<UISprite>(go_cost, "sp_cost_icon");
                    sp_cost_icon.SetItemIcon(VoUtils.GetMoneyIcon((uint)priceVo.money));
                    uint money = GoodsMode.Instance.getGoodsCountInBag(VoUtils.GetMoneyId((uint)priceVo.money));
                    // Same red and green rule as ShowPrice, applied to this row's own price.
                    lab_cost_price.text = string.Format("{0}{1}", priceVo.diam[0] > money ? "[ff0000]" : "[25a750]", priceVo.diam[0]);
                }
                else
                {
                    go_cost.SetActive_EX(false);
                }

                GameObject go_award = NGUITools.FindChild(go_other, "go_award");
                uint[][] drops = BaseDataMgr.instance.GetDropItems((uint)cfg.num1, true);
                go_award.SetActive_EX(drops != null && drops.Length > 0);
                UIGrid grid_ = NGUITools.FindInChild<UIGrid>(go_award, "grid_");
                this.ShowAward(grid_, drops);
            }
            else
            {
                go_other.SetActive_EX(false);
            }
        }
        else
        {
            go.SetActive_EX(false);
        }
    }
    
    /// <summary>
    /// Reuses the grid's existing children in order and clones temp_goods only for the extra drops.
    /// Each drop is read as item id at [0] and count at [1], and a count of 1 shows no number.
    /// </summary>
    private void ShowAward(UIGrid grid, uint[][] drops)
    {
        int i = 0;
        if (drops != null)
        {
            foreach (uint[] drop in drops)
            {
                Transform child;
                if (i < grid.transform.childCount)
                {
                    child = grid.transform.GetChild(i);
                    child.gameObject.SetActive_EX(true);
                }
                else
                {
                    GameObject temp = GameObject.Instantiate(temp_goods);
                    child = temp.transform;
                    UtilsHelper.AddChild(grid.transform, child);
                }

                i++;

                ItemContainer goods_view = NGUITools.AddMissingComponent<ItemContainer>(child.gameObject);
                goods_view.initContainer();
                goods_view.setGoods(drop[0], 0, true);
                goods_view.SetBind(0);
                goods_view.updateGoodsSprite();
                goods_view.setTipsActive(true);
                goods_view.labelNumber.text = drop[1] == 1 ? string.Empty : drop[1].ToString();

                // Reward items are shown at half scale inside the row.
                child.localScale = Vector3.one * 0.5f;
            }
        }

        int template_Count = grid.transform.childCount;
        // Counts down from the last child and stops at i, so every child past the drop count is
        // hidden. Example: with 3 children and 2 drops, only child 2 is hidden; with null drops,
        // all children are hidden.
        while (i < template_Count)
        {
           grid.transform.GetChild(--template_Count).gameObject.SetActive_EX(false);
        }

        grid.Reposition();
    }

    private System.Collections.Generic.List<SysHelper> cacheData;
    private int fristIndex;

    /// <summary>
    /// Passed to the loader as its completion callback; the body is empty.
    /// </summary>
    private void OnCreateOver()
    {

    }
}
