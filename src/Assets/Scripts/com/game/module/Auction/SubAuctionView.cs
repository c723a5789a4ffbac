/*
 * Runs the auction house browsing panel. It builds category toggles from SysAuctionVo config,
 * shows subtype tiles, offers job and grade filter popups, and lists auction rows that fill in
 * four at a time as the player drags. Category, subtype, grade, job and page are kept in fields
 * and sent together through getAuctionInfo to AuctionControl. Results come back through the
 * AuctionMode dataUpdated event, and DataUpdated routes them by code into updateInfo,
 * UpdateAuctionItemlist or SetSubTypeInfo. Config-derived lists are built only on the first open
 * after creation or Clear, and a one-second timer refreshes remaining time on every cached row.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Waiting;
using PCustomDataType;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Auction
{
    /// <summary>
    /// All filter state lives in fields: a job, grade or subtype of 0 means no filter, and curType
    /// 100 switches from a market search to the player's own bidding list.
    /// </summary>
    internal class SubAuctionView : BaseView<SubAuctionView>
    {
        private UILabel labelGradeScreening;
        private UILabel labelJobScreening;
        private UIScrollView scrollGradeScreening;
        private UIGrid m_grid;
        private UIGrid gridJobScreening;
        private UIGrid gridGradeScreening;
        private GameObject goPrice;
        private GameObject goJobScreening;
        private GameObject JobScreeningTips;
        private GameObject goJobScreeningItem;
        private GameObject goGradeScreening;
        private GameObject GradeScreeningTips;
        private GameObject goGradeScreeningItem;
        private UISprite arrow;
        /// <summary>
        /// Selected job filter, matching the item names 0 to 3 in the job popup; 0 is the all-jobs
        /// choice.
        /// </summary>
        private byte job;
        /// <summary>
        /// Selected grade filter, taken from a SysAuctionVo filter value; 0 is the all entry put
        /// first in every grade list.
        /// </summary>
        private byte grade;
        /// <summary>
        /// One entry per distinct type and subtype pair in the config, each carrying the grade
        /// choices offered for that pair.
        /// </summary>
        private List<ScreeningInfo> gradeScreeningInfo = new List<ScreeningInfo>();
        /// <summary>
        /// Grade list of the current pair, kept so a clicked toggle's name can be mapped back to
        /// its display text.
        /// </summary>
        private List<TypeInfo> curgradeList = new List<TypeInfo>();

        /// <summary>
        /// Flips between 1 and 2 in onChangeOrder.
        /// </summary>
        private byte curOrder = 1;
        /// <summary>
        /// Page sent with each request; every filter change resets it to 1 and requestData advances
        /// it.
        /// </summary>
        public byte curPage = 1;
        public byte sumPage;
        /// <summary>
        /// NO_TYPE, NO_JOB and NO_GRADE are never assigned, so they stay 0 and match the all
        /// entries.
        /// </summary>
        private byte NO_TYPE;
        private const sbyte NO_SUBTYPE = 0;
        private byte NO_JOB;
        private byte NO_GRADE;
        private List<SysAuctionVo> listVo = new List<SysAuctionVo>();

        public List<TypeInfo> typeInfo = new List<TypeInfo>();
        /// <summary>
        /// Auction list currently backing the rows; replaced wholesale by each updateInfo call.
        /// </summary>
        private List<PAuctionHouse> AuctionItemlist;
        /// <summary>
        /// Maps a row index to its row view; keys are added in order from 0, which the hide loop in
        /// UpdateAuctionItem relies on.
        /// </summary>
        private Dictionary<int, AuctionItemView> dicList = new Dictionary<int, AuctionItemView>();

        /// <summary>
        /// The server result for a purchase action: bidding rewrites the row in place, while buy
        /// and Off remove it from the list.
        /// </summary>
        public enum ItemDateState
        {
            buy,
            bidding,
            Off,
        }

        #region UI模式

        /// <summary>
        /// True while category 100 is shown; picks GetSellItemInfo over getAuctionInfo for paging
        /// and the myAuction row type.
        /// </summary>
        public bool ShowAttention;

        public int curType;
        private GameObject MyBiddingDesc;
        private GameObject goNoItem;
        private UIGrid MyBiddingGrid;
        private UIGrid itemTogglesGrid;
        private GameObject MyBiddingMode;
        private GameObject itemTogglesMode;
        private UIScrollView MyBiddingSc;
        private UIScrollView itemToggles;
        private GameObject tfTypes;
        /// <summary>
        /// Starts at -2 so it differs from NO_SUBTYPE until a subtype is chosen or the all category
        /// clears it to 0.
        /// </summary>
        private sbyte curSubType = -2;
        /// <summary>
        /// Rows revealed per chunk, and also the unit that the drag check in InitAuctionSV counts
        /// in.
        /// </summary>
        private int PageItemNum = 4;

        #endregion UI模式

        public DetailView BuyItemView;

        public override bool IsLazyUI
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        /// <summary>
        /// Looks up every widget the other methods use and wires the click handlers, so it has to
        /// run before any handler or data update fires.
        /// </summary>
        protected override void Init()
        {
            tfTypes = FindChild("itemKindView");
            m_grid = FindInChild<UIGrid>("grid");
            goNoItem = FindChild("noItem");
            goPrice = m_grid.gameObject.FindChild("price");
            // Clicking the price header flips the sort order and re-requests page 1.
            goPrice.GetComponent<UIWidgetContainer>().onClick = onChangeOrder;
            arrow = goPrice.gameObject.FindInChild<UISprite>("Sprite");
            NGUITools.SetActive(arrow, false);

            //职业筛选
            JobScreeningTips = FindChild("JobScreeningTips"); //职业筛选提示
            gridJobScreening = FindInChild<UIGrid>("JobScreeningTips/items"); //职业筛选项父物体
            goJobScreeningItem = FindChild("JobScreeningTips/items/0"); //职业筛选项
            goJobScreening = m_grid.gameObject.FindChild("JobScreening");
            labelJobScreening = goJobScreening.gameObject.FindInChild<UILabel>("Label");
            goJobScreening.GetComponent<UIWidgetContainer>().onClick = onJobScreening;
            // Clicking outside the popup only hides it and leaves the job filter as it was.
            FindInChild<UIWidgetContainer>("JobScreeningTips/mask").onClick = o => JobScreeningTips.SetActive(false);
            //品级筛选
            GradeScreeningTips = FindChild("GradeScreeningTips");
            scrollGradeScreening = FindInChild<UIScrollView>("GradeScreeningTips/items");
            gridGradeScreening = FindInChild<UIGrid>("GradeScreeningTips/items");
            goGradeScreeningItem = FindChild("GradeScreeningTips/items/0");
            goGradeScreening = m_grid.gameObject.FindChild("gradeScreening");
            labelGradeScreening = goGradeScreening.gameObject.FindInChild<UILabel>("Label");
            goGradeScreening.GetComponent<UIWidgetContainer>().onClick = OnGradeScreening;
            FindInChild<UIWidgetContainer>("GradeScreeningTips/mask").onClick = o => GradeScreeningTips.SetActive(false);

            MyBiddingDesc = FindChild("MyBiddingDesc");
            MyBiddingSc = FindInChild<UIScrollView>("MyBiddingView");
            MyBiddingGrid = FindInChild<UIGrid>("MyBiddingView/items");
            MyBiddingMode = FindChild("MyBiddingView/items/0");
            // The hidden template row is cloned for each auction row, and the clones are named by
            // index.
            MyBiddingMode.SetActive(false);
            itemToggles = FindInChild<UIScrollView>("itemToggles");
            itemTogglesGrid = FindInChild<UIGrid>("itemToggles/items");
            // Repositioning the subtype tiles also scrolls them back to the top.
            itemTogglesGrid.onReposition += itemToggles.ResetPosition;
            itemTogglesMode = FindChild("itemToggles/items/0");

            InitAuctionSV();
            BuyItemView = new DetailView();
            BuyItemView.buildView(FindChild("DetailView"));
            BuyItemView.Hide();
        }
        private uint focusId;
        /// <summary>
        /// A curType of 100 opens straight onto the bidding list; focusId is passed to
        /// GetSellItemInfo whenever that list is requested.
        /// </summary>
        public void OpenView(int curType = 0,uint focusId = 0)
        {
            this.curType = curType;
            ShowAttention = (curType == 100);
            this.focusId = focusId;
            base.OpenView();
        }
        private int startCount;
        private int UpdateCount;
        /// <summary>
        /// The detail popup's count display is refreshed every frame.
        /// </summary>
        public override void Update()
        {
            base.Update();
            BuyItemView.UpdateNum();
        }

        private bool isFirst = true;
        /// <summary>
        /// The first open reads the config and builds the category toggles. Every open then
        /// reselects the requested category and starts a once-per-second refresh of the left-time
        /// display, repeated a very large number of times.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            curPage = 1;
            if (isFirst)
            {
                listVo = BaseDataMgr.instance.GetDataListByType<SysAuctionVo>();
                GetlistVoInfo();
                updateType();
                isFirst = false;
            }
            SetTypeTogValue(curType);
            vp_Timer.In(1, subBuyTimeChange, 1000000000);

        }
       
        /// <summary>
        /// Builds the category list as two fixed entries plus one per distinct config type. For
        /// grades it keeps one list per type and subtype pair, starting with an all entry. For
        /// example, rows (type 2, subtype 1, filter 3) and (2, 1, 5) give the list [0 all, 3, 5].
        /// </summary>
        private void GetlistVoInfo()
        {
            typeInfo.Add(new TypeInfo(100, "我的竞拍"));
            typeInfo.Add(new TypeInfo(0, "全部"));
            for (int i = 0; i < listVo.Count; i++)
            {
                var vo = listVo[i];
                //获取type
                if (
                !typeInfo.Exists((o => o.type == vo.type)))
                {
                    typeInfo.Add(new TypeInfo(vo.type, vo.type_desc));
                }
                //获取品级筛选
                if (
                    !gradeScreeningInfo.Exists(o => o.type == vo.type && o.SubType == vo.subtype))
                {
                    var infos = new List<TypeInfo>();
                    infos.Add(new TypeInfo(0, LanguageManager.GetWord("SubBuyView_600")));
                    infos.Add(new TypeInfo(vo.filter, vo.filter_desc));
                    gradeScreeningInfo.Add(new ScreeningInfo(vo.type, vo.subtype, infos));
                }
                else if (
                    gradeScreeningInfo.Exists(
                        o => o.type == vo.type && o.SubType == vo.subtype && !o.list.Exists(d => d.type == vo.filter)))
                {
                    gradeScreeningInfo.Find(o => o.type == vo.type && o.SubType == vo.subtype)
                        .list.Add(new TypeInfo(vo.filter, vo.filter_desc));
                }
            }
            // Returns -1 whenever the left entry is type 100, and otherwise orders by the
            // difference of the type values.
            typeInfo.Sort((L1, L2) =>
            {
                if (L1.type == 100) return -1;
                return (int)(L1.type - L2.type);
            });
        }

        /// <summary>
        /// Stops the left-time refresh started in HandleAfterOpenView.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            vp_Timer.CancelAll("subBuyTimeChange");
        }

        /// <summary>
        /// Shows only the filters that apply to the current type and subtype. A hidden filter also
        /// resets its value to 0, so a stale job or grade is never sent.
        /// </summary>
        private void UpdateTypeTable()
        {
            goPrice.SetActive(false);
            //职业筛选
            if (
                curType == 1 && curSubType != NO_SUBTYPE)
            {
                goJobScreening.SetActive(true);
                UpdateJobScreening();
            }
            else
            {
                job = NO_JOB;
                goJobScreening.SetActive(false);
            }
            //品级筛选
            if (
                curType != 100 && curType != NO_TYPE && curSubType != NO_SUBTYPE &&
                gradeScreeningInfo.Exists(o => o.type == curType && o.SubType == curSubType && o.list.Count > 2))
            {
                goGradeScreening.SetActive(true);
                updateGradeScreening();
            }
            else
            {
                grade = NO_GRADE;
                goGradeScreening.SetActive(false);
            }
            m_grid.Reposition();
        }
        #region 改变排序

        /// <summary>
        /// -1*1+3 gives 2 and -1*2+3 gives 1, so the order alternates between 1 and 2.
        /// </summary>
        private void onChangeOrder(GameObject go)
        {
            curPage = 1;
            curOrder = (byte)(-1 * curOrder + 3);
            getAuctionInfo();
        }

        #endregion 改变排序

        #region 品级筛选
        private void OnGradeScreening(GameObject go)
        {
            GradeScreeningTips.SetActive(true);
            scrollGradeScreening.ResetPosition();
        }

        /// <summary>
        /// Caller must have checked that the current pair exists in gradeScreeningInfo, since Find
        /// would otherwise return null. Existing popup items are reused in order, missing ones are
        /// cloned from the template, and surplus ones are hidden.
        /// </summary>
        private void updateGradeScreening()
        {
            curgradeList =
              gradeScreeningInfo.Find(o => o.type == curType && o.SubType == curSubType).list;
            var gradelistCount = curgradeList.Count;
            var gridChildCount = gridGradeScreening.transform.childCount;
            int num = Math.Max(gradelistCount, gridChildCount);
            int index = 0;
            GameObject parentGameObject = gridGradeScreening.gameObject;
            for (int i = 0; i < num; i++)
            {
                // The list-exhausted case is tested first. Items only get index values while i is
                // below the list count, so index always equals i.
                if (i + 1 > gradelistCount)
                {
                    parentGameObject.GetChildren()[i].SetActive(false);
                }
                else if (i + 1 > gridChildCount)
                {
                    setScreeningInfo(NGUITools.AddChild(parentGameObject, goGradeScreeningItem), curgradeList[i], index++);
                }
                else
                {
                    setScreeningInfo(parentGameObject.GetChildren()[i], curgradeList[i], index++);
                }
            }

            // While the popup is closed, the label falls back to the all entry for the newly
            // chosen subtype.
            if (!GradeScreeningTips.activeInHierarchy)
            {
                for (int i = 0; i < gradelistCount; i++)
                {
                    var vo = curgradeList[i];
                    if (vo.type == NO_GRADE)
                    {
                        setScreeningData((byte)vo.type, vo.type_name);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The first item starts checked. Each item is renamed to its grade value so the click
        /// handler can parse it back, and items are stacked 45 units apart.
        /// </summary>
        private void setScreeningInfo(GameObject go, TypeInfo vo, int index)
        {
            if (go == null) return;
            go.SetActive(true);
            UIToggle uiToggle = go.GetComponent<UIToggle>();
            uiToggle.onStateChange = onClickScreeningItem;
            if (index == 0)
            {
                uiToggle.value = true;
            }
            else
            {
                // In NGUI a grouped toggle cannot be cleared while optionCanBeNone is false, so it
                // is enabled briefly to force the item off.
                uiToggle.optionCanBeNone = true;
                uiToggle.value = false;
                uiToggle.optionCanBeNone = false;
            }
            go.name = vo.type.ToString();
            go.FindInChild<UILabel>("name").text = vo.type_name;
            go.transform.localPosition = new Vector3(0, -45 * index, 0);
        }

        /// <summary>
        /// Only the toggle being switched on acts. Choosing the grade already in use does nothing;
        /// otherwise the popup closes and page 1 is requested with the new grade.
        /// </summary>
        private void onClickScreeningItem(bool stare)
        {
            if (stare)
            {
                var type = byte.Parse(UIToggle.current.name);
                if (grade == byte.Parse(UIToggle.current.name))
                {
                    return;
                }
                GradeScreeningTips.SetActive(false);
                curPage = 1;
                var type_name = curgradeList.Find(o => o.type == type);
                setScreening(type_name);
            }
        }

        private void setScreening(TypeInfo vo)
        {
            if (vo == null)
            {
                return;
            }
            setScreeningData((byte)vo.type, vo.type_name);
            getAuctionInfo();
        }

        /// <summary>
        /// Stores the grade and sets the label. Grade 0 uses an all-levels word for types 3 and 4
        /// and an all-grades word for other types, and any other grade shows its config
        /// description.
        /// </summary>
        private void setScreeningData(byte screening, string name)
        {
            grade = screening;
            if (grade == 0)
            {
                if (curType == 3 || curType == 4)
                {
                    labelGradeScreening.text = LanguageManager.GetWord("SubBuyView_1100"); //全部等级
                }
                else
                {
                    labelGradeScreening.text = LanguageManager.GetWord("SubBuyView_500"); //全部品级
                }
            }
            else
            {
                labelGradeScreening.text = name;
            }
        }

        #endregion 品级筛选

        #region 职业筛选

        private void onJobScreening(GameObject go)
        {
            JobScreeningTips.SetActive(true);
        }

        /// <summary>
        /// Ensures items 0 to 3 exist, reusing them by name. job is reset to 0 on every pass, so
        /// item 0 ends up checked, the others unchecked, and the header label shows all jobs.
        /// </summary>
        private void UpdateJobScreening()
        {
            GameObject jobItemParent = JobScreeningTips.FindChild("items");
            for (int i = 0; i < 4; i++)
            {
                GameObject jobItem = jobItemParent.FindChild(i.ToString());
                if (jobItem == null)
                {
                    jobItem = NGUITools.AddChild(jobItemParent, goJobScreeningItem);
                }
                jobItem.name = i.ToString();
                UIToggle uiToggle = jobItem.GetComponent<UIToggle>();
                uiToggle.onStateChange = onClickJobScreeningItem;
                job = NO_JOB;
                if (job == i)
                {
                    uiToggle.value = true;
                }
                else
                {
                    uiToggle.optionCanBeNone = true;
                    uiToggle.value = false;
                    uiToggle.optionCanBeNone = false;
                }
                switch (job)
                {
                    case 0: labelJobScreening.text = LanguageManager.GetWord("SubBuyView_1000"); break; //全部职业
                    case 1: labelJobScreening.text = LanguageManager.GetWord("SubBuyView_700"); break;
                    case 2: labelJobScreening.text = LanguageManager.GetWord("SubBuyView_800"); break;
                    case 3: labelJobScreening.text = LanguageManager.GetWord("SubBuyView_900"); break;
                }
                switch (i)
                {
                    // Item 0 uses the plain all word, while items 1 to 3 share their keys with the
                    // header label so both show the same job name.
                    case 0: jobItem.transform.GetComponentInChildren<UILabel>().text = LanguageManager.GetWord("SubBuyView_600"); break; //全部
                    case 1: jobItem.transform.GetComponentInChildren<UILabel>().text = LanguageManager.GetWord("SubBuyView_700"); break;
                    case 2: jobItem.transform.GetComponentInChildren<UILabel>().text = LanguageManager.GetWord("SubBuyView_800"); break;
                    case 3: jobItem.transform.GetComponentInChildren<UILabel>().text = LanguageManager.GetWord("SubBuyView_900"); break;
                }
            }
            gridJobScreening.Reposition();
        }

        /// <summary>
        /// Same flow as the grade popup: ignore a re-click of the current job, otherwise update the
        /// header label and request page 1.
        /// </summary>
        private void onClickJobScreeningItem(bool stare)
        {
            if (stare)
            {
                if (job == byte.Parse(UIToggle.current.name))
                {
                    return;
                }
                job = byte.Parse(UIToggle.current.name);
                JobScreeningTips.SetActive(false);
                curPage = 1;
                switch (job)
                {
                    case 0: labelJobScreening.text = LanguageManager.GetWord("SubBuyView_1000"); break; //全部职业
                    case 1: labelJobScreening.text = LanguageManager.GetWord("SubBuyView_700"); break;
                    case 2: labelJobScreening.text = LanguageManager.GetWord("SubBuyView_800"); break;
                    case 3: labelJobScreening.text = LanguageManager.GetWord("SubBuyView_900"); break;
                }
                getAuctionInfo();
            }
        }

        #endregion 职业筛选

        /// <summary>
        /// Sends the full current filter set. Results arrive later through DataUpdated code 0.
        /// </summary>
        public void getAuctionInfo()
        {
            Singleton<AuctionControl>.Instance.GetAuctionInfo((byte)curType, (byte)curSubType, grade, job, curPage);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<AuctionMode>.Instance.dataUpdated += DataUpdated;
            Singleton<AuctionMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<AuctionMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<AuctionMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
        }

        /// <summary>
        /// Code 0 carries a market search result and code 2 the bidding list. Code 8 reports a
        /// finished purchase action on CurItem's row, where isFixedPrice 0 means a bid. Code 14
        /// means subtype counts are ready.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<AuctionMode>.Instance)
            {
                if (code == 0)
                {
                    updateInfo(Singleton<AuctionMode>.Instance.listAuction);
                }
                else if (code == 2)
                {
                    updateInfo(Singleton<AuctionMode>.Instance.HouseBadeItems);
                }
                else if (code == 8)
                {
                    ItemDateState state = Singleton<AuctionMode>.Instance.curBuyAuction.isFixedPrice == 0 ? ItemDateState.bidding : ItemDateState.buy;
                    UpdateAuctionItemlist(Singleton<AuctionMode>.Instance.curBuyAuction.id, state, Singleton<AuctionMode>.Instance.CurItem.index);
                }
                else if (code == 14)
                {
                    SetSubTypeInfo();
                }
            }
        }

        /// <summary>
        /// Refreshes every cached row, hidden ones included.
        /// </summary>
        private void subBuyTimeChange()
        {
            foreach (var item in dicList.Values)
            {
                item.UpdateLeftTime();
            }
        }


        /// <summary>
        /// Row indices that were never created are ignored. A removed row is only hidden; the
        /// remaining rows keep their indices until the next full refresh.
        /// </summary>
        public void UpdateAuctionItemlist(uint id, ItemDateState state, int index)
        {
            if (!dicList.ContainsKey(index))
            {
                return;
            }
            switch (state)
            {
                case ItemDateState.bidding:
                    PAuctionHouse item = Singleton<AuctionMode>.Instance.PAuctionHouseClone(dicList[index].Data);
                    item.isBidder = 1;
                    // The price rises by one premium only when someone already holds the bid. With
                    // price 100 and premium 10 it becomes 110, but a first bidder stays at 100.
                    item.price += (item.curBidderId==0? 0: dicList[index].AuctionVo.premium);
                    item.curBidderId = MeVo.instance.Id;
                    dicList[index].Data = item;
                    break;
                case ItemDateState.buy:
                case ItemDateState.Off:
                    // The entry is found by auction id rather than by row index, because the list
                    // and the rows are not re-indexed after removals.
                    var auction = AuctionItemlist.Find(o => o.id == id);
                    if (auction != null)
                    {
                        AuctionItemlist.Remove(auction);
                    }
                    if (AuctionItemlist.Count == 0)
                    {
                        goNoItem.SetActive(true);
                    }
                    else
                    {
                        goNoItem.SetActive(false);
                    }
                    // Only the bidding grid is repositioned, as it is the one that holds auction
                    // rows.
                    dicList[index].gameObject.SetActive(false);
                    MyBiddingGrid.Reposition();
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Any result first switches the panel from subtype tiles to the row list. In the bidding
        /// mode the category toggles are forced so that only 100 is on.
        /// </summary>
        private void updateInfo(List<PAuctionHouse> list)
        {
            AuctionItemlist = list;
            if (ShowAttention)
            {
                resetTypeState();
            }
            var auctionCount = list.Count;
            if (auctionCount == 0)
                goNoItem.SetActive(true);
            else
                goNoItem.SetActive(false);
            itemToggles.gameObject.SetActive(false);
            MyBiddingSc.gameObject.SetActive(true);
            MyBiddingDesc.SetActive(true);
            // isRefresh is set by requestData for a paged append, so rows continue from
            // startCount; otherwise the list restarts at row 0.
            UpdateAuctionItem(Singleton<AuctionMode>.Instance.isRefresh ? (false) : (true));
        }
        /// <summary>
        /// Reveals the next chunk of rows. Take a fresh list of 10: the first call shows rows 0 to
        /// 3, and the next two drags show rows 4 to 7 and then 8 to 9, since the end is capped at
        /// 10. After that, startCount of 10 meets the early return.
        /// </summary>
        private void UpdateAuctionItem(bool IsUpdate)
        {
            if (IsUpdate)
            {
                startCount = 0;
                UpdateCount = PageItemNum;
                MyBiddingSc.ResetPosition();
            }
            // Nothing is left to reveal, so the wait indicator and pending flag are cleared. A
            // list of one or zero skips this check and passes through the loop, which then draws
            // nothing.
            if (startCount >= AuctionItemlist.Count && AuctionItemlist.Count > 1)
            {
                Singleton<WaitingView>.Instance.CloseView();
                Singleton<AuctionMode>.Instance.isRefresh = false;
                return;
            }

            // Together these two lines cap the chunk's end at the list length.
            var updateCount = AuctionItemlist.Count > UpdateCount ? UpdateCount : AuctionItemlist.Count;
            UpdateCount = UpdateCount > updateCount ? updateCount : UpdateCount;

            UIGrid grid = MyBiddingGrid;
            GameObject goMode = MyBiddingMode;
            for (int i = startCount; i < UpdateCount; i++)
            {
                var go = grid.gameObject.FindChild(i.ToString());
                if (go == null)
                {
                    go = NGUITools.AddChild(grid.gameObject, goMode);
                    go.name = i.ToString();
                }
                go.SetActive(true);
                var vo = go.AddMissingComponent<AuctionItemView>();
                vo.initItem(ShowAttention ? AuctionMode.ItemType.myAuction : AuctionMode.ItemType.auction, i);
                dicList[i] = vo;
                dicList[i].Data =AuctionItemlist[i];
                dicList[i].gameObject.SetActive(true);
            }
            // Hides rows left over from a longer earlier list, such as rows 2 to 7 when an
            // eight-row list is replaced by one with two entries.
            for (int i = UpdateCount; i < dicList.Count; i++)
            {
                dicList[i].gameObject.SetActive(false);
            }
            Singleton<AuctionMode>.Instance.isRefresh = false;
            // The next call starts where this one ended and reaches one chunk further.
            startCount = UpdateCount;
            UpdateCount += PageItemNum;
            grid.Reposition();
            Singleton<WaitingView>.Instance.CloseView();
        }
        /// <summary>
        /// Loads more when the drag reaches a chunk boundary. checkStartNum counts clip heights
        /// from the clip center to the content top, plus one. With top 700, center 100 and height
        /// 400, it gives 600/400 = 1, plus 1 = 2, so the load fires only if exactly 8 rows are
        /// shown.
        /// </summary>
        private void InitAuctionSV()
        {
            MyBiddingSc.onDragProcess = o =>
            {
                Vector4 clipRegion = MyBiddingSc.panel.finalClipRegion;
                Bounds bounds = MyBiddingSc.bounds;
                int checkStartNum = (int)((bounds.max.y - clipRegion.y) / clipRegion.w) + 1;
                if (startCount == checkStartNum * PageItemNum && checkStartNum > 0)
                {
                    Singleton<WaitingView>.Instance.OpenView(true);
                    requestData();
                }
            };
        }
        /// <summary>
        /// If no request is pending and the server has more pages, the next page is fetched for
        /// whichever list is shown. If the server pages are used up, the next local chunk is
        /// revealed instead. A pending request blocks both.
        /// </summary>
        private void requestData()
        {
            if (!Singleton<AuctionMode>.Instance.isRefresh && Singleton<AuctionMode>.Instance.pageCur < Singleton<AuctionMode>.Instance.pageSum)
            {
                Singleton<AuctionMode>.Instance.isRefresh = true;
                curPage++;
                if (!ShowAttention)
                {
                    getAuctionInfo();
                }
                else
                {
                    Singleton<AuctionControl>.Instance.GetSellItemInfo(focusId, curPage);
                }
            }

            else if (!Singleton<AuctionMode>.Instance.isRefresh)
            {
                UpdateAuctionItem(false);
            }
        }

        #region 筛选

        /// <summary>
        /// Leaves only the toggle named 100 checked.
        /// </summary>
        private void resetTypeState()
        {
            int itemsCount = tfTypes.transform.childCount;
            for (int i = 0; i < itemsCount; i++)
            {
                GameObject toggle = tfTypes.transform.GetChild(i).gameObject;
                var uiToggle = toggle.GetComponent<UIToggle>();
                if (toggle.name != "100")
                {
                    uiToggle.value = false;
                }
                else
                {
                    uiToggle.value = true;
                }
            }
        }

        /// <summary>
        /// Each category toggle is found by its type name, or cloned from the template named 0.
        /// That template is itself used for the all entry, which has type 0.
        /// </summary>
        private void updateType()
        {
            GameObject goMode = NGUITools.FindChild(tfTypes, "0");
            foreach (var info in typeInfo)
            {
                GameObject go = NGUITools.FindChild(tfTypes, info.type.ToString());
                if (go == null)
                    go = NGUITools.AddChild(tfTypes, goMode);
                setTypeInfo(go.transform, info.type, info.type_name);
            }
            tfTypes.gameObject.GetComponent<UIGrid>().Reposition();
        }

        /// <summary>
        /// The same text goes on the selected and unselected labels. Only the all entry starts
        /// active, and both the toggle change and the button click lead to the same category
        /// switch.
        /// </summary>
        private void setTypeInfo(Transform transform, uint type, string typeName)
        {
            GameObject item = transform.gameObject;
            item.name = type.ToString();
            item.FindInChild<UILabel>("select/name").text = typeName;
            item.FindInChild<UILabel>("Sprite/name").text = typeName;
            var toggle = item.GetComponent<UIToggle>();
            if (type == 0)
            {
                toggle.startsActive = true;
            }
            toggle.onStateChange = onTypeChange;
            var button = item.GetComponent<Button>();
            button.onClick = onTypeClick;
        }
        /// <summary>
        /// Waits 0.1 second and then reselects the category. An already-checked toggle would not
        /// change state, so its click handler is called directly. The toggle named CurTog must
        /// exist.
        /// </summary>
        private void SetTypeTogValue(int CurTog)
        {
            UIToggle tog = NGUITools.FindChild(tfTypes, CurTog.ToString()).GetComponent<UIToggle>();
            vp_Timer.In(0.1f, () =>
            {
                if (tog.value)
                {
                    onTypeClick(tog.gameObject);
                }
                else
                {
                    tog.value = true;
                }
            });
        }
        /// <summary>
        /// A checked category turns its arrow to 0 degrees and an unchecked one to 180. The switch
        /// logic matches onTypeClick.
        /// </summary>
        private void onTypeChange(bool state)
        {
            var con = UIToggle.current;
            if (con.value)
            {
                NGUITools.FindChild(con.gameObject, "arrow").gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                byte type = byte.Parse(con.gameObject.name);
                curType = type;
                curPage = 1;
                if (type == 100)
                {
                    ShowAttention = true;
                    itemToggles.gameObject.SetActive(false);
                    Singleton<AuctionControl>.Instance.GetSellItemInfo(focusId, curPage);
                    UpdateTypeTable();
                }
                else if (type == 0)
                {
                    ShowAttention = false;
                    curSubType = NO_SUBTYPE;
                    job = NO_JOB;
                    grade = NO_GRADE;
                    getAuctionInfo();
                }
                else
                {
                    ShowAttention = false;
                    goNoItem.SetActive(false);
                    Singleton<AuctionControl>.Instance.GetSubtypeInfo((byte)curType);
                }
                // The filters and the row list stay hidden until the response arrives. Category
                // 100 shows its rows again in updateInfo, and a specific category waits for the
                // subtype tiles.
                goPrice.SetActive(false);
                goJobScreening.SetActive(false);
                goGradeScreening.SetActive(false);
                MyBiddingSc.gameObject.SetActive(false);
                MyBiddingDesc.SetActive(false);
            }
            else
            {
                NGUITools.FindChild(con.gameObject, "arrow").gameObject.transform.localEulerAngles = new Vector3(0, 0, 180);
            }
        }

        /// <summary>
        /// Category 100 requests the bidding list. Category 0 clears subtype, job and grade and
        /// searches everything. Any other category only asks for subtype counts and waits for code
        /// 14.
        /// </summary>
        private void onTypeClick(GameObject go)
        {
            byte type = byte.Parse(go.gameObject.name);
            curType = type;
            curPage = 1;
            if (int.Parse(go.name) == 100)
            {
                ShowAttention = true;
                itemToggles.gameObject.SetActive(false);
                Singleton<AuctionControl>.Instance.GetSellItemInfo(focusId, curPage);
                UpdateTypeTable();
            }
            else if (int.Parse(go.name) == 0)
            {
                ShowAttention = false;
                curSubType = NO_SUBTYPE;
                job = NO_JOB;
                grade = NO_GRADE;
                getAuctionInfo();
            }
            else
            {
                ShowAttention = false;
                goNoItem.SetActive(false);
                Singleton<AuctionControl>.Instance.GetSubtypeInfo((byte)curType);
            }
            goPrice.SetActive(false);
            goJobScreening.SetActive(false);
            goGradeScreening.SetActive(false);
            MyBiddingSc.gameObject.SetActive(false);
            MyBiddingDesc.SetActive(false);
        }

        /// <summary>
        /// Builds one tile per subtype, reusing children by index name and hiding surplus ones. It
        /// then shows the tiles in place of the row list.
        /// </summary>
        private void SetSubTypeInfo()
        {
            var subtypes = Singleton<AuctionMode>.Instance.subtypeInfo;
            int childCount = itemTogglesGrid.transform.childCount;
            int num = childCount >= subtypes.Count ? childCount : subtypes.Count;
            for (int i = 0; i < num; i++)
            {
                if (i < subtypes.Count)
                {
                    var vo = subtypes[i];
                    GameObject child = itemTogglesGrid.FindChild(i.ToString());
                    if (child == null)
                    {
                        child = NGUITools.AddChild(itemTogglesGrid.gameObject, itemTogglesMode);
                        child.name = i.ToString();
                    }
                    child.SetActive(true);
                    child.FindInChild<UILabel>("name").text = subtypes[i].name;
                    child.FindInChild<UILabel>("num").text = "在售：" + subtypes[i].count;
                    var auction = listVo.Find(o => o.type == curType && o.subtype == subtypes[i].subtype);
                    // The icon comes from the first config row with the current type and subtype;
                    // 10000 is used when there is no such row or its icon is 0.
                    if (auction != null && auction.subtype_icon != 0)
                    {
                        child.FindInChild<UISprite>("icon").SetItemIcon(auction.subtype_icon);
                    }
                    else
                    {
                        child.FindInChild<UISprite>("icon").SetItemIcon(10000);
                    }
                    // vo is declared inside the loop, so each tile keeps its own subtype. Clicking
                    // sets that subtype, rebuilds the filter headers, and requests page 1.
                    child.FindInChild<Button>().onClick = o =>
                    {
                        curPage = 1;
                        curSubType = (sbyte)vo.subtype;
                        UpdateTypeTable();
                        getAuctionInfo();
                    };
                }
                else
                {
                    itemTogglesGrid.FindChild(i.ToString()).SetActive(false);
                }
            }
            MyBiddingSc.gameObject.SetActive(false);
            MyBiddingDesc.SetActive(false);
            itemToggles.gameObject.SetActive(true);
            itemTogglesGrid.Reposition();
        }

        #endregion 筛选

        /// <summary>
        /// Setting isFirst makes the next open re-run the config setup, and dropping the row map
        /// makes rows get created again.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            isFirst = true;
            dicList.Clear();
        }
    }
}
