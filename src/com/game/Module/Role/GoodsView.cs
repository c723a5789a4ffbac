/*
 * Runs the bag panel, a tabbed window whose menu switches between the bag grid and the recycle,
 * melting, synthesis and warehouse subviews. The entry points (OpenViewWithParam, SkipCompound,
 * OpenEquipStar, OpenSpriteDeed, OpenViewByBagCategory) only store flags and a category, then open
 * the view. HandleAfterOpenView reads those flags to force the matching tab on, and
 * HandleBeforeCloseView resets them so the next plain open lands on the bag tab with every
 * category. Inside the bag tab, the category toggles call ChangeBagCategory, which rebuilds the
 * grid either at once or after a debounced equip fight request. GoodsMode.dataUpdated events drive
 * later refreshes, and a popup prices and counts down the unlocking of extra bag slots.
 */
using System;
using com.game.module.Alchemy.SimpleBag;
using com.game.module.Bag;
using com.game.module.Guide;
using com.game.module.main;
using com.game.module.Role;
using com.game.module.Synthesis;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.game.consts;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.module.Tips;
using Assets.Scripts.com.game.utils;
using System.Collections.Generic;

using Com.Game.Module.Equip;
using Com.Game.Module.Role.Equip;
using Com.Game.Module.Skill;
using com.game.module.Warehouse;

using com.game.data;
using UnityEngine;
using com.game.manager;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// Singleton panel; the subviews it hosts are opened and closed from its tab handlers, and most
    /// of them are also closed in HandleBeforeCloseView.
    /// </summary>
    public class GoodsView : BaseView<GoodsView>
    {
        /// <summary>
        /// Tab that HandleAfterOpenView forces on after opening; None falls through to the plain
        /// bag tab.
        /// </summary>
        public enum BagSubPageType
        {
            None,
            /// <summary>
            /// 装备手动清理界面
            /// </summary>
            Destroy,
            /// <summary>
            /// 合成界面
            /// </summary>
            Synthesis,
            /// <summary>
            /// 仓库界面
            /// </summary>
            WareHouse,
            /// <summary>
            /// 装备熔炼
            /// </summary>
            SkillDestroy
        }

        private const int PageItemNum = 300;

        // Constants
        private const int PageNumMax = 1;
        /// <summary>
        /// Category whose goods the grid shows. Its integer value doubles as the index into
        /// bagToggles, since the toggle handler maps toggle i to (BagCategory)i.
        /// </summary>
        private GoodsMode.BagCategory currentShowedCategory = GoodsMode.BagCategory.All;
        /// <summary>
        /// Guide data: when GuideCategory is selected and GuideGoodsId is non-zero,
        /// ChangeBagCategory looks that goods up. GuideGoodsId is reset to 0 on close.
        /// </summary>
        public uint GuideGoodsId;
        public GoodsMode.BagCategory GuideCategory;
        /// <summary>
        /// One-shot guide continuation, run and then nulled by CheckMoveToCenter once the scroll
        /// spring stops.
        /// </summary>
        public EventDelegate.Callback GuideCallback;
        public Button GuideButton;

        /// <summary>
        /// Last category toggle that became active; the toggle handler turns it back on when
        /// switching is blocked.
        /// </summary>
        UIToggle currentToggle;
        int _pageIndex;
        public PCustomDataType.PGoods currentGoods;

        /// <summary>
        /// While false and not on first open, category toggle changes are reverted. SetCanPage sets
        /// it back to true.
        /// </summary>
        private bool canPage = true;

        /// <summary>
        /// Opens on the middle UI layer.
        /// </summary>
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        /// <summary>
        /// The main view is hidden while this panel is open.
        /// </summary>
        public override bool IsHideMainView
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Opens without a show tween.
        /// </summary>
        public override ShowTweenType isShowTween
        {
            get { return ShowTweenType.NONE; }
        }

        /// <summary>
        /// Not destroyed on close, so the objects bound in Init are reused on later opens.
        /// </summary>
        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Asset bundle holding the panel prefab.
        /// </summary>
        public override string url
        {
            get { return "UI/Bag/BagView.assetbundle"; }
        }

        /// <summary>
        /// Currency display stays visible while this panel is open.
        /// </summary>
        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Read-only page index; gridInitedDic is keyed by it in UpdateCD.
        /// </summary>
        public int pageIndex
        {
            get { return _pageIndex; }
        }

        /// <summary>
        /// Panel id 1, the same id OpenViewByBagCategory checks with OpenLevelLimitManager.
        /// </summary>
        public override int panelID
        {
            get { return 1; }
        }

        public ResetPositionDelegate ResetPositionDelegate;
        /// <summary>
        /// 标签组
        /// </summary>
        public UIToggle[] bagToggles;
        /// <summary>
        /// 关闭按钮
        /// </summary>
        public Button closeButton;

        /// <summary>
        /// One-shot flag set by OpenSpriteDeed; HandleAfterOpenView opens the sprite tips and
        /// clears it.
        /// </summary>
        private bool showSpriteDeed = false;
        /// <summary>
        /// Set by OpenEquipStar so HandleAfterOpenView opens the star view with StarSet. Reset on
        /// close.
        /// </summary>
        private bool showEquipStar = false;
        /// <summary>
        /// Second argument for EquipList.OpenTheView. It is set by OpenViewWithParam(None, …) and
        /// reset to 0 on close.
        /// </summary>
        private int openSet2 = 0;
        //清理装备时默认使用的装备分组
        private byte StarSet = 2;
        //从第二位开始
        private byte openSet = 2;
        /// <summary>
        /// Pending tab chosen before opening, and set back to None on close.
        /// </summary>
        private BagSubPageType subPage = BagSubPageType.None;
        /// <summary>
        /// Extra argument for the forced tab. OnForge passes it to EquipDestroyView, and OnMarket
        /// turns 1 or 2 into a SynthesisView.OpenType.
        /// </summary>
        private int subType;

        //背包条目改为UIGrid添加
        private GameObject gridGOTemplete;
        /// <summary>
        /// Grid that GameUtils.CreateItemrenders fills with clones of gridGOTemplete.
        /// </summary>
        private UIGrid grid;
        private UIScrollView scrollView;
        public Button btn_sort;//整理

        public Button btn_compose;//快速合成
        

        #region 面板二级菜单
        private UIToggle tog_bag;
        private UIToggle tog_forge;
        private UIToggle tog_compose;
        private UIToggle tog_warehouse;//仓库

        /// <summary>
        /// 粉碎界面按钮
        /// </summary>
        UIToggle tog_melting;
        #endregion

        /// <summary>
        /// Red dot on the debris toggle, synced every frame with GoodsMode.ShowTips.
        /// </summary>
        GameObject debrisTipsGo;
        GameObject hhhd_compose;
        GameObject hhhd_bag, hhhd_forge;
        /// <summary>
        /// Popup that prices unlocking more bag slots and shows the remaining cooldown.
        /// </summary>
        public GameObject bagItemCDTips;
        Button btn_cdTipsClose;
        Button btn_cdTipsOK;
        Button btn_cdTipsCancel;
        UILabel CDtip;
        UILabel CDitem;
        /// <summary>
        /// Price row 4768, whose diam entries UpdateCDtime reads.
        /// </summary>
        SysPriceVo pv;
        UILabel lab_title;
        public UIToggle last_tog;

        UILabel m_bagUseInfo;
        /// <summary>
        /// Time.time after which Update runs the cooldown refresh again, which throttles it to once
        /// every 0.2 seconds.
        /// </summary>
        float f_CDUpdate = 0;

        GameObject bag;//背包panel
        GameObject forge;//装备界面

        /// <summary>
        /// Id of the pending debounced fight refresh, or 0 when none is scheduled.
        /// </summary>
        int updateTimerId;
        /// <summary>
        /// Seconds left on the bag cooldown, measured against server time in UpdateMoreTime.
        /// </summary>
        int timeAll;
        int timereduce;

        public bool isSort = false;
        int curCount = 0;

        /// <summary>
        /// Goods of the current category, fetched again on each UpdateGoodsInfo.
        /// </summary>
        Dictionary<int, PCustomDataType.PGoods> goodsDic;//存储背包所有物品（装备、材料、灵兽）
        /// <summary>
        /// Cell of the first locked slot. UpdateLockState keeps it only while it sits right after
        /// the last open slot.
        /// </summary>
        com.game.module.Bag.BagItemView firstLockItem;

        readonly Dictionary<int, ItemAsynCreater> pageViewDic = new Dictionary<int, ItemAsynCreater>();
        readonly Dictionary<int, bool> gridInitedDic = new Dictionary<int, bool>();

        readonly vp_Timer.Handle rightClickHandle = new vp_Timer.Handle();
        readonly vp_Timer.Handle leftClickHandle = new vp_Timer.Handle();

        Button currPageBtn;
        /// <summary>
        /// Runs once when the prefab loads. It subscribes to goods updates, wires the close button,
        /// the menu tabs and the category toggles, and sets up the slot-unlock popup and the star
        /// button. The tabs must be bound before HandleAfterOpenView forces one of them on.
        /// </summary>
        protected override void Init()
        {
            RegisterUpdateHandler();
            GoodsDetailView.Instance.RegisterUpdateHandler();
            
            // The warehouse subview reuses a child of this prefab, so OnWarehouse never reparents
            // it.
            WareMovehouseView.Instance.gameObject = FindChild("WaremovehouseView");
            
            #region 关闭按钮
            closeButton = FindInChild<Button>("btn_close");
            // Closing the panel also closes the recycle and synthesis subviews.
            closeButton.onClick = (GameObject e) =>
            {
                CloseView();
                EquipDestroyView.Instance.CloseView();
                SynthesisView.Instance.CloseView();
            };
            #endregion
            bag = FindChild("bag");
            scrollView = NGUITools.FindInChild<UIScrollView>(bag, "scrollPanent/content");
            
            lab_title = FindInChild<UILabel>("bg/tab_name");
            btn_sort = NGUITools.FindInChild<Button>(bag, "btn_sort");
            
            tog_bag = FindInChild<UIToggle>("menu/tog_bag");
            tog_bag.onStateChange = OnBag;
            hhhd_bag = tog_bag.FindChild("hhhd");
            hhhd_bag.SetActive(false);

            tog_melting = FindInChild<UIToggle>("menu/tog_melting");
            tog_melting.onStateChange = OnMelting;

            tog_forge = FindInChild<UIToggle>("menu/tog_forge");
            tog_forge.onStateChange = OnForge;
            hhhd_forge = tog_forge.FindChild("hhhd");
            hhhd_forge.SetActive(false);

            btn_compose = NGUITools.FindInChild<Button>(bag, "btn_compose");

            tog_compose = FindInChild<UIToggle>("menu/tog_market");
            tog_compose.onStateChange = OnMarket;

            tog_warehouse = FindInChild<UIToggle>("menu/tog_warehouse");
            tog_warehouse.onStateChange = OnWarehouse;

            hhhd_compose = tog_compose.FindChild("hhhd");
            
            grid = NGUITools.FindInChild<UIGrid>(bag, "scrollPanent/content/grid");
            gridGOTemplete = grid.FindChild("item");
            gridGOTemplete.SetActive(false);
            m_bagUseInfo = NGUITools.FindInChild<UILabel>(bag, "bag_use_info");
            #region   按钮监听
            btn_sort.onClick = OnSortBtnClick;
            #endregion
            // The array is sized by the enum's MaxFlag, but only indexes 0–3 get toggles, so later
            // slots stay null. The loop below skips them.
            bagToggles = new UIToggle[Convert.ToInt32(GoodsMode.BagCategory.MaxFlag)];
            
            // The index must equal the BagCategory value that the toggle selects, because
            // onToggleChangedHandler casts the index straight to the category.
            bagToggles[0] = NGUITools.FindInChild<UIToggle>(bag, "function/ckb_book");//秘籍
            bagToggles[1] = NGUITools.FindInChild<UIToggle>(bag, "function/ckb_debris");//碎片
            bagToggles[3] = NGUITools.FindInChild<UIToggle>(bag, "function/ckb_item");//材料
            bagToggles[2] = NGUITools.FindInChild<UIToggle>(bag, "function/ckb_equip");//装备
            for (uint i = 0; i < bagToggles.Length; i++)
            {
                if (bagToggles[i] != null)
                {
                    bagToggles[i].onStateChange = onToggleChangedHandler;
                }
            }

            // The debris red dot hangs under toggle 1.
            debrisTipsGo = NGUITools.FindChild(bagToggles[1].gameObject, "hhhd");
            debrisTipsGo.SetActive(false);

            bagItemCDTips = NGUITools.FindChild(bag, "CD");
            bagItemCDTips.SetActive(false);
            btn_cdTipsClose = NGUITools.FindInChild<Button>(bag, "CD/tanchuang1/btn_close");
            btn_cdTipsOK = NGUITools.FindInChild<Button>(bag, "CD/tanchuang1/btn_queding");
            btn_cdTipsCancel = NGUITools.FindInChild<Button>(bag, "CD/tanchuang1/btn_quxiao");

            // Cancel and close share one handler. It also stops the "UpdateCDTimeValue" repeats so
            // the hidden countdown stops ticking.
            btn_cdTipsClose.onClick = btn_cdTipsCancel.onClick = delegate(GameObject c)
            {
                bagItemCDTips.SetActive(false);
                vp_Timer.CancelAll("UpdateCDTimeValue");
            };
            // Confirm sends the slot count in len, as computed by BagItemData.
            btn_cdTipsOK.onClick = OpenBagCDTips;

            CDtip = NGUITools.FindInChild<UILabel>(bag, "CD/tanchuang1/tip");
            CDitem = NGUITools.FindInChild<UILabel>(bag, "CD/tanchuang1/itemcd");
            pv = BaseDataMgr.instance.GetDataById<SysPriceVo>(4768);

            EquipStarView.Instance.gameObject = FindChild("star");
            // The star button only opens EquipStarView when feature 526 is open.
            FindInChild<Button>("bag/btn_star").onClick = (obj) =>
            {
                if (OpenLevelLimitManager.CheckOpenState(526))
                {
                    EquipStarView.Instance.OpenView(0); 
                }
            };
        }
        /// <summary>
        /// Skipped while the view is closed; otherwise the star button's active state follows the
        /// given state.
        /// </summary>
        public void SetStarViable(bool state)
        {
            if (IsOpened)
            {
                ExtendUtils.SetActive_EX(FindInChild<Button>("bag/btn_star").gameObject, state);
            }
        }

        /// <summary>
        /// Does nothing if the target panel's feature is locked. Otherwise it can close this bag
        /// first, then opens the target by its guide id.
        /// </summary>
        void openOtherView(int panelId,bool closeSlefView=true)
        {
            if (!OpenLevelLimitManager.CheckOpenState(panelId))
            {
                return;
            }
            if (closeSlefView)
            {
                GoodsView.Instance.CloseView();
            }
            UIGuideConst.openByUIGuideID(panelId); 
        }



        /// <summary>
        /// 以其他方式跳转到合成界面
        /// </summary>
        public void SkipCompound()
        {
            if (IsOpened)
            {
                tog_compose.value = true;
            }
            else
            {
                subPage = BagSubPageType.Synthesis;
                base.OpenView();
            }     
        }

        /// <summary>
        /// The debris dot is synced every frame, but the cooldown refresh runs at most every 0.2
        /// seconds through f_CDUpdate.
        /// </summary>
        public override void Update()
        {
            debrisTipsGo.SetActive(GoodsMode.Instance.ShowTips);
            if (f_CDUpdate < Time.time)
            {
                f_CDUpdate = Time.time + 0.2f;
                UpdateCD();
                UpdateCDtime();
            }
        }

        void UpdateCD()
        {
            if (currentShowedCategory != GoodsMode.BagCategory.All || !gridInitedDic.ContainsKey(_pageIndex))
                return;
        }
        /// <summary>
        /// Sets a flag, then opens; the sprite tips appear in HandleAfterOpenView.
        /// </summary>
        public void OpenSpriteDeed()
        {
            showSpriteDeed = true;
            base.OpenView();
          
        }

        /// <summary>
        /// None stores equip-set arguments for EquipList; any other type stores the tab to force.
        /// For example, (None, 24, 1) makes the bag tab call EquipList.OpenTheView(24, 1), while
        /// (Synthesis, 2) forces the synthesis tab and OnMarket opens OpenType 2.
        /// </summary>
        public void OpenViewWithParam(BagSubPageType type, int subType= 0, int subType2=0)
        {
 
            if (type == BagSubPageType.None)
            {
                openSet = (byte)subType;
                openSet2 = subType2;
            }
            else
            {
                subPage = type;
                this.subType = subType;
            }
            base.OpenView();
        }

        public void OpenEquipStar()
        {
            showEquipStar = true;
            base.OpenView();
            
        }
        /// <summary>
        /// Does nothing if panel 1 is locked. The category is stored before OpenView so the
        /// override can select its toggle.
        /// </summary>
        public void OpenViewByBagCategory(GoodsMode.BagCategory bagCategory = GoodsMode.BagCategory.All)
        {
            if (!OpenLevelLimitManager.CheckOpenState(1))
                return;
            this.currentShowedCategory = bagCategory;
            OpenView();
        }
        
        /// <summary>
        /// flag is read before base.OpenView. It is true only when the prefab was already loaded,
        /// so bagToggles exist. If the category's toggle is already on, no state change would fire,
        /// so the refresh is started directly; otherwise the toggle is forced on.
        /// </summary>
        public override void OpenView()
        {
            var flag = gameObject != null;
            base.OpenView();
            
            if (flag)
            {
                if (bagToggles[(uint)currentShowedCategory].value)
                {
                    DelayUpdateFightPoint();
                }
                else
                {
                    bagToggles[(uint)currentShowedCategory].ForceSetValueTrue();
                }
            }
        }
        /// <summary>
        /// Runs after each open. It shifts the panel 10 units right, closes the first-pay gift
        /// view, and forces the tab stored in subPage. It then clears mergeGoodsId, offers money
        /// items for use, requests equip fight values, updates the clean tip, and finally opens the
        /// star view or the sprite tips requested before opening.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            transform.localPosition = Vector3.right * 10;
            if (FristPayGiftView.Instance.IsOpened)
            {
                FristPayGiftView.Instance.CloseView();
            }
            if (subPage == BagSubPageType.Destroy)
            {
                MainRightView.Instance.CloseRubbishTip();
                tog_forge.ForceSetValueTrue();

            }
            else if(subPage == BagSubPageType.Synthesis)
            {
                tog_compose.ForceSetValueTrue();
            }
            else if (subPage == BagSubPageType.WareHouse)
            {
                tog_warehouse.ForceSetValueTrue();
            }
            else if (subPage == BagSubPageType.SkillDestroy)
            {
                tog_melting.ForceSetValueTrue();
            }
            else
            {
                tog_bag.ForceSetValueTrue();
                UpdateComposeTips();
            }
            GoodsMode.Instance.mergeGoodsId = 0;
            checkNeedUseMoneyItem();
            GoodsMode.Instance.GetEquipFight();
            ExtendUtils.SetActive_EX(hhhd_forge, GoodsMode.Instance.CanShowCleanTip);

            if (showEquipStar)
            {
                EquipStarView.Instance.OpenView(StarSet);
            }
            else if (showSpriteDeed)
            {
                SpriteTipsView.Instance.OpenView(SpriteDeedDModel.Instance.DeedSpriteId);
                showSpriteDeed = false;
            }
        } 

        /// <summary>
        /// The guard skips the call before Init has found the red dot. SimpleBagView is reloaded
        /// before SynthesisMode.ShowTips is read.
        /// </summary>
        public void UpdateComposeTips()
        {
            if (hhhd_compose != null)
            {
                SimpleBagView.Instance.ReloadSimple();
                hhhd_compose.SetActive(SynthesisMode.Instance.ShowTips);
            }
        }
        /// <summary>
        /// Called from Init. A new delegate built from the same method and target compares equal in
        /// C#, so CancelUpdateHandler's -= removes this subscription.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            GoodsMode.Instance.dataUpdated+=new DataUpateHandler(UpdateGoodsHandler);
        }

        public override void CancelUpdateHandler()
        {
            GoodsMode.Instance.dataUpdated-=new DataUpateHandler(UpdateGoodsHandler);
        }
        /// <summary>
        /// Clears every one-shot open argument so the next open starts on the bag tab with All. It
        /// stops the countdown, closes the child views and requests a server sort.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            openSet = 2;
            openSet2 = 0;
            vp_Timer.CancelAll("UpdateCDTimeValue");
            GoodsDetailView.Instance.CloseView();
            GoodsSellView.Instance.CloseView();
            OtherEquipTipsView.Instance.CloseView();
            EquipList.Instance.CloseView();
            EquipDestroyView.Instance.CloseView();
            SynthesisView.Instance.CloseView();
            EquipStarView.Instance.CloseView();
            SpriteTipsView.Instance.CloseView();
            GuideGoodsId = 0;
            subPage = BagSubPageType.None;
            showEquipStar = false;
            currentShowedCategory = GoodsMode.BagCategory.All;
            GoodsControl.Instance.ReqSort();
        }

        /// <summary>
        /// Shows the category's goods count over capacity; for example, 37 goods and capacity 60
        /// give "37/60". Skipped while the label is missing.
        /// </summary>
        public void UpdateBagUseInfo()
        {
            if (m_bagUseInfo)
            {
                m_bagUseInfo.text = GoodsMode.Instance.GetPGoodsByCategory(currentShowedCategory).Count.ToString()
                                    + "/" + GoodsMode.Instance.capacity.ToString();
            }
        }
        /// <summary>
        /// 更新背包物品信息
        /// </summary>
        void UpdateGoodsHandler(object sender, int code)
        {          
                       
            if (code == GoodsMode.Instance.UPDATE_GOODS)
            {
                DelayUpdateFightPoint();
                UpdateBagUseInfo();
                UpdateComposeTips();
                ExtendUtils.SetActive_EX(hhhd_forge, GoodsMode.Instance.CanShowCleanTip);
            }
            else if (code == GoodsMode.Instance.UPDATE_BAG_COUNT)
            {
                UpdateLockState();
                UpdateBagUseInfo();
            }
           
            if (code == GoodsMode.Instance.UPDATE_EQUIP_FIGHT)
            {
                UpdateGoodsInfo();
            }
        }

        /// <summary>
        /// Categories other than All and Equip rebuild the grid right away. For those two, calls
        /// are debounced by 0.01 s, so several updates in one frame lead to a single GetEquipFight
        /// request. That request is skipped if the view closed in the meantime.
        /// </summary>
        void DelayUpdateFightPoint()
        {
            if (currentShowedCategory != GoodsMode.BagCategory.All && currentShowedCategory != GoodsMode.BagCategory.Equip)
            {
                UpdateGoodsInfo();
                return;
            }
            //处理同一帧装备战力被反复计算的问题
            if (updateTimerId != 0)
                vp_Timer.CancelById(updateTimerId);

            updateTimerId = vp_Timer.In(0.01f, () =>
            {
                updateTimerId = 0;
                if (IsOpened)//这里的判断还不够准确，应该是关闭之前同一帧也发生的，刷新的问题
                    GoodsMode.Instance.GetEquipFight();
            });
        }

        void UpdateCDtime()
        {
            if (firstLockItem != null && GoodsControl.Instance.bagCD > Time.time)
            {
                float time = (uint)((firstLockItem.pos-55) * (int)pv.diam[1]);
                time = time > pv.diam[2] ? pv.diam[2] : time;
            }
            else
                return;
        }

        /// <summary>
        /// Remaining seconds are bagCD minus the server timestamp. A negative value hides the
        /// popup. Otherwise the label is filled, and any old repeat is cancelled before a new one
        /// is scheduled once per second for up to timeAll ticks; for example, bagCD 1000 at
        /// timestamp 940 gives 60 ticks.
        /// </summary>
        void UpdateMoreTime()
        {
            timeAll = (int)GoodsControl.Instance.bagCD - ServerTime.Instance.Timestamp;
            if (timeAll < 0)
            {
                bagItemCDTips.SetActive(false);
                return;
            }
            string time = TimeUtil.GetTimeHhmmss(timeAll);
            CDitem.text = string.Format(LanguageManager.GetWord("GoodsControl_1400"), ColorConst.GreenText(time));
            vp_Timer.CancelAll("UpdateCDTimeValue");
            vp_Timer.In(1, UpdateCDTimeValue, timeAll, 1);
        }
        /// <summary>
        /// Timer tick: computes the seconds left again, hides a visible popup once they go
        /// negative, and only writes the label while it is shown.
        /// </summary>
        void UpdateCDTimeValue()
        {
            int timeAll = (int) GoodsControl.Instance.bagCD - ServerTime.Instance.Timestamp;
            if (timeAll < 0 && bagItemCDTips != null && bagItemCDTips.activeSelf)
            {
                bagItemCDTips.SetActive(false);
                return;
            }
            string time = TimeUtil.GetTimeHhmmss(timeAll);
            if (CDitem != null && CDitem.gameObject.activeSelf)
            {
                CDitem.text = string.Format(LanguageManager.GetWord("GoodsControl_1400"), ColorConst.GreenText(time));
            }
        }

        /// <summary>
        /// Sends the sort request, marks the bag as sorted, and marks all goods as seen.
        /// </summary>
        public void OnSortBtnClick(GameObject go)
        {
            GoodsControl.Instance.ReqSort();
            isSort = true;
            CloseXinTip();
        }

        /// <summary>
        /// Adds every goods key to HasGoodsInfo. The Contains check keeps each key from being added
        /// twice.
        /// </summary>
        void CloseXinTip()
        {
            foreach (var v in GoodsMode.Instance.AllDic)
            {
                if (!(GoodsControl.Instance.HasGoodsInfo.Contains(v.Key)))
                {
                    GoodsControl.Instance.HasGoodsInfo.Add(v.Key);
                }
            }
        }

        /// <summary>
        /// Polls every 0.2 s while the panel's SpringPanel is still moving, then runs the guide
        /// callback once and nulls it. It needs that SpringPanel and a non-null callback.
        /// </summary>
        private System.Collections.IEnumerator CheckMoveToCenter()
        {
            while (scrollView.panel.cachedGameObject.GetComponent<SpringPanel>().enabled)
            {
                yield return new WaitForSeconds(0.2f);
            }
            GuideCallback();
            GuideCallback = null; 
        }

        /// <summary>
        /// Called per cell with a 0-based index. The cell's name and pos are 1-based, so the first
        /// goods becomes cell "1" with pos 1.
        /// </summary>
        private void InitItemCallBack(BagItemView item, PCustomDataType.PGoods data, int index)
        {
            index = index + 1;
            item.UpdateData(data);
            item.OnClickHandler = ShowRightTips;
            item.gameObject.name = index.ToString();
            item.pos = index;
        }

        /// <summary>
        /// 根据类型更新背包
        /// </summary>
        public void UpdateGoodsInfo()
        {
            goodsDic = GoodsMode.Instance.GetPGoodsByCategory(currentShowedCategory);

            List<PCustomDataType.PGoods> goodLists = new List<PCustomDataType.PGoods>(goodsDic.Values);
            //是背包界面
            if (currentShowedCategory == GoodsMode.BagCategory.All)
            {
                // For All, null entries are dropped and non-equipment is kept. Equipment is kept
                // only if its type is 7, its color is 6 or higher, or comparing it with the worn
                // gear gives a result other than None.
                goodLists = goodLists.FindAll((o) =>
                {
                    if (o == null)
                    {
                        return false;
                    }

                    if (GoodsConst.IsEquip(o.goodsId))
                    {
                        //坐骑始终显示
                        if (o.type == 7)
                        {
                            return true;
                        }
                        var vo = BaseDataMgr.instance.getEquipVo(o.goodsId);
                        //高品质装备显示
                        if (vo.color >= 6)
                        {
                            return true;
                        }

                        //显示指定部位装备
                        var compare = GoodsConst.CompareOnBodyEquipt(o);
                        if (compare == EquipCompare.None)
                        {
                            return false;
                        }
                    }
                    return true;
                });
            }

            int maxpos;
            // Other categories round the cell count up to a full row of 5, with at least 25 cells.
            // For example, 23 goods give 25, 27 give 30 and 0 give 25. All always uses 120 cells.
            if (currentShowedCategory != GoodsMode.BagCategory.All)
            {
                int count = goodLists.Count;
                int rem = count % 5;
                maxpos = count;
                if (rem > 0)
                {
                    maxpos = count + (5 - rem);
                }
                //加一行底图
                maxpos = Math.Max(maxpos, 25);
            }
            else
            {
                maxpos = 120;
            }

            GameUtils.CreateItemrenders<BagItemView, PCustomDataType.PGoods>(grid, goodLists, InitItemCallBack, gridGOTemplete
                    , 10, maxpos, delegate
                    {
                        // After the cells are created, the scroll view is moved back to its
                        // origin.
                        ExtendUtils._MoveTo(scrollView, Vector3.zero, 8); 
                    }
                );

            if (updateCallback != null)
            {
                updateCallback();
                updateCallback = null;
            }

        }

        /// <summary>
        /// Lock hints apply to every category except Equip.
        /// </summary>
        bool IsShowLock
        {
            get
            {
                return currentShowedCategory != GoodsMode.BagCategory.Equip;
            }
        }

        /// <summary>
        /// 更新新解锁格子状态
        /// </summary>
        void UpdateLockState()
        {
            int lockBegin = 0;
            if (firstLockItem != null)
            {
                lockBegin = firstLockItem.pos;
                if (firstLockItem.pos == GoodsMode.Instance.capacity + 1)
                {
                    return;
                }
            }
            //上一个开启格子没有用了
            firstLockItem = null;
            UpdateUnLockText();

        }

        /// <summary>
        /// 刷新可解锁字样显示
        /// </summary>
        void UpdateUnLockText()
        {
            if (!IsShowLock)
                return;
            if (firstLockItem == null)
            {
            }
        }

        void OnCenterFinish()
        {
        }

        /// <summary>
        /// Updates the count label first. When the guide targets this category, the guided goods is
        /// looked up and its pos logged; the grid then refreshes through DelayUpdateFightPoint.
        /// </summary>
        public void ChangeBagCategory(GoodsMode.BagCategory type)
        {
            currentShowedCategory = type;
            UpdateBagUseInfo();
            if (GuideCategory == type && GuideGoodsId > 0)
            {
                PCustomDataType.PGoods gsvo = GoodsMode.Instance.GetPGoodsByGoodsId(GuideGoodsId);
                Debug.LogWarning("pos:" + gsvo.pos);
            }
            DelayUpdateFightPoint();
        }

        void OnPageBtnClick(GameObject go)
        {
            int index = int.Parse(go.name) - 1;
        }

        /// <summary>
        /// Ignores toggles turning off. The first call seeds currentToggle. A blocked switch turns
        /// the previous toggle back on; an allowed one resets the scroll and closes open tips. Only
        /// the first four toggles map to categories, and the debris toggle (index 1) also marks all
        /// goods as seen.
        /// </summary>
        private void onToggleChangedHandler(bool b)
        {
            if (!b)
                return;
            if (currentToggle == null)
            {
                currentToggle = UIToggle.current;
            }
            if (!canPage && !FirstOpen)
            {
                currentToggle.value = true;
                return;
            }
            else
            {
                scrollView.ResetPosition();
            }
            currentToggle = UIToggle.current;
            UIToggle toggle = UIToggle.current;
            if (toggle.value == true)
            {
                OtherEquipTipsView.Instance.CloseView();
                GoodsDetailView.Instance.CloseView();
                for (uint i = 0; i < 4; i++)
                {
                    if (toggle.Equals(bagToggles[i]))
                    {
                        ChangeBagCategory((GoodsMode.BagCategory)i);
                        break;
                    }
                }
                if (toggle == bagToggles[1])
                {
                    CloseXinTip();
                }
                GoodsMode.Instance.mergeGoodsId = 0;
            }
        }

        /// <summary>
        /// 显示右侧面板
        /// </summary>
        private void ShowRightTips(BagItemView cell)
        {
            ItemContainer item = cell.item;
            //GoodsId在单元格的时候 说明cell 不为空
            if (item.GoodsId != 0)
            {
                OtherEquipTipsView.Instance.CloseView();
                //装备
                if (item.EquipVo != null)
                {
                    GoodsDetailView.Instance.CloseView();

                    PCustomDataType.PGoods pitem = GoodsConst.GetEquipPGoodsInfoById(item.Id);
                    if (item.EquipVo.type == (int)GoodsConst.EquipType.WingEquip || item.EquipVo.type == (int)GoodsConst.EquipType.BloodEquip)
                    {
                        EquiptTipsCompareView.Instance.CloseView();
                        OtherEquipTipsView.Instance.CloseView();
                        OtherEquipTipsView.Instance.OpenView(pitem, EquiptTipsState.BagShow,false);
                        return;
                    }
                    byte set = GetSet(cell);
                    if (RoleMode.Instance.getEquipByPos((uint)VoUtils.GetEquiptVo(cell.pGoods).pos, set) != null)
                    {
                        if (cell.pGoods.canAuction - ServerTime.Instance.Timestamp > 0)
                        {
                            EquiptTipsView.Instance.OpenViewByVo(cell.pGoods, EquiptTipsState.BagShow, Com.Game.Module.Tips.PopupRule.B_ManualRule,0,0,0,false,null,cell.compareType);
                        }
                        else
                        {
                            EquiptTipsCompareView.Instance.OpenView(cell.pGoods, set, cell.compareType);
                        }
                    }
                    else
                    {
                        EquiptTipsView.Instance.OpenViewByVo(cell.pGoods, EquiptTipsState.BagShow, Com.Game.Module.Tips.PopupRule.B_ManualRule, 0, 0, 0, false, null, cell.compareType);
                    }
                }
                else//非装备选中
                {
                    // Non-equipment: goods 191200 opens the random-select tips, and item type 1
                    // subtype 14 opens the select tips. Guards open the guard tips; anything else
                    // opens the goods detail panel.
                    string equiptOperate = null;
                    string operate2 = null;
                    currentGoods = cell.pGoods;
                    if (!GoodsConst.IsEquip(currentGoods.goodsId))
                    {
                        if (currentGoods.goodsId == 191200)
                        {
                            GoodsRandomSelectTipsView.Instance.OpenView(currentGoods.goodsId, currentGoods.id);
                            return;
                        }
                        SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(currentGoods.goodsId);
                        if (vo.type == 1 && vo.subtype == 14)
                        {
                            GoodsSelectTipsView.Instance.OpenView(currentGoods.goodsId, currentGoods.id);
                            return;
                        }
                        if (GoodsConst.IsGuard(vo))
                        {
                            GuardTipsView.Instance.openViewByGoodsId((uint)vo.id, Com.Game.Module.Tips.PopupRule.B_ManualRule, 1,0,0,true,currentGoods.id);
                            return;
                        }
                        if (vo.can_use)
                        {
                            equiptOperate = LanguageManager.GetWord("Goods.QuickUse");
                            operate2 = LanguageManager.GetWord("Goods.Use");
                        }
                        GoodsDetailView.Instance.OpenView(null,false,false,false,true);
                        GoodsDetailMode.Instance.UpdateGoodsDetail();
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the equip set to compare against, 2 or 24, and switches EquipList to it as a
        /// side effect. Set 2 is chosen when its slot is empty, when the bag item's first
        /// fightPoint is higher (for example 800 against 500 worn), when feature 530 is locked, or
        /// when the second set's slot needs a higher level than the player has. Otherwise set 24 is
        /// used.
        /// </summary>
        private byte GetSet(BagItemView cell)
        {
            byte set = 0;
            var vo = VoUtils.GetEquiptVo(cell.pGoods);

            int pos = vo.pos;
            PCustomDataType.PGoods goods1 = RoleMode.Instance.getEquipByPos((uint)pos, 2);
            PCustomDataType.PGoods goods2 = RoleMode.Instance.getEquipByPos((uint)pos, 24);

            if (goods1 == null 
                || (goods1.equip[0].fightPoint < cell.pGoods.equip[0].fightPoint)
                || !OpenLevelLimitManager.CheckOpenState(530, false) 
                || RoleMode.Instance.Equip2PosOpenLv(vo.pos) > MeVo.instance.Level)
            {
                set = 2;
            }
            else
            {
                set = 24;
            }

            EquipList.Instance.OnChangeEquiptBySet(set);
            return set;
        }

        /// <summary>
        /// 检查需要用的物品
        /// </summary>
        private void checkNeedUseMoneyItem()
        {
            if (GuideScriptManager.Instance.curGuideType == 1003||GuideScriptManager.Instance.curGuideType == 1002)
            {
                return;
            }
            List<PCustomDataType.PGoods> allGoods = GoodsMode.Instance.GetPGoodsByType(GoodsMode.GoodsType.Consumable);
            SysItemVo vo;
            for (int i = allGoods.Count - 1; i >= 0; i--)
            {
                vo = BaseDataMgr.instance.GetDataById<SysItemVo>(allGoods[i].goodsId);
                if(vo.subtype != 2 && vo.subtype != 4)
                {
                    allGoods.RemoveAt(i);
                }
            }
            if (allGoods.Count > 0)
            {
                AutoUseMoneyItem.Instance.OpenView(allGoods);
            }
        }

        /// <summary>
        /// Number of slots priced by BagItemData and sent by OpenBagCDTips.
        /// </summary>
        byte len = 0;

        /// <summary>
        /// Before base.Clear, EquipList is unparented and closed when it currently sits under the
        /// bag panel.
        /// </summary>
        public override void Clear()
        {
            if (EquipList.Instance.gameObject != null
                && EquipList.Instance.gameObject.transform.parent.gameObject == bag)
            {
                EquipList.Instance.gameObject.transform.parent = null;
                EquipList.Instance.CloseView();
            }

            WareMovehouseView.Instance.Clear();
            base.Clear();
        }

        public BagItemView GetFirstCanInheritEquip()
        {
            return null;
        }

        public BagItemView GetGoods(uint goodsId)
        {
            return null;
        }

        /// <summary>
        /// Turns on toggle 3 (ckb_item), which runs the normal category switch.
        /// </summary>
        public void OpenAll()
        {
            if (bagToggles!=null)
            {
                bagToggles[3].value=true;
            }
         
        }

        /// <summary>
        /// Prices unlocking every slot from capacity + 1 up to pos, only when pos is above 55. Slot
        /// 56 costs factor 0, and each later slot adds factor 1 more, capped at factor 2. With
        /// factors [10, 5, 30], capacity 55 and pos 58, the costs are 10 + 15 + 20 = 45 and len =
        /// 3. The popup then shows the total and starts the cooldown.
        /// </summary>
        public void BagItemData(int pos)
        {

            if (pos > 55)
            {
                uint[] starfactor = BaseDataMgr.instance.GetDataById<SysPriceVo>(4770).diam;
                int totalStarfactor = 0;
                uint max = starfactor[2];
                len = (byte) (pos - GoodsMode.Instance.capacity);
                for (int i = GoodsMode.Instance.capacity + 1; i <= pos; i++)
                {
                    if (i == 55 + 1)
                    {
                        totalStarfactor += (int)starfactor[0];
                    }
                    else if (starfactor[0] + (i - 55 - 1)*starfactor[1] <= max)
                    {
                        totalStarfactor += (int)(starfactor[0] + (i - 55 - 1)*starfactor[1]);
                    }
                    else
                    {
                        totalStarfactor += (int)max;
                    }
                }
                string cdtips = LanguageManager.GetWord("GoodsControl_500") + ColorConst.GreenText(totalStarfactor.ToString()) + LanguageManager.GetWord("GoodsControl_600") + ColorConst.GreenText(len.ToString()) + LanguageManager.GetWord("GoodsControl_700");
                CDtip.text = cdtips;
                UpdateMoreTime();
                bagItemCDTips.SetActive(true);
            }
        }

        /// <summary>
        /// Only acts while open; setting the tab's value lets OnWarehouse do the switch.
        /// </summary>
        public void OpenWarehouse()
        {
            if (IsOpened)
            {
                tog_warehouse.value = true;
            }
        }

        /// <summary>
        /// Requests the len slots priced by BagItemData and hides the popup.
        /// </summary>
        void OpenBagCDTips(GameObject obj)
        {
            GoodsControl.Instance.OpenBagItem(len);
            bagItemCDTips.SetActive(false);
        }

        void SetCanPage()
        {
            canPage = true;
        }

        #region 页面切换相关
        /// <summary>
        /// On activation it titles the panel and marks the current category's toggle to start
        /// active. It shows the bag, attaches EquipList, records this tab as last_tog, and closes
        /// the other subviews.
        /// </summary>
        void OnBag(bool state)
        {
            if (state)
            {
                lab_title.text = "背包";
                bagToggles[(uint)currentShowedCategory].startsActive = true;
                bag.SetActive(true);
                showRolePropEquipList();
                last_tog = UIToggle.current;

                SynthesisView.Instance.CloseView();
                EquipDestroyView.Instance.CloseView();
                WareMovehouseView.Instance.CloseView();
                SkillDestoryView.Instance.CloseView();
            }
        }

        /// <summary>
        /// Only while this panel is active in the hierarchy: EquipList is reparented under the bag
        /// in BagMode, unregistered from ViewManager, and opened with openSet and openSet2.
        /// </summary>
        public void showRolePropEquipList()
        {
            if (gameObject != null && gameObject.activeInHierarchy)
            {
                EquipList.Instance.setParent(bag.transform, EquipList.OpenMode.BagMode);
                ViewManager.UnRegister(EquipList.Instance);
                EquipList.Instance.OpenTheView(openSet, openSet2);
            }
        }

        /// <summary>
        /// Gated by feature 451. When locked, the previously active tab is turned back on, so the
        /// menu never stays on a page that did not open. When open, the recycle view is opened with
        /// subType and the bag and other subviews are hidden.
        /// </summary>
        void OnForge(bool state)
        {
            if (state)
            {
                if (OpenLevelLimitManager.CheckOpenState(451))
                {
                    lab_title.text = "回收";
                    EquipDestroyView.Instance.setParent(transform);
                    EquipDestroyView.Instance.OpenView(subType);
                    last_tog = UIToggle.current;
                    if (EquipList.Instance.IsOpened)
                    {
                        EquipList.Instance.CloseView();
                    }
                    bag.SetActive(false); 
                    SynthesisView.Instance.CloseView();
                    WareMovehouseView.Instance.CloseView();
                    SkillDestoryView.Instance.CloseView();
               
                }
                else
                {
                    if (last_tog != null)
                    {
                        last_tog.value = true;
                    }
                }
            }
        }
        /// <summary>
        /// Same pattern as OnForge, gated by feature 550, opening the melting subview.
        /// </summary>
        void OnMelting(bool state)
        {
            if (state)
            {
                if (OpenLevelLimitManager.CheckOpenState(550))
                {
                    lab_title.text = "熔炉";
                    SkillDestoryView.Instance.setParent(transform);
                    SkillDestoryView.Instance.OpenView();
                    last_tog = UIToggle.current;
                    if (EquipList.Instance.IsOpened)
                    {
                        EquipList.Instance.CloseView();
                    }
                    bag.SetActive(false); 
                    SynthesisView.Instance.CloseView();
                    EquipDestroyView.Instance.CloseView();
                    WareMovehouseView.Instance.CloseView();

                }
                else
                {
                    if (last_tog != null)
                    {
                        last_tog.value = true;
                    }
                }
            }
        }

        /// <summary>
        /// Gated by feature 499. subType 1 or 2 picks the synthesis open type, and anything else
        /// opens the material page. subType is then cleared so later switches to this tab use the
        /// default.
        /// </summary>
        void OnMarket(bool state)
        {
            if (state)
            {
                if (OpenLevelLimitManager.CheckOpenState(499))
                {
                    last_tog = UIToggle.current;
                    lab_title.text = "合成";
                    SynthesisView.Instance.setParent(transform);
                    if (subType > 0 && subType < 3)
                    {
                        SynthesisView.Instance.OpenView((SynthesisView.OpenType)subType);
                        subType = 0;
                    }
                    else
                    {
                        SynthesisView.Instance.OpenView(SynthesisView.OpenType.material);
                    }
                    subType = 0;
                    if (EquipList.Instance.IsOpened)
                    {
                        EquipList.Instance.CloseView();
                    }
                    bag.SetActive(false);
                    WareMovehouseView.Instance.CloseView();
                    EquipDestroyView.Instance.CloseView();
                    SkillDestoryView.Instance.CloseView();
                }
                else
                {
                    if (last_tog != null)
                    {
                        last_tog.value = true;
                    }
                }
                
            }
        }

        /// <summary>
        /// Gated by feature 529. The warehouse subview is already a child of this prefab (bound in
        /// Init), so it is opened without reparenting.
        /// </summary>
        void OnWarehouse(bool state)
        {
            if (state)
            {
                if (OpenLevelLimitManager.CheckOpenState(529))
                {
                    lab_title.text = "仓库";
                    SynthesisView.Instance.CloseView();
                    WareMovehouseView.Instance.OpenView();
                    last_tog = UIToggle.current;
                    if (EquipList.Instance.IsOpened)
                    {
                        EquipList.Instance.CloseView();
                    }
                    bag.SetActive(false);
                    EquipDestroyView.Instance.CloseView();
                    SkillDestoryView.Instance.CloseView();
                }
                else
                {
                    if (last_tog != null)
                    {
                        last_tog.value = true;
                    }
                }

            }
        }
        #endregion 
    }
}
