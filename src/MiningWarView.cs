/*
 * Runs the panel where the player hires a miner before mining starts. On open it builds four
 * MinerItem cells for miner levels 1 to 4, then UpdateInfo reads the current miner level, wish
 * progress and remaining dig times from MiningWarMode and redraws the labels, the highlight and
 * the refresh cost. The start button sends Sen_160_3 and the refresh button sends Sen_160_2. When
 * no dig times remain, both buttons open the ConfirmView3 purchase dialog instead, unless buyTimes
 * already equals the purchase cap. Events from MiningWarMode and GoodsMode arrive in UdpateDate,
 * which picks a redraw, the looping effect, a close or a message by event code.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.vo;
using com.game.module.test;
using com.game.data;
using com.game.module.Guide;
using com.game.manager;
using com.game.module.effect;
using com.game.consts;
using com.game;
using System;
using com.game.Public.Confirm;
using com.game.Public.Message;
using Com.Game.Module.Role;

public class MiningWarView : BaseView<MiningWarView>
{
	/// <summary>
	/// SetUpConst uses num[0][0] of this row as the item id it counts in the bag, and num[0][1] as
	/// the count that refresh needs.
	/// </summary>
	private SysMiscClient mcVo = BaseDataMgr.instance.GetDataById<SysMiscClient>(1029);
	/// <summary>
	/// Both click handlers compare num[0][1] of this row with buyTimes, and the same id 1043 goes
	/// to ConfirmView3.
	/// </summary>
	private SysMiscClient buyMcVo = BaseDataMgr.instance.GetDataById<SysMiscClient>(1043);

	/// <summary>
	/// Stays null until UpdateInfo runs after open, so the start handler, which reads its level,
	/// works only after HandleAfterOpenView.
	/// </summary>
	SysMiningWar curMinerVo;
	UIToggle tog_max;
	UILabel lab_maxCost;
	UILabel lab_times;
	UILabel lab_wish;
    UILabel lab_lvl;
	UILabel lab_price;

	Button btn_frsh;
	Button btn_start;
	UIGrid gri_miner;

	GameObject go_maxPrice;
	
	UISprite sprite_maxIcon;
	UISprite sprite_refreshIcon;

	UISlider sli_wish;

	List<MinerItem> m_MinerItems = new List<MinerItem>();

	/// <summary>
	/// SetUpConst shows this child of the refresh button only when the max toggle is off, the miner
	/// level is 1 and the bag holds at least one refresh item.
	/// </summary>
	GameObject hhhd;

    public override string url
    {
        get { return "UI/MiningWar/MiningWarView.assetbundle"; }
    }

    public override ShowTweenType isShowTween
    {
        get { return ShowTweenType.NORMAL; }
    }

    public override int panelID
    {
        get { return 511; }
    }

    public override bool IsShowMoney
    {
        get { return true; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.MiddleLayer; }
    }

    public override bool isDestroy
    {
        get { return true; }
    }

    protected override void Init()
    {
        gri_miner = FindInChild<UIGrid>("grid");
		sprite_maxIcon = FindInChild<UISprite>("maxprice/GameObject");
		sprite_refreshIcon = FindInChild<UISprite>("fresh/GameObject (1)");
		lab_price =  FindInChild<UILabel>("fresh/num");
		tog_max = FindInChild<UIToggle>("btn_max");

		// Any toggle change redraws everything, so the refresh price switches between the
		// price-row path and the item/price path.
		tog_max.onStateChange = (s)=>{
			UpdateInfo();
		};

		btn_start = FindInChild<Button>("btn_start");
		btn_frsh = FindInChild<Button>("btn_employ");

		lab_times = FindInChild<UILabel>("npcTips/times");
		lab_maxCost = FindInChild<UILabel>("maxprice/num");

		hhhd = FindChild("btn_employ/hhhd");

		go_maxPrice  = FindChild("maxprice");

		btn_start.onClick = (o) =>
		{
            if (Singleton<MiningWarMode>.Instance.info.digRemainTimes == 0)
            {
                // Once the buys reach the cap, a message is shown and nothing is sent. Otherwise
                // the purchase dialog opens.
                if (Singleton<MiningWarMode>.Instance.info.buyTimes == buyMcVo.num[0][1])
                {
					MessageManager.Show("今日挖矿次数已达最大", MessageManager.ShowType.NORMAL);
                    return;
                }
                Singleton<ConfirmView3>.Instance.InitOpenView(Singleton<MiningWarMode>.Instance.info.buyTimes, 1043, 0, null, null, 511);
            }
            else
            {
				// Below level 4, outside the guide, the player must confirm hiring the current
				// miner before Sen_160_3 is sent. At level 4, or during the guide, it is sent at
				// once.
				if (curMinerVo.level!= 4 && !GuideScriptManager.Instance.IsInGuide)
				{
					ConfirmMgr.Instance.ShowSelectOneAlert($"每日的雇佣次数有限，确认不雇佣最划算的大师矿工吗？\n[129f21]大师矿工不会被掠夺", "SELECT_ONE", () => 
					Singleton<MiningWarControl>.Instance.Sen_160_3(), string.Empty, null, string.Empty);
				}
				else
				{
					Singleton<MiningWarControl>.Instance.Sen_160_3();
				}
            }
		};
		btn_frsh.onClick = (o) =>
		{
            if (Singleton<MiningWarMode>.Instance.info.digRemainTimes == 0)
            {
                if (Singleton<MiningWarMode>.Instance.info.buyTimes == buyMcVo.num[0][1])
                {
					MessageManager.Show("今日挖矿次数已达最大", MessageManager.ShowType.NORMAL);
                    return;
                }
                Singleton<ConfirmView3>.Instance.InitOpenView(Singleton<MiningWarMode>.Instance.info.buyTimes, 1043, 0, null, null, 511);
            }
            else
            {
                // The byte tells the server which cost to use: 1 when the max toggle is checked, 0
                // otherwise. This matches the cost that SetUpConst displays.
                Singleton<MiningWarControl>.Instance.Sen_160_2(tog_max.value ? (byte)1 : (byte)0);
            }
		};
        sli_wish = FindInChild<UISlider>("slider");
        lab_wish = FindInChild<UILabel>("slider/value");
        lab_lvl = FindInChild<UILabel>("lvl");
        FindInChild<Button>("btn_buy").onClick = (o) =>
            {
                Singleton<ConfirmView3>.Instance.InitOpenView(Singleton<MiningWarMode>.Instance.info.buyTimes, 1043, 0, null, null, 511);
            };
    }

	private void InitMinerList()
	{
		// The loop looks up children by their index names and gives cell i the level i+1, so child
		// "0" shows level 1 and child "3" shows level 4.
		List<GameObject> list =VoUtils.GetGameObjList(gri_miner,4);
		m_MinerItems.Clear();
		for (uint i = 0; i < list.Count; i++)
		{
			var go = NGUITools.FindChild(gri_miner.gameObject,i.ToString());
			MinerItem item = new MinerItem(go);
			item.InitData(i+1);
			item.ChangeSelectState(false);

			m_MinerItems.Add(item);
		}
	}

    private GameObject effect;

    private void LoadEffect()
    {
        // Destroys any earlier instance first, so repeated code-8 events leave at most one effect
        // attached.
        DisposeEffect(); 
        EffectMgr.Instance.CreateUIEffect("10259", Vector3.zero, null, false,(obj)=>{
            if(obj!=null)
            {
                effect = obj;
                var trails = obj.GetComponentsInChildren<TrailRenderer>(true);
                foreach (var trail in trails)
                {
                    trail.Clear();
                }
                var ss = NGUITools.FindInChild<EffectControler>(obj, null);
                ss.SetLoop(true);
                obj.transform.parent = gameObject.transform;
                obj.transform.localPosition = Vector3.zero;
                // The loaded effect sits at the panel's origin under the view's own transform,
                // scaled up 350 times.
                obj.transform.localScale = Vector3.one * 350;
                var depth = obj.AddMissingComponent<Assets.Scripts.com.game.module.effect.EffectDepth>();
                depth.AddLayer(btn_frsh.label, "TopUI", true);
            }
        });
    }

    private void DisposeEffect()
    {
        if (effect!=null)
        {
            UnityEngine.Object.Destroy(effect);
            effect = null;
        }
    }

	void UpdateInfo()
	{
		// The row is looked up by the current miner level. Its level, name and value_levelup feed
		// the rest of this method and the start button.
		curMinerVo = BaseDataMgr.instance.GetDataById<SysMiningWar>(Singleton<MiningWarMode>.Instance.info.minerLevel);

		SetObjActive();

		SysPriceVo vo =  BaseDataMgr.instance.GetDataById<SysPriceVo>(3416u);

		sprite_maxIcon.SetItemIcon(VoUtils.GetMoneyIcon((uint)vo.money));

		// The label text is built from the first diamond entry of price row 3416.
		lab_maxCost.text = "[96612D]"+vo.diam[0].ToString()+")[4e9c5f]七折";

		lab_times.text = "[FBF1DB]请雇佣您的矿工（今日剩余[DEBE7C]"+Singleton<MiningWarMode>.Instance.info.digRemainTimes.ToString()+"/"+Singleton<MiningWarMode>.Instance.info.digMaxTimes.ToString()+"[FBF1DB])";

		// For example, minerWish 30 with value_levelup 100 gives a slider at 0.3 and the text
		// "30/100". At level 4 the block below overrides both with 1 and "MAX".
		sli_wish.value = Singleton<MiningWarMode>.Instance.info.minerWish / (float)curMinerVo.value_levelup;
		lab_wish.text = Singleton<MiningWarMode>.Instance.info.minerWish+"/"+(float)curMinerVo.value_levelup;
		SetUpConst();
		if (Singleton<MiningWarMode>.Instance.info.minerLevel == 4)
		{
			sli_wish.value = 1;
			lab_wish.text = "MAX";
		}
		lab_lvl.text = curMinerVo.name;
        ChangeMinerSelectState();
    }

	private void SetUpConst()
	{
		// With max checked, the cost is the first diamond value of price row 3416. It is colored
		// green when the player's diamonds cover it and red otherwise.
		if (tog_max.value)
		{
			SysPriceVo vo = BaseDataMgr.instance.GetDataById<SysPriceVo>(3416u);

			sprite_refreshIcon.SetItemIcon(VoUtils.GetMoneyIcon((uint)vo.money));
			lab_price.color = vo.diam[0] <= MeVo.instance.diamond ? ColorConst.GREEN_COLOR : ColorConst.RED_COLOR;
			lab_price.text = vo.diam[0].ToString();
		}
		else
		{
			uint num = Singleton<GoodsMode>.Instance.getGoodsCountInBag(mcVo.num[0][0]);
			// If the bag holds enough refresh items, for example 2 when 1 is required, the label
			// shows "2/1" with the item's icon. Otherwise the cost falls back to the diamond price
			// of row 4881.
			if(num >= mcVo.num[0][1])
			{
				lab_price.color = ColorConst.GREEN_COLOR;
				lab_price.text = num+"/"+mcVo.num[0][1];
				SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(mcVo.num[0][0]);
				sprite_refreshIcon.SetItemIcon(itemVo.icon);
			}
			else
			{

				SysPriceVo vo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4881u);

				lab_price.text = vo.diam[0].ToString();

				lab_price.color = vo.diam[0] <= MeVo.instance.diamond ? ColorConst.GREEN_COLOR : ColorConst.RED_COLOR;


				sprite_refreshIcon.SetItemIcon(VoUtils.GetMoneyIcon((uint)vo.money));
			}
			if(Singleton<MiningWarMode>.Instance.info.minerLevel == 1 && num != 0)
			{
				hhhd.SetActive(true);
			}
			else
			{
				hhhd.SetActive(false);
			}
		}
	}

	private void SetObjActive()
	{
		bool isMaxLvl = Singleton<MiningWarMode>.Instance.info.minerLevel == 4;
		// At level 4 there is nothing higher to refresh to, so the refresh button is disabled.
		btn_frsh.isEnabled = !isMaxLvl;
	}

    private void ChangeMinerSelectState()
    {
        for (int i = 0; i < m_MinerItems.Count; i++)
		{
            // Only the cell whose Lvl equals the current miner level is highlighted.
            m_MinerItems[i].ChangeSelectState(m_MinerItems[i].Lvl == Singleton<MiningWarMode>.Instance.info.minerLevel);
		}
    }

    protected override void HandleBeforeCloseView()
    {
        // The effect is parented under this view, so it is destroyed before the view closes.
        DisposeEffect();
    }

	protected override void HandleAfterOpenView()
	{
		// The cells must exist before UpdateInfo, because ChangeMinerSelectState walks
		// m_MinerItems.
		InitMinerList();
		UpdateInfo();
	}

	public override void RegisterUpdateHandler()
	{
		// Both models feed the same handler. Each += here must be matched by the -= in
		// CancelUpdateHandler.
		Singleton<MiningWarMode>.Instance.dataUpdated += UdpateDate;
		Singleton<GoodsMode>.Instance.dataUpdated += UdpateDate;
	}


	public override void CancelUpdateHandler()
	{
		Singleton<MiningWarMode>.Instance.dataUpdated -= UdpateDate;
		Singleton<GoodsMode>.Instance.dataUpdated -= UdpateDate;
	}

	void UdpateDate(object sender,int code)
	{
		// The code is compared without checking the sender. Codes 1, 2 and GoodsMode's
		// UPDATE_GOODS trigger a full redraw from either model.
		if (code == 1)
		{
			UpdateInfo();
		}
		else if (code == 2)
		{
			UpdateInfo();
		}
		else if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
		{
			UpdateInfo();
		}
		else if (code == 8)
		{
            LoadEffect();
		}
		else if (code == 3)
		{
			CloseView();
			MessageManager.Show("开始挖矿", MessageManager.ShowType.NORMAL);
		}
		else if (code == 10)
		{
            MessageManager.Show("购买成功", MessageManager.ShowType.NORMAL);
			// After a purchase, only the remaining-times label is rebuilt, with the same format
			// UpdateInfo uses.
			lab_times.text = "[FBF1DB]请雇佣您的矿工（今日剩余[DEBE7C]"+Singleton<MiningWarMode>.Instance.info.digRemainTimes.ToString()+"/"+Singleton<MiningWarMode>.Instance.info.digMaxTimes.ToString()+"[FBF1DB])";
		}
	}
}




/// <summary>
/// Wraps one miner cell in the grid. InitData fills it for a level, and ChangeSelectState toggles
/// its highlight.
/// </summary>
public class MinerItem
{
	public uint Lvl { get; set; }

	UILabel lab_name;
	UIGrid gri_reward;
	UISprite sp_head;
	UISprite sp_bg;
	GameObject go_sellect;
	GameObject go_max;

	public MinerItem(GameObject obj)
	{
		lab_name = NGUITools.FindInChild<UILabel>(obj, "name");
		sp_bg = NGUITools.FindInChild<UISprite>(obj, "bg");
		// The cell starts with the unselected background, the same sprite ChangeSelectState uses
		// for false.
		sp_bg.spriteName = "diban15";
		sp_head = NGUITools.FindInChild<UISprite>(obj, "headicon");
		gri_reward = NGUITools.FindInChild<UIGrid>(obj, "grid");
		go_sellect = NGUITools.FindChild(obj, "sellect");
		go_max = NGUITools.FindChild(obj, "max");
	}

	public void InitData(uint lvl)
	{
		uint miningDropId;
		Lvl = lvl;
		SysMiningWar vo = BaseDataMgr.instance.GetDataById<SysMiningWar>(lvl);
		miningDropId = vo.award_drop_sum;
		SysDrop dropVo = BaseDataMgr.instance.GetDataById<SysDrop>(miningDropId);

		// One reward cell is prepared for each entry in the level's drop list.
		List<GameObject> list = VoUtils.GetGameObjList(gri_reward,dropVo.drop_list.Length);

		lab_name.text = vo.name;
		sp_head.spriteName = "kuanggong_"+lvl;
		go_max.SetActive(lvl == 4);
		for (int i = 0; i < list.Count; i++)
		{
			SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(dropVo.drop_list[i][0]);
			ItemContainer ic = list[i].AddMissingComponent<ItemContainer>().initContainer();
            ic.setGoods((uint)itemVo.id, 0);
            // The count is base + base × player level × award_correct / 10000. For example, base
            // 100, level 50 and award_correct 20 give 100 + 10 = 110. The fractional bonus is
            // truncated by the ulong cast.
            ic.setItemCount(dropVo.drop_list[i][1] + (ulong)(dropVo.drop_list[i][1] * MeVo.instance.Level * vo.award_correct / 10000f));
			ic.updateGoodsSprite();
		}
		gri_reward.Reposition();
	}

	public void ChangeSelectState(bool state)
	{
		sp_bg.spriteName = state?"diban12":"diban15";
		go_sellect.SetActive(state);
	}
}
