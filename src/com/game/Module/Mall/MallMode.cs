/*
 * Keeps the client-side state of the in-game mall and payment flow: limited-goods lists per page,
 * the pay history, first-pay and VIP gift progress, goods codes for the pay SDK, and
 * recharge-return activity data. Server messages arrive through the update/Update methods. These
 * replace or patch that state, recompute derived flags such as red points and first-pay status,
 * and then call DataUpdate with one of the UPDATE_* codes so listeners can refresh. The Apply
 * methods build packets with the Module_15 and Module_45 writers and send them on gameNet, and the
 * matching update methods handle the replies. A payment takes two steps: ApplyPayOrderInfo stores
 * the pending SDKPayData, and GetPayOrderInfo fills it from the server order and hands it to the
 * SDK. Most lookups index limit directly, so a page generally has to arrive through
 * updateLimitInfo before its goods are read.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.module.test;
using com.game.vo;
using Proto;
using com.game.vo;
using Com.Game.Module.Role;
using com.game.consts;
using com.game.manager;
using com.game.Public.Message;
using Com.Game.Module.CommonNewItemsAlert;
using PCustomDataType;
using com.game.module.SystemData;
using System.IO;
using UnityEngine;
using System;
using Assets.Plugins.SDKManager;
using LitJson;
using Assets.Scripts.com.game.module.VIP;
using Com.Game.Module.Role;
using com.game.start;
using com.game.Main;
using static com.game.AppNet;
using com.game.Public.LocalVar;
using Com.Game.Module.Waiting;
using Assets.Scripts.com.game.module.Tips;
using Assets.Scripts.com.game.module.Mall;
using com.game.module.GetTrumpEffectView;

namespace com.game.module.Mall
{
    public class MallMode : BaseMode<MallMode>
    {

        /// <summary>
        /// The UPDATE_* values are the codes passed to DataUpdate or DataUpdateWithParam after each
        /// state change. Each one is distinct, so a listener can tell which part of the state
        /// changed.
        /// </summary>
        public readonly int UPDATE_PAY_INFO = 1;
        public readonly int UPDATE_LIMIT_INFO = 2;
        public readonly int UPDATE_FIRST_PAY_INFO = 3;
        public readonly int UPDATE_FIRST_PAY_REWARD = 4;
        public readonly int UPDATE_VIP_RED_POINT_UPDATE = 5;
        public readonly int UPDATE_CREDIT_RED_POINT = 256;
        public readonly int UPDATE_BUY_INFO = 6;
        public readonly int UPDATE_INITAL_INFO = 76;
        public readonly int UPDATE_GOODSINFO = 7;
        public readonly int UPDATE_PAYREWARDAWARD = 14;
        public readonly int PayCD = 120;
        public readonly int UPDATE_FIRESTPAY_TIPS_INFO = 272;
        /// <summary>
        /// Pay entry ids taken from the 45_3 message. It stays null until the first updatePayInfo,
        /// and IsFirstPay treats that case as false.
        /// </summary>
        public List<uint> moneyList;
        public int mouthCardLeftDay;
        public int payCdEndTimestamp;
        /// <summary>
        /// Goods lists keyed by page byte. Each update handler re-sorts the affected list with
        /// CompareGoodsFunc, so readers see it ordered by order and then id.
        /// </summary>
        public Dictionary<byte, List<PLimitGoods>> limit = new Dictionary<byte, List<PLimitGoods>>();
        /// <summary>
        /// Starts as CANNOT and is recomputed by UpdateFirstPayState whenever the initial-charge
        /// data changes.
        /// </summary>
        public FirstPayStatus firstPayStatus = FirstPayStatus.CANNOT;
        public bool ShowGetAwardTips = false;
        public uint PushGoodsID;  //记录购买的物品
        public byte PushGoodsPage;  //记录购买的物品type
        public float PushGoodsCountdown; //记录开始的时间
        /// <summary>
        /// Holds the type argument last passed to updateFirstPayInfo.
        /// </summary>
        public int isGetFirstPay = 1;
        public List<GameObject> list_leftItem = new List<GameObject>();   //左侧item
        public byte subType = 1;  //右侧子选项卡
        public List<PPayActivityInfo> payReturnRewardData = new List<PPayActivityInfo>();  //充值返还活动数据
        /// <summary>
        /// While true, every 15_2 page update compares the current list with the one saved in local
        /// storage.
        /// </summary>
        public bool isFirstOpenMall = true;                      //检查列表变化
        public List<uint> MallDiscountGoodsMsgList = new List<uint>();   //限时优惠商城物品
        /// <summary>
        /// The last 45_35 message. It stays null until UpdateFirstPayMsg runs, and the tip getters
        /// fall back to 0 or false while it is null.
        /// </summary>
        private PayFirstPayInfoMsg_45_35 firstPayMsg;
        public bool CanShowFirstPayTips = false;

        /// <summary>
        /// Scans every page and matches only the first item of each goods. On a hit it writes the
        /// page key into page and returns the goods. On a miss page is left untouched and null is
        /// returned. If the id sits on several pages, dictionary enumeration order decides which
        /// one wins.
        /// </summary>
        public PLimitGoods IsMallShopLimitGoods(uint goodsId, ref byte page)
        {
            foreach (KeyValuePair<byte, List<PLimitGoods>> keyValuePair in limit)
            {
                foreach (PLimitGoods goods in keyValuePair.Value)
                {
                    if (goods.items != null && goods.items.Count > 0 && goods.items[0].id == goodsId)
                    {
                        page = keyValuePair.Key;
                        return goods;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The message is stored and the change is broadcast even when msg is null. Only a non-null
        /// message with hasPay set closes the first-pay recommendation tip.
        /// </summary>
        public void UpdateFirstPayMsg(PayFirstPayInfoMsg_45_35 msg)
        {
            firstPayMsg = msg;
            DataUpdate(UPDATE_FIRESTPAY_TIPS_INFO);
            if(firstPayMsg != null && firstPayMsg.hasPay)
            {
                Singleton<FuncRecommendTip2View>.Instance.TryClose((int)FuncRecommendTip2View.FuncType.FirstPay);
            }
        }

        /// <summary>
        /// Time left until notifyExpire, clamped at zero. For example, an expiry of 1000 at
        /// timestamp 940 gives 60, and at timestamp 1010 it gives 0.
        /// </summary>
        public int GetFristPayTipsCD()
        {
            if (firstPayMsg == null)
            {
                return 0;
            }
            int time = firstPayMsg.notifyExpire - ServerTime.Instance.Timestamp;
            return time > 0 ? time : 0;
        }

        /// <summary>
        /// The tip can show only after a 45_35 message has arrived and only while it reports no
        /// payment.
        /// </summary>
        public bool GetCanFristPayTipsShow()
        {
            if (firstPayMsg == null)
            {
                return false;
            }

            return !firstPayMsg.hasPay;
        }

        /// <summary>
        /// A key counts as a first purchase when it is not in moneyList. Before pay info arrives
        /// the method returns false, so no entry is marked as first-time.
        /// </summary>
        public bool IsFirstPay(uint key)
        {
            if (moneyList != null)
            {
                return !moneyList.Contains(key);
            }
            return false;
        }

        public bool IsOpen { get { return OpenLevelLimitManager.CheckOpenState(43); } }

        /// <summary>
        /// Tips show only once the initial-charge info exists and at least one of its rewards is
        /// claimable.
        /// </summary>
        public override bool ShowTips { get { return m_InitalInfo != null && firstPayStatus == FirstPayStatus.CANGET; } }		//是否显示Tips
        /// <summary>
        /// On top of base.Clear, this resets the first-pay tip flag, the VIP and credit open and
        /// red-point flags, and the return-reward list.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            CanShowFirstPayTips = false;
            _isOpenVip = false;
            _VipReadPoint = false;
            _isOpenCredit = false;
            _creditRedPoint = false;
            payReturnRewardData.Clear();
        }
        /// <summary>
        /// 检查列表变化
        /// </summary>
        private bool isChangeList = false;
        public bool IsChangeList
        {
            get { return isChangeList; }
            set { isChangeList = value; }
        }
        public bool isPay = false;
        private List<PKst> goodsCodeInfo;
        private List<PKst> goodsCodeInfo2;
        public bool IsFirstPay_ = false;
        private bool _isOpenVip = false;
        private bool _VipReadPoint = false;
        private bool _isOpenCredit = false;
        private bool _creditRedPoint = false;

        /// <summary>
        /// Setting true broadcasts a VIP red-point update. Setting false only stores the flag.
        /// </summary>
        public bool IsOpenVIP
        {
            get { return _isOpenVip; }
            set
            {
                _isOpenVip = value;
                if (value) DataUpdate(UPDATE_VIP_RED_POINT_UPDATE);
            }
        }

        public bool VipRedPoint
        {
            get
            {
                return false;
            }
            set
            {
                _VipReadPoint = value;
                DataUpdate(UPDATE_VIP_RED_POINT_UPDATE);
            }
        }

        /// <summary>
        /// Setting true broadcasts a credit red-point update. Setting false only stores the flag.
        /// </summary>
        public bool IsOpenCredit
        {
            get { return _isOpenCredit; }
            set
            {
                _isOpenCredit = value;
                if (value) DataUpdate(UPDATE_CREDIT_RED_POINT);
            }
        }

        /// <summary>
        /// The red point shows only while the credit page is not open. The setter broadcasts on
        /// every assignment, including false.
        /// </summary>
        public bool CreditRedPoint
        {
            get
            {
                return _creditRedPoint && !_isOpenCredit;
            }
            set
            {
                _creditRedPoint = value;
                DataUpdate(UPDATE_CREDIT_RED_POINT);
            }
        }
        /// <summary>
        /// 是否显示充值按钮的特效
        /// </summary>
        public bool ShowEffect
        {
            // True while firstPayStatus is CANNOT, which covers an empty list or a list with
            // nothing claimable and not all three claimed, and the first-pay button has not been
            // clicked.
            get { return firstPayStatus == FirstPayStatus.CANNOT && !ClickFirstPay; }
        }

        /// <summary>
        /// IsFirstPay_ becomes true once any pay is recorded, unless the only record is a SysPay
        /// entry of type 2. For example, an empty list gives false, a single type-2 id gives false,
        /// and two ids give true. msg.moneyList must be non-null.
        /// </summary>
        public void updatePayInfo(PayPayGoodsInfoMsg_45_3 msg)
        {
            moneyList = msg.moneyList;
            IsFirstPay_ = !(moneyList.Count == 0 || (moneyList.Count == 1 && BaseDataMgr.instance.GetDataById<SysPay>(moneyList[0]).type == 2));
            mouthCardLeftDay = msg.monthCardDays;
            DataUpdate(UPDATE_PAY_INFO);
        }

        public bool ClickFirstPay = false;

        private byte rewardId;

        public bool IsPay = false;
        /// <summary>
        /// state 状态 1：未领取；2：已领取; rewardId 再充值几级可领取
        /// </summary>
        public void updateFirstPayInfo(byte type, byte rewardId = 0)
        {
            isGetFirstPay = type;
            this.rewardId = rewardId;
            List<SysVipGiftVo> vipGiftAllVo = BaseDataMgr.instance.GetDataListByType<SysVipGiftVo>();
            if (type != 3)
            {
                nextipGiftVo = vipGiftAllVo[0];
            }
            else
            {
                foreach (SysVipGiftVo vo in vipGiftAllVo)
                {
                    if (vo.level > rewardId)
                    {
                        nextipGiftVo = vo;
                        break;
                    }
                }
            }
            // The level list is built from the gift table only once. Later calls reuse the cached
            // list.
            if (vipGiftLevels == null)
            {
                vipGiftLevels = new List<uint>();
                for (int i = 0; i < vipGiftAllVo.Count; i++)
                {
                    vipGiftLevels.Add(vipGiftAllVo[i].level);
                }
            }
            // Worked example with levels [0,5,10]. rewardId 10 reaches the last level and gives
            // 10. rewardId 5 gives IndexOf 1, so the result is 10. rewardId 0 gives 5 for type 3
            // and 0 for other types, through the reset below.
            if (vipGiftAllVo[vipGiftAllVo.Count - 1].level <= rewardId)
            {//领取了最后一个奖励。
                minShowVipGiftLevel = rewardId;
            }
            else
            {
                // Here rewardId is below the last entry's level. The level after rewardId in
                // vipGiftLevels is shown; if rewardId is not in the list, IndexOf gives -1 and the
                // first level is used.
                minShowVipGiftLevel = vipGiftLevels[vipGiftLevels.IndexOf(rewardId) + 1];
                if (type != 3 && rewardId == 0)
                {
                    minShowVipGiftLevel = rewardId;
                }
            }
            DataUpdate(UPDATE_FIRST_PAY_INFO);
        }

        public SysVipGiftVo nextipGiftVo;
        public uint minShowVipGiftLevel;

        /// <summary>
        /// Re-picks the next gift from the stored rewardId, but only once nextipGiftVo has moved
        /// past the first table row. Only then does it broadcast. The check against the first row
        /// compares references.
        /// </summary>
        public void VipUp()
        {
            List<SysVipGiftVo> vipGiftAllVo = BaseDataMgr.instance.GetDataListByType<SysVipGiftVo>();
            if (nextipGiftVo != null && nextipGiftVo != vipGiftAllVo[0])
            {
                foreach (SysVipGiftVo vo in vipGiftAllVo)
                {
                    if (vo.level > rewardId)
                    {
                        nextipGiftVo = vo;
                        break;
                    }
                }
                DataUpdate(UPDATE_FIRST_PAY_INFO);
            }
        }
        /// <summary>
        /// When the next gift has level 0, this opens the treasure view. Its callback opens the VIP
        /// view if a next gift still exists when it runs. UPDATE_FIRST_PAY_REWARD is broadcast in
        /// every case.
        /// </summary>
        public void FirstPayRewardSucc()
        {
            if (nextipGiftVo != null && nextipGiftVo.level == 0)
            {
                Singleton<CommonGetTreasureView>.Instance.OpenGodWeapon(() =>
                {
                    if (Singleton<MallMode>.Instance.nextipGiftVo != null)
                    {
                        Singleton<VIPView>.Instance.OpenView();
                    }
                });
            }
            DataUpdate(UPDATE_FIRST_PAY_REWARD);
        }

        public List<uint> vipGiftLevels;

        /// <summary>
        /// Sorts ascending by order, then by id. For example, (order 1, id 9) comes before (order
        /// 2, id 3), and with equal orders id 3 comes before id 9. It returns 0 only when both
        /// order and id match.
        /// </summary>
        private int CompareGoodsFunc(PLimitGoods left, PLimitGoods right)
        {
            if (left.order < right.order)
            {
                return -1;
            }
            else if (left.order > right.order)
            {
                return 1;
            }

            if (left.id < right.id)
            {
                return -1;
            }
            else if (left.id > right.id)
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Both code lists are stored for GetGoodsCode. Outside debug builds, the val strings of
        /// the first list are also sent to the SDK as a JSON object whose goodscodes array keeps
        /// list order. In that case info1 must be non-null.
        /// </summary>
        public void updateGoodsCode(List<PKst> info1, List<PKst> info2)
        {
            goodsCodeInfo = info1;
            goodsCodeInfo2 = info2;
            if (!AppStart.IsDebug())
            {
                JsonData data = new JsonData();
                JsonData array = new JsonData();
                for (int i = 0; i < goodsCodeInfo.Count; i++)
                {
                    array.Add(goodsCodeInfo[i].val);
                }
                data["goodscodes"] = array;
                MySDKManager.SetGoodsCode(JsonMapper.ToJson(data));
            }
        }

        /// <summary>
        /// Handles 15_12. When isClose is 1, the goods with that id is removed from its page. The
        /// page is then re-sorted, red points and the holiday flag are refreshed, and the limit
        /// update is broadcast.
        /// </summary>
        public void updateLimitInfo(MallALifetimeForPurchasingMsg_15_12 msg)
        {
            if (msg.isClose == 1 && limit.ContainsKey(msg.page))
            {
                int index = limit[msg.page].FindIndex(o => o.id == msg.id);
                if (index != -1)
                {
                    limit[msg.page].RemoveAt(index);
                }
            }
            limit[msg.page].Sort(CompareGoodsFunc);
            if (msg.page == 3)
            {
                CheckVipRedPoint();
            }
            UpdateActivity();
            DataUpdate(UPDATE_LIMIT_INFO);
        }

        public void UpdateCreditRedPoint()
        {
            // Goes through the CreditRedPoint setter, so an UPDATE_CREDIT_RED_POINT broadcast is
            // sent even when the value is unchanged.
            CreditRedPoint = CheckRedPoint(MallShopView.OpenType.Credit);
        }

        /// <summary>
        /// For each page, the earliest server timestamp at which a non-forced ApplyLimitInfo may
        /// send again.
        /// </summary>
        private Dictionary<uint, float> limitCd = new Dictionary<uint, float>();

        /// <summary>
        /// Handles 15_2. The page list is replaced wholesale by the server list, not merged.
        /// </summary>
        public void updateLimitInfo(MallLimitInfoMsg_15_2 msg)
        {
            if (limit.ContainsKey(msg.page))
            {
                limit[msg.page] = msg.limit;
            }
            else
            {
                limit.Add(msg.page, msg.limit);
            }
            limit[msg.page].Sort(CompareGoodsFunc);

            if (msg.page == 3)
            {
                CheckVipRedPoint();
            }
            else if (msg.page == 4)
            {
                UpdateCreditRedPoint();
            }
            //开服狂欢商城列表变化判断
            if (isFirstOpenMall)
            {
                // The default "0" marks that nothing has been saved yet. For example, with saved
                // "3,7" and current ids 3,7,9, id 9 is new, so the list is flagged as changed and
                // "3,7,9" is written. With current ids 3 alone, nothing changes and nothing is
                // written.
                string mallshoplist = LocalVarManager.GetString("MallShopList", "0");

                // getListPlimitgoods returns the shared listPGoods buffer, so this result is used
                // right away, before any other call can refill it.
                List<PLimitGoods> tempPLimitGoods = getListPlimitgoods(2, 1);
                if (mallshoplist != "0")   //已有数据 
                {
                    if (mallListIsChange(tempPLimitGoods, mallshoplist))  //列表有变化
                    {
                        isChangeList = true;
                        LocalVarManager.SetString("MallShopList", getWriteToLocalStr(tempPLimitGoods)); //写入
                    }
                }
                else  //没有数据
                {
                    isChangeList = true;
                    LocalVarManager.SetString("MallShopList", getWriteToLocalStr(tempPLimitGoods)); //写入
                }
            }
            UpdateActivity();
            DataUpdate(UPDATE_LIMIT_INFO);
        }

        /// <summary>
        /// The holiday flag is true only when page 9 exists, is not empty, and the current server
        /// time lies strictly between its first entry's startTime and endTime. Every other case
        /// sets it false.
        /// </summary>
        private void UpdateActivity()
        {
            byte key = 9;
            List<PLimitGoods> tempPLimit = null;
            foreach (KeyValuePair<byte, List<PLimitGoods>> keyValuePair in Singleton<MallMode>.Instance.limit)
            {
                if (keyValuePair.Key == key)
                {
                    tempPLimit = Singleton<MallMode>.Instance.limit[key];
                    break;
                }
            }
            if (tempPLimit != null && tempPLimit.Count > 0 && tempPLimit[0].startTime < ServerTime.Instance.Timestamp && tempPLimit[0].endTime > ServerTime.Instance.Timestamp)  //知否开服活动时间段内
            {
                isOpenHolidayCelebrations = true;
            }
            else
            {
                isOpenHolidayCelebrations = false;
            }
        }

		//开服狂欢数据转换为字符串函数
		private string getWriteToLocalStr(List<PLimitGoods> Mall_fqlist)
        {
            string temp = string.Empty;
            if (Mall_fqlist != null && Mall_fqlist.Count > 0)
            {
                for (int m = 0; m < Mall_fqlist.Count; m++)
                {
                    if (m == 0)
                    {
                        temp += Mall_fqlist[m].id.ToString();
                    }
                    else
                    {
                        temp += "," + Mall_fqlist[m].id.ToString();
                    }
                }
            }
            return temp;
        }
		//开服狂欢数据比对函数，判断是否有新增数据
		private bool mallListIsChange(List<PLimitGoods> Mall_fqlist, string mallListLocalStr)
        {
            string[] splitArray = mallListLocalStr.Split(',');
            List<string> mallStrList = new List<string>(splitArray);
            for (int i = 0; i < Mall_fqlist.Count; i++)
            {
                if (!mallStrList.Contains(Mall_fqlist[i].id.ToString()))
                {
                    return true;
                }
            }
            return false;
        }

        public void CheckVipRedPoint()
        {
            VipRedPoint = false;        //屏蔽VIP红点
            // Each assignment goes through the VipRedPoint setter, so this method sends two
            // UPDATE_VIP_RED_POINT_UPDATE broadcasts.
            VipRedPoint = CheckRedPoint(MallShopView.OpenType.BindDiamond);
        }

        /// <summary>
        /// Returns true at the first goods the player can afford, with enough VIP level, that is
        /// not a free claim. A goods counts as free when its saleType is not 1, its count is 0, it
        /// is affordable, and its sum is nonzero. A page that is missing or empty returns false.
        /// </summary>
        public bool CheckRedPoint(MallShopView.OpenType type)
        {
            if (!Singleton<MallMode>.Instance.limit.ContainsKey((byte)type))
            {
                return false;
            }
            List<PLimitGoods> list = Singleton<MallMode>.Instance.limit[(byte)type];
            int count = list.Count;

            foreach (PLimitGoods goods in list)
            {
                bool enough = Singleton<GoodsMode>.Instance.IsEnough(VoUtils.GetMoneyId(goods.moneyType), (int)goods.price) && MeVo.instance.vip >= goods.vipLimit;
                bool isFree = goods.saleType != 1 && (goods.count == 0 && enough && goods.sum != 0);
                if (!isFree && enough)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Handles 15_3. The page must be in limit and hold the id, since GetLimitGoods indexes the
        /// page and the result is used without a null check. Only saleType 6 updates sum from the
        /// server's remaining count and broadcasts. giveMax is always updated.
        /// </summary>
        public void updateGiftGoods(MallGiveGoodsMsg_15_3 msg)
        {
            PLimitGoods pg = GetLimitGoods(msg.page, msg.id);
            if (pg.saleType == 6)
            {
                pg.sum = pg.sum = msg.restServerNum;
                DataUpdate(UPDATE_BUY_INFO);
            }
            pg.giveMax = msg.giveMax;
        }

        /// <summary>
        /// Handles a purchase reply. For saleType 6, uint.MaxValue in sum or count means the value
        /// is kept as it is. Other sale types decrement count only while it is positive, and only
        /// then re-check the page-3 red point and broadcast. The bought items are then either used
        /// from the bag or shown in the new-items alert.
        /// </summary>
        public void updateBuyGoods(MallBuyGoodsMsg_15_1 msg)
        {
            PLimitGoods pg = GetLimitGoods(msg.page, msg.id);
            if (pg.saleType == 6)
            {
                pg.sum = pg.sum == uint.MaxValue ? uint.MaxValue : System.Math.Max(0, pg.sum - msg.num);
                pg.count = pg.count == uint.MaxValue ? uint.MaxValue : System.Math.Max(0, pg.count - msg.num);
                DataUpdateWithParam(UPDATE_BUY_INFO, pg);
            }
            else
            {
                if ((pg.count > 0))
                {
                    pg.count -= msg.num;
                   
                    if (msg.page == 3)
                    {
                        CheckVipRedPoint();
                    }
                    DataUpdateWithParam(UPDATE_BUY_INFO, pg);
                }
            }
            if (pg.items.Count == 1 && pg.items[0].id == 400027)
            {
                PGoods goods = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(400027);
                if (goods == null)
                {
                    // If the item is not in the bag, the method returns here and UPDATE_GOODSINFO
                    // is not broadcast.
                    return;
                }
                Singleton<GoodsControl>.Instance.UseGoodsMany(goods.id, (ushort)msg.num);
            }
            else
            {
                uint vipLeveUpitem = 100039;
                for (int i = 0; i < pg.items.Count; i++)
                {
                    // A copy of the loop index, so the callback closure captures a fixed index
                    // rather than the loop variable.
                    int temp = i;
                    // Each alert shows the item count multiplied by the number bought. For
                    // example, 5 per goods times 3 bought shows 15.
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(pg.items[temp].id, pg.items[temp].count * msg.num, 0, false, false);
                    if (pg.items[temp].id == vipLeveUpitem)
                    {
                        Singleton<CommonNewItemsAlertView>.Instance.CallBack = () =>
                        {
                            PGift pg2 = new PGift();
                            pg2.id = vipLeveUpitem;
                            Singleton<com.game.module.GetTrumpEffectView.CommonGetTreasureView>.Instance.OpenGetSpecialFromChoujiang(pg2, pg.items[temp].count);
                        };
                    }
                }
                // Called after every item has been queued, so the alert opens once with all of
                // them.
                Singleton<CommonNewItemsAlertView>.Instance.addComplete(false, false);
            }
            DataUpdate(UPDATE_GOODSINFO);
        }
        /// <summary>
        /// Removes entries with the given id from one page. The page must exist, because
        /// limit[page] is indexed directly.
        /// </summary>
        public void RemoveLimitGoods(byte page, uint id)
        {
            List<PLimitGoods> list = limit[page];
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].id == id)
                {
                    list.RemoveAt(i);
                }
            }
        }
        /// <summary>
        /// Linear scan of one page. A missing id returns null, and a missing page throws from the
        /// dictionary indexer.
        /// </summary>
        public PLimitGoods GetLimitGoods(byte page, uint id)
        {
            List<PLimitGoods> list = limit[page];
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].id == id)
                {
                    return list[i];
                }
            }
            return null;
        }

        /// <summary>
        /// 从所有页中查找商品
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public PLimitGoods GetLimitGoodsFromAll(uint id)
        {
            if (limit == null)
                return null;
            PLimitGoods pLimitGoods = null;
            foreach (var page in limit.Keys)
            {
                pLimitGoods = GetLimitGoods(page, id);
                if (pLimitGoods != null)
                    return pLimitGoods;
            }
            return null;
        }
        /// <summary>
        /// The list is chosen from the view's currently selected pay mode: mode 1200 uses the
        /// second list. Entries are then matched on both price and the payMode argument. For
        /// example, price 6 with payMode 2 returns the val of the first entry whose key is 6 and
        /// type is 2. A missing list or no match gives an empty string.
        /// </summary>
        public string GetGoodsCode(int price, int payMode)
        {
            List<PKst> info = goodsCodeInfo;
            if (MallMainView.currSelectPayMode == 1200)
            {
                info = goodsCodeInfo2;
            }
            if (info != null)
            {
                for (int i = 0; i < info.Count; i++)
                {
                    PKst kst = info[i];
                    if (kst.key == price && kst.type == payMode)
                    {
                        return info[i].val;
                    }
                }
            }
            return string.Empty;
        }

        public void ApplyPlayerPayInfo()
        {
            MemoryStream stream = Module_45.write_45_3();
            gameNet.send(stream);
        }

        /// <summary>
        /// The server's reply comes back through updateBuyGoods with the same page and id.
        /// </summary>
        public void ApplyBuyGoods(byte page, uint id, uint num)
        {
            MemoryStream stream = Module_15.write_15_1(page, id, num);
            gameNet.send(stream);
        }

        public void ApplyGiftGoods(ulong roleId, byte page, uint id, uint num)
        {
            MemoryStream stream = Module_15.write_15_3(roleId, page, id, num);
            gameNet.send(stream);
        }

        public void UpdateMallDiscountGoodsMsg(MallDiscountGoodsMsg_15_10 msg)
        {
            MallDiscountGoodsMsgList = msg.list;
        }

        public void RequestBindDiamondAndCreditShopInfo()
        {
            // force skips the per-page cooldown in ApplyLimitInfo, so both pages are requested
            // every time.
            ApplyLimitInfo(3, true);
            ApplyLimitInfo(4, true);
        }

        public void ApplyMallDiscountGoodsMsg()
        {
            MemoryStream stream = Module_15.write_15_10();
            gameNet.send(stream);
        }

        /// <summary>
        /// Records the goods id as bought. For goods 100039, the bag's copies are handed to
        /// GoodsMindUseView, which opens only when there is at least one copy.
        /// </summary>
        public void UpdateMallDiscountGoodsBuyMsg(MallDiscountGoodsBuyMsg_15_11 msg)
        {
            MallDiscountGoodsMsgList.Add(msg.goodsId);
            if (msg.goodsId == 100039)
            {
                List<PGoods> tempPGList = Singleton<GoodsMode>.Instance.GetSameGoodsIdListByGoodsId(100039);
                Singleton<GoodsMindUseView>.Instance.pgoods = tempPGList;
                if (Singleton<GoodsMindUseView>.Instance.pgoods.Count > 0)
                {
                    Singleton<GoodsMindUseView>.Instance.OpenListView();
                }
            }
        }

        public void ApplyMallDiscountGoodsBuyMsg(uint goodsId)
        {
            MemoryStream stream = Module_15.write_15_11(goodsId);
            gameNet.send(stream);
        }

        /// <summary>
        /// Throttles page requests. The first request for a page always sends. After that, a call
        /// at timestamp 1000 sets the next allowed time to 1300. An unforced call at 1200 is
        /// dropped, while a forced one sends and moves the limit to 1500. Each send opens the
        /// waiting view.
        /// </summary>
        public void ApplyLimitInfo(byte page, bool force)
        {
            if (limitCd.ContainsKey(page))
            {
                if (!force && ServerTime.Instance.Timestamp < limitCd[page])
                {
                    return;
                }
            }
            else
            {
                limitCd.Add(page, 0);
            }

            limitCd[page] = ServerTime.Instance.Timestamp + 300;
            MemoryStream stream = Module_15.write_15_2(page);
            gameNet.send(stream);
            Singleton<WaitingView>.Instance.OpenView();
        }

        public void ApplyGoodsCode()
        {
            MemoryStream stream = Module_45.write_45_5();
            gameNet.send(stream);
        }

        /// <summary>
        /// Stores the pending pay data before sending, because GetPayOrderInfo completes it when
        /// 45_6 arrives. The amount is cast to uint for the packet.
        /// </summary>
        public void ApplyPayOrderInfo(SDKPayData data)
        {
            _currentPayData = data;
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream stream = Module_45.write_45_6((uint)data.amount);
            gameNet.send(stream);
        }

        /// <summary>
        /// Pairs with ApplyPayOrderInfo. It closes the waiting view in every case. It attaches the
        /// server order number and submit time to the pending data, passes it to the SDK, and then
        /// clears it, so a second 45_6 without a new request only logs an error.
        /// </summary>
        public void GetPayOrderInfo(PayGioneePayOrderMsg_45_6 msg)
        {
            Singleton<WaitingView>.Instance.CloseView();

            if (_currentPayData == null)
            {
                Debug.LogError("错误的45_6回调!");
                return;
            }

            _currentPayData.extInfo = msg.order.ToString();
            _currentPayData.extInfo2 = msg.submitTime.ToString();
            MySDKManager.SDKPay(_currentPayData);

            _currentPayData = null;
        }

        public SDKPayData _currentPayData;

        /// <summary>
        /// Unlike IsMallShopLimitGoods, this checks every item of each goods on one page. An id of
        /// 0, a missing page, or no match all return null.
        /// </summary>
        public PLimitGoods GetPLimitgoods(byte pageType, uint goodsid)
        {
            List<PLimitGoods> listPLimitgoods = null;
            if (goodsid == 0)
            {
                return null;
            }

            if (limit.ContainsKey(pageType))
            {
                listPLimitgoods = limit[pageType];
                for (int j = 0; j < listPLimitgoods.Count; j++)
                {
                    for (int i = 0; i < listPLimitgoods[j].items.Count; i++)
                    {
                        if (listPLimitgoods[j].items[i].id == goodsid)
                        {
                            return listPLimitgoods[j];
                        }
                    }
                }
                return null;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Looks for the goods on page 3 first, then on page 1. The prompt text depends only on
        /// whether the player's bound diamonds cover the goods price. Both texts are formatted with
        /// the item name and the price.
        /// </summary>
        public void ShowAutoBuyView(uint itemId, string confirmCommand, bool useBindDiamond, com.game.Public.Confirm.ClickCallback okFun, com.game.Public.Confirm.ClickCallback cancelFun = null)
        {
            string itemName = BaseDataMgr.instance.GetDataById<SysItemVo>(itemId).name;
            PLimitGoods goods = GetPLimitgoods(3, itemId); //绑石商城优先找绑石商品
            if (goods == null)
            {
                goods = GetPLimitgoods(1, itemId);//如果绑钻商城没有找到限购商品就从钻石商城找
            }
            useBindDiamond = MeVo.instance.bindingDiamond >= goods.price; //如果绑钻够就使用绑钻
            string str;
            if (useBindDiamond)
            {
                str = string.Format(LanguageManager.GetWord("MallMode_300"), itemName, goods.price);
            }
            else
            {
                str = string.Format(LanguageManager.GetWord("MallMode_200"), itemName, goods.price);
            }

            com.game.Public.Confirm.ConfirmMgr.Instance.ShowCommonAlert2(str, confirmCommand, okFun, LanguageManager.GetWord("ConfirmView.Ok"), cancelFun, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        public bool CanGif
        {
            get
            {
                // Gifting needs VIP 8 or higher and a FightPoint of at least 30000. Failing either
                // check returns false.
                if (MeVo.instance.vip < 8 || MeVo.instance.FightPoint < 30000)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// A shared buffer. Each getListPlimitgoods call clears and refills it, so a caller still
        /// holding an earlier result sees it change.
        /// </summary>
        public List<PLimitGoods> listPGoods;

        /// <summary>
        /// Collects the page's open goods (isClose 0) into the shared buffer. It skips saleType 6
        /// goods whose count has reached 0 and skips duplicate references. A missing page gives an
        /// empty buffer.
        /// </summary>
        public List<PLimitGoods> getListPlimitgoods(byte pageType, byte subType)
        {
            List<PLimitGoods> tempList = null;
            if (listPGoods == null)
            {
                listPGoods = new List<PLimitGoods>();
            }
            else
            {
                listPGoods.Clear();
            }

            if (limit.ContainsKey(pageType))
            {
                tempList = limit[pageType];
                foreach (PLimitGoods pLimit in tempList)
                {
                    if (listPGoods.Contains(pLimit) == false && pLimit.isClose == 0)
                    {
                        if (pLimit.saleType == 6 && pLimit.count == 0)
                        {
                            continue;
                        }
                        listPGoods.Add(pLimit);
                    }
                }
            }
            return listPGoods;
        }

        /// <summary>
        /// Returns the live page list, so changes made by the caller show up in limit. A missing
        /// page gives a new empty list that is not stored.
        /// </summary>
        public List<PLimitGoods> getPlimitgoods(byte pageType)
        {
            if (limit.ContainsKey(pageType))
            {
                return limit[pageType];
            }
            return new List<PLimitGoods>();
        }

        public List<PLimitGoods> GetMallGoodsByPageAndSaleType(byte pageType, byte saleType)
        {
            if (limit.ContainsKey(pageType))
            {
                // FindAll returns a new list, so the caller can change it without touching limit.
                return limit[pageType].FindAll(o => o.saleType == saleType);
            }

            return new List<PLimitGoods>();
        }
        private Dictionary<byte, List<PSubTypeInfo>> dictSubType = new Dictionary<byte, List<PSubTypeInfo>>();//key 父类型，页面id。

        /// <summary>
        /// Grows the pooled left items to itemsCount but never shrinks the pool. Item i is shown
        /// only when i &lt; itemsCount and its subtype has at least one listed goods; list_subType
        /// must hold at least itemsCount entries. If the current toggle is missing or inactive, the
        /// topmost active item is selected and its subtype is stored. The parent needs a UIGrid.
        /// </summary>
        public void MakeLeftItems(GameObject parent, byte openType, int itemsCount, GameObject subTypePrefab, List<PSubTypeInfo> list_subType)
        {
            if (parent == null || subTypePrefab == null)
            {
                return;
            }

            int leftItemCount = list_leftItem.Count;
            if (leftItemCount < itemsCount)
            {
                for (int i = 0; i < itemsCount - leftItemCount; i++)
                {
                    GameObject go = NGUITools.AddChild(parent, subTypePrefab);
                    list_leftItem.Add(go);
                }
            }
            List<LeftSubType> list_leftSub = new List<LeftSubType>();
            LeftSubType tmpCurrToggle = null;
            for (int i = 0; i < list_leftItem.Count; i++)
            {
                if (i < itemsCount && getListPlimitgoods(openType, list_subType[i].subType).Count != 0)//按类型取出消息条数大于0的才赋值
                {
                    list_leftItem[i].SetActive(true);
                    LeftSubType leftSub = list_leftItem[i].AddMissingComponent<LeftSubType>();
                    leftSub.SetInfo(list_leftItem[i], openType, list_subType[i]);
                    list_leftSub.Add(leftSub);
                    if (leftSub.isCurrToggle)
                    {
                        tmpCurrToggle = leftSub;
                    }
                }
                else
                {
                    list_leftItem[i].SetActive(false);
                }
            }

            // activeInHierarchy also depends on the parent chain, so an inactive parent forces the
            // reselection branch.
            if (tmpCurrToggle == null || !tmpCurrToggle.leftItem.activeInHierarchy)
            {
                foreach (LeftSubType leftSub in list_leftSub)
                {
                    if (leftSub.leftItem.activeInHierarchy)//让靠最上的选项卡选中
                    {
                        if (tmpCurrToggle != null)
                        {
                            tmpCurrToggle.btn_toggle.value = false;
                            tmpCurrToggle.isCurrToggle = false;
                        }

                        Singleton<MallMode>.Instance.subType = leftSub.subTypeInfo.subType;
                        leftSub.btn_toggle.value = true;
                        break;
                    }
                }
            }
            subTypePrefab.SetActive(false);
            parent.GetComponent<UIGrid>().Reposition();
        }
        /// <summary>
        /// PSubTypeInfo列表排序函数
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public int CompareListsubTypeFunc(PSubTypeInfo left, PSubTypeInfo right)
        {
            if (left.subType < right.subType)
            {
                return -1;
            }
            else if (left.subType > right.subType)
            {
                return 1;
            }

            return 0;
        }

        public GiftInitalChargeMsg_29_76 m_InitalInfo;
        /// <summary>
        /// Stores the initial-charge message, recomputes the first-pay status, and broadcasts. The
        /// message and its list must be non-null, because UpdateFirstPayState reads list.Count.
        /// </summary>
        public void UpdateInitalInfo(GiftInitalChargeMsg_29_76 msg)
        {
            m_InitalInfo = msg;
            UpdateFirstPayState();
            DataUpdate(UPDATE_INITAL_INFO);
        }

        /// <summary>
        /// Marks the entry matching both key and day as claimed (type 2). An unmatched pair changes
        /// nothing, but the status is still recomputed and broadcast. m_InitalInfo must already be
        /// set.
        /// </summary>
        public void UpdateInitalReward(byte id, byte day)
        {
            PKvt init = m_InitalInfo.list.Find(x => x.key == id && x.val == day);
            if (init != null)
                init.type = 2;
            UpdateFirstPayState();
            DataUpdate(UPDATE_INITAL_INFO);
        }

        public bool HasFristPay()
        {
            // Throws if no initial-charge info has arrived yet.
            return m_InitalInfo.list.Count > 0;
        }

        /// <summary>
        /// The cases are: an empty list gives CANNOT, any type-1 entry gives CANGET, and exactly
        /// three entries that are all type 2 give HASGET. For example, types [2,1,0] give CANGET,
        /// [2,2,2] give HASGET, and [2,2,0] or [2,2] give CANNOT.
        /// </summary>
        public void UpdateFirstPayState()
        {
            if (m_InitalInfo.list.Count == 0)
            {
                Singleton<MallMode>.Instance.firstPayStatus = FirstPayStatus.CANNOT;
            }
            else if (m_InitalInfo.list.Find(x => x.type == 1) != null)
            {
                Singleton<MallMode>.Instance.firstPayStatus = FirstPayStatus.CANGET;
            }
            else if (m_InitalInfo.list.Find(delegate(PKvt x) { return x.type != 2; }) == null && m_InitalInfo.list.Count == 3)
            {
                Singleton<MallMode>.Instance.firstPayStatus = FirstPayStatus.HASGET;
            }
            else
            {
                Singleton<MallMode>.Instance.firstPayStatus = FirstPayStatus.CANNOT;
            }
        }

        /// <summary>
        /// Returns the day of the first claimable entry. With no data or nothing claimable it falls
        /// back to day 1.
        /// </summary>
        public byte CanGetFristPayDay()
        {

            if (m_InitalInfo != null && m_InitalInfo.list != null)
            {
                PKvt kv = m_InitalInfo.list.Find(x => x.type == 1);
                if (kv != null)
                    return (byte)kv.val;
            }
            return 1;
        }

        /// <summary>
        /// Returns the first entry for that day, or null when there is no data or no match.
        /// </summary>
        public PKvt GetFristPayGiftKV(byte day)
        {
            if (m_InitalInfo != null && m_InitalInfo.list != null)
            {
                return m_InitalInfo.list.Find(x => x.val == day);
            }
            return null;
        }

        public enum FirstPayStatus
        {
            CANNOT = 1,
            CANGET = 2,
            HASGET = 3
        }

        /// <summary>
        /// Rebuilds the return-reward list from scratch and keeps only activities of type 1. A null
        /// message or info leaves the list empty, and the award tip is still recomputed.
        /// </summary>
        public void UpdateMsg_29_14(GiftPayActivityInfoMsg_29_14 msg)
        {
            payReturnRewardData.Clear();
            if (msg != null && msg.info != null)
            {
                foreach (PPayActivityInfo info in msg.info)
                {
                    if (info.type == 1)
                    {
                        payReturnRewardData.Add(info);
                    }
                }
            }
            CalcutePayHHHD();
            DataUpdate(UPDATE_PAYREWARDAWARD);
        }

        /// <summary>
        /// Patches only activities already in the list: their value, plus the state and times of
        /// matching data indexes. Unknown ids and indexes are ignored. Nothing is recomputed or
        /// broadcast when the message or its info is null.
        /// </summary>
        public void UpdateMsg_29_15(GiftUpdatePayActivityInfoMsg_29_15 msg)
        {
            if (msg != null && msg.info != null)
            {
                for (int i = 0; i < msg.info.Count; i++)
                {
                    PPayActivityInfo activityInfo = payReturnRewardData.Find(x => x.id == msg.info[i].id);
                    if (activityInfo != null)
                    {
                        activityInfo.value = msg.info[i].value;
                        if (msg.info[i].state != null && activityInfo.data != null)
                        {
                            for (int j = 0; j < msg.info[i].state.Count; j++)
                            {
                                PPayData payData = activityInfo.data.Find(x => x.index == msg.info[i].state[j].index);
                                if (payData != null)
                                {
                                    payData.state = msg.info[i].state[j].state;
                                    payData.times = msg.info[i].state[j].times;
                                }
                            }
                        }
                    }
                }
                CalcutePayHHHD();
                DataUpdate(UPDATE_PAYREWARDAWARD);
            }
        }
        /// <summary>
        /// Marks one reward index as claimed (state 2). The success message and the broadcast
        /// happen even when the id or index is not found.
        /// </summary>
        public void UpdateMsg_29_16(uint id, byte index)
        {
            PPayActivityInfo activityInfo = payReturnRewardData.Find(x => x.id == id);
            if (activityInfo != null)
            {
                if (activityInfo.data != null)
                {
                    PPayData payData = activityInfo.data.Find(x => x.index == index);
                    if (payData != null)
                    {
                        payData.state = 2;
                    }
                    CalcutePayHHHD();
                }
            }
            MessageManager.Show("领取成功", MessageManager.ShowType.NORMAL);
            DataUpdate(UPDATE_PAYREWARDAWARD);
        }

        /// <summary>
        /// Only the first activity in the list is considered. The tip shows when any of its data
        /// entries has state 1, and an empty list clears it.
        /// </summary>
        private void CalcutePayHHHD()
        {
            if (payReturnRewardData.Count > 0)
            {
                PPayActivityInfo payActivityInfo = GetPayGiftInfo();
                ShowGetAwardTips = false;
                if (payActivityInfo != null && payActivityInfo.data != null)
                {
                    for (int i = 0; i < payActivityInfo.data.Count; i++)
                    {
                        if (payActivityInfo.data[i].state == 1)
                        {
                            ShowGetAwardTips = true;
                            break;
                        }
                    }
                }
            }
            else
            {
                ShowGetAwardTips = false;
            }
        }

        /// <summary>
        /// The first stored activity, or null when there is none.
        /// </summary>
        public PPayActivityInfo GetPayGiftInfo()
        {
            if (payReturnRewardData.Count > 0)
            {
                return payReturnRewardData[0];
            }
            return null;
        }

        /// <summary>
        /// Recomputed by UpdateActivity on every page update from either limit handler.
        /// </summary>
        public bool isOpenHolidayCelebrations = false;

    }
}
