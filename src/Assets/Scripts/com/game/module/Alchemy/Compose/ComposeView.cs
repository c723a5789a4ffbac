/*
 * Lets the player pick up to three matching equipment pieces from a companion bag view into slots
 * and send them off to be composed. Clicking a bag item in OnClickItem puts it into the first
 * empty slot and records its instance id in selectIds. The first pick sets the cost and target
 * display and fills the other slots with pieces of the same goodsId, first from
 * SimpleBagView.EquipList and then from the filtered BagEquipList. Slot close buttons and the
 * clear helpers undo picks and reload the bag. On open the bag is shown with OnClickItem and
 * FilterEquip as callbacks and a default pick is made; after a compose update with code 1 the
 * selection is reset and a new pick is made half a second later.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.game.module.test;
using com.game.module.Alchemy.SimpleBag;
using com.game.manager;
using com.game.data;
using com.game.consts;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using com.game.Public.Message;
using com.game;
using com.game.module.Alchemy;
using com.game.vo;

namespace Assets.Scripts.com.game.module.Alchemy.Compose
{
    /// <summary>
    /// Composition panel shown at ViewLayer.NoneLayer; its state lives in selectIds and in the slot
    /// containers of items, and the two must stay in step because slot lookups compare container Id
    /// against selectIds.
    /// </summary>
    public class ComposeView : BaseView<ComposeView>
    {
        /// <summary>
        /// Instance ids (PGoods.id) of the chosen pieces in pick order; selectIds[0] is the anchor
        /// FilterEquip compares against, and Count drives both the tip text and the OnCompose
        /// branches.
        /// </summary>
        private List<uint> selectIds;
        /// <summary>
        /// The three source slots in fixed order; GetEmptyItem fills them front to back, so picks
        /// land in item1, then item2, then item3.
        /// </summary>
        private List<ItemContainer> items;
        private UISprite magicCrystalIcon;
        private ItemContainer consumeGold;
        private ItemContainer consumeItem;
        private UILabel goldNum;
        private UILabel itemNum;
        private UILabel magicCrystalNum;
        private UILabel tips;
        private Button btn;
        /// <summary>
        /// Slot for the composed result; it is only ever set by goods id through
        /// SetItemData(ItemContainer, uint).
        /// </summary>
        private ItemContainer target;
        /// <summary>
        /// When non-zero, OnCompose opens GoodsGuideToGetView with this id instead of composing;
        /// UpdateCost resets it to 0 on every call.
        /// </summary>
        private uint notEnoughId;
        /// <summary>
        /// Instance id of the piece to preselect on open; set by OpenView(uint), read by
        /// selectOpenId and reset to 0 in Clear.
        /// </summary>
        private uint openId;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        /// <summary>
        /// Binds child widgets by path; all four slot containers are added if missing and
        /// initialised here, and the three source slots start empty with their close buttons
        /// hidden.
        /// </summary>
        protected override void Init()
        {
            this.tips = FindInChild<UILabel>("tips");
            this.tips.text = string.Empty;
            this.magicCrystalNum = FindInChild<UILabel>("info/label");
            this.magicCrystalIcon = FindInChild<UISprite>("info/magicCrystal");
            // The crystal sprite comes from the CommonIcon atlas, using the icon field of the item
            // record with id 900004 as the sprite name.
            this.magicCrystalIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            string magicCrystalIconName = BaseDataMgr.instance.GetDataById<SysItemVo>(900004).icon.ToString();
            this.magicCrystalIcon.spriteName = magicCrystalIconName;

            var i1 = NGUITools.AddMissingComponent<ItemContainer>(FindChild("info/equipInfo/item1")).initContainer();
            var i2 = NGUITools.AddMissingComponent<ItemContainer>(FindChild("info/equipInfo/item2")).initContainer();
            var i3 = NGUITools.AddMissingComponent<ItemContainer>(FindChild("info/equipInfo/item3")).initContainer();
            target = NGUITools.AddMissingComponent<ItemContainer>(FindChild("info/equipInfo/targeItem")).initContainer();
            items = new List<ItemContainer>();
            selectIds = new List<uint>();
            items.Add(i1);
            items.Add(i2);
            items.Add(i3);
            // Passing null selects the PGoods overload, which clears the slot and hides its close
            // button.
            SetItemData(i1, null);
            SetItemData(i2, null);
            SetItemData(i3, null);

            consumeGold = NGUITools.AddMissingComponent<ItemContainer>(FindChild("info/consum/gold")).initContainer(); ;
            consumeItem = NGUITools.AddMissingComponent<ItemContainer>(FindChild("info/consum/item")).initContainer();
            goldNum = FindInChild<UILabel>("info/consum/gold/num");
            itemNum = FindInChild<UILabel>("info/consum/item/num");

            btn = FindInChild<Button>("info/btn");
            // Every press of the main button goes to OnCompose, which decides by selection count
            // what to do.
            btn.onClick = OnCompose;
        }

        /// <summary>
        /// Shows MeVo.instance.magicCrystal; called on open and whenever RoleMode reports a fortune
        /// update.
        /// </summary>
        private void UpdateNum()
        {
            this.magicCrystalNum.text = MeVo.instance.magicCrystal.ToString();
        }

        /// <summary>
        /// Subscribed in RegisterUpdateHandler; every code except RoleMode.UPDATE_FORTUNE is
        /// ignored.
        /// </summary>
        private void RoleModeDataUpdated(object sender, int code)
        {
            if (code == Singleton<RoleMode>.Instance.UPDATE_FORTUNE)
            {
                UpdateNum();
            }
        }
		/// <summary>
		/// Stores the piece to preselect before the base open so selectOpenId can find it; the
		/// default 0 means no preselection.
		/// </summary>
		public void OpenView(uint id = 0)
		{
			openId = id;
			base.OpenView();
		}
        /// <summary>
        /// Acts by selectIds.Count: 0 shows ComposeView_100, 1 shows ComposeView_200, 2 composes
        /// only if some slot passes the grade &lt; 4 and color &lt; 5 check, and 3 composes all
        /// slots unless notEnoughId is set. For example two picked pieces with grade 5 end at
        /// ComposeView_200 and no request is built.
        /// </summary>
        private void OnCompose(GameObject go)
        {
            if (selectIds.Count == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("ComposeView_100"));
            }
            else if (selectIds.Count < 2)
            {
                MessageManager.Show(LanguageManager.GetWord("ComposeView_200"));
            }
            else if (selectIds.Count < 3)
            {
                // Becomes true at the first filled slot whose equipment record has grade below 4
                // and color below 5; slots whose goods have no equipment record are skipped.
                bool isPurple = false;
                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i].GoodsInfo != null)
                    {
                        SysEquipVo vo = BaseDataMgr.instance.getEquipVo(items[i].GoodsInfo.goodsId);
                        if (vo != null && vo.grade < 4 && vo.color < 5)
                        {
                            isPurple = true;
                            break;
                        }
                    }
                }
                if (isPurple)
                {
                    // Only filled slots are added, so with two picks the list has two entries even
                    // though three slots exist.
                    List<PCustomDataType.PGoods> goodsList = new List<PCustomDataType.PGoods>();

                    foreach (var item in items)
                    {
                        if (item.GoodsInfo != null)
                        {
                            goodsList.Add(item.GoodsInfo);
                        }
                    }
                    // selectIndex is fixed at 0, so the else branch runs and RequestCompose
                    // receives newEquipIndex 1.
                    byte selectIndex = 0;
                    byte newEquipIndex = 1;
                    if (selectIndex > 1)
                    {
                        Singleton<ComposeSelect>.Instance.OpenView(goodsList);
                    }
                    else
                    {
                        RequestCompose(goodsList, newEquipIndex);
                    }
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("ComposeView_200"));
                }
            }
            else
            {
                // Here every slot's GoodsInfo is copied as is, without the null check used in the
                // two-piece branch.
                if (notEnoughId != 0)
                {
                    Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(notEnoughId);
                }
                else
                {
                    List<PCustomDataType.PGoods> goodsList = new List<PCustomDataType.PGoods>();
                    foreach (var item in items)
                    {
                        goodsList.Add(item.GoodsInfo);
                    }
                    byte selectIndex = 0;
                    byte newEquipIndex = 1;
                    if (selectIndex > 1)
                    {
                        Singleton<ComposeSelect>.Instance.OpenView(goodsList);
                    }
                    else
                    {
                        RequestCompose(goodsList, newEquipIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Turns each piece into a PKeyValue whose val is the instance id and whose key is 2 when
        /// RoleMode.getEquipById finds that id and 6 when it does not, collected in keylist in list
        /// order.
        /// </summary>
        private void RequestCompose(List<PCustomDataType.PGoods> list, byte selectIndex)
        {
            List<PCustomDataType.PKeyValue> keylist = new List<PCustomDataType.PKeyValue>();
            foreach (var item in list)
            {
                var m = new PCustomDataType.PKeyValue();
                m.key = (uint)(Singleton<RoleMode>.Instance.getEquipById(item.id) == null ? 6 : 2);
                m.val = item.id;
                keylist.Add(m);
            }
        }

        /// <summary>
        /// Goods-id overload, used for the target slot: 0 clears the container, any other id sets
        /// it and redraws the sprite.
        /// </summary>
        private void SetItemData(ItemContainer item, uint goodsId)
        {

            if (goodsId != 0)
            {

                item.setGoods(goodsId);
                item.updateGoodsSprite();

            }
            else
            {
                item.Clear();
            }
        }

        /// <summary>
        /// PGoods overload, used for source slots: it always clears first so no earlier goods or
        /// bind state remains, then either hides the close button for null or fills the slot and
        /// wires the close button.
        /// </summary>
        private void SetItemData(ItemContainer item, PCustomDataType.PGoods p)
        {
            item.Clear();
            if (p == null)
            {
                item.FindChild("btn_close").SetActive(false);
            }
            else
            {
                item.GoodsInfo = p;
                item.SetBind(p.bind);
                item.updateGoodsSprite();
                Button btn = item.FindInChild<Button>("btn_close");
                btn.SetActive(true);
                var pg = p;
                // Pressing close hands the piece back to SimpleBagView and then runs OnRemoveItem
                // with the button, whose parent is this slot.
                btn.onClick = (GameObject o) =>
                {
                    Singleton<SimpleBagView>.Instance.AddItem(pg);
                    OnRemoveItem(btn.gameObject);
                };
            }

        }

        /// <summary>
        /// Reached from a slot's close button: the slot container is the button's parent, its Id is
        /// dropped from selectIds, the slot is cleared, and the tip is recomputed with the same
        /// rules as at the end of OnClickItem.
        /// </summary>
        private void OnRemoveItem(GameObject go)
        {
            ItemContainer ic = go.transform.parent.GetComponent<ItemContainer>();
            ClearSelectItems(ic.Id);
            RemoveItem(ic);
            bool isPurple = false;
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].GoodsInfo != null)
                {
                    SysEquipVo vo = BaseDataMgr.instance.getEquipVo(items[i].GoodsInfo.goodsId);
                    if (vo != null && vo.grade < 4 && vo.color < 5)
                    {
                        isPurple = true;
                        break;
                    }
                }
            }
            // Tip by pick count: 1 gives ComposeView_500 and 2 gives ComposeView_600 when a slot
            // passed the grade and color check, otherwise both give ComposeView_900; 3 always
            // gives ComposeView_700 and 0 clears the text.
            switch (selectIds.Count)
            {
                case 1:
                    tips.text = isPurple ? LanguageManager.GetWord("ComposeView_500") : LanguageManager.GetWord("ComposeView_900");
                    break;
                case 2:
                    tips.text = isPurple ? LanguageManager.GetWord("ComposeView_600") : LanguageManager.GetWord("ComposeView_900"); ;
                    break;
                case 3:
                    tips.text = LanguageManager.GetWord("ComposeView_700");
                    break;
                default:
                    tips.text = string.Empty;
                    break;
            }
        }

        /// <summary>
        /// Returns the first filled slot whose container Id equals id, or null; empty slots are
        /// skipped even if their Id matches.
        /// </summary>
        private ItemContainer FindItemById(uint id)
        {
            foreach (var item in items)
            {
                if (item.GoodsInfo != null && item.Id == id)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// The close button is hidden before clearing so an empty slot offers nothing to remove.
        /// </summary>
        private void RemoveItem(ItemContainer item)
        {
            item.FindChild("btn_close").SetActive(false);
            item.Clear();
        }
        /// <summary>
        /// Bag filter: non-equipment goods are rejected, and while nothing is picked every piece is
        /// rejected. Once a piece is picked, a candidate passes only if its goodsId equals that of
        /// the slot holding selectIds[0] and its instance id is not yet picked; with piece 11 of
        /// goodsId 1001 picked, piece 12 of goodsId 1001 passes and piece 11 does not.
        /// </summary>
        private bool FilterEquip(PCustomDataType.PGoods p)
        {
            if (p != null && !GoodsConst.IsEquip(p.goodsId))
            {
                return false;
            }

            // 已经选择了装备的id列表
            if (selectIds.Count > 0)
            {
                // 第一个装备的id
                uint firstEquipId = selectIds[0];
                // 第一个装备的物品id
                ItemContainer item = FindItemById(firstEquipId);
                // 如果该装备的物品id与前面装备物品id相同而且没有被选中
                return p.goodsId == item.GoodsId && !selectIds.Contains(p.id);
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Toggle for a bag piece: a picked piece is taken out of its slot, otherwise it goes into
        /// the first empty slot if its goodsId matches the first filled slot, and the first pick
        /// also fills the other slots. Null input returns before anything changes.
        /// </summary>
        private void OnClickItem(PCustomDataType.PGoods pg)
        {
            if (pg == null)
            {
                return;
            }
            Singleton<SimpleBagView>.Instance.ReLoad(false);
            // Fetched up front; null means all three slots are full, which leads to
            // ComposeView_400 unless the piece is being unpicked.
            ItemContainer item = GetEmptyItem();

            // 选中物品的id是否存在选中物品列表中
            int index = selectIds.IndexOf(pg.id);
            if (index != -1)
            {
                // 在选中物品列表中则移除
                // 获得该物品容器
                ItemContainer removeIc = FindItemById(pg.id);
                RemoveItem(removeIc);
                ClearSelectItems(pg.id);
            }
            else if (item != null)
            {
                // 第一个装备的物品id
                uint firstEquipId = GetFirstEquipId();
                // GetFirstEquipId yields a goodsId, so a piece with goodsId 1002 against a first
                // slot holding 1001 shows ComposeView_300 and is not added.
                if (firstEquipId != 0 && pg.goodsId != firstEquipId)
                {
                    MessageManager.Show(LanguageManager.GetWord("ComposeView_300"));
                }
                else
                {
                    // 容器加物品
                    SetItemData(item, pg);
                    // 加入选中物品列表
                    selectIds.Add(pg.id);
                    // 背包中的米面移除物品
                    Singleton<SimpleBagView>.Instance.RemoveItem(pg, false);
                    Singleton<SimpleBagView>.Instance.ReLoad(false);

                    // 如果是第一个装备
                    if (selectIds.Count == 1)
                    {
						// 更新消耗物品
						UpdateCost(pg.goodsId);
						// 更新合成后得到的物品
						UpdateTarget(pg.goodsId);
                        // 如果家里有同款装备
                        List<PCustomDataType.PGoods> equipList = Singleton<SimpleBagView>.Instance.EquipList;
                        // Same-goodsId pieces from EquipList fill empty slots until GetEmptyItem
                        // returns null, so at most two are added after the first pick.
                        for (int i = 0; i < equipList.Count; ++i)
                        {
                            if (equipList[i].goodsId == pg.goodsId)
                            {
                                // 获取空格子
                                ItemContainer icEquip = GetEmptyItem();
                                // 如果获取到空格子
                                if (icEquip != null)
                                {
                                    // 装备放进空格子
                                    SetItemData(icEquip, equipList[i]);
                                    // 选中入队列
                                    selectIds.Add(equipList[i].id);
                                    // 装备从list中移除
                                    Singleton<SimpleBagView>.Instance.RemoveItem(equipList[i], false);
                                }
                            }
                        }
                        // 如果背包有同款装备
                        List<PCustomDataType.PGoods> BagEquipList = Singleton<SimpleBagView>.Instance.BagEquipList;
                        // FilterEquip now sees the first pick in selectIds, so only pieces with
                        // its goodsId that are not already picked remain.
                        BagEquipList = BagEquipList.FindAll(delegate(PCustomDataType.PGoods o) { return FilterEquip(o); });
                        for (int i = 0; i < BagEquipList.Count; ++i)
                        {
                            if (BagEquipList[i].goodsId == pg.goodsId)
                            {
                                // 获取空格子
                                ItemContainer icEquip = GetEmptyItem();
                                // 如果获取到空格子
                                if (icEquip != null)
                                {
                                    // 装备放进空格子
                                    SetItemData(icEquip, BagEquipList[i]);
                                    // 选中入队列
                                    selectIds.Add(BagEquipList[i].id);
                                    // 装备从list中移除
                                    Singleton<SimpleBagView>.Instance.RemoveItem(BagEquipList[i], false);
                                }
                            }
                        }
                        // One reload after both loops lets the bag reflect every piece taken by
                        // the automatic fill.
                        Singleton<SimpleBagView>.Instance.ReLoad(false);
                    }
                }
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("ComposeView_400"));
            }
            // Recomputed after every non-null click, including rejected ones, so the tip follows
            // the current slots.
            bool isPurple = false;
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].GoodsInfo != null)
                {
                    SysEquipVo vo = BaseDataMgr.instance.getEquipVo(items[i].GoodsInfo.goodsId);
                    if (vo != null && vo.grade < 4 && vo.color < 5)
                    {
                        isPurple = true;
                        break;
                    }
                }
            }
            switch (selectIds.Count)
            {
                case 1:
                    tips.text = isPurple ? LanguageManager.GetWord("ComposeView_500") : LanguageManager.GetWord("ComposeView_900");
                    break;
                case 2:
                    tips.text = isPurple ? LanguageManager.GetWord("ComposeView_600") : LanguageManager.GetWord("ComposeView_900"); ;
                    break;
                case 3:
                    tips.text = LanguageManager.GetWord("ComposeView_700");
                    break;
                default:
                    tips.text = string.Empty;
                    break;
            }
        }

        /// <summary>
        /// Reads the equipment record of the source goods, then sets the target slot from
        /// targetGoodsId, which is 0 here, so the target slot is cleared.
        /// </summary>
        private void UpdateTarget(uint sourceGoodsId)
        {
            SysEquipVo info = BaseDataMgr.instance.GetDataById<SysEquipVo>(sourceGoodsId);
			var targetGoodsId = 0;
            SetItemData(target, (uint)targetGoodsId);
        }

        /// <summary>
        /// 获取第一个装备
        /// </summary>
        private uint GetFirstEquipId()
        {

            foreach (var item in items)
            {
                if (item.GoodsId != 0)
                {
                    return item.GoodsId;
                }
            }
            return 0;
        }

        /// <summary>
        /// Resets notEnoughId on every call. Id 0 hides both cost containers; any other id shows
        /// them, blanks both count labels and redraws the gold sprite.
        /// </summary>
        public void UpdateCost(uint id = 0)
        {
            notEnoughId = 0;
            if (id == 0)
            {
                consumeGold.SetActive(false);
                consumeItem.SetActive(false);
                itemNum.text = goldNum.text = string.Empty;
            }
            else
            {
                consumeGold.SetActive(true);
                consumeItem.SetActive(true);
                itemNum.text = goldNum.text = string.Empty;
                SysEquipVo info = BaseDataMgr.instance.GetDataById<SysEquipVo>(id);
                consumeGold.updateGoodsSprite();
            }
        }

        /// <summary>
        /// First slot with GoodsId 0 in items order, or null when all three are taken.
        /// </summary>
        private ItemContainer GetEmptyItem()
        {
            foreach (var item in items)
            {
                if (item.GoodsId == 0)
                {
                    return item;
                }
            }
            return null;
        }


        /// <summary>
        /// Full reset: forgets every pick, empties all slots, reloads the bag, hides the cost and
        /// clears the target.
        /// </summary>
        private void ClearSelectItems()
        {
            selectIds.Clear();
            RemoveItems();
            Singleton<SimpleBagView>.Instance.ReLoad(false);
            UpdateCost(0);
            SetItemData(target, 0);
        }

        private void RemoveItems()
        {
            foreach (var item in items)
            {
                RemoveItem(item);
            }
        }

        /// <summary>
        /// Drops one pick; an unknown id does nothing, not even a bag reload. When the last pick
        /// goes, cost and target are reset too. The slot itself is not emptied here, so callers
        /// pair this with RemoveItem.
        /// </summary>
        private void ClearSelectItems(uint id)
        {
            int index = selectIds.IndexOf(id);
            if (index != -1)
            {
                selectIds.RemoveAt(index);
                if (selectIds.Count == 0)
                {
                    UpdateCost(0);
                    SetItemData(target, 0);
                }
                Singleton<SimpleBagView>.Instance.ReLoad(false);
            }
        }

        /// <summary>
        /// Compose-update handler that acts only on code 1: it resets the whole selection and
        /// schedules AutoSelect 0.5 seconds later, which reads PurpleEquipCountDic again at that
        /// time.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code != 1) return;
            ClearSelectItems();
            selectIds.Clear();
            Singleton<SimpleBagView>.Instance.ReLoad(false);
            UpdateCost(0);
            PCustomDataType.PGoods pg = Singleton<GoodsMode>.Instance.GetPGoodsById(Singleton<ComposeMode>.Instance.m_NewEquipID);
			vp_Timer.In(0.5f, AutoSelect);
		}

        /// <summary>
        /// Opens the bag 0.02 seconds later with OnClickItem as the click callback, FilterEquip as
        /// the filter and selectOpenId passed along; meanwhile the selection is reset, the crystal
        /// count refreshed and dic rebuilt before selectOpenId runs once right away.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            var tempShowType = SimpleBagView.ShowType.Bag;
			vp_Timer.In(0.02f,()=>
            {
                Singleton<SimpleBagView>.Instance.OpenView(gameObject.GetComponent<UIPanel>(), SimpleBagState.BAG_BODY_DRAGON, OnClickItem, FilterEquip, false, selectOpenId, null, null, null, tempShowType);
            });
            this.ClearSelectItems();
            this.SetItemData(target, 0);
            UpdateNum();
            // Keeps only the PurpleEquipCountDic entries whose count is at least 3, so {5001: 4,
            // 5002: 2} becomes {5001: 4}.
            dic = Singleton<SimpleBagView>.Instance.PurpleEquipCountDic.Where(i => i.Value >= 3).ToDictionary(j => j.Key, k => k.Value);
            selectOpenId();
        }

		/// <summary>
		/// Picks the piece for the first key of a freshly rebuilt dic, as selectOpenId does; with
		/// no entry of count 3 or more nothing is picked.
		/// </summary>
		void AutoSelect() {
            dic = Singleton<SimpleBagView>.Instance.PurpleEquipCountDic.Where(i => i.Value >= 3).ToDictionary(j => j.Key, k => k.Value);
			if (dic.Count > 0)
			{
				Singleton<SimpleBagView>.Instance.ReLoad(false);
				// FirstOrDefault takes the first entry in the dictionary's enumeration order.
				id = dic.FirstOrDefault().Key;
				OnClickItem(Singleton<SimpleBagView>.Instance.GetItem(id));
			}
		}
		/// <summary>
		/// Last key chosen by AutoSelect or selectOpenId.
		/// </summary>
		uint id;
		/// <summary>
		/// PurpleEquipCountDic filtered to counts of 3 or more; rebuilt on open and in AutoSelect,
		/// and read by selectOpenId.
		/// </summary>
		Dictionary<uint, int> dic;
        /// <summary>
        /// 打开物品容器时点击默认选中
        /// </summary>
        private void selectOpenId()
        {
			// Both steps can run: first a pick from dic, then, if openId is set, the piece with
			// that instance id is clicked, searched in EquipList before BagEquipList and stopping
			// at the first match.
			if (dic.Count>0)
			{
				Singleton<SimpleBagView>.Instance.ReLoad(false);
				id = dic.FirstOrDefault().Key;
				OnClickItem(Singleton<SimpleBagView>.Instance.GetItem(id));
			}
            if (openId != 0)
            {
                List<PCustomDataType.PGoods> equipList = Singleton<SimpleBagView>.Instance.EquipList;
                if (equipList != null && equipList.Count > 0)
                {
                    foreach (PCustomDataType.PGoods item in equipList)
                    {
                        if (item.id == openId)
                        {
                            this.OnClickItem(item);
                            return;
                        }
                    }
                }
                List<PCustomDataType.PGoods> BagEquipList = Singleton<SimpleBagView>.Instance.BagEquipList;
                if (BagEquipList != null && BagEquipList.Count > 0)
                {
                    foreach (PCustomDataType.PGoods item in BagEquipList)
                    {
                        if (item.id == openId)
                        {
                            this.OnClickItem(item);
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The compose and role subscriptions added here are removed one for one in
        /// CancelUpdateHandler, so the two must stay paired.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<ComposeMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<RoleMode>.Instance.dataUpdated += RoleModeDataUpdated;
        }
        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<ComposeMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<RoleMode>.Instance.dataUpdated -= RoleModeDataUpdated;
        }
        /// <summary>
        /// Closes the companion bag opened in HandleAfterOpenView.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            Singleton<SimpleBagView>.Instance.CloseView();
        }

        /// <summary>
        /// Resets openId so a later open without an id does not preselect the previous piece.
        /// </summary>
        public override void Clear()
        {
			openId = 0;
            base.Clear();
        }
    }
}
