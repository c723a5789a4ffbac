/*
 * Shows a scrollable, filterable grid of goods inside a host panel so another alchemy screen can
 * let the player pick one item. The caller's OpenView overload stores the filter rule, optional
 * arrow rule, sort, selection callback and click behaviour, then opens the view. Init reparents
 * the view under the host, wires the Body and Bag tabs, builds both lists and activates the tabs
 * the given SimpleBagState asks for. Selecting Body or Bag sets curType and redraws the grid from
 * that list through UpdateEquipList, which clones cells as needed and binds each cell to one goods
 * entry. A click either opens an equipment tip whose button picks the item, or picks it directly;
 * both paths record CurPos and call the callback. AddItem, RemoveItem, UpdateCurItem and ReLoad
 * keep the two lists in step and redraw the visible tab.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Equip;
using Com.Game.Module.Role;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Tips;

namespace com.game.module.Alchemy.SimpleBag
{
    public class SimpleBagView : BaseView<SimpleBagView>
    {
        /// <summary>
        /// Collects all four tabs so HideTab can switch them all off before Init re-enables the
        /// ones the current state needs.
        /// </summary>
        private List<UIToggle> toggleArr = new List<UIToggle>();
        public delegate void SelectItemDelegate(PCustomDataType.PGoods pGoods);
        public delegate void HandleAfterOpen();
        public delegate bool ShowRule(PCustomDataType.PGoods goods);

        private UIPanel parent;
        private UIGrid grid;
        private UIScrollView scrollView;
        private List<PCustomDataType.PGoods> equipList;
        private List<PCustomDataType.PGoods> bagEquipList;
        /// <summary>
        /// Starts at 6, the code SetCurPos uses for the Bag tab, and is changed only when an item
        /// is picked.
        /// </summary>
        public byte CurPos = 6;

        private UIToggle onbody;
        private UIToggle onbag;
        private UIToggle ConstellationBtn;
        private UIToggle ondragon;

        public enum ShowType : byte { Body = 0, Bag = 1, Constellation = 2, Dragon = 3 }

        private SelectItemDelegate selectItemCallback;
        private ShowRule showRule;
        private ShowRule showArrowRule;
        private ShowRule showMaskRule;
        private HandleAfterOpen handleAfterOpen;
        private System.Comparison<PCustomDataType.PGoods> sort;
        private ShowType openType;

        /// <summary>
        /// -1 means no auto-selection. A goodsId auto-clicks every matching cell on every redraw
        /// and stays set. 0 clicks the first drawn entry once, then resets to -1.
        /// </summary>
        private int defaultSelectGoodsId = -1;

        private bool clickShowTips = false;//点击Item的时候是否显示tips

        public string BtnName;

        /// <summary>
        /// Tracks the highlighted cell so it can be unhighlighted; the highlight itself is only set
        /// in BAG_BODY_GEM state.
        /// </summary>
        private ItemContainer oldItem;

        private PCustomDataType.PGoods curEquip;

        public override string url
        {
            get
            {
                return "UI/Alchemy/SimpleBag.assetbundle";
            }
        }

        private SimpleBagState curState;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        private ShowType curType;

        public List<PCustomDataType.PGoods> EquipList
        {
            get { return equipList; }
            set { equipList = value; }
        }

        public List<PCustomDataType.PGoods> BagEquipList
        {
            get { return bagEquipList; }
            set { bagEquipList = value; }
        }

        /// <summary>
        /// Holds the list most recently drawn into the grid; Clear sets it back to null.
        /// </summary>
        public List<PCustomDataType.PGoods> CurList
        {
            get;
            private set;
        }

        public bool IsShowBody()
        {
            return curType == ShowType.Body;
        }

        /// <summary>
        /// Callers use this overload rather than the parameterless OpenView because Init reads
        /// parent, curState and showRule. The clickShowTips default here is true, unlike the
        /// field's initial false.
        /// </summary>
        public void OpenView(UIPanel parent, SimpleBagState curState, SelectItemDelegate selectItemCallback, ShowRule showRule, bool clickShowTips = true, HandleAfterOpen handleAfterOpen = null, ShowRule showArrowRule = null, ShowRule showMaskRule = null, System.Comparison<PCustomDataType.PGoods> sort = null, ShowType openType = ShowType.Bag)
        {
            this.parent = parent;
            this.curState = curState;
            this.selectItemCallback = selectItemCallback;
            this.showRule = showRule;
            this.clickShowTips = clickShowTips;
            this.handleAfterOpen = handleAfterOpen;
            this.showArrowRule = showArrowRule;
            this.showMaskRule = showMaskRule;
            this.sort = sort;
            this.openType = openType;
            OpenView();
        }

        /// <summary>
        /// Must be set before the list is drawn to take effect on that draw.
        /// </summary>
        public void SetDefaultSelect(int goodsId = -1)
        {
            defaultSelectGoodsId = goodsId;
        }

        protected override void HandleAfterOpenView()
        {
            // The starting tab is forced only when a handleAfterOpen callback was supplied: Body
            // selects onbody, and every other openType selects onbag.
            if (handleAfterOpen != null)
            {
                handleAfterOpen();
                if (openType == ShowType.Body)
                {
                    onbody.value = true;
                }
                else
                {
                    onbag.value = true;
                }
            }
        }

        protected override void Init()
        {
            BtnName = LanguageManager.GetWord("SimpleBagView_100");
            transform.parent = parent.transform;
            transform.localPosition = Vector3.zero;
            transform.localScale = Vector3.one;
            ViewManager.UnRegister(this);
            grid = this.FindInChild<UIGrid>("equipList");
            // The view takes the host's render layer, and the grid panel gets depth parent.depth +
            // 1 so the list draws above the host.
            NGUITools.SetLayer(gameObject, parent.gameObject.layer);
            grid.gameObject.GetComponent<UIPanel>().depth = parent.depth + 1;
            scrollView = grid.gameObject.GetComponent<UIScrollView>();

            onbody = this.FindInChild<UIToggle>("onbody");
            onbag = this.FindInChild<UIToggle>("onbag");
            ondragon = this.FindInChild<UIToggle>("ondragon");
            ConstellationBtn = this.FindInChild<UIToggle>("onConstellation");

            // Only Body and Bag get state handlers here, so selecting Constellation or Dragon does
            // not redraw the grid from this class.
            onbody.onStateChange = OnBody;
            onbag.onStateChange = OnBag;

            toggleArr.Add(onbody);
            toggleArr.Add(onbag);
            toggleArr.Add(ConstellationBtn);
            toggleArr.Add(ondragon);
            // Passing true only builds the body and bag lists; drawing is left to the tab handlers
            // fired when a toggle is set below.
            ReLoad(true);
            HideTab();
            switch (curState)
            {
                case SimpleBagState.BAG:
                    onbag.SetActive(true);
                    onbag.value = true;
                    break;
                case SimpleBagState.BAG_BODY:
                case SimpleBagState.BAG_BODY_GEM:
                    onbag.SetActive(true);
                    onbody.SetActive(true);
                    onbag.value = true;
                    break;
                case SimpleBagState.BAG_STAR_BODY:
                    onbag.SetActive(true);
                    onbody.SetActive(true);
                    ConstellationBtn.SetActive(true);
                    onbody.value = true;
                    break;
                // This state activates three tabs but selects none of them, so no list is drawn by
                // Init.
                case SimpleBagState.BAG_BODY_DRAGON:
                    onbag.SetActive(true);
                    onbody.SetActive(true);
                    ondragon.SetActive(true);
                    break;
            }

            grid.Reposition();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<Equip1Mode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<Equip1Mode>.Instance.dataUpdated -= DataUpdated;
        }

        private void HideTab()
        {
            foreach (UIToggle toggle in toggleArr)
            {
                // Skips tabs that FindInChild did not find in the prefab.
                if (toggle != null)
                {
                    toggle.SetActive(false);
                }
            }
        }

        private void SetToggleWidht(UIToggle btn,int width)
        {
            // Inactive tabs are left unchanged; on an active tab both the "bg" and "select"
            // sprites get the same width.
            if (!btn.gameObject.activeInHierarchy) { return; }
            UISprite sprite = NGUITools.FindInChild<UISprite>(btn.gameObject, "bg");
            if (sprite != null)
            {
                sprite.width = width;
            }
            sprite = NGUITools.FindInChild<UISprite>(btn.gameObject, "select");
            if (sprite != null)
            {
                sprite.width = width;
            }
        }

        private void OnBody(bool state)
        {
            // Deselection events are ignored. ResetPosition scrolls back to the start because the
            // content has just been replaced.
            if (state)
            {
                curType = ShowType.Body;
                UpdateEquipList(equipList);
                scrollView.ResetPosition();
            }
        }

        private void OnBag(bool state)
        {
            if (state)
            {
                curType = ShowType.Bag;
                UpdateEquipList(bagEquipList);
                scrollView.ResetPosition();
            }
        }

        private void UpdateEquipList(List<PCustomDataType.PGoods> eList)
        {
            // Unity's overloaded bool check stops a redraw after the view's GameObject has been
            // destroyed.
            if (!gameObject)
            {
                return;
            }
            if (oldItem != null)
            {
                oldItem.SetHighLightState(false);
            }
            if (sort != null)
            {
                // Sorts the passed list in place, so equipList or bagEquipList itself is
                // reordered.
                eList.Sort(sort);
            }

            CurList = eList;
            int needAddNum = eList.Count - grid.transform.childCount;
            if (needAddNum > 0)//说明要复制
            {
                // Rounds the number of new cells up to a whole row of 3. With 1 cell and 8 items,
                // 7 are needed and 9 are added; with 1 cell and 7 items, 6 are added. The extra
                // cells are drawn empty.
                needAddNum = (needAddNum + 2) / 3 * 3;
                int oldCount = grid.transform.childCount;
                // Needs at least one existing cell, which serves as the template for the clones.
                GameObject oldobj = grid.transform.GetChild(0).gameObject;
                for (int i = 0; i < needAddNum; i++)
                {
                    GameObject itemObj = NGUITools.AddChild(grid.gameObject, oldobj);
                    itemObj.transform.localScale = oldobj.transform.localScale;
                    // Names continue the index sequence from oldCount, so the loop below can find
                    // every cell by its index name.
                    itemObj.name = (i + oldCount).ToString();
                }
            }
            for (int i = 0; i < grid.transform.childCount; i++)
            {
                GameObject obj = NGUITools.FindChild(grid.gameObject, i + string.Empty);
                if (obj == null)
                {
                    continue;
                }
                // AddMissingComponent reuses the container on later redraws, and Clear wipes the
                // previous binding first.
                var item = NGUITools.AddMissingComponent<ItemContainer>(obj).initContainer();
                item.Clear();
                // Every cell is expected to have an "arrow" child, because both branches below
                // toggle it.
                var arrow = NGUITools.FindInChild<TweenPosition>(obj, "arrow");
                if (i < eList.Count)
                {
                    PCustomDataType.PGoods goods = eList[i];
                    var goodsId = goods.goodsId;
                    var id = goods.id;
                    item.setTipsActive(false);
                    item.setGoods(goodsId, id, true);
                    item.SetBind(goods.bind);
                    item.updateGoodsSprite();
                    item.setGemEffect(goodsId);
                    // The arrow shows only when an arrow rule was given and it accepts this goods
                    // entry.
                    if (showArrowRule != null && showArrowRule(goods))
                    {
                        arrow.gameObject.SetActive(true);
                    }
                    else
                    {
                        arrow.gameObject.SetActive(false);
                    }
                    if (clickShowTips)
                    {
                        // goods is declared inside the loop, so each cell's closure keeps its own
                        // entry.
                        item.onClick = o =>
                        {
                            if (curState == SimpleBagState.BAG_BODY_GEM)
                            {
                                if (oldItem != null)
                                    oldItem.SetHighLightState(false);
                                var temp = o.GetComponent<ItemContainer>();
                                temp.SetHighLightState(true);
                                oldItem = temp;
                            }
                            var state = EquiptTipsState.NoBtns;
                            // With a non-empty BtnName, the tip gets a button that closes the tip,
                            // records CurPos and calls the callback. With an empty name, the tip
                            // has no buttons and nothing can be picked from it.
                            if (!string.IsNullOrEmpty(BtnName))
                            {
                                state = EquiptTipsState.FuncBtns;
                                Singleton<EquiptTipsView>.Instance.AddFuncBtns(BtnName, ojj =>
                                {
                                    Singleton<EquiptTipsView>.Instance.CloseView();
                                    if (selectItemCallback != null)
                                    {
                                        SetCurPos();
                                        selectItemCallback(goods);
                                    }
                                });
                            }
                            // The tip is anchored at the clicked cell's world position.
                            Singleton<EquiptTipsView>.Instance.OpenViewByVo(item.GoodsInfo, state, PopupRule.LeftBottomByItem, o.transform.position.x, o.transform.position.y);
                        };
                    }
                    else
                    {
                        // Without tips, a click closes any open tip and picks the item
                        // immediately.
                        item.onClick = o =>
                        {
                            if (curState == SimpleBagState.BAG_BODY_GEM)
                            {
                                if (oldItem != null)
                                    oldItem.SetHighLightState(false);
                                var temp = o.GetComponent<ItemContainer>();
                                temp.SetHighLightState(true);
                                oldItem = temp;
                            }
                            Singleton<EquiptTipsView>.Instance.CloseView();
                            if (selectItemCallback != null)
                            {
                                SetCurPos();
                                selectItemCallback(goods);
                            }
                        };
                    }
                    // Fires the freshly set click handler, so default selection goes through the
                    // same highlight-and-pick path as a real click.
                    if (defaultSelectGoodsId == goods.goodsId)
                    {
                        item.onClick(item.gameObject);
                    }
                    else if (defaultSelectGoodsId == 0)
                    {
                        item.onClick(item.gameObject);
                        defaultSelectGoodsId = -1;
                    }
                }
                else
                {
                    // Cells past the end of the list stay in the grid but are emptied and made
                    // unclickable.
                    item.Clear();
                    item.onClick = null;
                    arrow.gameObject.SetActive(false);
                }
            }
            grid.Reposition();
        }

        public void AddItem(PCustomDataType.PGoods goods)
        {
            // The tab is chosen by rebuilding each side's list. The counts are cleared first so
            // the two builds cover body plus bag exactly once.
            PurpleEquipCountDic.Clear();
            var bodyList = GetItemListFromBody();
            var bagList = GetItemListFromBag();
            if (bodyList.Contains(goods))
            {
                // The goods is appended, so it is drawn at the end until the next sort.
                equipList.Add(goods);
                if (onbody.value) { UpdateEquipList(equipList); }
            }
            else if (bagList.Contains(goods))
            {
                bagEquipList.Add(goods);
                if (onbag.value) { UpdateEquipList(bagEquipList); }
            }
        }

        /// <summary>
        /// Searches only the bag list and matches on goodsId. It returns the first match, or null
        /// when the list is unset or nothing matches.
        /// </summary>
        public PCustomDataType.PGoods GetItem(uint id)
        {
            if (bagEquipList != null)
            {
                var list = bagEquipList.Where(i => { return i.goodsId == id; }).ToList();
                if (list.Count > 0)
                {
                    return list[0];
                }
                else
                {
                    return null;
                }
            }
            return null;
        }

        public void RemoveItem(PCustomDataType.PGoods goods, bool isReborn = false)
        {
            // The body list is checked first. The grid is redrawn only if the tab holding the
            // goods is the one selected.
            if (equipList.Contains(goods))
            {
                equipList.Remove(goods);
                if (onbody.value) { UpdateEquipList(equipList); }
            }
            else if (bagEquipList.Contains(goods))
            {
                bagEquipList.Remove(goods);
                if (onbag.value) { UpdateEquipList(bagEquipList); }
            }
        }

        public void UpdateCurItem(PCustomDataType.PGoods goods)
        {
            if (equipList.Contains(goods))
            {
                equipList.Remove(goods);
            }
            else if (bagEquipList.Contains(goods))
            {
                bagEquipList.Remove(goods);
            }
            // Redraws the current tab whether or not anything was removed; Constellation and
            // Dragon are not redrawn.
            if (curType == ShowType.Body)
            {
                UpdateEquipList(equipList);
            }
            else if (curType == ShowType.Bag)
            {
                UpdateEquipList(bagEquipList);
            }
        }
        /// <summary>
        /// Counts, per goodsId, every body and bag entry that passed showRule. It is filled as a
        /// side effect of the two list builders and cleared before each rebuild so counts are not
        /// doubled.
        /// </summary>
        public Dictionary<uint, int> PurpleEquipCountDic = new Dictionary<uint, int>();
        private Dictionary<uint, int> ComposeDic = new Dictionary<uint, int>();

        public void ReLoad(bool isLoadData = false)
        {
            if (!gameObject)
            {
                return;
            }
            // Rebuilding replaces both list objects, so references taken earlier, such as CurList,
            // keep the old contents.
            PurpleEquipCountDic.Clear();
            equipList = GetItemListFromBody();
            bagEquipList = GetItemListFromBag();
            if (isLoadData)
            {
                return;
            }

            // Bag wins when both tabs report selected; with neither selected nothing is drawn.
            if (onbag.value)
            {
                UpdateEquipList(bagEquipList);
            }
            else if (onbody.value)
            {
                UpdateEquipList(equipList);
            }
        }
        bool MyShowRule(PCustomDataType.PGoods goods)
        {
            if (!GoodsConst.IsEquip(goods.goodsId))
                return false;
            var tempVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goods.goodsId);
            return false;
        }

        public void ReloadSimple()
        {
            // Counts body equipment and EquipDic entries that pass MyShowRule, using the same
            // per-goodsId increment as the list builders.
            PurpleEquipCountDic.Clear();
            foreach (var goods in Singleton<RoleMode>.Instance.equipList)
            {
                if (MyShowRule(goods))
                {
                    if (PurpleEquipCountDic.Keys.Contains(goods.goodsId))
                    {
                        PurpleEquipCountDic[goods.goodsId]++;
                    }
                    else PurpleEquipCountDic.Add(goods.goodsId, 1);
                }
            }
            foreach (var goods in Singleton<GoodsMode>.Instance.EquipDic.Values)
            {
                if (MyShowRule(goods))
                {
                    if (PurpleEquipCountDic.Keys.Contains(goods.goodsId))
                    {
                        PurpleEquipCountDic[goods.goodsId]++;
                    }
                    else PurpleEquipCountDic.Add(goods.goodsId, 1);
                }
            }
        }

        public bool ReComposeDic()
        {
            // Rebuilt from scratch on each call. Entries with three or more copies are then looked
            // up in the equipment config.
            ComposeDic.Clear();
            foreach (var goods in Singleton<RoleMode>.Instance.equipList)
            {
                if (MyShowRule(goods))
                {
                    if (ComposeDic.Keys.Contains(goods.goodsId))
                    {
                        ComposeDic[goods.goodsId]++;
                    }
                    else ComposeDic.Add(goods.goodsId, 1);
                }
            }
            foreach (var goods in Singleton<GoodsMode>.Instance.EquipDic.Values)
            {
                if (MyShowRule(goods))
                {
                    if (ComposeDic.Keys.Contains(goods.goodsId))
                    {
                        ComposeDic[goods.goodsId]++;
                    }
                    else ComposeDic.Add(goods.goodsId, 1);
                }
            }
            bool isShow = false;
            foreach (var v in ComposeDic)
            {
                if (v.Value >= 3)
                {
                    var tempVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(v.Key);
                }
            }
            return isShow;
        }

        /// <summary>
        /// Keeps the role's equipment order, unlike the bag list, which is sorted below.
        /// </summary>
        private List<PCustomDataType.PGoods> GetItemListFromBody()
        {
            List<PCustomDataType.PGoods> goodList = new List<PCustomDataType.PGoods>();
            foreach (var goods in Singleton<RoleMode>.Instance.equipList)
            {
                if (showRule(goods))
                {
                    goodList.Add(goods);

                    if (PurpleEquipCountDic.Keys.Contains(goods.goodsId))
                    {
                        PurpleEquipCountDic[goods.goodsId]++;
                    }
                    else PurpleEquipCountDic.Add(goods.goodsId, 1);


                }
            }
            return goodList;
        }
        /// <summary>
        /// 用来实现强化材料的展示——魂血宝石装备上的宝石——身体位置跟Goods有区别
        /// </summary>        
        private List<PCustomDataType.PGoods> GetGemListFromBody()
        {
            // Each gem id becomes a new PGoods with count 1 and other fields left at their
            // defaults, so two identical gems give two entries. These entries are not counted in
            // PurpleEquipCountDic.
            List<PCustomDataType.PGoods> goodList = new List<PCustomDataType.PGoods>();
            foreach (var pos in Singleton<RoleMode>.Instance.equipPos)
            {
                foreach (var goodsId in pos.gemList)
                {
                    PCustomDataType.PGoods goods = new PCustomDataType.PGoods();
                    goods.goodsId = goodsId;
                    goods.count = 1;
                    if (showRule(goods))
                    {
                        goodList.Add(goods);
                    }

                }
            }
            return goodList;
        }

        public override void Clear()
        {
            CurList = null;

            base.Clear();
        }

        /// <summary>
        /// Only Body and Bag have handlers in this class, so only those two cases redraw the grid.
        /// </summary>
        public void SwitchToggle(ShowType st)
        {
            switch (st)
            {
                case ShowType.Body:
                    onbody.value = true;
                    break;
                case ShowType.Bag:
                    onbag.value = true;
                    break;
                case ShowType.Constellation:
                    ConstellationBtn.value = true;
                    break;
                case ShowType.Dragon:
                    ondragon.value = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 通过GoodsId切换Bag或Body中的Toggle
        /// </summary>
        public void SwitchToggle(uint goodsId)
        {
            List<PCustomDataType.PGoods> curPGList = GetListByType(curType);
            if (curPGList.Find(i => { return i.goodsId == goodsId; }) != null)//如果当前Toggle中包含所要切换的物品，则不进行切换
            {
                return;
            }

            // Bag is checked before Body, so a goodsId present in both lists switches to Bag.
            if (bagEquipList.Find(i => { return i.goodsId == goodsId; }) != null)//如果背包中包含所要切换的物品，则切换到背包
            {
                onbag.value = true;
            }
            else if (equipList.Find(i => { return i.goodsId == goodsId; }) != null)//如果Body中包含所要切换的物品，则切换到Body
            {
                onbody.value = true;
            }
        }

        private List<PCustomDataType.PGoods> GetItemListFromBag()
        {
            List<PCustomDataType.PGoods> goodList = new List<PCustomDataType.PGoods>();
            foreach (var goods in Singleton<GoodsMode>.Instance.AllDic.Values)
            {
                if (showRule(goods))
                {
                    goodList.Add(goods);

                    if (PurpleEquipCountDic.Keys.Contains(goods.goodsId))
                    {
                        PurpleEquipCountDic[goods.goodsId]++;
                    }
                    else PurpleEquipCountDic.Add(goods.goodsId, 1);


                }
            }
            // Uses the goods model's CompareEquip, which applies even when no caller sort is set.
            goodList.Sort(Singleton<GoodsMode>.Instance.CompareEquip);
            return goodList;
        }

        /// <summary>
        /// Filters both lists in place down to entries with this goodsId. The grid is not redrawn
        /// here, so the cells keep their old contents until the next UpdateEquipList.
        /// </summary>
        public void ChangeFromGoodsId(uint goodsId)
        {
            List<PCustomDataType.PGoods>[] allList = GetAllList();

            foreach (var list in allList)
            {
                // Walking backwards keeps removals from shifting entries not yet visited.
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    PCustomDataType.PGoods goods = list[i];
                    if (goods.goodsId != goodsId)
                    {
                        list.Remove(goods);
                    }
                }
            }
            scrollView.ResetPosition();
        }

        private List<PCustomDataType.PGoods>[] GetAllList()
        {
            // Bag comes first, then body.
            return new List<PCustomDataType.PGoods>[] { bagEquipList,equipList};
        }

        private List<PCustomDataType.PGoods> GetListByType(ShowType type)
        {
            switch (type)
            {
                case ShowType.Bag:
                    return bagEquipList;
                case ShowType.Body:
                    return equipList;
                default:
                    return null;
            }
        }

        public ItemContainer GetFirstOneItem()
        {
            // Returns the first cell only when the grid has more than one child and that cell's
            // GoodsId is non-zero; otherwise it returns null.
            if (grid.transform.childCount > 1)
            {
                GameObject obj = grid.transform.GetChild(0).gameObject;
                ItemContainer item = obj.GetComponent<ItemContainer>();
                if (item.GoodsId != 0)
                {
                    return item;
                }
            }
            return null;
        }

        private void SetCurPos()
        {
            // Body gives 2, Bag gives 6 and Dragon gives 16. Constellation leaves the previous
            // CurPos unchanged.
            switch (curType)
            {
                case ShowType.Body:
                    CurPos = 2;
                    break;
                case ShowType.Bag:
                    CurPos = 6;
                    break;
                case ShowType.Constellation:
                    break;
                case ShowType.Dragon:
                    CurPos = 16;
                    break;
                default:
                    break;
            }
        }
    }
}
