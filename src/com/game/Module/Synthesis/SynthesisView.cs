/*
 * Drives a synthesis screen made of three parts: a left column of category toggles built from
 * SysCombineTypeVo rows, a right column of recipe groups from SynthesisMode with sub-entries that
 * expand in place, and a central panel with the target, material slots, cost, title requirement
 * and the combine buttons. Control flows from HandleAfterOpenView to UpdateMenu, then to
 * OnChangeType and UpdateTypeMenu when a category is picked. A group toggle expands its sub-list
 * through OnChangeChange and UpdateSubMenu, and picking a sub-entry runs UpdateInfo, which takes
 * either the item path or the guard path before refreshing the materials. The selection is held in
 * shared fields: type (category), Type (1-based group), subType (0-based sub-entry) and
 * curCombineVo (the recipe shown). setParent has to be called before the view opens, because
 * HandleAfterOpenView reparents the view under that transform and reads its UIPanel.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.Role;
using com.game.utils;
using com.game.Public.Message;
using com.game.data;
using com.game.consts;
using com.game.manager;
using PCustomDataType;
using com.game.vo;
using com.game.Public.Confirm;
using com.game;
using Com.Game.Module.Tips;
using Assets.Scripts.com.u3d.bases.display.character;
using com.u3d.bases.display.character;
using Com.Game.Module.Guard;
using System;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.module.RoleTitle;

// 合成主界面
namespace com.game.module.Synthesis
{
	/// <summary>
	/// Panel controller whose fields are filled in Init and then rebuilt as menus change; the same
	/// child objects are reused across selections rather than recreated.
	/// </summary>
	internal class SynthesisView : BaseView<SynthesisView>
	{
		/// <summary>
		/// Category id taken from SysCombineTypeVo.type; later code branches on 1 (item path), 3
		/// (guard path) and 2 (the extra SynthesisMode notifications).
		/// </summary>
		private int type = 1;		//当前左边框选中类型
        /// <summary>
        /// 1-based index of the right-hand group that was expanded last, computed as the toggle's
        /// name plus one; it indexes tog_TypeMenu[Type - 1] and is passed to GetSubMenuList and
        /// ResetPosition.
        /// </summary>
        private int Type = 1;
		/// <summary>
		/// Sub-entry row objects in index order; UpdateSubMenu reuses them when it is called with
		/// needInit false instead of searching the children again.
		/// </summary>
		private List<GameObject> subTypeList = new List<GameObject>();


		/// <summary>
		/// Recipe groups for the current category, one for each visible right-hand row.
		/// </summary>
		private List<SysCombineVo> mData = new List<SysCombineVo>();
		/// <summary>
		/// Recipes inside the expanded group; subType indexes into this list.
		/// </summary>
		private List<SysCombineVo> mSubData = new List<SysCombineVo>();

		private List<GameObject> toggles;

		private UILabel labelPage;
		private ItemContainer nextIcon;
		private ItemContainer costIcon;
		public override string url{get {return "UI/Synthesis/Synthesis.assetbundle";}}
		public override ViewLayer layerType{get {return ViewLayer.NoneLayer;}}
        public override int panelID{ get { return 499; } }

		// 菜单列表
		private Dictionary<int, GameObject> menuDic = new Dictionary<int, GameObject>();

		// 合成条件说明
		private UILabel lab_condition_title;

		private GameObject synthesis;
		/// <summary>
		/// Recipe on display; it is reset to null whenever the category or sub-entry changes and
		/// set again by UpdateItemInfo or UpdateGuardInfo, and OnOk and OnOkAll refuse to act while
		/// it is null.
		/// </summary>
		private SysCombineVo curCombineVo;
		/// <summary>
		/// Target equipment read by the grey placeholder slots in UpdateMaterial and by the code-10
		/// branch of DataUpdated.
		/// </summary>
		private SysEquipVo curTargetEquipVo;
		private PGoods curMainEquip;
		private UILabel labGold;
		private UILabel labRate;

		private UIGrid right_grid;
		private int subType;
		private GameObject menu;
		private GameObject subType_0;			// 参照菜单
		private GameObject subMenu;
        GameObject equipTips;
		private UIScrollView scrollview;
        private GameObject nowGo;
        UIToggle firstTog;					// 首次进入界面默认选择
        GameObject itemTipsGo;              // 材料Tips
        GameObject guardTipsGo;             // 守护Tips
        Button btn_add;                     // 数量加
        Button btn_reduce;                  // 数量减
        Button btn_max;                     // 数量最大
        Button btn_ok;                      // 单个合成按钮
        Button btn_view;                    // 预览按钮
        Button btn_oneKey;                  // 一键合成
        UILabel num_label;                  // 数量
        UITextureLoader textureloader;      // 文本加载
        GameObject guardNode;               // 守护挂载节点 

        /// <summary>
        /// Row counts that only grow (max of the old value and the current data count), so rows
        /// made for a larger list stay in existence and are hidden instead of being left showing
        /// stale text.
        /// </summary>
        private int MaxSubTypeCount;
        private int MaxTypeCount;
        private UIToggle[] tog_TypeMenu;
        private UIToggle[] tog_SubTypeMenu;
        private UIToggle CurTypeTog;
        private UIToggle CurSubTypeTog;
        /// <summary>
        /// Tracks whether the group at Type is expanded; ResetPosition pushes the rows below it
        /// down only while this is true.
        /// </summary>
        private bool isSubMenuOpen;
        /// <summary>
        /// Set by UpdateGuardInfo when the shown guard is already owned; OnOk then blocks a guard
        /// combine.
        /// </summary>
        private bool haveGuard;
        /// <summary>
        /// Guard id whose model is loaded now, so SetGuardState can skip rebuilding the same model.
        /// </summary>
        private uint CurShowGuardId;
        /// <summary>
        /// Guard id from the latest SetGuardState call; OnView flips the state for this id.
        /// </summary>
        private uint showGuardId;
        /// <summary>
        /// 1 shows the material layout and 2 shows the guard model; OnView switches between the
        /// two.
        /// </summary>
        private int CurGuardState;
        private GuarderDisplay guardMode;

        public enum OpenType
        {
            None,
            // 打开材料合成界面
            material,
            // 打开装备合成界面
            equip,
            // 打开守护合成界面
            guard,
        }
        /// <summary>
        /// Read by HandleAfterOpenView to choose which left toggle starts on.
        /// </summary>
        OpenType openType = OpenType.None;
        Transform parent = null;

        /// <summary>
        /// Must be called before the view opens; HandleAfterOpenView dereferences this transform
        /// both to reparent the view and to read its UIPanel depth.
        /// </summary>
        public void setParent(Transform transform)
        {
            this.parent = transform;
        }
        /// <summary>
        /// Caches every child the view uses and wires its buttons once; the materials array has to
        /// be allocated before the slot loop fills it.
        /// </summary>
        protected override void Init()
        {
            SynthesisTips.Instance.gameObject = FindChild("synthesis/synthesisTips");
            this.equipTips = this.FindChild("left/grid/1/hhhd");
            equipTips.SetActive(false);

            this.tog_mat = this.FindInChild<UIToggle>("left/grid/0");
            this.tog_equip = this.FindInChild<UIToggle>("left/grid/1");

            this.right_grid = this.FindInChild<UIGrid>("right/grid");
            this.MaxTypeCount = this.FindInChild<UIGrid>("right/grid").transform.childCount;
            
            this.menu = this.right_grid.gameObject;
            this.subType_0 = NGUITools.FindChild(menu, "0");
            this.scrollview = FindInChild<UIScrollView>("right");
            // Each time the group grid repositions, the scroll view is reset too, so expanding or
            // collapsing never leaves the list scrolled out of range.
            this.right_grid.onReposition += this.scrollview.ResetPosition;

            // Six slot records, matching the six "script/<index>" children bound in the loop
            // below.
            this.materials = new material[6];

            this.synthesis = FindChild("synthesis");
            this.textureloader = synthesis.FindInChild<UITextureLoader>("script/diban");
            this.guardNode = synthesis.FindChild("script/guardNode");

            this.itemTipsGo = synthesis.FindChild("itemTips");
            this.guardTipsGo = synthesis.FindChild("guardTips");

            this.btn_view = guardTipsGo.FindInChild<Button>("btn_view");
            btn_view.onClick = OnView;

            itemTipsGo.SetActive_EX(false);
            guardTipsGo.SetActive_EX(false);
            this.itemTip = new ItemTips();
            itemTip.gameObject = itemTipsGo.FindChild("tip");
            this.guardTip = new GuardTips();
            guardTip.gameObject = guardTipsGo.FindChild("tip");

            this.btn_reduce = itemTipsGo.FindInChild<Button>("num/btn_d");
            this.btn_add = itemTipsGo.FindInChild<Button>("num/btn_a");
            this.btn_max = itemTipsGo.FindInChild<Button>("num/btn_m");

            btn_add.onClick = OnChangeNum;
            btn_reduce.onClick = OnChangeNum;
            btn_max.onClick = OnChangeNum;

            this.num_label = itemTipsGo.FindInChild<UILabel>("num/input");
            this.num_label.text = 1.ToString();
            // 材料格
            for (int i = 0; i < 6; i++)
            {
                // Each slot child gets an ItemContainer added; the same "add" child serves both as
                // the plus sprite and as the slot's guide button.
                ItemContainer item = synthesis.FindChild("script/" + i).AddComponent<ItemContainer>().initContainer();
                materials[i].ic = item;
                materials[i].add = synthesis.FindInChild<UISprite>("script/" + i + "/add");
                materials[i].suo = synthesis.FindInChild<UISprite>("script/" + i + "/suo");
                materials[i].button = synthesis.FindInChild<Button>("script/" + i + "/add");
            }

            // 合成条件标题
            this.lab_condition_title = this.synthesis.FindInChild<UILabel>("lab_condition_title");
            this.lab_condition_title.alignment = NGUIText.Alignment.Left;

            // 下一个装备图标
            this.nextIcon = FindChild("icon").AddComponent<ItemContainer>().initContainer();
            this.costIcon = FindChild("costIcon").AddComponent<ItemContainer>().initContainer();

            this.btn_oneKey = synthesis.FindInChild<Button>("btn_ok_All");
            btn_oneKey.onClick = OnOkAll;

            this.btn_ok = synthesis.FindInChild<Button>("btn_ok");
            btn_ok.onClick = OnOk;

            // 成功率
            this.labRate = synthesis.FindInChild<UILabel>("rate");
            // The detail panel stays hidden until a recipe is chosen and UpdateSelectState(true)
            // shows it.
            this.synthesis.SetActive(false);
        }
        /// <summary>
        /// Clamps the quantity label between 1 and the number of batches the bag can afford. For
        /// example, with maxCan 3 and a label of 5, the value first drops to 3; add keeps it at 3,
        /// reduce makes it 2, and any other button (the max button) sets it to 3. int.Parse throws
        /// if the label holds anything other than digits.
        /// </summary>
        private void OnChangeNum(GameObject go)
        {
            // CanCombineNum returns -1 when materials are short and opens the get-goods guide as a
            // side effect; raising the value to 1 keeps the label at 1 or more.
            int maxCan = CanCombineNum();
            if (maxCan < 1)
                maxCan = 1;
            int currentNum = int.Parse(num_label.text);
            if (currentNum > maxCan)
                currentNum = maxCan;
            if (go == btn_add.gameObject)
            {
                if (currentNum < maxCan)
                    currentNum++;
            }
            else if (go == btn_reduce.gameObject)
            {
                if (currentNum > 1)
                    currentNum--;
            }
            else
            {
                currentNum = maxCan;
            }
            num_label.text = currentNum.ToString();
        }
        /// <summary>
        /// Returns the smallest whole-batch count across the formula rows, taking floor(owned /
        /// needed) for each row. Example: needing 2 of A with 7 owned and 3 of B with 10 owned
        /// gives min(3, 3) = 3; with only 5 of B it gives 1. It returns -1 when a formula is empty
        /// or at the first row that falls short, after opening the guide for that row's goods.
        /// </summary>
        private int CanCombineNum()
        {
            int canMaxCombinNum = -1;
            for (int i = 0; i < curCombineVo.formula.Length; i++)
            {
                uint goodsId = curCombineVo.formula[i][0];
                uint needCount = curCombineVo.formula[i][1];
                uint MyCount = GoodsMode.Instance.getGoodsCountInBag(goodsId);
                if (needCount > MyCount)
                {
                    GoodsGuideToGetView.Instance.OpenTheView(goodsId);
                    return canMaxCombinNum;
                }
                else
                {
                    if (canMaxCombinNum == -1)
                    {
                        canMaxCombinNum = (int)(MyCount / needCount);
                    }
                    else
                    {
                        if(canMaxCombinNum> (MyCount / needCount))
                            canMaxCombinNum = (int)(MyCount / needCount);
                    }
                }
            }
            return canMaxCombinNum;
        }
        /// <summary>
        /// Combines as many batches as the bag allows in one request, after the same title check
        /// that OnOk performs.
        /// </summary>
        private void OnOkAll(GameObject go)
        {
            if (curCombineVo == null)
            {
                MessageManager.Show(LanguageManager.GetWord("SynthesisView_100"), MessageManager.ShowType.NORMAL);
                return;
            }
            int currentNum = CanCombineNum();
            // A shortfall has already opened the goods guide inside CanCombineNum, so the method
            // simply stops.
            if (currentNum < 1)
                return;

            // limit holds a title level and grade, matched against SysFightPointTitleVo.level and
            // .grade; the error names the required title.
            if (curCombineVo.limit != null && curCombineVo.limit.Length > 0)
            {
                if (!RoleTitleMode.Instance.IsGetTitle(curCombineVo.limit[0], curCombineVo.limit[1]))
                {
                    SysFightPointTitleVo currTitle = BaseDataMgr.instance.GetItem<SysFightPointTitleVo>(x => { return x.level == curCombineVo.limit[0] && x.grade == curCombineVo.limit[1]; });
                    MessageManager.ShowError("头衔要求：" + currTitle.name_grade);
                    return;
                }
            }

            // The count is narrowed to ushort to suit OnSynthetise's parameters.
            SynthesisControl.Instance.OnSynthetise((ushort)curCombineVo.id, (ushort)currentNum, true);
        }
        /// <summary>
        /// Checks that one full batch of every formula row is in the bag, then the title limit,
        /// then sends a request with the quantity label. Only categories 1 and 3 send anything;
        /// category 3 is refused while haveGuard is set.
        /// </summary>
        private void OnOk(GameObject go)
        {
            if (curCombineVo == null)
            {
                MessageManager.Show(LanguageManager.GetWord("SynthesisView_100"), MessageManager.ShowType.NORMAL);
                return;
            }
            for (int i = 0; i < curCombineVo.formula.Length; i++)
            {
                uint goodsId = curCombineVo.formula[i][0];
                uint needCount = curCombineVo.formula[i][1];
                uint MyCount = GoodsMode.Instance.getGoodsCountInBag(goodsId);
                if (needCount > MyCount)
                {
                    GoodsGuideToGetView.Instance.OpenTheView(goodsId);
                    return;
                }
            }

            if (curCombineVo.limit != null && curCombineVo.limit.Length > 0)
            {
                if (!RoleTitleMode.Instance.IsGetTitle(curCombineVo.limit[0], curCombineVo.limit[1]))
                {
                    SysFightPointTitleVo currTitle = BaseDataMgr.instance.GetItem<SysFightPointTitleVo>(x => { return x.level == curCombineVo.limit[0] && x.grade == curCombineVo.limit[1]; });
                    MessageManager.ShowError("头衔要求：" + currTitle.name_grade);
                    return;
                }
            }
            if(type==1||type==3)
            {
                if (type == 3)
                {
                    if (haveGuard)
                    {
                        MessageManager.Show("已拥有", MessageManager.ShowType.NORMAL);
                        return;
                    }
                }
                // The label is the value kept in range by OnChangeNum; a value of 0 or less is
                // sent as 1.
                int count = int.Parse(num_label.text);
                if (count <= 0)
                    count = 1; 
                SynthesisControl.Instance.OnSynthetise((ushort)curCombineVo.id, (ushort)count, true);
            }
        }
		
		
		/// <summary>
		/// Hides the detail widgets, reparents the view under parent at the origin, then builds the
		/// menus and turns on the left toggle chosen by openType.
		/// </summary>
		protected override void HandleAfterOpenView()
		{
            nextIcon.SetActive(false);
            costIcon.SetActive(false);

            synthesis.SetActive(false);
            SynthesisTips.Instance.CloseView();
            transform.parent = parent;
            transform.localPosition = Vector3.zero;
            // Child panels with depth below the parent's get the parent depth added, so they draw
            // above it; e.g. with parent depth 10, a child at 3 becomes 13 while a child at 12
            // stays 12.
            int maxDepth = parent.GetComponent<UIPanel>().depth;
            UIPanel[] panels = transform.GetComponentsInChildren<UIPanel>(true);
            if (panels != null)
                foreach (var panel in panels)
                {
                    if (panel.depth < maxDepth)
                        panel.depth += maxDepth;
                }

            this.UpdateMenu();
            this.UpdateTips();

            // Turning on a left toggle fires its onStateChange closure from UpdateMenu, which
            // loads that category. The guard case turns nothing on, and None falls back to the
            // equipment toggle.
            switch (openType)
            {
                case OpenType.material:
                    tog_mat.ForceSetValueTrue();
                    break;
                case OpenType.equip:
                    tog_equip.ForceSetValueTrue();
                    break;
                case OpenType.guard:
                    break;
                default:
                    tog_equip.ForceSetValueTrue();// 装备合成
                    break;
            }

        }
        /// <summary>
        /// openType must be stored before base.OpenView, because HandleAfterOpenView reads it.
        /// </summary>
        public void OpenView(OpenType type = OpenType.material)
        {
            openType = type;
            bool isOpened = this.gameObject != null;
            
            base.OpenView();
        }
		
		/// <summary>
		/// 更新左侧菜单
		/// </summary>
		private void UpdateMenu()
		{
            List<SysCombineTypeVo> list = BaseDataMgr.instance.GetDataListByType<SysCombineTypeVo>();
            var grid = this.FindInChild<UIGrid>("left/grid/");
            GameObject go_perfab = null;
            for (int i = 0; i < list.Count; i++)
            {
                GameObject go = FindChild("left/grid/" + i);
                if (go == null)
                {
                    go = NGUITools.AddChild(grid.gameObject,go_perfab);
                    go.name = i.ToString();
                }
                else
                {
                    go_perfab = go;
                }
                NGUITools.FindInChild<UILabel>(go, "highlight/nameselect").text = list[i].type_desc;
                NGUITools.FindInChild<UILabel>(go, "background/nameselect").text = list[i].type_desc;
                // 结果选中
                var vo = list[i];
                go.SetActive(true);
                var t = go.GetComponent<UIToggle>();
                t.onStateChange = (s) =>
                {
                    if (s)
                    {
                        this.OnChangeType(vo.type);
                    }
                };


            }
            var gridTarget = this.FindChild("left/grid").transform;
            int maxCount = gridTarget.childCount;
            // Hides surplus rows from the last one backwards; e.g. 3 types and 5 children hide
            // children 4 and 3.
            while (list.Count < maxCount)
            {
                gridTarget.GetChild(--maxCount).gameObject.SetActive(false);
            }
            grid.Reposition();
            
		}

        /// <summary>
        /// Clears the shown recipe before rebuilding the groups so that no stale recipe outlives a
        /// category switch.
        /// </summary>
        private void OnChangeType(uint type)
        {
            // 改变菜单类型清空当前的类型
            this.type = (int)type;
            this.curCombineVo = null;
            this.UpdateTypeMenu();

            // 重置列表位置
            this.ResetPosition();
        }
		
		/// <summary>
		/// Loads this category's groups into the right grid, cloning rows from template "0" when
		/// they are missing. Each row gets its labels, its arrow handler (OnMenuChange) and its
		/// toggle handler (OnChangeChange), and its toggle is reset to off. With no groups the
		/// detail panel is hidden; otherwise the first group is selected.
		/// </summary>
		private void UpdateTypeMenu()
		{
            this.mData = SynthesisMode.Instance.GetMenuList(type);
            this.MaxTypeCount = MaxTypeCount < this.mData.Count ? mData.Count : MaxTypeCount;
            this.tog_TypeMenu = new UIToggle[MaxTypeCount];
            for (int i = 0; i < MaxTypeCount; i++)
            {
                GameObject go = NGUITools.FindChild(this.menu, i.ToString());
                if (go == null)
                {
                    go = NGUITools.AddChild(this.menu, this.subType_0);
                    go.name = i.ToString();
                }
                if (i < mData.Count)
                {
                    go.SetActive(true);
                    SysCombineVo vo = this.mData[i];
                    UILabel lab = NGUITools.FindInChild<UILabel>(go, "highlight/name");
                    lab.text = vo.target_name;
                    lab = NGUITools.FindInChild<UILabel>(go, "background/name");
                    lab.text = vo.target_name;
                    NGUITools.FindInChild<Button>(go, "arrow").onClick = this.OnMenuChange;
                    this.tog_TypeMenu[i] = go.GetComponent<UIToggle>();
                    this.tog_TypeMenu[i].onStateChange = this.OnChangeChange;
                    this.tog_TypeMenu[i].value = false;
                    GameObject vf = NGUITools.FindChild(go, "hhhd");
                    vf.SetActive(false);
                }
                else
                {
                    go.SetActive(false);
                }
            }
            if (mData.Count == 0)
            {
                this.UpdateSelectState(false);
            }
            else
            {
                this.TypeDefaultSelect();
            }
            this.right_grid.Reposition();
		}
        /// <summary>
        /// To clear a toggle that is already on, optionCanBeNone is switched on for a moment so the
        /// group lets it turn off. Clearing first means setting toggle 0 to true is a real change,
        /// so its OnChangeChange handler runs even when toggle 0 was the one already on.
        /// </summary>
        private void TypeDefaultSelect()
        {
            // 默认选中第一个
            if (CurTypeTog != null && CurTypeTog.value)
            {
                CurTypeTog.optionCanBeNone = true;
                CurTypeTog.value = false;
                CurTypeTog.optionCanBeNone = false;
            }
            if (tog_TypeMenu != null && tog_TypeMenu[0] != null)
            {
                this.CurTypeTog = tog_TypeMenu[0];
                this.CurTypeTog.value = true;
            }
        }
        /// <summary>
        /// Same off-then-on sequence for the sub-entries, so selecting the first sub-entry always
        /// reaches its onStateChange closure.
        /// </summary>
        private void SubTypeDefaultSelect()
        {
            if (tog_SubTypeMenu != null && tog_SubTypeMenu.Length > subType && CurSubTypeTog != null && CurSubTypeTog.value)
            {
                CurSubTypeTog.optionCanBeNone = true;
                CurSubTypeTog.value = false;
                CurSubTypeTog.optionCanBeNone = false;
            }
            if (tog_SubTypeMenu != null && tog_SubTypeMenu[0] != null)
            {
                this.CurSubTypeTog = tog_SubTypeMenu[0];
                this.CurSubTypeTog.value = true;
            }
        }
        /// <summary>
        /// Handler for group toggles; UIToggle.current is the toggle that fired, and its "grid"
        /// child is the sub-list. Turning on expands the list, rotates the arrow to 90 and rebuilds
        /// the sub-entries; turning off rotates it to -90 and collapses.
        /// </summary>
        private void OnChangeChange(bool state)
        {
            subMenu = NGUITools.FindChild(UIToggle.current.gameObject, "grid");
            GameObject arrowTop = NGUITools.FindChild(subMenu.transform.parent.gameObject, "arrow");
            if (state)
            {
                isSubMenuOpen = true;
                subMenu.SetActive(true);
                // Row names are 0-based indexes, so Type is 1-based; e.g. row "2" gives Type 3.
                Type = int.Parse(UIToggle.current.name) + 1;
                if (this.type == 2)
                {
                    SynthesisMode.Instance.SetEquipCombineItemClick(Type);
                    NGUITools.FindChild(subMenu.transform.parent.gameObject, "hhhd").SetActive_EX(false);
                }
                NGUITools.FindChild(arrowTop, "arrow").transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
                UpdateSubMenu();
            }
            else
            {
                NGUITools.FindChild(arrowTop, "arrow").transform.rotation = Quaternion.Euler(new Vector3(0, 0, -90));
                subMenu.SetActive(false);
            }
        }
        /// <summary>
        /// Handler for a group's arrow button. On the current group: if collapsed, it turns the
        /// toggle on (which expands through OnChangeChange) or, when the toggle is already on,
        /// expands directly; if expanded, it collapses. On another group it switches Type and turns
        /// that group's toggle on.
        /// </summary>
        private void OnMenuChange(GameObject go)
        {
            GameObject hp = go.transform.parent.gameObject;
            subMenu = NGUITools.FindChild(hp, "grid");
            if (Type == int.Parse(hp.name) + 1)
            {
                if (!isSubMenuOpen)
                {
                    if (!tog_TypeMenu[Type - 1].value)
                    {
                        CurTypeTog = tog_TypeMenu[Type - 1];
                        CurTypeTog.value = true;
                    }
                    else
                    {
                        isSubMenuOpen = true;
                        subMenu.SetActive(true) ;
                        NGUITools.FindChild(go, "arrow").transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
                        UpdateSubMenu();
                    }
                }
                else
                {
                    isSubMenuOpen = false;
                    NGUITools.FindChild(go, "arrow").transform.rotation = Quaternion.Euler(new Vector3(0, 0, -90));
                    subMenu.SetActive(false);
                    this.right_grid.Reposition();
                }
            }
            else
            {
                Type = int.Parse(hp.name) + 1;
                CurTypeTog = tog_TypeMenu[Type - 1];
                CurTypeTog.value = true;
                this.tog_TypeMenu[Type - 1].value = true;
                this.scrollview.ResetPosition();
            }
        }
        /// <summary>
        /// Rebuilds the expanded group's sub-entries from SynthesisMode. needInit true looks rows
        /// up by name and clears the cache; false reuses subTypeList. Each visible row gets a
        /// closure that makes it the current recipe and calls UpdateInfo.
        /// </summary>
        private void UpdateSubMenu(bool needInit = true, bool showPos = true)
        {
            var grid = NGUITools.FindInChild<UIGrid>(subMenu, null);
            this.mSubData = SynthesisMode.Instance.GetSubMenuList(type, Type);
            GameObject go_sub = NGUITools.FindChild(this.subMenu, "0");
            this.MaxSubTypeCount = MaxSubTypeCount < this.mSubData.Count ? mSubData.Count : MaxSubTypeCount;
            this.tog_SubTypeMenu = new UIToggle[MaxSubTypeCount];
            if (needInit)
                subTypeList.Clear();
            for (int i = 0; i < MaxSubTypeCount; i++)
            {
                GameObject go;
                if (needInit || subTypeList.Count <= i)
                {
                    go = NGUITools.FindChild(this.subMenu, i.ToString());
                }
                else
                {
                    go = subTypeList[i];
                }
                List<int> posList = new List<int>();
                if (go == null)
                {
                    go = NGUITools.AddChild(subMenu, go_sub);
                    go.name = i.ToString();
                }
                if (i < mSubData.Count)
                {
                    SysCombineVo vo = this.mSubData[i];
                    go.SetActive(true);
                    if (!subTypeList.Contains(go))
                        subTypeList.Add(go);
                    GameObject arrow = NGUITools.FindChild(go, "hhhd");
                    arrow.SetActive(false);
                    bool isDown = false;
                    if (isDown)
                    {
                        arrow.SetActive(true);
                    }
                    UILabel lab = NGUITools.FindInChild<UILabel>(go, "highlight/name");
                    lab.text = vo.subtype_name;
                    lab = NGUITools.FindInChild<UILabel>(go, "background/name");
                    lab.text = vo.subtype_name;
                    tog_SubTypeMenu[i] = NGUITools.FindInChild<UIToggle>(go,null);
                    // Turning off is ignored. Turning on clears the recipe, takes subType from the
                    // toggle's name and refreshes the detail panel.
                    tog_SubTypeMenu[i].onStateChange = (b) =>
                    {
                        if (!b)
                        {
                            return;
                        }
                        curCombineVo = null;
                        subType = int.Parse(UIToggle.current.name);
                        CurSubTypeTog = tog_SubTypeMenu[subType];
                        this.UpdateInfo(posList);
                    };
                    tog_SubTypeMenu[i].value = false;
                }
                else
                {
                    go.SetActive(false);
                }
            }

            if (!needInit && !showPos)
            {
            }
            else if (CurSubTypeTog != null && !CurSubTypeTog.value || !needInit)
            {
                CurSubTypeTog.ForceSetValueTrue();
            }
            else
            {
                SubTypeDefaultSelect();
            }
            ResetPosition();
            grid.Reposition();
        }
        /// <summary>
        /// Lays out the group rows by hand. Rows at index Type or higher are pushed down to make
        /// room for the expanded sub-list. Example: Type 2 expanded with 4 sub-entries puts row 3
        /// at (-57*3 - 38*4) * 1.5 = -484.5, where collapsed it would sit at -256.5.
        /// </summary>
        private void ResetPosition()
        {
            for (int i = 0; i < right_grid.transform.childCount; i++)
            {
                if (i >= Type && isSubMenuOpen)
                {
                    right_grid.FindChild(i.ToString()).transform.localPosition = new Vector3(0, (-57 * i - 38 * mSubData.Count) * 1.5f, 0);
                }
                else
                {
                    right_grid.FindChild(i.ToString()).transform.localPosition = new Vector3(0, -57 * 1.5f * i, 0);
                }
            }
        }
        /// <summary>
        /// Item path: re-reads the sub-list, takes the entry at subType as the recipe, shows its
        /// target icon, rate and item tips, then refreshes the material slots.
        /// </summary>
        private void UpdateItemInfo()
		{
            this.btn_oneKey.label.text = "一键合成";
            this.mSubData = SynthesisMode.Instance.GetSubMenuList(type, Type);
            if (mSubData.Count != 0)
            {
                this.curCombineVo = mSubData[subType];
                nextIcon.setGoods(this.curCombineVo.target[0], 0);
                // chance is divided by 100 before the percent sign is added; e.g. 5000 shows as
                // 50%.
                labRate.text = (this.curCombineVo.chance / 100) + "%";
                this.UpdateSelectState(true);
                this.itemTip.openViewByGoodsId(this.curCombineVo.target[0],PopupRule.B_ManualRule,0,0,null,string.Empty,true);
            }
            else
            {
                nextIcon.setGoods(0, 0);
                this.UpdateSelectState(false);
            }
            nextIcon.updateGoodsSprite();
            nextIcon.gameObject.FindInChild<UILabel>("name").text = string.Empty;
            this.UpdateMaterial();
		}
        /// <summary>
        /// Guard path: like UpdateItemInfo, but the target item's "other" field is parsed as a
        /// guard id (uint.Parse throws if it is not numeric). The guard counts as owned when its
        /// level is above 0 or its item is in the bag; an owned guard shows the model, hides
        /// preview and sets haveGuard, while an unowned one shows the materials.
        /// </summary>
        private void UpdateGuardInfo()
        {
            this.mSubData = SynthesisMode.Instance.GetSubMenuList(type, Type);
            if (mSubData.Count != 0)
            {
                this.curCombineVo = mSubData[subType];
                nextIcon.setGoods(this.curCombineVo.target[0], 0);
                labRate.text = (this.curCombineVo.chance/100) + "%";
                this.UpdateSelectState(true);
                uint equipId = this.curCombineVo.target[0];
                SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(equipId);
                // 守卫id
                uint fazhen = uint.Parse(itemVo.other);
                // 守卫等级
                uint guardLvl = GuarderMode.Instance.GetGuardLvl(fazhen);
                // 激活物品数量（非守卫数量）
                uint Count = GoodsMode.Instance.getGoodsCountInBag(equipId);

                this.guardTip.openViewByGoodsId(equipId, PopupRule.B_ManualRule, guardLvl, 0, 0, false, 0);
                if (guardLvl>0 || Count>0)
                {
                    this.SetGuardState(2,fazhen);
                    btn_view.SetActive(false);
                    btn_ok.label.text = "已拥有";
                    haveGuard = true;
                }
                else
                {
                    btn_view.SetActive(true);
                    SetGuardState(1, fazhen);
                    haveGuard = false;
                }
            }
            else
            {
                nextIcon.setGoods(0, 0);
                this.UpdateSelectState(false);
            }
            nextIcon.updateGoodsSprite();
            nextIcon.gameObject.FindInChild<UILabel>("name").text = string.Empty;
            this.UpdateMaterial();
        }
        /// <summary>
        /// State 1 shows three material slots on the item background and hides the model. Any other
        /// state shows the guard background and model and hides the slots, rebuilding the model
        /// only when the guard id changes or none exists, after disposing the previous one.
        /// </summary>
        private void SetGuardState(int state,uint guardId)
        {
            showGuardId = guardId;
            CurGuardState = state;
            switch (state)
            {
                case 1:
                    guardNode.SetActive(false);
                    ShowItems(3);
                    textureloader.Load("UI/Synthesis/texture/fq_hc_1");
                    nextIcon.SetActive(true);
                    break;
                default:
                    textureloader.Load("UI/Synthesis/texture/sh_fazhen");
                    ShowItems(0);
                    guardNode.SetActive(true);
                    nextIcon.SetActive(false);
                    // 加载模型
                    if (CurShowGuardId != guardId || guardMode == null)
                    {
                        CurShowGuardId = guardId;
                        if (guardMode != null)
                        {
                            guardMode.Dispose();
                        }
                        guardMode = DisplayCreater.CreateGuarder(guardId, false);
                        guardMode.AddToUINode(guardNode.transform, Vector3.up * -140, guardMode.ScaleN * 0.45f, 0,-1);
                    }
                    break;
            }
        }
        /// <summary>
        /// Preview button: switches between the materials layout (1) and the model layout (2) for
        /// the same guard.
        /// </summary>
        private void OnView(GameObject go)
        {
            if (CurGuardState == 1)
            {
                this.SetGuardState(2, showGuardId);
            }
            else
            {
                this.SetGuardState(1, showGuardId);
            }
        }
		
		/// <summary>
		/// 更新材料
		/// </summary>
		private void UpdateMaterial(int empty = 0,List<PGoods> equipList = null, int equipCount = 0)
		{
            for (int i = 0; i < materials.Length; i++)
            {
                ItemContainer ic = materials[i].ic;
                ic.FindChild("go_star").SetActive_EX(false);
                if (curCombineVo != null && i < curCombineVo.formula.Length + equipCount)
                {
                    uint Count; 
                    uint itemId; 
                    if (i < curCombineVo.formula.Length)
                    {
                        Count = curCombineVo.formula[i][1];
                        itemId = curCombineVo.formula[i][0];
                    }
                    else
                    {
                        Count = 1;
                        itemId = equipList[i - curCombineVo.formula.Length].goodsId;
                    }
                    materials[i].SetType(0);
                    materials[i].SetGoodsGuide(itemId);
                    ic.spriteIcon.IsGray = false;
                    ic.setGoods(itemId);
                    ic.updateGoodsSprite();
                    ic.IsGray = false;
                    ic.GetComponent<Collider>().enabled = true;
                    uint MyCount = GoodsMode.Instance.getGoodsCountInBag(itemId);
                    // Shows owned/needed, e.g. "3/5", in red when short and white otherwise.
                    ic.labelNumber.text = ColorUtils.GetColorText((Count > MyCount ? "[DB0606]" : "[FFFFFF]"), MyCount + "/" + Count);
                    if (Count > MyCount)
                    {
                        materials[i].SetType(1);
                        // itemId is declared inside the loop body, so each slot's click opens the
                        // guide for its own goods.
                        ic.onClick = (o) =>
                        {
                            GoodsGuideToGetView.Instance.OpenTheView(itemId);
                        };
                    }
                    else
                    {
                        materials[i].SetType(0);
                    }
                }
                else if (curCombineVo != null && i < curCombineVo.formula.Length + empty)
                {
                    materials[i].SetType(1);
                    ic.initContainer();
                    ic.Clear();
                    ItemSpriteExt.SetItemIcon(ic.spriteIcon, curTargetEquipVo.icon);
                    ic.spriteIcon.IsGray = true;
                    ic.spriteIcon.SetDimensions(90, 90);
                    ic.GetComponent<Collider>().enabled = true;
                    ic.FindChild("go_num").SetActive(false);
                }
                else
                {
                    if (type == 2)
                    {
                        ic.FindChild("go_star").SetActive_EX(false);
                    }
                    materials[i].SetType(2);
                    ic.Clear();
                    ic.IsGray = true;
                    ic.FindChild("go_num").SetActive(false);
                    ic.GetComponent<Collider>().enabled = false;
                }

            }
            // cost[0] is the goods shown and cost[1] the amount, shown in red when it exceeds the
            // player's gold.
            if (curCombineVo.cost.Length > 0)
            {
                costIcon.SetActive(true);
                costIcon.setGoods(curCombineVo.cost[0],0);
                costIcon.updateGoodsSprite();
                costIcon.labelNumber.text = ColorUtils.GetColorText(curCombineVo.cost[1] > MeVo.instance.gold ? "[DB0606]" : "[FFFFFF]", curCombineVo.cost[1].ToString());
            }
            else
            {
                costIcon.SetActive(false);
            }

            // 添加头衔要求(没有任何要求时，隐藏label)
            // 要求读取玩家自身解锁头衔，而非当前使用的头衔
            if (curCombineVo.limit == null || curCombineVo.limit.Length == 0)
            {
                // With no title limit, equipment targets get a fixed hint and all other targets
                // get a blank label.
                if (GoodsConst.IsEquip(this.curCombineVo.target[0]))
                {
                    this.lab_condition_title.text = "装备合成需：\n        一件主装备+副装备（同职业同阶同部位装备）";
                    lab_condition_title.transform.localPosition = new Vector3(-92, -193, 0)*1.5f;
                }
                else
                {
                    this.lab_condition_title.text = string.Empty;
                }
            }
            else
            {
                // Shows the player's current title against the required one, in green once the
                // required title has been obtained and in red before.
                var b = RoleTitleMode.Instance.IsGetTitle(curCombineVo.limit[0], curCombineVo.limit[1]);
                SysFightPointTitleVo currTitle = BaseDataMgr.instance.GetItem<SysFightPointTitleVo>(x => { return x.level == RoleTitleMode.Instance.currentOrder && x.grade == RoleTitleMode.Instance.currentRank; });
                SysFightPointTitleVo nextTitle = BaseDataMgr.instance.GetItem<SysFightPointTitleVo>(x => { return x.level == curCombineVo.limit[0] && x.grade == curCombineVo.limit[1]; });
                this.lab_condition_title.text = "[925d3c]头衔要求:" + (b ? "[00db00]" : "[DB0606]") + ((currTitle == null) ? "暂无" : currTitle.name_grade) + "/" + ((nextTitle == null) ? "暂无" : nextTitle.name_grade);
                lab_condition_title.transform.localPosition = new Vector3(-82, -193, 0)*1.5f;
            }
		}
		private void UpdateTips()
		{
		}

        /// <summary>
        /// Toggles only the first four slots; slots 4 and 5 keep whatever state they had.
        /// </summary>
        private void ShowItems(int num)
        {
            for (int i = 0; i < 4; i++)
            {
                materials[i].ic.SetActive(i < num);
            }
        }


        /// <summary>
        /// Category 1 shows one slot, category 3 three and every other category four, at fixed
        /// positions scaled by 1.5 like the rest of the layout.
        /// </summary>
        private void UpdatePosByType(int type)
        {
            if (type == 1)
            {
                ShowItems(1);
                materials[0].ic.transform.localPosition = new Vector2(70.3f, 198.2f)*1.5f;
            }
            else if (type == 3)
            {
                ShowItems(3);
                materials[0].ic.transform.localPosition = new Vector2(70.3f, 198.2f) * 1.5f;
                materials[1].ic.transform.localPosition = new Vector2(-35f, -5f) * 1.5f;
                materials[2].ic.transform.localPosition = new Vector2(175f, -5f) * 1.5f;
            }
            else
            {
                ShowItems(4);
                materials[0].ic.transform.localPosition = new Vector2(-34.3f, 117.8f) * 1.5f;
                materials[1].ic.transform.localPosition = new Vector2(186.21f, 117.8f) * 1.5f;
                materials[2].ic.transform.localPosition = new Vector2(-21.7f, -12.1f) * 1.5f;
                materials[3].ic.transform.localPosition = new Vector2(160.1f, -12.1f) * 1.5f;
            }
        }

        /// <summary>
        /// Entry point after a sub-entry is chosen: it lays out the slots, resets the button label
        /// and the quantity to 1, then takes the item path for category 1 or the guard path for
        /// category 3. Other categories only get the layout and button changes.
        /// </summary>
        private void UpdateInfo(List<int> pos = null ,bool needChange = true)
        {
            UpdatePosByType(type);
            btn_ok.label.text = "合成";
            if (type == 1)
            {
                UpdateItemInfo();
                itemTipsGo.SetActive_EX(true);
                guardTipsGo.SetActive_EX(false);
                num_label.text = "1";
                textureloader.Load("UI/Synthesis/texture/fq_hc_1");
                guardNode.SetActive(false);
            }
            else if (type == 3)
            {
                UpdateGuardInfo();
                itemTipsGo.SetActive_EX(false);
                guardTipsGo.SetActive_EX(true);
                num_label.text = "1";
            }
            UpdateBtnState();
        }
        /// <summary>
        /// Guard recipes hide one-key combine and move the single button into its place.
        /// </summary>
        private void UpdateBtnState()
        {
            if (type == 3)
            {
                btn_oneKey.SetActive(false);
                btn_ok.transform.localPosition = new Vector3(228.7f, -189.9f, 0) * 1.5f;
            }
            else
            {
                btn_oneKey.SetActive(true);
                btn_ok.transform.localPosition = new Vector3(280.4f, -189.9f, 0) * 1.5f;
            }
        }
        /// <summary>
        /// Shows or hides the whole detail panel; the cost icon appears only for category 1.
        /// </summary>
        private void UpdateSelectState(bool state)
        {
            nextIcon.SetActive(state);
            costIcon.SetActive(state && type == 1);
            synthesis.SetActive(state);

        }
		#region  Base Methods
        /// <summary>
        /// Per-slot widgets. Because this is a struct, calls go through materials[i] so they act on
        /// the array element itself.
        /// </summary>
        private struct material
        {
            public ItemContainer ic;
            public UISprite add;
            public UISprite suo;
            public Button button;
            /// <summary>
            /// 0 hides both overlays, 1 shows the plus sprite and 2 shows the lock; other values
            /// change nothing, and nothing happens if either sprite is missing.
            /// </summary>
            public void SetType(int type)
            {
                if (this.add == null || suo == null) return;
                if (type == 0)
                {
                    NGUITools.SetActive(add, false);
                    NGUITools.SetActive(suo, false);
                }
                if (type == 1)
                {
                    NGUITools.SetActive(add, true);
                    NGUITools.SetActive(suo, false);
                }
                if (type == 2)
                {
                    NGUITools.SetActive(add, false);
                    NGUITools.SetActive(suo, true);
                }
            }
            /// <summary>
            /// An id of 0 leaves the button's previous handler in place.
            /// </summary>
            public void SetGoodsGuide(uint id)
            {
                if (id != 0)
                {
                    button.onClick = o =>
                    {
                        GoodsGuideToGetView.Instance.OpenTheView(id);
                    };
                }
            }
        };

        material[] materials;
        private ItemTips itemTip;
        private GuardTips guardTip;
        private UIToggle tog_mat;
        private UIToggle tog_equip;
		/// <summary>
		/// Goods and role updates both go to GoodsDataUpdated; CancelUpdateHandler must remove
		/// exactly these three subscriptions.
		/// </summary>
		public override void RegisterUpdateHandler()
		{
            GoodsMode.Instance.dataUpdated += GoodsDataUpdated;
            RoleMode.Instance.dataUpdated += GoodsDataUpdated;
            SynthesisMode.Instance.dataUpdated += DataUpdated;
		}
		
		public override void CancelUpdateHandler()
		{
			GoodsMode.Instance.dataUpdated -= GoodsDataUpdated;
			RoleMode.Instance.dataUpdated -= GoodsDataUpdated;
            SynthesisMode.Instance.dataUpdated -= DataUpdated;
		}

        /// <summary>
        /// From SynthesisMode, while the category is 2: code 255 rebuilds the group list, and code
        /// 10 opens SynthesisTips with the equipment whose id is the current target's id minus
        /// 1000, together with the current target.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            if (sender == SynthesisMode.Instance)
            {
                if (code == 255)
                {
                    if (this.type == 2)
                    {
                        this.UpdateTypeMenu();
                    }
                }
                else if (code == 10)// 装备合成抛出
                {
                    if (this.type == 2)
                    {
                        var vo = BaseDataMgr.instance.GetDataById<SysEquipVo>((uint)(this.curTargetEquipVo.id - 1000));
                        SynthesisTips.Instance.OpenView(vo, curTargetEquipVo);
                    }
                }
            }
        }
        /// <summary>
        /// Only the GoodsMode UPDATE_GOODS code gets through; role events share this handler but
        /// fail the sender check. When a recipe is shown, it is refreshed so owned counts and
        /// ownership stay current.
        /// </summary>
        private void GoodsDataUpdated(object sender, int code)
		{
			if(sender == GoodsMode.Instance)
			{
				if(code == GoodsMode.Instance.UPDATE_GOODS)
				{
                    if (curCombineVo != null)
                    {
                    if (type == 1)
                    {
                        this.UpdateItemInfo();
                    }
                    else if (type == 3)
                    {
                        this.UpdateGuardInfo();
                    }
                        
                    }
					this.UpdateTips();
				}
			}
		}

		private void UpdateItemTips()
		{
		}
		
		private void UpdateEquipTips()
		{
		}
		#endregion

    }
}
