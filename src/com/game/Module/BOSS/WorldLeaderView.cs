/*
 * Shows the world-leader bosses (the group-1 rows of the SysBossFight table) as a scrolling list,
 * shows the selected boss's map, stats, drops and 3D model, and sends the player to that boss's
 * map. Opening the view sends a request through WorldLeaderControl. When WorldLeaderMode or
 * GoodsMode raise dataUpdated, DataUpdatedHandle rebuilds the rows, the fatigue counter, the buy
 * tips and the button states. Choosing a row sets m_curRandEvil and calls UpdateMapInfo, which
 * reloads the model through LoadMode. Update runs once a second to refresh the respawn countdowns
 * and the fatigue recovery timer.
 */
using System;
using System.Collections.Generic;
using com.game.module.test;
using com.game.Public.Rules;
using com.game.vo;
using Com.Game.Module.Role;
using UnityEngine;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.data;
using com.game.module.map;
using com.game.module.WorldLeader;
using com.game.module.effect;
using com.game.Public.Message;
using com.game.utils;
using com.net;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using PCustomDataType;
using Com.Game.Module.SystemSetting;
using com.game.module.core;
using com.u3d.bases.loader;
using com.game.module.SystemData;

namespace Com.Game.Module.BOSS
{
    class WorldLeaderView : BaseView<WorldLeaderView>
    {
        private UIGrid m_CopyGrid;
        private UIGrid m_RewardGrid;
        private GameObject m_CopyItemObj;
        private GameObject m_RewardItemObj;
        /// <summary>
        /// Pool of row wrappers where entry i shows list[i]. Entry 0 wraps the template row from
        /// the prefab. Rows are never removed; UpdateInfo only hides them.
        /// </summary>
        private List<EvelCopyItem> m_CopyItemList;
        private UILabel lab_num;
        private Button btn_button;
        private GameObject m_ModePoint;
        private MonsterDisplay m_Model;
        private UILabel lab_hp, lab_att, lab_map;

        /// <summary>
        /// Filtered to group == 1 and kept in table order. ShowBossTips stops at the first entry
        /// whose enter level is above the player's, so it treats this list as sorted by enter
        /// level.
        /// </summary>
        private List<SysBossFight> list;
        private ItemAsynCreater bossList;
        private int minID = 1000000;

        private Button btn_add;
        /// <summary>
        /// Starts at -1 so that Time.time - (-1) &gt;= 1 on the first Update, and the countdowns
        /// fill in at once.
        /// </summary>
        private float lastUpdateDownCountTime = -1f;
        private UILabel lab_recoverCD;

        private Button btn_setting;
        private UILabel lab_setting;

        private UIScrollView sv_;
        private UILabel buyTips;

        private Button btn_hookHelper;

        /// <summary>
        /// Monster id passed to OpenView(ulong); 0 means no preset row. It is cleared on close.
        /// </summary>
        private ulong defaultId;
        /// <summary>
        /// False until the first UPDATE_ALLBOSS after opening. Only that first rebuild resets the
        /// scroll view and may scroll to the selected row.
        /// </summary>
        private bool loaded;
        private int minIndex;
        private List<SysBossFight> bossVOList;
        /// <summary>
        /// Selected boss entry. The enter button, ShowBossTips, UpdateMapInfo and LoadMode all read
        /// it.
        /// </summary>
        private SysBossFight m_curRandEvil;
        private SysMapVo sysCopy;

        public override int panelID { get { return PanelConst.NUM117; } }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        public override bool IsLazyUI
        {
            get { return true; }
        }

        /// <summary>
        /// Only looks up widgets and loads tables; the settings button's click is bound later in
        /// AfterInit.
        /// </summary>
        protected override void Init()
        {
            lab_recoverCD = FindInChild<UILabel>("lab_recoverCD");

            bossVOList = BaseDataMgr.instance.GetDataListByType<SysBossFight>();
            list = bossVOList.FindAll((o) => { return o.group == 1; });
            m_ModePoint = FindChild("right/modexpoint");

            FindInChild<Button>("btn_wen").onClick = delegate(GameObject o)
            {
                RulesView.instance.ShowWindow(panelID, null);
            };

            m_RewardGrid = FindInChild<UIGrid>("right/scrollview/grid");
            m_CopyItemList = new List<EvelCopyItem>();
            sv_ = FindInChild<UIScrollView>("left/list/ScrolView");
            m_CopyGrid = FindInChild<UIGrid>("left/list/ScrolView/grid");
            m_CopyItemObj = NGUITools.FindChild(m_CopyGrid.gameObject, "item");
            // Wrapping the template row itself as row 0 means GetCopyItem(0) reuses it instead of
            // cloning it.
            EvelCopyItem item = new EvelCopyItem();
            item.gameobject = m_CopyItemObj;
            m_CopyItemList.Add(item);


            lab_hp = FindInChild<UILabel>("left/hp");
            lab_map = FindInChild<UILabel>("left/map");
            lab_att = FindInChild<UILabel>("left/att");
            lab_num = FindInChild<UILabel>("right/lab_num");

            btn_add= FindInChild<Button>("add_btn");
            btn_add.onClick = this.OnAddBtnClick;
            buyTips = FindInChild<UILabel>("buyTips");

            btn_button = FindInChild<Button>("right/btn_button");
            btn_button.onClick = this.OnEnterBtnClick;


            btn_setting = FindInChild<Button>("go_setting");
            lab_setting = btn_setting.FindInChild<UILabel>("lab_setting");

            btn_hookHelper = FindInChild<Button>("btn_hookHelper");
            btn_hookHelper.onClick = OnHookHelperBtnClick;
        }

        /// <summary>
        /// Opens the hook-helper page of the settings view for this panel id, then closes
        /// DungeonBossView.
        /// </summary>
        void OnHookHelperBtnClick(GameObject go)
        {
            Singleton<SystemSettingNewView>.Instance.OpenView(SystemSettingNewView.SubView.HookHelper,(uint) panelID);
            Singleton<DungeonBossView>.Instance.CloseView();
        }


        /// <summary>
        /// If a fatigue item is configured (non-zero id) and is in the bag, uses one of it through
        /// the bag entry id from GetIdByGoodsId. Otherwise it opens the ConfirmView3 purchase
        /// dialog with bossInfo.remain and misc entry NUM1038.
        /// </summary>
        void OnAddBtnClick(GameObject go)
        {
            uint useGoodsId = Singleton<WorldLeaderMode>.Instance.GetGoodsId();
            if (useGoodsId != 0 && Singleton<GoodsMode>.Instance.getGoodsCountInBag(useGoodsId) > 0)
            {
                Singleton<GoodsControl>.Instance.UseGoodsMany(Singleton<GoodsMode>.Instance.GetIdByGoodsId(useGoodsId), 1);
            }
            else
            {
                Singleton<ConfirmView3>.Instance.InitOpenView(Singleton<WorldLeaderMode>.Instance.bossInfo.remain, BasicConst.NUM1038, 8, null);
            }
            
        }

        /// <summary>
        /// When the hook helper is on for this panel and its configured count is above the
        /// remaining fatigue, the player is asked to buy more or go anyway. Example: curTimes 5 and
        /// remainTimes 2 shows the two-choice alert; with remainTimes 0 it goes straight to
        /// OnAddBtnClick and does not enter.
        /// </summary>
        void OnEnterBtnClick(GameObject go)
        {
            //内挂
            if (Singleton<HookHelperModel>.Instance.IsOpen((uint)panelID, true))
            {
                int curTimes = Singleton<HookHelperModel>.Instance.GetCurTimes((uint)panelID);
                if (curTimes >Singleton<WorldLeaderMode>.Instance.bossInfo.remainTimes)
                {
                    if (Singleton<WorldLeaderMode>.Instance.bossInfo.remainTimes>0)
                    {
                        ConfirmMgr.Instance.ShowSelectOneAlert(string.Format("内挂助手提醒您: 当前次数不足{0}次，是否需要购买次数，补足最大效果?", curTimes), "SELECT_ONE",
                        delegate() { OnAddBtnClick(null); }, "确认购买"
                        , delegate() { OnEnterBtnClick_(go); }, "直接前往"
                        , 0
                        , null
                        );
                    }
                    else
                    {
                        OnAddBtnClick(null);
                    }
                }
                else { OnEnterBtnClick_(go); }
            }
            else
            {
                OnEnterBtnClick_(go);
            }
           
        }

        /// <summary>
        /// Refuses at zero remaining fatigue. Otherwise both paths close DungeonBossView and change
        /// scene to the selected boss's map; in the warning path this happens only if the player
        /// confirms the alert.
        /// </summary>
        void OnEnterBtnClick_(GameObject go)
        {
            if (Singleton<WorldLeaderMode>.Instance.bossInfo.remainTimes == 0)
            {
                ErrorCodeManager.ShowError("疲劳不足,无法进入");
                return;
            }
            if (ShowBossTips())
            {
                ConfirmMgr.Instance.ShowCommonAlert2("当前挑战boss等级较低，是否继续", "WORLDBOSSTIPS", () => {
                    Singleton<DungeonBossView>.Instance.CloseView();
                    MapMode.Instance.changeScene(m_curRandEvil.map);
                });
            }
            else
            {
                Singleton<DungeonBossView>.Instance.CloseView();
                MapMode.Instance.changeScene(m_curRandEvil.map);
            }
            
        }

        /// <summary>
        /// maxIndex becomes the last entry whose enter level the player meets, and the result is
        /// true when the selection is more than two rows below it. Example: enter levels
        /// 10,20,30,40,50 and player level 45 give maxIndex 3. Selected index 0 gives 3 &gt; 2, so
        /// true; index 1 gives 2, so false.
        /// </summary>
        bool ShowBossTips()
        {
            //算出最大等级boss索引
            int maxIndex = list.Count - 1;
            int OpenIndex = list.IndexOf(m_curRandEvil);
            for (int i = 0; i < list.Count; i++)
            {
                if (MeVo.instance.Level  < list[i].enter)
                {
                    maxIndex = i - 1;
                    break;
                }
            }

            return (maxIndex - OpenIndex) > 2;
        }

        /// <summary>
        /// Two cases. If a fatigue item is held and fatigue is used up, it shows tip
        /// WorldLeaderView_100. Otherwise it shows WorldLeaderView_200 only when fatigue is used up
        /// and diffCount is positive.
        /// </summary>
        private void ShowBuyTips()
        {
            uint useGoodsId = Singleton<WorldLeaderMode>.Instance.GetGoodsId();
            if (useGoodsId != 0 && Singleton<GoodsMode>.Instance.getGoodsCountInBag(useGoodsId) > 0 && Singleton<WorldLeaderMode>.Instance.bossInfo.remainTimes <= 0)
            {
                buyTips.text = LanguageManager.GetWord("WorldLeaderView_100");
                // The background is sized after the text is set, so that it matches the new label
                // width plus 30, at height 42.
                NGUITools.FindInChild<UISprite>(buyTips.gameObject, "bg").SetDimensions(buyTips.width + 30, 42);
                NGUITools.SetActive(buyTips, true);
                return;
            }
            SysMiscClient misc = BaseDataMgr.instance.GetDataById<SysMiscClient>(BasicConst.NUM1038);
            // Example: num[0][1] = 5 and remain = 2 give diffCount 3, so the tip can show. remain
            // = 5 gives 0, so it stays hidden.
            int maxCount = (int)misc.num[0][1];
            int curCount = Singleton<WorldLeaderMode>.Instance.bossInfo.remain;
            int diffCount = maxCount - curCount;
            buyTips.text = LanguageManager.GetWord("WorldLeaderView_200");
            NGUITools.FindInChild<UISprite>(buyTips.gameObject, "bg").SetDimensions(buyTips.width + 30, 42);
            NGUITools.SetActive(buyTips, Singleton<WorldLeaderMode>.Instance.bossInfo.remainTimes <= 0 && diffCount>0);
        }

        protected override void AfterInit()
        {
            base.AfterInit();
            btn_setting.onClick = this.OnSettingBtnClick;
            
        }

        protected override void DisposeLangText()
        {
            base.DisposeLangText();
        }

        void OnSettingBtnClick(GameObject go)
        {
            Singleton<BossResurgenceRemindSettingView>.Instance.OpenView(BossRemindMode.BossType.WorldLeader);
        }

        public override void RegisterUpdateHandler()
        {
            // Both models feed the same handler, which tells them apart by sender.
            // CancelUpdateHandler must remove both the same way.
            Singleton<WorldLeaderMode>.Instance.dataUpdated += DataUpdatedHandle;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdatedHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<WorldLeaderMode>.Instance.dataUpdated -= DataUpdatedHandle;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdatedHandle;
        }

        /// <summary>
        /// defaultId is stored before OpenView so that the next UpdateInfo preselects this
        /// monster's row.
        /// </summary>
        public void OpenView(ulong monsterId)
        {
            defaultId = monsterId;
            OpenView();
        }

        /// <summary>
        /// The list is not built here; it is filled when DataUpdatedHandle receives UPDATE_ALLBOSS.
        /// The recovery label stays blank until the first Update tick.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            btn_hookHelper.gameObject.SetActive_EX(Singleton<HookHelperModel>.Instance.FuncIsOpen());
            UpdateBtnState();

            Singleton<WorldLeaderControl>.Instance.Requeset_135_1();
            lab_recoverCD.text = string.Empty;
            UpdateAddHHHD();
        }

        private void UpdateAddHHHD()
        {
            // The "hhhd" marker shows on the add button only when no fatigue is left and the
            // configured item count in the bag is non-zero.
            btn_add.FindChild("hhhd").SetActive_EX(!Singleton<WorldLeaderMode>.Instance.HasRemainTimes && Singleton<GoodsMode>.Instance.getGoodsCountInBag(Singleton<WorldLeaderMode>.Instance.GetGoodsId()) != 0);
        }

        protected override void HandleBeforeCloseView()
        {
            // Resetting loaded and defaultId makes the next opening reset the scroll and fall back
            // to automatic selection. Disposing the model leaves m_Model null, so the next
            // UpdateInfo sets m_curRandEvil directly.
            loaded = false;
            defaultId = 0;
            DisposeMode();

            base.HandleBeforeCloseView();

        }

        /// <summary>
        /// UPDATE_ALLBOSS rebuilds every row, resetting the scroll only on the first one.
        /// UPDATE_USEINFO refreshes just the counter, the button and the tips. A goods update
        /// refreshes the button and the tips. UpdateAddHHHD runs after every event, including codes
        /// that match no branch.
        /// </summary>
        public void DataUpdatedHandle(object sender, int code)
        {
            if (sender == Singleton<WorldLeaderMode>.Instance)
            {
                if (code == WorldLeaderMode.UPDATE_ALLBOSS)
                {
                    UpdateInfo(!loaded);
                    loaded = true;
                    UpdateBtnState();
                }
                else if (code == WorldLeaderMode.UPDATE_USEINFO)
                {
                    lab_num.text = "首领疲劳:" + Singleton<WorldLeaderMode>.Instance.bossInfo.remainTimes + "/" + Singleton<WorldLeaderMode>.Instance.bossInfo.maxTimes;
                    UpdateBtnState();
                    ShowBuyTips();
                }
 
            }else if( sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS )
            {
                UpdateBtnState();
                ShowBuyTips();
            }
            UpdateAddHHHD();
        }

        private void UpdateBtnState()
        {
            // Enabled when fatigue remains or the configured item is in the bag.
            btn_button.isEnabled = Singleton<WorldLeaderMode>.Instance.bossInfo.remainTimes > 0 ||  Singleton<GoodsMode>.Instance.getGoodsCountInBag(Singleton<WorldLeaderMode>.Instance.GetGoodsId()) != 0;
        }


        /// <summary>
        /// For each row, a zero or past downTime clears the text and removes the grey; otherwise it
        /// shows the time left and greys the row. IsGray is checked first so it is set only on a
        /// change. Example: downTime 1000 at timestamp 940 passes 60 seconds to GetTimeHhmmss.
        /// </summary>
        void UpdateBossTime()
        {
            for (int i = 0; i < list.Count; i++)
            {
                EvelCopyItem temItem = GetCopyItem(i);
                if (ServerTime.Instance.Timestamp > temItem.downTime || temItem.downTime == 0)
                {
                    temItem.lab_time.text = string.Empty;
                    if (temItem.spr_icon.IsGray)
                    {
                        temItem.spr_icon.IsGray = false;
                        temItem.spr_bg.IsGray = false;
                    }
                }
                else
                {
                    temItem.lab_time.text = TimeUtil.GetTimeHhmmss((int)(temItem.downTime - ServerTime.Instance.Timestamp));
                    if (!temItem.spr_icon.IsGray)
                    {
                        temItem.spr_icon.IsGray = true;
                        temItem.spr_bg.IsGray = true;
                    }
                }
            }
        }

        void UpdateInfo(bool restSV = true)
        {
            // Every pooled row is hidden first. GetCopyItem reactivates only the first list.Count
            // rows, so leftover rows stay hidden.
            foreach (var temItem in m_CopyItemList)
            {
                temItem.gameobject.SetActive(false);
            }

            if (restSV)
            {
                sv_._Reset_();
            }

            // Resetting to 0 makes the first row the selection when no row matches the rules
            // below.
            minIndex = 0;
            lab_num.text = "首领疲劳:" + Singleton<WorldLeaderMode>.Instance.bossInfo.remainTimes + "/" + Singleton<WorldLeaderMode>.Instance.bossInfo.maxTimes;
            ShowBuyTips();
            for (var i = 0; i < list.Count; i++)
            {
                var temObj = GetCopyItem(i);
                SysBossFight timeInfo = list[i];

                SysMapVo mapvo = BaseDataMgr.instance.GetDataById<SysMapVo>(timeInfo.map);
                SysMonsterVo sysvo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(timeInfo.monster);
                // Example: a level 85 monster gives the row object the name "10085".
                temObj.gameobject.name =(sysvo.lvl + 10000).ToString();
                // String concatenation adds a "1" to the icon id: icon 2003 becomes sprite
                // "20031".
                temObj.spr_icon.spriteName = sysvo.icon.ToString() + 1;
                // The name is white when the player's level reaches the monster's level and red
                // otherwise, using NGUI color tags.
                temObj.lab_name.text = (MeVo.instance.Level >= sysvo.lvl ? "[ffffff]" : "[DB0606]") + sysvo.name + "  " + sysvo.lvl + "级";
                temObj.lab_jieshu.text = timeInfo.rank_show[0] + "阶";
                temObj.bossID = (uint)sysvo.id;

                PBossSimple temBossInfo = Singleton<WorldLeaderMode>.Instance.bossInfo.bossInfo.Find((o) => { return o.bossId == timeInfo.monster; });
                temBossInfo = Singleton<WorldLeaderMode>.Instance.bossInfo.bossInfo.Find((o) => { return o.bossId == temObj.bossID; });
                // rebornTime of the server record with this monster id, or 0 when there is no
                // record. UpdateBossTime treats 0 as not respawning.
                temObj.downTime = temBossInfo != null ? temBossInfo.rebornTime : 0;

                // show_reward3 is indexed by job - 1 (job 2 reads element 1). With fewer than 3
                // entries the reward slot is hidden.
                if (timeInfo.show_reward3.Length < 3)
                {
                    temObj.go_item.SetActive(false);
                }
                else
                {
                    ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(temObj.go_item).initContainer();
                    itemContainer.setGoods(timeInfo.show_reward3[MeVo.instance.job - 1], 0,true);
                    itemContainer.updateGoodsSprite();
                }
                // Same grey and countdown logic as UpdateBossTime, so the rows are right before
                // the first tick.
                if (temObj.downTime > ServerTime.Instance.Timestamp)
                {
                    if (!temObj.spr_icon.IsGray)
                    {
                        temObj.spr_icon.IsGray = true;
                        temObj.spr_bg.IsGray = true;
                    }
                    temObj.lab_time.text = TimeUtil.GetTimeHhmmss((int)(temObj.downTime - ServerTime.Instance.Timestamp));
                }
                else
                {
                    if (temObj.spr_icon.IsGray)
                    {
                        temObj.spr_icon.IsGray = false;
                        temObj.spr_bg.IsGray = false;
                    }
                    temObj.lab_time.text = string.Empty;
                }

                // With a default id, the row for that monster is picked. Otherwise the last row
                // wins where the player meets the enter level and the boss has a record with
                // rebornTime 0. Example: the player qualifies for rows 0–2, row 2 is respawning
                // and rows 0 and 1 are alive, so minIndex ends at 1.
                if (defaultId != 0)
                {
                    if ((int)defaultId == sysvo.id)
                    {
                        minID = sysvo.id;
                        minIndex = i;
                    }
                }
                else if ((MeVo.instance.Level >= timeInfo.enter) && temBossInfo != null && temBossInfo.rebornTime == 0)
                {
                    minIndex = i;
                }

                // timeInfo is declared inside the loop, so each closure keeps its own entry.
                // Assigning with = replaces the handler on each rebuild instead of stacking
                // handlers.
                temObj.tog_item.onStateChange = (o) =>
                {
                    if (o)
                    {
                        m_curRandEvil = timeInfo;
                        UpdateMapInfo(timeInfo.map);
                    }
                };
            }

            m_CopyGrid.Reposition();
            // Selection is applied through vp_Timer with zero delay rather than inline. The toggle
            // handler then sets m_curRandEvil and calls UpdateMapInfo.
            vp_Timer.In(0, () =>
            {
                GetCopyItem(minIndex).tog_item.ForceSetValueTrue();
            });
            if (restSV && minIndex > 3)
            {
                // Example: cellHeight 100 and minIndex 5 move the view 2*100 + 23 above its
                // current local position.
                Vector3 pos = Vector3.up * m_CopyGrid.cellHeight * (minIndex - 3) + sv_.transform.localPosition + Vector3.up * 23;
                sv_._MoveTo(pos, 8);
            }
            // Without a model (first open, or after close), the selection and map info are applied
            // right away instead of waiting for the deferred toggle.
            if (m_Model == null)
            {
                 m_curRandEvil = list[minIndex];
                UpdateMapInfo(m_curRandEvil.map);
            }
            // Guards UpdateBossTime in Update, so no countdowns run before the rows exist.
            isInit = true;
        }

        private bool isInit = false;

        /// <summary>
        /// mapid is used only for the map name. The monster, stats and drops come from
        /// m_curRandEvil, so callers pass m_curRandEvil.map.
        /// </summary>
        private void UpdateMapInfo(uint mapid)
        {
            SysBossFight timeInfo = m_curRandEvil;
            sysCopy = BaseDataMgr.instance.GetDataById<SysMapVo>(mapid);
            SysMonsterVo sysvo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(timeInfo.monster);


            lab_map.text = sysCopy.name;
            lab_att.text = sysvo.att_p_max.ToString();
            lab_hp.text =  sysvo.hp.ToString();
            // The first show_reward id selects a drop entry; element [0] of each row in its
            // drop_list is the goods id shown.
            uint[][] dropid = BaseDataMgr.instance.GetDropVo(timeInfo.show_reward[0]).drop_list;

            // Fetches dropid.Length objects from the reward grid, and each is filled and activated
            // below.
            var rewardItemlist = VoUtils.GetGameObjList(m_RewardGrid, dropid.Length);
            for (int i = 0; i < dropid.Length; i++)
            {
                ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(rewardItemlist[i]).initContainer();
                item.gameObject.SetActive(true);
                item.setGoods(dropid[i][0], 0,true);
                item.updateGoodsSprite();
            }
            m_RewardGrid.Reposition();


            // Every selection change rebuilds the model.
            LoadMode();
        }



        /// <summary>
        /// Returns the pooled row or clones the template under the grid. The clone is appended at
        /// the end, so it lands at index only because callers count up from 0. The row is always
        /// activated.
        /// </summary>
        EvelCopyItem GetCopyItem(int index)
        {
            EvelCopyItem temItem;
            if (m_CopyItemList.Count > index)
            {
                temItem = m_CopyItemList[index];
            }
            else
            {
                temItem = new EvelCopyItem();
                temItem.gameobject = NGUITools.AddChild(m_CopyGrid.gameObject, m_CopyItemObj);
                m_CopyItemList.Add(temItem);
            }
            temItem.gameobject.SetActive(true);

            return temItem;
        }

        private void LoadMode()
        {
            // The old model is disposed first, so only one model hangs under m_ModePoint.
            DisposeMode();
            MonsterVo vo = new MonsterVo();
            vo.Type = 400;
            vo.monsterId = m_curRandEvil.monster;
            vo.Name = "monster";
            vo.CurHp = 100000;
            int model_raido = vo.SysMonsterVO.model_radio;
            m_Model = DisplayCreater.CreateMonster(vo);
            // Attached at the mode point's origin, with the entry's showsize and its towards value
            // cast to int.
            m_Model.AddToUINode(m_ModePoint.transform, Vector3.zero, m_curRandEvil.showsize, (int)m_curRandEvil.towards);
        }

        /// <summary>
        /// Safe to call when no model exists. Nulling the field is what UpdateInfo checks through
        /// m_Model == null.
        /// </summary>
        private void DisposeMode()
        {
            if (m_Model != null)
                m_Model.Dispose();
            m_Model = null;
        }


        public override void Update()
        {
            // Returns early while closed, so countdowns only run while the view is open.
            if (!IsOpened) { return; }
            if (Time.time - lastUpdateDownCountTime >= 1){
                lastUpdateDownCountTime = Time.time;
                if (isInit){
                    UpdateBossTime();
                }
                // nextRecoverTime is compared in seconds: server milliseconds are divided by 1000.
                // Example: 5000 - 4,940,000/1000 = 60 seconds shown; zero or less blanks the
                // label.
                long _remainTimeS = Singleton<WorldLeaderMode>.Instance.bossInfo.nextRecoverTime - ServerTime.GetMilliSecond() / 1000;
                if (_remainTimeS > 0){
                    lab_recoverCD.text = string.Format(LanguageManager.GetWord("WildLeaderView_RecoverCD"), TimeUtil.GetTimeHhmmss((int)_remainTimeS));
                }
                else{
                    lab_recoverCD.text = string.Empty;
                }


                
            }

            


        }

        
        /// <summary>
        /// Wrapper for one boss row. Setting gameobject looks up the row's child widgets by name,
        /// so it must be set before any field is read, as Init and GetCopyItem do.
        /// </summary>
        class EvelCopyItem
        {
            private GameObject m_GameObj;
            public UIToggle tog_item;
            public UISprite spr_icon;
            public UILabel lab_name;
            public UILabel lab_lvl;
            public UILabel lab_time;
            
            public UISprite spr_hl;
            public UISprite spr_bg;

            public GameObject go_item;
            public UILabel lab_jieshu;

            public uint bossID;
            /// <summary>
            /// Respawn time in the same seconds as ServerTime.Timestamp; 0 means no respawn is
            /// pending.
            /// </summary>
            public uint downTime;

            public GameObject gameobject
            {
                get { return m_GameObj; }
                set
                {
                    m_GameObj = value;
                    tog_item = NGUITools.FindInChild<UIToggle>(m_GameObj, null);
                    spr_icon = NGUITools.FindInChild<UISprite>(m_GameObj, "icon");
                    lab_name = NGUITools.FindInChild<UILabel>(m_GameObj, "lab_name");
                    lab_lvl = NGUITools.FindInChild<UILabel>(m_GameObj, "lab_lvl");
                    spr_bg = NGUITools.FindInChild<UISprite>(m_GameObj, "bg");
                    spr_hl = NGUITools.FindInChild<UISprite>(m_GameObj, "hightlight");
                    lab_time = NGUITools.FindInChild<UILabel>(m_GameObj, "time");
                    lab_jieshu = NGUITools.FindInChild<UILabel>(m_GameObj, "lab_jieshu");
                    go_item = NGUITools.FindChild(m_GameObj, "item");
                    // The icon atlas is switched to MonsterHeadAtlas when the row is bound, before
                    // UpdateInfo sets spriteName.
                    spr_icon.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
                }
            }
        }
    }

}
