/*
 * Hosts six boss sub-panels (VIP, wild, blood, dark, zork door, guild) behind one set of tabs,
 * plus a popup list for boss drop and kill logs. Init hands each sub-view singleton its child node
 * from this prefab and routes every tab to onFunChange. OpenView stores a guide id and an optional
 * parameter, and opens only if that id passes the unlock check. HandleAfterOpenView then requests
 * fresh data, hides locked tabs, selects a tab from the guide id and refreshes each tab's tip dot.
 * Model data events keep the tip dots current, and closing the window closes every sub-view.
 */
using Com.Game.Module.Guild.GuildBoss;
using com.game.Public.Message;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.module.WorldLeader;
using com.game.Public.Confirm;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Chat;
using Com.Game.Module.Core;
using Com.Game.Module.Dungeon;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;
using PCustomDataType;

namespace Com.Game.Module.BOSS
{
    class DungeonBossView : BaseView<DungeonBossView>
    {
        /// <summary>
        /// Indexed by the integer log type in OpenLog to label each log row; it has nine entries,
        /// so a type of 9 or more would index past the end.
        /// </summary>
        private string[] copyName = new string[] { "0", "野外首领", "2", "3", "深渊魔窟", "玛雅神殿", "魔域之门", "家族BOSS", "VIP BOSS" };
        private UIToggle tag_vipBoss;
        private UIToggle tag_WildBoss;
        private UIToggle tag_BloodBoss;
        private UIToggle tag_zorkDoor;
        private UIToggle tag_darkBoss;
        private UIToggle tag_guildBoss;
        private UILabel lab_title;

        private GameObject log;
        private UIGrid gri_log;
        private GameObject go_logItem;
        private Button btn_log;
        private GameObject go_diban;
        /// <summary>
        /// Last tab whose unlock check passed; it is re-selected when the player picks a locked
        /// tab, so the selection never rests on a locked tab.
        /// </summary>
        private UIToggle tog_last;
        private UIToggle curLeftToggle;

        override public string url
        {
            get
            {
                return "UI/Boss/DungeonBossView.assetbundle";
            }
        }

        public override bool IsHideMainView
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        override public bool isDestroy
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
                return 296;
            }
        }

        public override ShowTweenType isShowTween
        {
            get
            {
                return ShowTweenType.NORMAL;
            }
        }


        override protected void Init()
        {

            go_diban = FindChild("diban/go_diban");

            //- btn
            Button btn_close = this.FindInChild<Button>("btn_close");
            btn_close.onClick = (o) =>
            {
                CloseView();
            };

            lab_title = this.FindInChild<UILabel>("title_bg/title");

            //-log
            log = FindChild("log");
            Button bcloe = this.FindInChild<Button>("log/btn_close");
            bcloe.onClick = (o) =>
            {
                log.SetActive(false);
            };

            // The template row is itself named "0", so OpenLog and OpenKillLog reuse it as row 0
            // when they look children up by index name.
            go_logItem = FindChild("log/scrollview/scrollView/grid/0");
            gri_log = FindInChild<UIGrid>("log/scrollview/scrollView/grid");
            UIScrollView scr_logview = FindInChild<UIScrollView>("log/scrollview/scrollView");
            // After the rows are rebuilt and repositioned, the scroll view is reset so the list
            // starts from its top.
            gri_log.onReposition = scr_logview.ResetPosition;
            //- function
            tag_vipBoss = this.FindInChild<UIToggle>("function/vipBoss");
            tag_WildBoss = this.FindInChild<UIToggle>("function/wildBoss");
            tag_BloodBoss = this.FindInChild<UIToggle>("function/BloodBoss");
            tag_darkBoss = this.FindInChild<UIToggle>("function/DarkBoss");
            tag_zorkDoor = this.FindInChild<UIToggle>("function/ZorkDoor");
            tag_guildBoss = this.FindInChild<UIToggle>("function/GuildBoss");

            //- right
            btn_log = FindInChild<Button>("btn_log");
            btn_log.onClick = (o) =>
            {
                OpenLog(Singleton<BossRemindMode>.Instance.logList);
            };

            // All six tabs share one handler, which tells them apart through UIToggle.current and
            // acts only when a tab turns on.
            tag_vipBoss.onStateChange = tag_WildBoss.onStateChange =  tag_BloodBoss.onStateChange = tag_zorkDoor.onStateChange = tag_guildBoss.onStateChange = tag_darkBoss.onStateChange = onFunChange;

            // Each sub-view singleton gets its node inside this prefab here, before any tab
            // handler opens or closes those sub-views.
            Singleton<GuildBossView>.Instance.gameObject = FindChild("GuildBossView");
            Singleton<WorldLeaderView>.Instance.gameObject = FindChild("wild");
            Singleton<VIPBossView>.Instance.gameObject = FindChild("VipBoss");
            Singleton<BloodBossView>.Instance.gameObject = FindChild("BloodBossView");
            Singleton<DarkBossView>.Instance.gameObject = FindChild("DarkBossView");
            Singleton<ZorkDoorBossView>.Instance.gameObject = FindChild("ZorkDoorView");
        }

        /// <summary>
        /// Hides the wild, dark, zork door and guild tabs while their function is still locked; the
        /// VIP and blood tabs are not hidden here. Repositioning the grid closes the gaps left by
        /// hidden tabs.
        /// </summary>
        private void UpdateFunTab()
        {
            tag_WildBoss.SetActive(OpenLevelLimitManager.CheckOpenState((int)FUNCTION_OPEN.WORK_LEADER, false));
            tag_darkBoss.SetActive(OpenLevelLimitManager.CheckOpenState((int)FUNCTION_OPEN.DARK_FIGHT, false));
            tag_zorkDoor.SetActive(OpenLevelLimitManager.CheckOpenState((int)FUNCTION_OPEN.ZORK_BOSS, false));
            tag_guildBoss.SetActive(OpenLevelLimitManager.CheckOpenState((int)FUNCTION_OPEN.GUILD_BOSS, false));

            this.FindInChild<UIGrid>("function").Reposition();
        }       

        /// <summary>
        /// For the tab being switched on, the handler runs the tab's unlock check and then either
        /// applies the tab or restores tog_last. Applying a tab stores it as tog_last, sets the
        /// title, opens the matching sub-view and closes the other five. The backdrop go_diban is
        /// hidden for the VIP and zork door tabs and shown for the others. The dark and zork door
        /// tabs skip the unlock check.
        /// </summary>
        private void onFunChange(bool t)
        {
            if (t)
            {
                if (UIToggle.current == tag_vipBoss)
                {
                    // Id 517 is the same id that HandleAfterOpenView maps to this VIP tab.
                    if (OpenLevelLimitManager.CheckOpenState(517, true))
                    {
                        tog_last = UIToggle.current;

                        lab_title.text = LanguageManager.GetWord("DungeonBossView_100");
                        Singleton<DarkBossView>.Instance.CloseView();
                        Singleton<VIPBossView>.Instance.OpenView();
                        Singleton<WorldLeaderView>.Instance.CloseView();
                        Singleton<BloodBossView>.Instance.CloseView();
                        Singleton<ZorkDoorBossView>.Instance.CloseView();
                        Singleton<GuildBossView>.Instance.CloseView();
                        go_diban.SetActive_EX(false);
                    }
                    else
                    {
                        // Puts the selection back on the previous tab, so the locked tab does not
                        // stay selected.
                        tog_last.ForceSetValueTrue();
                    }
                }
                else if (UIToggle.current == tag_WildBoss)
                {
                    if (OpenLevelLimitManager.CheckOpenState(Singleton<WorldLeaderView>.Instance.panelID, true))
                    {
                        tog_last = UIToggle.current;

                        lab_title.text = LanguageManager.GetWord("DungeonBossView_200");
                        Singleton<WorldLeaderView>.Instance.OpenView();
                        Singleton<VIPBossView>.Instance.CloseView();
                        Singleton<DarkBossView>.Instance.CloseView();
                        Singleton<BloodBossView>.Instance.CloseView();
                        Singleton<ZorkDoorBossView>.Instance.CloseView();
                        Singleton<GuildBossView>.Instance.CloseView();
                        go_diban.SetActive_EX(true);
                    }
                    else
                    {
                        tog_last.ForceSetValueTrue();
                    }
                }
                else if (UIToggle.current == tag_BloodBoss)
                {
                    if (OpenLevelLimitManager.CheckOpenState((int)FUNCTION_OPEN.BLOOD_BOSS, true))
                    {
                        tog_last = UIToggle.current;

                        UILabel label = lab_title;
                        string word = lab_title.text = LanguageManager.GetWord("BloodBossViewTitle_100");
                        label.text = word;
                        Singleton<WorldLeaderView>.Instance.CloseView();
                        Singleton<VIPBossView>.Instance.CloseView();
                        Singleton<BloodBossView>.Instance.OpenView();
                        Singleton<DarkBossView>.Instance.CloseView();
                        Singleton<ZorkDoorBossView>.Instance.CloseView();
                        // Opening the blood tab also marks it as clicked in BloodBossModel.
                        Singleton<BloodBossModel>.Instance.SetClicked();
                        Singleton<GuildBossView>.Instance.CloseView();
                        go_diban.SetActive_EX(true);
                    }
                    else
                    {
                        // Skips the re-select when no tab has passed a check yet.
                        if (tog_last != null)
                        {
                            tog_last.ForceSetValueTrue();
                        }
                    }

                }
                else if (UIToggle.current == tag_darkBoss)
                {

                    tog_last = UIToggle.current;
                    lab_title.text = "玛雅神殿";
                    Singleton<WorldLeaderView>.Instance.CloseView();
                    Singleton<VIPBossView>.Instance.CloseView();
                    Singleton<BloodBossView>.Instance.CloseView();
                    Singleton<ZorkDoorBossView>.Instance.CloseView();
                    Singleton<DarkBossView>.Instance.OpenView(1, 0);
                    Singleton<GuildBossView>.Instance.CloseView();
                    go_diban.SetActive_EX(true);
                    // otherParam comes from OpenView and is parsed as the target id. It stays 0
                    // when the parameter is absent or does not parse. Example: OpenView(497,
                    // "1234") opens this tab and then calls DarkBossView.OpenView(1, 1234).
                    ulong targetId = 0;
                    if (otherParam != null)
                    {
                        ulong.TryParse(otherParam.ToString(), out targetId);
                    }
                    Singleton<DarkBossView>.Instance.OpenView(1, targetId);
                    // Cleared after use, so later switches back to this tab open with target 0.
                    otherParam = null;
                }
                else if (UIToggle.current == tag_zorkDoor)
                {

                    tog_last = UIToggle.current;
                    lab_title.text = "魔域之门";
                    Singleton<WorldLeaderView>.Instance.CloseView();
                    Singleton<VIPBossView>.Instance.CloseView();
                    Singleton<BloodBossView>.Instance.CloseView();
                    Singleton<DarkBossView>.Instance.CloseView();
                    Singleton<ZorkDoorBossView>.Instance.OpenView();
                    Singleton<GuildBossView>.Instance.CloseView();
                    go_diban.SetActive_EX(false);
                }
                else if (UIToggle.current == tag_guildBoss)
                {
                    if (OpenLevelLimitManager.CheckOpenState(Singleton<GuildBossView>.Instance.panelID, true))
                    {
                        tog_last = UIToggle.current;

                        lab_title.text = "家族Boss";
                        Singleton<WorldLeaderView>.Instance.CloseView();
                        Singleton<VIPBossView>.Instance.CloseView();
                        Singleton<DarkBossView>.Instance.CloseView();
                        Singleton<BloodBossView>.Instance.CloseView();
                        Singleton<ZorkDoorBossView>.Instance.CloseView();
                        Singleton<GuildBossView>.Instance.OpenView();
                        go_diban.SetActive_EX(true);
                    }
                    else
                    {
                        tog_last.ForceSetValueTrue();
                    }
                }
            }
        }

        /// <summary>
        /// Fills the log popup from the boss remind log. Rows are reused by their name, which is
        /// their index, and the loop runs up to whichever is larger: the entry count or the
        /// existing row count. Missing rows are cloned from the template, and rows beyond the entry
        /// count are hidden. Example: 3 entries and 5 existing rows leave rows 0 to 2 filled and
        /// rows 3 and 4 hidden.
        /// </summary>
        public void OpenLog(List<PBossLog> logList)
        {
            log.SetActive(true);
            // The template is row 0, so it is shown only when there is at least one entry.
            go_logItem.SetActive(logList.Count > 0);
            for (int i = 0; i < logList.Count || i < gri_log.transform.childCount; i++)
            {
                GameObject go = gri_log.FindChild(i + "");
                if (go == null)
                {
                    go = NGUITools.AddChild(gri_log.gameObject, go_logItem);
                    go.name = i + "";
                }
                if (i >= logList.Count)
                {
                    go.SetActive(false);
                }
                else
                {
                    go.SetActive(true);
                    List<SysBossFight> list = BaseDataMgr.instance.GetDataListByType<SysBossFight>().FindAll(o => o.map == logList[i].mapId);

                    SysBossFight vo = null;
                    if (list.Count > 0)
                    {
                        vo = list[0];
                    }
                    SysMapVo mapVo = vo != null ? BaseDataMgr.instance.GetMapVo(vo.map) : null;

                    SysMonsterVo monsterVo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(logList[i].bossId);



                    string name = string.Empty;
                    // Item and equipment drops become an NGUI [url=...] link handled by the chat
                    // view's ContentOnClick, and [-] closes the quality colour. For the YuLing
                    // branch the desc label shows the name without a link.
                    if (GoodsConst.IsBaseGoods(logList[i].goodsId))
                    {
                        SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(logList[i].goodsId);
                        name = GoodsConst.ConvertColorFormat(itemVo.color) + itemVo.name + "[-]";
                        go.FindInChild<Button>("desc").onClick = Singleton<ChatView>.Instance.ContentOnClick;
                        go.FindInChild<UILabel>("desc").text = "[925d3c]玩家[129f31]" + logList[i].roleName + "[925d3c]击杀了[0d71a8]" + monsterVo.name + "[925d3c]掉落了[u][url=itemId#" + itemVo.id + "]" + name + "[/url]";
                    }
                    else if (GoodsConst.IsEquip(logList[i].goodsId))
                    {
                        SysEquipVo itemVo = BaseDataMgr.instance.getEquipVo(logList[i].goodsId);
                        name = GoodsConst.ConvertColorFormat(itemVo.color) + itemVo.name + "[-]";
                        go.FindInChild<Button>("desc").onClick = Singleton<ChatView>.Instance.ContentOnClick;
                        go.FindInChild<UILabel>("desc").text = "[925d3c]玩家[129f31]" + logList[i].roleName + "[925d3c]击杀了[0d71a8]" + monsterVo.name + "[925d3c]掉落了[u][url=equipId#" + itemVo.id + "]" + name + "[/url]";
                    }
                    else if (GoodsConst.IsYuLing(logList[i].goodsId))
                    {
                        SysEleSoul itemVo = BaseDataMgr.instance.GetDataById<SysEleSoul>(logList[i].goodsId);
                        name = GoodsConst.ConvertColorFormat((int)itemVo.color) + itemVo.name + "[-]";
                        go.FindInChild<Button>("desc").onClick = (o) =>
                        {
                        };
                        go.FindInChild<UILabel>("desc").text = "[925d3c]玩家[129f31]" + logList[i].roleName + "[925d3c]击杀了[0d71a8]" + monsterVo.name + "[925d3c]掉落了" + name;
                    }

                    // The time label puts the name from copyName for the log's type in front of
                    // the formatted time.
                    go.FindInChild<UILabel>("time").text = copyName[(int)logList[i].type] + "  " + TimeUtil.GetTimeYyyymmddHhmmss5(logList[i].mTime);
                }
            }
            gri_log.Reposition();
        }

        /// <summary>
        /// Fills the same popup with kill records, using the same rule for reusing, creating and
        /// hiding rows as OpenLog. Each row reads as the time, the map name and the killer's name,
        /// and clicking it does nothing.
        /// </summary>
        public void OpenKillLog(List<PKilledLog> logList)
        {
            log.SetActive(true);
            go_logItem.SetActive(logList.Count > 0);
            for (int i = 0; i < logList.Count || i < gri_log.transform.childCount; i++)
            {
                GameObject go = gri_log.FindChild(i + "");
                if (go == null)
                {
                    go = NGUITools.AddChild(gri_log.gameObject, go_logItem);
                    go.name = i + "";
                }
                if (i >= logList.Count)
                {
                    go.SetActive(false);
                }
                else
                {
                    go.SetActive(true);
                    go.FindInChild<Button>("desc").onClick = (o) =>
                    {
                    };
                    List<SysBossFight> list = BaseDataMgr.instance.GetDataListByType<SysBossFight>().FindAll(o => o.map == logList[i].mapId);
                    SysBossFight vo = null;
                    if (list.Count > 0)
                    {
                        vo = list[0];
                    }
                    // The map comes from the first SysBossFight row on the logged map; when no row
                    // matches, the map name in the text is empty.
                    SysMapVo mapVo = vo != null ? BaseDataMgr.instance.GetMapVo(vo.map) : null;
                    go.FindInChild<UILabel>("desc").text = "[96612d]" + TimeUtil.GetTimeYyyymmddHhmmss5(logList[i].mTime) + "[96612d]在" + (mapVo != null ? mapVo.name : string.Empty) + "[9d7354]    被" + logList[i].roleName + "击杀";
                    go.FindInChild<UISprite>("diban").spriteName = i % 2 == 0 ? "ph_diban_1" : "ph_diban_1";
                }
            }

            gri_log.Reposition();
        }

        /// <summary>
        /// The toggle belongs to a group, which normally refuses to turn off its only selected
        /// member. optionCanBeNone is therefore lifted just long enough to set the value to false,
        /// then restored before the toggle is hidden.
        /// </summary>
        private void SetToggleFalse(UIToggle tog)
        {
            tog.optionCanBeNone = true;
            tog.value = false;
            tog.optionCanBeNone = false;
            tog.SetActive(false);
        }

        /// <summary>
        /// The order of steps matters here. The log is hidden and both data requests go out first;
        /// then UpdateFunTab runs so that locked tabs are hidden before one is selected. The tab is
        /// chosen from defaultGuideID: for example, 498 selects zork door, and 0 or any unmatched
        /// id selects VIP. The tip dots are then drawn from cached model data, and replies that
        /// arrive later refresh them through OnDataModeUpdate.
        /// </summary>
        override protected void HandleAfterOpenView()
        {
            log.SetActive(false);

            Singleton<BossRemindControl>.Instance.Request_136_6();
            Singleton<DarkBossControl>.Instance.RequestDarkBossInfo();

            base.HandleAfterOpenView();
            UpdateFunTab();

            // The money bar is closed while this window is open.
            if (Singleton<com.game.module.main.MoneyView>.Instance.IsOpened)
            {
                Singleton<com.game.module.main.MoneyView>.Instance.CloseView();
            }

            if (defaultGuideID == 117)
            {
                tag_WildBoss.ForceSetValueTrue();
            }
            else if (defaultGuideID == 517)
            {
                tag_vipBoss.ForceSetValueTrue();
            }
            else if (defaultGuideID == 364)
            {
                tag_BloodBoss.ForceSetValueTrue();
            }
            else if (defaultGuideID == 497)
            {
                tag_darkBoss.ForceSetValueTrue();
            }
            else if (defaultGuideID == 498)
            {
                tag_zorkDoor.ForceSetValueTrue();
            }
			else if(defaultGuideID == 512)
			{
				tag_guildBoss.ForceSetValueTrue();
			}
			else
			{
                tag_vipBoss.ForceSetValueTrue();
            }

            SetWildBosshhhd();
            SetVIPBosshhhd();
            SetBloodBosshhhd();
            SetZorkDoorBosshhhd();
            SetGuildBosshhhd();
            SetDarkBosshhhd();
        }

        float lastUpdateDownCountTime = -1;
        public override void Update()
        {
            if (Time.realtimeSinceStartup - lastUpdateDownCountTime > 1)
            {
                lastUpdateDownCountTime = Time.realtimeSinceStartup;
            }
        }

        /// <summary>
        /// Closes all six sub-views along with this window, and clears otherParam so that the next
        /// open does not carry over an old target id.
        /// </summary>
        override protected void HandleBeforeCloseView()
        {
            Singleton<WorldLeaderView>.Instance.CloseView();
            Singleton<VIPBossView>.Instance.CloseView();
            Singleton<BloodBossView>.Instance.CloseView();
            Singleton<ZorkDoorBossView>.Instance.CloseView();
            Singleton<DarkBossView>.Instance.CloseView();
            Singleton<GuildBossView>.Instance.CloseView();
            otherParam = null;

            base.HandleBeforeCloseView();
        }


        /// <summary>
        /// The guild boss sub-view is cleared and destroyed explicitly before the base destroy
        /// runs.
        /// </summary>
        public override void Destroy()
        {
            Singleton<GuildBossView>.Instance.Clear();
            Singleton<GuildBossView>.Instance.Destroy();
            base.Destroy();
        }


        int defaultGuideID = 0;
        object otherParam;
        /// <summary>
        /// The guide id and parameter are stored before the unlock check, so a refused open still
        /// overwrites both. The default id 0 is also passed to CheckOpenState.
        /// </summary>
        public void OpenView(int guidID = 0, object otherData = null)
        {
            this.defaultGuideID = guidID;
            this.otherParam = otherData;
            if (!OpenLevelLimitManager.CheckOpenState(this.defaultGuideID, true))
            {
                return;
            }
            base.OpenView();
        }

        /// <summary>
        /// Subscribes one handler to six model events; CancelUpdateHandler must remove the same
        /// six.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();

            Singleton<WorldLeaderMode>.Instance.dataUpdated += OnDataModeUpdate;
            Singleton<VoidLordMode>.Instance.dataUpdated += OnDataModeUpdate;

            Singleton<BloodBossModel>.Instance.dataUpdated += OnDataModeUpdate;
            Singleton<ZorkDoorBossMode>.Instance.dataUpdated += OnDataModeUpdate;
            
            Singleton<GuildBossMode>.Instance.dataUpdated += OnDataModeUpdate;
            Singleton<VIPBossMode>.Instance.dataUpdated += OnDataModeUpdate;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();

            Singleton<WorldLeaderMode>.Instance.dataUpdated -= OnDataModeUpdate;
            Singleton<VoidLordMode>.Instance.dataUpdated -= OnDataModeUpdate;
            Singleton<BloodBossModel>.Instance.dataUpdated -= OnDataModeUpdate;

            Singleton<ZorkDoorBossMode>.Instance.dataUpdated -= OnDataModeUpdate;
            Singleton<GuildBossMode>.Instance.dataUpdated -= OnDataModeUpdate;
            Singleton<VIPBossMode>.Instance.dataUpdated -= OnDataModeUpdate;
        }

        /// <summary>
        /// The sender and the event code together decide which tab's tip dot is refreshed, and
        /// every other pair is ignored. Example: WorldLeaderMode with code 1 or 4 refreshes the
        /// wild tab, while code 2 does nothing.
        /// </summary>
        private void OnDataModeUpdate(object sender, int code)
        {
            if (sender == Singleton<WorldLeaderMode>.Instance && (code == 1 || code == 4))
            {//首领挑战
                SetWildBosshhhd();
            }
            else if (sender == Singleton<BloodBossModel>.Instance && code == 0)
            {
                SetBloodBosshhhd();
            }
            else if (sender == Singleton<ZorkDoorBossMode>.Instance && (code == 1))
            {//魔域之门
                SetZorkDoorBosshhhd();
            }
            else if (sender == Singleton<GuildBossMode>.Instance && (code == 1))
            {//家族boss
                SetGuildBosshhhd();
            }
            else if (sender == Singleton<VIPBossMode>.Instance && (code == VIPBossMode.BOSSINFO_UPDATE))
            {//VIP首领
                SetVIPBosshhhd();
            }
            else if (sender == Singleton<DarkBossModel>.Instance && ( code == 1 || code == 6))
            {
                SetDarkBosshhhd();
            } 
        }

        /// <summary>
        /// 首领boss
        /// </summary>
        private void SetWildBosshhhd()
        {
            // The wild tab's dot shows while WorldLeaderMode reports challenge times left.
            tag_WildBoss.FindChild("tips").SetActive_EX(Singleton<WorldLeaderMode>.Instance.HasRemainTimes);
        }

        private void SetBloodBosshhhd()
        {
            // The blood tab's dot needs both the model's tip flag and the blood boss function
            // being unlocked.
            tag_BloodBoss.FindChild("tips").SetActive_EX(Singleton<BloodBossModel>.Instance.ShowTips && OpenLevelLimitManager.CheckOpenState((int)FUNCTION_OPEN.BLOOD_BOSS, false));
        }

        /// <summary>
        /// 魔域之门
        /// </summary>
        private void SetZorkDoorBosshhhd()
        {
            tag_zorkDoor.FindChild("tips").SetActive_EX(Singleton<ZorkDoorBossMode>.Instance.ShowTips);
        }


        /// <summary>
        /// vip首领
        /// </summary>
        private void SetVIPBosshhhd()
        {
            tag_vipBoss.FindChild("tips").SetActive_EX(Singleton<VIPBossMode>.Instance.ShowTips);
        }

        /// <summary>
        /// 家族首领
        /// </summary>
        private void SetGuildBosshhhd()
        {
            tag_guildBoss.FindChild("tips").SetActive_EX(Singleton<GuildBossMode>.Instance.ShowTips);
        }

        private void SetDarkBosshhhd()
        {
            tag_darkBoss.FindChild("tips").SetActive_EX(Singleton<DarkBossModel>.Instance.ShowTips);
        }
    }
}
