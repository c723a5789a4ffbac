/*
 * Holds the client-side state of the auction house and tells views when it changes. Most update
 * methods store what they are given and then raise DataUpdate with one of the UPDATE_ constants.
 * The stored data covers listings, the player's stall, bid items, trade records, subtypes and
 * focus subscriptions. Views subscribed to dataUpdated act only on the codes they care about.
 * Paged lists share pageCur, pageSum and the isRefresh switch, which decides whether a new page is
 * appended or replaces the list. The password dialogs read defaultPsw and pswTip and write psw and
 * noMoreTipAuctionPswTmp, and a successful buy or sell turns the temporary flag into
 * noMoreTipAuctionPsw.
 */
using Assets.Scripts.com.game.module.Tips;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.main;
using com.game.module.Role.Equip;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using Proto;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Auction
{
    public class AuctionMode : BaseMode<AuctionMode>
    {
        /// <summary>
        /// UpdateInfo and UpdateHouseBade clamp this to at most pageSum, and they keep pageSum at 1
        /// or more, so a view never sees zero pages.
        /// </summary>
        public ushort pageCur;
        public ushort pageSum;
        /// <summary>
        /// When true, the next UpdateInfo or UpdateHouseBade appends the received page to the
        /// existing list, which must already exist. When false, the list is replaced by the
        /// received one.
        /// </summary>
        public bool isRefresh = false;

        public List<PAuctionHouse> listAuction;
        public List<PAuctionHouse> listMyStall;
        public List<PAuctionHouseSubtype> subtypeInfo;
        public List<PTradeLog> listRecordBuy;
        public List<PTradeLog> listRecordSell;
        public List<SysAuctionVo> listVo;

        /// <summary>
        /// 15 days in seconds: 60 * 60 * 24 * 15 = 1,296,000.
        /// </summary>
        public const uint NOT_SELL_TIME = 60 * 60 * 24 * 15;//装备出售后可拍卖时间
        /// <summary>
        /// Goods id whose name BuySuccess shows for a fixed-price purchase. It must be set before
        /// the purchase reply arrives, or the message names whatever was set last.
        /// </summary>
        public uint buyGoodsId = 0;

        /// <summary>
        /// UPDATE_AUCTION_INFO 0交易行物品列表更新
        /// UPDATE_MY_STALL 1
        /// UPDATE_HOUSE_BADE 2 竞价物品列表更新
        /// UPDATE_SELL_BAG  3 可售卖物品列表更新
        /// UPDATE_RECORD_INFO 4 交易记录更新
        /// UPDATE_SCREENING_INFO 5 筛选列表
        /// UPDATE_SELL_ID 6 出售成功
        /// UPDATE_BUY_SUCCESS 8 购买成功
        /// UPDATE_SUBTYPE_INFO 14
        /// UPDATE_TIPS 16
        /// UPDATE_ITEM_DATE 37 竞价状态改变
        /// </summary>
        public const int UPDATE_AUCTION_INFO = 0;
        public const int UPDATE_MY_STALL = 1;
        public const int UPDATE_HOUSE_BADE = 2;
        public const int UPDATE_SELL_BAG = 3;
        public const int UPDATE_RECORD_INFO = 4;
        public const int UPDATE_SCREENING_INFO = 5;
        public const int UPDATE_SELL_ID = 6;
        public const int UPDATE_BUY_SUCCESS = 8;
        public const int UPDATE_SUBTYPE_INFO = 14;
        public const int UPDATE_ITEM_DATE = 37;
        public const int UPDATE_FOCUSON = 39;//关注
        public const int UPDATE_TIPS = 16;
        private const byte QUALITY = 26;
        private bool _isSetPsw;
        private string _psw;
        public bool noMoreTipAuctionPsw = false;
        public bool noMoreTipAuctionPswTmp = false;

        /// <summary>
        /// The password dialogs set a character limit of 8 and Alphanumeric validation directly
        /// instead of reading these two constants, so changing the constants alone does not change
        /// those inputs.
        /// </summary>
        public const int LIMIT = 8;
        public const UIInput.Validation strict = UIInput.Validation.Alphanumeric;
        private bool myFocuseTips;

        public enum ItemType
        {
            stand = 0,//自选摊位
            guildAuction = 1,//公会拍卖
            auction = 2,//交易行拍卖中
            myAuction = 3//我的拍卖品
        }

        public enum GoodsStatus : byte
        {
            Forsale = 1,//正在售卖
            Advance = 2,//提前下架
            Off = 3,//已经过期
        }

        public enum AttentionType : byte
        {
            Attention = 1,//关注
            Cancel = 2,//取消
        }

        public enum Tag
        {
            Buy = 1,//购买
            Advance = 2,//提前下架
            Publicity = 3,//公示
        }

        public enum Opr : byte
        {
            On = 0,//上
            Off = 1,//下
            OnAgain = 2,//再上架
        }

        private string _defaultPsw = null;

        /// <summary>
        /// Looked up from the language table on first read and cached. The password dialogs prefill
        /// their inputs with it and refuse it as a password, so the user must type something else.
        /// </summary>
        public string defaultPsw
        {
            get
            {
                if (_defaultPsw == null)
                {
                    _defaultPsw = LanguageManager.GetWord("AuctionMode_100");
                }
                return _defaultPsw;
            }
        }

        private string _pswTip = null;

        /// <summary>
        /// Error text that those dialogs show when the entered password equals defaultPsw; it is
        /// cached the same way.
        /// </summary>
        public string pswTip
        {
            get
            {
                if (_pswTip == null)
                {
                    _pswTip = LanguageManager.GetWord("AuctionMode_200");
                }
                return _pswTip;
            }
        }

        public bool isSetPsw
        {
            get { return _isSetPsw; }
            set { _isSetPsw = value; }
        }

        /// <summary>
        /// Password typed into AuctionPswVerify. It is set just before that dialog runs its
        /// callback, so the callback can read it.
        /// </summary>
        public string psw
        {
            get { return _psw; }
            set { _psw = value; }
        }

        #region 显示规则控制
        /// <summary>
        /// True until FristClick is called; Clear sets it back to true before the base reset.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                return fristClickTips;
            }
        }

        /// <summary>
        /// Turns the tip off and raises UPDATE_TIPS so listeners read ShowTips again.
        /// </summary>
        public void FristClick()
        {
            fristClickTips = false;
            DataUpdate(UPDATE_TIPS);
        }
        bool fristClickTips = true;


        public override void Clear()
        {
            fristClickTips = true;
            base.Clear();
        }
        #endregion

        #region 可售卖物品列表
        /// <summary>
        /// 获取物品列表
        /// </summary>
        public List<PGoods> GetEquipsSellFromBag()
        {
            // Scans every goods item in GoodsMode's dictionary and keeps those whose canAuction
            // minus the current server timestamp is positive. UpdateSellFromBag sets canAuction to
            // 0 after a sale.
            List<PGoods> lisEquipSell = new List<PGoods>();


            foreach (PGoods item in GoodsMode.Instance.AllDic.Values)
            {
                if (item.canAuction - ServerTime.Instance.Timestamp > 0)
                {
                    lisEquipSell.Add(item);
                }
            }

            return lisEquipSell;
        }

        /// <summary>
        /// 从背包售卖装备
        /// </summary>
        internal void UpdateSellFromBag()
        {
            // Acts on the goods item held by AuctionSellTipsView, so that view must still hold the
            // sold item when this runs; the view is closed only at the end.
            PGoods goods = AuctionSellTipsView.Instance.p;

            if (GoodsConst.IsEquip(goods.goodsId))
            {
                // Equipment is removed from both tip lists before ShowBetterEquip runs, so the
                // better-equipment view no longer offers the sold item. CheckBetterEquip then
                // re-evaluates with it.
                EquipPutOnMode.Instance.tipsEquipList.Remove(goods);
                EquipPutOnMode.Instance.tipsEquipListSet.Remove(goods);
                goods.canAuction = 0;
                
                if (EquipPutOnView.Instance.IsOpened) { EquipPutOnView.Instance.ShowBetterEquip(); } 
                EquipPutOnMode.Instance.CheckBetterEquip(goods);
            }
            else
            {
                goods.canAuction = 0;
            }
            AuctionSellTipsView.Instance.CloseView();
            DataUpdate(UPDATE_SELL_BAG);
        }
        #endregion

        #region 竞拍列表
        /// <summary>
        /// 更新竞拍列表
        /// </summary>
        internal void UpdateInfo(ushort page, ushort pageSum, List<PAuctionHouse> list)
        {
            // Example: page 5 with pageSum 3 gives pageCur 3. A pageSum of 0 gives pageCur 0 and
            // pageSum 1.
            pageCur = (System.Math.Min(page, pageSum));
            this.pageSum = (System.Math.Max(pageSum, (ushort)1));
            if (isRefresh) listAuction.AddRange(list); else listAuction = list;
            // The waiting view is closed here and in UpdateSubtypeInfo, but not in
            // UpdateHouseBade.
            WaitingView.Instance.CloseView();
            DataUpdate(UPDATE_AUCTION_INFO);
        }
        #endregion

        #region 我的摊位列表
        /// <summary>
        /// 更新我的摊位列表
        /// </summary>
        internal void UpdateMyStallInfo(List<PAuctionHouse> list)
        {
            listMyStall = list;
            DataUpdate(UPDATE_MY_STALL);
        }
        #endregion

        #region 竞价物品列表
        internal void UpdateHouseBade(ushort page, ushort pageSum, List<PAuctionHouse> items)
        {
            // Same paging rules as UpdateInfo, but the items go to HouseBadeItems.
            pageCur = (System.Math.Min(page, pageSum));
            this.pageSum = (System.Math.Max(pageSum, (ushort)1));

            if (isRefresh) HouseBadeItems.AddRange(items); else HouseBadeItems = items;

            DataUpdate(UPDATE_HOUSE_BADE);
        }
        #endregion

        #region 交易记录更新
        /// <summary>
        /// 交易记录更新
        /// </summary>
        internal void UpdateRecordInfo(List<PTradeLog> sellRecord, List<PTradeLog> buyRecord)
        {
            listRecordSell = sellRecord;
            listRecordBuy = buyRecord;
            DataUpdate(UPDATE_RECORD_INFO);
        }
        #endregion

        #region 物品二级分类
        /// <summary>
        /// 更新二级分类列表
        /// </summary>
        internal void UpdateSubtypeInfo(List<PAuctionHouseSubtype> subtypeInfo)
        {
            // The caller's list is kept by reference, so the sort below also reorders the caller's
            // list.
            this.subtypeInfo = subtypeInfo;
            // Sorts ascending: subtracting the subtypes gives the sign of the comparison. For
            // example, 3 and 7 give -4, so 3 comes first.
            this.subtypeInfo.Sort(delegate (PAuctionHouseSubtype L1, PAuctionHouseSubtype L2)
            { return L1.subtype - L2.subtype; });
            WaitingView.Instance.CloseView();
            DataUpdate(UPDATE_SUBTYPE_INFO);
        }
        #endregion

        #region 物品的信息
        public int MoneyType = 900001;

        /// <summary>
        /// 更新物品的信息
        /// </summary>
        internal void UpdateItemInfo(List<PAuctionHouse> items)
        {
            // Syncs the selected item with the server data and asks the player to confirm a bid.
            // Confirming sends Buy with the first entry's id and 0.
            for (int i = 0; i < items.Count; i++)
            {
                // CurItem must be set; its Data is replaced only when the price has changed.
                if (CurItem.Data.price != items[0].price)
                {
                    CurItem.Data = items[0];
                }

                SysAuctionVo sysAuction = BaseDataMgr.instance.GetDataById<SysAuctionVo>(items[0].goodsId);

                // With a current bidder, the bid cost is the price plus the configured premium
                // (price 100 and premium 10 give 110). With no bidder, the cost is the price
                // itself.
                uint price = 0;
                if (items[0].curBidderId > 0)
                {
                    price = items[0].price + sysAuction.premium;
                }
                else
                {
                    price = items[0].price;
                }
                ConfirmMgr.Instance.ShowCommonAlert(string.Format("是否要花费{0}彩贝参与竞价？", price), "OK_CANCEL", () =>
                {
                    AuctionControl.Instance.Buy(items[0].id, 0);
                }, string.Empty, null, string.Empty, 0, null);
            }
        }
        #endregion

        #region 购买成功
        /// <summary>
        /// 购买成功
        /// </summary>
        internal void BuySuccess(AuctionHouseBidMsg_71_5 msg)
        {
            // isFixedPrice 1 is handled as a fixed-price purchase and shows the goods name from
            // buyGoodsId; any other value shows the bid message.
            if (msg.isFixedPrice == 1)
            {
                string name, color;
                GoodsConst.GetNameColor(buyGoodsId, out name, out color);
                MessageManager.Show(string.Format(LanguageManager.GetWord("AuctionControl_200"), name), MessageManager.ShowType.NORMAL);
            }
            else
            {
                MessageManager.Show("竞价成功", MessageManager.ShowType.NORMAL);
            }
            // Stored before DataUpdate so listeners of UPDATE_BUY_SUCCESS can read the reply.
            curBuyAuction = msg;
            DataUpdate(UPDATE_BUY_SUCCESS);
            // The "don't remind" choice made in AuctionPswVerify takes effect only after a buy or
            // sell has succeeded.
            if (noMoreTipAuctionPswTmp) noMoreTipAuctionPsw = true;
        }
        internal void SellSuccess()
        {
            DataUpdate(UPDATE_SELL_BAG);
            if (noMoreTipAuctionPswTmp) noMoreTipAuctionPsw = true;

            // Removes the item that EquipPutOnView is showing from both tip lists, then refreshes
            // that view so it is not offered again.
            if (EquipPutOnView.Instance.IsOpened)
            {
                EquipPutOnMode.Instance.tipsEquipList.Remove(EquipPutOnView.Instance.curGoods);
                EquipPutOnMode.Instance.tipsEquipListSet.Remove(EquipPutOnView.Instance.curGoods);
                EquipPutOnView.Instance.ShowBetterEquip();
            }

            if (EquiptTipsView.Instance.IsOpened)
            {
                EquiptTipsView.Instance.CloseView();
            }
        }
        #endregion

        #region 当前选中
        /// <summary>
        /// 当前选中物品
        /// </summary>
        public AuctionItemView CurItem;
        #endregion

        /// <summary>
        /// 浅克隆
        /// </summary>
        public PAuctionHouse PAuctionHouseClone(PAuctionHouse _Data)
        {
            // Copies exactly the ten listed fields into a new object, and buyerName refers to the
            // same string. A field added to PAuctionHouse must be added here to be copied.
            return new PAuctionHouse()
            {
                id = _Data.id,
                goodsId = _Data.goodsId,
                count = _Data.count,
                price = _Data.price,
                status = _Data.status,
                endTime = _Data.endTime,
                expireTime = _Data.expireTime,
                curBidderId = _Data.curBidderId,
                buyerName = _Data.buyerName,
                isBidder = _Data.isBidder
            };
        }

        #region 关注
        public Proto.AuctionHouseBidMsg_71_5 curBuyAuction;


        internal void AuctionHouseFocusInfo(List<PAuctionHouseFocus> list)
        {
            // Replaces the whole focus list with the received one, unlike
            // UpdateAuctionHouseFocusInfo, which merges.
            FocusList = list;
        }

        public List<PAuctionHouseFocus> FocusList = new List<PAuctionHouseFocus>();

        /// <summary>
        /// 关注更新
        /// </summary>
        internal void UpdateAuctionHouseFocusInfo(List<PAuctionHouseFocus> list)
        {
            // Entries are keyed by type, filter and job. A matching entry gets the new goods and
            // subtype lists, and an unknown key is appended. When the list is empty, everything
            // received is appended as is.
            if (FocusList.Count > 0)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (FocusList.Exists(o => o.type == list[i].type && o.filter == list[i].filter && o.job == list[i].job))
                    {
                        FocusList.Find(o => o.type == list[i].type && o.filter == list[i].filter && o.job == list[i].job).goodsList = list[i].goodsList;
                        FocusList.Find(o => o.type == list[i].type && o.filter == list[i].filter && o.job == list[i].job).subtypeList = list[i].subtypeList;
                    }
                    else
                    {
                        FocusList.Add(list[i]);
                    }
                }
            }
            else
            {
                FocusList.AddRange(list);
            }

            // IsReset, set before the request, only picks which message is shown.
            if (IsReset)
            {
                MessageManager.Show("重置成功", MessageManager.ShowType.NORMAL);
            }
            else
            {
                MessageManager.Show("保存成功", MessageManager.ShowType.NORMAL);
            }
            DataUpdate(UPDATE_FOCUSON);
        }

        public List<PAuctionHouseFocus> GetPAuctionHouseFocusData(int curType, int curFilter, int curJob)
        {
            List<PAuctionHouseFocus> list = new List<PAuctionHouseFocus>();
            // Returns copies of the entries that match the key, each with its own subtype and
            // goods lists, so editing the result does not change FocusList.
            List<PAuctionHouseFocus> origList = FocusList.FindAll(o => o.type == curType && o.filter == curFilter && o.job == curJob);
            for (int i = 0; i < origList.Count; i++)
            {
                PAuctionHouseFocus pAuctionHouseFocus = new PAuctionHouseFocus();
                pAuctionHouseFocus.type = origList[i].type;
                pAuctionHouseFocus.job = origList[i].job;
                pAuctionHouseFocus.filter = origList[i].filter;

                List<byte> subtypeList = new List<byte>();
                for (int j = 0; j < origList[i].subtypeList.Count; j++)
                {
                    subtypeList.Add(origList[i].subtypeList[j]);
                }

                List<uint> goodsList = new List<uint>();
                for (int k = 0; k < origList[i].goodsList.Count; k++)
                {
                    goodsList.Add(origList[i].goodsList[k]);
                }

                pAuctionHouseFocus.subtypeList = subtypeList;
                pAuctionHouseFocus.goodsList = goodsList;

                list.Add(pAuctionHouseFocus);
            }

            return list;
        }

        /// <summary>
        /// Stays -1 until the world equipment tip in MainTopRightView is shown; each time that
        /// happens it is set to 15.
        /// </summary>
        public int AuctionHouseFocusTipsTime = -1;//黄金装备提醒，读条持续时间

        internal void ShowAuctionHouseFocusTips(AuctionHouseAuctionFocusNoticeMsg_71_40 msg)
        {
            // Equipment whose config matches the grade, color and type checked below gets the
            // top-right tip and returns early. AuctionFocusTipsView opens only for the other
            // cases.
            if (GoodsConst.IsEquip(msg.goodsId))
            {
                SysEquipVo sysEquipVo = BaseDataMgr.instance.getEquipVo(msg.goodsId);
                if (sysEquipVo.grade == 10 && sysEquipVo.color == 9 && sysEquipVo.type == 1)
                {
                    MainTopRightView.Instance.ShowHuangGuEquiptTips(msg.kind, sysEquipVo.job);//世界黄金装备提示
                    AuctionHouseFocusTipsTime = 15;
                    return;
                }
            }
            else if (msg.goodsId == 191050)//装备打造概率书
            {
                // For this item, the equipment is found through its drop. itemVo.other is parsed
                // as a drop id, and a non-numeric value throws. The first value of the first drop
                // entry is then shifted by (job - 1) * 100000 for the player's job; for example,
                // job 3 adds 200000.
                SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(msg.goodsId);
                SysDrop drop = BaseDataMgr.instance.GetDataById<SysDrop>(uint.Parse(itemVo.other));
                uint goodsId = (uint)(drop.drop_list[0][0] + (MeVo.instance.job - 1) * 100000);
                SysEquipVo sysEquipVo = BaseDataMgr.instance.getEquipVo(goodsId);

                if (sysEquipVo.grade == 10 && sysEquipVo.color == 9 && sysEquipVo.type == 1)
                {
                    MainTopRightView.Instance.ShowHuangGuEquiptTips(msg.kind, sysEquipVo.job);//世界黄金装备提示
                    AuctionHouseFocusTipsTime = 15;
                    return;
                }
            }
            // Reached by all goods that did not return above.
            AuctionFocusTipsView.Instance.OpenAuctionFocusTips(msg.goodsId, msg.id);//关注交易行世界提示
        }
        #endregion
        /// <summary>
        /// Filled by UpdateHouseBade. It is null until the first replace, so appending needs an
        /// earlier page to have arrived.
        /// </summary>
        public List<PAuctionHouse> HouseBadeItems;


        /// <summary>
        /// 是否是重置
        /// </summary>
        public bool IsReset;
    }

    public class SellVo
    {
        public ushort num;
        public uint minPrice;
        public uint maxPrice;
        public uint avePrice;
    }

    public class AttentionVo
    {
        public uint itemId;
        public byte type;
    }

    public class SearchVo
    {
        public byte type;
        public byte subType;
        public byte filter;
        public byte tag;
        public List<PAuctionHouse> items;
    }
}
