/*
 * Builds a bag-style grid of equipment that can be dismantled, lets the player pick pieces,
 * previews the rewards for the pick, and sends the pick to Equip1Control. The view owns the slot
 * list icList and the selection costGoodsDic, which is keyed by slot index and holds a piece count
 * as its value. Each EquipItem slot writes into that dictionary through the view's singleton and
 * then calls SetAward to refresh the totals. Slots are created asynchronously by InitBag, and when
 * creation finishes InitChoice applies the saved grade filter to preselect pieces. Data updates
 * from the equipment and goods modes rebuild the slots from a fresh list and drop the selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.SystemSetting;
using UnityEngine;
using com.game;
using Com.Game.Module.Tips;

namespace Com.Game.Module.Equip
{
    /// <summary>
    /// Singleton dismantle panel (id 521). EquipItem slots reach it through
    /// Singleton&lt;EquipDestory_HighterView&gt;.Instance to edit costGoodsDic.
    /// </summary>
    public class EquipDestory_HighterView : BaseView<EquipDestory_HighterView>
    {

        private const int SelectMax = 10; //装备分解最大数量
        /// <summary>
        /// Color toggle n (1 to 8) is labelled with colorName[n-1]. Toggle 0 is the cancel entry.
        /// </summary>
        private String[] colorName = new String[] { "白色D", "绿色C", "蓝色B", "紫色A", "橙色1星", "橙色2星", "红色3星", "红色4星", "金色5星" };
        private const int ColLoad = 5; // 背包每次分帧加载行数
        private const int RowCount = 10;// 背包默认构造行数
        private UILabel txtCount;
        public Button btnDestory;
        List<PCustomDataType.PGoods> equipList = new List<PCustomDataType.PGoods>();
        /// <summary>
        /// Current selection. The key is the slot's index in icList, parsed from the slot's object
        /// name, and the value is how many pieces of that stack to dismantle. It is cleared
        /// whenever the slots are rebuilt.
        /// </summary>
        public Dictionary<int, uint> costGoodsDic = new Dictionary<int, uint>();

        private Button btn_color, btn_grade;
        private UISprite colorArrow, gradeArrow;
        private bool isTogColorOpen = false, isTogGradeOpen = false;
        private GameObject togColor, togGrade;
        private UILabel lab_color, lab_grade;

        private GameObject go_award;
        private UILabel lab_awardK, lab_awardV;
        private UISprite sp_awardIcon;

        private UILabel lab_WingAwardV;
        public override bool IsLazyUI
        {
            get { return true; }
        }

        public override int panelID
        {
            get { return 521; }
        }

        GameObject gridItemTemplate = null;
        UIScrollView scrollView;
        UIGrid grid;
        GameObject gridGOTemplete;
        List<EquipItem> icList;
        bool isGridInited = false;
        /// <summary>
        /// Slots added per InitBag call. createdCount is the running total, so the first call
        /// creates slots 0 to 49 and the second creates 50 to 99.
        /// </summary>
        int count = 50;
        int createdCount = 0;
        /// <summary>
        /// Item threshold that the drag handler compares with equipList.Count to decide whether
        /// more slots are needed.
        /// </summary>
        int showCount;

        /// <summary>
        /// Goods id whose reward is previewed in lab_awardV. It is read from config row 1035 in
        /// AfterInit and stays 0 when that row is absent.
        /// </summary>
        uint awardGoodsId = 0;
        /// <summary>
        /// Set by OpenView(bool) and read on close to decide whether GoodsView refreshes its
        /// compose tips.
        /// </summary>
        bool isOpenBag = true;

        protected override void Init()
        {
            isGridInited = false;

            ItemSpriteExt.SetItemIcon(FindInChild<UISprite>("window/bottom/go_WingAward/sp_awardIcon"), 100300);
            lab_WingAwardV = FindInChild<UILabel>("window/bottom/go_WingAward/lab_awardV");

            scrollView = FindInChild<UIScrollView>("window/part1/ScrollView");
            // After a drag ends, more slots are created only if pieces beyond showCount remain and
            // the panel has scrolled far enough. For example, with showCount 60 the threshold is
            // -(60/10 - 3) = -3 cell heights. Scrolling past it adds a batch of rows to showCount
            // and lets InitBag add another 50 slots.
            scrollView.onDragFinished = delegate()
            {
                if (showCount < equipList.Count)
                {
                    if (scrollView.panel.clipOffset.y <= -(showCount / RowCount - 3) * grid.cellHeight)
                    {
                        showCount += grid.maxPerLine * ColLoad;
                        InitBag();
                    }
                }
            };

            lab_color = FindInChild<UILabel>("window/bottom/btn_color/Label");
            lab_grade = FindInChild<UILabel>("window/bottom/btn_grade/Label");

            go_award = FindChild("window/bottom/go_award");
            lab_awardK = NGUITools.FindInChild<UILabel>(go_award, "lab_awardK");
            lab_awardV = NGUITools.FindInChild<UILabel>(go_award, "lab_awardV");
            sp_awardIcon = NGUITools.FindInChild<UISprite>(go_award, "sp_awardIcon");

            grid = FindInChild<UIGrid>("window/part1/ScrollView/grid");
            // The template gets an initialised ItemContainer and is then hidden, so clones made by
            // ItemAsynCreater start from it without it showing in the grid.
            gridItemTemplate = FindChild("window/part1/ScrollView/grid/1");
            NGUITools.AddMissingComponent<ItemContainer>(gridItemTemplate).initContainer();
            gridItemTemplate.SetActive(false);

            btnDestory = FindInChild<Button>("window/bottom/btn_destory");
           
            togColor = FindChild("window/bottom/color");
            togGrade = FindChild("window/bottom/grade");

            btn_color = FindInChild<Button>("window/bottom/btn_color");
            btn_grade = FindInChild<Button>("window/bottom/btn_grade");

            colorArrow = FindInChild<UISprite>("window/bottom/btn_color/arrow");
            gradeArrow = FindInChild<UISprite>("window/bottom/btn_grade/arrow");

            btn_color.onClick = OnColor;
            btn_grade.onClick = OnGrade;

            GameObject tempColorGO = FindChild("window/bottom/color/ScrollView/grid/0");
            // Color toggles are named 0 to 8. Any that are missing are cloned from toggle 0.
            for (int i = 0; i < 9; ++i)
            {
                GameObject colorPar = FindChild("window/bottom/color/ScrollView/grid");
                GameObject go = NGUITools.FindChild(colorPar, i.ToString());
                if (null == go)
                {
                    go = NGUITools.AddChild(colorPar, tempColorGO);
                    go.name = i.ToString();
                }

                SetTogColor(go, i);
            }

            tempColorGO = FindChild("window/bottom/grade/ScrollView/grid/0");
            // Grade toggles are named 0 to 9. onTogGradeAutoChoice parses this name as the chosen
            // grade.
            for (int i = 0; i < 10; ++i)
            {
                GameObject colorPar = FindChild("window/bottom/grade/ScrollView/grid");
                GameObject go = NGUITools.FindChild(colorPar, i.ToString());
                if (null == go)
                {
                    go = NGUITools.AddChild(colorPar, tempColorGO);
                    go.name = i.ToString();
                }

                SetTogGrade(go, i);
            }

            btnDestory.onClick = OnDestoryClick;
            icList = new List<EquipItem>();
        }

        protected override void AfterInit()
        {
            base.AfterInit();
            // The color filter button is hidden, which leaves the grade filter as the only visible
            // selector.
            btn_color.gameObject.SetActive_EX(false);

            SysMiscClient smc = BaseDataMgr.instance.GetDataById<SysMiscClient>(1035);
            if (null != smc)
            {
                awardGoodsId = smc.num[0][0];
            }

            // When no item config exists for awardGoodsId, the reward key label and icon are
            // blanked.
            SysItemVo siv = BaseDataMgr.instance.GetDataById<SysItemVo>(awardGoodsId);
            if (null != siv)
            {
                lab_awardK.text = "[62432b]" + siv.name + ":";
                sp_awardIcon.SetItemIcon(siv.icon);
            }
            else
            {
                lab_awardK.text = string.Empty;
                sp_awardIcon.SetItemIcon(0);
            }

        }

        private void SetTogColor(GameObject go, int color)
        {
            if (0 == color)
            {
                NGUITools.FindInChild<UILabel>(go, "highlight/label").text = "取消品质选择";
                NGUITools.FindInChild<UILabel>(go, "background").text = "取消品质选择";
            }
            else
            {
                NGUITools.FindInChild<UILabel>(go, "highlight/label").text = colorName[color - 1] + "及以下";
                NGUITools.FindInChild<UILabel>(go, "background").text = colorName[color - 1] + "及以下";
            }
            NGUITools.FindInChild<UIToggle>(go).onStateChange = onTogColorAutoChoice;
        }

        private void SetTogGrade(GameObject go, int grade)
        {
            if (0 == grade)
            {
                NGUITools.FindInChild<UILabel>(go, "highlight/label").text = "取消阶级选择";
                NGUITools.FindInChild<UILabel>(go, "background").text = "取消阶级选择";
            }
            else
            {
                NGUITools.FindInChild<UILabel>(go, "highlight/label").text = grade.ToString() + "阶及以下";
                NGUITools.FindInChild<UILabel>(go, "background").text = grade.ToString() + "阶及以下";
            }
            NGUITools.FindInChild<UIToggle>(go).onStateChange = onTogGradeAutoChoice;
        }

        private void OnColor(GameObject go)
        {
            colorArrow.transform.Rotate(180 * Vector3.forward);

            isTogColorOpen = !isTogColorOpen;
            NGUITools.SetActive(btn_color.highLight, isTogColorOpen);
            togColor.SetActive(isTogColorOpen);
        }

        /// <summary>
        /// Each call flips the arrow and the open state together, so the same call both opens and
        /// closes the grade list. onTogGradeAutoChoice uses it to close the list after a choice.
        /// </summary>
        private void OnGrade(GameObject go)
        {
            gradeArrow.transform.Rotate(180 * Vector3.forward);

            isTogGradeOpen = !isTogGradeOpen;
            NGUITools.SetActive(btn_grade.highLight, isTogGradeOpen);
            togGrade.SetActive(isTogGradeOpen);
        }

        protected override void HandleAfterOpenView()
        {
            // The first batch is ColLoad rows plus RowCount items. With 10 items per line that is
            // 5 * 10 + 10 = 60.
            showCount = grid.maxPerLine * ColLoad + RowCount;
            costGoodsDic.Clear();
            prepareData();
            // A reopen reuses the existing slots and reapplies the default selection. The first
            // open creates the slots, and InitChoice runs when creation finishes.
            if (isGridInited)
            {
                UpdateBag(true, true);
                SetDefaultSelect();
            }
            else
            {
                InitBag();
            }

            SetAward();
        }

        /// <summary>
        /// Sums the rewards of the current selection. For each selected slot it looks up the
        /// equipment config, expands its destroy drop group, and adds the matching entries to two
        /// totals.
        /// </summary>
        public void SetAward()
        {
            int award = 0;
            ushort meritAward = 0;
            if (null != costGoodsDic)
            {
                foreach (var kvp in costGoodsDic)
                {
                    uint goodsId = Singleton<GoodsMode>.Instance.GetGoodsIdInPos(icList[kvp.Key].ic.Id);
                    SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsId);
                    if (null != vo)
                    {
                        uint[][] arr = BaseDataMgr.instance.GetDropItems((uint)vo.destroy, true);
                        if (null != arr)
                        {
                            foreach (uint[] item in arr)
                            {
                                if (item[0] == awardGoodsId)
                                {
                                    // The award-goods amount scales with the selected count. For
                                    // example, a drop of 4 on a stack selected with count 3 adds
                                    // 12. Each product is cast to ushort before it is added.
                                    award += (ushort)(item[1] * kvp.Value);
                                }
                                else if (item[0] == 100300)
                                {
                                    // Drops of goods 100300 add item[1] once per selected slot.
                                    // The sum appears in lab_WingAwardV.
                                    meritAward += (ushort)item[1];
                                }
                            }
                        }
                    }
                }
            }

            // Shows the amount held in the bag, followed by a green "+award" only when the
            // selection yields some.
            lab_awardV.text = string.Format("[96612d]{0}  {1}{2}", Singleton<GoodsMode>.Instance.getGoodsCountInBag(awardGoodsId), award > 0 ? "[00cc2d]" : string.Empty, award > 0 ? "+" + award : string.Empty);

            uint goodsNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100300);
            lab_WingAwardV.text = string.Format("[402d27]{0} {1}", goodsNum, meritAward > 0 ? "[00cc2d]+" + meritAward : string.Empty);
        }

        protected override void HandleBeforeCloseView()
        {
            if(isOpenBag)
            {
                Singleton<GoodsView>.Instance.UpdateComposeTips();
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<Equip1Mode>.Instance.dataUpdated += GoodsUpdateHandle;
            Singleton<GoodsMode>.Instance.dataUpdated += GoodsUpdateHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<Equip1Mode>.Instance.dataUpdated -= GoodsUpdateHandle;
            Singleton<GoodsMode>.Instance.dataUpdated -= GoodsUpdateHandle;
        }

        /// <summary>
        /// Handles three update codes. A finished dismantle and a general equipment change both
        /// drop the selection and rebuild the slots.
        /// </summary>
        private void GoodsUpdateHandle(object sender, int code)
        {
            if (sender == Singleton<Equip1Mode>.Instance && code == Singleton<Equip1Mode>.Instance.UPDATE_EQUIP_DESTORY)
            {
                costGoodsDic.Clear();
                SetAward();
                UpdateBag(true, true);
            }
            else if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_EQUIP)
            {
                costGoodsDic.Clear();
                SetAward();
                UpdateBag(true, true);
            }
            else if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_EQUIP_FIGHT)
            {
                UpdateBag(true, true);
                // After a fight-equipment update, the slots are rebuilt and the saved grade filter
                // is reapplied through InitChoice.
                InitChoice();
            }
        }

        private void prepareData()
        {
            equipList.Clear();
            equipList = Singleton<GoodsMode>.Instance.GetCanDestroyEquipListInBag_C5(); //装备背包

        }

        /// <summary>
        /// Compares two goods by equipment color, giving a negative result when a's color is lower.
        /// </summary>
        private int sort(PCustomDataType.PGoods a, PCustomDataType.PGoods b)
        {
            int colorA = VoUtils.GetEquiptVo(a).color;
            int colorB = VoUtils.GetEquiptVo(b).color;

            return colorA-colorB;
        }

        private void InitBag()
        {
            isGridInited = true;
            // A new ItemAsynCreater is added on each call. It creates ColLoad items per step with
            // interval 1 and calls InitChoice when done.
            ItemAsynCreater itemCreater = grid.gameObject.AddComponent<ItemAsynCreater>();
            itemCreater.createCompleteCallBack = InitChoice;
            itemCreater.itemTemplete = gridItemTemplate;
            itemCreater.asynCount = ColLoad;
            itemCreater.interval = 1;
            PCustomDataType.PGoods pGoods = new PCustomDataType.PGoods();
            int start = createdCount;
            createdCount += count;
            for (int i = start; i < createdCount; i++)
            {
                // Each slot carries its absolute index. The shared empty PGoods is only a carrier,
                // because SetItem reads the real piece from equipList.
                var tuple = new com.game.Public.core.Tuple<PCustomDataType.PGoods, int>(pGoods, i);
                itemCreater.AddAsyn<EquipItem>(InitItemCallBack, tuple);
            }
        }

        private void InitItemCallBack(EquipItem go, object data)
        {
            com.game.Public.core.Tuple<PCustomDataType.PGoods, int> tuple = data as com.game.Public.core.Tuple<PCustomDataType.PGoods, int>;
            // The zero-padded name, such as "0007", is the slot's position in icList. SetICSelect
            // parses it back as its costGoodsDic key.
            go.gameObject.name = string.Format("{0:D4}", icList.Count);
            go.gameObject.transform.localScale = gridItemTemplate.transform.localScale;
            // Cells are 76 * 1.5 = 114 units apart, with 10 per row. For example, index 15 is
            // placed at (5 * 114, -1 * 114).
            go.transform.localPosition = new Vector3((tuple.item2 % RowCount) * 76 * 1.5f , (-tuple.item2 / RowCount) * 76 * 1.5f, 0);
            icList.Add(go);
            go.SetItem(tuple.item2, equipList);
        }

        /// <summary>
        /// Refetches the list when asked, drops the selection and its reward preview, then refills
        /// every existing slot by index from equipList. Surplus slots become empty or hidden.
        /// </summary>
        private void UpdateBag(bool needReposition = true, bool reGetData = true)
        {
            if (reGetData)
            {
                prepareData();
            }
            costGoodsDic.Clear();
            SetAward();
            for (int i = 0, max = icList.Count; i < max; i++)
            {
                EquipItem item = icList[i];
                item.SetItem(i, equipList);
            }
            if (needReposition) { scrollView.ResetPosition(); }
            grid.Reposition();
        }

        /// <summary>
        /// Counts selected slots, not pieces, so a stack selected with count 3 counts once.
        /// </summary>
        private uint GetCostCount()
        {
            return (uint)costGoodsDic.Keys.Count;
        }

        void onItemRelease(GameObject go, object data)
        {
            Singleton<OtherEquipTipsView>.Instance.CloseView();
            Singleton<EquiptTipsView>.Instance.CloseView();
        }

        /// <summary>
        /// Opens the no-button tips for the pressed goods. Types 7 and above use
        /// OtherEquipTipsView, and the others use EquiptTipsView placed at the pressed object.
        /// </summary>
        void onItemRepeatePress(GameObject go, object data)
        {
            if (data != null)
            {
                PCustomDataType.PGoods pGoods = (PCustomDataType.PGoods)data;
                if (BaseDataMgr.instance.GetDataById<SysEquipVo>(pGoods.goodsId).type >= 7)
                {
                    Singleton<OtherEquipTipsView>.Instance.OpenView(pGoods, EquiptTipsState.NoBtns, false);
                }
                else
                {
                    Singleton<EquiptTipsView>.Instance.OpenViewByVo(pGoods, EquiptTipsState.NoBtns, PopupRule.Position, go.transform.position.x, go.transform.position.y, 0, false);
                }
            }
        }

        private void onTogColorAutoChoice(bool state)
        {
        }

        /// <summary>
        /// Shows the saved grade, or "未选择" when it is 0, and then reapplies the default selection.
        /// </summary>
        public void InitChoice()
        {
            lab_grade.text = Singleton<SystemSettingMode>.Instance.CollectEquipGrade > 0 ? Singleton<SystemSettingMode>.Instance.CollectEquipGrade + "阶及以下" : "未选择";
            SetDefaultSelect();
        }

        private void onTogGradeAutoChoice(bool state)
        {
            if (state)
            {
                // The toggle's object name is its grade, from 0 to 9. The choice is saved to
                // SystemSettingMode before the selection is recomputed from it.
                int grade = int.Parse(UIToggle.current.name);
                Singleton<SystemSettingMode>.Instance.SetEquipCollectGrade((uint)grade);
                if (0 == grade)
                {
                    lab_grade.text = "请选择阶级";
                }
                else
                {
                    lab_grade.text = grade + "阶及以下";
                }

                SetDefaultSelect();
                // Closes the grade list by toggling it through OnGrade.
                OnGrade(null);
            }
        }

        /// <summary>
        /// Preselects by the saved grade setting. For a filled slot of type 1 or 7, it selects the
        /// slot when color is at least 6 and grade is at most the setting, and clears it otherwise.
        /// For example, with setting 3, a color 6 grade 2 piece is selected and a grade 4 piece is
        /// cleared. Other types are left as they are.
        /// </summary>
        private void SetDefaultSelect()
        {
            for (int i = 0; i < icList.Count-1; i++)
            {
                if (icList[i].ic.GoodsId > 0 )
                {
                    SysEquipVo vo = icList[i].ic.EquipVo;
                    if (vo.type == 1 || vo.type == 7)
                    {
                        if (vo.color >= 6 && vo.grade <= Singleton<SystemSettingMode>.Instance.CollectEquipGrade)
                        {
                            icList[i].onItemClick(null);
                        }
                        else
                        {
                            icList[i].SetICSelect(false);
                        }
                    }
                }
            }
        }

        /**更新已选装备的数据请看定义updateSelectTxt() */
        private void updateSelectTxt()
        {
            // The first placeholder is the number of selected slots from GetCostCount, and the
            // second is SelectMax.
            txtCount.text = string.Format(LanguageManager.GetWord("EquipDestroyView_200"), GetCostCount(), SelectMax);
        }

        /**分解装备 */
        private void OnDestoryClick(GameObject go)
        {
            // IsGuideClose stays false until a request is actually sent in sendRequest.
            IsGuideClose = false;
            if (GetCostCount() <= 0)
            {
                MessageManager.Show(LanguageManager.GetWord("EquipDestroyView_300"), MessageManager.ShowType.NORMAL);
                return;
            }

            bool containOrange = false;
            uint blackCoin = 0;

            foreach (int i in costGoodsDic.Keys)
            {
                SysEquipVo svo = BaseDataMgr.instance.GetDataById<SysEquipVo>(icList[i].ic.GoodsId);
                if (svo != null)
                {
                    // A piece at or above ItemColorType.ORANGESS makes the request wait for a
                    // confirmation dialog. Otherwise it is sent at once.
                    if (GoodsConst.IsGTE(svo.color, ItemColorType.ORANGESS))
                    {
                        containOrange = true;
                    }
                }
            }

            if (containOrange)
            {
                ConfirmMgr.Instance.ShowOkCancelAlert2(LanguageManager.GetWord("EquipDestroyView_500"), "Equip_Destory", delegate()
                {
                    sendRequest(blackCoin);
                });
            }
            else
            {
                sendRequest(blackCoin);
            }
        }

        private void sendRequest(uint blackCoinAdd)
        {
            List<PCustomDataType.PKeyValue> goodsKvList = new List<PCustomDataType.PKeyValue>();
            foreach (var obj in costGoodsDic)
            {
                // Only instance ids still present in GoodsMode.AllDic are sent, each paired with
                // its selected count.
                if (Singleton<GoodsMode>.Instance.AllDic.ContainsKey(icList[obj.Key].ic.Id))
                {
                    goodsKvList.Add(new PCustomDataType.PKeyValue()
                    {
                        key = icList[obj.Key].ic.Id,
                        val = obj.Value
                    });
                }
            }

            IsGuideClose = true;
            Singleton<Equip1Control>.Instance.EquipDestroy(goodsKvList, false);
        }
        /// <summary>
        /// Returns the first slot's container for guidance, or null when there is no dismantlable
        /// equipment.
        /// </summary>
        public ItemContainer GetGuideItem()
        {
            if (equipList.Count == 0)
            {
                return null;
            }
            else
            {
                return icList[0].ic;
            }
        }

        /// <summary>
        /// Stores the flag that HandleBeforeCloseView reads, then opens the view normally.
        /// </summary>
        public void OpenView(bool isOpenBag = true)
        {
            this.isOpenBag = isOpenBag;
            base.OpenView();
        }

    }

    /// <summary>
    /// One grid slot. It renders a piece from the view's equipList and keeps its selected state in
    /// sync with the view's costGoodsDic.
    /// </summary>
    public class EquipItem : MonoBehaviour
    {
        public ItemContainer ic;

        /// <summary>
        /// Refills this slot from equipList[i]. It first resets the selection marker "yes" and the
        /// "btn_d" child, so a refilled slot always starts unselected.
        /// </summary>
        public void SetItem(int i, List<PCustomDataType.PGoods> equipList)
        {
            ic = NGUITools.AddMissingComponent<ItemContainer>(gameObject).initContainer();
            ic.setTipsActive(false);
            PCustomDataType.PGoods pgs;
            Button btn = NGUITools.FindInChild<Button>(ic.gameObject, "yes");
            // Clicking the "yes" marker deselects the slot directly, whatever count remains.
            btn.onClick = delegate(GameObject g)
            {
                SetICSelect(false);
            };
            btn.SetActive(false);
            NGUITools.FindChild(ic.gameObject, "btn_d").SetActive(false);

            GameObject kuang = NGUITools.FindChild(ic.gameObject, "kuang");

            // Slots from 50 onward, beyond the first 50 created by InitBag, are hidden when they
            // have no piece to show.
            if (i >= 50 && i >= equipList.Count)
            {
                ic.SetActive(false);
                kuang.SetActive_EX(false);
            }
            else if (i >= equipList.Count)
            {
                // Slots below 50 with no piece stay visible as empty cells. GoodsId 0 makes
                // SetDefaultSelect skip them, and a null onClick leaves them inert.
                kuang.SetActive_EX(false);
                ic.SetActive(true);
                Singleton<ItemManager>.Instance.InitItem(ic, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods);
                ic.buttonType = Button.ButtonType.Empty;
                ic.setItemCount(0, true, false, false, 1);
                ic.GoodsId = 0;
                ic.onClick = null;
                NGUITools.SetActive(ic.labelBroken, false);
                ic.spriteIcon.color = Color.white;
            }
            else
            {
                pgs = equipList[i];
                kuang.SetActive_EX(true);
                ic.SetActive(true);

                if (pgs.count > 1)
                {
                    ic.FindInChild<UILabel>("num").text = "" + pgs.count;
                }
                else
                {
                    ic.FindInChild<UILabel>("num").text = "";
                }
                
                ic.setGoods(pgs.goodsId, pgs.id, true);
                ic.GoodsInfo = pgs;
                ic.setItemCount(pgs.count, true, false, false, 1);
                ic.updateGoodsSprite();
                ic.buttonType = Button.ButtonType.Bag;
                ic.onClick = onItemClick;
                //变灰处理
                if (GoodsConst.IsEquip(pgs.goodsId) && (ic.EquipVo.job > 0) && (ic.EquipVo.job != MeVo.instance.job))
                {
                    ic.spriteIcon.color = ColorConst.OtherJobEquipmentMask;
                }

                NGUITools.FindChild(ic.gameObject, "btn_d").SetActive(false);
            }
        }

        public void onItemClick(GameObject go)
        {
            // An active "yes" marker means this index is already in costGoodsDic. Returning here
            // keeps SetICSelect(true) from adding a duplicate key.
            GameObject safeGuard = NGUITools.FindChild(gameObject, "yes");
            bool isSelected = safeGuard.activeSelf;
            if (isSelected)
            {
                return;
            }
            SetICSelect(true);
        }
        public void SetICSelect(bool select)
        {
            // The object name holds the slot index, for example "0007" gives 7. The full stack
            // count of this instance comes from GoodsMode.
            int index = int.Parse(gameObject.name);
            uint max = Singleton<GoodsMode>.Instance.GetPGoodsById(ic.Id).count;
            ic.FindChild("yes").SetActive(select);
            ic.FindChild("btn_d").SetActive(select);
            if (!select)//取消选择
            {
                // Deselecting restores the stack label and the normal click handler, then removes
                // the index. Removing an index that is not present has no effect.
                ic.labelNumber.text = max > 1 ? max.ToString(): string.Empty;
                ic.onClick = onItemClick;
                Singleton<EquipDestory_HighterView>.Instance.costGoodsDic.Remove(index);
            }
            else //勾选限制条件
            {
                // Selecting starts at the full stack. Later clicks each lower the count by one
                // until it reaches 0 and deselects the slot. For example, a stack of 3 goes 3, 2,
                // 1, then is deselected.
                Singleton<EquipDestory_HighterView>.Instance.costGoodsDic.Add(index,max);
                ic.onClick = delegate(GameObject g)
                {
                    Singleton<EquipDestory_HighterView>.Instance.costGoodsDic[index]--;
                    if(Singleton<EquipDestory_HighterView>.Instance.costGoodsDic[index] <= 0)
                    {
                        SetICSelect(false);
                    }
                };
            }

            // Every select, deselect and first selection refreshes the reward preview. The
            // decrement clicks refresh it only when they end in a deselect.
            Singleton<EquipDestory_HighterView>.Instance.SetAward();
        }

    }
}
