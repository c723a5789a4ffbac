/*
 * Shows the material dungeon selection panel. It builds one toggle item for each configured
 * dungeon of the current material type. When an item is selected, the panel shows that dungeon's
 * layer label, drop preview and a single action button whose label and handler depend on the
 * player's progress. Selecting an item calls UpdateMapInfo, which sets m_curMapId and then
 * m_curInfo; the m_curInfo setter re-runs CurMapState, so m_curMapId must be set first. The button
 * changes scene, starts a progress bar that sends a fast-fight request when full, or confirms a
 * mop-up that uses the same bar; Update fills the bar and counts down the mop-up cooldown.
 */
using System;
using UnityEngine;
using Com.Game.Module.Copy;
using System.Collections.Generic;
using com.game.Public.Confirm;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.data;
using com.game.utils;
using com.game.vo;
using com.game.consts;
using com.game.module.map;
using com.game.module.SystemData;
using Com.Game.Module.Role;
using Com.Game.Module.SystemSetting;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// MaterialCopyItem reaches this view through Singleton&lt;MaterialCopyView&gt;.Instance, so
    /// every item reports its selection to that shared instance.
    /// </summary>
    public class MaterialCopyView : BaseView<MaterialCopyView>
    {
        /// <summary>
        /// These values are compared directly with the type column of SysDungeonMaterial rows, cast
        /// in InitTogInfo; OpenView(int) maps 441 to ZuoQi and 442 to YuLing.
        /// </summary>
        public enum MaterialType : int
        {
            YuLing = 2,

            ZuoQi = 1,
        }

        private UIScrollView _sc;

        private UILabel m_enterDesc;
        private UILabel m_enterNum;
        private UILabel m_cost;
        private UILabel lab_multiple;
        private UILabel lab_dropDesc;
        private UISprite m_costIcon;
        private UIGrid m_grid;
        private UIGrid m_rewardGrid;
        private GameObject m_prefab;
        private GameObject m_rewardPrefab;
        private GameObject m_autoChallenge;
        private GameObject m_cost_num;
        private UISprite slider;
        private UILabel lab_cd;
        /// <summary>
        /// Mop-ups left today, computed only in the mop-up branch of CurMapState and clamped to
        /// zero; OnSaoDangButtonClick refuses to start when it is zero.
        /// </summary>
        private int times;

        /// <summary>
        /// Server timestamp at which the mop-up cooldown ends, or -1 when no countdown runs; Update
        /// only ticks the label while it is positive.
        /// </summary>
        private int cd = -1;

        /// <summary>
        /// Selects which list in m_materailVo CreateItem shows; it stays YuLing until OpenView(int)
        /// picks another type.
        /// </summary>
        MaterialType m_curMaterialType = MaterialType.YuLing;

        /// <summary>
        /// Map ids of each material type in ascending order, filled from config on the first
        /// InitTogInfo call and reused afterwards while nonempty.
        /// </summary>
        public Dictionary<MaterialType, List<uint>> m_materailVo = new Dictionary<MaterialType, List<uint>>();

        private UILabel lab_layer;

        private Button btn_go;

        /// <summary>
        /// 1 for a one-tap challenge and 2 for a mop-up; OnAutoEnter turns these into fast-fight
        /// modes 0 and 1.
        /// </summary>
        private byte EnterType = 1;

        private List<MaterialCopyItem> m_materialItems = new List<MaterialCopyItem>();

        private List<GameObject> m_rewardList = new List<GameObject>();

        /// <summary>
        /// Holds the selected dungeon's config row; CurMapState, OnEnterButtonClick and OnAutoEnter
        /// read its lvl and map from here.
        /// </summary>
        public SysDungeonMaterial m_curMapId;

        private PCustomDataType.PDungeonMapInfo _curInfo;

        /// <summary>
        /// Every assignment re-runs CurMapState, so whoever sets this must already have m_curMapId
        /// pointing at the matching dungeon.
        /// </summary>
        public PCustomDataType.PDungeonMapInfo m_curInfo
        {
            get
            {
                return _curInfo;
            }
            set
            {
                _curInfo = value;

                CurMapState();
            }
        }

        private Button btn_hookHelper;

        /// <summary>
        /// True while the progress bar fills ahead of a fast-fight request; the button handlers
        /// return early so a second run cannot start.
        /// </summary>
        private bool IsPalying;

        public override String url
        {
            get
            {
                return "UI/Copy/MaterialCopyView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool IsFullUI
        {
            get
            {
                return false;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get
            {
                return 441;
            }
        }

        /// <summary>
        /// Widgets are bound before InitTogInfo because building the list preselects an item, whose
        /// UpdateReward call reaches UpdateMapInfo and writes lab_layer, the reward grid and the
        /// button.
        /// </summary>
        protected override void Init()
        {
            base.Init();

            this.FindInChild<Button>("btn_rule").onClick = (o) =>
            {
                com.game.Public.Rules.RulesView.instance.ShowWindow(441);
            };

            _sc = this.FindInChild<UIScrollView>("lvlTog");
            m_grid = this.FindInChild<UIGrid>("lvlTog/grid");
            // The child named "0" is the template copied by VoUtils.GetGameObjList; it is hidden
            // so only the generated copies show.
            m_prefab = m_grid.gameObject.FindChild("0").gameObject;
            m_prefab.SetActive(false);

            lab_layer = this.FindInChild<UILabel>("layer");
            m_enterDesc = this.FindInChild<UILabel>("enter_num/Label");
            m_enterNum = this.FindInChild<UILabel>("enter_num/score_need");
            m_cost_num = FindChild("cost_num");
            m_cost = this.FindInChild<UILabel>("cost_num/score_need");
            m_costIcon = this.FindInChild<UISprite>("cost_num/icon");

            m_rewardGrid = this.FindInChild<UIGrid>("drop_list/scrollview/grid");
            m_rewardPrefab = m_rewardGrid.FindChild("0");
            m_rewardPrefab.SetActive(false);

            lab_dropDesc = this.FindInChild<UILabel>("drop_list/desc");
            lab_multiple = this.FindInChild<UILabel>("drop_list/multiple");


            m_autoChallenge = FindChild("autoChallenge");
            slider = this.FindInChild<UISprite>("autoChallenge/slider/for");
            lab_cd = this.FindInChild<UILabel>("time");

            btn_go = this.FindInChild<Button>("btn_go");

               btn_hookHelper = this.FindInChild<Button>("btn_hookHelper");
	           btn_hookHelper.onClick = OnHookHelperBtnClick;

            InitTogInfo();

        }

        /// <summary>
        /// Opens the hook-helper settings page with this panel's id and closes this view.
        /// </summary>
        private void OnHookHelperBtnClick(GameObject go)
        {
            Singleton<SystemSettingNewView>.Instance.OpenView(SystemSettingNewView.SubView.HookHelper, (uint)panelID);
            CloseView();
        }


        /// <summary>
        /// Consumes one cost item from the bag when the model names one and the bag holds it;
        /// otherwise it opens the purchase confirmation with the current buyTimes.
        /// </summary>
        void OnAddEnterCountBtnClick(GameObject go)
        {
            uint goodid = Singleton<MaterialCopyModel>.Instance.GetCostGoodId();
            if (goodid != 0
                && Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodid) > 0)
            {
                Singleton<GoodsControl>.Instance.UseGoodsMany(Singleton<GoodsMode>.Instance.GetIdByGoodsId(goodid), 1);
            }
            else
            {
                Singleton<ConfirmView3>.Instance.InitOpenView(m_curInfo.buyTimes, 1044, 0, null, null, 441);
            }
        }

        /// <summary>
        /// Starts a mop-up only when no bar run is active, the cooldown is zero and mop-ups remain.
        /// The fight request is not sent here: the confirm's OK only starts the bar with EnterType
        /// 2, and OnAutoEnter sends it when the bar fills.
        /// </summary>
        void OnSaoDangButtonClick(GameObject go)
        {
            if (IsPalying)
                return;

            if (m_curInfo.mopUpCd <= 0 && times > 0)
            {
                SysMiscClient Misc = BaseDataMgr.instance.GetDataById<SysMiscClient>(1076);
                // Clamps the used mop-up count to the last row of config 1076, so later mop-ups
                // reuse that row's cost; e.g. with 3 rows and mopUpTimes 5, row 2 is read.
                int vip = ((int)m_curInfo.mopUpTimes) >= Misc.num.Length ? Misc.num.Length - 1 : (int)m_curInfo.mopUpTimes;
                string str = "进行扫荡需要消耗{0}彩贝,是否确定?";
                ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(str, Misc.num[vip][2]), "OK_CANCEL", () =>
                {
                    EnterType = 2;
                    m_autoChallenge.SetActive(true);
                    m_cost_num.SetActive(false);
                    slider.fillAmount = 0;
                    IsPalying = true;
                });
            }
            else
            {
                if (times <= 0)
                    MessageManager.Show("扫荡次数不足");
                else
                    MessageManager.Show("CD中");
            }
        }

        /// <summary>
        /// Checks the level requirement before anything else, then that m_curInfo is loaded and
        /// remainTimes is positive, and only then changes scene.
        /// </summary>
        void OnEnterButtonClick(GameObject go)
        {
            if (m_curMapId.lvl <= MeVo.instance.Level)
            {
                if (m_curInfo == null)
                {
                    return;
                }
                if (m_curInfo.remainTimes <= 0)
                {
                    ErrorCodeManager.ShowError("副本次数不足");
                    return;
                }
                // When isFalseCopy is 1, scene 26999 is loaded instead of the dungeon's own map.
                if(m_curInfo.isFalseCopy==1){
                    MapMode mapMode = Singleton<MapMode>.Instance;
                    mapMode.changeScene(26999);
                }
                else
                {
                    MapMode mapMode = Singleton<MapMode>.Instance;
                    mapMode.changeScene(m_curMapId.map);
                }
                
            }
            else
            {
                ErrorCodeManager.ShowError("等级不足");
            }
        }

        /// <summary>
        /// Starts the bar for a one-tap challenge; the request is sent later by OnAutoEnter, when
        /// the bar fills or the view closes.
        /// </summary>
        void OnAutoEnterButtonClick(GameObject go)
        {
            if (IsPalying)
                return;

            m_autoChallenge.SetActive(true);
            EnterType = 1;
            slider.fillAmount = 0f;
            IsPalying = true;
        }

        /// <summary>
        /// Sends the pending fast-fight request at most once per run, because IsPalying is cleared
        /// right after. Update calls it when the bar reaches 1 and HandleBeforeCloseView calls it
        /// on close, so closing mid-run still sends the request.
        /// </summary>
        void OnAutoEnter()
        {
            if (IsPalying)
            {
                if (EnterType == 1)
                {
                    Singleton<CopyPointMode>.Instance.ApplyFastFight(m_curMapId.map, 0, false);
                }
                else
                {
                    Singleton<CopyPointMode>.Instance.ApplyFastFight(m_curMapId.map, 1, false);
                }
                slider.fillAmount = 1f;
                IsPalying = false;
            }
        }


        /// <summary>
        /// Picks one of three button states. A dungeon not yet passed gets a scene-change
        /// challenge; a passed one with remainTimes nonzero gets a one-tap challenge; a passed one
        /// with no entries left gets a mop-up. Nothing is updated while m_curInfo is null.
        /// </summary>
        public void CurMapState()
        {
            if (m_curInfo != null)
            {
                bool isPass = m_curInfo.passedList.Contains(m_curMapId.map);
                bool isEnter = m_curInfo.remainTimes != 0;

                m_autoChallenge.SetActive(false);

                // Graying reflects only the level requirement; OnEnterButtonClick checks the level
                // again on click.
                btn_go.highLight.IsGray = m_curMapId.lvl > MeVo.instance.Level;
                btn_go.background.IsGray = m_curMapId.lvl > MeVo.instance.Level;
                lab_multiple.text = string.Empty;

                if (!isPass)
                {
                    btn_go.label.text = "挑战";

                    btn_go.onClick = OnEnterButtonClick;
                    m_enterNum.text = m_curInfo.remainTimes.ToString();
                    m_enterDesc.text = "今日可挑战次数：";
                    lab_dropDesc.text = "挑战可能获得：";
                    m_cost_num.SetActive(false);
                    cd = -1;
                    lab_cd.text = string.Empty;
                }
                else if (isPass && isEnter)
                {
                    btn_go.label.text = "一键挑战";
                    btn_go.onClick = this.OnAutoEnterButtonClick;
                    m_enterNum.text = m_curInfo.remainTimes.ToString();
                    m_enterDesc.text = "今日可挑战次数：";
                    lab_dropDesc.text = "挑战可能获得：";
                    m_cost_num.SetActive(false);
                    cd = -1;
                    lab_cd.text = string.Empty;
                }
                else
                {
                    btn_go.label.text = "扫荡";
                    btn_go.onClick = this.OnSaoDangButtonClick;
                    var Misc = BaseDataMgr.instance.GetDataById<SysMiscClient>(1076);
                    SysVipDroitVo vipData = BaseDataMgr.instance.GetItem<SysVipDroitVo>(
                        x => x.type == 6 && x.vip == MeVo.instance.vip);
                    // Allowed mop-ups come from the VIP privilege row of type 6 for the player's
                    // VIP level, minus those used; e.g. value "5" with mopUpTimes 2 gives 3, and a
                    // negative result is clamped to 0.
                    times = int.Parse(vipData.value) - (int) m_curInfo.mopUpTimes;
                    if (times < 0)
                    {
                        times = 0;
                    }

                    m_enterNum.text = times.ToString();
                    int vip = ((int)m_curInfo.mopUpTimes) >= Misc.num.Length ? Misc.num.Length - 1 : (int)m_curInfo.mopUpTimes;
                    m_cost.text = Misc.num[vip][2].ToString();


                    m_enterDesc.text = "今日可扫荡次数：";
                    lab_dropDesc.text = "扫荡可能获得：";

                    // Column 1 of the same cost row is shown as a multiplier only when above 1;
                    // e.g. 2 gives "X2", and 1 leaves the label empty.
                    lab_multiple.text = Misc.num[vip][1] > 1 ? "X" + Misc.num[vip][1].ToString() : string.Empty;

                    // The cost line shows only without a cooldown; with one, cd keeps the end
                    // timestamp and the label shows the time left against server time.
                    m_cost_num.SetActive(m_curInfo.mopUpCd != 0 ? false : true);
                    if (m_curInfo.mopUpCd > 0)
                    {
                        cd = (int)m_curInfo.mopUpCd;
                        lab_cd.text = TimeUtil.GetTimeHhmmss(cd - ServerTime.Instance.Timestamp);
                    }
                    else
                    {
                        cd = -1;
                        lab_cd.text = string.Empty;
                    }
                }
            }
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();

            // Subscribed here and removed in CancelUpdateHandler, so model events only refresh the
            // view between these two calls.
            Singleton<MaterialCopyModel>.Instance.dataUpdatedWithParam += this.UpdateData;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();

            Singleton<MaterialCopyModel>.Instance.dataUpdatedWithParam -= this.UpdateData;
        }

        /// <summary>
        /// Code 1 reloads info by the selected dungeon's type, code 6 by the group in the buy-count
        /// message, and code 7 by map id. Each assignment re-runs CurMapState through the setter,
        /// and any other code is ignored.
        /// </summary>
        void UpdateData(object sender, int code, object param)
        {
            switch (code)
            {
                case 1:
                    m_curInfo = Singleton<MaterialCopyModel>.Instance.GetMapInfoByID(m_curMapId.type);
                    break;
                case 6:
                    Proto.DungeonBuyEnterCountMsg_8_63 d1 = (Proto.DungeonBuyEnterCountMsg_8_63)param;
                    m_curInfo = Singleton<MaterialCopyModel>.Instance.GetMapInfoByID(d1.group);
                    break;
                case 7:
                    m_curInfo = Singleton<MaterialCopyModel>.Instance.GetSysDungeonMaterial(m_curMapId.map);
                    break;
                default:
                    break;
                    
            }
        }

        /// <summary>
        /// Called by MaterialCopyItem on selection. The layer shown is map id minus 26100; e.g. map
        /// 26105 shows layer 5.
        /// </summary>
        public void UpdateMapInfo(SysDungeonMaterial mapInfo)
        {
            m_curMapId = mapInfo;
            lab_layer.text = string.Format("坐骑秘境{0}层", m_curMapId.map - 26100);
            m_curInfo = Singleton<MaterialCopyModel>.Instance.GetMapInfoByID(mapInfo.type);
            CreateRewardItem(mapInfo);
        }

        private void InitTogInfo()
        {
            // Config is grouped only when the dictionary is empty, so reopening the view reuses
            // the lists already built.
            if (m_materailVo.Count == 0)
            {
                List<SysDungeonMaterial> list = BaseDataMgr.instance.GetDataListByType<SysDungeonMaterial>();
                for (int i = 0; i < list.Count; i++)
                {
                    if (m_materailVo.ContainsKey((MaterialType)list[i].type))
                    {
                        m_materailVo[(MaterialType)list[i].type].Add(list[i].map);
                        // Sorting after each addition keeps every list ascending, so item index i
                        // in CreateItem follows map id order.
                        m_materailVo[(MaterialType)list[i].type].Sort();
                    }
                    else
                    {
                        m_materailVo[(MaterialType)list[i].type] = new List<uint>();
                        m_materailVo[(MaterialType)list[i].type].Add(list[i].map);
                    }
                }
            }

            CreateItem();
        }

        /// <summary>
        /// Walks the items from last to first and preselects the highest-index item whose lock
        /// marker is hidden, or index 0 when every item is locked. Only the first match is
        /// selected, because first blocks later ones. Its UpdateReward call drives UpdateMapInfo.
        /// </summary>
        private void CreateItem()
        {
            int index = 0;
            bool first = false;
            var objList = VoUtils.GetGameObjList(m_grid, m_prefab, m_materailVo[m_curMaterialType].Count);
            for (int i = objList.Count - 1; i >= 0; --i)
            {
                MaterialCopyItem item = new MaterialCopyItem(objList[i]);
                item.SetData(m_materailVo[m_curMaterialType][i]);
                if (!first)
                {
                    if (!item.m_state.activeSelf || i == 0)
                    {
                        item.m_tog.value = true;
                        item.UpdateReward();
                        first = true;
                        index = i;
                    }
                }
                
            }

            // A selection past index 4 scrolls the list left by (index - 4) cell widths; e.g.
            // index 7 moves it 3 cells.
            if (index > 4)
            {
                ExtendUtils._MoveTo(_sc, Vector3.left * (index - 4) * m_grid.cellWidth, 8);
            }
        }

        /// <summary>
        /// Each drop entry gives a goods id at [0] and a count at [1]; the id passes through
        /// ConvertEquipBySelf when the drop has MatchDrop set.
        /// </summary>
        private void CreateRewardItem(SysDungeonMaterial list)
        {
            m_rewardList.Clear();
            SysDrop drop = BaseDataMgr.instance.GetDropVo(list.show_reward);
            uint[][] temp = drop.drop_list;

            var objList = VoUtils.GetGameObjList(m_rewardGrid, m_rewardPrefab, temp.Length);
            for (int i = 0; i < objList.Count; ++i)
            {
                ItemContainer container = objList[i].AddMissingComponent<ItemContainer>().initContainer();
                if (drop.MatchDrop)
                {
                    container.setGoods(GoodsConst.ConvertEquipBySelf(temp[i][0]));
                }
                else
                {
                    container.setGoods(temp[i][0]);
                }

                container.setItemCount(temp[i][1]);
                container.updateGoodsSprite();
            }

            // Places the multiplier label after the last reward at 105 units per entry minus 30;
            // e.g. 3 entries put it at x = 285.
            lab_multiple.transform.localPosition = new Vector3(temp.Length * 105 - 30, 0, 0);
        }

        public void OpenView(int type)
        {
            switch (type)
            {
                case 441:
                    m_curMaterialType = MaterialType.ZuoQi;
                    break;
                case 442:
                    m_curMaterialType = MaterialType.YuLing;
                    break;
            }
            OpenView();
        }

        /// <summary>
        /// Requests copy info from the server each time the view opens and hides the hook-helper
        /// button.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            Singleton<CopyPointMode>.Instance.ApplyCopyInfo(0);

            ExtendUtils.SetActive_EX(btn_hookHelper.gameObject, false);
        }

        /// <summary>
        /// Runs OnAutoEnter before closing so a bar that is still filling still sends its request.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            OnAutoEnter();
        }

        /// <summary>
        /// Time.time of the last cooldown refresh, so the label updates about once a second.
        /// </summary>
        float timer;

        /// <summary>
        /// The bar fills at 1.5 per second, so a run reaches 1 and fires OnAutoEnter after about
        /// 0.67 s.
        /// </summary>
        public override void Update()
        {
            if (IsPalying)
            {
                slider.fillAmount += Time.deltaTime * 1.5f;
                if (slider.fillAmount >= 1)
                {
                    OnAutoEnter();
                }
            }
            if (cd > 0 && Time.time - timer > 1)
            {
                timer = Time.time;
                // Once the end timestamp has passed, cd and mopUpCd are cleared and CurMapState
                // runs again, which shows the cost line again.
                int l = cd - com.game.module.SystemData.ServerTime.Instance.Timestamp;
                if (l >= 0)
                {
                    lab_cd.text = TimeUtil.GetTimeHhmmss(cd - com.game.module.SystemData.ServerTime.Instance.Timestamp);
                }
                else if (l <= 0)
                {
                    cd = -1;
                    m_curInfo.mopUpCd = 0;
                    CurMapState();
                }
            }	
        }

    }

    /// <summary>
    /// Wraps one generated list entry and reports its dungeon config to the view when its toggle
    /// turns on or UpdateReward is called.
    /// </summary>
    public class MaterialCopyItem
    {
        public GameObject m_thisObj;
        public GameObject m_state;
        private UILabel m_lvl;
        private uint m_mapId;

        public ClickHandler handlList;

        public UIToggle m_tog;

        public MaterialCopyItem(GameObject obj)
        {
            m_thisObj = obj;

            m_state = NGUITools.FindChild(m_thisObj, "active");

            // Bound at construction to the shared view instance, so the view must exist before any
            // item is built.
            handlList = Singleton<MaterialCopyView>.Instance.UpdateMapInfo;
            m_tog = m_thisObj.GetComponent<UIToggle>();
            m_lvl = NGUITools.FindInChild<UILabel>(m_thisObj, "label");

            m_tog.onStateChange = OnMaterialItemStateChange;
        }

        void OnMaterialItemStateChange(bool state)
        {
            if (state)
            {
                handlList(BaseDataMgr.instance.GetDataById<SysDungeonMaterial>(m_mapId));
            }
        }

        /// <summary>
        /// Sends the same report as a toggle turning on; CreateItem uses it after preselecting an
        /// item.
        /// </summary>
        public void UpdateReward()
        {
            handlList(BaseDataMgr.instance.GetDataById<SysDungeonMaterial>(m_mapId));
        }

        /// <summary>
        /// Stores the map id and shows the "active" child when the dungeon's level is above the
        /// player's; CreateItem reads that child to find the deepest unlocked dungeon.
        /// </summary>
        public void SetData(uint id)
        {
            m_mapId = id;
            SysDungeonMaterial SysMaterialInfo = BaseDataMgr.instance.GetDataById<SysDungeonMaterial>(id);
            m_state.SetActive(SysMaterialInfo.lvl > MeVo.instance.Level);
            m_lvl.text = "Lv." + SysMaterialInfo.lvl.ToString();
        }

        public delegate void ClickHandler(SysDungeonMaterial mapInfo);
    }
}
