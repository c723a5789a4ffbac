/*
 * Drives the auction sell panel: a grid of bag goods the player may list, and a pooled list of the
 * player's current stall entries. Opening the view asks for stall info, fills the bag grid and
 * starts a repeating timer that refreshes each stall entry's remaining time; closing closes any
 * open tip windows and cancels that timer. Model events from AuctionMode and RoleMode pass through
 * DataUpdated to rebuild the stall or the bag grid. Clicking a bag slot stores its ids and goods
 * record in three selection fields, which onSell reads to open the listing dialog.
 */
using System;
using System.Collections.Generic;
using com.game.Public.Message;
using com.game.consts;
using com.game.module.test;
using Assets.Scripts.com.game.module.Auction;
using Com.Game.Module.Role;
using com.game.module.SystemData;
using Com.Game.Module.Tips;
using UnityEngine;
using com.game.utils;
using Assets.Scripts.com.game.module.Tips;

namespace Assets.Scripts.com.game.module.Auction
{
    /// <summary>
    /// Init wires the buttons and slot containers before the open and close hooks run.
    /// </summary>
    internal class SubSellView : BaseView<SubSellView>
    {
        public override bool IsLazyUI
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        private UILabel labelCount;
        private UIGrid gridEquip;
        private const byte ITEM_COUNT_MAX = 8;
        /// <summary>
        /// Pool of stall entry views, grown in updateMyStall and never shrunk; entry i shows
        /// list[i], and surplus entries are hidden rather than destroyed.
        /// </summary>
        private List<AuctionItemView> listItemStall = new List<AuctionItemView>();
        private GameObject goNoItem;
        private Button psw;
        private Button btnSell;
        /// <summary>
        /// Selection state shared by the slot click handlers, onSell and updateMyGoods; a goods id
        /// of 0 means nothing is selected, and the three fields are always set or cleared together.
        /// </summary>
        private uint selectedGoodsIdInBag;
        private uint selectedIdInBag;
        private PCustomDataType.PGoods pgoods;
        private UIGrid itemsStall;
        /// <summary>
        /// Stall records on display; replaced as a whole by updateMyStall and trimmed one record at
        /// a time by UpdateAuctionItemlist.
        /// </summary>
        private List<PCustomDataType.PAuctionHouse> list = new List<PCustomDataType.PAuctionHouse>();

        protected override void Init()
        {
            labelCount = FindInChild<UILabel>("count");
            gridEquip = FindInChild<UIGrid>("itemsMy/grid");
            goNoItem = FindChild("noItem");
            FindInChild<Button>("btnRecord").onClick = (go =>
            {
                Singleton<AuctionRecordView>.Instance.OpenView();
            });
            btnSell = FindInChild<Button>("btnSell");
            btnSell.onClick = onSell;
            psw = FindInChild<Button>("psw");
            psw.onClick = setPsw;
            // Each slot already under the grid gets an ItemContainer set up here, so updateMyGoods
            // finds one in every child it reuses.
            int goChildNum = gridEquip.transform.childCount;
            for (int i = 0; i < goChildNum; i++)
            {
                GameObject go = NGUITools.FindChild(gridEquip.gameObject, i.ToString());
                ItemContainer itemContainer = go.AddMissingComponent<ItemContainer>();
                itemContainer.initContainer();
            }
            listItemStall.Clear();
            itemsStall = FindInChild<UIGrid>("scrollView/itemsStall");
        }

        void setPsw(GameObject go)
        {
            // The request completes through the callback, which reads the reported flag to choose
            // between the change dialog and the first-time setting dialog.
            Singleton<AuctionControl>.Instance.requestPswInfo(requestPswInfoCallBack);
        }

        void requestPswInfoCallBack()
        {
            bool isSetPsw = Singleton<AuctionMode>.Instance.isSetPsw;
            if (isSetPsw)
            {
                Singleton<AuctionPswChange>.Instance.OpenView();
            }
            else
            {
                Singleton<AuctionPasswordSetting>.Instance.OpenView();
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<AuctionMode>.Instance.dataUpdated += DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<AuctionMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<AuctionControl>.Instance.GetStallInfo();
            updateMyGoods();
            // Runs subSellTimeChange every second with a repeat count large enough to keep it
            // going until HandleBeforeCloseView cancels it by the method's name, so that string
            // must match the method name.
            vp_Timer.In(1, subSellTimeChange, 1000000000, null);
        }

        protected override void HandleBeforeCloseView()
        {
            // A long press on a bag slot may have left a tip open, so both tip views are closed
            // along with the timer.
            Singleton<EquiptTipsView>.Instance.CloseView();
            Singleton<GoodsTipsView>.Instance.CloseView();
            vp_Timer.CancelAll("subSellTimeChange");
        }

        void subSellTimeChange()
        {
            foreach (var item in listItemStall)
            {
                item.UpdateLeftTime();
            }
        }

        public override void DataUpdated(object sender, int code)
        {
            // From AuctionMode, code 1 rebuilds only the stall, and code 3 asks AuctionControl for
            // stall info again and rebuilds the bag grid; other codes are ignored.
            if (sender == Singleton<AuctionMode>.Instance)
            {
                if (code == 1)
                {
                    updateMyStall();
                }
                else if (code == 3)
                {
                    Singleton<AuctionControl>.Instance.GetStallInfo();
                    updateMyGoods();
                }
            }
            else if (sender == Singleton<RoleMode>.Instance)
            {
                if (code == Singleton<RoleMode>.Instance.UPDATE_EQUIP)
                {
                    updateMyGoods();
                }
            }
        }

        /// <summary>
        /// Removes one stall record without rebuilding the pool: the record with the matching id is
        /// dropped from list, the count label and empty hint are refreshed, and the entry at index
        /// is hidden. index must be a valid pool position, because listItemStall[index] is read
        /// first. If no record has the id, list is unchanged but the entry is still hidden.
        /// </summary>
        public void UpdateAuctionItemlist(uint id, int index)
        {
            if (listItemStall[index] == null)
            {
                return;
            }
            PCustomDataType.PAuctionHouse pAuctionHouse = list.Find(o => { return o.id == id; });
            if (pAuctionHouse != null)
            {
                list.Remove(pAuctionHouse);
            }
            if (list.Count == 0)
            {
                goNoItem.SetActive(true);
            }
            else
            {
                goNoItem.SetActive(false);
            }
            labelCount.text = string.Format(LanguageManager.GetWord("SubSellView_100"), list.Count);
            listItemStall[index].gameObject.SetActive(false);
            itemsStall.Reposition();
        }

        void updateMyStall()
        {
            list = Singleton<AuctionMode>.Instance.listMyStall;
            int num = list.Count;
            // Fits the pool to the records: with 3 pooled entries and 5 records, entries 3 and 4
            // are created under itemsStall and added; with 5 pooled and 3 records, the second loop
            // hides entries 3 and 4 and removes their click handlers.
            for (int i = listItemStall.Count; i < num; i++)
            {
                GameObject newItem = NGUITools.AddMissingChild(itemsStall.gameObject, i);
                AuctionItemView auctionItemView = newItem.AddMissingComponent<AuctionItemView>();
                auctionItemView.initItem(AuctionMode.ItemType.stand, i);
                listItemStall.Add(auctionItemView);
                newItem.GetComponent<UIWidgetContainer>().onClick = onStall;
            }
            for (int i = num; i < listItemStall.Count; i++)
            {
                listItemStall[i].gameObject.SetActive(false);
                listItemStall[i].gameObject.GetComponent<UIWidgetContainer>().onClick = null;

            }
            int count = list.Count;

            labelCount.text = string.Format(LanguageManager.GetWord("SubSellView_100"), count);
            if (count == 0)
            {
                goNoItem.SetActive(true);

            }
            else
            {
                goNoItem.SetActive(false);
            }

            // Entries are bound to records in order and shown, and a record with status 3 gets a
            // grey icon.
            for (int i = 0; i < count; i++)
            {
                listItemStall[i].Data = list[i];
                listItemStall[i].gameObject.SetActive(true);
                listItemStall[i].setIconGray(list[i].status == 3);
            }
            itemsStall.Reposition();
        }

        void onSell(GameObject go)
        {
            // A goods id of 0 means no slot is selected, so only a message is shown.
            if (selectedGoodsIdInBag != 0)
            {
                // A positive difference between canAuction and the server time opens the listing
                // dialog with the stored selection; otherwise a message is shown and the bag grid
                // is rebuilt from current bag data.
                if (pgoods.canAuction - ServerTime.Instance.Timestamp > 0)
                {
                    Singleton<AuctionSellTipsView>.Instance.Open(selectedGoodsIdInBag, selectedIdInBag, pgoods, AuctionMode.Opr.On);
                }
                else
                {
                    MessageManager.Show("选择上架的物品已过有效期", MessageManager.ShowType.NORMAL);
                    updateMyGoods();
                }
            }
            else
            {
                MessageManager.Show("请先选择物品", MessageManager.ShowType.NORMAL);
            }

        }

        void onStall(GameObject go)
        {
        }

        /// <summary>
        /// Id of the pending long-press timer; one field serves every bag slot, and 0 means none is
        /// pending.
        /// </summary>
        private int VpTimeId;
        void updateMyGoods()
        {
            byte goChildNum = 15;
            int childCount = gridEquip.transform.childCount;
            List<PCustomDataType.PGoods> list = Singleton<AuctionMode>.Instance.GetEquipsSellFromBag();
            int count = list.Count;
            // The grid keeps at least 15 slots: with 8 children and 3 goods, i runs 0..14, slots
            // 0-2 get goods and slots 3-14 are obtained through AddMissingChild and cleared. With
            // 18 children and 2 goods, i runs to 17 and slots 15-17 are hidden. With 20 goods,
            // slots 0..19 all receive goods.
            for (int i = 0; i < Math.Max(Math.Max(childCount, count), goChildNum); i++)
            {
                if (i + 1 > count && i + 1 <= goChildNum)
                {
                    ItemContainer itemContainer = NGUITools.FindInChild<ItemContainer>(NGUITools.AddMissingChild(gridEquip.gameObject, i).gameObject, null).initContainer();
                    setInfo(itemContainer, null);
                }
                else if (i + 1 > count && i + 1 > goChildNum)
                {
                    GameObject go = NGUITools.FindChild(gridEquip.gameObject, i.ToString());
                    go.SetActive(false);
                }
                else
                {
                    ItemContainer ItemContainer = NGUITools.FindInChild<ItemContainer>(NGUITools.AddMissingChild(gridEquip.gameObject, i).gameObject, null);

                    ItemContainer itemContainer = ItemContainer.initContainer();
                    setInfo(itemContainer, list[i]);
                }
            }

            // With no goods the selection is cleared here; with goods, setInfo on slot "0" sets it
            // instead.
            if (list.Count == 0)
            {
                selectedGoodsIdInBag = 0;
                selectedIdInBag = 0;
                pgoods = null;
            }
            gridEquip.Reposition();
        }

        void setInfo(ItemContainer itemContainer, PCustomDataType.PGoods pGoods)
        {
            itemContainer.transform.localScale = Vector3.one * 1.1f;
            var maskgo = NGUITools.FindChild(itemContainer.gameObject, "mask");
            // An empty slot is cleared, has its mask hidden, and clears the selection when
            // clicked.
            if (pGoods == null)
            {
                itemContainer.Clear();
                itemContainer.onClick = (o =>
                {
                    selectedGoodsIdInBag = 0;
                    selectedIdInBag = 0;
                    pgoods = null;
                });
                maskgo.SetActive(false);
            }
            else
            {
                itemContainer.gameObject.SetActive(true);
                // Only the slot named "0" selects itself: it ticks its toggle and stores its goods
                // as the selection, so each rebuild with goods leaves the first goods selected.
                if (itemContainer.gameObject.name == "0")
                {
                    NGUITools.FindInChild<UIToggle>(itemContainer.gameObject, null).value = true;
                    selectedGoodsIdInBag = pGoods.goodsId;
                    selectedIdInBag = pGoods.id;
                    pgoods = pGoods;
                }
                itemContainer.setGoods(pGoods.goodsId, pGoods.id, true);
                itemContainer.GoodsInfo = pGoods;
                itemContainer.SetBind(pGoods.bind);
                itemContainer.updateGoodsSprite();
                // A press starts a 0.5-second timer that shows the equipment tip or the goods tip,
                // closing the other first; releasing cancels a pending timer and closes both tips
                // either way.
                itemContainer.onPress = ((obja, isPress) =>
                {
                    if (isPress)
                    {

                        VpTimeId = vp_Timer.In(0.5f, () =>
                        {
                            if (GoodsConst.IsEquip(pGoods.goodsId))
                            {
                                Singleton<GoodsTipsView>.Instance.CloseView();
                                Singleton<EquiptTipsView>.Instance.OpenViewByVo(pGoods, EquiptTipsState.FuncBtns, PopupRule.PopLeft, obja.transform.position.x, obja.transform.position.y, 0, false, null, EquipCompare.None, 0);
                            }
                            else
                            {
                                Singleton<EquiptTipsView>.Instance.CloseView();
                                Singleton<GoodsTipsView>.Instance.openViewByGoodsId(pGoods.goodsId, PopupRule.PopBoth, obja.transform.position.x, obja.transform.position.y, null, LanguageManager.GetWord("SubSellView_300"), false);
                                Singleton<GoodsTipsView>.Instance.SetBind(pGoods.bind);
                            }
                        });
                    }
                    else
                    {
                        if (VpTimeId != 0)
                        {
                            vp_Timer.CancelById(VpTimeId);
                            VpTimeId = 0;
                        }
                        Singleton<GoodsTipsView>.Instance.CloseView();
                        Singleton<EquiptTipsView>.Instance.CloseView();
                    }

                });
                // Stores the clicked slot's goods as the selection onSell reads, and sets the sell
                // button's label.
                itemContainer.onClick = (o =>
                {
                    btnSell.label.text = "上架";
                    selectedGoodsIdInBag = itemContainer.GoodsId;
                    selectedIdInBag = pGoods.id;
                    pgoods = itemContainer.GoodsInfo;
                });

                // With auctionTime 1000 and Timestamp 1000000, leftTime is 1296000 - 1000000 +
                // 1000 = 297000, which is positive, so the slot is masked and its icon greyed;
                // once Timestamp reaches auctionTime + 1296000 the value is zero or below and the
                // slot shows normally.
                var leftTime = (int)(1296000 - ServerTime.Instance.Timestamp + pGoods.auctionTime);
                if (leftTime > 0)
                {
                    maskgo.SetActive(true);
                    // The click recomputes the remaining value from the current server time, so
                    // the message is up to date even if the grid was built earlier.
                    maskgo.GetComponent<UIWidgetContainer>().onClick = (a) =>
                    {
                        uint auctionTime = a.transform.parent.GetComponent<ItemContainer>().GoodsInfo.auctionTime;
                        var auctionleftTime = (int)(1296000 - ServerTime.Instance.Timestamp + pGoods.auctionTime);
                        MessageManager.Show(LanguageManager.GetWord("SubSellView_400") + TimeUtil.GetTimeDdHhmmss(auctionleftTime) + LanguageManager.GetWord("SubSellView_500"), MessageManager.ShowType.NORMAL);
                    };
                    NGUITools.FindInChild<UISprite>(itemContainer.gameObject, ItemContainer.IC_ICON).IsGray = true;
                }
                else
                {
                    maskgo.SetActive(false);
                    NGUITools.FindInChild<UISprite>(itemContainer.gameObject, ItemContainer.IC_ICON).IsGray = false;
                }
            }
        }
    }
}
