/*
 * Builds the dark boss panel: three floor toggles, a scrolling list of boss rows, and a detail
 * side with drop rewards, a boss model and an enter button. Opening computes a starting floor,
 * then HandleAfterOpenView forces that floor's toggle on, which runs InitFloorBoss. InitFloorBoss
 * builds one DarkBossItem per config row and selects the nearest reachable boss, and that row's
 * toggle handler sets curBossInfo and fills the rewards and model. Server data is requested on
 * open and arrives through DarkBossModel events, which DataUpdated and DataUpateWithParam turn
 * into label and row refreshes. Every frame the view forwards Update to its rows, which repaint
 * their revive countdowns once per second.
 */
using System.Collections.Generic;
using com.game.module.test;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.module.Tips;
using com.game.Public.Rules;
using com.game.vo;
using UnityEngine;

using com.game.module.map;
using com.game.module.Experience;
using com.game.module.core;
using Com.Game.Module.Role;
using com.game.manager;
using com.game.data;
using com.u3d.bases.display.character;
using Assets.Scripts.com.game.module.Role;
using com.game.utils;
using com.game.module.SystemData;
using Com.Game.Module.Manager;
using com.game.Public.Message;
using PCustomDataType;
using Proto;

public class DarkBossView : BaseView<DarkBossView>
{
    UIToggle tog_oneFloor;
    UIToggle tog_twoFloor;
    UIToggle tog_threeFloor;

    UILabel lab_count;
    Button btn_add;
    /// <summary>
    /// 层数选择
    /// </summary>
    uint m_curFloor = 1;
    GameObject go_mapBoss;
    UIGrid gri_boss;
    Button btn_setting;
    Button btn_button;


    GameObject m_ModePoint;

    UILabel assistCount;

    MonsterDisplay m_Model;
    UIGrid m_CopyGrid;
    UIGrid m_RewardGrid;
    UIScrollView scrollView;
    List<ItemContainer> m_RewIClist;

    /// <summary>
    /// Rows of the floor currently shown; rebuilt by InitFloorBoss, matched by boss id for
    /// refreshes, and cleared on close so Update stops ticking them.
    /// </summary>
    List<DarkBossItem> m_darkBossItems = new List<DarkBossItem>();
    int minIndex = 0;
    /// <summary>
    /// Config row of the selected boss; set only when a row toggle turns on, and read by the enter
    /// button, the reward grid and the model loader.
    /// </summary>
    SysBossFight curBossInfo;
    public override com.game.module.test.ViewLayer layerType
    {
        get { return ViewLayer.NoneLayer; }
    }
    public override bool IsLazyUI
    {
        get { return true; }
    }
    public override bool IsFullUI
    {
        get { return false; }
    }

    public override bool isDestroy
    {
        get
        {
            return false;
        }
    }
    public override int panelID
    {
        get
        {
            return PanelConst.NUM_497_DARKBOSS;
        }
    }

    protected override void Init()
    {
        base.Init();

        assistCount = FindInChild<UILabel>("assistCount");

        tog_oneFloor = FindInChild<UIToggle>("toggles/grid/tog_oneFloor");
        tog_twoFloor = FindInChild<UIToggle>("toggles/grid/tog_twoFloor");
        tog_threeFloor = FindInChild<UIToggle>("toggles/grid/tog_threeFloor");
        lab_count = FindInChild<UILabel>("add/lab_count");
        btn_add = FindInChild<Button>("add/btn_add");
        go_mapBoss = FindChild("grid");
        btn_setting = FindInChild<Button>("go_setting");
        FindInChild<Button>("btn_wen").onClick = delegate(GameObject o) { RulesView.instance.ShowWindow(panelID); };

        m_ModePoint = FindChild("right/modexpoint");
        m_RewardGrid = this.FindInChild<UIGrid>("right/scrollview/grid");
        gri_boss = FindInChild<UIGrid>("list/scrollview/grid");
        scrollView = FindInChild<UIScrollView>("list/scrollview");

        btn_button = this.FindInChild<Button>("right/btn_button");
        btn_button.onClick = delegate(UnityEngine.GameObject o)
        {
            // Entry requires the role level to reach the selected boss's enter level and at least
            // one remaining entry; only then does the scene change to the boss map.
            if (MeVo.instance.Level < curBossInfo.enter)
            {
                MessageManager.Show("等级不足");
                return;
            }
            if (Singleton<DarkBossModel>.Instance.RemanTimes <= 0)
            {
                ErrorCodeManager.ShowError("进入次数不足");
                return;
            }
            Singleton<MapMode>.Instance.changeScene(curBossInfo.map);
        };
    }

    private void OnSettingBtnClick(GameObject go)
    {
        Singleton<BossResurgenceRemindSettingView>.Instance.OpenView(BossRemindMode.BossType.DarkBoss);
    }

    private void UpdateAddHHHD()
    {
        // The badge under the add button shows only when no entries remain and the bag holds at
        // least one cost item.
        ExtendUtils.SetActive_EX(btn_add.FindChild("hhhd"), Singleton<DarkBossModel>.Instance.RemanTimes == 0 &&
            Singleton<GoodsMode>.Instance.getGoodsCountInBag(Singleton<DarkBossModel>.Instance.GetCostGoodId()) != 0);
    }

    public void OpenView(uint floor = 1, ulong bossId = 0)
    {
        // The starting floor comes from ComputeFloor and is applied when HandleAfterOpenView runs
        // InitUIData.
        m_curFloor = ComputeFloor();
        base.OpenView();
    }

    /// <summary>
    /// Picks the highest floor whose level threshold, from config row 1054, the role has met and
    /// which offers a closer live boss than the floors below. The same value is passed by ref to
    /// each GetNearestIndex call, so a higher floor wins only with a strictly smaller level gap.
    /// Example: at level 120, a floor-1 best at enter level 100 sets the gap to 20, and a live
    /// floor-2 boss at enter level 110 gives a gap of 10, so the floor becomes 2.
    /// </summary>
    private uint ComputeFloor()
    {
        SysMiscClient data = BaseDataMgr.instance.GetDataById<SysMiscClient>(1054);
        var bossInfo = BaseDataMgr.instance.GetDataListByType<SysBossFight>().FindAll(g => g.group == 5 && g.floor == 1);
        int curLV = Singleton<RoleMode>.Instance.GetRoleLv();
        int value = int.MaxValue;
        int index =  GetNearestIndex(bossInfo, ref value);
        uint floor = 1;
        // 第二层等级拉平
        if(curLV >= data.num[0][0])
        {
            bossInfo = BaseDataMgr.instance.GetDataListByType<SysBossFight>().FindAll(g => g.group == 5 && g.floor == 2);
            index = GetNearestIndex(bossInfo, ref value);
            // If no floor-2 row beats the current gap, index is -1 and the floor stays 1 without
            // checking the third threshold.
            if (index != -1)
            {
                floor = 2;
                // 第三层等级拉平
                if(curLV >= data.num[0][1])
                {
                    bossInfo = BaseDataMgr.instance.GetDataListByType<SysBossFight>().FindAll(g => g.group == 5 && g.floor == 3);
                    index = GetNearestIndex(bossInfo, ref value);
                    if (index != -1)
                    {
                        floor = 3;
                    }
                }
            }
        }
        return floor;
    }

    #region 数据获取和刷新
    /// <summary>
    /// Returns the index of the row whose enter level is at or below the role level and closest to
    /// it. Only rows whose boss is in the server list with a refresh time not after now count.
    /// Returns -1 if none beats the incoming value, and lowers value to the best gap found.
    /// </summary>
    int GetNearestIndex(List<SysBossFight> list, ref int value)
    {
        int roleLv = Singleton<RoleMode>.Instance.GetRoleLv();
        int nearestIndex = -1;
        int i = 0;
        for(int len = list.Count; i < len; i++)
        {
            SysBossFight vo = list[i];
            PDarkBoss boss = Singleton<DarkBossModel>.Instance.DarkBossInfo.Find(g => g.bossId == vo.monster);
            if(vo.enter > roleLv)
            {
                // The scan stops at the first row above the role level, so rows after it are never
                // considered.
                break;
            }
            if (boss != null && boss.refreshTime <= ServerTime.Instance.Timestamp)
            {
                int levelGap = roleLv - (int)vo.enter;
                if (levelGap < value)
                {
                    value = levelGap;
                    nearestIndex = i;
                }
            }
        }
        return nearestIndex;
    }
    #endregion

    #region 注册事件方法
    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        // GoodsMode events share DataUpdated so bag changes refresh the add-button badge;
        // CancelUpdateHandler removes the same three handlers.
        Singleton<DarkBossModel>.Instance.dataUpdated += DataUpdated;
        Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
        Singleton<DarkBossModel>.Instance.dataUpdatedWithParam += DataUpateWithParam;
    }
    #endregion

    #region 触发时的回调方法
    private void DataUpateWithParam(object sender, int code, object param)
    {
        // Only the reborn code is handled; the matching row, if shown, takes the updated entry,
        // whose zero refresh time empties its countdown.
        if (code == DarkBossModel.Update_BossReborn)
        {
            PCustomDataType.PDarkBoss bossInfo = (PCustomDataType.PDarkBoss)param;
            DarkBossItem item = m_darkBossItems.Find(g => g.PBossVo != null && g.PBossVo.bossId == bossInfo.bossId);
            if(item != null)
            {
                item.SetData(bossInfo);
            }
        }
    }

    private void LoadMode()
    {
        // Any previous model is disposed first, so switching rows never stacks displays.
        DisposeMode();
        MonsterVo mVo = new MonsterVo();
        mVo.monsterId = curBossInfo.monster;
        mVo.Type = 400;
        mVo.Name = "monster";
        mVo.CurHp = 100000;
        float mScale = mVo.SysMonsterVO.model_radio * 1.2f / 95;


        // The model is placed at the anchor with the config's display size and facing.
        m_Model = DisplayCreater.CreateMonster(mVo, false);
        m_Model.AddToUINode(m_ModePoint.transform,Vector3.zero,curBossInfo.showsize,(int)curBossInfo.towards);

    }

    private void UpdateMapInfo()
    {
        SysBossFight bossVo = curBossInfo;


        // Rewards come from the drop entry named by the first show_reward2 item: one pooled cell
        // per drop row, using each row's first column as the goods id.
        SysDrop dropVo = BaseDataMgr.instance.GetDropVo(bossVo.show_reward2[0]);
        uint[][] tmpList = dropVo.drop_list;

        List<GameObject> tmpListObj = VoUtils.GetGameObjList(m_RewardGrid, tmpList.Length);

        for (int index = 0; index < tmpListObj.Count; index++)
        {
            var container = tmpListObj[index].AddMissingComponent<ItemContainer>().initContainer();
            container.gameObject.SetActive(true);
            container.setGoods(tmpList[index][0]);
            container.updateGoodsSprite();
        }
        m_RewardGrid.Reposition();

        LoadMode();
    }

   
    private void DisposeMode()
    {
        if (m_Model != null)
        {
            m_Model.Dispose();
        }
        m_Model = null;
    }

    private void InitUIData()
    {
        // A floor value outside 1 to 3 leaves every toggle untouched, so no rows are built.
        if (m_curFloor == 1)
        {
            tog_oneFloor.ForceSetValueTrue();
        }
        else if (m_curFloor == 2)
        {
            tog_twoFloor.ForceSetValueTrue();
        }
        else if (m_curFloor == 3)
        {
            tog_threeFloor.ForceSetValueTrue();
        }
        UpdateEnterNum();
    }

    #endregion

    #region API
    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
        Singleton<DarkBossModel>.Instance.dataUpdated -= DataUpdated;
        Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
        Singleton<DarkBossModel>.Instance.dataUpdatedWithParam -= DataUpateWithParam;
    }
    public override void DataUpdated(object sender, int code)
    {
        // UpdateAddHHHD at the end runs after every code from either model, whether handled here
        // or not.
        if (code == DarkBossModel.Update_BuyEnterNum)
        {
            UpdateEnterNum();
        }
        else if (code == DarkBossModel.Update_DarkBossInfo)
        {
            UpdateBossInfo();
            UpdateEnterNum();
        }
        else if(code == DarkBossModel.Update_RemanTimes)
        {
            UpdateEnterNum();
        }
        else if (code == DarkBossModel.UPDATE_ASSIST_COUNT)
        {
            UpdateAssistCount();
        }
        UpdateAddHHHD();
    }

    private void UpdateAssistCount()
    {
        DarkBossAssistCountMsg_157_7 msg = Singleton<DarkBossModel>.Instance.MyAssistCount;
        // Relies on an assist count message already being stored, as it is when this code is
        // raised by UpdateAssistCount.
        assistCount.text = string.Format("协助剩余：{0}/{1}", msg.count, msg.max);
    }

    protected override void HandleAfterOpenView()
    {

        base.HandleAfterOpenView();
        InitUIData();
        // Rows are first filled from whatever DarkBossInfo already holds, then refreshed when the
        // replies to these requests raise their events.
        Singleton<DarkBossControl>.Instance.RequestDarkBossInfo();
        UpdateAddHHHD();
        Singleton<DarkBossControl>.Instance.RequestAssistCount();

        UdpateToggles();
    }

    private void UdpateToggles()
    {
        SysMiscClient data = BaseDataMgr.instance.GetDataById<SysMiscClient>(1054);
        // The higher floor toggles stay hidden until the level reaches the same config thresholds
        // ComputeFloor uses.
        tog_twoFloor.SetActive(MeVo.instance.Level >= data.num[0][0]);
        tog_threeFloor.SetActive(MeVo.instance.Level >= data.num[0][1]);
    }
    private void UpdateEnterNum()
    {
        // The total comes from the ExperienceMode record for this panel, and the remaining count
        // from DarkBossModel.
        PLiveness detailInfo = Singleton<ExperienceMode>.Instance.Infos[PanelConst.NUM_497_DARKBOSS];
        lab_count.text = "剩余次数：" + Singleton<DarkBossModel>.Instance.RemanTimes.ToString() + "/" + detailInfo.totalTimes;
    }
    private void UpdateBossInfo()
    {
        for (int i = 0; i < m_darkBossItems.Count; i++)
        {
            // Rows keep their config and position; only the server entry is matched again by boss
            // id, and a missing one leaves that row's previous labels.
            PCustomDataType.PDarkBoss boss = Singleton<DarkBossModel>.Instance.DarkBossInfo.Find(g => { return g.bossId == m_darkBossItems[i].BossID; });
            m_darkBossItems[i].SetData(boss);
        }
    }
    #endregion
    protected override void AfterInit()
    {
        // All three toggles share one handler, which checks UIToggle.current to tell them apart.
        tog_oneFloor.onStateChange =
        tog_twoFloor.onStateChange =
        tog_threeFloor.onStateChange = OnToggleStateChange;
        btn_add.onClick = OnAddBtnClick;
        btn_setting.onClick = OnSettingBtnClick;
        base.AfterInit();
    }
    private void OnAddBtnClick(GameObject go)
    {
        uint goodsId = Singleton<DarkBossModel>.Instance.GetCostGoodId();
        // If the cost item is in the bag, one is used; otherwise, or when no item id is
        // configured, the guide to obtaining it opens.
        if(goodsId != 0 && Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId) > 0)
        {
            Singleton<GoodsControl>.Instance.UseGoodsMany(Singleton<GoodsMode>.Instance.GetIdByGoodsId(goodsId), 1);
        }
        else
        {
            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goodsId);
        }
    }

    private void OnToggleStateChange(bool state)
    {
        // Only the toggle turning on rebuilds the list; the one turning off is ignored.
        if (state)
        {
            if (UIToggle.current == tog_oneFloor)
            {
                InitFloorBoss(1);
            }
            else if(UIToggle.current == tog_twoFloor)
            {
                InitFloorBoss(2);
            }
            else if(UIToggle.current == tog_threeFloor)
            {
                InitFloorBoss(3);
            }
        }
    }

    private void InitFloorBoss(uint floor)
    {
        // The scroll position is reset before rows are rebuilt from pooled objects, one per config
        // row of this floor.
        scrollView._Reset_(Vector3.zero);
        m_darkBossItems.Clear();
        List<SysBossFight> bossVo = BaseDataMgr.instance.GetDataListByType<SysBossFight>().FindAll(g => g.group == 5 && g.floor == floor);
        List<GameObject> objList = VoUtils.GetGameObjList(gri_boss, bossVo.Count);
        int curLV = Singleton<RoleMode>.Instance.GetRoleLv();
        int value = int.MaxValue;
        int index = GetNearestIndex(bossVo, ref value);
        for (int i=0;i < objList.Count;i++)
        {
            DarkBossItem item = new DarkBossItem(objList[i]);
            item.InitData(bossVo[i]);
            // 生命值
            PCustomDataType.PDarkBoss boss = Singleton<DarkBossModel>.Instance.DarkBossInfo.Find(g => { return g.bossId == bossVo[i].monster; });
            item.SetData(boss);
            // Each closure captures its own row, so selecting a row sets curBossInfo to that row's
            // config and reloads the rewards and model.
            item.tog.onStateChange = o =>
            {
                if (o)
                {
                    curBossInfo = item.bossVo;
                    UpdateMapInfo();
                }
            };
            m_darkBossItems.Add(item);
        }
        // With no reachable live boss, the first row is selected.
        if(index == -1)
        {
            index = 0;
        }
        DarkBossItem selectedItem = m_darkBossItems[index];
        selectedItem.tog.ForceSetValueTrue();
        if (index >= 3)
        {
            // Rows from the fourth on are scrolled into view with an offset of (index − 3) ×
            // cellHeight + 10; for example, index 5 with a cell height of 100 moves up 210.
            scrollView._MoveTo(Vector3.up * (((index - 3) * gri_boss.cellHeight) + 10));
        }
    }
    public override void Update()
    {
        base.Update();
        for (int i = 0; i < m_darkBossItems.Count; i++)
        {
            if (m_darkBossItems[i] != null)
            {
                m_darkBossItems[i].Update();
            }
        }
    }

    protected override void HandleBeforeCloseView()
    {
        m_darkBossItems.Clear();
        base.HandleBeforeCloseView();
    }
}
/// <summary>
/// One boss row: InitData fills labels from the config, SetData attaches the server entry and its
/// revive time, and Update repaints the countdown and gray state.
/// </summary>
public class DarkBossItem
{
    UISprite spr_icon;
    UILabel lab_name;
    UILabel lab_jieshu;
    UILabel lab_reviveTime;
    public SysBossFight bossVo;
    uint reviveTime;

    public GameObject thisObj;
    public UIToggle tog;
    UISprite sp_bg;
    GameObject go_item;
    float time;
    public DarkBossItem(GameObject obj)
    {
        thisObj = obj;
        lab_name = NGUITools.FindInChild<UILabel>(obj, "lab_name");
        lab_jieshu = NGUITools.FindInChild<UILabel>(obj, "lab_jieshu");
        lab_reviveTime = NGUITools.FindInChild<UILabel>(obj, "lab_time");
        spr_icon = NGUITools.FindInChild<UISprite>(obj, "spr_icon");
        tog = NGUITools.FindInChild<UIToggle>(obj, null);
        sp_bg = NGUITools.FindInChild<UISprite>(obj, "bg");

        lab_reviveTime.text = string.Empty;
        go_item = NGUITools.FindChild(obj, "item");
    }
    public PDarkBoss PBossVo
    {
        get;
        private set;
    }
    public uint BossID
    {
        get;
        private set;
    }

    private void OnBtnRewardClick(UnityEngine.GameObject go)
    {
        SysBossFight bossVo = BaseDataMgr.instance.GetDataById<SysBossFight>(BossID);

        Singleton<DropShowView>.Instance.OpenView(bossVo.show_reward2[0]);
    }
    public void InitData(SysBossFight bossVo)
    {
        BossID = bossVo.monster;
        this.bossVo = bossVo;
        // The name is white once the player's level reaches the enter level and red below it, and
        // is followed by that level.
        lab_name.text =  (MeVo.instance.Level >= bossVo.enter ? "[ffffff]" : "[DB0606]") + bossVo.name +"  "+bossVo.enter + "级";
        lab_jieshu.text = bossVo.rank_show[0] + "阶";
        spr_icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
        spr_icon.spriteName = BaseDataMgr.instance.GetDataById<SysMonsterVo>(bossVo.monster).icon.ToString()+"1";
        // When show_reward3 has at least three entries, the single reward cell shows
        // show_reward3[job − 1] for the player's job; otherwise the cell is hidden.
        if (bossVo.show_reward3.Length < 3)
        {
            go_item.SetActive(false);
        }
        else
        {
            var data1 = go_item.AddMissingComponent<ItemContainer>().initContainer();
            data1.setGoods(bossVo.show_reward3[MeVo.instance.job - 1]);
            data1.updateGoodsSprite();
        }
        UpdateReviveTime();
    }
    public void SetData(PCustomDataType.PDarkBoss bossVo)
    {
        PBossVo = bossVo;
        // A null entry still clears PBossVo but keeps the previous revive time and labels.
        if (bossVo == null)
        {
            return;
        }
        // The config is looked up again by the server boss id, replacing the one set by InitData.
        this.bossVo = BaseDataMgr.instance.GetDataById<SysBossFight>(bossVo.bossId);
        reviveTime = bossVo.refreshTime;
        if (reviveTime > ServerTime.Instance.Timestamp)
        {
            // Shown here as hours and minutes; the per-second tick in Update rewrites it as
            // minutes and seconds.
            lab_reviveTime.text = TimeUtil.GetTimeHhmm((int)(reviveTime - ServerTime.Instance.Timestamp));
        }
        else
        {
            lab_reviveTime.text = string.Empty;
        }
    }

    public void UpdateReviveTime()
    {
        if (reviveTime > ServerTime.Instance.Timestamp)
        {
            lab_reviveTime.text = TimeUtil.GetTimeMmss((int)(reviveTime - ServerTime.Instance.Timestamp));
            // Icon and background turn gray while the revive time is in the future and back when
            // it passes; the flags are written only when they change.
            if (!spr_icon.IsGray)
            {
                spr_icon.IsGray = true;
                sp_bg.IsGray = true;
            }
        }
        else
        {
            lab_reviveTime.text = string.Empty;
            if (spr_icon.IsGray)
            {
                spr_icon.IsGray = false;
                sp_bg.IsGray = false;
            }
        }

    }

    public void Update()
    {
        // time starts at 0, so the first call after startup repaints at once, and later calls at
        // most once per second.
        if (Time.time - time > 1)
        {
            time = Time.time;
            UpdateReviveTime();
        }
    }

    private void OnBtnFocusClick(GameObject obj)
    {
    }
}
