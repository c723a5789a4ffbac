/*
 * Battle panel with two quick-use item slots. Show loads every item config of type 18, subtype 11,
 * restores the chosen ids from SkillMode's SelectItemList, and fills the slots. Slot clicks use
 * the item through GoodsControl when the shown bag count is above zero, and otherwise open the
 * picker. The picker lists only configured items that are in the bag, and lets the player equip or
 * remove them, up to two. After each change the slots refresh and the choice is saved to
 * PlayerPrefs. Goods updates refresh the slot counts.
 */
using System.CodeDom;
using System.Collections.Generic;
using System.Reflection.Emit;
using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using com.game.module.test;
using com.game.vo;
using UnityEngine;
using Com.Game.Module.Role;
using Object = System.Object;
using Com.Game.Module.Waiting;


namespace com.game.module.battle.view
{
    public class BattleUseItemView : SimpleView
    {
        private Button btn_show;

        private Button btn_item1;
        private Button btn_item2;
        private Button btn_clear;

        private UISprite itemIcon1;
        private UISprite itemIcon2;

        private UILabel itemNum1;
        private UILabel itemNum2;

        private GameObject SelectItemView;
        private GameObject itemjia1;
        private GameObject itemjia2;

        private UIScrollView scrollview;
        private UIGrid grid;

        private GameObject itemMode;

        private Dictionary<int, Button> btns = new Dictionary<int, Button>();
        private List<SysItemVo> data;
        /// <summary>
        /// Ordered choice: entry 0 feeds slot 1 and entry 1 feeds slot 2. The picker keeps it at
        /// two or fewer.
        /// </summary>
        private List<SysItemVo> SelectItem = new List<SysItemVo>();

        /// <summary>
        /// Bag ids from GetIdByGoodsId, set by UpdataBtnItem and passed to UseGoods.
        /// </summary>
        private uint itemId1 = 0;
        private uint itemId2 = 0;

        protected override void Init()
        {
            // The lambda reads SelectItemView only when clicked, so assigning the field on the
            // next line is in time.
            FindInChild<Button>("SelectItemView/mask").onClick = (o) => { SelectItemView.SetActive(false); };
            SelectItemView = FindChild("SelectItemView");
            btn_show = FindInChild<Button>("btn_Show");
            btn_show.onClick = OnShowSelectItemView;

            btn_item1 = FindInChild<Button>("btn_item1");
            btn_item1.onClick = (o) =>
            {
                // With nothing chosen, slot 1 opens the picker instead of using an item.
                if (SelectItem.Count == 0)
                {
                    OnShowSelectItemView(null);
                }
                else
                {
                    // The label holds the bag count written by UpdataBtnItem, so a count of 0
                    // shows the shortage message.
                    if (int.Parse(itemNum1.text) > 0)
                    {
                        Singleton<GoodsControl>.Instance.UseGoods(itemId1);
                        Singleton<WaitingView>.Instance.DelayOpenView(new Button[] {btn_item1});
                    }
                    else
                        MessageManager.Show("道具不足");
                }
            };

            itemIcon1 = btn_item1.FindInChild<UISprite>("item");
            itemIcon1.SetDimensions(45, 45);
            itemjia1 = btn_item1.FindChild("jia");
            itemNum1 = btn_item1.FindInChild<UILabel>("num");

            btn_item2 = FindInChild<Button>("btn_item2");
            btn_item2.onClick = (o) =>
            {
                // Slot 2 only uses an item when two are chosen; otherwise it opens the picker.
                if (SelectItem.Count==2)
                {
                    if (int.Parse(itemNum2.text) > 0)
                    {
                        Singleton<GoodsControl>.Instance.UseGoods(itemId2);
                        Singleton<WaitingView>.Instance.DelayOpenView(new Button[] {btn_item2});
                    }
                    else
                        MessageManager.Show("道具不足");
                }
                else
                {
                    OnShowSelectItemView(null);
                }
            };

            itemIcon2 = btn_item2.FindInChild<UISprite>("item");
            itemIcon2.SetDimensions(45, 45);
            itemjia2 = btn_item2.FindChild("jia");
            itemNum2 = btn_item2.FindInChild<UILabel>("num");

            btn_clear = FindInChild<Button>("SelectItemView/btn_clear");
            btn_clear.onClick = (o) =>
            {
                // Empties the choice, rebuilds the list without repositioning, blanks the slots,
                // and saves an empty string.
                SelectItem.Clear();
                updateSelectItemView(false);
                UpdataBtnItem();
                SeveSelectItem();
            };

            scrollview = FindInChild<UIScrollView>("SelectItemView/ScrollView");
            grid = FindInChild<UIGrid>("SelectItemView/ScrollView/Grid");
            // Each grid reposition also resets the scroll view's position.
            grid.onReposition += scrollview.ResetPosition;
            // Grid child "0" is the row template cloned for more rows; it also serves as row 0.
            itemMode = FindChild("SelectItemView/ScrollView/Grid/0");
            NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(itemMode, "item"));
        }

        public override void Show()
        {
            data = BaseDataMgr.instance.GetDataListByType<SysItemVo>()
                .FindAll(w => w.type == 18 && w.subtype == 11);
            InitSelectItemData();
            base.Show();
        }

        void InitSelectItemData()
        {
            SelectItem.Clear();
            string tempItemData = Singleton<SkillMode>.Instance.SelectItemList;
            // Each comma-separated part is parsed as a uint id; uint.Parse throws on any part that
            // is not a number.
            if (tempItemData!=string.Empty)
            {
                string[] tempstr = tempItemData.Split(',');
                for (int i = 0; i < tempstr.Length; i++)
                {
                    SelectItem.Add(BaseDataMgr.instance.GetDataById<SysItemVo>(  uint.Parse( tempstr[i]) ));
                }
            }
            UpdataBtnItem();
        }

        /// <summary>
        /// Shows one slot per chosen entry and the plus mark for each empty slot. Entries beyond
        /// the second are not shown.
        /// </summary>
        void UpdataBtnItem()
        {
            if (SelectItem.Count==0)
            {
                itemjia1.SetActive(true);
                itemIcon1.spriteName = string.Empty;
                itemNum1.text = string.Empty;
                itemjia2.SetActive(true);
                itemIcon2.spriteName = string.Empty;
                itemNum2.text = string.Empty;
            }
            else if (SelectItem.Count == 1)
            {
                itemjia1.SetActive(false);
                itemIcon1.SetItemIcon(SelectItem[0].icon);
                itemId1 = Singleton<GoodsMode>.Instance.GetIdByGoodsId((uint)SelectItem[0].id);
                itemNum1.text = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint) SelectItem[0].id).ToString();
                itemjia2.SetActive(true);
                itemIcon2.spriteName = string.Empty;
                itemNum2.text = string.Empty;
            }
            else
            {
                itemjia1.SetActive(false);
                itemIcon1.SetItemIcon(SelectItem[0].icon);
                itemId1 = Singleton<GoodsMode>.Instance.GetIdByGoodsId((uint) SelectItem[0].id);
                itemNum1.text = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)SelectItem[0].id).ToString();
                itemjia2.SetActive(false);
                itemIcon2.SetItemIcon(SelectItem[1].icon);
                itemId2 = Singleton<GoodsMode>.Instance.GetIdByGoodsId((uint)SelectItem[1].id);
                itemNum2.text = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)SelectItem[1].id).ToString();
            }
        }

        void updateSelectItemView(bool rePosition = true)
        {
            btns.Clear();
            // Only configured items with a nonzero bag count are listed.
            var list = data.FindAll(o => Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint) o.id) != 0);
            // Runs to the larger of the item count and the child count. For example, 3 items and 5
            // children fill rows 0 to 2 and hide rows 3 and 4.
            for (int i = 0; i < list.Count || i < grid.gameObject.transform.childCount; i++)
            {
                if (i < list.Count)
                {
                    var vo = list[i];
                    // Rows are found by name, so a row is reused if it exists and cloned from
                    // itemMode only when missing.
                    var go = grid.FindChild(i.ToString());
                    if (go == null)
                    {
                        go = grid.gameObject.AddChild(itemMode);
                        go.name = i.ToString();
                    }
                    go.SetActive(true);
                    var container = go.FindInChild<ItemContainer>("item");
                    container.initContainer();
                    container.setGoods((uint) vo.id);
                    container.updateGoodsSprite();
                    go.FindInChild<UILabel>("name").text = vo.name;
                    // Captured per row and changed by that row's clicks, so the label and the next
                    // click stay in step.
                    bool IsSelect = SelectItem.Exists((v) => v.id == vo.id);
                    
                    var btn = go.FindInChild<Button>("btn");
                    var labBtn = btn.FindInChild<UILabel>("lab");
                    labBtn.text = IsSelect ? "卸下" : "装备";
                    btn.onClick = (o) =>
                    {
                        if (IsSelect)
                        {
                            SelectItem.Remove(vo);
                            IsSelect = false;
                            labBtn.text = IsSelect ? "卸下" : "装备";
                        }
                        else
                        {
                            // With two already chosen, a new item replaces entry 0; for example,
                            // [A,B] plus C gives [C,B].
                            if (SelectItem.Count < 2)
                            {
                                SelectItem.Add(vo);
                            }
                            else
                            {
                                SelectItem[0] = vo;
                                // Rebuilds the rows so the replaced item's label goes back to
                                // equip.
                                updateSelectItemView(false);
                            }
                            IsSelect = true;
                            labBtn.text = IsSelect ? "卸下" : "装备";
                        }
                        UpdataBtnItem();
                        SeveSelectItem();
                    };
                }
                else
                {
                    grid.FindChild(i.ToString()).SetActive(false);
                }
            }
            if (rePosition)
            {
                grid.Reposition();
            }
        }

        /// <summary>
        /// Joins the ids with commas and no trailing comma; for example, ids 3001 and 3002 give
        /// "3001,3002".
        /// </summary>
        private void SeveSelectItem()
        {
            string tempstrs = string.Empty;
            for (int i = 0; i < SelectItem.Count; i++)
            {
                if (i == SelectItem.Count-1)
                {
                    tempstrs += SelectItem[i].id ;  
                }
                else
                {
                    tempstrs += SelectItem[i].id + ",";
                }
            }
            // The key is the player's id followed by "SelectItem", so each player keeps a separate
            // choice.
            PlayerPrefs.SetString(MeVo.instance.Id + "SelectItem", tempstrs);
            PlayerPrefs.Save();
        }

        protected override void OnRegiest()
        {
            Singleton<GoodsMode>.Instance.dataUpdated += OnDataUpdate;
        }

        protected override void OnRemove()
        {
            Singleton<GoodsMode>.Instance.dataUpdated -= OnDataUpdate;
        }

        void OnDataUpdate(object sender, int code)
        {
            // Only the goods-changed code from GoodsMode refreshes the slot counts.
            if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                UpdataBtnItem();
            }
        }

        void OnShowSelectItemView(GameObject go)
        {
            SelectItemView.SetActive(true);
            // Opening the picker rebuilds the list and repositions the grid.
            updateSelectItemView();
        }

        public void Update()
        {
        }
    }
}
