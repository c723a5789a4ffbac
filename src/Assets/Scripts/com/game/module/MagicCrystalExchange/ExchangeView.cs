/*
 * Shows a left column of exchange categories taken from config and a right scrolling grid of the
 * exchange offers for the selected category, along with the player's magic crystal balance.
 * Selecting a category reads that category's cached offer list from MagicExchangeMode; if nothing
 * is cached, the grid is emptied and MagicExchangeControl requests the list, and the model's
 * UPDATE_EXCHANGE_INFO event refills the grid later. Pressing an offer's button sends an exchange
 * request, and the reply updates that one offer through UPDATE_EXCHANGE_ITEM. Both grids reuse
 * existing child rows, clone child "0" for any extra rows, and hide the rows left over. Closing
 * the view clears the model's cache, so the next time a category is selected its list is fetched
 * again.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.module.MagicCrystalExchange;
using com.game.data;
using com.game.manager;
using com.game.module.main;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace Assets.Scripts.com.game.module.MagicCrystalExchange
{
    class ExchangeView : BaseView<ExchangeView>
    {
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get
            {
                return 309;
            }
        }

        public override string url
        {
            get
            {
                return "UI/MagicCrystalExchange/ExchangeView.assetbundle";
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        private UILabel magicCrystalNum;

        private UIScrollView scrollView;
        private UIScrollBar scrollBar;
        /// <summary>
        /// Scroll offset in steps, derived from a goods id in OpenView and applied by
        /// ApplyScrollValue; CloseView resets it to 0.
        /// </summary>
        private float scrollValue = 0;
        private UIGrid grid;

        private UISprite magicCrystalIcon;

        /// <summary>
        /// Set only by OpenViewFromBag; tells HandleBeforeCloseView to bring the bag view back.
        /// </summary>
        private bool fromBag = false;

        /// <summary>
        /// Selected category id. UpdateLeft checks the toggle whose category equals it, and
        /// OnSelectType overwrites it with each newly checked category.
        /// </summary>
        private uint type = 1;
        /// <summary>
        /// Toggle of the third category row, captured once by UpdateLeft.
        /// </summary>
        public UIToggle equipTog;
        /// <summary>
        /// Component on the template row "0" of the right grid, set on each UpdateRight.
        /// </summary>
        public ExchangeItem item0;

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (go) =>
            {
                CloseView();
            };

            grid = FindInChild<UIGrid>("right/ScrollView/Grid");
            scrollView = FindInChild<UIScrollView>("right/ScrollView");
            scrollBar = FindInChild<UIScrollBar>("right/ScrollView");
            magicCrystalNum = FindInChild<UILabel>("right/label");

            magicCrystalIcon = FindInChild<UISprite>("right/magicCrystal");
            magicCrystalIcon.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");
            string icon = BaseDataMgr.instance.GetDataById<SysItemVo>(900004).icon.ToString();
            magicCrystalIcon.spriteName = icon;

            // UpdateLeft checks the toggle matching the type field, so type must already hold the
            // wanted category when this runs.
            UpdateLeft();
        }

        /// <summary>
        /// The type argument is overwritten with the first configured category's type, so the view
        /// always opens on that category. The bag view is hidden while this view is open, and
        /// fromBag is set afterwards so that closing restores the bag view.
        /// </summary>
        public void OpenViewFromBag(uint type = 3)
        {
            type = Singleton<MagicExchangeMode>.Instance.GetExchangeTypes()[0].type;
            OpenView(type);
            if (Singleton<Com.Game.Module.Role.GoodsView>.Instance.gameObject != null)
            {
                Singleton<GoodsView>.Instance.gameObject.SetActive(false);
            }
            fromBag = true;
        }

        /// <summary>
        /// A goodsId from 1 to 99999 sets scrollValue from its last decimal digit: a 0 digit gives
        /// 1, any other digit gives that digit minus 1. For example, goodsId 1234 gives 3, which
        /// ApplyScrollValue turns into a bar value of 0.435; goodsId 120 gives 1. Since the digit
        /// is at least 1 in the subtraction branch, the result never goes below 0.
        /// </summary>
        public void OpenView(uint type = 1, uint goodsId = 0)
        {
            this.type = type;
            if (goodsId != 0 && goodsId < 100000)
            {
                scrollValue = goodsId % 10 == 0 ? 1 : goodsId % 10 - 1;
            }

            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // Refreshes the balance label on every open, not just when RoleMode reports a fortune
            // change.
            UpdateNum();
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            // Restores the bag view hidden by OpenViewFromBag, refreshes its compose tips, and
            // reopens the money view; fromBag is cleared first so a later plain open does not
            // repeat this.
            if (fromBag)
            {
                fromBag = false;
                if (Singleton<Com.Game.Module.Role.GoodsView>.Instance.gameObject != null)
                {
                    Singleton<GoodsView>.Instance.gameObject.SetActive(true);
                    Singleton<GoodsView>.Instance.UpdateComposeTips();
                    Singleton<MoneyView>.Instance.OpenView();
                }
            }
            // Drops every cached category list, so after reopening OnSelectType finds null and
            // asks the server again.
            Singleton<MagicExchangeMode>.Instance.ClearCache();
        }

        /// <summary>
        /// RoleMode is subscribed so balance changes reach UpdateNum; CancelUpdateHandler removes
        /// exactly the same three handlers.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<MagicExchangeMode>.Instance.dataUpdated += DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
            Singleton<MagicExchangeMode>.Instance.dataUpdatedWithParam += DataUpdateWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MagicExchangeMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<MagicExchangeMode>.Instance.dataUpdatedWithParam -= DataUpdateWithParam;
        }

        private void DataUpdateWithParam(object sender, int code, object param)
        {
            if (code == MagicExchangeMode.UPDATE_EXCHANGE_ITEM)
            {
                PDailyExchange data = (PDailyExchange)param;
                UpdateItem(data);
            }
        }

        /// <summary>
        /// Rows are activated contiguously from index 0 by UpdateRight, so the scan stops at the
        /// first hidden row. Every active row whose offer id matches gets the new data.
        /// </summary>
        private void UpdateItem(PDailyExchange data)
        {
            GameObject grid = FindChild("right/ScrollView/Grid");
            for (int i = 0; i < grid.transform.childCount; i++)
            {
                GameObject go = grid.transform.GetChild(i).gameObject;
                if (!go.activeSelf)
                {
                    break;
                }
                ExchangeItem item = go.GetComponent<ExchangeItem>();
                if (item.vo.id == data.id)
                {
                    item.SetData(data);
                }
            }
        }

        /// <summary>
        /// Rebuilds the offer grid only for MagicExchangeMode's info event, and refreshes the
        /// balance only for RoleMode's fortune event; other codes are ignored.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<MagicExchangeMode>.Instance)
            {
                if (code == MagicExchangeMode.UPDATE_EXCHANGE_INFO)
                {
                    UpdateByType();
                }
            }
            else if (sender == Singleton<RoleMode>.Instance)
            {
                if (code == Singleton<RoleMode>.Instance.UPDATE_FORTUNE)
                {
                    UpdateNum();
                }
            }
        }

        private void UpdateNum()
        {
            magicCrystalNum.text = MeVo.instance.magicCrystal.ToString();
        }

        /// <summary>
        /// Builds one row per configured category. TypeItem is added to row "0" before any cloning,
        /// so that clones created by AddChild carry it too, and each row's toggle reports to
        /// OnSelectType. Rows beyond the list are hidden.
        /// </summary>
        private void UpdateLeft()
        {
            List<SysExchangeCrystalTypeVo> list = Singleton<MagicExchangeMode>.Instance.GetExchangeTypes();
            GameObject item = FindChild("left/grid/0");
            NGUITools.AddMissingComponent<TypeItem>(item);
            GameObject grid = FindChild("left/grid");
            int count = grid.transform.childCount;
            int i = 0;
            for (i = 0; i < list.Count; i++)
            {
                GameObject go;
                if (i < count)
                {
                    go = grid.transform.GetChild(i).gameObject;
                }
                else
                {
                    go = NGUITools.AddChild(grid, item);
                    go.name = i.ToString();
                }
                UIToggle toggle = NGUITools.FindInChild<UIToggle>(go);
                toggle.onStateChange = OnSelectType;
                go.SetActive(true);
                go.GetComponent<TypeItem>().SetData(list[i]);
                if (type == list[i].type)
                {
                    toggle.value = true;
                }
                // Captured only when still null, so later rebuilds keep the first toggle found at
                // index 2.
                if (i == 2 && equipTog == null)
                {
                    equipTog = toggle;
                }
            }
            for (; i < count; i++)
            {
                grid.transform.GetChild(i).gameObject.SetActive(false);
            }
            UIGrid uiGrid = FindInChild<UIGrid>("left/grid");
            UIScrollView uiScrollView = FindInChild<UIScrollView>("left");
            // ResetPosition runs after the grid lays out its rows, so the left scroll view is
            // fitted to the new layout.
            uiGrid.onReposition += uiScrollView.ResetPosition;
            uiGrid.Reposition();
            // ApplyScrollValue runs 0.3 seconds later and does nothing if the view has closed by
            // then.
            vp_Timer.In(0.3f, ApplyScrollValue);
        }

        /// <summary>
        /// Called for both checking and unchecking; only a checked state acts. UIToggle.current
        /// identifies which row changed. With no cached list, the grid is emptied and request1 is
        /// sent; the reply comes back through UPDATE_EXCHANGE_INFO to UpdateByType.
        /// </summary>
        public void OnSelectType(bool state)
        {
            if (state)
            {
                TypeItem item = UIToggle.current.gameObject.GetComponent<TypeItem>();
                type = item.vo.type;
                List<PDailyExchange> selectType = Singleton<MagicExchangeMode>.Instance.GetExchangeInfo(type);
                if (selectType == null)
                {
                    UpdateRight(null);
                    Singleton<MagicExchangeControl>.Instance.request1((ushort)type);
                }
                else
                {
                    UpdateRight(selectType);
                }
            }
        }

        /// <summary>
        /// Redraws the grid using the current type, whichever category the reply was for; if that
        /// category is still not cached, nothing changes.
        /// </summary>
        private void UpdateByType()
        {
            List<PDailyExchange> selectType = Singleton<MagicExchangeMode>.Instance.GetExchangeInfo(type);
            if (selectType != null)
            {
                UpdateRight(selectType);
            }
        }

        /// <summary>
        /// A null list hides every row. For category 3 the list is re-sorted in place by goodsId,
        /// which replaces the model's order (sold out last) and changes the cached list itself.
        /// Rows are reused or cloned from row "0", as in UpdateLeft.
        /// </summary>
        private void UpdateRight(List<PDailyExchange> list)
        {
            if (list != null && type == 3)
            {
                list.Sort(Sort);
            }
            GameObject item = FindChild("right/ScrollView/Grid/0");
            item0 = NGUITools.AddMissingComponent<ExchangeItem>(item);
            GameObject grid = FindChild("right/ScrollView/Grid");
            int count = grid.transform.childCount;
            int i = 0;
            int size = list == null ? 0 : list.Count;
            for (i = 0; i < size; i++)
            {
                GameObject go;
                if (i < count)
                {
                    go = grid.transform.GetChild(i).gameObject;
                }
                else
                {
                    go = NGUITools.AddChild(grid, item);
                    go.name = i.ToString();
                }
                go.SetActive(true);
                go.GetComponent<ExchangeItem>().SetData(list[i]);
            }
            for (; i < count; i++)
            {
                grid.transform.GetChild(i).gameObject.SetActive(false);
            }
            // Assigned rather than added, so only one ResetPosition handler is kept however often
            // the grid is rebuilt.
            this.grid.onReposition = scrollView.ResetPosition;
            this.grid.Reposition();
        }

        /// <summary>
        /// Orders rows by ascending goodsId; for example, goods 5 and 7 give a negative result, so
        /// 5 comes first.
        /// </summary>
        private int Sort(PDailyExchange p1, PDailyExchange p2)
        {
            return (int)(p1.goodsId - p2.goodsId);
        }

        public override void CloseView()
        {
            base.CloseView();
            // Reset after the base close so that a later open without a goodsId does not reuse the
            // old offset.
            scrollValue = 0;
        }
        void ApplyScrollValue()
        {
            if (IsOpened)
            {
                // Each step moves the bar by 0.145; for example, scrollValue 3 gives 0.435.
                scrollBar.value = scrollValue * 0.145f;
            }
        }
    }
}

/// <summary>
/// One category row in the left column, showing the category's icon and name.
/// </summary>
class TypeItem : MonoBehaviour
{
    public SysExchangeCrystalTypeVo vo;

    private UISprite icon;
    private UILabel label1;
    private UILabel label2;

    private bool isInited = false;

    private void Init()
    {
        if (isInited)
        {
            return;
        }
        isInited = true;
        icon = NGUITools.FindInChild<UISprite>(gameObject, "item/icon");
        label1 = NGUITools.FindInChild<UILabel>(gameObject, "select/label");
        label2 = NGUITools.FindInChild<UILabel>(gameObject, "bg/label");
        // The atlas is chosen from the icon of the vo present at the first UpdateView; later calls
        // only change the sprite name.
        icon.atlas = Singleton<Com.Game.Module.Manager.ItemManager>.Instance.GetAtlasFromeIconId(vo.icon);
    }

    private void UpdateView()
    {
        Init();
        icon.spriteName = vo.icon.ToString();
        string name = vo.name;
        // The "select" and "bg" labels both get the same name.
        label1.text = label2.text = name;
    }

    public void SetData(SysExchangeCrystalTypeVo vo)
    {
        this.vo = vo;
        UpdateView();
    }
}

/// <summary>
/// One offer row, with up to two cost slots, the target item, a status label and an exchange
/// button.
/// </summary>
class ExchangeItem : MonoBehaviour
{
    public PDailyExchange vo;
    private ItemContainer item1;
    private ItemContainer item2;
    private ItemContainer targetItem;
    public Button btn;

    private UILabel label;

    private bool isInited = false;

    private void Init()
    {
        if (isInited)
        {
            return;
        }
        isInited = true;
        item1 = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(gameObject, "item1")).initContainer();
        item2 = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(gameObject, "item2")).initContainer();
        targetItem = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(gameObject, "targetItem")).initContainer();

        btn = NGUITools.FindInChild<Button>(gameObject, "btn");
        label = NGUITools.FindInChild<UILabel>(gameObject, "label");
        btn.onClick = OnExchange;
    }

    private void OnExchange(GameObject go)
    {
        // Always exchanges a quantity of 1. The reply passes through MagicExchangeControl and
        // MagicExchangeMode back to ExchangeView.UpdateItem, which calls SetData on this row.
        Singleton<MagicExchangeControl>.Instance.request2(vo.id, 1);
    }

    private void UpdateView()
    {
        Init();
        // Offers of type 0 show no text and keep the button enabled. Other offers show either the
        // level requirement or their remaining count, in one of two wordings chosen by type 1
        // versus any other type. They are enabled only while the count is nonzero, whatever the
        // player's level.
        if (vo.type == 0)
        {
            label.text = string.Empty;
            btn.transform.localPosition = new Vector3(179.6f, -14.9f, 0);
            btn.isEnabled = true;
        }
        else
        {
            btn.transform.localPosition = new Vector3(179.6f, -14.9f, 0);
            if (MeVo.instance.Level < vo.lvlLimit)
            {
                label.text = LanguageManager.GetWord("ExchangeView_600") + vo.lvlLimit;
            }
            else
            {
                label.text = vo.type == 1 ? string.Format(LanguageManager.GetWord("ExchangeView_700"), vo.count) : string.Format(LanguageManager.GetWord("ExchangeView_800"), vo.count);
            }
            btn.isEnabled = (vo.count != 0);
        }
        // With two or more costs, the first two fill item1 and item2. With one, item1 is hidden
        // and the cost goes in item2. costList[0] is read in either case, so the list must hold at
        // least one entry.
        if (vo.costList.Count > 1)
        {
            item1.SetActive(true);
            UpdateItem(item1, vo.costList[0]);
            UpdateItem(item2, vo.costList[1]);
        }
        else
        {
            item1.SetActive(false);
            UpdateItem(item2, vo.costList[0]);
        }
        UpdateItem(targetItem, vo.goodsId, vo.num, vo.bind);
    }

    private void UpdateItem(ItemContainer item, PGoodsSimple goods)
    {
        UpdateItem(item, goods.id, goods.count);
    }

    /// <summary>
    /// Sets the count, goods and bind flag first, and refreshes the sprite last so it reflects all
    /// three.
    /// </summary>
    private void UpdateItem(ItemContainer item, uint goodsId, uint num, byte bind = 0)
    {
        item.setItemCount(num, true, false, false, 1);
        item.setGoods(goodsId, 0, true);
        item.SetBind(bind);
        item.updateGoodsSprite();
    }

    /// <summary>
    /// Init runs before vo is assigned; the extra Init call inside UpdateView returns at once
    /// because of isInited.
    /// </summary>
    public void SetData(PDailyExchange vo)
    {
        Init();
        this.vo = vo;
        UpdateView();
    }
}
