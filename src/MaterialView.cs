/*
 * Drives the material dungeon screen: a type tab (YuLing or ZuoQi) picks a sorted list of map ids,
 * a row is built for each, and selecting a row fills the centre panel with entry count, sweep
 * cost, description, required power and drop rewards. MaterialCopyModel updates arrive through
 * UpdateData and refresh the counts and the buy hint; the subscription is added in
 * RegisterUpdateHandler and removed in CancelUpdateHandler. The panel methods read m_curMapId,
 * which UpdateMapInfo sets, so a row has to be selected before the enter, sweep and add buttons
 * are used.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using Com.Game.Module.Copy;
using Com.Game.Module.Role;
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class MaterialView : BaseView<MaterialView>
{
    /// <summary>
    /// The enum values double as indexes into m_toggles and as the type column of the dungeon
    /// table, so changing them shifts both.
    /// </summary>
    public enum MaterialType
    {
        YuLing = 2,
        ZuoQi = 1
    }

    private UIToggle m_toggleYuLing;

    private UIToggle m_toggleZuoQi;

    /// <summary>
    /// Starts as YuLing; InitOpenView sets it again before each open, and a toggle click also
    /// changes it.
    /// </summary>
    private MaterialType m_curMaterialType = MaterialType.YuLing;

    private UIToggle[] m_toggles;

    public bool m_isDestory;

    private UILabel m_desc;

    private UILabel m_scoreNeed;

    private UILabel m_myScore;

    private UILabel m_enterNum;

    private UILabel m_cost;

    private UILabel m_mapName;
    private UISprite m_costIcon;

    private GameObject buyTips;

    public Button m_saoDang;

    public Button m_enter;

    /// <summary>
    /// Set only by UpdateMapInfo, which runs whenever a MaterialItem row is selected.
    /// </summary>
    public SysDungeonMaterial m_curMapId;

    /// <summary>
    /// Built once by InitSkillIcon from the whole SysDungeonMaterial table and reused on later tab
    /// switches.
    /// </summary>
    public Dictionary<MaterialType, List<uint>> m_materailVo = new Dictionary<MaterialType, List<uint>>();

    private UIGrid m_grid;
    private UIGrid m_rewardGrid;
    private GameObject m_prefab;

    private GameObject m_rewardPrefab;
    private GameObject m_yuLingBg;
    private GameObject m_ZuoQiBg;

    private List<MaterialItem> m_materialItems = new List<MaterialItem>();

    private List<GameObject> m_rewardList = new List<GameObject>();

    public int MaterialCopyType = 442;

    public override bool isDestroy
    {
        get
        {
            return this.m_isDestory;
        }
    }

    protected override void Init()
    {
        base.Init();
        this.m_grid = base.FindInChild<UIGrid>("right/scrollview/grid");
        // The child "0" is the row template; it is hidden and VoUtils.GetGameObjList makes the
        // rows from it.
        this.m_prefab = NGUITools.FindChild(this.m_grid.gameObject, "0").gameObject;
        this.m_prefab.SetActive(false);
        this.m_scoreNeed = base.FindInChild<UILabel>("center/score/score_need");
        this.m_desc = base.FindInChild<UILabel>("center/desc/desc");
        this.m_myScore = base.FindInChild<UILabel>("center/myscore/score_need");
        this.m_enterNum = base.FindInChild<UILabel>("center/enter_num/score_need");
        this.m_cost = base.FindInChild<UILabel>("center/cost_num/score_need");
        m_costIcon = base.FindInChild<UISprite>("center/cost_num/Sprite");
        this.m_yuLingBg = base.FindChild("left/huanling");
        this.m_ZuoQiBg = base.FindChild("left/zuoqi");
        this.m_rewardGrid = base.FindInChild<UIGrid>("center/drop_list/scrollview/grid");
        this.m_rewardPrefab = this.m_rewardGrid.FindChild("0");
        m_mapName = base.FindInChild<UILabel>("left/name");
        this.m_rewardPrefab.SetActive(false);
        base.FindInChild<Button>("center/btns/enter_btn").onClick = new UIWidgetContainer.VoidDelegate(this.OnEnterButtonClick);
        base.FindInChild<Button>("center/btns/saodang_btn").onClick = new UIWidgetContainer.VoidDelegate(this.OnSaoDangButtonClick);
        base.FindInChild<Button>("center/add_btn").onClick = new UIWidgetContainer.VoidDelegate(this.OnAddEnterCountBtnClick);
        buyTips = FindChild("center/add_btn/buyTips");
        this.InitToggleClick();
    }

    private void OnAddEnterCountBtnClick(GameObject go)
    {
        // An entry-count item in the bag is used before money is spent; a cost id of 0 means no
        // item applies and the money path is taken.
        uint costItemId = Singleton<MaterialCopyModel>.Instance.GetCostGoodId();
        //先使用材料
        if (costItemId != 0 && Singleton<GoodsMode>.Instance.getGoodsCountInBag(costItemId, -1) > 0)
        {
            Singleton<GoodsControl>.Instance.UseGoodsMany(Singleton<GoodsMode>.Instance.GetIdByGoodsId(costItemId), 1);
        }
        else
        {
            PCustomDataType.PDungeonMapInfo mapInfo = Singleton<MaterialCopyModel>.Instance.GetSysDungeonMaterial(this.m_curMapId.map);
            //钱购买
            Singleton<ConfirmView3>.Instance.InitOpenView(mapInfo.buyTimes, 1044u, 0u, null, null, 441u);
        }
    }

    private void ShowBuyTips()
    {
        SysMiscClient vo = BaseDataMgr.instance.GetDataById<SysMiscClient>(1044u);
        PCustomDataType.PDungeonMapInfo mapInfo = Singleton<MaterialCopyModel>.Instance.GetSysDungeonMaterial(this.m_curMapId.map);
        // The daily buy limit is read from the [0][1] cell of misc record 1044. Example: limit 5
        // with 3 buys leaves 2, so the hint shows once remainTimes reaches 0.
        int maxNum = (int)vo.num[0][1];
        int enableNum = maxNum - mapInfo.buyTimes;
        buyTips.SetActive(mapInfo.remainTimes <= 0 && enableNum > 0);
    }

    public void InitOpenView(int MaterialCopyType)
    {
        // Only 442 selects YuLing; every other value selects ZuoQi. The parameter hides the
        // MaterialCopyType field of the same name.
        if (MaterialCopyType == 442)
        {
            this.m_curMaterialType = MaterialType.YuLing;
        }
        else
        {
            m_curMaterialType = MaterialType.ZuoQi;
        }
        this.OpenView();
    }
    private void OnSaoDangButtonClick(GameObject go)
    {
        SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4918u);
        // The money name comes from price record 4918, and the amount comes from MaterialCopyModel
        // for the selected map, filled into {0}.
        string msg = "进行扫荡需要消耗{0}" + VoUtils.GetMoneyName((uint)priceVo.money) + ",是否确定?";
        ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(msg, Singleton<MaterialCopyModel>.Instance.GetSaoDangMoney(this.m_curMapId.map)), "OK_CANCEL", delegate
        {
            // The sweep runs once, only after the player confirms.
            Singleton<CopyPointMode>.Instance.ApplyFastFight(this.m_curMapId.map, 1, false);
        }, 3, NGUIText.Alignment.Automatic);
    }

    private void OnEnterButtonClick(GameObject go)
    {
        SysDungeonMaterial mapInfo = BaseDataMgr.instance.GetDataById<SysDungeonMaterial>(this.m_curMapId.map);
        // The level check runs before the server data is read, so a locked map shows the level
        // message even when it has no server record.
        if (mapInfo.lvl <= MeVo.instance.Level)
        {
            PCustomDataType.PDungeonMapInfo mapData = Singleton<MaterialCopyModel>.Instance.GetSysDungeonMaterial(this.m_curMapId.map);
            // A map the server has not reported is ignored without any message.
            if (mapData == null)
            {
                return;
            }
            if (mapData.remainTimes <= 0)
            {
                ErrorCodeManager.ShowError("副本次数不足");
                return;
            }
            // Maps flagged isFalseCopy load a fixed scene instead of their own map id.
            if (mapData.isFalseCopy == 1)
            {
                Singleton<MapMode>.Instance.changeScene(26999U, false, 5f, 1.8f, 0u, null, false, false, true);
            }
            else
            {
                Singleton<MapMode>.Instance.changeScene(this.m_curMapId.map, false, 5f, 1.8f, 0u, null, false, false, true);

            }
            
            return;
        }
        else
        {
            //提示等级不足
            ErrorCodeManager.ShowError("等级不足");
        }
    }

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        Singleton<MaterialCopyModel>.Instance.dataUpdatedWithParam += this.UpdateData;
    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
        Singleton<MaterialCopyModel>.Instance.dataUpdatedWithParam -= this.UpdateData;
    }

    /// <summary>
    /// Codes: 1 refreshes the list and counts, 6 applies a purchase reply, 7 spends one entry
    /// locally; other codes are ignored.
    /// </summary>
    private void UpdateData(object sender, int code, object param)
    {
        switch (code)
        {
            case 1:
                // Setting value to true on a toggle that is already on does not fire
                // onStateChange, so the list is rebuilt directly; otherwise the toggle handler
                // rebuilds it.
                if (this.m_toggles[(uint)this.m_curMaterialType].value)
                {
                    this.InitSkillIcon();
                }
                else
                {
                    this.m_toggles[(uint)this.m_curMaterialType].value = true;
                }
                // This runs after the rebuild above, which selects a row and so sets m_curMapId
                // through UpdateMapInfo.
                PCustomDataType.PDungeonMapInfo mapInfo = Singleton<MaterialCopyModel>.Instance.GetMapInfoByID(this.m_curMapId.type);
                if (mapInfo == null)
                {
                    break;
                }
                this.m_enterNum.text = mapInfo.remainTimes.ToString();
                ShowBuyTips();
                break;
            case 6:
                {
                    // For code 6 the param is the 8_63 purchase reply, and its group picks which
                    // map's cached info is updated.
                    Proto.DungeonBuyEnterCountMsg_8_63 msg8_63 = (Proto.DungeonBuyEnterCountMsg_8_63)param;
                    PCustomDataType.PDungeonMapInfo mapDataByType = Singleton<MaterialCopyModel>.Instance.GetMapInfoByID(msg8_63.group);
                    if (mapDataByType == null)
                    {
                        break;
                    }
                    mapDataByType.remainTimes = msg8_63.remain;
                    this.m_enterNum.text = mapDataByType.remainTimes.ToString();
                    ShowBuyTips();
                    SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4918u);
                    mapDataByType.buyTimes = msg8_63.buy;
                    // The buy count is clamped to the last entry of the diamond price table.
                    // Example: with 5 prices, buyTimes 7 uses index 4 and buyTimes 2 uses index 2.
                    uint buyCount = (uint)(mapDataByType.buyTimes > priceVo.diam.Length - 1 ? priceVo.diam.Length - 1 : mapDataByType.buyTimes);
                    this.m_cost.text = priceVo.diam[buyCount].ToString();

                    ItemSpriteExt.SetItemIcon(m_costIcon, VoUtils.GetMoneyIcon((uint)priceVo.money));
                }
                break;
            case 7:
                PCustomDataType.PDungeonMapInfo mapDataById = Singleton<MaterialCopyModel>.Instance.GetSysDungeonMaterial(this.m_curMapId.map);
                // The local count stops at zero, so an extra code 7 cannot wrap the unsigned
                // value.
                if (mapDataById.remainTimes > 0u)
                {
                    mapDataById.remainTimes -= 1u;
                }
                this.m_enterNum.text = mapDataById.remainTimes.ToString();
                ShowBuyTips();
                break;
            default:
                break;
        }
    }

    public void UpdateCopyCount(Proto.DungeonBuyEnterCountMsg_8_63 msg8_63)
    {
    }

    public void UpdateMapInfo(SysDungeonMaterial mapInfo)
    {
        // Stored first because ShowBuyTips and the button handlers read m_curMapId.
        this.m_curMapId = mapInfo;
        PCustomDataType.PDungeonMapInfo DungeonMapInfo = Singleton<MaterialCopyModel>.Instance.GetMapInfoByID(mapInfo.type);
        if (DungeonMapInfo == null)
        {
            // Without server data the count, cost and buy hint keep their old text, but the
            // description, power and rewards below are still filled.
            Debug.LogError("[dev]材料副本表找不到与服务器对应的副本地图id");
        }
        else
        {
            this.m_enterNum.text = DungeonMapInfo.remainTimes.ToString();
            ShowBuyTips();
            uint num = Singleton<MaterialCopyModel>.Instance.GetSaoDangMoney(mapInfo.map);
            this.m_cost.text = num.ToString();
            SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4918u);
            ItemSpriteExt.SetItemIcon(m_costIcon, VoUtils.GetMoneyIcon((uint)priceVo.money));
        }
        this.m_desc.text = BaseDataMgr.instance.GetDataById<SysMapVo>(mapInfo.map).desc;
        this.m_mapName.text = BaseDataMgr.instance.GetDataById<SysMapVo>(mapInfo.map).name;
        this.m_myScore.text = MeVo.instance.FightPoint.ToString();
        this.m_scoreNeed.text = mapInfo.power.ToString();
        this.CreateRewardItem(mapInfo);
    }

    private void InitToggleClick()
    {
        // The array has YuLing + 1 = 3 slots so it can be indexed by enum value; slot 0 stays
        // null.
        this.m_toggles = new UIToggle[Convert.ToInt32(MaterialType.YuLing) + 1];
        this.m_toggles[2] = base.FindInChild<UIToggle>("tag/yuling_btn");
        this.m_toggles[1] = base.FindInChild<UIToggle>("tag/zuoqi_btn");
        // Each tab button is shown only if its feature is open, checked with ids 441 and 442.
        m_toggles[1].SetActive(OpenLevelLimitManager.CheckOpenState(441, false));
        m_toggles[2].SetActive(OpenLevelLimitManager.CheckOpenState(442, false));
        for (uint i = 0; i < this.m_toggles.Length; i += 1)
        {
            // Skips the unused null slot 0.
            if (this.m_toggles[i] != null)
            {
                this.m_toggles[i].onStateChange = new UIToggle.OnStateChange(this.OnToggleChangedHandler);
            }
        }
    }

    private void OnToggleChangedHandler(bool state)
    {
        if (state)
        {
            for (int i = 1; i < m_toggles.Length + 1; i++)
            {
                // Finds which tab fired by comparing with UIToggle.current and turns that slot
                // index back into the type.
                if (m_toggles[i] == UIToggle.current)
                {
                    m_curMaterialType = (MaterialType)i;
                    InitSkillIcon();
                    break;
                }
            }
        }
    }

    private void InitSkillIcon()
    {
        // The left background follows the selected type.
        m_yuLingBg.SetActive(m_curMaterialType == MaterialType.YuLing);
        m_ZuoQiBg.SetActive(m_curMaterialType == MaterialType.ZuoQi);
        if (m_materailVo.Count == 0)
        {
            List<SysDungeonMaterial> dataList = BaseDataMgr.instance.GetDataListByType<SysDungeonMaterial>();
            for (int i = 0; i < dataList.Count; i++)
            {
                // Rows are grouped by their type column, with map ids as values. The first id
                // starts a new list and later ids are added and sorted, so every list is in
                // ascending id order.
                if (m_materailVo.ContainsKey((MaterialType)dataList[i].type))
                {
                    m_materailVo[(MaterialType)dataList[i].type].Add(dataList[i].map);
                    m_materailVo[(MaterialType)dataList[i].type].Sort();
                }
                else
                {
                    m_materailVo[(MaterialType)dataList[i].type] = new List<uint>();
                    m_materailVo[(MaterialType)dataList[i].type].Add(dataList[i].map);
                }
            }
        }
        this.CreateItem();
    }

    private void CreateItem()
    {
        bool isFirst = false;
        List<GameObject> gameObjList = VoUtils.GetGameObjList(this.m_grid,
            this.m_prefab, this.m_materailVo[this.m_curMaterialType].Count, true);
        // Rows are walked from the last to the first. The first one found with its lock marker
        // hidden is selected, which is the highest unlocked entry in the list; if none is
        // unlocked, row 0 is selected.
        for (int i = gameObjList.Count - 1; i >= 0; i--)
        {
            MaterialItem materialItem = new MaterialItem(gameObjList[i]);
            materialItem.SetData(this.m_materailVo[this.m_curMaterialType][i]);
            if (!isFirst)
            {
                if (!materialItem.m_state.activeSelf || i == 0)
                {
                    // Turning the toggle on makes the row report to UpdateMapInfo, and
                    // UpdateReward then reports it again.
                    materialItem.m_tog.value = true;
                    materialItem.UpdateReward();
                    isFirst = true;
                }
            }
        }
    }

    /// <summary>
    ///显示掉落奖励
    /// </summary>
    private void CreateRewardItem(SysDungeonMaterial list)
    {
        this.m_rewardList.Clear();
        // Each drop_list row holds a goods id at [0] and a count at [1]; one reward cell is made
        // for each row.
        SysDrop sysDrop = BaseDataMgr.instance.GetDropVo(list.show_reward);
        uint[][] drop_list = sysDrop.drop_list;
        List<GameObject> gameObjList = VoUtils.GetGameObjList(this.m_rewardGrid,
            this.m_rewardPrefab, drop_list.Length, true);
        for (int i = 0; i < gameObjList.Count; i++)
        {
            ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(gameObjList[i]).initContainer();
            // When MatchDrop is set, the goods id is first converted by
            // GoodsConst.ConvertEquipBySelf before it is shown.
            if (sysDrop.MatchDrop)
            {
                container.setGoods(GoodsConst.ConvertEquipBySelf(drop_list[i][0]), 0, true);
            }
            else
            {
                container.setGoods(drop_list[i][0], 0, true);
            }
            container.setItemCount(drop_list[i][1], true, false, false, 1);
            container.updateGoodsSprite();
        }
    }

    public override void OpenView()
    {
        base.OpenView();
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        // Asks CopyPointMode for copy info with id 0 every time the view has opened.
        Singleton<CopyPointMode>.Instance.ApplyCopyInfo(0u);
    }
}
