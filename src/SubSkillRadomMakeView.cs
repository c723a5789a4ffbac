/*
 * A crafting screen where the player picks up to two raw materials from the bag, sets how many of
 * each to use, and asks the server for a random product; the view keeps a running nutrition total
 * and a stamina cost. SubSkillRadomMakeView owns two material slots, a pooled list of
 * SubRandomItem entries for the raw materials, and a pooled list of SubSkillMadeItem entries for
 * products. Clicking an entry calls SelectItem, which places it in a slot. The add, reduce and max
 * buttons, slot clicks, and hold-to-reduce in Update all change slot counts. Each change goes back
 * through UpdateNutriAndPowerCost, which recomputes the totals and refreshes the product list.
 * InitShow must run before any of this, because every lookup reads the skill stored in
 * m_myJobSkillInfo.
 */
using Com.Game.Module.Role;
using com.game.Public.Message;
using com.game.vo;
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.cmd;
using com.game.data;
using com.game.manager;
using com.game.module.core;
using com.game.module.test;
using UnityEngine;
using Random = UnityEngine.Random;
using XLua;

   /// <summary>
   /// The crafting view for one sub-skill. Its state is the contents of the two slot containers,
   /// the remaining-count display of each material entry, and the derived nutrition total
   /// m_nutriNum. These are kept in step by hand: every place that changes a slot count also
   /// adjusts the matching entry's CurCount.
   /// </summary>
   [Hotfix]
    public class SubSkillRadomMakeView : SimpleView
    {

        /// <summary>
        /// The two material slots, filled by Init. Each loop over the slots and each index in
        /// Update depends on this array keeping exactly two entries, in the order m_item1 then
        /// m_item2.
        /// </summary>
        private ItemContainer[] m_itemContainers = new ItemContainer[2];

        public SubSkillItem m_myJobSkillInfo;//当前技能信息
        private UILabel m_level;//技能等级
        private UILabel m_name;//技能名称
        private UILabel m_exp;//经验值
        private UILabel m_costPower;//体力
        private UISlider m_expSlider;//经验值进度条
        private UISlider m_powerSlider;//体力进度条

        private ItemContainer m_item1;
        private ItemContainer m_item2;
        private ItemContainer m_item3;
        private ItemContainer m_itemResult;

        public SubRandomItem m_curSelectItem;
        private List<SubRandomItem> m_randomItems = new List<SubRandomItem>(); 

        private UILabel m_selectItemNum;
        private Button m_addBtn;
        private Button m_reduceBtn;
        private Button m_addMaxBtn;
        private UIScrollView m_scrollView_material;
        private UIScrollView m_scrollView;
        private UIGrid m_grid_material;
        private UIGrid m_grid;
        private GameObject m_prefab_material;
        private GameObject m_prefab;

        private UILabel m_nutriNumTxt;//营养值
        private UILabel m_myPower;
        private UILabel m_materilsTip;
        /// <summary>
        /// The summed nutrition of both slots, set only by UpdateNutriAndPowerCost. SelectItem,
        /// CheckNutriIsMax and GetMaxNum read it to enforce the per-level cap.
        /// </summary>
        public uint m_nutriNum;

        private List<SubSkillMadeItem> m_madeItems = new List<SubSkillMadeItem>();
        /// <summary>
        /// Toggled by OnShowAllClick. When false, InitMadeItems lists only products whose sub_lvl
        /// is at or below the current skill level.
        /// </summary>
        private bool m_isShowAllProducts = false;

        /// <summary>
        /// Finds and wires the UI. A click on a slot removes one unit of its material. Pressing a
        /// slot only raises a flag, and Update removes units while the press is held. The add,
        /// reduce and max buttons map to types 1, 2 and 3 of OnChangeNumBtnClick.
        /// </summary>
        protected override void Init()
        {
            base.Init();

            m_item1 = FindChild("right/cost/1").AddMissingComponent<ItemContainer>();
            m_itemContainers[0] = m_item1;
            m_item2 = FindChild("right/cost/2").AddMissingComponent<ItemContainer>();
            m_itemContainers[1] = m_item2;

            for (int i = 0; i < m_itemContainers.Length; i++)
            {
                // The loop variable is copied into a local so each click delegate captures its own
                // slot, not the last one.
                var item = m_itemContainers[i];
                item.GetComponent<Button>().onClick = delegate (GameObject o)
                {
                    OnChangeItemCount(item);
                };
                if (i == 0)
                    item.GetComponent<Button>().onPress = OnReduceItem_1;
                else
                    item.GetComponent<Button>().onPress = OnReduceItem_2;
            }

            m_level = this.FindInChild<UILabel>("left/title_left/level");
            m_name = this.FindInChild<UILabel>("left/title_left/name");
            m_exp = this.FindInChild<UILabel>("left/slider/value");
            m_expSlider = this.FindInChild<UISlider>("left/slider");

            m_addBtn = this.FindInChild<Button>("right/buttom/cost/btns/add");
            m_addMaxBtn = this.FindInChild<Button>("right/buttom/cost/btns/add_all");
            m_reduceBtn = this.FindInChild<Button>("right/buttom/cost/btns/reduce");
            m_addBtn.onClick = delegate (GameObject o)
            {
                OnChangeNumBtnClick(1);
            };
            m_reduceBtn.onClick = delegate (GameObject o)
            {
                OnChangeNumBtnClick(2);
            };
            m_addMaxBtn.onClick = delegate (GameObject o)
            {
                OnChangeNumBtnClick(3);
            };
            m_selectItemNum = this.FindInChild<UILabel>("right/buttom/cost/make_num_bg/make_num");
            m_scrollView = this.FindInChild<UIScrollView>("right/buttom/scrollview");
            m_grid_material = this.FindInChild<UIGrid>("right/buttom/scrollview/grid");
            m_grid = this.FindInChild<UIGrid>("left/scrollview/grid");
            // The template children are hidden so they never show as list rows; NGUITools.AddChild
            // clones them for the pooled entries.
            m_prefab = NGUITools.FindChild(m_grid.gameObject, "item");;
            m_prefab.SetActive(false);
            m_prefab_material = NGUITools.FindChild(m_grid_material.gameObject, "item");

            m_prefab_material.SetActive(false);

            m_nutriNumTxt = this.FindInChild<UILabel>("right/center/num");
            m_costPower = this.FindInChild<UILabel>("right/buttom/cost/slider/value1");
            m_myPower = this.FindInChild<UILabel>("right/buttom/cost/slider/value");
            m_powerSlider = this.FindInChild<UISlider>("right/buttom/cost/slider");

            m_materilsTip = this.FindInChild<UILabel>("right/center/materials");

            this.FindInChild<Button>("right/buttom/making_btn").onClick = (OnRandomMakeClick);
            this.FindInChild<Button>("left/show_all").onClick = (OnShowAllClick);
        }
        /// <summary>
        /// Puts both slots back to goods id 1 with a count of 0 and redraws their icons. This is
        /// the same reset applied elsewhere whenever a slot empties.
        /// </summary>
        void ResetMaterial()
        {
            m_item1.setGoods(1, 0, true);
            m_item1.setItemCount(0, true, false, false, 1);
            m_item1.updateGoodsSprite();
            m_item2.setGoods(1, 0, true);
            m_item2.setItemCount(0, true, false, false, 1);
            m_item2.updateGoodsSprite();
        }

        /// <summary>
        /// Hold-to-reduce flags for each slot, read by Update.
        /// </summary>
        bool m_item1Press = false;
        bool m_item2Press = false;

        /// <summary>
        /// Called on press and release of slot 1. A press only arms the flag when the slot holds at
        /// least one unit. Release always clears it, so the removal loop in Update stops as soon as
        /// the finger lifts.
        /// </summary>
        void OnReduceItem_1(GameObject go, bool state)
        {
            if (state)
            {
                var itemcontainer = go.GetComponent<ItemContainer>();
                if (itemcontainer.itemCount() >= 1)
                {
                    m_item1Press = true;
                }
            }
            else
            {
                if (m_item1Press)
                {
                    m_item1Press = false;
                }
            }
        }

        void OnReduceItem_2(GameObject go, bool state)
        {
            if (state)
            {
                var itemcontainer = go.GetComponent<ItemContainer>();
                if (itemcontainer.itemCount() >= 1)
                {
                    m_item2Press = true;
                }
            }
            else
            {
                if (m_item2Press)
                {
                    m_item2Press = false;
                }
            }
        }
        /// <summary>
        /// Removes one unit from a clicked slot and gives it back to the matching material entry by
        /// incrementing its CurCount. At zero, the slot is reset. For example, a slot with 3 drops
        /// to 2, and the entry's remaining count goes from 7 to 8. The lookup matches on ItemVo.id,
        /// so the entry for that material has to exist in m_randomItems.
        /// </summary>
        private void OnChangeItemCount(ItemContainer item)
        {
            if (item.GoodsId != 0)
            {
                if (item.itemCount() >= 1)
                {
                    uint count = item.itemCount() - 1;
                    item.setItemCount(count, true, false, false, 1);
                    if (count == 0)
                    {
                        m_randomItems.Find(g => g.m_itemVo.id == item.ItemVo.id).CurCount++;
                        item.setGoods(1, 0, true);
                        item.updateGoodsSprite();
                    }
                    else
                    {
                        m_randomItems.Find(g => g.m_itemVo.id == item.ItemVo.id).CurCount++;
                    }
                    m_selectItemNum.text = count.ToString();
                    UpdateNutriAndPowerCost();
                }
                else
                {
                    item.setGoods(1, 0, true);
                    item.updateGoodsSprite();
                }
            }
        }

        /// <summary>
        /// Flips the show-all flag, updates its check mark, and rebuilds the product list for the
        /// current skill type.
        /// </summary>
        private void OnShowAllClick(GameObject go)
        {
            m_isShowAllProducts = !m_isShowAllProducts;
            this.FindInChild<Button>("left/show_all").FindChild("yes").SetActive( m_isShowAllProducts ); 
            InitMadeItems(m_myJobSkillInfo.m_skillType);
        }

        /// <summary>
        /// Listens to RoleMode updates. Only code 1 from RoleMode refreshes stamina, and only once
        /// the view has been built, so the labels it writes exist.
        /// </summary>
        void updateDataHandler(object sender, int code)
        {
            if (sender == Singleton<RoleMode>.Instance && code == 1 && isBuild)
            {
                UpdateMeVigour();
            }
        }

        /// <summary>
        /// Shows current stamina against its full value. For example, 30 of 120 sets the slider to
        /// 0.25 and the label to "30/120".
        /// </summary>
        public void UpdateMeVigour()
        {
            m_powerSlider.value = MeVo.instance.vigour/(float) MeVo.instance.vigourFull;
            m_myPower.text = MeVo.instance.vigour + "/" + MeVo.instance.vigourFull;
        }


        /// <summary>
        /// 随机
        /// </summary>
        /// <param name="go"></param>
        private void OnRandomMakeClick(GameObject go)
        {
            // Collects a (goods id, count) pair for each slot that has both a goods id and a
            // nonzero count. Only when at least one pair exists does it check stamina and send the
            // request.
            List<PCustomDataType.PKeyValue> itemDict = new List<PCustomDataType.PKeyValue>();

            for (int i = 0; i < m_itemContainers.Length; i++)
            {
                if (m_itemContainers[i].GoodsId == 0 || 
                    m_itemContainers[i].itemCount() == 0)
                    continue;

                var item = new PCustomDataType.PKeyValue();
                item.key = m_itemContainers[i].GoodsId;
                item.val = m_itemContainers[i].itemCount();
                itemDict.Add(item);
            }

            if (itemDict.Count >0)
            {
                uint power;
                // The cost is read back from the label that UpdateNutriAndPowerCost wrote. If the
                // text does not parse, the stamina check is skipped and the request still goes
                // out.
                if (uint.TryParse(m_costPower.text, out power))
                {
                    if (MeVo.instance.vigour < power)
                    {
                        Singleton<GetVigorView>.Instance.OpenView();
                        ErrorCodeManager.ShowError("体力不足");
                        return;
                    }
                }

                // The skill type is sent as an unsigned number along with the material list; the
                // result arrives through SubJobSkillMakeControl.
                Singleton<SubJobSkillMakeControl>.Instance.RandomProduct((uint) m_myJobSkillInfo.m_skillType, itemDict);
            }
            else
            {
                ErrorCodeManager.ShowError("请放入材料");
            }
        }


        protected override void OnRegiest()
        {
            base.OnRegiest();
            // Subscribes once the view registers, so stamina changes made elsewhere refresh this
            // screen.
            Singleton<RoleMode>.Instance.dataUpdated += updateDataHandler;
        }

        /// <summary>
        /// Entry point when the view opens for a skill. Slots are cleared first, then the skill is
        /// stored, and only after that do the label, material, product and cost refreshes run,
        /// since they all read m_myJobSkillInfo.
        /// </summary>
        public void InitShow(SubSkillItem item)
        {
            ClearSelectedMaterials();

            this.Show();

            
            m_myJobSkillInfo = item;

            // The name array is indexed by skill type minus one, so skill type 1 reads index 0.
            m_name.text = m_myJobSkillInfo.GetLvlInfo().name[(uint)m_myJobSkillInfo.m_skillType-1];
            m_level.text = m_myJobSkillInfo.m_jobSkill.level.ToString();
            UpdateExpInfo(item);

            m_materilsTip.text = GetMaterialsTips(item.m_skillType);

            // InitMaterials calls SetData on each entry, which sets every remaining count back to
            // the full bag amount, matching the slots that were just cleared.
            InitMaterials(m_myJobSkillInfo.m_skillType);
            InitMadeItems(m_myJobSkillInfo.m_skillType);
            UpdateMeVigour();
            UpdateNutriAndPowerCost();

        }

        /// <summary>
        /// Shows progress toward the next level. The level cap is the number of SysSubjobLvl rows
        /// for this sub-skill type.
        /// </summary>
        private void UpdateExpInfo(SubSkillItem jobInfo)
        {
            var curLevel = jobInfo.GetLvlInfo().lvl;
            var subTpe = (uint)jobInfo.m_subSkillType;
            var maxLvl = (uint) BaseDataMgr.instance.GetDataListByType<SysSubjobLvl>()
                .FindAll(g => g.type == subTpe).Count;


          
            var curExp = jobInfo.m_jobSkill.exp;

            uint fullExp = 0;
            uint needExp = 0;

            // At level 1 the bar's full value is the next level's total exp. At other levels it is
            // the gap between the current and next thresholds. Progress is the distance of current
            // exp from the current level's threshold.
            if (jobInfo.GetLvlInfo().lvl == 1)
            {
                var nextLvlInfo = BaseDataMgr.instance.GetDataListByType<SysSubjobLvl>().Find(g => g.lvl == curLevel + 1 && g.type == subTpe);

                fullExp = nextLvlInfo.exp;
                needExp = (uint)Math.Abs((int)(curExp - jobInfo.GetLvlInfo().exp));
            }
            else
            {
                // At the last level there is no next row to read, so the bar is filled and the
                // method returns early.
                if (jobInfo.m_jobSkill.level == maxLvl)
                {
                    m_exp.text = "已达到最大等级";
                    m_expSlider.value = 1;

                    return;
                }
                // 计算还需要多少经验需要升级
                var nextLvlInfo = BaseDataMgr.instance.GetDataListByType<SysSubjobLvl>().Find(g => g.lvl == curLevel + 1 && g.type == subTpe);

                // Example: current threshold 200, next threshold 500, exp 260. That gives fullExp
                // 300 and needExp 60, so the label reads "60/300" and the slider 0.2.
                fullExp = nextLvlInfo.exp - jobInfo.GetLvlInfo().exp;
                needExp = (uint)Math.Abs((int)(curExp - jobInfo.GetLvlInfo().exp));
            }

            m_expSlider.value = needExp/ (float) fullExp;

            m_exp.text = needExp + "/" + fullExp;
        }

        /// <summary>
        /// Click handler for a material entry, bound through SubRandomItem.handlList. It checks, in
        /// order: the nutrition cap for one unit, a free or matching slot, the 20-unit slot limit,
        /// and stock in the bag. Only then does it place the material.
        /// </summary>
        public void SelectItem(SubRandomItem item)
        {
            // The cap comes from the level row matching both the sub-skill type and the current
            // level; its value field is the largest total nutrition allowed.
            var data = BaseDataMgr.instance.GetDataListByType<SysSubjobLvl>().Find(g => g.type == (uint)m_myJobSkillInfo.m_subSkillType && g.lvl == m_myJobSkillInfo.m_jobSkill.level);

            var nutriValue = uint.Parse(item.m_itemVo.value);

            // Example: cap 100, current total 90, item value 15. Since 105 is over 100, the click
            // is refused.
            if (m_nutriNum + nutriValue > data.value)
            {
                MessageManager.Show("已达到当前等级营养值上限", MessageManager.ShowType.FAST);
                return;
            }

            // A null slot means both slots hold some other material with units in them.
            var itemContainer = GetItemByType((uint)item.m_itemVo.id);

            if (itemContainer == null)
            {
                ErrorCodeManager.ShowError("请卸下道具");
                return;
            }
            if (itemContainer.itemCount() >= 20)
            {
                MessageManager.Show("已达到当前数量上限", MessageManager.ShowType.FAST);
                return;
            }


            // If this material already sits in the returned slot, the click just adds one unit
            // through the add-button path, which checks bag stock and the nutrition cap again.
            if (m_curSelectItem != null && itemContainer.GoodsId == item.m_itemVo.id)
            {
                m_curSelectItem = item;
                itemContainer.setGoods((uint)item.m_itemVo.id, 0, true);
                itemContainer.updateGoodsSprite();
                OnChangeNumBtnClick(1);
                return;
                
            }
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)item.m_itemVo.id) == 0)
            {
                ErrorCodeManager.ShowError("背包内物品不足，无法添加");
                return;
            }
            // 还原选中状态
            if (m_curSelectItem != null && itemContainer.GoodsId == m_curSelectItem.m_icon.GoodsId)
            {
                m_curSelectItem.ResetItem();
            }

            m_curSelectItem = item;

            itemContainer.setGoods((uint)item.m_itemVo.id, 0, true);
            itemContainer.setItemCount(1, true, false, false, 1);


            // The entry now shows one fewer than the bag holds, for the single unit just placed.
            m_curSelectItem.CurCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(itemContainer.GoodsId) - 1;
            ChangeSelectItemNum(itemContainer);
            itemContainer.updateGoodsSprite();
        }
        /// <summary>
        /// Last tick times of the hold-to-reduce loop for each slot. Setting them to -1 makes the
        /// first Update after reopening tick at once.
        /// </summary>
        float time = -1f;
        float time1 = -1f;
        protected override void OnRemove()
        {
            base.OnRemove();
            time = -1f;
            time1 = -1f;
        }

        /// <summary>
        /// Runs every frame. For each slot, at most once every 0.5 seconds, it removes one unit
        /// while that slot's press flag is set, and follows the same return-to-entry and
        /// reset-at-zero steps as a click. For example, holding a slot with 3 units removes one per
        /// tick: 2, 1, then 0 and a reset. The timers advance even when nothing is pressed, so the
        /// first removal comes within half a second of the press.
        /// </summary>
        public void Update()
        {
            if (Time.time - time >= 0.5f)
            {
                time = Time.time;
                if (m_item1Press && m_itemContainers[0].itemCount() >= 1)
                {
                    uint count = m_itemContainers[0].itemCount() - 1;
                    if (count == 0)
                    {
                        m_randomItems.Find(g => g.m_itemVo.id == m_itemContainers[0].ItemVo.id).CurCount++;
                        m_itemContainers[0].setGoods(1, 0, true);
                        m_itemContainers[0].setItemCount(0, true, false, false, 1);
                        m_itemContainers[0].updateGoodsSprite();
                    }
                    else
                    {
                        m_randomItems.Find(g => g.m_itemVo.id == m_itemContainers[0].ItemVo.id).CurCount++;
                        m_itemContainers[0].setItemCount(count, true, false, false, 1);
                    }
                    m_selectItemNum.text = count.ToString();
                    UpdateNutriAndPowerCost();

                }
            }
            if (Time.time - time1 >= 0.5f)
            {
                time1 = Time.time;
                if (m_item2Press && m_itemContainers[1].itemCount() >= 1)
                {
                    uint count = m_itemContainers[1].itemCount() - 1;
                    if (count == 0)
                    {
                        m_randomItems.Find(g => g.m_itemVo.id == m_itemContainers[1].ItemVo.id).CurCount++;
                        m_itemContainers[1].setGoods(1, 0, true);
                        m_itemContainers[1].setItemCount(0, true, false, false, 1);
                        m_itemContainers[1].updateGoodsSprite();

                    }
                    else
                    {
                        m_randomItems.Find(g => g.m_itemVo.id == m_itemContainers[1].ItemVo.id).CurCount++;
                        m_itemContainers[1].setItemCount(count, true, false, false, 1);
                    }
                    m_selectItemNum.text = count.ToString();
                    UpdateNutriAndPowerCost();
                }
            }
        }

        /// <summary>
        /// Resets every slot that has a goods id and shows 0 as the selected number. The entries'
        /// remaining counts are left alone, and InitShow refreshes them afterwards.
        /// </summary>
        private void ClearSelectedMaterials()
        {
            for (int i = 0; i < m_itemContainers.Length; i++)
            {
                if (m_itemContainers[i].GoodsId != 0)
                {
                    m_itemContainers[i].setGoods(1, 0, true);
                    m_itemContainers[i].setItemCount(0, true, false, false, 1);
                    m_itemContainers[i].updateGoodsSprite();

                }
            }

            m_selectItemNum.text = 0.ToString();
        }

        /// <summary>
        /// 获取没有放材料的位置
        /// </summary>
        /// <returns></returns>
        private ItemContainer GetItemByType(uint GoodsId)
        {
            // 选中中的物品
            if (m_curSelectItem != null)
            {
                // First choice, only when something is selected: a slot already holding this goods
                // id with units in it, so repeated picks stack in one slot.
                for (int i = 0; i < m_itemContainers.Length; i++)
                {
                    if (m_itemContainers[i].GoodsId == GoodsId && m_itemContainers[i].itemCount() != 0)
                    {
                        return m_itemContainers[i];
                    }
                }
            }

            // 没有放材料的位置优先
            for (int i = 0; i < m_itemContainers.Length; i++)
            {
                // Otherwise the first slot with a count of 0 is used, checking slot 1 before slot
                // 2.
                if (m_itemContainers[i].itemCount() == 0)
                {
                    return m_itemContainers[i];
                }
            }


            // 空位置已满返回空
            return null;
        }


        /// <summary>
        /// Fills the material list for a skill type and reuses pooled entries by index. New entries
        /// are cloned from the hidden template only when the pool is too short.
        /// </summary>
        private void InitMaterials(SubSkilType type)
        {
            // 根据当前技能类型初始化
            var itemList = GetMaterialType(type);

            for (int i = 0; i < itemList.Count; i++)
            {
                SubRandomItem item = null;

                if (m_randomItems.Count > i)
                {
                    item = m_randomItems[i];
                }
                else
                {
                    var childGo = NGUITools.AddChild(m_grid_material.gameObject, m_prefab_material);
                    item = new SubRandomItem(childGo);
                    m_randomItems.Add(item);
                }

                item.m_thisObj.SetActive(true);
                item.m_thisObj.transform.localScale = new Vector3(0.85f, 0.85f, 0);
                item.SetData(itemList[i]);


            }
            // Surplus pooled entries are hidden starting from the end. For example, with 5 pooled
            // and 3 needed, indices 4 and 3 are hidden.
            if (m_randomItems.Count > itemList.Count)
            {
                for (int i = 0; i < m_randomItems.Count - itemList.Count; i++)
                {
                    m_randomItems[m_randomItems.Count - i - 1].m_thisObj.SetActive(false);
                }
            }

        }

        /// <summary>
        /// Returns the same tip text for every skill type.
        /// </summary>
        private string GetMaterialsTips(SubSkilType m_skillType)
        {
            var tip = string.Empty;

            return tip = "放入两种原材料，可随机生产出已解锁的产物";
            
        }

        /// <summary>
        /// Selects raw materials from the item table by type 15 and a pair of subtypes for each
        /// skill. Any other skill type gets an empty list, which leaves every pooled entry hidden.
        /// </summary>
        private List<SysItemVo> GetMaterialType(SubSkilType type)
        {
            var allItems = BaseDataMgr.instance.GetDataListByType<SysItemVo>();

            switch (type)
            {
                case SubSkilType.Cook:
                    return allItems.FindAll(g => g.type == 15 && (g.subtype == 1 || g.subtype == 2)); // Raw Material
                case SubSkilType.Doctor:
                    return allItems.FindAll(g => g.type == 15 && (g.subtype == 5 || g.subtype == 6)); // Raw Material
                case SubSkilType.IronSmith:
                    return allItems.FindAll(g => g.type == 15 && (g.subtype == 9 || g.subtype == 10)); // Raw Material
                default:
                    return new List<SysItemVo>();
            }
        }

        /// <summary>
        /// Reports whether adding count units of a goods would pass the current level's nutrition
        /// cap. It also returns true when the total is already exactly at the cap. Example: cap
        /// 100, total 80, value 15. A count of 1 gives 95 and false; a count of 2 gives 110 and
        /// true.
        /// </summary>
        public bool CheckNutriIsMax(uint goodsId, uint count = 1)
        {
            var itemData = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);

            var data = BaseDataMgr.instance.GetDataListByType<SysSubjobLvl>().Find(g => g.type == (uint)m_myJobSkillInfo.m_subSkillType && g.lvl == m_myJobSkillInfo.m_jobSkill.level);

            if (m_nutriNum == data.value)
            {
                return true;
            }

            return uint.Parse(itemData.value) * count + m_nutriNum > data.value ;
        }

        /// <summary>
        /// 营养值检查
        /// </summary>
        private void OnChangeNumBtnClick(uint type)
        {
            // Handles the add (1), reduce (2) and max (3) buttons for the currently selected
            // material, in whichever slot GetItemByType returns for it.
            if (m_curSelectItem == null)
                return;

            var itemContainer = GetItemByType((uint) m_curSelectItem.m_itemVo.id);
            if (itemContainer == null)
                return;

            var count = itemContainer.itemCount();
            if (type == 1)
            {
                // Adding is limited by how many of the goods the bag holds, then by the nutrition
                // cap for one more unit.
                if (count + 1 > Singleton<GoodsMode>.Instance.getGoodsCountInBag(itemContainer.GoodsId))
                {
                    ErrorCodeManager.ShowError("背包内物品不足，无法添加");
                    return;
                }

                if (CheckNutriIsMax(itemContainer.GoodsId))
                {
                    MessageManager.Show("已达到当前等级营养值上限", MessageManager.ShowType.FAST);
                    return;
                }

                count = count + 1;
            }
            else if (type == 2)
            {
                // The buttons never take a slot below 1; clearing a slot fully is done by clicking
                // or holding the slot.
                if (count - 1 == 0)
                {
                    ErrorCodeManager.ShowError("数量已达最小值，无法减少");
                    return;
                }
                count = count - 1;
            }
            else if (type == 3)
            {
                var maxNumInBag =  Singleton<GoodsMode>.Instance.getGoodsCountInBag(itemContainer.GoodsId);
                if (count == maxNumInBag)
                {
                    ErrorCodeManager.ShowError("添加数量已达背包最大值，无法添加");
                    return;
                }
                // For max, the check is made against the whole bag count. If that would pass the
                // cap, GetMaxNum finds the largest count that fits. Otherwise the slot takes the
                // whole bag, up to 20.
                if (CheckNutriIsMax(itemContainer.GoodsId, maxNumInBag))
                {
                    count = GetMaxNum(itemContainer, maxNumInBag);
                }
                else
                {
                    count = maxNumInBag > 20 ? 20 : maxNumInBag;
                }
            }

            // Keeps the entry's remaining count equal to the bag amount minus what now sits in the
            // slot.
            m_curSelectItem.CurCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(itemContainer.GoodsId) - count;
            itemContainer.setItemCount(count , true, false ,false , 1);
            itemContainer.updateGoodsSprite();
            ChangeSelectItemNum(itemContainer);
        }

        /// <summary>
        /// Finds the largest slot count within the nutrition cap and the 20-unit limit. It adds
        /// units one at a time while the extra nutrition fits in the gap between cap and current
        /// total. The step index only runs while num plus the step stays below the bag count.
        /// Example: 2 in the slot, bag 10, value 15, cap 100, total 30. The gap is 70; steps 1 to 4
        /// fit (60), and step 5 (75) stops the loop, so the result is 6.
        /// </summary>
        private uint GetMaxNum(ItemContainer itemContainer, uint count)
        {
            var num = itemContainer.itemCount();
            uint bagCount = 0;
            if (num == 20)
            {
                return 20;
            }
            var itemData = BaseDataMgr.instance.GetDataById<SysItemVo>(itemContainer.GoodsId);
            var data = BaseDataMgr.instance.GetDataListByType<SysSubjobLvl>().Find(g => g.type == (uint)m_myJobSkillInfo.m_subSkillType && g.lvl == m_myJobSkillInfo.m_jobSkill.level);

            // The gap is taken as an absolute difference, so a total above the cap still gives a
            // positive number.
            var count1 = data.value >= m_nutriNum ? data.value - m_nutriNum : m_nutriNum - data.value;

            for (uint i = 1; i + num < count; i++)
            {
                if (i * uint.Parse(itemData.value) <= count1 && i + num <= 20)
                {
                    bagCount = i;
                }
                else
                {
                    break;
                }
            }

            return bagCount + num;
        }

        /// <summary>
        /// Recomputes nutrition and cost first, then shows the slot's count.
        /// </summary>
        private void ChangeSelectItemNum(ItemContainer item)
        {
            var count = item.itemCount();
            UpdateNutriAndPowerCost();
            m_selectItemNum.text = count.ToString();
        }

        /// <summary>
        /// Sums value times count for each slot whose goods id is found in the item table. Example:
        /// 3 units of value 10 plus 2 of value 5 gives 40. The total is stored, shown, turned into
        /// a stamina cost, and passed to the product list.
        /// </summary>
        void UpdateNutriAndPowerCost()
        {
            uint nutriNum = 0;
            for (int i = 0; i < m_itemContainers.Length; i++)
            {
                var itemVo =  BaseDataMgr.instance.GetDataListByType<SysItemVo>().Find(g => g.id == m_itemContainers[i].GoodsId);
                if (itemVo != null)
                {
                    nutriNum += uint.Parse(itemVo.value) * m_itemContainers[i].itemCount();
                    
                }
            }
            m_nutriNum = nutriNum;
            m_nutriNumTxt.text = nutriNum.ToString();
            m_costPower.text = GetPowerCost(nutriNum).ToString();

            UpdateRandomItems(nutriNum);
        }

        /// <summary>
        /// Takes SysSubjobRandom rows for this sub-skill whose value is at or below the nutrition
        /// and returns the vp of the last one in table order. No match costs 0. With rows at 0, 50
        /// and 100 in ascending order and nutrition 60, the row at 50 decides the cost.
        /// </summary>
        uint GetPowerCost(uint nutri)
        {
            var itemList = BaseDataMgr.instance.GetDataListByType<SysSubjobRandom>()
                .FindAll(g => g.value <= nutri && g.type == (uint) m_myJobSkillInfo.m_subSkillType);
            if (itemList.Count == 0)
            {
                return 0;
            }

            return itemList[itemList.Count - 1].vp  ;
        }

        /// <summary>
        /// Lets each visible product entry update its state against the new nutrition total.
        /// </summary>
        void UpdateRandomItems(uint nutri)
        {
            for (int i = 0; i < m_madeItems.Count; i++)
            {
                m_madeItems[i].CheckMadeState(nutri);
            }
        }

        /// <summary>
        /// Rebuilds the product list for a skill type, with the same pooled reuse and
        /// hide-from-the-end steps as InitMaterials. The two branches differ only in the filter:
        /// show-all takes every product of the type, and the other keeps only those with sub_lvl at
        /// or below the current level.
        /// </summary>
        private void InitMadeItems(SubSkilType type)
        {

            if (m_isShowAllProducts)
            {
                var itemList = BaseDataMgr.instance.GetDataListByType<SysSubjobGoods>()
                .FindAll(g => g.type == (uint)type);

                for (int i = 0; i < itemList.Count; i++)
                {
                    SubSkillMadeItem item = null;

                    if (m_madeItems.Count > i)
                    {
                        item = m_madeItems[i];
                    }
                    else
                    {
                        var childGo = NGUITools.AddChild(m_grid.gameObject, m_prefab);
                        item = new SubSkillMadeItem(childGo);
                        m_madeItems.Add(item);
                    }

                    item.m_thisObj.SetActive(true);
                    item.SetData(itemList[i]);


                }
                if (m_madeItems.Count > itemList.Count)
                {
                    for (int i = 0; i < m_madeItems.Count - itemList.Count; i++)
                    {
                        m_madeItems[m_madeItems.Count - i - 1].m_thisObj.SetActive(false);
                    }
                }
            }
            else
            {
                var itemList =
                    BaseDataMgr.instance.GetDataListByType<SysSubjobGoods>()
                        .FindAll(g => g.type == (uint) type && g.sub_lvl <= m_myJobSkillInfo.m_jobSkill.level);
                    

                for (int i = 0; i < itemList.Count; i++)
                {
                    SubSkillMadeItem item = null;

                    if (m_madeItems.Count > i)
                    {
                        item = m_madeItems[i];
                    }
                    else
                    {
                        var childGo = NGUITools.AddChild(m_grid.gameObject, m_prefab);
                        item = new SubSkillMadeItem(childGo);
                        m_madeItems.Add(item);
                    }

                    item.m_thisObj.SetActive(true);
                    item.SetData(itemList[i]);


                }
                if (m_madeItems.Count > itemList.Count)
                {
                    for (int i = 0; i < m_madeItems.Count - itemList.Count; i++)
                    {
                        m_madeItems[m_madeItems.Count - i - 1].m_thisObj.SetActive(false);
                    }
                }
            }
            // Repositions the grid once the set of active rows has changed, and resets
            // m_scrollView's position.
            m_grid.Reposition();
            m_grid.repositionNow = true;
            m_scrollView.ResetPosition();
        }

    }

    /// <summary>
    /// One raw-material entry in the list. It shows the icon, name and how many units remain in the
    /// bag after what sits in the slots. A click hands the entry to the crafting view's SelectItem,
    /// and an add button for finding more appears when nothing remains.
    /// </summary>
    [Hotfix]
    public class SubRandomItem
    {
        public GameObject m_thisObj;                    //Gameobject

        private UILabel m_name;                       //菜谱名字
        private UILabel m_level;
        private Button m_addNumBtn;
        private Button m_itemBtn;
        public ItemContainer m_icon;             //物品图标
        public GameObject m_selectObj;
        public GameObject m_levelObj;                  //等级需求

        public SysItemVo m_itemVo;

        /// <summary>
        /// Bound once in the constructor to SelectItem on the crafting view held by SubJobMakeView,
        /// so that view must exist before any entry is built.
        /// </summary>
        public ClickHandler handlList;

        private uint m_curCount;

        /// <summary>
        /// Setting the count also shows the add button at 0, hides it otherwise, and redraws the
        /// icon count. The view writes here after every slot change to keep the two in step.
        /// </summary>
        public uint CurCount
        {
            get { return m_curCount; }
            set
            {
                m_curCount = value;
                if (value == 0)
                {
                    m_addNumBtn.SetActive(true);
                }
                else
                {
                    m_addNumBtn.SetActive(false);
                }
                m_icon.setItemCount(CurCount , false, true, false, 1);
            }
        }

        /// <summary>
        /// Finds the child widgets of a cloned row, wires the add button to the item guide and the
        /// icon click to handlList, and hides the level requirement row.
        /// </summary>
        public SubRandomItem(GameObject obj)
        {
            m_thisObj = obj;

            m_name = NGUITools.FindInChild<UILabel>(m_thisObj, "bg_name/name");
            m_addNumBtn = NGUITools.FindInChild<Button>(m_thisObj, "add");
            m_addNumBtn.onClick = delegate(GameObject o)
            {
                GetItemWay();
            };
            
            m_level = NGUITools.FindInChild<UILabel>(m_thisObj, "lvl_need/lvl");
            m_levelObj = NGUITools.FindChild(m_thisObj, "lvl_need");
            m_levelObj.SetActive(false);

            handlList = Singleton<SubJobMakeView>.Instance.m_randomView.SelectItem;

            m_icon = NGUITools.FindChild(m_thisObj, "icon").AddMissingComponent<ItemContainer>().initContainer();
            m_itemBtn = m_icon.gameObject.GetComponent<Button>();
            m_itemBtn.onClick += delegate(GameObject o) { ItemClick(); };
        }
        /// <summary>
        /// Opens the guide for the goods this entry holds; it relies on SetData having set
        /// m_itemVo.
        /// </summary>
        void GetItemWay()
        {
            Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint) m_itemVo.id);
        }
        /// <summary>
        /// 还原
        /// </summary>
        public void ResetItem()
        {
            // Shows the full bag amount again, for when this material leaves its slot.
            CurCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)m_itemVo.id);
        }

        /// <summary>
        /// Binds the entry to an item row. The remaining count starts at the full bag amount, since
        /// nothing of it sits in a slot yet.
        /// </summary>
        public void SetData(SysItemVo itemVo)
        {
            m_icon.setGoods((uint)itemVo.id, 0, true);
            CurCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)itemVo.id);

            if (CurCount == 0)
            {
                m_addNumBtn.SetActive(true);
            }
            else
            {
                m_addNumBtn.SetActive(false);
            }

            m_icon.setItemCount(CurCount, true, false, false, 1);
            m_icon.updateGoodsSprite();
            m_name.text = itemVo.name;
            m_itemVo = itemVo;
        }


        /// <summary>
        /// Passes this entry to the bound handler.
        /// </summary>
        void ItemClick()
        {
               handlList.Invoke(this);                
        }

        /// <summary>
        /// Signature of the click callback; SelectItem in the crafting view matches it.
        /// </summary>
        public delegate void ClickHandler(SubRandomItem equipInfo);
    }
