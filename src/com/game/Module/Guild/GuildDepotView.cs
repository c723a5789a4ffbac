/*
 * Shows the guild depot as a scrolling grid of cells, plus a detail panel for the selected item,
 * the player's devotion value and a batch-delete toggle for the president. Opening the view, and
 * each depot item update, rebuilds the grid from GuildMode.DepotItems, padded with empty cells up
 * to MaxDepotItemNum. The first 15 cells are added through ItemAsynCreater.Add and the rest
 * through AddAsyn. OnItemCreateComplete records each cell that holds an item in itemDic by item
 * id, and SetSelectItem looks the selected id up there to fill the detail panel. Other dataUpdated
 * codes refresh the devotion label or empty a deleted item's cell.
 */
using Assets.Scripts.com.game.module.Tips;
using Com.Game.Module.Manager;
using Com.Game.Module.Tips;
using Com.Game.Module.Waiting;
using com.game.module.test;
using com.game.utils;
using PCustomDataType;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.Guild
{
    /// <summary>
    /// 公会 -> 公会仓库
    /// </summary>
    public class GuildDepotView : BaseView<GuildDepotView>
    {
        private UILabel labName;                                    
        private UILabel labTip;                                 
        private UILabel labNum;     
        private UILabel labBaseValue;                                  
        private UILabel labHave;                                        
        private Button btnBid;                                          
        private Button btnBatchDel;                                     
        private UIWidgetContainer btnHelp;                              
        public ItemAsynCreater itemCreater;
        public GameObject itemTemplete;
        private UIScrollView scrollView;
        /// <summary>
        /// Id of the selected depot item; 0 means none. SetSelectItem ignores ids that are not in
        /// itemDic.
        /// </summary>
        private uint selectId = 0;
        private GameObject noneObj;
        /// <summary>
        /// Set by BatchDelOnClick and reset to false each time the view opens.
        /// </summary>
        public bool IsBatchMode = false;
        /// <summary>
        /// Maps item id to its cell. Only cells holding an item are added, so empty padding cells
        /// never appear here.
        /// </summary>
        public Dictionary<uint, GuildDepotItem> itemDic = new Dictionary<uint, GuildDepotItem>();
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override string url
        {
            get
            {
                return "UI/Guild/GuildDepotView.assetbundle";
            }
        }
        public override int panelID
        {
            get
            {
                return 132;
            }
        }


        protected override void Init()
        {
            // A new dictionary each time Init runs, so a rebuilt view starts without cells from
            // before.
            itemDic = new Dictionary<uint, GuildDepotItem>();
            labName = FindInChild<UILabel>("right/name");
            labTip = FindInChild<UILabel>("right/tip");
            labNum = FindInChild<UILabel>("right/bidnum");
            labBaseValue = FindInChild<UILabel>("right/baseprice/value");
            labHave = FindInChild<UILabel>("right/havemoney/value");
            // Both value icons use the GUILD_DEVOTION sprite from the CommonIcon atlas; the sprite
            // name is the enum's integer value.
            FindInChild<UISprite>("right/baseprice/icon").atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            FindInChild<UISprite>("right/baseprice/icon").spriteName = ((int)LanguageOtherItem.GUILD_DEVOTION).ToString();
            FindInChild<UISprite>("right/havemoney/icon").atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            FindInChild<UISprite>("right/havemoney/icon").spriteName = ((int)LanguageOtherItem.GUILD_DEVOTION).ToString();
            btnBid = FindInChild<Button>("right/btn_bid");
            btnBid.onClick = BidOnClick;
            btnBatchDel = FindInChild<Button>("right/btn_batch_del");
            btnBatchDel.onClick = BatchDelOnClick;
            btnHelp = FindInChild<UIWidgetContainer>("right/help");
            btnHelp.onClick = delegate(GameObject obj) {
                //显示tips
                Singleton<TextTipsView>.Instance.openView(LanguageManager.GetWord("GuildDepotView_BidHelp"), PopupRule.SYS, btnHelp.transform.position.x, btnHelp.transform.position.y);
            };
            FindInChild<Button>("mask").onClick = CloseOnClick;
            itemTemplete = FindChild("left/content/grid/item");
            // The template row is hidden and handed to ItemAsynCreater as its itemTemplete.
            itemTemplete.SetActive(false);
            GameObject listContent = FindChild("left/content/grid");
            itemCreater = listContent.AddMissingComponent<ItemAsynCreater>();
            itemCreater.parent = listContent;
            itemCreater.itemTemplete = itemTemplete;
            scrollView = FindInChild<UIScrollView>("left/content");
            // Every grid reposition resets the scroll view, so the list returns to its start as
            // cells are laid out.
            listContent.GetComponent<UIGrid>().onReposition = new UIGrid.OnReposition(scrollView.ResetPosition);

            noneObj = FindChild("none");
            noneObj.SetActive(false);

        }
        private void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        private void BidOnClick(GameObject go)
        {
            // Goes on only when the selected id maps to a cell that holds an item; the waiting
            // view then opens, tied to the bid button.
            if (itemDic.ContainsKey(selectId))
            {
                PGuildItem item = itemDic[selectId].pItem;
                if (item != null)//竞标
                {
                    Singleton<WaitingView>.Instance.DelayOpenView(btnBid);
                }
            }
        }

        //批量销毁
        private void BatchDelOnClick(GameObject go)
        {
            // The mode is read from the button's own label. When it shows the GuildDepotView_100
            // word, batch mode turns on; any other text turns it off.
            if (btnBatchDel.label.text == LanguageManager.GetWord("GuildDepotView_100"))
            {
                this.IsBatchMode = true;
                btnBatchDel.label.text = LanguageManager.GetWord("GuildDepotView_200");
            }
            else
            {
                this.IsBatchMode = false;
                btnBatchDel.label.text = LanguageManager.GetWord("GuildDepotView_300");
            }
            // Each cell in itemDic refreshes its delete tag after the toggle.
            foreach (var item in itemDic.Values)
            {
                item.ShowDelTag();
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated += UpdateDepotInfoHander;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateDepotInfoHander;
        }

        private void UpdateDepotInfoHander(object sender, int code)
        {
            // An item update rebuilds the whole grid; the auction update code is accepted but
            // changes nothing here.
            if (code == Singleton<GuildMode>.Instance.UPDATE_DEPOT_ITEM)//更新物品信息
            {
                ShowDepotItem();
            }
            else if (code == Singleton<GuildMode>.Instance.UPDATE_DEPOT_AUCTION)//更新竞标信息
            {

            }
            else if (code == Singleton<GuildMode>.Instance.UPDATE_DEVOTION)//更新功勋值
            {
                labHave.text = Singleton<GuildMode>.Instance.Devotion.ToString();
            }
            else if (code == Singleton<GuildMode>.Instance.UPDATE_DELETE_DEPOT_ITEM)
            {
                // DelDepotItemId names the deleted entry. Its cell is emptied through
                // SetInfo(null) and stays in the grid as a blank slot.
                GuildDepotItem it = itemDic[Singleton<GuildMode>.Instance.DelDepotItemId];
                if (it != null)
                {
                    it.SetInfo(null);
                }
                
            }
        }

        /// <summary>
        /// 页面刷新
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            IsBatchMode = false;
            // The batch-delete button shows only when CheckPresident passes.
            btnBatchDel.SetActive(Singleton<GuildMode>.Instance.CheckPresident());
            ShowDepotItem();
        }

        /// <summary>
        /// 显示公会仓库物品
        /// </summary>
        private void ShowDepotItem()
        {
            // The detail fields are blanked first, so they stay empty if no item ends up selected.
            labName.text = string.Empty;
            labTip.text = string.Empty;
            labNum.text = string.Empty;
            labBaseValue.text = "0";
            labHave.text = Singleton<GuildMode>.Instance.Devotion.ToString();

            List<PGuildItem> list = Singleton<GuildMode>.Instance.DepotItems;
            // A null list means depot data is not loaded yet, so the waiting view opens and no
            // cells are built.
            if (list == null)
            {
                Singleton<WaitingView>.Instance.OpenView();
                return;
            }
            int maxNum = Singleton<GuildMode>.Instance.MaxDepotItemNum();
            // The cells of an earlier fill (and any still queued) are dropped, so a refresh keys
            // each id once and the grid holds one fill.
            foreach (GameObject cell in itemCreater.itemList)
            {
                Object.Destroy(cell);
            }
            itemCreater.Clear();
            itemDic.Clear();
            // Example: with 4 items and a maxNum of 20, cells 0 to 3 hold items and 4 to 19 are
            // empty. Cells 0 to 14 go through Add and cells 15 to 19 through AddAsyn.
            for (int i = 0; i < maxNum; i++)
            {
                PGuildItem item = null;
                if (i < list.Count)
                {
                    item = list[i];
                }
                if (i < 15)
                {
                    itemCreater.Add<GuildDepotItem>(OnItemCreateComplete, item);
                }
                else
                {
                    itemCreater.AddAsyn<GuildDepotItem>(OnItemCreateComplete, item);
                }
            }

            // The first item becomes the default selection only while nothing is selected; an
            // earlier selectId carries over between rebuilds.
            if (selectId == 0 && list.Count > 0)
            {
                selectId = list[0].id;
            }
            SetSelectItem();
        }

        private void OnItemCreateComplete(GuildDepotItem item, object data)
        {
            PGuildItem guildItem = data as PGuildItem;
            item.SetInfo(guildItem);
            if (guildItem != null)
            {
                // Dictionary.Add throws on a repeated id, which is why ShowDepotItem clears
                // itemDic and the creator before refilling.
                itemDic.Add(guildItem.id, item);
                item.OnClickHandler = ShowSelectItem;
            }
            // Repositioning after each cell lays the grid out as cells arrive. Through
            // onReposition, it also resets the scroll view.
            itemCreater.Reposition();
        }

        private void ShowSelectItem(GuildDepotItem cell)
        {
            // Only cells that hold an item get this handler, so pItem is set here.
            selectId = cell.pItem.id;
            SetSelectItem();
        }

        private void SetSelectItem()
        {
            if (selectId == 0 || !itemDic.ContainsKey(selectId))
            {
                return;
            }
            PGuildItem info = itemDic[selectId].pItem;
            if (info == null)
            {
                return;
            }
            // Static item data for the goods id supplies the name, description, color and minimum
            // price.
            com.game.data.SysItemVo vo = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysItemVo>(info.goodsId);
            Debug.LogWarning("haha:" + vo.color);
            // vo.color is 1-based, so color 1 picks ColorStrings[0]. The name is wrapped in that
            // color markup, closed by [-].
            string colorStr = ColorUtils.ColorStrings[vo.color-1] + "{0}[-]";
            labName.text = string.Format(colorStr, vo.name);
            labTip.text = vo.desc;
            // auctionNum fills the placeholder of the GuildDepotView_400 word.
            labNum.text = string.Format(LanguageManager.GetWord("GuildDepotView_400"), info.auctionNum);
            labBaseValue.text = vo.min_price.ToString();
            // A positive auctionPrice disables the bid button and shows the GuildDepotView_500
            // word; otherwise the button is enabled and shows GuildDepotView_600.
            if (info.auctionPrice > 0)
            {
                btnBid.label.text = LanguageManager.GetWord("GuildDepotView_500");
                btnBid.isEnabled = false;
            }
            else
            {
                btnBid.label.text = LanguageManager.GetWord("GuildDepotView_600");
                btnBid.isEnabled = true;
            }
        }

        /// <summary>
        /// Opens the same help tip as the handler set in Init, positioned at the help button.
        /// </summary>
        void OnHelpClick(GameObject obj)
        {
            //显示tips
            Singleton<TextTipsView>.Instance.openView(LanguageManager.GetWord("GuildDepotView_BidHelp"), PopupRule.SYS, btnHelp.transform.position.x, btnHelp.transform.position.y);
            
        }
    }
}
