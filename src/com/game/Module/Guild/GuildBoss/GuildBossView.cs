/*
 * Drives the guild boss panel: a boss card and boss details on the left, and three right-hand tabs
 * for boss info and rewards, the guild damage ranking and guild auction rewards. Init binds the
 * widgets and builds the boss cards and the schedule text from static tables. Each open sends a
 * request to the boss control and refreshes the ranking and auction from cached data; later data
 * events from GuildBossMode and BossRemindMode arrive in UpdateBossInfoHandle. The first boss info
 * event sorts the bosses and selects the first one, and later events only refresh their states.
 * Update ticks the countdown to the next opening once per second.
 */
using Com.Game.Module.Manager;
using UnityEngine;
using System.Collections.Generic;
using com.game.data;
using PCustomDataType;
using com.game.manager;
using com.game.module.map;
using com.game.Public.Message;
using System;
using com.game.module.login;
using com.game.utils;
using com.game.module.test;

namespace Com.Game.Module.Guild.GuildBoss
{
    public class GuildBossView : BaseView<GuildBossView>
    {
        /// <summary>
        /// Caps how many boss cards InitItemList creates; bosses past the cap still add their time
        /// window to the schedule text.
        /// </summary>
        private int ShowBossCount = 1; // 先屏蔽其他钜兽，所以从设计约定是只又一个钜兽
        public GuildBossView()
        {
        }

        GameObject guildbossCenter;

        List<GuildBossItem> itemList;

        List<SysFamilyBoss> FamilyBossList;
        
        List<SysGuildAuction> curGuildAuctionList;

        SysFamilyBoss _CurVo;
        /// <summary>
        /// Setting this relabels the go button from CurState, so CurState must be assigned first;
        /// it also rebuilds the reward grid for the new boss.
        /// </summary>
        SysFamilyBoss CurVo
        {
            get { return _CurVo; }
            set
            {
                _CurVo = value;
                btn_go.label.text = (CurState == GuildBossState.Opening) ? "挑战" : "暂未开启";

                UpdateBossReward();
            }
        }
        GuildBossState CurState;
        UILabel bossName;
        UILabel val;
        UISprite head;
        UISlider hp;
        UILabel state;
        UILabel openTime;
        UILabel time;
        Button btn_go;
        GameObject btn_go_hhhd;

        UIScrollView ScReward;
        UIGrid GridReward;
        GameObject RewardItemMode;
        UILabel lab_time;
        UILabel lab_desc;

        UIScrollView ScRanking;
        UIGrid GridRanking;
        GameObject RankingItemMode;
        UILabel MyGuildPos;
        UILabel MyGuildFight;

        GameObject none;
        UILabel noneDesc;

        Button tog_remind;

        UIGrid GridAuction;
        GameObject AuctionItemMode;

        UIToggle tog_info;
        UIToggle tog_rank;
        UIToggle tog_auction;

        GameObject go_info;
        GameObject go_rank;
        GameObject go_auction;

        /// <summary>
        /// Stays false until the first boss info event has sorted the list and set up the cards;
        /// after that the same event only refreshes states.
        /// </summary>
        bool inited = false;

        /// <summary>
        /// Time.time value before which Update skips the countdown refresh.
        /// </summary>
        float nextShowTipsTime;

        /// <summary>
        /// Unix-seconds time of the selected boss's next opening; -1, or any value not above zero,
        /// switches the countdown in Update off.
        /// </summary>
        int NextOpenTime = -1;

        public override int panelID
        {
            get { return 512; }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        public override bool IsLazyUI
        {
            get { return true; }
        }
        

        protected override void Init()
        {
            // 左侧功能
            tog_info = FindInChild<UIToggle>("function/tog_info");
            tog_rank = FindInChild<UIToggle>("function/tog_rank");
            tog_auction = FindInChild<UIToggle>("function/tog_auction");

            // One handler serves all three tabs and tells them apart through UIToggle.current.
            tog_info.onStateChange = tog_rank.onStateChange = tog_auction.onStateChange = onFunChange;

            go_info = FindChild("right/info");
            go_rank = FindChild("right/ranking");
            go_auction = FindChild("right/auction");

            // boss信息
            guildbossCenter = FindChild("left/bossMode/Grid");
            bossName = FindInChild<UILabel>("left/bossInfo/name");            
            val = FindInChild<UILabel>("left/bossInfo/val");
            head = FindInChild<UISprite>("left/bossInfo/head");
            head.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
            state = FindInChild<UILabel>("left/bossInfo/state");
            openTime = FindInChild<UILabel>("left/bossInfo/openTime");
            hp = FindInChild<UISlider>("left/bossInfo/hp");
            time = FindInChild<UILabel>("left/time");
            time.color = Color.white;
            btn_go = FindInChild<Button>("right/btn_go");
            btn_go.onClick = OnGo;
            btn_go_hhhd = FindChild("right/btn_go/hhhd");
            btn_go_hhhd.SetActive(false);

            // 信息
            ScReward = FindInChild<UIScrollView>("right/info/scrollview");
            GridReward = FindInChild<UIGrid>("right/info/scrollview/grid");
            RewardItemMode = FindChild("right/info/scrollview/grid/0");
            lab_time = FindInChild<UILabel>("right/info/desc/ScrollView/lab_time");
            lab_desc = FindInChild<UILabel>("right/info/desc/ScrollView/lab_desc");

            // 排行榜
            ScRanking = FindInChild<UIScrollView>("right/ranking/scrollview");
            GridRanking = FindInChild<UIGrid>("right/ranking/scrollview/grid");
            RankingItemMode = FindChild("right/ranking/scrollview/grid/0");
            MyGuildPos = FindInChild<UILabel>("right/ranking/myGuild/pos");
            MyGuildFight = FindInChild<UILabel>("right/ranking/myGuild/fight");
            none = FindChild("right/ranking/none");
            noneDesc = FindInChild<UILabel>("right/ranking/none/desc");
            tog_remind = FindInChild<Button>("go_remind/tog_remind");
            tog_remind.onClick = OnFocus;

            // 拍卖
            GridAuction = FindInChild<UIGrid>("right/auction/grid");
            AuctionItemMode = FindChild("right/auction/grid/0");
            
            // 初始化逻辑
            InitItemList();
        }

        void onFunChange(bool t)
        {
            // onStateChange also fires for the toggle being switched off; acting only on the on
            // event shows just the page of the newly selected tab.
            if (t)
            {
                go_info.SetActive(UIToggle.current == tog_info);
                go_rank.SetActive(UIToggle.current == tog_rank);
                go_auction.SetActive(UIToggle.current == tog_auction);
            }
        }

        protected override void AfterInit()
        {
            base.AfterInit();
        }

        protected override void DisposeLangText()
        {
            base.DisposeLangText();
        }

        void InitItemList()
        {
            // Keeps auction rows of type 3 whose server_day range contains the server's opened
            // day, with both bounds inclusive; for example, [3, 7] matches days 3 through 7.
            curGuildAuctionList = BaseDataMgr.instance.GetItems<SysGuildAuction>((SysGuildAuction x) => 
            { 
                return x.type == 3 && // 帮派拍卖
                    x.server_day[0] <= Singleton<LoginMode>.Instance.serverOpenedDay && // 开放日期控制
                    x.server_day[1] >= Singleton<LoginMode>.Instance.serverOpenedDay;
            });
            
            FamilyBossList = BaseDataMgr.instance.GetDataListByType<SysFamilyBoss>();

            itemList = new List<GuildBossItem>();
            string time = string.Empty;
            // Counts from 1 because the card objects under the grid are named "1", "2" and so on;
            // the list access uses i-1.
            for (int i = 1; i <= FamilyBossList.Count; i++)
            {
                if (i <= ShowBossCount)
                {
                    GameObject go = NGUITools.FindChild(guildbossCenter, i.ToString());
                    GuildBossItem item = NGUITools.AddMissingComponent<GuildBossItem>(go);
                    itemList.Add(item);
                }
                

                // Adds the separator after every window except the last, so two bosses give "A、B".
                time += UpdateTime(FamilyBossList[i-1]) + (i == FamilyBossList.Count ? string.Empty : "、"); ;
            }

            lab_time.text = "每天" + time;

            SysGuideLimitVo desc = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(512u);

            lab_desc.text = desc.rules;
        }

        void UpdateAuctionInfo()
        {
            // Reuses rows by name: row i is looked up by its index and cloned from the template
            // only when missing, so reopening the view does not duplicate rows.
            for (int i = 0; i < curGuildAuctionList.Count; i++)
            {
                SysGuildAuction data = curGuildAuctionList[i];
                GameObject item = GridAuction.FindChild(i.ToString());
                if (item == null)
                {
                    item = NGUITools.AddChild(GridAuction.gameObject, AuctionItemMode);
                    item.name = i.ToString();
                }

                // Shows a single number when both score bounds match, otherwise a "low-high"
                // range; for example, [1, 3] gives "1-3".
                item.FindInChild<UILabel>("pos").text = (data.score[0] == data.score[1] ? data.score[0].ToString() : data.score[0] + "-" + data.score[1]); ;

                UIGrid grid = item.FindInChild<UIGrid>("scrollView/grid");
                GameObject gridItem = item.FindChild("scrollView/grid/0");
                SysDrop dro = BaseDataMgr.instance.GetDataById<SysDrop>(data.award_show);
                // Loops over the larger of the existing cell count and the drop count, so cells
                // past the current drop list are hidden instead of keeping old items; each drop
                // entry is a goods id and count pair.
                int maxLength = grid.transform.childCount > dro.drop_list.Length ? grid.transform.childCount : dro.drop_list.Length;
                for (int j = 0; j < maxLength; j++)
                {
                    if (j < dro.drop_list.Length)
                    {
                        GameObject itemObj = grid.FindChild(j.ToString());
                        if (itemObj == null)
                        {
                            itemObj = NGUITools.AddChild(grid.gameObject, gridItem);
                            itemObj.name = j.ToString();
                        }

                        itemObj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                        itemObj.SetActive(true);
                        ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(itemObj).initContainer();

                        ic.setGoods(dro.drop_list[j][0], 0, true);
                        ic.setItemCount(dro.drop_list[j][1], true);
                        ic.updateGoodsSprite();
                    }
                    else
                    {
                        grid.FindChild(j.ToString()).SetActive(false);
                    }
                }
                grid.Reposition();
            }

            GridAuction.Reposition();
        }

        void OnFocus(GameObject go)
        {
            List<SysFamilyBoss> list = BaseDataMgr.instance.GetDataListByType<SysFamilyBoss>();
            if (list != null)
            {
                // Whether the flag child is active (it is set from the focus state) picks the
                // request: inactive sends every boss id, active sends an empty list.
                bool isForce = tog_remind.FindChild("flag").activeSelf;
                if (!isForce)
                {
                    List<uint> bossIDs = new List<uint>();
                    foreach (var item in list)
                    {
                        bossIDs.Add(item.id);
                    }
                    Singleton<BossRemindControl>.Instance.Request_136_2(7, 1, bossIDs);
                }
                else
                {
                    Singleton<BossRemindControl>.Instance.Request_136_2(7, 1, new List<uint>());
                }
            }
        }

        protected override void HandleAfterOpenView()
        {
            // The reply arrives later as a GuildBossMode data event; the ranking and auction calls
            // below use whatever is already cached.
            Singleton<GuildBossControl>.Instance.send_161_1();

            UpdateRanking();

            UpdateAuctionInfo();

            ExtendUtils.SetActive_EX(tog_remind.FindChild("flag"), Singleton<BossRemindMode>.Instance.GetFouceState(BossRemindMode.BossType.GuildBoss, 0));
        }

        protected override void HandleBeforeCloseView()
        {
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        public override void RegisterUpdateHandler()
        {
            // Both modes raise the same handler; CancelUpdateHandler removes it again so the view
            // stops reacting once closed.
            Singleton<GuildBossMode>.Instance.dataUpdated += UpdateBossInfoHandle;
            Singleton<BossRemindMode>.Instance.dataUpdated += UpdateBossInfoHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildBossMode>.Instance.dataUpdated -= UpdateBossInfoHandle;
            Singleton<BossRemindMode>.Instance.dataUpdated -= UpdateBossInfoHandle;
        }

        void UpdateBossInfoHandle(object sender, int type)
        {            
            // Events are told apart first by sender, then by type code.
            if (sender == Singleton<GuildBossMode>.Instance)
            {
                if (Singleton<GuildBossMode>.Instance.UPDATE_BOSS_RANK == type)
                {
                    // Ranking data is applied only when it belongs to the boss that is currently
                    // selected.
                    if (CurVo.id == Singleton<GuildBossMode>.Instance.bossId)
                    {
                        UpdateRanking();
                    }
                }
                else if (Singleton<GuildBossMode>.Instance.UPDATE_BOSS_INFO == type)
                {
                    UpdateBossInfo();
                }
            }
            else if (sender == Singleton<BossRemindMode>.Instance)
            {
                if (type == 0)
                {
                    ExtendUtils.SetActive_EX(tog_remind.FindChild("flag"), Singleton<BossRemindMode>.Instance.GetFouceState(BossRemindMode.BossType.GuildBoss, 0));
                }
            }
        }

        /// <summary>
        /// Only the open state enters the scene; the not-open and dead states just show a message,
        /// and other states do nothing.
        /// </summary>
        void OnGo(GameObject go)
        {
            switch (CurState)
            {
                case GuildBossState.Opening:
                    Singleton<MapMode>.Instance.changeScene(38101, true);                    
                    break;
                case GuildBossState.NotOpen:
                    MessageManager.Show("未到开放时间，请稍后再来");
                    break;
                case GuildBossState.OpeningDie:
                case GuildBossState.Die:
                    MessageManager.Show("BOSS已被击杀，请挑战下一个BOSS");
                    break;
                default:
                    break;
            }
        }

        void UpdateBossInfo()
        {
            if (!inited)
            {
                // Sorts once, before the cards are paired with the list by index; later refreshes
                // rely on that same order.
                FamilyBossList.Sort(sort); // 排序

                for (int i = 0; i < itemList.Count; i++)
                {
                    GuildBossItem item = itemList[i];
                    item.Init();
                    SysFamilyBoss vo = FamilyBossList[i];
                    GuildBossState state = Singleton<GuildBossMode>.Instance.IsOpen(vo);
                    // Gives the card the callbacks for moving the selection and for showing its
                    // boss in the side panel.
                    item.Set(vo, i, state, ChangeSelect, UpdateSelectBossInfo);

                    if (i == 0)
                    {
                        UpdateSelectBossInfo(vo, state);
                    }
                }

                inited = true;
            }
            else
            {
                for (int i = 0; i < itemList.Count; i++)
                {
                    GuildBossItem item = itemList[i];
                    SysFamilyBoss vo = FamilyBossList[i];
                    item.UpdateBossState(Singleton<GuildBossMode>.Instance.IsOpen(vo));
                }
                // Recomputes the state of the selected boss so the side panel follows it as it
                // opens and dies.
                UpdateSelectBossInfo(CurVo, Singleton<GuildBossMode>.Instance.IsOpen(CurVo));
            }

            UpdateHHHdState();
        }

        void UpdateHHHdState()
        {
            // Shows btn_go_hhhd only when GuildBossMode has ShowTips set and its bossId is the
            // selected boss.
            btn_go_hhhd.SetActive(Singleton<GuildBossMode>.Instance.ShowTips && CurVo.id == Singleton<GuildBossMode>.Instance.bossId);
        }

        public void ChangeSelect(bool turnLeft)
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                GuildBossItem item = itemList[i];
                item.ChangePos(turnLeft);
            }
        }

        private int getNextOpenTime()
        {
            // Builds today's start time from the boss's start hour and minute, using the server
            // clock.
            DateTime cDateTime = TimeUtil.GetTime(com.game.module.SystemData.ServerTime.Instance.Timestamp);
            DateTime startTime = new DateTime(cDateTime.Year, cDateTime.Month, cDateTime.Day, (int)CurVo.start_hour, (int)CurVo.start_min, 0);
            if (cDateTime > startTime)
            {
                // The start has already passed today, so the next opening is one day (86400
                // seconds) later; for example, at 21:00 with a 20:30 start, tomorrow's 20:30 is
                // returned.
                return (int)TimeUtil.ConvertDateTimeInt(startTime) + 86400; // 明天
            }
            else
            {
                return (int)TimeUtil.ConvertDateTimeInt(startTime); // 今天
            }
        }

        public void UpdateSelectBossInfo(SysFamilyBoss vo, GuildBossState state)
        {
            openTime.text = string.Empty;
            // Resets the label position, the open-time text and the countdown before the state
            // switch, so values left from a previous boss or state do not remain.
            this.state.transform.localPosition = new Vector3(30, -280, 0) * 1.5f;
            NextOpenTime = -1;
            // Order matters here, because the CurVo setter reads CurState.
            CurState = state;
            CurVo = vo;
            SysMonsterVo monster = BaseDataMgr.instance.GetDataById<SysMonsterVo>(vo.id);
            switch (state)
            {
                case GuildBossState.Opening:
                    this.state.text = "正在开放中";
                    // bossHp is a percentage; for example, 35 shows "35%" and sets the slider to
                    // 0.35.
                    val.text = Singleton<GuildBossMode>.Instance.bossHp + "%";
                    hp.value = Singleton<GuildBossMode>.Instance.bossHp / 100f;
                    break;
                case GuildBossState.NotOpen:
                    val.text = "100%";
                    hp.value = 1;

                    NextOpenTime = getNextOpenTime();

                    // Seconds left until the opening. A negative value means the computed start
                    // has passed while the state is still NotOpen, so the "starting soon" text is
                    // shown and the countdown stays off.
                    int num = NextOpenTime - com.game.module.SystemData.ServerTime.Instance.Timestamp;
                    if (num >= 0)
                    {
                        // Moves the label 30 units left (before the 1.5 scale) to make room for
                        // the countdown text beside it.
                        this.state.transform.localPosition = new Vector3(0, -280, 0) * 1.5f;
                        this.state.text = "距离复活：";
                        openTime.text = TimeUtil.GetTimeHhmmss2(num);
                    }
                    else
                    {                        
                        NextOpenTime = -1;
                        this.state.transform.localPosition = new Vector3(30, -280, 0) * 1.5f;
                        this.state.text = "即将开启";
                        openTime.text = string.Empty;
                    }
                    break;
                case GuildBossState.OpeningDie:
                case GuildBossState.Die:
                    this.state.text = "已死亡";
                    val.text = "0%";
                    hp.value = 0;
                    break;
                default:
                    break;
            }
            bossName.text = monster.name;

            head.spriteName = monster.icon.ToString();
            // Tints the window red while the boss is in its open period; UpdateTime ends with [-]
            // to close this NGUI color tag.
            time.text = ((state == GuildBossState.Opening || state == GuildBossState.OpeningDie) ? "[ff0000]" : "[ffffff]") + UpdateTime(vo);
            UpdateHHHdState();

            UpdateRanking();
        }

        string UpdateTime(SysFamilyBoss vo)
        {
            // Computes the end time as start plus last_time seconds, carrying minutes and wrapping
            // past midnight. For example, with a 20:30 start and last_time 5400: min = 1800/60 +
            // 30 = 60 and hour = 1 + 20 = 21; the carry gives 22:00, so the result is "20:30 -
            // 22:00[-]".
            uint min = (vo.last_time % 3600) / 60 + vo.start_min;
            uint hour = vo.last_time / 3600 + vo.start_hour;
            if (min >= 60)
            {
                hour += 1;
                min -= 60;
                if (hour >= 24)
                {
                    hour -= 24;
                }
            }
            else if (hour >= 24)
            {
                hour -= 24;
            }

            return string.Format("{0:00}:{1:00} - {2:00}:{3:00}[-]", vo.start_hour, vo.start_min, hour, min);
        }

        void UpdateBossReward()
        {
            // Uses the same reuse scheme as the auction rows: cells are named by index, missing
            // ones are cloned from the template, and extra ones are hidden.
            int maxLength = GridReward.transform.childCount > CurVo.award_show.Length ? GridReward.transform.childCount : CurVo.award_show.Length;
            for (int i = 0; i < maxLength; i++)
            {
                if (i < CurVo.award_show.Length)
                {
                    GameObject go = GridReward.FindChild(i.ToString());
                    if (go == null)
                    {
                        go = NGUITools.AddChild(GridReward.gameObject, RewardItemMode);
                        go.name = i.ToString();
                    }
                    go.SetActive(true);
                    ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(go).initContainer();
                    ic.setGoods(CurVo.award_show[i], 0, true);
                    ic.updateGoodsSprite();
                }
                else
                {
                    GridReward.FindChild(i.ToString()).SetActive(false);
                }
            }
            GridReward.Reposition();
        }

        /// <summary>
        /// Comparer for the first display order: a boss in its open period (alive or dead) comes
        /// first, bosses that are both not yet open are ordered by start hour, and a not-yet-open
        /// boss comes before one in any other state.
        /// </summary>
        int sort(SysFamilyBoss Boss1, SysFamilyBoss Boss2)
        {
            GuildBossState Boss1_state = Singleton<GuildBossMode>.Instance.IsOpen(Boss1);
            GuildBossState Boss2_state = Singleton<GuildBossMode>.Instance.IsOpen(Boss2);

            if (Boss1_state == GuildBossState.Opening || Boss1_state == GuildBossState.OpeningDie)
            {
                return -1;
            }
            if (Boss2_state == GuildBossState.Opening || Boss2_state == GuildBossState.OpeningDie)
            {
                return 1;
            }

            if (Boss1_state == GuildBossState.NotOpen && Boss2_state == GuildBossState.NotOpen)
            {
                return (int)(Boss1.start_hour - Boss2.start_hour);
            }

            if (Boss1_state == GuildBossState.NotOpen)
            {
                return -1;
            }
            if (Boss2_state == GuildBossState.NotOpen)
            {
                return 1;
            }
            return 1;
        }

        void UpdateRanking()
        {
            // Reads the rank list cached in GuildBossMode; this method never requests new data.
            List<PFamilyBossRank> rank = Singleton<GuildBossMode>.Instance.rankList;

            switch (CurState)
            {
                case GuildBossState.OpeningDie:
                case GuildBossState.Opening:
                case GuildBossState.Die:
                    // myFamilyRank is text: either the not-ranked marker checked below or a rank
                    // number, which is parsed to find the guild's own row in the list.
                    MyGuildPos.text = Singleton<GuildBossMode>.Instance.myFamilyRank;

                    if (Singleton<GuildBossMode>.Instance.myFamilyRank == "未上榜")
                    {
                        MyGuildFight.text = "0";
                    }
                    else
                    {
                        PFamilyBossRank rankMyGuild = rank.Find((PFamilyBossRank o) => { return o.rank == int.Parse(Singleton<GuildBossMode>.Instance.myFamilyRank); });
                        if (rankMyGuild != null)
                        {
                            MyGuildFight.text = rankMyGuild.damage.GetStringValue();
                        }
                        else
                        {
                            MyGuildFight.text = "0";
                        }
                    }

                    noneDesc.text = "暂无信息";
                    break;
                case GuildBossState.NotOpen:
                    MyGuildPos.text = "未上榜";
                    MyGuildFight.text = "0";
                    noneDesc.text = "BOSS尚未到达";
                    break;
                default:
                    break;
            }

            // Shows the placeholder when the ranking list has no entries.
            none.SetActive(rank.Count <= 0);

            int maxLength = GridRanking.transform.childCount > rank.Count ? GridRanking.transform.childCount : rank.Count;
            for (int i = 0; i < maxLength; i++)
            {
                if (i < rank.Count)
                {
                    GameObject item = GridRanking.FindChild(i.ToString());
                    if (item == null)
                    {
                        item = NGUITools.AddChild(GridRanking.gameObject, RankingItemMode);
                        item.name = i.ToString();
                    }
                    item.SetActive(true);

                    item.FindInChild<UILabel>("pos").text = rank[i].rank.ToString();
                    item.FindInChild<UILabel>("name").text = rank[i].name + "";
                    item.FindInChild<UILabel>("count").text = rank[i].memberNum + "";
                    // Shows damage of 100000 or more in units of ten thousand; for example, 250000
                    // shows as 25 followed by the unit character.
                    item.FindInChild<UILabel>("damage").text = rank[i].damage >= 100000 ? rank[i].damage / 10000 + "万" : rank[i].damage + "";
                }
                else
                {
                    GridRanking.FindChild(i.ToString()).SetActive(false);
                }
            }
            GridRanking.Reposition();
        }

        public override void Update()
        {
            // Runs at most once a second, and only while a countdown is set.
            if (NextOpenTime > 0 && Time.time > nextShowTipsTime)
            {
                nextShowTipsTime = Time.time + 1;
                int num = NextOpenTime - com.game.module.SystemData.ServerTime.Instance.Timestamp;
                if (num >= 0)
                {
                    this.state.text = "距离复活：";
                    openTime.text = TimeUtil.GetTimeHhmmss2(num);
                }
                else
                {
                    // Once the countdown passes zero it switches itself off and shows the
                    // "starting soon" text, in the same layout UpdateSelectBossInfo uses for that
                    // case.
                    NextOpenTime = -1;
                    this.state.transform.localPosition = new Vector3(30, -280, 0) * 1.5f;
                    this.state.text = "即将开启";
                    openTime.text = string.Empty;
                }
            }
        }
    }
}
