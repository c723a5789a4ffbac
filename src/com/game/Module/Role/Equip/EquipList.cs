/*
 * Runs an equipment panel that sits inside either the role window or the bag and switches between
 * three tabs: two role equipment sets and a blood equipment set. Init caches widgets and builds a
 * slot dictionary keyed by the numeric names of the children of the left and right columns. After
 * the first selection, each tab click plays a rotation tween, and a vp_Timer callback then
 * refreshes the slots from RoleMode or BloodMode and plays the tween back. While the view is
 * registered, data events from four model singletons trigger partial refreshes. The blood tab also
 * hands detail work to BloodEquipView, whose open and close callbacks reshape the columns, panel
 * depths and slot clicks here, and it draws pooled link effects between slots of the same grade.
 */
using com.game;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.core;
using com.game.utils;
using com.u3d.bases.display.character;
using com.game.vo;
using com.game.module.test;
using com.game.module.Bag;
using Com.Game.Module.Friend;
using Com.Game.Module.Guard;
using Com.Game.Module.Tips;
using Assets.Scripts.com.game.module.Tips;
using Assets.Scripts.com.game.consts;
using com.game.data;
using com.game.Public.UICommon;
using com.game.consts;
using Assets.Scripts.com.game.module.Blood;
using Assets.Scripts.com.game.module.BloodRuin;
using com.game.manager;
using com.game.module.effect;
using com.game.module.SystemData;
using Assets.Scripts.com.game.module.effect;
namespace Com.Game.Module.Role.Equip
{
    /// <summary>
    /// 角色窗口和背包中角色装备列表集合
    /// </summary>
    public class EquipList : BaseView<EquipList>
    {
		private const int MarryRingItemPos = 13;

        /// <summary>
        /// Chosen through setParent before opening; HandleAfterOpenView reads it to pick the
        /// panel's local position and which host panel's depth it stacks above.
        /// </summary>
        public enum OpenMode
        {
            RoleViewMode,
            BagMode
        }

        /// <summary>
        /// Slots keyed by the integer parsed from each slot object's name; later code indexes keys
        /// 7, 9, 100 and 999 directly, so those names must exist among the column children or the
        /// lookup throws KeyNotFoundException.
        /// </summary>
        private Dictionary<int, ItemContainer> equipList = new Dictionary<int, ItemContainer>();

        /// <summary>
        /// 再次登录时，已经快捷切换为装备面板，此时需先生成人物，再展示装备预览
        /// </summary>
        public bool ReLoginTag = false;
        private UILabel lab_rname, labLvl, lab_jy;
        private UISlider sld_jy;
        private UISprite spVip;
        /// <summary>
        /// Handed to DisplayCreater.CloneMe so the cloned role model can be spun with the mouse.
        /// </summary>
        private SpinWithMouse spin;
        private OpenMode _openMode;
        private bool _firstLoadEquipments = true;

        public Transform parent;
        public ItemContainer currentSelectedItem;
        GameObject roleBust;
        /// <summary>
        /// Only btn4 and btn5 get handlers in the code here: pressing them shows the flower and
        /// love tips.
        /// </summary>
        public Button btn1, btn2, btn3, btn4, btn5;
        private GameObject hhhd_btn1, hhhd_btn2, hhhd_btn3, hhhd_btn4, hhhd_btn5;

        private GameObject flowerTips;
        private UILabel txtFlowerAttrList, txtFlowerAttrTotal, txtFlowerCharm;

        private GameObject loveTips;
        private UILabel txtLoverName, txtLoveAttrTotal, txtIntimate, txtLoveAttrList;
        private UILabel txtFightNum;

        private GameObject go_typeTog;
        /// <summary>
        /// Played forward when a tab is switched and back once the slots are refreshed; the right
        /// tween's duration sets the delay of both timer steps.
        /// </summary>
        private TweenRotation Tw_EquiptL, Tw_EquiptR;
        private GameObject EquiptList;
        private Button btn_equip;
        private Button btn_equip2;
        private Button btn_blood;
        private GameObject bloodHD;



        /// <summary>
        /// go_funcMark is reparented under whichever tab button was clicked to mark it, and goes
        /// back under go_markRoot when the view closes.
        /// </summary>
        private GameObject go_markRoot, go_funcMark;
        private UILabel lab_fight;
        /// <summary>
        /// The underlying values 2 and 24 of the two role sets double as the set number passed to
        /// RoleMode.GetCurEquipSetList and stored in RoleMode.curSet.
        /// </summary>
        public enum ShowEquiptType
        {
            RoleEquipt = 2,
            BloodEquipt = 3,
            RoleEquipt2 = 24,
        }
        /// <summary>
        /// False after every close, so the first tab selection of an opening skips the tween and
        /// timer; only later switches animate.
        /// </summary>
        private bool initequiptInfo;
        /// <summary>
        /// Holds only the most recently scheduled timer id, which HandleBeforeCloseView cancels
        /// when it is nonzero.
        /// </summary>
        private int VpTimeId;

        /// <summary>
        /// Decides which model feeds the slots, how empty slots are reset, how the columns are laid
        /// out and where slot clicks go.
        /// </summary>
        private ShowEquiptType CurEquiptType = ShowEquiptType.RoleEquipt;
        /// <summary>
        /// Set by OpenTheView; 551 makes the next blood tab open BloodEquipView with panel type 1
        /// instead of 0. It is cleared once used and on close.
        /// </summary>
        private int subPanelId;
        /// <summary>
        /// Red-dot objects of slots for which BloodMode.IsBloodPos is true; Update shows or hides
        /// them every frame.
        /// </summary>
        private Dictionary<int, GameObject> bloodHDs = new Dictionary<int, GameObject>();

        /// <summary>
        /// Cloned role model; the blood tab disposes it, so it is null there and the role tabs
        /// reload it on demand.
        /// </summary>
        private RoleDisplay display;
        private GameObject m_objParent;

        #region 血装界面
        /// <summary>
        /// Requested starting tab: 24 picks the second set, 36 the blood tab and any other value
        /// the first set. Reset to 2 on close.
        /// </summary>
        private byte @set = 2;
        /// <summary>
        /// Blood slot currently selected; passed to BloodEquipView when it opens and reset to 1
        /// each time the view opens.
        /// </summary>
        private byte curPos = 1;

        /// <summary>
        /// Blood positions from top to bottom of each column. The index difference between two
        /// positions is the link offset, e.g. left positions 2 and 6 sit at indices 1 and 3, so
        /// offset 2.
        /// </summary>
        private List<int> leftPos = new List<int>() { 1, 2, 4, 6 };
        private List<int> rightPos = new List<int>() { 3, 10, 8, 5 };

        /// <summary>
        /// Pool of link effect objects keyed by offset: GetEffect takes from idleDic, AddEffect
        /// records in usingDic, CombineToIdle hides every in-use effect and moves it back to idle.
        /// </summary>
        private Dictionary<int, List<GameObject>> idleDic = new Dictionary<int, List<GameObject>>();
        private Dictionary<int, List<GameObject>> usingDic = new Dictionary<int, List<GameObject>>();

        #endregion

        public override string url
        {
            get
            {
                return "UI/Role/EquipList.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }
        /// <summary>
        /// Caches every widget the panel uses. GetLeftItemList must run here, once, because later
        /// code assumes equipList is filled and bloodHDs uses Dictionary.Add.
        /// </summary>
        protected override void Init()
        {
            lab_fight = this.FindInChild<UILabel>("Background/role/model/zhanli");

            flowerTips = FindChild("flowerTips");
            txtFlowerAttrList = this.FindInChild<UILabel>("flowerTips/txt/attrList");
            txtFlowerAttrTotal = this.FindInChild<UILabel>("flowerTips/txt/totalAttr");
            txtFlowerCharm = this.FindInChild<UILabel>("flowerTips/txt/curCharm");
            flowerTips.SetActive(false);

            loveTips = FindChild("loveTips");
            txtLoverName = this.FindInChild<UILabel>("loveTips/txt/loverName");
            txtLoveAttrTotal = this.FindInChild<UILabel>("loveTips/txt/totalAttr");
            txtIntimate = this.FindInChild<UILabel>("loveTips/txt/loveValue");
            txtLoveAttrList = this.FindInChild<UILabel>("loveTips/txt/attrList");
            loveTips.SetActive(false);

            // The BloodEquipView singleton takes a child of this prefab as its root and is closed
            // at once; this view's Destroy also destroys it.
            Singleton<BloodEquipView>.Instance.gameObject = FindChild("BloodEquipView");
            Singleton<BloodEquipView>.Instance.CloseView();
            // Registers OnChildViewClosed and OnChildChildViewOpened with BloodEquipView, which is
            // how this panel restores or reshapes its columns when the child's views change.
            Singleton<BloodEquipView>.Instance.SetExitCB(OnChildViewClosed, OnChildChildViewOpened);

            txtFightNum = this.FindInChild<UILabel>("Background/role/fight_bg/Label");

            lab_rname = this.FindInChild<UILabel>("Background/rname");
            labLvl = this.FindInChild<UILabel>("Background/lvl");
            sld_jy = this.FindInChild<UISlider>("Background/sld_jy");
            lab_jy = this.FindInChild<UILabel>("Background/sld_jy/label");
            spVip = this.FindInChild<UISprite>("Background/vip");
            GetLeftItemList();

            go_typeTog = FindChild("Background/TypeTog");

            btn_equip = this.FindInChild<Button>("Background/TypeTog/btn_Equipt");
            btn_equip.onClick = OnEquipBtnClick;

            btn_blood = this.FindInChild<Button>("Background/TypeTog/btn_Blood");
            btn_blood.onClick = OnBloodEquipBtnClick;
            bloodHD = btn_blood.FindChild("hhhd");

            btn_equip2 = this.FindInChild<Button>("Background/TypeTog/btn_Equipt2");
            btn_equip2.onClick = OnEquip2BtnClick;

            go_markRoot = FindChild("Background/go_markRoot");
            go_funcMark = FindChild("Background/go_markRoot/go_funcMark");

            // Stacks the three tab buttons 100 units apart at a fixed x, overriding their prefab
            // positions: first set at 198, second set at 98, blood at -2.
            btn_equip.transform.localPosition = new Vector3(-358f, 198, 0f);
            btn_equip2.transform.localPosition = new Vector3(-358f, 98, 0f);
            btn_blood.transform.localPosition = new Vector3(-358f, -2, 0f);

            Tw_EquiptL = this.FindInChild<TweenRotation>("Background/left/L");
            Tw_EquiptR = this.FindInChild<TweenRotation>("Background/left/R");
            EquiptList = FindChild("Background/left");

            btn5 = this.FindInChild<Button>("Background/btns/btn_5");
            hhhd_btn5 = btn5.FindChild("tips");
            hhhd_btn5.SetActive(false);
            btn4 = this.FindInChild<Button>("Background/btns/btn_4");
            hhhd_btn4 = btn4.FindChild("tips");
            hhhd_btn4.SetActive(false);
            btn2 = this.FindInChild<Button>("Background/btns/btn_2");
            hhhd_btn2 = btn2.FindChild("tips");
            hhhd_btn2.SetActive(false);
            btn3 = this.FindInChild<Button>("Background/btns/btn_3");
            hhhd_btn3 = btn3.FindChild("tips");
            hhhd_btn3.SetActive(false);
            btn1 = this.FindInChild<Button>("Background/btns/btn_1");
            hhhd_btn1 = btn1.FindChild("tips");
            hhhd_btn1.SetActive(false);

            btn5.onPress = onLovePress;
            btn4.onPress = onFlowerPress;

            spin = this.FindInChild<SpinWithMouse>("Background/role/model");
            m_objParent=FindChild("Background/role/model");

            // When GameConfig.IS_BANSHU is set, every side button except btn3 is hidden.
            if (GameConfig.IS_BANSHU)
            {
                btn1.SetActive(false);
                btn2.SetActive(false);
                btn4.SetActive(false);
                btn5.SetActive(false);
            }
        }

        /// <summary>
        /// Reloads the model if the blood tab disposed it, shows both columns and the star display,
        /// and marks the button. On later switches the forward tween plays and
        /// OnOpenChangeEquiptViewFinished is scheduled after its duration; the first switch of an
        /// opening skips both.
        /// </summary>
        private void OnEquipBtnClick(GameObject go)
        {
            if (display == null)
            {
                loadRoleMode();
            }
            // Shows the model root immediately, before any tween finishes.
            m_objParent.SetActive_EX(true);
            SetViable(true);
            Singleton<GoodsView>.Instance.SetStarViable(true);
            CurEquiptType = ShowEquiptType.RoleEquipt;
            UtilsHelper.AddChild(go.transform, go_funcMark.transform, true);
            if (initequiptInfo)
            {
                Tw_EquiptL.PlayForward();
                Tw_EquiptR.PlayForward();
                // The callback fires once the columns have turned away, so the slot contents
                // change out of sight, and the callback then plays the tween back.
                VpTimeId = vp_Timer.In(Tw_EquiptR.duration, OnOpenChangeEquiptViewFinished, null);
            }
            initequiptInfo = true;
            Singleton<BloodEquipView>.Instance.CloseView();
        }
        private void OnEquip2BtnClick(GameObject go)
        {
            // Nothing changes when OpenLevelLimitManager reports the feature closed; otherwise the
            // flow matches the first set tab.
            if (!OpenLevelLimitManager.CheckOpenState(530))
            {
                return;
            }
            if (display == null)
            {
                loadRoleMode();
            }
            SetViable(true);
            Singleton<GoodsView>.Instance.SetStarViable(true);
            CurEquiptType = ShowEquiptType.RoleEquipt2;
            UtilsHelper.AddChild(go.transform, go_funcMark.transform, true);
            if (initequiptInfo)
            {
                Tw_EquiptL.PlayForward();
                Tw_EquiptR.PlayForward();
                VpTimeId = vp_Timer.In(Tw_EquiptR.duration, OnOpenChangeEquiptViewFinished, null);
            }
            initequiptInfo = true;
            Singleton<BloodEquipView>.Instance.CloseView();
        }

        /// <summary>
        /// Gated by the blood equip open state. It disposes the role model, so display is null
        /// until a role tab reloads it. BloodEquipView is not opened here; that happens in the
        /// timer callback.
        /// </summary>
        private void OnBloodEquipBtnClick(GameObject go)
        {
            if (!OpenLevelLimitManager.CheckOpenState(UIGuideConst.UI_BLOODEQUIP))
            {
                return;
            }
            DisposeRole();
            Singleton<GoodsView>.Instance.SetStarViable(false);
            CurEquiptType = ShowEquiptType.BloodEquipt;
            UtilsHelper.AddChild(go.transform, go_funcMark.transform, true);
            if (initequiptInfo)
            {
                Tw_EquiptL.PlayForward();
                Tw_EquiptR.PlayForward();
                VpTimeId = vp_Timer.In(Tw_EquiptR.duration, OnOpenChangeEquiptViewFinished, null);
            }
            initequiptInfo = true;
        }

        public void OpenTheView(byte set, int subPanelId = 0)
        {
            this.@set = set;
            this.subPanelId = subPanelId; 
            OpenView();
        }

        /// <summary>
        /// Runs when the forward tween ends: it refreshes slots for the current tab and, for the
        /// blood tab, opens BloodEquipView at curPos and hides the model root. subPanelId is then
        /// cleared, so only the first blood opening uses it.
        /// </summary>
        private void OnOpenChangeEquiptViewFinished()
        {
            UpdateEquipInfo();
            if (CurEquiptType == ShowEquiptType.BloodEquipt)
            {
                int panelType = 0;
                if (subPanelId == 551)
                {
                    panelType = 1;
                }
                Singleton<BloodEquipView>.Instance.OpenView(panelType, curPos);
                subPanelId = 0;
                m_objParent.SetActive(false);
            }
            else if (CurEquiptType == ShowEquiptType.RoleEquipt)
            {
                m_objParent.SetActive(true);
            }
            else if (CurEquiptType == ShowEquiptType.RoleEquipt2)
            {
                m_objParent.SetActive(true);
            }

            Tw_EquiptL.PlayReverse();
            Tw_EquiptR.PlayReverse();

            // The end callback is empty; scheduling it only replaces VpTimeId with the reverse
            // tween's timer.
            VpTimeId = vp_Timer.In(Tw_EquiptR.duration, OnOpenChangeEquiptViewEnd, null);
        }
        private void OnOpenChangeEquiptViewEnd()
        {
        } 
        /// <summary>
        /// Called when a BloodEquipView sub view opens: the exchange view hides both slot columns
        /// and any other sub view shows them. Then every child panel gets a consecutive depth above
        /// this panel's depth, in hierarchy order.
        /// </summary>
        private void OnChildChildViewOpened(IView view)
        {
            if (view is BloodEquipExchangeView)
            {
                SetViable(false);
            }
            else
            {
                SetViable(true);
            }

            // Example: with a root depth of 10 and three child panels, the children get 11, 12 and
            // 13. GetComponentsInChildren also returns the root's own panel, which the transform
            // check skips.
            int currentDepth = transform.GetComponent<UIPanel>().depth;
            UIPanel[] panels = transform.GetComponentsInChildren<UIPanel>();
            if (panels != null)
            {
                foreach (var item in panels)
                {
                    if (item.transform != transform)
                    {
                        item.depth = ++currentDepth;
                    }
                }
            }

            SetPosClickEvent(view);
        }

        /// <summary>
        /// On the blood tab with the attribute view, slots keep their normal click. With any other
        /// sub view, the normal click is disabled and onClick routes to OnEquipPosClick so a slot
        /// picks a blood position. Role tabs restore the normal click.
        /// </summary>
        private void SetPosClickEvent(IView view)
        {
            if (CurEquiptType == ShowEquiptType.BloodEquipt)
            {
                if (view is BloodEquipAtrrView)
                {
                    foreach (var item in equipList.Values)
                    {
                        item.SetClickEventViable(true);
                    }
                }
                else
                {
                    foreach (var item in equipList.Values)
                    {
                        item.SetClickEventViable(false);
                        item.onClick = OnEquipPosClick;
                    }
                }
            }
            else
            {
                foreach (var item in equipList.Values)
                {
                    item.SetClickEventViable(true);
                }
            }
        }
     
        #region 强制打开装备列表
       
        /// <summary>
        /// Restores the panel after the child view closes: it shows both columns, redoes the same
        /// depth renumbering as OnChildChildViewOpened and re-enables every slot's normal click.
        /// </summary>
        private void FouceEquipList()
        {
            SetViable(true);
            int currentDepth = transform.GetComponent<UIPanel>().depth;
            UIPanel[] panels = transform.GetComponentsInChildren<UIPanel>();
            if (panels != null)
            {
                foreach (var item in panels)
                {
                    if (item.transform != transform)
                    {
                        item.depth = ++currentDepth;
                    }
                }
            }

            foreach (var item in equipList.Values)
            {
                item.SetClickEventViable(true);
            }
        }

        #endregion

        /// <summary>
        /// 打开装备列表界面
        /// </summary>
        /// <param name="rest">是否重置界面</param>
        private void SetViable(bool rest)
        {
            // Both column lookups are null-checked, so a missing column is skipped silently.
            GameObject leftL = FindChild("Background/left/L");
            if (leftL != null)
            {
                leftL.SetActive_EX(rest);
            }

            GameObject leftR = FindChild("Background/left/R");
            if (leftR != null)
            {
                leftR.SetActive_EX(rest);
            }
        }
        
        /// <summary>
        /// 恢复装备列表界面
        /// </summary>
        private void OnChildViewClosed(IView view)
        {
            FouceEquipList();
        }

        public void OnChangeEquiptBySet(byte set)
        {
            // Returns without doing anything when RoleMode already reports this set as current
            // (UpdateRoleEquipInfo writes curSet).
            if (Singleton<RoleMode>.Instance.curSet == set)
            {
                return;
            }

            Singleton<BloodEquipView>.Instance.OnExitBtnClick(null);
            // SetPos runs with the tab type from before the switch; the slot refresh that follows
            // the switch calls SetPos again with the new type.
            SetPos();

            // Only 2 selects the first set; every other value selects the second set tab,
            // including its open-level check.
            if (set == 2)
            {
                OnEquipBtnClick(btn_equip.gameObject);
            }else
            {
                OnEquip2BtnClick(btn_equip2.gameObject);
            }
        }

        public static event AlchemyEquipNotification AlchemyEquipSelected;

        /// <summary>
        /// Static, so subscribers hear every instance; raised with a null argument at the end of
        /// each role-set slot refresh.
        /// </summary>
        public static event UIWidgetContainer.VoidDelegate EquipListLoadFinished;

        /// <summary>
        /// 爱情尖括号
        /// </summary>
        private void onLovePress(GameObject go, bool state)
        {
            // Press shows the tips, moves the whole tips tree to the TopUI layer and rebuilds its
            // text; release only hides it.
            loveTips.SetActive(state);
            if (state)
            {
                NGUITools.SetLayer(loveTips, LayerMask.NameToLayer("TopUI"));
                updateLoveTips();
            }
        }

        private void onFlowerPress(GameObject go, bool state)
        {
            // Same press/release pattern as the love tips, fed with FlowerMode's current charm.
            flowerTips.SetActive(state);
            if (state)
            {
                showFlowerTips(Singleton<Assets.Scripts.com.game.module.Flower.FlowerMode>.Instance.MyCharm);
            }
        }

        /// <summary>
        /// Builds one line per flower target row in the dictionary's enumeration order: green when
        /// the charm reaches the row's threshold, white with the required charm otherwise.
        /// curFlowerVo ends as the last reached row, and its att_sum fills the total line.
        /// </summary>
        private void showFlowerTips(uint curCharm)
        {
            NGUITools.SetLayer(flowerTips, LayerMask.NameToLayer("TopUI"));
            //*********************Flower*********************
            Dictionary<uint, object> flowerAttrDic = BaseDataMgr.instance.GetDicByType<SysFlowerTargetVo>();
            // Example: thresholds 100, 200 and 300 with charm 250 give two green lines and one
            // white line showing 300; curFlowerVo is the 200 row when rows are enumerated in
            // ascending order.
            SysFlowerTargetVo curFlowerVo = null;//当前花值属性
            string strAttrList = string.Empty;
            int[] arr;
            foreach (SysFlowerTargetVo item in flowerAttrDic.Values)
            {
                if (curCharm >= item.charm)
                {
                    curFlowerVo = item;
                }
                // att is parsed into ints: index 0 is an attribute id turned into a name by
                // VoUtils.GetRoleAttr and index 1 is its value, so each row needs at least two
                // numbers.
                arr = StringUtils.GetStringToInt(item.att);
                if (curCharm >= item.charm)
                {
                    strAttrList += string.Format("[00cc2d]{0}[-]", string.Format(LanguageManager.GetWord("EquipList_100"), VoUtils.GetRoleAttr(arr[0]), arr[1]));
                }
                else
                {
                    strAttrList += string.Format("[FFFFFF]{0}[-]", string.Format(LanguageManager.GetWord("EquipList_200"), VoUtils.GetRoleAttr(arr[0]), arr[1], item.charm));
                }
            }
            txtFlowerAttrList.text = strAttrList;

            txtFlowerCharm.text  = LanguageManager.GetWord("EquipList_300")
                                    + string.Format("[00cc2d]{0}[-]", curCharm);

            // No reached threshold, including zero charm below every row, shows the fixed
            // EquipList_400 text instead of a total.
            if (curFlowerVo == null)
            {
                strAttrList = string.Format("[FED600]{0}[-]", LanguageManager.GetWord("EquipList_400"));
            }
            else
            {
                arr = StringUtils.GetStringToInt(curFlowerVo.att_sum);
                strAttrList = string.Format("[FED600]{0}[-]", string.Format(LanguageManager.GetWord("EquipList_500"), VoUtils.GetRoleAttr(arr[0]), arr[1]));
            }
            txtFlowerAttrTotal.text = strAttrList;
        }

        private void updateLoveTips()
        {     
            // Any non-empty loveName counts as having a lover. Intimacy stays 0 when there is no
            // lover or FriendMode has no record for loveId.
            bool haveLover = !string.IsNullOrEmpty(MeVo.instance.loveName);
            string loverNameStr = LanguageManager.GetWord("RoleView_600");
            uint curIntimateValue = 0;
            if (haveLover)
            {
                loverNameStr = ColorUtils.GetColorText("[d248fa]", MeVo.instance.loveName) + LanguageManager.GetWord("RoleView_700");
                //***********根据情侣ID找亲密度  
                PCustomDataType.PRelationInfo friendInfo = Singleton<FriendMode>.Instance.findFriend(MeVo.instance.loveId);
                if (friendInfo != null)
                {
                    curIntimateValue = friendInfo.intimate;
                }
            }
            txtLoverName.text = loverNameStr;

            //*********************Intimate*******************
            Dictionary<uint, object> loveDic = BaseDataMgr.instance.GetDicByType<SysIntimateTargetVo>();
            // Same threshold pattern as the flower tips: rows whose intimacy is reached are green
            // and become the current row, the others are white with their requirement.
            SysIntimateTargetVo curLoveAttrVo = null;//当前亲密度属性
            string strLoveAttrList = string.Empty;
            int[] arr;
            foreach (SysIntimateTargetVo item in loveDic.Values)
            {
                arr = StringUtils.GetStringToInt(item.att);
                if (curIntimateValue >= item.intimate)
                {
                    curLoveAttrVo = item;
                    strLoveAttrList += ColorUtils.GetColorText("[00cc2d]", string.Format(LanguageManager.GetWord("RoleView_800"), VoUtils.GetRoleAttr(arr[0]), arr[1]));
                }
                else
                {
                    strLoveAttrList += ColorUtils.GetColorText("[FFFFFF]", string.Format(LanguageManager.GetWord("RoleView_900"), VoUtils.GetRoleAttr(arr[0]), arr[1],item.intimate));
                }
            }
            txtLoveAttrList.text = strLoveAttrList;

            //* 亲密度: 
            txtIntimate.text  = string.Format(LanguageManager.GetWord("RoleView_1000"), ColorUtils.GetColorText("[00cc2d]",curIntimateValue.ToString()));

            // The total line falls back to RoleView_1100 when intimacy reaches no row; otherwise
            // the current row's att_sum is formatted into the colored template, so the
            // placeholders inside the color tags are filled.
            if (curLoveAttrVo == null)
            {
                strLoveAttrList = ColorUtils.GetColorText("[FED600]", LanguageManager.GetWord("RoleView_1100"));
            }
            else
            {
                arr = StringUtils.GetStringToInt(curLoveAttrVo.att_sum);
                strLoveAttrList = string.Format( ColorUtils.GetColorText("[FED600]", LanguageManager.GetWord("RoleView_1200")), VoUtils.GetRoleAttr(arr[0]), arr[1]);
            }
            txtLoveAttrTotal.text = strLoveAttrList;
        }

        public override void Update()
        {
            // The blood tab's red dot follows BloodMode.CanStren every frame, on any tab.
            bloodHD.SetActive_EX(Singleton<BloodMode>.Instance.CanStren);
            if (CurEquiptType == ShowEquiptType.BloodEquipt)
            {
                // On the blood tab, each slot's dot shows only while BloodEquipView is in
                // Intensify mode and BloodMode says that position can be strengthened; the key is
                // cast to byte for that check.
                foreach (var item in bloodHDs.Keys)
                {
                    bloodHDs[item].SetActive_EX(Singleton<BloodEquipView>.Instance.OpenType == BloodEquipView.FuncType.Intensify && Singleton<BloodMode>.Instance.CanStenByPos((byte)item));
                }
            }
        }

        public void DestroyRole()
        {
            if (roleBust)
            {
                UnityEngine.Object.Destroy(roleBust);
                roleBust = null;
            }
        }

        public override void Destroy()
        {
            // Teardown order: destroy pooled link effects, release slot effects through EffectMgr,
            // destroy the blood child view, run the base teardown, then drop roleBust.
            DestroyEffect();
            ClearEffect();
            Singleton<BloodEquipView>.Instance.Destroy();
            base.Destroy();
            DestroyRole();
        }

        public void setParent(Transform transform, OpenMode openMode)
        {
            // Must be called before opening, because HandleAfterOpenView reparents the panel under
            // this transform and places it by openMode.
            parent = transform;
            _openMode = openMode;
        }

        public OpenMode GetOpenMode()
        {
            return _openMode;
        }
        //注册更新处理
        public override void RegisterUpdateHandler()
        {
            // One handler serves all four models; CancelUpdateHandler removes the same four
            // subscriptions.
            Singleton<RoleMode>.Instance.dataUpdated += UpdateInfoHander;
            Singleton<BloodMode>.Instance.dataUpdated += UpdateInfoHander;
            Singleton<SpriteDeedDModel>.Instance.dataUpdated += UpdateInfoHander;
            Singleton<GuarderMode>.Instance.dataUpdated += UpdateInfoHander;
        }
        //删除更新处理
        public override void CancelUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated -= UpdateInfoHander;
            Singleton<BloodMode>.Instance.dataUpdated -= UpdateInfoHander;
            Singleton<SpriteDeedDModel>.Instance.dataUpdated -= UpdateInfoHander;
            Singleton<GuarderMode>.Instance.dataUpdated -= UpdateInfoHander;
        }
        //更新处理函数
        private void UpdateInfoHander(object sender, int code)
        {
            // Dispatches on sender identity, then on code. RoleMode attribute or upgrade codes
            // refresh the header, UPDATE_EQUIP refreshes slots only on role tabs, and code 17
            // swaps the model's weapon. BloodMode codes 11 and 0x1110 refresh only on the blood
            // tab, SpriteDeedDModel code 16 only on the first set tab, and GuarderMode code 2
            // refreshes the guardian slot on any tab.
            if (sender == Singleton<RoleMode>.Instance)
            {
                if (code == Singleton<RoleMode>.Instance.UPDATE_ROLE_ATTR || code == Singleton<RoleMode>.Instance.PLAYER_UPGRADE_INFO)
                {
                    ShowText();
                }
                if (code == Singleton<RoleMode>.Instance.UPDATE_EQUIP )
                {
                    if (CurEquiptType == ShowEquiptType.RoleEquipt || CurEquiptType==ShowEquiptType.RoleEquipt2)
                    {
                        UpdateEquipInfo();
                    }
                }  
                else if(code == 17)//修改主角武器
                {
                    ChangeWeapon();
                }
            }
            else if (sender == Singleton<BloodMode>.Instance)
            {
                if (code == 11)
                {
                    if (CurEquiptType == ShowEquiptType.BloodEquipt)
                    {
                        UpdateEquipInfo();
                    }
                }
                else if (code == 0x1110)
                {
                    if (CurEquiptType == ShowEquiptType.BloodEquipt)
                    {
                        UpdateEquipInfo();
                    }
                }
            }
            else if (sender == Singleton<SpriteDeedDModel>.Instance)
            {
                if (code == 16)
                {
                    if (CurEquiptType == ShowEquiptType.RoleEquipt)
                    {
                        UpdateEquipInfo();
                    }
                }
            }
            else if (sender == Singleton<GuarderMode>.Instance)
            {
                if (code == 2)
                {
                    UpdateGuarder();
                }
            }
        }

        /// <summary>
        /// 显示文本
        /// </summary>
        public void ShowText()
        {
            // The bar value is exp divided by expFull in float, e.g. 300 of 1200 gives 0.25 and
            // the label "300/1200". An expFull of zero gives infinity or NaN rather than an
            // exception.
            spVip.spriteName = UIUtils.GetVipSpriteName(MeVo.instance.vip);
            lab_rname.text = MeVo.instance.Name;
            sld_jy.value = MeVo.instance.exp / (float)MeVo.instance.expFull;
            lab_jy.text = MeVo.instance.exp.ToString() + "/" + MeVo.instance.expFull.ToString();
        }

        /// <summary>
        /// 一般进入这个面板时的一些预处理
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            // Order on each opening: close the blood child view, reset curPos, show the tab strip,
            // reparent and place the panel, clear the selection, fill the header, select the
            // starting tab, then rebuild or reuse the model.
            Singleton<BloodEquipView>.Instance.CloseView();

            SetLove();

            curPos = 1;

            go_typeTog.SetActive(true);

            transform.parent = parent;
            gameObject.transform.localScale = Vector3.one;
            if (_openMode == OpenMode.RoleViewMode)
            {
                // Positions are scaled by 1.5, e.g. role mode gives (-627, 40.5, 0). The depth is
                // one above the host view's panel so this panel draws over it.
                transform.localPosition = new Vector3(-418f, 27f, 0f) * 1.5f;
                gameObject.GetComponent<UIPanel>().depth = Singleton<RoleView>.Instance.gameObject.GetComponent<UIPanel>().depth + 1;
				transform.localScale = Vector3.one; 
            }
            else if (_openMode == OpenMode.BagMode)
            {
                transform.localPosition = new Vector3(-190f, 12f, 0f) * 1.5f;
                gameObject.GetComponent<UIPanel>().depth = Singleton<GoodsView>.Instance.gameObject.GetComponent<UIPanel>().depth + 1;
            }


            // Passing null clears the highlight on every slot.
            SetSelectItem(null);
            ShowText();

            // initequiptInfo is false here after any close, so this first tab selection runs
            // without the tween and timer.
            if (@set == 24)
            {
                OnEquip2BtnClick(btn_equip2.gameObject);
            }
            else if (@set == 36)
            {
                OnBloodEquipBtnClick(btn_blood.gameObject);
            }
            else
            {
                OnEquipBtnClick(btn_equip.gameObject);
            }


            // ReLoginTag works once per opening: it destroys roleBust and clears itself.
            if (ReLoginTag)
            {
                DestroyRole();
                ReLoginTag = false;
            }

            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                NGUITools.SetActive(spVip, false);
            }
            // ResetModel keeps the current model when its skin matches the player's, otherwise
            // clones a new one, and then ResetAction refreshes the slots for role tabs.
            ResetModel();
			Singleton<BloodEquipView>.Instance.OnExitBtnClick(null);
        }

        private void SetLove()
        {
        }

        /// <summary>
        /// 隐藏没装备 去设置 界面时
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            // Resetting these makes the next opening start on set 2 with the first tab, and with
            // no tween on its first selection.
            @set = 2;
            subPanelId = 0;
            CurEquiptType = ShowEquiptType.RoleEquipt;
            initequiptInfo = false;
            
            UtilsHelper.AddChild(go_markRoot.transform, go_funcMark.transform, false);

            Singleton<BloodEquipView>.Instance.CloseView();

            base.HandleBeforeCloseView();

            // Only the latest timer id is stored, so this cancels the most recently scheduled
            // step.
            if (VpTimeId != 0)
            {
                vp_Timer.CancelById(VpTimeId);
            }
            // While RoleView is still active, RolePropView is asked to show its own equipment list
            // again.
            if (Singleton<RoleView>.Instance.gameObject != null && Singleton<RoleView>.Instance.gameObject.activeInHierarchy)
            {
                Singleton<RolePropView>.Instance.showRolePropEquipList();
            }
            DestroyEffect();
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        /// <summary>
        /// Active only on the blood tab. The position comes from the equipped item's pos, or from
        /// the slot object's name when the slot is empty, e.g. an empty slot named "6" gives curPos
        /// 6; byte.Parse throws on a non-numeric name or one above 255.
        /// </summary>
        private void OnEquipPosClick(GameObject go)
        {
            if (go == null)
            {
                return;
            }

            if (CurEquiptType == ShowEquiptType.BloodEquipt)
            {
                ItemContainer selectItem = go.GetComponent<ItemContainer>();
                if (selectItem != null)
                {
                    if (selectItem.GoodsInfo != null)
                    {
                        curPos = selectItem.GoodsInfo.pos;
                    }
                    else
                    {
                        curPos = byte.Parse(selectItem.name);
                    }
                    Singleton<BloodEquipView>.Instance.UpdateShow(curPos);
                }
            }

           
        }

        private void GetLeftItemList()
        {
            // Rebuilds equipList from both columns, hides the container named 99 under the left
            // root, then blanks every slot.
            equipList.Clear();
            AddEquipList(FindChild("Background/left/L"));
            AddEquipList(FindChild("Background/left/R"));
            InitMarryRing();
            InitDefalutEquipItem();
        }

		/// <summary>
		/// 未孕育婚戒 隐藏
		/// </summary>
		private void InitMarryRing()
		{
			GameObject go_equipContainer = FindChild("Background/left/99");
			go_equipContainer.SetActive(false);
			
		}
		
        /// <summary>
        /// Each column child gets an initialised ItemContainer and its highlight sprite. Duplicate
        /// child names throw ArgumentException from Dictionary.Add and non-numeric names throw
        /// FormatException.
        /// </summary>
        private void AddEquipList(GameObject parent)
        {
            ItemContainer item = null;
            GameObject _go;
            for (int i = 0, count = parent.transform.childCount; i < count; i++)
            {
                _go = parent.transform.GetChild(i).gameObject;
                item = NGUITools.AddMissingComponent<ItemContainer>(_go).initContainer();
                item.highLight = NGUITools.FindInChild<UISprite>(_go, "hightlight");
                int pos = int.Parse(_go.name);
                equipList.Add(pos, item);

                if (Singleton<BloodMode>.Instance.IsBloodPos(pos))
                {
                    GameObject go_hhhd = item.FindChild("hhhd");
                    bloodHDs.Add(pos, go_hhhd);
                }
            }
        }

        /// <summary>
        /// Blanks every slot except 100: each is disabled (slot 99 is re-enabled), cleared and has
        /// its refine mark hidden.
        /// </summary>
        private void InitDefalutEquipItem()
        {
            foreach (ItemContainer item in equipList.Values)
            {
                int k = int.Parse(item.name);
                if (k == 100)
                {
                    continue;
                }
                item.isEnabled = false;
                if (k == 99)
                {
                    item.isEnabled = true;
                }
                item.Clear();
                item.FindChild("refine").SetActive(false);

                // Common equipment slots get a 0.5 second ping-pong tween moving the arrow up 10
                // units, added only if none exists, so repeated calls don't stack tweens; the
                // arrow itself starts hidden.
                if (GoodsConst.IsCommonEquip((byte)k))
                {
                    UISprite up = NGUITools.FindInChild<UISprite>(item.gameObject, "jiantou");
                    TweenPosition tp = up.GetComponent<TweenPosition>();
                    if (tp == null)
                    {
                        tp = TweenPosition.Begin(up.gameObject, 0.5f, new Vector3(up.transform.localPosition.x, up.transform.localPosition.y + 10));
                        tp.method = UITweener.Method.EaseInOut;
                        tp.style = UITweener.Style.PingPong;
                    }
                    NGUITools.SetActive(up, false);
                }
            }
        }

        private void onEquipClicked(GameObject go)
        {
            ItemContainer selectItem = go.GetComponent<ItemContainer>();//当前选中的
            if (_openMode == OpenMode.RoleViewMode || _openMode == OpenMode.BagMode)
            {
                if (selectItem.GoodsInfo != null && GoodsConst.IsEquip(selectItem.GoodsId))
                {
                    Singleton<EquiptTipsView>.Instance.OpenViewByVo(selectItem.GoodsInfo, EquiptTipsState.EquipListShow, PopupRule.TakeOffBtn, go.transform.position.x, go.transform.position.y, 0, false);
                }
            }
		}
		
        /// <summary>
        /// 设置选中的装备,当做仙装分解选中index
        /// </summary>
        /// <param name="selectItem"></param>
        public void SetSelectItem(ItemContainer selectItem)
        {
            // Highlights only the slot equal to selectItem and unhighlights the rest; slots
            // without a highlight sprite are skipped.
            currentSelectedItem = selectItem;
            foreach (ItemContainer item in equipList.Values)
            {
                if (item == selectItem)
                {
                    if (item.highLight != null)
                    {
                        NGUITools.SetActive(item.highLight, true);
                    }
                }
                else
                {
                    if (item.highLight != null)
                    {
                        NGUITools.SetActive(item.highLight, false);
                    }
                }
            }
        }

        private void UpdateEquipInfo()
        { 
            // The role tabs pass their enum value as the set number, so the first set reads set 2
            // and the second reads set 24.
            switch (CurEquiptType)
            {
                case ShowEquiptType.RoleEquipt:
                case ShowEquiptType.RoleEquipt2:
                    UpdateRoleEquipInfo((int)CurEquiptType);
                    break;
                case ShowEquiptType.BloodEquipt:
                    UpdateBloodEquipInfo();
                    break;
                default:
                    break;
            }
        }

        private void SetLock(bool state)
        {
            // Slots 1 to 12 are looked up in the left column first, then the right; missing ones
            // are skipped. The name label is emptied in both states, and only the lock icon
            // follows state.
            for (int i = 1; i <= 12; i++)
            {
                GameObject go = FindChild("Background/left/L/" + i);
                if (go == null)
                {
                    go = FindChild("Background/left/R/" + i);
                }

                if (go == null)
                {
                    continue;
                }
                if (state)
                {
                    NGUITools.FindChild(go, "go_lock").gameObject.SetActive(true);
                    NGUITools.FindInChild<UILabel>(go, "lab_name").text = string.Empty;
                }
                else
                {
                    NGUITools.FindChild(go, "go_lock").gameObject.SetActive(false);
                    NGUITools.FindInChild<UILabel>(go, "lab_name").text = string.Empty;
                }
            }
        }

        private void OpenEvent()
        {
            foreach (ItemContainer item in equipList.Values)
            {
                item.enabled = true;
            }
        }

        /// <summary>
        /// ItemContainer物品移除
        /// </summary>
        /// <param name="ic"></param>
        private void ResetEuip(ItemContainer ic)
        {
            // Returns a slot to its empty look: reset goods and sprite, hide its effect root and
            // level-limit label, then apply tab-specific lock rules.
            ic.setGoods(1, 0, true);
            ic.updateGoodsSprite();
            ic.FindChild("go_effect").SetActive_EX(false);
            ic.FindChild("lab_limit").SetActive_EX(false);
            // On the blood tab the slot name is looked up as a SysBloodActivate id. The lock and
            // an orange name show until BloodRuinMode reports that id passed; slots with no config
            // get no lock, and every slot stays enabled.
            if (CurEquiptType == ShowEquiptType.BloodEquipt)
            {
                int pos = int.Parse(ic.transform.name);
                SysBloodActivate cfg = BaseDataMgr.instance.GetDataById<SysBloodActivate>((uint)pos);
                if (cfg != null)
                {
                    var passed = Singleton<BloodRuinMode>.Instance.IsPassed(cfg.id);
                    ic.FindChild("go_lock").gameObject.SetActive_EX(!passed);
                    ic.FindInChild<UILabel>("lab_name").fontSize = 22;
                    ic.FindInChild<UILabel>("lab_name").text = passed ? string.Empty : "[f5a556]" + cfg.name;
                }
                else
                {
                    ic.FindChild("go_lock").gameObject.SetActive_EX(false);
                    ic.FindInChild<UILabel>("lab_name").text = string.Empty;
                }
                ic.isEnabled = true;
            }
            else
            {
                ic.FindChild("go_lock").gameObject.SetActive(false);
                ic.FindInChild<UILabel>("lab_name").text = string.Empty;
                // Second set slots not yet opened show a label built from Equip2PosOpenLv, e.g. 60
                // becomes "60级\n开启", together with the lock icon.
                if (CurEquiptType == ShowEquiptType.RoleEquipt2)
                {
                    int pos = int.Parse(ic.transform.name);
                    if (!Singleton<RoleMode>.Instance.IsEquip2PosOpened(pos))
                    {
                        UILabel label = ic.FindInChild<UILabel>("lab_limit");
                        label.gameObject.SetActive_EX(true);
                        label.text = string.Format("{0}级\n开启", Singleton<RoleMode>.Instance.Equip2PosOpenLv(pos));
                        ic.FindChild("go_lock").SetActive_EX(true);
                    }
                }
            }
        }

        /// <summary>
        /// 重置ItemContainer
        /// </summary>
        private void RestEquipList()
        {
            // Every slot is reset before new items are written, so positions with no item keep the
            // empty or locked look.
            foreach (ItemContainer ic in equipList.Values)
            {
                ResetEuip(ic);
            }
        }

        /// <summary>
        /// Update re-shows these dots only while the blood tab is active.
        /// </summary>
        private void CloseBloodHHHD()
        {
            foreach (var item in bloodHDs.Values)
            {
                item.SetActive_EX(false);
            }
        }
       
        /// <summary>
        /// 根据RoleMode数据更新界面数据
        /// </summary>
        private void UpdateRoleEquipInfo(int type)
        {
            // Clears the blood-tab leftovers first: unlock slots, hide blood dots, and hide all
            // link effects back into the idle pool.
            SetLock(false);
            CloseBloodHHHD();
            CombineToIdle();

            // Writing curSet here is what OnChangeEquiptBySet compares against.
            RoleMode.instance.curSet = (byte)type;
            List<PCustomDataType.PGoods> list = RoleMode.instance.GetCurEquipSetList((byte)type);
            List<PCustomDataType.PEquipPos> epList = RoleMode.instance.equipPos;
            RestEquipList();
            SysEquipVo cfg;
            //去除兽牌，符文
            foreach (PCustomDataType.PGoods pg in list)
            {
                // Items with no equipment config, or of type 4 or 9, never reach a slot; neither
                // do items whose config pos has no slot.
                cfg = BaseDataMgr.instance.GetDataById<SysEquipVo>(pg.goodsId);
                if (cfg == null || cfg.type == 4 || cfg.type == 9)
                {
                    continue;
                }
                // sEp is the equip-position record with the same pos, or null; it drives the
                // refine count and setEquipEffect.
                PCustomDataType.PEquipPos sEp = epList.Find(delegate (PCustomDataType.PEquipPos e) { return e.pos == cfg.pos; });
                if (equipList.ContainsKey(cfg.pos))
                {
                    equipList[cfg.pos].setGoods(pg.goodsId, pg.id, true);
                    equipList[cfg.pos].SetBind(pg.bind);
                    equipList[cfg.pos].updateGoodsSprite();
                    UILabel label = equipList[cfg.pos].FindInChild<UILabel>("stren");
                    // Set 24 always shows no strength; other sets read stren by the item's own
                    // pos. Only a positive level shows, e.g. 5 gives "+5".
                    uint strenLv = type == 24 ? 0 : (uint)RoleMode.instance.GetEquipPos(pg.pos).stren;
                    label.text = strenLv > 0 ? "+" + strenLv : string.Empty;
                    label.transform.localPosition = new Vector3(-27, -22) * 1.5f;
                    NGUITools.SetActive(label, true);

                    UISprite icon = equipList[cfg.pos].FindInChild<UISprite>("icon");
                    // Icon depth 1004 over frame depth 1003 keeps the quality frame under the
                    // icon; the frame is 105×105 here and 70×70 on the blood tab.
                    icon.depth = 1004;

                    UISprite pzk = equipList[cfg.pos].FindInChild<UISprite>("pzk");
                    pzk.depth = 1003;
                    pzk.SetDimensions(105, 105);

                    // A positive refine count shows as "×" plus the count, e.g. "×3"; otherwise
                    // the mark is hidden.
                    if (sEp != null && sEp.refine > 0)
                    {
                        equipList[cfg.pos].FindChild("refine").SetActive(true);
                        equipList[cfg.pos].FindInChild<UILabel>("refine").text = "×" + sEp.refine;
                    }
                    else
                    {
                        equipList[cfg.pos].FindChild("refine").SetActive(false);
                    }
                    equipList[cfg.pos].isEnabled = true;
                    // Broken slots keep their mask color; all others are set to white.
                    if (!equipList[cfg.pos].IsBroken)
                    {
                        equipList[cfg.pos].setMaskColor(Color.white);
                    }
                    equipList[cfg.pos].setEquipEffect(sEp);
                }
            }

            //兽牌
            ItemContainer sprite = equipList[100];
            // Slot 100 is filled only when a deed sprite goods id is set; otherwise it keeps the
            // reset state from RestEquipList.
            if (Singleton<SpriteDeedDModel>.Instance.DeedSpriteGoodsId > 0)
            {
                sprite.setGoods(Singleton<SpriteDeedDModel>.Instance.DeedSpriteGoodsId, 0, true);
                sprite.SetBind(0);
                sprite.SetTipsStyle(1);
                sprite.updateGoodsSprite();
                sprite.labelNumber.transform.localPosition = new Vector3(21, -5) * 1.5f;
                sprite.labelNumber.effectColor = new Color(193f / 255, 90f / 255, 10f / 255);
                sprite.isEnabled = true;
            }

            //设置锁和有效期
            sprite.onPress = null;
            // Handlers on slot 100 are replaced on every refresh, so its click always opens the
            // sprite tips.
            sprite.onClick = OnDeedSpriteItemClick;
            sprite.FindChild("lock").gameObject.SetActive(false);
            if (Singleton<SpriteDeedDModel>.Instance.DeedSpriteId != 0)
            {
                // Remaining seconds are the out time minus server time in seconds, e.g. 1000500
                // minus 1000000 gives 500. A positive value is formatted once, one second later,
                // with the value computed now. Zero or negative shows the fixed permanent text.
                long time = Singleton<SpriteDeedDModel>.Instance.GetSpriteOutTime() - ServerTime.GetMilliSecond() / 1000;
                if (time > 0)
                {
                    vp_Timer.In(1, () =>
                    {
                        if (sprite != null)
                        {
                            sprite.FindInChild<UILabel>("lab_time").text = TimeUtil.GetTimeDd((int)time);
                        }
                    });
                }
                else
                {
                    sprite.FindInChild<UILabel>("lab_time").text = "永久";
                }
            }
            else
            {
                sprite.FindInChild<UILabel>("lab_time").text = string.Empty;
            }

            lab_fight.text = MeVo.instance.fightPoint.ToString();

            // The fight-point effect is created only while the label has no child. If the view has
            // closed by the time the async load returns, the effect is destroyed instead of
            // attached.
            if (lab_fight.transform.childCount == 0)
            {

                EffectMgr.Instance.CreateUIEffect("10457", lab_fight.transform.position, null, false, (child) =>
                {
                    if (child != null)
                    {
                        if (this.IsOpened)
                        {
                            child.FindInChild<EffectControler>().SetLoop(true);
                            UtilsHelper.AddChild(lab_fight.transform, child.transform, true);
                            EffectDepth scr = child.AddMissingComponent<EffectDepth>();
                            scr.AddLayer(lab_fight, "NGUI", false);
                        }
                        else
                        {
                            UnityEngine.Object.Destroy(child);
                        }
                    }
                });
            }

            //守护者
            UpdateGuarder();
            //刷新效果到角色界面
            if (EquipListLoadFinished != null)//有的时候角色装备面板刷新了没有问题，有时候没有。所以这里加一个监听 
            {
                // The event is invoked with a null argument after every role-set refresh.
                EquipListLoadFinished.Invoke(null);
            }
            // Slots 7, 9, 100 and 999 are visible on role tabs; the blood refresh hides them.
            equipListState(true);
            SetSelectItem(currentSelectedItem);
            // Role tabs use full-size slots and the blood tab uses 0.9. SetPos must run afterwards
            // so the grids are rearranged for the current tab.
            SetScale(1);
            SetPos();
        }
        
        /// <summary>
        /// 守护者
        /// </summary>
        /// <param name="go"></param>
        private void OnGuarderClick(GameObject go)
        {
            // Opens the guardian list at the clicked slot's world position.
            Singleton<GuardListView>.Instance.OpenView(go.transform.position.x, go.transform.position.y);
        }

        /// <summary>
        /// 更新守护者显示
        /// </summary>
        private void UpdateGuarder()
        {
            // Slot 999 shows guardian 1 from GuarderMode with its level, or is reset to empty when
            // none is worn. Its handlers are reassigned on each call.
            ItemContainer item = equipList[999];
            item.FindChild("lock").gameObject.SetActive(false);
            PCustomDataType.PGuarder guarder = Singleton<GuarderMode>.Instance.GetGuarderOnBody(1);
            UISprite icon = NGUITools.FindInChild<UISprite>(item.gameObject, "icon");
            if (guarder != null)
            {
                var cfg = Singleton<GuarderMode>.Instance.GetItemByGuarder(guarder.guarderId);
                item.SetGuard((uint)cfg.id, guarder.lvl);
                item.updateGoodsSprite();
            }
            else
            {
                ResetEuip(item);
            }
            item.onClick = OnGuarderClick;
            item.isEnabled = true;
            item.onPress = null;
        }

        /// <summary>
        /// 兽牌详情
        /// </summary>
        private void OnDeedSpriteItemClick(GameObject go)
        {
            Singleton<SpriteTipsView>.Instance.OpenView(Singleton<SpriteDeedDModel>.Instance.DeedSpriteId);
        }

        /// <summary>
        /// 设置装备文字大小
        /// </summary>
        private void SetScale(float scale)
        {
            // Scales slots 1 to 12 uniformly, looked up in the left column first and then the
            // right.
            for (int i = 1; i <= 12; i++)
            {
                GameObject go = FindChild("Background/left/L/" + i);
                if (go == null)
                {
                    go = FindChild("Background/left/R/" + i);
                }
                if (go != null)
                {
                    go.transform.localScale = Vector3.one * scale;
                }
            }
        }

        private void ClearEffect()
        {
            // For slots 1 to 12 only the first child of go_effect is handed to
            // EffectMgr.ClearFoTarget.
            for (int i = 1; i <= 12; i++)
            {
                GameObject go = FindChild("Background/left/L/" + i);
                if (go == null)
                {
                    go = FindChild("Background/left/R/" + i);
                }
                if (go != null)
                {
                    GameObject go_eff = NGUITools.FindChild(go, "go_effect");
                    if (go_eff.transform.childCount > 0)
                    {
                        EffectMgr.Instance.ClearFoTarget(go_eff.transform.GetChild(0).gameObject);
                    }

                }
            }
        }

        /// <summary>
        /// 设置装备文字位置
        /// </summary>
        private void SetPos()
        {
            // Both columns get a UIGrid if they lack one. Smooth animation is turned off so
            // Reposition snaps cells into place at once.
            UIGrid leftGrid = NGUITools.AddMissingComponent<UIGrid>(FindChild("Background/left/L"));
            UIGrid rightGrid = NGUITools.AddMissingComponent<UIGrid>(FindChild("Background/left/R"));
            leftGrid.arrangement = (UIGrid.Arrangement)3;
            leftGrid.animateSmoothly = false;
            rightGrid.arrangement = (UIGrid.Arrangement)3;
            rightGrid.animateSmoothly = false;

            switch (CurEquiptType)
            {
                // Role layout: columns at x -255 and 262.5, root at y -72, cells 102 apart. The
                // blood layout below is wider-spaced at 127.5, which also sets the link effect
                // spacing.
                case ShowEquiptType.RoleEquipt:
                case ShowEquiptType.RoleEquipt2:
                    EquiptList.transform.localPosition = new Vector3(0, -48, 0) * 1.5f;
                    leftGrid.transform.localPosition = Vector3.right * -170 * 1.5f;
                    rightGrid.transform.localPosition = Vector3.right * 175 * 1.5f;
                    leftGrid.cellHeight = 102;
                    rightGrid.cellHeight = 102;
                    break;
                case ShowEquiptType.BloodEquipt:
                    leftGrid.transform.localPosition = Vector3.right * -160 * 1.5f;
                    rightGrid.transform.localPosition = Vector3.right * 165 * 1.5f;
                    leftGrid.cellHeight = 127.5f;
                    rightGrid.cellHeight = 127.5f;
                    EquiptList.transform.localPosition = new Vector3(0, -30, 0) * 1.5f;
                    break;
                default:
                    break;
            }
            // Reposition applies the new cell heights immediately to both columns.
            leftGrid.Reposition();
            rightGrid.Reposition();
        }

        private GameObject GetEffect(int offset)
        {
            // Takes the oldest idle effect for this offset out of the pool; null when none exists,
            // and the caller then loads a new one.
            List<GameObject> go_list = null;
            if (idleDic.TryGetValue(offset, out go_list))
            {
                if (go_list.Count > 0)
                {
                    GameObject go = go_list[0];
                    go_list.RemoveAt(0);
                    return go;
                }
                else
                {
                    return null;
                }
                
            }
            else
            {
                return null;
            }
        }

        private void AddEffect(int offset, GameObject go)
        {
            // Re-activates the effect and records it as in use, so the next CombineToIdle can hide
            // it again.
            go.SetActive_EX(true);
            List<GameObject> go_list = null;
            if (usingDic.TryGetValue(offset, out go_list))
            {
                go_list.Add(go);
            }
            else
            {
                usingDic.Add(offset, new List<GameObject>() { go });
            }
        }

        private void CombineToIdle()
        {
            // When idle has no list for a key, the in-use list object itself becomes the idle
            // list; clearing usingDic afterwards only drops its references.
            foreach (var item in usingDic)
            {
                List<GameObject> go_list = null;
                if (idleDic.TryGetValue(item.Key, out go_list))
                {
                    go_list.AddRange(item.Value);
                }
                else
                {
                    idleDic.Add(item.Key, item.Value);
                }
                foreach (var go in item.Value)
                {
                    if (go != null)
                    {
                        go.SetActive_EX(false);
                    }
                    
                }
            }
            usingDic.Clear();
        }

        private void DestroyEffect()
        {
            // Parks all effects first so that in-use ones are destroyed too, then empties the
            // pool.
            CombineToIdle();
            foreach (var item in idleDic)
            {
                foreach (var go in item.Value)
                {
                    UnityEngine.Object.Destroy(go);
                }
            }
            idleDic.Clear();
        }

        private void UpdateBloodEquipInfo()
        {
            // Every slot starts locked; ResetEuip then unlocks slots by BloodRuinMode, and
            // equipped slots are filled over that.
            SetLock(true);
            List<PCustomDataType.PGoods> bl = Singleton<BloodMode>.Instance.equipList;
            RestEquipList();
            SysEquipVo cfg;
            foreach (PCustomDataType.PGoods item in bl)
            {
                cfg = BaseDataMgr.instance.GetDataById<SysEquipVo>(item.goodsId);
                
                if (cfg == null)
                {
                    continue;
                }
                ItemContainer ic;
                if (equipList.ContainsKey(cfg.pos))
                {
                    ic = equipList[cfg.pos];
                }
                else
                {
                    continue;
                }
                ic.setGoods(item.goodsId, item.id, true);
                // GoodsInfo is set so OnEquipPosClick can read the item's pos from the slot.
                ic.GoodsInfo = item;
                ic.SetBind(item.bind);
                ic.updateGoodsSprite();

                UISprite icon = ic.FindInChild<UISprite>("icon");
                icon.depth = 1004;

                UILabel label = ic.FindInChild<UILabel>("stren");
                // Unlike the role sets, the strength label shows even at level 0, e.g. "+0".
                label.text = "+" + BloodMode.instance.GetBloodEquipStrenLv(item.pos);
                label.transform.localPosition = new Vector3(-27, -22) * 1.5f;
                NGUITools.SetActive(label, true);

                UISprite pzk = ic.FindInChild<UISprite>("pzk");
                pzk.depth = 1003;
                pzk.SetDimensions(70, 70);

                ic.FindChild("refine").SetActive(false);
                ic.isEnabled = true;
                if (!ic.IsBroken)
                {
                    ic.setMaskColor(Color.white);
                }

                //创建装备sfx
                GameObject go_effRoot = ic.FindChild("go_effect");
                // Each equipped slot gets one looping effect, created only when its root has no
                // child and discarded if the view closed during loading.
                go_effRoot.SetActive_EX(true);
                if (go_effRoot.transform.childCount == 0)
                {

                    EffectMgr.Instance.CreateUIEffect("10451", go_effRoot.transform.position, null, false, (child) =>
                    {
                        if (child != null)
                        {
                            if (this.IsOpened)
                            {
                                child.FindInChild<EffectControler>().SetLoop(true);
                                UtilsHelper.AddChild(go_effRoot.transform, child.transform, true, Vector3.one * 1.5f);
                                EffectDepth scr = child.AddMissingComponent<EffectDepth>();
                                scr.AddLayer(ic.FindInChild<UIWidget>("icon"), "NGUI", true);
                            }
                            else
                            {
                                UnityEngine.Object.Destroy(child);
                            }
                        }
                    });
                }
                
            }
            // Hides slots 7, 9, 100 and 999, which the blood layout does not use.
            equipListState(false);
            SetSelectItem(currentSelectedItem);
            SetScale(0.9f);
            // SetPos must run before SetLineLink, because the link placement reads the grid cell
            // height set here.
            SetPos();
            //显示连接线
            SetLineLink();
        }

        private SysEquipVo GetEquipCfg(int pos)
        {
            // Returns the config of the first equipped blood item whose config pos equals pos, or
            // null when none matches.
            List<PCustomDataType.PGoods> bl = Singleton<BloodMode>.Instance.equipList;
            foreach (var item in bl)
            {
                SysEquipVo cfg = BaseDataMgr.instance.GetDataById<SysEquipVo>(item.goodsId);
                if (cfg.pos == pos)
                {
                    return cfg;
                }
            }
            return null;
        }

        /// <summary>
        /// 设置连接
        /// </summary>
        public void SetLineLink()
        {
            // Hides existing links back into the pool, then groups equipped positions by grade
            // separately for each column, keeping column order, e.g. left items at 1, 4 and 6 of
            // one grade give that grade [1, 4, 6].
            CombineToIdle();
            Dictionary<int, List<int>> leftDic = new Dictionary<int, List<int>>();
            Dictionary<int, List<int>> rightDic = new Dictionary<int, List<int>>();

            List<PCustomDataType.PGoods> bl = Singleton<BloodMode>.Instance.equipList;
            foreach (int pos in leftPos)
            {
                SysEquipVo cfg = GetEquipCfg(pos);
                if (cfg == null)
                {
                    continue;
                }
                if (leftPos.Contains(cfg.pos))
                {
                    List<int> pl = null;
                    if (leftDic.TryGetValue(cfg.grade, out pl))
                    {
                        pl.Add(cfg.pos);
                    }
                    else
                    {
                        leftDic.Add(cfg.grade, new List<int>() { cfg.pos });
                    }
                }
            }
            foreach (int pos in rightPos)
            {
                SysEquipVo cfg = GetEquipCfg(pos);
                if (cfg == null)
                {
                    continue;
                }
                if (rightPos.Contains(cfg.pos))
                {
                    List<int> pl = null;
                    if (rightDic.TryGetValue(cfg.grade, out pl))
                    {
                        pl.Add(cfg.pos);
                    }
                    else
                    {
                        rightDic.Add(cfg.grade, new List<int>() { cfg.pos });
                    }
                }
            }
            // The left column starts drawing links to the right side and the right column to the
            // left.
            ShowLink(leftDic, true, true);
            ShowLink(rightDic, false, false);
        }

        private void ShowLink(Dictionary<int, List<int>> dic,bool isLeft, bool firstDir)
        {
            // Only grades with two or more positions are linked, each pair of consecutive entries
            // once. Lists follow column order, so offsets are always at least 1.
            foreach (var item in dic)
            {
                if (item.Value.Count >= 2)
                {
                    for (int j = 0; j < item.Value.Count - 1; j++)
                    {
                        List<int> pos_list = isLeft ? leftPos : rightPos;
                        // Example: left list [1, 4, 6] sits at indices 0, 2 and 3, so the pair 1→4
                        // has offset 2 and the pair 4→6 has offset 1.
                        int offset = pos_list.IndexOf(item.Value[j + 1]) - pos_list.IndexOf(item.Value[j]);
                        var item_transform = isLeft ? FindChild("Background/left/L/" + item.Value[j]).transform 
                                        : FindChild("Background/left/R/" + item.Value[j]).transform;
                        var grid = isLeft ? FindChild("Background/left/L").GetComponent<UIGrid>() 
                                        : FindChild("Background/left/R").GetComponent<UIGrid>();
                        string ui = GetUIName(offset);
                        var eff = GetEffect(offset);

                        if (eff != null)
                        {
                            AddEffect(offset, eff);
                            // A pooled effect hangs from the upper slot, shifted down by half a
                            // cell per offset step and half a cell sideways, and rotated 180
                            // degrees around z when drawn to the left. With 127.5 cells, offset 2
                            // gives 127.5 down and 63.75 sideways.
                            UtilsHelper.AddChild(item_transform, eff.transform, true, Vector3.one, Vector3.down * grid.cellHeight * (offset * 0.5f) + grid.cellHeight * 0.5f * (firstDir ? Vector3.right : Vector3.left),
                                firstDir ? Vector3.zero : Vector3.forward * 180);
                        }
                        else
                        {
                            // dir copies firstDir inside the loop because firstDir flips after
                            // each grade group, before the async load callback runs.
                            bool dir = firstDir;
                            EffectMgr.Instance.CreateUIEffect(ui, item_transform.position, null, false, (child) =>
                            {
                                if (child != null)
                                {
                                    if (this.IsOpened) 
                                    {
                                        child.FindInChild<EffectControler>().SetLoop(true);
                                        UtilsHelper.AddChild(item_transform, child.transform, true, Vector3.one, Vector3.down * grid.cellHeight * (offset * 0.5f) + grid.cellHeight * 0.5f * (dir ? Vector3.right : Vector3.left),
                                            dir ? Vector3.zero : Vector3.forward * 180);
                                        EffectDepth scr = child.AddMissingComponent<EffectDepth>();
                                        scr.AddLayer(NGUITools.FindInChild<UIWidget>(item_transform.gameObject, "background"), "NGUI", false);
                                        AddEffect(offset, child);
                                    }
                                    else
                                    {
                                        UnityEngine.Object.Destroy(child);
                                    }
                                }
                            });
                        }
                    }
                    // Flipping after each group makes successive grade groups in a column
                    // alternate sides.
                    firstDir = !firstDir;
                }
            }
        }

        private string GetUIName(int offset)
        {
            // Offsets 1, 2 and 3 choose their own effect; any other offset falls back to the
            // offset-1 effect.
            switch (offset)
            {
                case 1:
                    return "10454";
                case 2:
                    return "10452";
                case 3:
                    return "10453";
                default:
                    return "10454";
            }
        }
        
        private void equipListState(bool state)
        {
            // Direct indexing throws if any of these four slots is missing from equipList.
            equipList[7].SetActive(state);
            equipList[9].SetActive(state);
            equipList[100].SetActive(state);
            equipList[999].SetActive(state);
        }
        
        /// <summary>
        /// 根据身上穿戴的装备获取装备总战力
        /// </summary>
        /// <returns></returns>
        public double getEquipmentsTotalPower()
        {
            // Sums fightPoint of the first equip record of each worn item whose config pos counts
            // as common equipment, read from RoleMode.equipList rather than a specific set.
            double fightPoint = 0;
            List<PCustomDataType.PGoods> list = Singleton<RoleMode>.Instance.equipList;
            foreach (var item in list)
            {
                int pos = BaseDataMgr.instance.getEquipVo(item.goodsId).pos;
                if (GoodsConst.IsCommonEquip((byte)pos))
                {
                    fightPoint += item.equip[0].fightPoint;
                }
            }
            return fightPoint;
        }

        private void ResetModel()
        {
            // An existing model is kept only when its PlayerVo matches the player's current skin;
            // otherwise a new one is cloned.
            if (display!=null)
            {
                PlayerVo pvo = display.PlayerVo;
                if (pvo != null && MeVo.instance.SkinEquals(pvo))
                {
                    ResetAction();
                    return;
                }
            }
            loadRoleMode();
            ResetAction();
        }


        private void loadRoleMode()
        {
            // Any existing model is disposed first, so at most one clone lives under m_objParent;
            // the new one plays its show animation.
            if (display != null)
            {
                display.Dispose();
                display = null;
            }
            display = DisplayCreater.CloneMe(m_objParent.transform, Vector3.zero, spin, 180, 125, -1, 345, null);
            display.PlayShowAnimation();
        }
        public void ResetAction()
        {
           
            // Replays the model's action and, on role tabs, refreshes the slots for the current
            // set.
            if (display != null)
            {
                display.RePlayAction();
            }
            if (CurEquiptType != ShowEquiptType.BloodEquipt)
            {
                UpdateRoleEquipInfo((int)CurEquiptType);
            } 
        }
        private void ChangeWeapon()
        {
            // The weapon id is read from a fresh clone of the player's data and applied only when
            // a model exists.
            if (display!=null)
            {
                PlayerVo pvo = MeVo.instance.Clone(false);
                display.ChangeWeapon(pvo.WeaponId);
            }
        }

        private void DisposeRole()
        {
            if (display != null)
            {
                display.Dispose();
                display = null;
            }
        }
    }
}
