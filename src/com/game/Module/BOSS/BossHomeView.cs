/*
 * Shows the boss home screen: floor toggles along the bottom, a list of the selected floor's
 * bosses with reborn countdowns and follow toggles, and a right panel with the chosen boss's
 * model, attack, HP and drop preview. On open it sends requests through BossHomeControl and reads
 * the group 2 SysBossFight rows to reveal the floors that have bosses. When BossHomeMode reports
 * UPDATE_BOSS_STATE, UpdateInfo rebuilds pooled list items for curLayer and selects a boss, and
 * OnUpLayer then sets the go buttons from VIP rights. Update refreshes countdown labels about once
 * a second. The go buttons change scene to the boss's map and walk the player to its coordinates.
 */
using System.Collections.Generic;
namespace Com.Game.Module.BOSS
{
    using Com.Game.Module.Manager;
    using com.game.module.SystemData;
    using com.game.module.test;
    using com.game.utils;
    using Com.Game.Module.Waiting;
    using PCustomDataType;
    using Proto;
    using UnityEngine;

    internal class BossHomeView : BaseView<BossHomeView>
    {
        #region /// <Private Var> UI组件声明
        private UIGrid m_CopyGrid;

        private UIGrid m_RewardGrid;
        private GameObject m_CopyItemObj;
        private GameObject m_RewardItemObj;
        /// <summary>
        /// Pooled list entries. Entry 0 wraps the template "item" object itself. Later entries are
        /// clones made by GetCopyItem and are hidden rather than removed.
        /// </summary>
        private List<EvelCopyItem> m_CopyItemList;
        /// <summary>
        /// Reward slots: the eight children named "0" to "7", plus clones added when a drop list is
        /// longer.
        /// </summary>
        private List<ItemContainer> m_RewIClist;
        private GameObject m_RewItemObj;

        private UILabel lab_num;

        private UILabel lab_attr;
        private UILabel lab_hp;

        private Button btn_button;
        private Button btn_log;
        private Button btn_paygo;

        /// <summary>
        /// Lowest monster id on the current floor and its list position, reset to these start
        /// values before each scan in UpdateInfo.
        /// </summary>
        private int minID = 1000000;
        private int minIndex = 0;
        /// <summary>
        /// curLayer is the floor on display, 1-based like SysBossFight.floor. lastLayer holds the
        /// floor of the previous UpdateInfo call so that a floor switch can be detected.
        /// </summary>
        int curLayer = 1;
        int lastLayer = 1;


        private GameObject m_ModePoint;

        private com.u3d.bases.display.character.MonsterDisplay m_Model;

        ItemAsynCreater bossList;
        List<UIToggle> layerList;
        private UILabel lab_desc;
        /// <summary>
        /// Time.time of the last countdown refresh. Starting at -1 makes the first Update refresh
        /// at once.
        /// </summary>
        float lastUpdateDownCountTime = -1;
        #endregion
        /// <summary>
        /// Config rows with group == 2, loaded on open or lazily in UpdateInfo.
        /// </summary>
        List<com.game.data.SysBossFight> bossVOList;
        /// <summary>
        /// Loaded once on the first OnUpLayer call that gets past its early return.
        /// </summary>
        List<com.game.data.SysVipDroitVo> droitList;
        /// <summary>
        /// Boss currently selected. OnGo, OnGoCallBack, LoadMode and UpdateMapInfo all read it, so
        /// it must be set before any of them runs.
        /// </summary>
        com.game.data.SysBossFight m_curRandEvil;
        /// <summary>
        /// Map row of the selected boss, set in UpdateMapInfo. OnGo compares its lvl with the
        /// player's level.
        /// </summary>
        com.game.data.SysMapVo sysCopy;

        /// <summary>
        /// 层级
        /// </summary>
        public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }
        public override bool isDestroy { get { return false; } }

        /// <summary>
        /// 初始化
        /// </summary>
        protected override void Init()
        {
            m_ModePoint = FindChild("right/modexpoint");
            m_RewIClist = new List<ItemContainer>();
           
            m_RewardGrid = FindInChild<UIGrid>("right/rewardlist/grid");
            // After each reposition, the reward scroll view's position is reset.
            m_RewardGrid.onReposition = FindInChild<UIScrollView>("right/rewardlist").ResetPosition;
            lab_hp = FindInChild<UILabel>("hp");
            lab_attr = FindInChild<UILabel>("att");
            // Expects children named "0" to "7" under the grid. m_RewardItemObj ends on "7", which
            // UpdateMapInfo clones when it needs extra slots.
            for (int i = 0; i < 8; i++)
            {
                m_RewardItemObj = NGUITools.FindChild(m_RewardGrid.gameObject, i.ToString());
                m_RewIClist.Add(NGUITools.AddMissingComponent<ItemContainer>(m_RewardItemObj).initContainer());
            }

       
            m_CopyItemList = new List<EvelCopyItem>();
            m_CopyGrid = FindInChild<UIGrid>("left/ScrolView/grid");
            m_CopyItemObj = NGUITools.FindChild(m_CopyGrid.gameObject, "item");

            // The template itself becomes list item 0, so it is shown and reused rather than kept
            // hidden.
            var copyItem = new EvelCopyItem();
            copyItem.gameobject = m_CopyItemObj;
            m_CopyItemList.Add(copyItem);




            lab_num = FindInChild<UILabel>("right/lab_num");
            btn_button = FindInChild<Button>("right/btn_button");
            btn_log = FindInChild<Button>("right/btn_log");
            FindInChild<Button>("right/btn_killLog").onClick = (o) =>
            {
                Singleton<DungeonBossView>.Instance.OpenKillLog(Singleton<BossHomeMode>.Instance.logList);
            };
            // The free and paid buttons share OnGo(bool). Only the paid path asks for
            // confirmation.
            btn_button.onClick = (o) =>
            {
                OnGo(false);
            };
            btn_paygo = FindInChild<Button>("right/btn_paygo");
            btn_paygo.onClick = (o) =>
            {
                OnGo(true);
            };

            layerList = new List<UIToggle>();
            var grid = FindChild("bottom/ScrolView/grid");
            lab_desc = FindInChild<UILabel>("right/desc");
            // One toggle per floor, with floor number i + 1 copied into a local so that each
            // closure keeps its own value. All toggles start hidden, and HandleAfterOpenView shows
            // the floors that have bosses.
            for (int i = 0; i < grid.transform.childCount; i++)
            {
                var tr = grid.transform.GetChild(i);
                var togtemp = tr.gameObject.GetComponent<UIToggle>();
                layerList.Add(togtemp);
                int layer = i + 1;
                togtemp.onStateChange = (s) =>
                {
                    // Only the toggle that turns on triggers a floor change. The one turning off
                    // is ignored.
                    if (s)
                        OnUpLayer(layer);
                };
                togtemp.SetActive(false);
            }
        }

        private void OnGo(bool isPay)
        {
            // The level check runs before any confirmation. A player below the map's lvl gets a
            // message and nothing else happens.
            if (com.game.vo.MeVo.instance.Level < sysCopy.lvl)
            {
                com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("WildBossNewView_500"));
                return;
            }
            // The confirm text is formatted with diam[0] of price row 4917, and the scene change
            // runs only from the OK callback.
            if (isPay)
                com.game.Public.Confirm.ConfirmMgr.Instance.ShowOkCancelAlert2(string.Format(LanguageManager.GetWord("BossHomeView_200"), com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysPriceVo>(4917).diam[0]), "BOSS_HOME_GO", () => { OnGo(); });
            else
                OnGo();
        }

        private void OnGo()
        {
            // Starts the scene change to the boss map with OnGoCallBack as its callback, then
            // closes DungeonBossView.
            Singleton<com.game.module.map.MapMode>.Instance.changeScene(m_curRandEvil.map, false, 0f, 0f, 0, OnGoCallBack);
            Singleton<DungeonBossView>.Instance.CloseView();
        }

        void OnGoCallBack()
        {
            if (com.game.AppMap.Instance.me != null)
            {
                // Config coordinates are scaled by 0.2, e.g. (100, 50) becomes (20, 10). The move
                // is skipped when there is no player object.
                com.game.AppMap.Instance.me.MoveByPoint(new Vector3(
                    m_curRandEvil.coordinate[0] * 0.2f,
                    m_curRandEvil.coordinate[1] * 0.2f
                    ));
            }
        }

        public override void RegisterUpdateHandler()
        {
            // Must be paired with CancelUpdateHandler, or the handler stays attached to
            // BossHomeMode's event.
            Singleton<BossHomeMode>.Instance.dataUpdated += DataUpdatedHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<BossHomeMode>.Instance.dataUpdated -= DataUpdatedHandle;
        }

        /// <summary>
        /// 清理缓存
        /// </summary>
        public override void Clear()
        {
            // Disposes the 3D model before the base clearing.
            DisposeMode();
            base.Clear();
        }

        /// <summary>
        /// 当界面被打开后的处理
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            // Sends the requests; their results come back later through BossHomeMode and
            // DataUpdatedHandle.
            Singleton<BossHomeControl>.Instance.RequestBossStates(0);  // 请求boss状态
            Singleton<BossHomeControl>.Instance.Request_133_2();
            Singleton<BossHomeControl>.Instance.Request_133_3();
            // Floors index layerList as floor - 1, so every group 2 floor must be within the
            // number of toggles under the bottom grid.
            bossVOList = com.game.manager.BaseDataMgr.instance.GetDataListByType<com.game.data.SysBossFight>().FindAll((w) => w.group == 2);
            for (int i = 0; i < bossVOList.Count; i++)
                layerList[(int)bossVOList[i].floor - 1].SetActive(true);
        }

        #region DataUpdate
        public void DataUpdatedHandle(object sender, int code)
        {
            // The waiting view closes for any sender and any code.
            Singleton<WaitingView>.Instance.CloseView();
            if (sender == Singleton<BossHomeMode>.Instance)
                if (code == BossHomeMode.UPDATE_BOSS_STATE)
                {
                    UpdateInfo();
                    // Reapplies the current boss's floor. OnUpLayer sets curLayer, calls
                    // UpdateInfo again and refreshes the VIP buttons.
                    OnUpLayer((int)m_curRandEvil.floor);
                }
        }

        /// <summary>
        /// 更新boss刷新时间
        /// </summary>
        private void UpdateBossTime()
        {
            int index = 0;

            // Walks the floor's bosses in the same order as UpdateInfo, so index matches each
            // boss's pooled item.
            for (int i = 0; i < bossVOList.Count; i++)
            {
                var bvo = bossVOList[i];
                if (bvo.floor != curLayer)
                    continue;
                var item = GetCopyItem(index++);

                // Past or unset reborn times keep their label. For example, downTime 1000 at
                // timestamp 940 shows 60 seconds formatted by GetTimeHhmmss.
                if (ServerTime.Instance.Timestamp > item.downTime || item.downTime == 0)
                    continue;
                item.lab_time.text = TimeUtil.GetTimeHhmmss((int)(item.downTime - ServerTime.Instance.Timestamp));
                
                // At the exact reborn second the item switches to the available look.
                if (item.downTime == ServerTime.Instance.Timestamp)
                {
                    item.spr_bg.spriteName = "mx_diban_2";
                    item.spr_hl.spriteName = "mx_diban_1";
                    item.spr_icon.IsGray = false;
                }
            }
        }

        /// <summary>
        /// 更新boss数据
        /// </summary>
        private void UpdateInfo()
        {
            // Loaded here in case an update arrives before HandleAfterOpenView has filled the
            // list.
            if (bossVOList == null) bossVOList = com.game.manager.BaseDataMgr.instance.GetDataListByType<com.game.data.SysBossFight>().FindAll((w) => w.group == 2);
            // Nothing is redrawn until bossInfo has at least as many entries as there are
            // configured bosses.
            if (Singleton<BossHomeMode>.Instance.bossInfo.Count < bossVOList.Count) return;
            // Hides every pooled item. GetCopyItem reactivates only those used for this floor.
            foreach (EvelCopyItem item in m_CopyItemList)
                item.gameobject.SetActive(false);
            minID = 1000000;
            minIndex = 0;
            // Starts at -1 so that the first boss on the floor gets index 0.
            int count = -1;
            EvelCopyItem firstItem = null;
            for (int i = 0; i < bossVOList.Count; i++)
            {
                var bossvo = bossVOList[i];
                if (bossvo.floor != curLayer)
                    continue;

                count++;
                EvelCopyItem temObj = GetCopyItem(count);
                if (firstItem == null)
                    firstItem = temObj;
                com.game.data.SysMapVo mapvo = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysMapVo>(bossvo.map);
                com.game.data.SysMonsterVo sysMonster = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysMonsterVo>(bossvo.monster);
                // For example, monster ids 3005, 3002 and 3009 give minID 3002 and minIndex 1.
                if (minID > sysMonster.id)
                {
                    minID = sysMonster.id;
                    minIndex = count;
                }
                temObj.gameobject.name = count + "";
                // Appends "1" as text, e.g. icon 2001 gives sprite "20011".
                temObj.spr_icon.spriteName = sysMonster.icon.ToString() + 1;
                // id is 0 while the follow toggle is set, so OnStateChange returns without sending
                // a focus request for this change.
                temObj.id = 0;
                // Assumes bossInfo has an entry for this monster.
                temObj.tog_follow.value = Singleton<BossHomeMode>.Instance.bossInfo.Find(o => o.bossId == bossvo.monster).focus == 1;
                // The follow handler is attached through vp_Timer.In(0) rather than at once. By
                // the time it runs, id holds the real monster id again.
                vp_Timer.In(0, () =>
                {
                    temObj.tog_follow.onStateChange = temObj.OnStateChange;
                });
                temObj.id = bossvo.monster;
                // The background name carries an NGUI colour tag, and the highlight name is plain.
                temObj.lab_bgName.text = "[62432b]" + bossvo.name + "  " + sysMonster.lvl + "级";
                temObj.lab_hlName.text = bossvo.name + "  " + sysMonster.lvl + "级";
                // A reborn time later than now means the boss is still dead and counting down.
                temObj.downTime = Singleton<BossHomeMode>.Instance.bossInfo.Find(vo => vo.bossId == bossvo.monster).rebornTime;
                if (temObj.downTime > ServerTime.Instance.Timestamp)
                    temObj.lab_time.text = TimeUtil.GetTimeHhmmss((int)(temObj.downTime - ServerTime.Instance.Timestamp));
                else
                    temObj.lab_time.text = string.Empty;
                // The >= test means that at exactly the reborn second the item stays grey while
                // its time label is empty.
                if (temObj.downTime >= ServerTime.Instance.Timestamp)
                {
                    temObj.spr_bg.spriteName = "mx_diban_3";
                    temObj.spr_hl.spriteName = "mx_diban_3";
                    temObj.spr_icon.IsGray = true;
                }
                else
                {
                    temObj.spr_bg.spriteName = "mx_diban_2";
                    temObj.spr_hl.spriteName = "mx_diban_1";
                    temObj.spr_icon.IsGray = false;

                }
                // Selecting an item makes its boss current and rebuilds the drop preview and
                // model. The handler is replaced on every call, so a pooled item always points at
                // its latest boss.
                temObj.tog_item.onStateChange = o =>
                {
                    if (o)
                    {
                        m_curRandEvil = bossvo;
                        UpdateMapInfo(bossvo.map);
                        LoadMode();
                    }
                    
                };
            }
            m_CopyGrid.Reposition();
           
            // Selects the lowest-id boss. Through tog_item's handler this can set m_curRandEvil
            // and load its model.
            GetCopyItem(minIndex).tog_item.value = true;
            // With no model yet, the current boss is set directly from minID so that LoadMode
            // below has a boss.
            if(m_Model == null)
            {
                m_curRandEvil = bossVOList.Find(o => o.monster == minID);
                UpdateMapInfo(m_curRandEvil.map);
            }
            // On a floor change, the first item's toggle is cleared and set again, with
            // optionCanBeNone allowed only while clearing. The selection therefore ends on the
            // floor's first boss rather than the lowest-id one.
            if (lastLayer != curLayer && firstItem != null)
            {
                firstItem.tog_item.optionCanBeNone = true;
                firstItem.tog_item.value = false;
                firstItem.tog_item.optionCanBeNone = false;
                firstItem.tog_item.value = true;

            }
            lastLayer = curLayer;
            // Rebuilds the model for m_curRandEvil, even if a toggle handler has just done so.
            LoadMode();
        }


        void OnUpLayer(int layer)
        {
            // Floor toggles do nothing until boss data has arrived.
            if (Singleton<BossHomeMode>.Instance.bossInfo.Count == 0)
                return;
            curLayer = layer;
            UpdateInfo();
            var vipdroit = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysVipDroitVo>(com.game.vo.MeVo.instance.vip, 4);
            // haspower is true when the player's type 4 VIP row is missing or its value is below
            // the floor, e.g. value 3 on floor 4. In that case only the paid button shows.
            var haspower = vipdroit == null || int.Parse(vipdroit.value) < layer;
            if (droitList == null) droitList = com.game.manager.BaseDataMgr.instance.GetDataListByType<com.game.data.SysVipDroitVo>();
            // The VIP row whose type 4 value equals this floor supplies the VIP level shown on the
            // paid button and in the description.
            var sdr = droitList.Find(o => o.type == 4 && int.Parse(o.value) == layer);
            if (haspower)
            {
                btn_paygo.SetActive(true);
                btn_paygo.label.text = (sdr != null ? ("VIP" + sdr.vip) : string.Empty) + "立即前往";
            }
            else
            {
                btn_paygo.SetActive(false);
            }
            // Fills in that VIP level (or empty) and the floor as a Chinese numeral.
            lab_desc.text = string.Format(LanguageManager.GetWord("BossHomeView_400"), sdr != null ? sdr.vip.ToString() : string.Empty, VoUtils.GetChineseNum(layer));
            btn_button.SetActive(!haspower);
        }

        void UpdateMapInfo(uint mapid)
        {
            // The drop list comes from m_curRandEvil, not from mapid, so callers set the current
            // boss first.
            var vo = m_curRandEvil;
            sysCopy = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysMapVo>(mapid);
            foreach (var ic in m_RewIClist)
                ic.gameObject.SetActive(false);
            // Only the first show_reward id is used. The first element of each drop_list row is
            // passed to setGoods.
            var droplist = com.game.manager.BaseDataMgr.instance.GetDropVo(vo.show_reward[0]).drop_list;
            for (int i = 0; i < droplist.Length; i++)
            {
                ItemContainer ic;
                // Reuses existing slots and clones the template for extra ones. Slots beyond the
                // list stay hidden.
                if (i < m_RewIClist.Count)
                    ic = m_RewIClist[i];
                else
                {
                    ic = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.AddChild(m_RewardGrid.gameObject, m_RewardItemObj)).initContainer();
                    m_RewIClist.Add(ic);
                }
                ic.gameObject.SetActive(true);
                ic.setGoods(droplist[i][0], 0, true);
             
                ic.updateGoodsSprite();
            }
            m_RewardGrid.Reposition();
            UpdateFieldBossState();
        }


        #endregion

        #region /// <Private Fun> by子物体索引 获取副本Item
        /// <summary>
        /// int index - 该item的索引.
        /// </summary>
        private EvelCopyItem GetCopyItem(int index)
        {
            EvelCopyItem itemCopy;
            // Clones the template when the pool is short. Every item returned is active.
            if (m_CopyItemList.Count > index)
            {
                itemCopy = m_CopyItemList[index];
            }
            else
            {
                itemCopy = new EvelCopyItem();
                itemCopy.gameobject = NGUITools.AddChild(m_CopyGrid.gameObject, m_CopyItemObj);
                m_CopyItemList.Add(itemCopy);
            }
            itemCopy.gameobject.SetActive(true);
            return itemCopy;
        }

        private void LoadMode()
        {
            // Labels come from the monster row. The previous model is disposed before the new one
            // is created, so only one exists at a time.
            var smi = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysMonsterVo>(m_curRandEvil.monster);
            lab_attr.text = smi.att_p_max.ToString();
            lab_hp.text = smi.hp.ToString();
            DisposeMode();
            // A MonsterVo for display only, built for the selected monster.
            var playerVo = new com.game.vo.MonsterVo();
            playerVo.Type = 400;
            playerVo.monsterId = m_curRandEvil.monster;
            playerVo.Name = "monster";
            playerVo.CurHp = 100000;
            // The UI scale is 80 * model_radio * 0.01, e.g. 150 gives 120.
            int scale = playerVo.SysMonsterVO.model_radio;
            m_Model = com.u3d.bases.display.character.DisplayCreater.CreateMonster(playerVo, false);
            m_Model.AddToUINode(m_ModePoint.transform, Vector3.zero, 80 * scale * 0.01f, 180, -1, null, 345, 0);

        }
        private void DisposeMode()
        {
            if (m_Model != null)
                m_Model.Dispose();
            // Nulled after disposal, so UpdateInfo's m_Model == null check means that no model is
            // shown.
            m_Model = null;
        }
        #endregion

        public override void Update()
        {
            if (!IsOpened)
                return;
            // Limits countdown refreshes to once per second of Time.time.
            if (Time.time - lastUpdateDownCountTime >= 1)
            {
                lastUpdateDownCountTime = Time.time;
                UpdateBossTime();
            }
        }

        void UpdateFieldBossState()
        {
            for (int i = 0; i < m_CopyItemList.Count; i++)
            {
                var item = m_CopyItemList[i];
            }
        }

        #region /// <Private Class>副本item类
        /// <summary>
        /// One boss list entry. Assigning gameobject looks up its widgets, so the object needs
        /// children named lab_time, background, hightlight, icon and follow.
        /// </summary>
        private class EvelCopyItem
        {
            private GameObject m_GameObj;
            public UIToggle tog_item;
            public UIToggle tog_follow;
            public UILabel lab_time;
            public UILabel lab_bgName;
            public UILabel lab_hlName;
            public UISprite spr_icon;
            public UISprite spr_order;
            public UISprite spr_hl;
            public UISprite spr_bg;
            /// <summary>
            /// downTime is the server reborn timestamp. id is the monster id, and 0 while
            /// UpdateInfo fills the item.
            /// </summary>
            public uint downTime;
            public uint id;
            bool isinit = false;
            public GameObject gameobject
            {
                get { return m_GameObj; }
                set
                {
                    m_GameObj = value;
                    lab_time = NGUITools.FindInChild<UILabel>(m_GameObj, "lab_time");
                    lab_bgName = NGUITools.FindInChild<UILabel>(m_GameObj, "background/lab_name");
                    lab_hlName = NGUITools.FindInChild<UILabel>(m_GameObj, "hightlight/lab_name");
                    spr_bg = NGUITools.FindInChild<UISprite>(m_GameObj, "background");
                    spr_hl = NGUITools.FindInChild<UISprite>(m_GameObj, "hightlight");
                    tog_item = NGUITools.FindInChild<UIToggle>(m_GameObj, null);
                    spr_icon = NGUITools.FindInChild<UISprite>(m_GameObj, "icon");

                    tog_follow = NGUITools.FindInChild<UIToggle>(m_GameObj, "follow");
                    // Icons come from MonsterHeadAtlas, matching the sprite names built in
                    // UpdateInfo.
                    spr_icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
                    isinit = true;
                }
            }

            public void OnStateChange(bool b)
            {
                // An id of 0 means the toggle was changed while UpdateInfo filled the item.
                if (id == 0)
                    return;
                // Sends 1 when followed and 0 when not. BossHomeMode.UpdateFollow writes a 133_4
                // message's opType into focus.
                Singleton<BossHomeControl>.Instance.Request_133_4(id, b ? (byte)1 : (byte)0);
            }
        }
        #endregion
    }
}
