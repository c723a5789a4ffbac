/*
 * Runs the dungeon stage-selection panel: three difficulty tabs, a scrolling chapter list, a
 * column of stage cards for the chosen chapter, fight and sweep buttons, and a star-reward box.
 * All of it is read from the dungeon tree. Node 0 lists the chapter (section) ids, each chapter's
 * list holds one node id per difficulty indexed by the CopyType value, and that node's list holds
 * the stage map ids. The selection lives in four fields (copy type, section, difficulty node, map
 * id), which the tab handlers, CopyPointOnClick and ShowSelectMap read in that order, so a tab
 * change flows into the chapter list, then the stage cards, then the buttons. Handlers for
 * copy-point, copy and guild model events are attached only while the view is registered.
 */
namespace Com.Game.Module.Copy
{
    using System;
    using System.Collections.Generic;
    using com.game.consts;
    using com.game.data;
    using com.game.Public;
    using com.game.Public.Confirm;
    using com.game.Public.LocalVar;
    using com.game.utils;
    using com.game.vo;
    using com.game.manager;
    using Com.Game.Module.Manager;
    using com.net.debug;

    using com.u3d.bases.display.controler;

    using UnityEngine;
    using com.game.module.test;
    using com.game.module.main;
    using com.game.module.map;
    using com.game.module.effect;
    using com.game.module.Experience;
    
    using Com.Game.Module.Guild;
    using com.game.module.Task;

    public class CopyPointView1 : BaseView<CopyPointView1>
    {

        private Button btn_close;
        private UILabel lblRemainTimes;
        private UILabel starnums; 
        private UIToggle ckb_PT;
        public UIToggle ckb_JY;
        private UIToggle ckb_KN;
        private UIScrollView zhangjiename;    
        private GameObject zhangjieGrid;     
        private GameObject zhangjieitem;  
        private List<GameObject> zhangjies = new List<GameObject>();    
        private GameObject basePointSmall;
        private GameObject basePointBig;     
        private GameObject baseSectionUI;
        /// <summary>
        /// First chapter id in node 0's list. UpdateCitySwitchingButton counts unlocked chapters
        /// from it, so with firstid 10 and sectionIDMax 12 the first three entries are clickable.
        /// </summary>
        private uint firstid;                                                                                                
        public Button GuideThreeStarBtn;
        /// <summary>
        /// Level threshold of each chapter in chapter order, read from each chapter node's lvl.
        /// SwitchCopyType scans it to find the highest chapter the player may enter.
        /// </summary>
        private List<uint> gradeids;
        /// <summary>
        /// Id of the difficulty node for the current chapter and type, from
        /// getIdBySectionAndCopyType. Its list supplies the stage ids, and the star box and the
        /// reward view are keyed on it.
        /// </summary>
        private uint selectCopyTypeId;
        /// <summary>
        /// Stage map id that is highlighted now. A value of 0 means none, and SelectCopyPoint then
        /// picks the first stage in the list.
        /// </summary>
        private uint selectMapId;
        private uint selectSectionId = 10;
        private CopyType selectCopyType;
        uint[] sectionIdList;
        /// <summary>
        /// Highest chapter the player may enter. SwitchCopyType recomputes it from the player's
        /// level, and it caps the clickable chapter entries and the scroll target.
        /// </summary>
        uint sectionIDMax = 11;
        private GameObject allStarsReward;
        public Button btnOk;
        public bool needGuide = false;
        private UIArrowScrollMove ScrollArrow;
        private UIArrowScrollMove ScrollArrowDetailView;
        private ItemAsynCreater itemCreat;
        private ItemAsynCreater itemCreatDetailView;        
        public Button btn_fight;
        public Button btn_fast_fight1;
        public Button btn_fast_fight2;
        public Button btn_add;
        private UILabel rtask;
        private UILabel btn_fast_fight2Label;
        private UILabel saodangjuanN;
        private UILabel saodangjuan;
        private UISprite juanN;
        private UISprite juan;  
        public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }
        private GameObject box;
        private UIWidgetContainer btnBox;

        public override int panelID
        {
            get { return 280; }
        }
        public override bool isDestroy
        {
            get { return true; }
        }
        /// <summary>
        /// Only records the target stage, its difficulty and its chapter, and sets bscbar. The
        /// other overload, which opens the view, then keeps these values instead of resetting them
        /// from progress, so call this one before show(CopyType).
        /// </summary>
        public void show(uint copyId,bool showArrow = true)
        {
            this.selectCopyType = GetTypeByCopyId(copyId);
            this.selectSectionId = GetSectionByCopyId(copyId);
            this.selectMapId = copyId;
            this.bscbar = true;
        }
        /// <summary>
        /// When no stage was targeted, takes the requested difficulty. Unless that is Common while
        /// the task model holds a task map, it also sets sectionIDMax from the model's progress for
        /// that type. The view opens in every case.
        /// </summary>
        public void show(CopyType copyType = CopyType.Common, bool showArrow = true)
        {
            if (!bscbar) { 
                this.selectCopyType = copyType;
                if (copyType == CopyType.Common && Singleton<TaskModel>.Instance.TaskCopyMapId != 0)
                { }
                else
                {
                    this.sectionIDMax = Singleton<CopyPointMode>.Instance.getSectionIdByProgress(this.selectCopyType);
                }
            }
            this.OpenView();
        }
        UICenterOnChild centerOnChild;
        /// <summary>
        /// True between show(uint) and the first chapter selection. While it is set, SwitchCopyType
        /// keeps selectSectionId, onToggleC keeps selectMapId, and duiyingID scrolls to the chapter
        /// instead of only repositioning the grid. onToggleC clears it.
        /// </summary>
        bool bscbar = false;
        UIScrollBar scrollbar;

        /// <summary>
        /// Reads the dungeon tree, finds and wires the widgets, and builds the chapter list.
        /// </summary>
        protected override void Init()
        {
            items = new List<GameObject>();
            gradeids = new List<uint>();
            // Node 0 of the dungeon tree lists the chapter ids. gradeids receives each chapter's
            // level in the same order, so gradeids[i] belongs to the i-th chapter.
            uint[] sections = StringUtils.GetStringToUInt(BaseDataMgr.instance.GetSysDungeonTree(0).list);
            for (int i = 0; i < sections.Length; i++)
            {
                gradeids.Add(BaseDataMgr.instance.GetSysDungeonTree(sections[i]).lvl);
            }
            firstid = uint.Parse(StringUtils.GetValueListFromString(BaseDataMgr.instance.GetSysDungeonTree(0).list, ',')[0]);
            selectSectionId = firstid;
            scrollbar = NGUITools.FindInChild<UIScrollBar>(gameObject, "panelTop/scrollbar");
            btnBox = this.FindInChild<UIWidgetContainer>("panelTop/jiangli/box");
            box = FindChild("panelTop/jiangli/box");
            btnBox.onClick = this.onBoxClick;
            btn_fight = this.FindInChild<Button>("panelTop/remain/btn_fight");
            btn_fast_fight1 = this.FindInChild<Button>("panelTop/remain/btn_saodang1");
            btn_add = this.FindInChild<Button>("panelTop/remain/btn_add");
            btn_add.onClick = AddOnClick;
 
            // These handlers read selectMapId when clicked, not when wired, so they act on
            // whichever stage is highlighted at that moment.
            btn_fight.onClick = (GameObject o) => 
            {
                this.FihtOnClick(this.selectMapId);
            };
            btn_fast_fight1.onClick = (GameObject e) => 
            {
                this.FastFight1OnClick(btn_fast_fight1.gameObject, this.selectMapId);
            };
            btn_fast_fight2 = this.FindInChild<Button>("panelTop/remain/btn_saodang2");
            btn_fast_fight2.onClick = (GameObject f) => 
            {
                FastFightNOnClick(btn_fast_fight2.gameObject, this.selectMapId);
            };
            btn_fast_fight2Label = this.FindInChild<UILabel>("panelTop/remain/btn_saodang2/label");
            rtask = this.FindInChild<UILabel>("panelTop/remain/task");
            saodangjuanN = this.FindInChild<UILabel>("panelTop/remain/saodangjuanN");
            saodangjuan = this.FindInChild<UILabel>("panelTop/remain/saodangjuan");
            juanN = this.FindInChild<UISprite>("panelTop/remain/saodangjuanN/juanN");
            juan = this.FindInChild<UISprite>("panelTop/remain/saodangjuan/juan");
            // Both sweep-ticket labels use the same icon from the common atlas.
            this.juanN.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            this.juanN.spriteName = 100238u.ToString();
            this.juan.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            this.juan.spriteName = 100238u.ToString();
            this.saodangjuan.text = string.Format(LanguageManager.GetWord("CopyPointView_2500"), 1);
            // The detail template under CopydetailViews/Grid stays hidden; SelectCopyPoint only
            // uses it as the source to clone from.
            copydetailViews = NGUITools.FindInChild<UIScrollView>(gameObject, "CopydetailViews");
            itemparent = NGUITools.FindChild(gameObject, "CopydetailViews/Grid");
            item = NGUITools.FindChild(gameObject, "CopydetailViews/Grid/CopyDetailView");
            this.item.SetActive(false);
            centerOnChild = FindInChild<UICenterOnChild>("CopydetailViews/Grid");
            // initUI must run before initData, because initData clones zhangjieitem into
            // zhangjieGrid and adds each clone to itemCreat, and initUI is what finds or creates
            // all three.
            initUI();
            initData();
        }
        /// <summary>
        /// Asks for confirmation, showing the next purchase price, then asks the model for one
        /// extra attempt. The type sent is the enum value plus one, so Common sends 1, Elite 2 and
        /// Hard 3.
        /// </summary>
        void AddOnClick(GameObject go)
        {
            ConfirmMgr.Instance.ShowCommonAlert(this.GetAddWord(), "OK_CANCEL", () =>
            {
                Singleton<CopyPointMode>.Instance.AddCopyTimes(1, (byte)((byte)this.selectCopyType + 1));
            }, string.Empty, null, string.Empty, 0, null);
        }
        /// <summary>
        /// Builds the confirmation text from the purchase count of the current type. The prompt
        /// shows count + 1 as the number of this purchase, followed by the price for that count
        /// from price record 4904u. Any other type gives an empty string.
        /// </summary>
        string GetAddWord() {
            switch (this.selectCopyType)
            {
                case CopyType.Common:
                    return string.Format(LanguageManager.GetWord("CopyPointView_2600"), Singleton<CopyPointMode>.Instance.NormalAddTimes + 1) + GetMoney(4904u, Singleton<CopyPointMode>.Instance.NormalAddTimes);
                case CopyType.Elite:
                    return string.Format(LanguageManager.GetWord("CopyPointView_2600"), Singleton<CopyPointMode>.Instance.SuperAddTimes + 1) + GetMoney(4904u, Singleton<CopyPointMode>.Instance.SuperAddTimes);
                case CopyType.Hard:
                    return string.Format(LanguageManager.GetWord("CopyPointView_2600"), Singleton<CopyPointMode>.Instance.HardAddTimes + 1) + GetMoney(4904u, Singleton<CopyPointMode>.Instance.HardAddTimes); 
            }
            return string.Empty;
        }
        /// <summary>
        /// When the price record's money field is 1, the price is the diam entry at index times,
        /// held at the last entry once times reaches it. With four entries, times 2 gives diam[2]
        /// and times 7 gives diam[3]. The currency word appended depends on the same field.
        /// </summary>
        string GetMoney(uint id,uint times) {
            SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(id);
            if (priceVo.money == 1)
            {
                if (times >= (priceVo.diam.Length - 1))
                {
                    return priceVo.diam[priceVo.diam.Length - 1] + "贝利";
                }
                return priceVo.diam[times] + "贝利";
            }
            return priceVo.diam + "金币";
        }
        /// <summary>
        /// Creates one chapter entry per chapter id by cloning the hidden template. Each clone gets
        /// the chapter name on both its normal and highlighted label, and is named by its 1-based
        /// position.
        /// </summary>
        void initData()
        {
            this.sectionIdList = StringUtils.GetStringToUInt(BaseDataMgr.instance.GetSysDungeonTree(0).list);
            // jystart and knstart are the first chapters whose list has two and three entries.
            // Because a chapter's list holds one node per type index, these are the first chapters
            // that offer Elite and Hard.
            jystart = difficultyValue(2);
            knstart = difficultyValue(3);
            this.zhangjies.Clear();
            for (int i = 0; i < sectionIdList.Length; i++)
            {
                var item = NGUITools.AddChild(zhangjieGrid, this.zhangjieitem);
                NGUITools.FindInChild<UILabel>(item, "bg/name").text = BaseDataMgr.instance.GetSysDungeonTree(sectionIdList[i]).name;
                NGUITools.FindInChild<UILabel>(item, "highlight/name").text = BaseDataMgr.instance.GetSysDungeonTree(sectionIdList[i]).name;
                item.name = (i + 1) + string.Empty;
                this.zhangjies.Add(item);
                itemCreat.itemList.Add(item);
                // item and slect are declared inside the loop, so each toggle callback captures
                // its own entry and chapter id rather than the values from the last pass.
                uint slect = sectionIdList[i];
                // Only a switch to on is acted on. It records the entry as the selected chapter,
                // whose tips marker setBoxStatus later updates, and then runs onToggleC.
                item.GetComponent<UIToggle>().onStateChange = (s) => {
                    if (s)
                    {
                        this.selectZhangJie = item;
                        onToggleC(slect);
                    }
                };
                item.SetActive(true);
            }
        }
        
        /// <summary>
        /// Returns the id of the first chapter whose list has exactly start entries. If none
        /// matches, it returns the entry count of the last chapter scanned, or 0 when there are no
        /// chapters. For chapters 10, 11 and 12 with 1, 2 and 3 entries, start 2 gives 11 and start
        /// 3 gives 12.
        /// </summary>
        int difficultyValue(int start)
        {
            string[] temp = new string[0];
            for (int i = 0; i < sectionIdList.Length; i++)
            {
                temp = StringUtils.GetValueListFromString(BaseDataMgr.instance.GetSysDungeonTree(sectionIdList[i]).list, ',');
                if (temp.Length == start)
                {
                    return (int)sectionIdList[i];
                }
            }
            return temp.Length;
        }

        private void initUI()
        {
            allStarsReward = FindChild("AllStarsRewardView");
            allStarsReward.SetActive(false);
            //panelTop  
            btn_close = this.FindInChild<Button>("panelTop/btn_close");
            zhangjiename = this.FindInChild<UIScrollView>("panelTop/zhangjiename");
            zhangjieGrid = FindChild("panelTop/zhangjiename/Grid");
            itemCreat = zhangjieGrid.AddMissingComponent<ItemAsynCreater>();
            // This arrow helper sits over the chapter scroll view and works with itemCreat, which
            // receives every chapter entry in initData; duiyingID drives it.
            ScrollArrow = scrollbar.gameObject.AddMissingComponent<UIArrowScrollMove>().Init(zhangjiename.gameObject, itemCreat);
            ScrollArrow.autoHideBtn = false;
            // Each grid reposition also resets the scroll view, so a rebuilt or filtered chapter
            // list starts from its top.
            zhangjieGrid.GetComponent<UIGrid>().onReposition = zhangjiename.ResetPosition;
            // Entry "1" of the grid only serves as the clone template; it stays hidden and the
            // clones are shown instead.
            zhangjieitem = FindChild("panelTop/zhangjiename/Grid/1");
            zhangjieitem.SetActive(false);
            this.ckb_PT = this.FindInChild<UIToggle>("panelBottom/buttons/btn_pt");
            this.ckb_JY = this.FindInChild<UIToggle>("panelBottom/buttons/btn_jy");
            this.ckb_KN = this.FindInChild<UIToggle>("panelBottom/buttons/btn_kn");
            // All three tabs share onToggleChange, which tells them apart through
            // UIToggle.current.
            this.ckb_PT.onStateChange = this.ckb_JY.onStateChange = this.ckb_KN.onStateChange = this.onToggleChange;
            this.lblRemainTimes = this.FindInChild<UILabel>("panelTop/remain/times");
            this.starnums = this.FindInChild<UILabel>("panelTop/jiangli/box/star/Label");
            this.btn_close.onClick = this.CloseOnClick;

            // Second arrow helper, for the stage cards; ShowSelectMap scrolls it to the selected
            // card.
            itemCreatDetailView = itemparent.AddMissingComponent<ItemAsynCreater>();
            ScrollArrowDetailView = FindChild("ScrollArrowDetailView").AddMissingComponent<UIArrowScrollMove>().Init(copydetailViews.gameObject, itemCreatDetailView);  
            ScrollArrowDetailView.autoHideBtn = false;
        }

        /// <summary>
        /// Subscribes the three model events. CancelUpdateHandler removes exactly the same
        /// handlers, so the two lists must be kept in step.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<CopyPointMode>.Instance.dataUpdated += this.UpdateCopyView;
            Singleton<CopyMode>.Instance.dataUpdated += this.UpdataAllstarsReward;
            Singleton<GuildMode>.Instance.dataUpdated += this.UpdataGray;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<CopyPointMode>.Instance.dataUpdated -= this.UpdateCopyView;
            Singleton<CopyMode>.Instance.dataUpdated -= this.UpdataAllstarsReward;
            Singleton<GuildMode>.Instance.dataUpdated -= this.UpdataGray;
        }

        /// <summary>
        /// After opening, resolves the difficulty node of sectionIDMax and sets the tabs. The tab
        /// handlers then rebuild the chapter list and the stage cards.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            selectCopyTypeId = this.getIdBySectionAndCopyType(this.sectionIDMax, this.selectCopyType);
            func();
        }
        /// <summary>
        /// Switches exactly one tab on for the current type, then refreshes the attempts counter. A
        /// type outside the three leaves the tabs as they were.
        /// </summary>
        void func()
        {
            switch (this.selectCopyType)
            {
                case CopyType.Common:
                    this.ckb_PT.value = true;
                    this.ckb_JY.value = false;
                    this.ckb_KN.value = false;
                    break;
                case CopyType.Elite:
                    this.ckb_PT.value = false;
                    this.ckb_JY.value = true;
                    this.ckb_KN.value = false;
                    break;
                case CopyType.Hard:
                    this.ckb_PT.value = false;
                    this.ckb_JY.value = false;
                    this.ckb_KN.value = true;
                    break;
                default:
                    break;
            }
            this.UpdateSuperHardCount(this.selectCopyType);
        }
        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            // Releases the role lock on the main bottom-left view when this panel closes.
            Singleton<MainBottomLeftView>.Instance.RoleLocked = false;
        }
        

        /// <summary>
        /// Routes copy-point model events. A count update only rewrites the attempts label and
        /// fubennum. A copy-info update also re-greys the chapter entries for Elite and Hard, then
        /// rebuilds the stage cards and the star box for the current selection.
        /// </summary>
        private void UpdateCopyView(object sender, int code)
        {
            if (code == Singleton<CopyPointMode>.Instance.UPDATE_COPYS_INFO)
            {

            }
            else if (code == Singleton<CopyPointMode>.Instance.UPDATE_SUPER_HARD_COUNT)
            {
                this.UpdateSuperHardCount(this.selectCopyType);
            }
            else if (code == Singleton<CopyPointMode>.Instance.UPDATE_COPY_INFO)
            {
                if (this.selectCopyType == CopyType.Elite || this.selectCopyType == CopyType.Hard)
                {
                    this.UpdateCitySwitchingButton();
                }
                this.CopyPointOnClick();
                this.UpdateStarAwards();
            }
        }
        /// <summary>
        /// Refreshes the star box only when the reward group that was updated is the difficulty
        /// node shown now.
        /// </summary>
        private void UpdataAllstarsReward(object sender, int code)
        {
            if (code == Singleton<CopyMode>.Instance.UPDATE_ALLSTARS_REWARD && selectCopyTypeId == Singleton<CopyMode>.Instance.RewardGroupid)
            {
                this.UpdateStarAwards();
            }
        }
        private void UpdataGray(object sender, int code)
        {
            if (code == Singleton<GuildMode>.Instance.UPDATE_GUILD_DUNGE_GRAY)
            {
                UpdateGrayInfo();
            }
        }

        void UpdateGrayInfo() { 
        }

        /// <summary>
        /// Walks up the dungeon tree from a stage: its parent is the difficulty node, and that
        /// node's parent is the chapter. The difficulty node's position in the chapter's list is
        /// the copy type, so if chapter 12 lists "1201,1202" and the stage's parent is 1202, the
        /// type is value 1. Stage id 0, or a parent not found in the list, gives Common.
        /// </summary>
        private CopyType GetTypeByCopyId(uint copyId)
        {
            var type = CopyType.Common;
            if (copyId == 0) return type;
            var push = (uint)BaseDataMgr.instance.GetSysDungeonTree(copyId).parentId;
            var s = (uint)BaseDataMgr.instance.GetSysDungeonTree(push).parentId;
            var list = StringUtils.GetValueListFromString(BaseDataMgr.instance.GetSysDungeonTree(s).list, ',');
            for (int i = 0; i < list.Length; i++)
            {
                if (list[i] == push.ToString())
                {
                    type = (CopyType)i;
                    break;
                }
            }
            return type;
        }
        /// <summary>
        /// Uses the same two-step walk up as GetTypeByCopyId, but returns the chapter id, which is
        /// the stage's grandparent.
        /// </summary>
        private uint GetSectionByCopyId(uint copyId) {
            return (uint)BaseDataMgr.instance.GetSysDungeonTree((uint)BaseDataMgr.instance.GetSysDungeonTree(copyId).parentId).parentId;
        }

        /// <summary>
        /// A section id of 0 falls back to the first chapter before the chapter list and its
        /// enabled state are refreshed.
        /// </summary>
        private void UpdateCopyInfoByCity(CopyType copyType)
        {
            if (this.selectSectionId == 0)
            {
                this.selectSectionId = sectionIdList[0];
            }
            this.UpdateZhangjie();
            this.UpdateCitySwitchingButton();
        }

        /// <summary>
        /// Hides the chapters that do not offer the current type and selects one visible chapter.
        /// start counts the leading chapters to hide, so with chapters 10 to 20 and jystart 13,
        /// Elite hides the first three. The entry whose offset equals selectSectionId minus the
        /// first chapter id is chosen; if none matches, the first visible entry is. Switching its
        /// toggle on leads into onToggleC through the entry's callback.
        /// </summary>
        void UpdateZhangjie() {
            if (NGUITools.GetActiveChildrenCount(zhangjieGrid) <= sectionIdList.Length)
            {
                int start = 0;
                switch (selectCopyType)
                {
                    case CopyType.Elite:

                        start = jystart - (int)sectionIdList[0];
                        break;
                    case CopyType.Hard:
                        start = knstart - (int)sectionIdList[0];
                        break;
                }
                GameObject onChangeZhangjie = null;
                for (int i = 0; i < sectionIdList.Length; i++)
                {
                    GameObject di = zhangjies[i];
                    if (i < start)
                    {
                        UIToggle uit = di.GetComponent<UIToggle>();
                        // A grouped toggle cannot normally be switched off. optionCanBeNone is
                        // opened only for this reset, so that a hidden chapter cannot stay
                        // selected.
                        uit.optionCanBeNone = true;
                        uit.value = false;
                        uit.optionCanBeNone = false;
                        di.SetActive(false);
                    }
                    else
                    {
                        di.SetActive(true);
                        if (onChangeZhangjie == null) {
                            onChangeZhangjie = di;
                        }
                        if (selectSectionId - sectionIdList[0] == i)
                        {
                            onChangeZhangjie = di;
                        }
                    }

                }
                onChangeZhangjie.GetComponent<UIToggle>().value = true;
            }
        }
        /// <summary>
        /// With bscbar set, scrolls the chapter list to the target chapter; otherwise it only
        /// repositions the grid.
        /// </summary>
        void duiyingID()
        {
            if (this.bscbar)
            {
                int djselectsectionIDMax = 0;

                // The target is sectionIDMax clamped to the Common progress chapter. It becomes a
                // position among the visible entries by subtracting the first chapter id minus one
                // and the number of hidden leading chapters. Target 12 with first chapter 10 and
                // nothing hidden gives 3; for Elite with jystart 12 the offset is 2, giving 1.
                if (sectionIDMax <= Singleton<CopyPointMode>.Instance.getSectionIdByProgress(CopyType.Common))
                {
                    djselectsectionIDMax = (int)this.sectionIDMax;

                }
                else
                {
                    djselectsectionIDMax = (int)Singleton<CopyPointMode>.Instance.getSectionIdByProgress(CopyType.Common);
                }
                int djjystart=0;
                switch (selectCopyType)
                {
                    case CopyType.Elite:

                        djjystart = jystart - (int)sectionIdList[0];
                        break;
                    case CopyType.Hard:
                        djjystart = knstart - (int)sectionIdList[0];
                        break;
                }
                ScrollArrow.AutoMoveAppointedPosionY(djselectsectionIDMax - ((int)sectionIdList[0] - 1) - djjystart);
            }
            else {
                this.zhangjieGrid.GetComponent<UIGrid>().Reposition();
            }
        }

        /// <summary>
        /// Handles a chapter selection. Unless a stage was targeted through show(uint), it drops
        /// the selected stage so the chapter's first stage gets highlighted. It then resolves the
        /// difficulty node, rebuilds the cards and star box, and clears bscbar so later selections
        /// behave normally.
        /// </summary>
        private void onToggleC(uint slect)
        {
            this.selectSectionId = slect;
            if (!this.bscbar) {
                this.selectMapId = 0;
            }            
            this.selectCopyTypeId = this.getIdBySectionAndCopyType(slect, this.selectCopyType);
            this.CopyPointOnClick();
            this.UpdateStarAwards();
            bscbar = false;
        }

        void Jiangli()
        {
        }

        /// <summary>
        /// Enables and colours the chapter entries up to offset sectionIDMax - firstid and greys
        /// out the rest with their collider off. Each entry's tips marker shows when that chapter's
        /// star box for the current type is claimable. The tab markers are refreshed afterwards.
        /// </summary>
        private void UpdateCitySwitchingButton()
        {
            for (int i = 0; i < sectionIdList.Length; i++)
            {
                if (i <= (sectionIDMax - firstid))
                {
                    this.zhangjies[i].GetComponent<BoxCollider>().enabled = true;
                    NGUITools.FindInChild<UISprite>(this.zhangjies[i], "bg").spriteName = "anniu7";
                    NGUITools.FindInChild<UILabel>(this.zhangjies[i], "bg/name").color = new Color(103 / 255f, 84 / 255f, 70 / 255f);
                }
                else
                {
                    this.zhangjies[i].GetComponent<BoxCollider>().enabled = false;
                    NGUITools.FindInChild<UISprite>(this.zhangjies[i], "bg").spriteName = "anniu6_hui";
                    NGUITools.FindInChild<UILabel>(this.zhangjies[i], "bg/name").color = new Color(62 / 255f, 59 / 255f, 57 / 255f);
                }
                var id = this.getIdBySectionAndCopyType(this.sectionIdList[i], this.selectCopyType);
                NGUITools.FindChild(this.zhangjies[i], "tips").SetActive(this.GetBoxStatus(id) == CopyBoxAwardStatus.Enough);
            }
            this.UpdateCopyTypeTips();
        }
        /// <summary>
        /// Each tab's marker is hidden first, then shown again if any chapter has a claimable box
        /// for that type.
        /// </summary>
        private void UpdateCopyTypeTips()
        {
            var pTTips = NGUITools.FindChild(this.ckb_PT.gameObject, "tips");
            var jYTips = NGUITools.FindChild(this.ckb_JY.gameObject, "tips");
            var kNTips = NGUITools.FindChild(this.ckb_KN.gameObject, "tips");
            pTTips.SetActive(false);
            this.UpdateCopyTypeTips(CopyType.Common, pTTips);
            jYTips.SetActive(false);
            this.UpdateCopyTypeTips(CopyType.Elite, jYTips);
            kNTips.SetActive(false);
            this.UpdateCopyTypeTips(CopyType.Hard, kNTips);
        }
        /// <summary>
        /// Stops at the first chapter whose box for this type is claimable.
        /// </summary>
        private void UpdateCopyTypeTips(CopyType type, GameObject tips)
        {
            for (int i = 0; i < this.sectionIdList.Length; i++)
            {
                var id = this.getIdBySectionAndCopyType(this.sectionIdList[i], type);
                if (this.GetBoxStatus(id) == CopyBoxAwardStatus.Enough)
                {
                    tips.SetActive(true);
                   return;
                }
            }
        }
        /// <summary>
        /// Shows the star total of the current difficulty node and sets the box's look from its
        /// reward states.
        /// </summary>
        public void UpdateStarAwards()
        {
            this.starnums.text = "X" + Singleton<CopyPointMode>.Instance.getSectionTotalStars(this.selectCopyTypeId).ToString();
            this.setBoxStatus(this.box, this.GetBoxStatus(this.selectCopyTypeId));
        }
        /// <summary>
        /// Folds the per-tier reward states into one. Exactly three claimed gives Get; otherwise
        /// any claimable tier gives Enough; otherwise NotEnough. For example, [Get, Enough,
        /// NotEnough] gives Enough and [Get, Get, Get] gives Get.
        /// </summary>
        public CopyBoxAwardStatus GetBoxStatus(uint copyId)
        {
            CopyBoxAwardStatus status = CopyBoxAwardStatus.NotEnough;
            List<CopyBoxAwardStatus> starAwardStatusList = Singleton<CopyPointMode>.Instance.getStarAwardStatusList(copyId);
            int claimedCount = 0;
            int claimableCount = 0;
            for (int i = 0; i < starAwardStatusList.Count; i++)
            {
                if (starAwardStatusList[i] == CopyBoxAwardStatus.Get)
                {
                    claimedCount++;
                }
                else if (starAwardStatusList[i] == CopyBoxAwardStatus.Enough)
                {
                    claimableCount++;
                }
            }
            if (claimedCount == 3)
            {
                status = CopyBoxAwardStatus.Get;
            }
            else if (claimableCount > 0)
            {
                status = CopyBoxAwardStatus.Enough;
            }
            return status;
        }

        /// <summary>
        /// The highlighted sprite appears only when all rewards are claimed; the plain one shows
        /// otherwise. A claimable box pulses and shows the effect child named 10034, loading it the
        /// first time it is needed. Any other state hides the effect and pauses the pulse.
        /// </summary>
        private void setBoxStatus(GameObject box, CopyBoxAwardStatus status = CopyBoxAwardStatus.NotEnough)
        {
            var nbag = NGUITools.FindInChild<UISprite>(box, "background");
            var highlight = NGUITools.FindInChild<UISprite>(box, "hightlight");

            highlight.SetActive(status == CopyBoxAwardStatus.Get);
            nbag.SetActive(!highlight.gameObject.activeSelf);

            #region 添加动画效果
            var scale = nbag.gameObject.GetComponent<TweenScale>();
            var play = nbag.gameObject.GetComponent<TweenPlay>();
            GameObject effBox = NGUITools.FindChild(box, 10034.ToString());
            if (status == CopyBoxAwardStatus.Enough)
            {
                if (scale != null && play != null)
                {
                    SetTweenInfo(scale, play);
                }
                else
                {
                    // The tween components are added only when missing, and later calls reuse
                    // them, resetting only their settings.
                    scale = nbag.gameObject.AddComponent<TweenScale>().GetComponent<TweenScale>();
                    play = nbag.gameObject.AddComponent<TweenPlay>().GetComponent<TweenPlay>();
                    SetTweenInfo(scale, play);
                }
                if (effBox != null)
                {
                    effBox.SetActive(true);
                    NGUITools.SetLayer(effBox, LayerMask.NameToLayer("TopUI"));
                }
                else
                {
                    loadBoxEffect(box);
                }
            }
            else
            {
                if (effBox != null)
                {
                    effBox.SetActive(false);
                }
                if (play != null)
                {
                    play.Pause();
                }
            }
            #endregion      

            // Keeps the selected chapter's marker and the tab markers in step with the box state.
            if (this.selectZhangJie != null)
            {
                NGUITools.FindChild(this.selectZhangJie, "tips").SetActive(status == CopyBoxAwardStatus.Enough);
            }
            this.UpdateCopyTypeTips();
        }

        /// <summary>
        /// Pulses the box between 0.9 and 1.1 scale over half a second, in ping-pong.
        /// </summary>
        void SetTweenInfo(TweenScale tsc, TweenPlay tpl)
        {
            tsc.from = new Vector3(0.9f, 0.9f, 0.9f);
            tsc.to = new Vector3(1.1f, 1.1f, 1.1f);
            tsc.duration = 0.5f;
            tsc.style = UITweener.Style.PingPong;
            tpl.style = UITweener.Style.PingPong;
            tpl.PlayForward();
        }

        /// <summary>
        /// Loads the box effect asynchronously. The callback stops if the box or the panel is gone
        /// by then. It looks for an existing child first, because an earlier request may have
        /// attached one while this load was pending.
        /// </summary>
        void loadBoxEffect(GameObject box)
        {
            string url = UrlUtils.GetUIEffectUrl(10034.ToString());
            AssetManager.Instance.LoadAsset<GameObject>(url, (obj) =>
            {
                if (box == null || gameObject == null)
                {
                    return;
                }
                GameObject
                      tmpGameObj = null;
                for (int i = 0; i < box.transform.childCount; i++)
                {
                    var tmpObj = box.transform.GetChild(i).gameObject;
                    if (tmpObj.name == 10034.ToString())
                    {
                        tmpGameObj = tmpObj;
                        break;
                    }
                }

                if (tmpGameObj == null)
                {
                    // A new instance is parented under the box, hidden, resized and moved. Its
                    // animator is turned off and its particles are shrunk: size is halved and
                    // speed divided by 200, so a start speed of 4 becomes 0.02.
                    tmpGameObj = GameObject.Instantiate(obj);
                    CommonEffectControler.DoGameObject(tmpGameObj, url);
                    tmpGameObj.SetActive(false);
                    tmpGameObj.name = 10034.ToString();
                    tmpGameObj.transform.parent = box.transform;
                    tmpGameObj.transform.localScale = new Vector3(1.15f, 1.15f, 1.15f);
                    tmpGameObj.transform.localPosition = new Vector3(-7.7f, 11.13f, 0);
       

                    (tmpGameObj.GetComponentInChildren<Animator>()).enabled = false;
                    ParticleSystem[] particles = tmpGameObj.GetComponentsInChildren<ParticleSystem>(true);
                    foreach (ParticleSystem pp in particles)
                    {
                        pp.startSize = pp.startSize / 2;
                        pp.startSpeed = pp.startSpeed / 200;
                    }
                    NGUITools.SetLayer(tmpGameObj, LayerMask.NameToLayer("TopUI"));
                }

                List<CopyBoxAwardStatus> statusList = Singleton<CopyPointMode>.Instance.getStarAwardStatusList(this.selectCopyTypeId);
                // Visibility is decided when the asset arrives, from the box state at that moment,
                // and the effect stays hidden while the detail view is open.
                tmpGameObj.SetActive(GetBoxStatus(this.selectCopyTypeId) == CopyBoxAwardStatus.Enough && !Singleton<CopyDetailView>.Instance.IsOpened);
            }, null, true, true, Priority.defalt);
        }

        /// <summary>
        /// Closing goes through CopyView, and the map-point click flag is set again.
        /// </summary>
        private void CloseOnClick(GameObject go)
        {
            Singleton<CopyView>.Instance.CloseView();
            ClickEventHandler.HitMapPoint = true;
        }

        /// <summary>
        /// Opens the star reward view for the difficulty node shown now.
        /// </summary>
        private void onBoxClick(GameObject go)
        {
            Singleton<StarRewardView>.Instance.OpenView(selectCopyTypeId);
        }

        /// <summary>
        /// Only the tab that turns on is handled, and the order of calls matters. SwitchCopyType
        /// first resolves the chapter and the node. UpdateSuperHardCount sets fubennum before
        /// CopyPointOnClick uses it to cap the sweep count. The chapter list is rebuilt before
        /// duiyingID scrolls it.
        /// </summary>
        private void onToggleChange(bool state)
        {
            if (state)
            {
                if (UIToggle.current == this.ckb_PT)
                {
                    this.SwitchCopyType(CopyType.Common);
                }
                else if (UIToggle.current == this.ckb_JY)
                {
                    this.SwitchCopyType(CopyType.Elite);
                }
                else
                {
                    this.SwitchCopyType(CopyType.Hard);
                }
                this.UpdateStarAwards();
                this.UpdateCopyInfoByCity(this.selectCopyType);
                this.UpdateSuperHardCount(this.selectCopyType);
                duiyingID();
                CopyPointOnClick();
            }
        }

        /// <summary>
        /// Changing the type drops the selected stage. The maximum chapter comes from the player's
        /// level. If the first threshold above the level is at index i, the result is i + 9; a
        /// level at or above the last threshold gives count + 9; level 1 with a first threshold of
        /// 1 gives 10. For example, thresholds [1, 10, 20] and level 15 stop at index 2, giving 11.
        /// </summary>
        private void SwitchCopyType(CopyType type)
        {
            if (selectCopyType != type)
            {
                selectMapId = 0;
            }
            this.selectCopyType = type;
            for (int i = 0; i < gradeids.Count; i++)
            {
                if (gradeids[0] == 1 && MeVo.instance.Level == 1)
                {
                    this.sectionIDMax = 10;
                    break;
                }
                if (MeVo.instance.Level >= gradeids[gradeids.Count - 1])
                {
                    sectionIDMax = (uint)(gradeids.Count + 9);
                }
                if (MeVo.instance.Level < gradeids[i])
                {
                    sectionIDMax = (uint)(i + 9);
                    break;
                }
            }
            // Without a targeted stage, the selection jumps to the highest allowed chapter.
            if (!this.bscbar)
            {
                this.selectSectionId = sectionIDMax;
            }
            this.selectCopyTypeId = this.getIdBySectionAndCopyType(this.selectSectionId, this.selectCopyType);
        }

        #region 基础关卡逻辑    

        public string[] idList;
        /// <summary>
        /// Pooled stage cards in creation order. items[i] is the card for idList[i], which
        /// GetUIByMapId and GetMapIdByUI rely on.
        /// </summary>
        List<GameObject> items;
        GameObject item;
        GameObject itemparent;
        UIScrollView copydetailViews;
        /// <summary>
        /// Count used by the multi-sweep button: the stage's allowed entries, capped by the
        /// remaining attempts of the type.
        /// </summary>
        Byte Nsaodang;
        /// <summary>
        /// Remaining attempts of the current type, set by UpdateSuperHardCount.
        /// </summary>
        UInt32 fubennum;

        /// <summary>
        /// Chapter entry that was last switched on; setBoxStatus updates its tips marker.
        /// </summary>
        private GameObject selectZhangJie;     

        /// <summary>
        /// First chapters offering Elite and Hard, from difficultyValue; UpdateZhangjie and
        /// duiyingID use them to skip earlier chapters.
        /// </summary>
        int jystart;
        int knstart;

        /// <summary>
        /// Reads the stage ids of the current difficulty node and rebuilds the stage cards.
        /// </summary>
        void CopyPointOnClick()
        {
            this.idList = StringUtils.GetValueListFromString(
                BaseDataMgr.instance.GetSysDungeonTree(this.selectCopyTypeId).list, ',');
            this.SelectCopyPoint();
        }

        /// <summary>
        /// Shows one pooled card per stage id and hides the rest. Any missing card is created by
        /// cloning the template under the name CopyDetailView plus its index. InitC fills every
        /// listed card, then the grid is repositioned and the selected stage highlighted. A
        /// selected id of 0 becomes the first stage.
        /// </summary>
        public void SelectCopyPoint()
        {
            int i = 0;
            foreach (GameObject gBj in items)
            {
                if (i < idList.Length)
                {
                    gBj.SetActive(true);
                    i++;
                }
                else {
                    gBj.SetActive(false);
                }
            }

            if (selectMapId == 0)
            {
                selectMapId = uint.Parse(idList[0]);
            }
            for (int i1 = 0; i1 < idList.Length; i1++)
            {
                GameObject gobj = NGUITools.FindChild(gameObject, "CopydetailViews/Grid/CopyDetailView" + i1);
                if (gobj != null)
                {
                }
                else
                {
                    gobj = NGUITools.AddChild(itemparent, this.item);
                    gobj.name = "CopyDetailView" + i1;
                    gobj.SetActive(true);
                    items.Add(gobj);
                    itemCreatDetailView.itemList.Add(gobj);
                }
                this.InitC(i1, uint.Parse(idList[i1]));

            }
            itemparent.GetComponent<UIGrid>().Reposition();
            this.ShowSelectMap();
        }
        /// <summary>
        /// Returns the card at the same index as mapId in idList, or null when the id is not
        /// listed.
        /// </summary>
        GameObject GetUIByMapId(uint mapId)
        {
            GameObject ret = null;
            for (int i = 0; i < idList.Length; i++)
            {
                if (uint.Parse(idList[i]) == mapId)
                {
                    ret = items[i];
                    break;
                }
            }
            return ret;
        }
        /// <summary>
        /// Reverse of GetUIByMapId; gives 0 when the object is not among the first idList.Length
        /// cards.
        /// </summary>
        uint GetMapIdByUI(GameObject go)
        {
            uint ret = 0;
            for (int i = 0; i < idList.Length; i++)
            {
                if (items[i] == go)
                {
                    ret = uint.Parse(idList[i]);
                    break;
                }
            }
            return ret;
        }
        /// <summary>
        /// Highlights the selected card, sets the sweep counts, scrolls to the card and decides
        /// which action widgets are shown.
        /// </summary>
        void ShowSelectMap()
        {
            var row = 0;
            SysMapVo data = BaseDataMgr.instance.GetMapVo(selectMapId);
            for (int i = 0; i < idList.Length; i++)
            {
                var icmap = NGUITools.FindInChild<UISprite>(items[i], "Right/background");
                var highlight = NGUITools.FindInChild<UISprite>(items[i], "Right/select");
                icmap.SetActive(uint.Parse(idList[i]) != selectMapId);
                highlight.SetActive(uint.Parse(idList[i]) == selectMapId);
                if (uint.Parse(idList[i]) == selectMapId)
                {
                    // The scroll target stays 0 for the first two cards and is index + 1 after
                    // that, so selecting the fourth card (index 3) scrolls to 4.
                    if (i > 1)
                    {
                        row = i + 1;
                    }
                    PCustomDataType.PDungeonMapInfo pinfo = Singleton<CopyPointMode>.Instance.GetPointInfo(selectMapId);
                    byte sdjcounts = 0;
                    if (pinfo == null)
                    {
                        sdjcounts = (byte)data.enter_count;
                    }
                    else
                    {
                    }

                    // Clamped to fubennum: 5 allowed entries with 3 attempts left gives 3.
                    Nsaodang = sdjcounts > fubennum ? (byte)fubennum : sdjcounts;

                    // The single-sweep ticket label shows 0 when Nsaodang is 0, and 1 otherwise.
                    if (Nsaodang == 0)
                    {
                        saodangjuan.text = string.Format(LanguageManager.GetWord("CopyPointView_2500"), Nsaodang);
                    }
                    else {
                        saodangjuan.text = string.Format(LanguageManager.GetWord("CopyPointView_2500"), 1);
                    } 

                    saodangjuanN.text = string.Format(LanguageManager.GetWord("CopyPointView_2500"), Nsaodang);
                    btn_fast_fight2Label.text = string.Format(LanguageManager.GetWord("CopyPointView_2400"), Nsaodang);
                }
            }
            ScrollArrowDetailView.AutoMoveAppointedPosion(row);
            // With a prerequisite task, the buttons show only once the model reports the stage
            // open; otherwise the task name is shown in red. Without one, the buttons show if the
            // stage's chapter is within sectionIDMax and the stage is open. Failing that, a
            // message names the first prerequisite map when there is one; with none, the buttons
            // show.
            SysTask preTask = BaseDataMgr.instance.GetDataById<SysTask>((uint)data.pre_taskid);
            if (preTask != null)
            {
                if (Singleton<CopyPointMode>.Instance.IsOpendCopy(selectMapId))
                {
                    btn_fight.SetActive(true);
                    btn_fast_fight1.SetActive(true);
                    btn_fast_fight2.SetActive(true);
                    NGUITools.SetActive(saodangjuan, true);
                    NGUITools.SetActive(saodangjuanN, true);
                    NGUITools.SetActive(rtask, false);
                }
                else
                {
                    rtask.text = string.Format(LanguageManager.GetWord("CopyPointView_1500"), ColorConst.RedText(preTask.name));
                    NGUITools.SetActive(rtask, true);
                    btn_fight.SetActive(false);
                    btn_fast_fight1.SetActive(false);
                    btn_fast_fight2.SetActive(false);
                    NGUITools.SetActive(saodangjuan, false);
                    NGUITools.SetActive(saodangjuanN, false);
                }
            }
            else if (selectSectionId <= sectionIDMax && Singleton<CopyPointMode>.Instance.IsOpendCopy(selectMapId))
            {
                btn_fight.SetActive(true);
                btn_fast_fight1.SetActive(true);
                btn_fast_fight2.SetActive(true);
                NGUITools.SetActive(saodangjuan, true);
                NGUITools.SetActive(saodangjuanN, true);
                NGUITools.SetActive(rtask, false);
            }
            else if(StringUtils.GetValueListFromString(data.pre_mapid, ',').Length>0)
            {
                rtask.text = LanguageManager.GetWord("CopyPointView_2200") + BaseDataMgr.instance.GetMapVo(uint.Parse(StringUtils.GetValueListFromString(data.pre_mapid, ',')[0])).name + LanguageManager.GetWord("CopyPointView_2300");
                NGUITools.SetActive(rtask, true);
                btn_fight.SetActive(false);
                btn_fast_fight1.SetActive(false);
                btn_fast_fight2.SetActive(false);
                NGUITools.SetActive(saodangjuan, false);
                NGUITools.SetActive(saodangjuanN, false);
            }
            else
            {
                btn_fight.SetActive(true);
                btn_fast_fight1.SetActive(true);
                btn_fast_fight2.SetActive(true);
                NGUITools.SetActive(saodangjuan, true);
                NGUITools.SetActive(saodangjuanN, true);
                NGUITools.SetActive(rtask, false);
            }
            // Whatever is visible, IsNumCan then decides whether the buttons respond.
            IsNumCan(selectMapId);
        }

        /// <summary>
        /// Updates the attempts label and fubennum for the given type.
        /// </summary>
        private void UpdateSuperHardCount(CopyType copyType = CopyType.Common)
        {
            switch (copyType)
            {
                case CopyType.Common:
                    lblRemainTimes.text = LanguageManager.GetWord("CopyPointView_1700") + Singleton<CopyPointMode>.Instance.NormalRemainTimes;
                    fubennum = Singleton<CopyPointMode>.Instance.NormalRemainTimes;
                    break;
                case CopyType.Elite:
                    lblRemainTimes.text = LanguageManager.GetWord("CopyPointView_1800") + Singleton<CopyPointMode>.Instance.SuperRemainTimes;
                    fubennum = Singleton<CopyPointMode>.Instance.SuperRemainTimes;
                    break;
                case CopyType.Hard:
                    lblRemainTimes.text = LanguageManager.GetWord("CopyPointView_1900") + Singleton<CopyPointMode>.Instance.HardRemainTimes;
                    fubennum = Singleton<CopyPointMode>.Instance.HardRemainTimes;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Returns the node id at index (int)copyType of the chapter's list. uint.MaxValue, or an
        /// index past the end of the list, gives 0. For a chapter listing "1001,1002", Elite gives
        /// 1002 and Hard gives 0.
        /// </summary>
        public uint getIdBySectionAndCopyType(uint section, CopyType copyType)
        {
            if (section == uint.MaxValue) return 0;
            string[] list = StringUtils.GetValueListFromString(BaseDataMgr.instance.GetSysDungeonTree(section).list, ',');
            if ((int)copyType >= list.Length) return 0;
            return uint.Parse(list[(int)copyType]);
        }
        #endregion

        #region detailview        
        /// <summary>
        /// Fills the card at index num for mapId. The widget and data fields below are shared, so
        /// each call rebinds them to this card before ShowCopyDetailView writes into it. The
        /// container lists are cleared and refilled with this card's three item slots and one
        /// monster slot.
        /// </summary>
        protected void InitC(int num, uint mapId)
        {
            monsterList.Clear();
            goodsList2.Clear();
            string root = ("CopydetailViews/Grid/CopyDetailView" + num);
            this.copyName = this.FindInChild<UILabel>(root + "/top/section/name");
            this.recommendFightValue = this.FindInChild<UILabel>(root + "/Right/fightValue");
            this.remainTimes = this.FindInChild<UILabel>(root + "/Right/sd_count");
            this.insLvl = this.FindInChild<UILabel>(root + "/Right/insLvl");
            stars = this.FindInChild<Transform>(root + "/Right/star");
            goods2Grid = this.FindInChild<UIGrid>(root + "/Left/itemGrid2");
            monstersGrid = this.FindInChild<UIGrid>(root + "/Left/monsterGrid");
            goodsList2.Add(FindChild(root + "/Left/itemGrid2/1").AddMissingComponent<ItemContainer>().initContainer());
            goodsList2.Add(FindChild(root + "/Left/itemGrid2/2").AddMissingComponent<ItemContainer>().initContainer());
            goodsList2.Add(FindChild(root + "/Left/itemGrid2/3").AddMissingComponent<ItemContainer>().initContainer());
            monsterList.Add(FindChild(root + "/Left/monsterGrid/1").AddMissingComponent<MonsterContainer>().Init(true));

            UIWidgetContainer containerDetailView = this.FindInChild<UIWidgetContainer>(root);
            // A click on a card maps the clicked object back to its stage id and redoes the
            // highlighting.
            containerDetailView.onClick = (go) =>
            {
                this.selectMapId = this.GetMapIdByUI(go);
                ShowSelectMap();
            };
            this.copyPointData = Singleton<CopyPointMode>.Instance.GetPointInfo(mapId);
            this.copyMap = BaseDataMgr.instance.GetMapVo(mapId);
            ShowCopyDetailView(mapId);
        }
        /// <summary>
        /// Logs a newbie step, then enters the stage. When CheckShowQuitTips returns true, the
        /// method stops and the entry is left to the callback passed in. That callback asks for
        /// confirmation first when a player at level 30 or below enters a copy map whose
        /// recommended fight capacity exceeds theirs; the second choice closes all views and opens
        /// a UI guide. Each entry stores the stage as last_fight_copyid.
        /// </summary>
        private void FihtOnClick(uint mapId)
        {
            StatisLog.SendNewbieStep(10080);
            if (ExperienceMode.CheckShowQuitTips(() =>
            {
                if (MeVo.instance.Level <= 30 && CopyMode.isCopyMap(copyMap) && (UInt64)copyMap.fight_capacity > MeVo.instance.FightPoint)
                {
                    ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("CopyDetailView_300"), "OK_CANCEL", () =>
                    {
                        Singleton<MapMode>.Instance.changeScene(mapId, false, 5, 1.8f);
                    }, LanguageManager.GetWord("CopyDetailView_400"), () =>
                    {
                        ViewManager.CloseAllView();
                        Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(107);
                    }, LanguageManager.GetWord("CopyDetailView_500"));
                }
                else
                {
                    Singleton<MapMode>.Instance.changeScene(mapId, false, 5, 1.8f);
                }
                LocalVarManager.SetInt("last_fight_copyid", (int)mapId, false);
            }))
            {
                return;
            }
            Singleton<MapMode>.Instance.changeScene(mapId, false, 5, 1.8f);
            LocalVarManager.SetInt("last_fight_copyid", (int)mapId, false);
        }

        List<MonsterContainer> monsterList = new List<MonsterContainer>();
        List<ItemContainer> goodsList2 = new List<ItemContainer>();
        UIGrid goods2Grid;
        UIGrid monstersGrid;
        UILabel copyName;
        UILabel remainTimes;
        UILabel insLvl;
        UILabel recommendFightValue;
        Transform stars;
        PCustomDataType.PDungeonMapInfo copyPointData;
        SysMapVo copyMap;
        int maxFightNum;
        int remainCopyTimes;
        uint[] awardIdList;
        UIAtlas monsterHeadIconAtlas;
        /// <summary>
        /// Fills the card with the name, recommended fight capacity, lit stars and
        /// remaining-entries line. Below the stage level, the unlock text replaces the count;
        /// scaling a label to zero hides it while it stays active. An enter_count of 0 shows the
        /// unlimited text and sets remainCopyTimes to -1.
        /// </summary>
        private void ShowCopyDetailView(uint mapId)
        {
            SysMapVo data = BaseDataMgr.instance.GetMapVo(mapId);
            copyName.text = data.name;
            recommendFightValue.text = ColorConst.Color2Text(LanguageManager.GetWord("CopyDetailView_100")) + ColorConst.Color2Text(data.fight_capacity.ToString());
            int starNum = Singleton<CopyPointMode>.Instance.GetStarNum(mapId);
            // Star slots 1 to 3 light up while their index is at most the star count, so 2 stars
            // light the first two.
            for (int starIndex = 1; starIndex <= 3; starIndex++)
            {
                stars.Find(starIndex + "/star1").gameObject.SetActive(starIndex <= starNum);
            }
            int maxNum = data.enter_count;
            if (MeVo.instance.Level < data.lvl)
            {
                this.remainTimes.transform.localScale = Vector3.zero;
                this.insLvl.transform.localScale = Vector3.one;
                this.insLvl.text = data.lvl + "级解锁";
            }
            else if (maxNum == 0)
            {
                this.remainTimes.transform.localScale = Vector3.one;
                this.insLvl.transform.localScale = Vector3.zero;
                remainCopyTimes = -1;
                remainTimes.text = LanguageManager.GetWord("CopyDetailView_200");
            }
            else
            {
                this.remainTimes.transform.localScale = Vector3.one;
                this.insLvl.transform.localScale = Vector3.zero;
                if (copyPointData == null)
                {
                    remainCopyTimes = maxNum;
                }
                else
                {
                }
                remainTimes.text = remainCopyTimes + "/" + maxNum;
            }

            ShowDrops(this.goodsList2, CopyMode.GetGoodsRewards(mapId, 4), this.goods2Grid);
            ShowMonsters(this.monsterList, mapId);
        }
        /// <summary>
        /// Treats the array as pairs of item id and count. Container i shows pair i while i &lt;
        /// Length / 2, so [501, 2, 502, 1] fills two containers and hides a third.
        /// </summary>
        void ShowFirstGoods(List<ItemContainer> goodsList, uint[] awardIdList, UIGrid grid)
        {
            int index = 0;
            for (int i = 0; i < goodsList.Count; i++)
            {
                if (i < awardIdList.Length / 2)
                {
                    var itemid = awardIdList[index];
                    var count = awardIdList[index + 1];
                    goodsList[i].gameObject.SetActive(true);     
                    goodsList[i].setGoods(itemid, 0, true);   
                    goodsList[i].setItemCount(count,true);    
                    goodsList[i].updateGoodsSprite();
                }
                else
                {
                    goodsList[i].gameObject.SetActive(false);
                }
                index += 2;
            }
            grid.Reposition();
        }
        /// <summary>
        /// Each container shows one drop id in order, and containers beyond the drop count are
        /// hidden: 2 drops with 3 containers hides the third.
        /// </summary>
        void ShowDrops(List<ItemContainer> goodsList, uint[] awardIdList, UIGrid grid)
        {
            for (int i = 0; i < goodsList.Count; i++)
            {
                if (i < awardIdList.Length)
                {
                    uint itemid = awardIdList[i];
                    goodsList[i].gameObject.SetActive(true);
                    goodsList[i].setGoods(itemid, 0, true);                   
                    goodsList[i].updateGoodsSprite();
                }
                else
                {
                    goodsList[i].gameObject.SetActive(false);
                }
            }
            grid.Reposition();

        }

        /// <summary>
        /// The stage node's icon field is parsed as a monster id and shown in the single monster
        /// slot.
        /// </summary>
        void ShowMonsters(List<MonsterContainer> monList, uint mapid)
        {
            string characteriStr = BaseDataMgr.instance.GetSysDungeonTree(mapid).icon;
            monList[0].setMonster(uint.Parse(characteriStr), ViewLayer.TopUILabyer, false, true);
        }

        /// <summary>
        /// Stores the stage on the model, then asks the fast-fight helper for one sweep, passing
        /// the remaining attempts.
        /// </summary>
        void FastFight1OnClick(GameObject go, uint mapid)
        {
            Singleton<CopyPointMode>.Instance.selectedCopyPoint = mapid;
            Singleton<FastFightHelp>.Instance.FastFightJudge(mapid, 1, go.GetComponent<Button>(), false, fubennum);
        }
         
        /// <summary>
        /// Works like the single sweep, but asks for Nsaodang sweeps.
        /// </summary>
        void FastFightNOnClick(GameObject go, uint mapid)
        {
            Singleton<CopyPointMode>.Instance.selectedCopyPoint = mapid;
            Singleton<FastFightHelp>.Instance.FastFightJudge(mapid, Nsaodang, go.GetComponent<Button>(), false, fubennum);
        }
        /// <summary>
        /// Decides whether the buttons respond. Fighting needs remaining attempts for the current
        /// type, a remainCopyTimes other than 0 (the -1 of unlimited stages passes), and the stage
        /// level reached. Sweeping needs all of that plus three stars. The background sprites are
        /// reset to white whatever the outcome.
        /// </summary>
        private void IsNumCan(uint mapId)
        {
            bool isCommonCanFight = false;
            bool isCanSD = false;
            SysMapVo data = BaseDataMgr.instance.GetMapVo(mapId);
            PCustomDataType.PDungeonMapInfo pinfo = Singleton<CopyPointMode>.Instance.GetPointInfo(mapId);

            int maxNum = data.enter_count;
            if (maxNum == 0)
            {
                remainCopyTimes = -1;
            }
            else if (pinfo == null)
            {
                remainCopyTimes = maxNum;
            }
            else
            {
            }
            switch (selectCopyType)
            {
                case CopyType.Common:
                    if (Singleton<CopyPointMode>.Instance.NormalRemainTimes > 0 && remainCopyTimes != 0 && MeVo.instance.Level >= data.lvl)
                    {
                        isCommonCanFight = true;
                        isCanSD = true;
                    }
                    break;
                case CopyType.Elite:
                    if (Singleton<CopyPointMode>.Instance.SuperRemainTimes > 0 && remainCopyTimes != 0 && MeVo.instance.Level >= data.lvl)
                    {
                        isCommonCanFight = true;
                        isCanSD = true;
                    }
                    break;
                case CopyType.Hard:
                    if (Singleton<CopyPointMode>.Instance.HardRemainTimes > 0 && remainCopyTimes != 0 && MeVo.instance.Level >= data.lvl)
                    {
                        isCommonCanFight = true;
                        isCanSD = true;
                    }
                    break;
                default:
                    break;
            }

            if (Singleton<CopyPointMode>.Instance.GetStarNum(mapId)<3)
            {
                isCanSD = false;
            }

            this.btn_fight.isEnabled = isCommonCanFight;
            this.btn_fast_fight1.isEnabled = isCanSD;
            this.btn_fast_fight2.isEnabled = isCanSD;
            NGUITools.FindInChild<UISprite>(this.btn_fast_fight1.gameObject, "background").color = new Color(1f, 1f, 1f, 1f);
            NGUITools.FindInChild<UISprite>(this.btn_fight.gameObject, "background").color = new Color(1f, 1f, 1f, 1f);
            NGUITools.FindInChild<UISprite>(this.btn_fast_fight2.gameObject, "background").color = new Color(1f, 1f, 1f, 1f);
        }

        #endregion
    }
}
