/*
 * Caches each store type's goods, refresh-button data and next refresh timestamp on the client,
 * and notifies listeners through DataUpdate when they change. The selected store is held in
 * shopType, which the parameterless methods read. CheckAndGetStoreItems asks StoreControl for data
 * when a store has never been loaded or its cached refresh time has passed. UpdateStoreItems
 * stores the sorted items and stamps the next refresh slot from GetNextRefreshTime. UpdateBuy
 * applies a purchase to the cached slot, and InitSayContent groups the configured talk lines by
 * store type so that GetRandomContent can read them.
 */
using System.Collections.Generic;
using System;
using Com.Game.Module.Manager;
using com.game.consts;
using com.game.data;
using com.game.module.test;
using com.game.manager;
using com.game.module.SystemData;
using com.game.utils;
using com.game.Public.Message;

namespace com.game.module.Store
{
    public class StoreMode : BaseMode<StoreMode>
    {
        /// <summary>
        /// Codes passed to DataUpdate so listeners can tell which part changed; this class itself
        /// raises only UPDATE_GOODS and UPDATE_BUYGOODS.
        /// </summary>
        public readonly int UPDATE_LIMITED = 1;
        public readonly int UPDATE_GOODS = 2;
        public readonly int UPDATE_GOLDGOODS = 3;
        public readonly int UPDATE_REFRESH = 4;
        public readonly int UPDATE_BUYGOODS = 5;

        /// <summary>
        /// One-based slot of the most recent purchase, set by UpdateBuy before listeners are
        /// notified.
        /// </summary>
        public byte buyPos;
        /// <summary>
        /// Store currently in view; CheckAndGetStoreItems, GetGridNum, the parameterless
        /// GetRefreshInfo and GetRandomContent all key on it.
        /// </summary>
        public StoreShopConst.StoreType shopType;
        public Dictionary<StoreShopConst.StoreType, RefreshVo> refreshInfos = new Dictionary<StoreShopConst.StoreType, RefreshVo>();
        public Dictionary<StoreShopConst.StoreType, List<PCustomDataType.PShopItem>> storeItems = new Dictionary<StoreShopConst.StoreType, List<PCustomDataType.PShopItem>>();//items
        public Dictionary<StoreShopConst.StoreType, List<string>> sayContents = new Dictionary<StoreShopConst.StoreType, List<string>>();
        /// <summary>
        /// Timestamps produced by TimeUtil.ConvertDateTimeInt, written in the same step as
        /// storeItems, so a type present in storeItems also has an entry here.
        /// </summary>
        public Dictionary<StoreShopConst.StoreType, uint> nextRefreshTimes = new Dictionary<StoreShopConst.StoreType, uint>();

        //得到商品的信息
        public List<PCustomDataType.PShopItem> GetStoreItems(StoreShopConst.StoreType shopType)
        {
            // Returns null rather than throwing when the store has not been loaded yet.
            if (storeItems.ContainsKey(shopType))
            {
                return storeItems[shopType];
            }
            return null;
        }
        //判断是否可以请求商品信息
        public void CheckAndGetStoreItems()
        {
            // A cached store is requested again only once its stored refresh time is earlier than
            // the server timestamp; e.g. cached at 14:30 with an 18:00 stamp, a check at 17:59
            // does nothing and one at 18:01 requests again.
            if (storeItems.ContainsKey(shopType))
            {
                uint nexttime = nextRefreshTimes[shopType];
                if (nexttime < ServerTime.Instance.Timestamp)
                {
                    Singleton<StoreControl>.Instance.GetStoreInfo(shopType);
                }
            }
            else
            {
                Singleton<StoreControl>.Instance.GetStoreInfo(shopType);
            }
        }
        //更新商品
        public void UpdateStoreItems(StoreShopConst.StoreType shopType, List<PCustomDataType.PShopItem> items, byte refreshType, uint refreshMoney, ushort num)
        {
            //根据pos升序排列
            items.Sort(delegate (PCustomDataType.PShopItem right, PCustomDataType.PShopItem left)
            {
                // Comparing the first argument to the second gives ascending pos order whatever
                // the parameter names say, so index pos - 1 in UpdateBuy lines up with slot pos as
                // long as slots are numbered from 1 without gaps.
                return right.pos.CompareTo(left.pos);
            });
            // The refresh deadline comes from the current server clock when the list arrives, not
            // from the server's data.
            uint nextRefreshTime = GetNextRefreshTime();
            // The first load creates the RefreshVo; later loads change the existing one in place,
            // so a reference already returned by GetRefreshInfo shows the new values.
            if (!storeItems.ContainsKey(shopType))
            {
                storeItems.Add(shopType, items);
                nextRefreshTimes.Add(shopType, nextRefreshTime);
                RefreshVo vo = new RefreshVo();
                vo.moneyType = refreshType;
                vo.money = refreshMoney;
                vo.num = num;
                refreshInfos.Add(shopType, vo);
            }
            else
            {
                storeItems[shopType] = items;
                nextRefreshTimes[shopType] = nextRefreshTime;
                refreshInfos[shopType].moneyType= refreshType;
                refreshInfos[shopType].money = refreshMoney;
                refreshInfos[shopType].num = num;
            }
            
            // Listeners are notified whether or not shopType is the store in view.
            DataUpdate(UPDATE_GOODS);
        }
        //购买商品
        public void UpdateBuy(StoreShopConst.StoreType shopType, byte pos)
        {
            this.buyPos = pos;
            List<PCustomDataType.PShopItem> items = storeItems[shopType];
            // pos is one-based; this throws if the store was never loaded or pos is outside
            // 1..Count.
            PCustomDataType.PShopItem item = items[pos - 1];
            item.count -= 1;
            uint goodsid = item.goodsId;
            long num = item.num;
            string goodsname;
            // Equipment ids take their name from the equipment table, all others from the goods
            // table.
            if (GoodsConst.IsEquip(goodsid))
            {

                goodsname = BaseDataMgr.instance.getEquipVo(goodsid).name;
            }
            else
            {
                goodsname = BaseDataMgr.instance.getGoodsVo(goodsid).name;
            }
            // The toast appears for every purchase, but listeners hear of it only when the
            // purchase belongs to the store in view.
            MessageManager.Show(LanguageManager.GetWord("StoreMode_200") + goodsname + "[00cc2d]X" + num, MessageManager.ShowType.NORMAL);

            if (this.shopType == shopType)
            {
                DataUpdate(UPDATE_BUYGOODS);
            }
        }

        public int GetGridNum()
        {
            // Reads the configured cell count for the current store type.
            return BaseDataMgr.instance.GetStoreVo((byte)shopType, 100u).cell_number;
        }

        //得到界面上刷新按钮的信息
        public RefreshVo GetRefreshInfo()
        {
            if (refreshInfos.ContainsKey(shopType))
            {
                return refreshInfos[shopType];
            }
            return null;
        }
        /// <summary>
        /// Same lookup as above for an explicit store type, also returning null when that store has
        /// not been loaded.
        /// </summary>
        public RefreshVo GetRefreshInfo(StoreShopConst.StoreType type)
        {
            if (refreshInfos.ContainsKey(type))
            {
                return refreshInfos[type];
            }
            return null;
        }

        /**
	     * 配置表里有西物品说的话
	     */
        public void InitSayContent()
        {
            // Every SysStoresVo row adds its talk line to the list for its type, so a type with
            // several rows gets several lines.
            Dictionary<uint, object>.ValueCollection die = BaseDataMgr.instance.GetDicByType<SysStoresVo>().Values;
            foreach (SysStoresVo vo in die)
            {
                string content = vo.talk;
                StoreShopConst.StoreType type = (StoreShopConst.StoreType)vo.type;
                List<string> contents = null;
                // Lines are appended without clearing, so a second call adds every line again.
                if (sayContents.ContainsKey(type))
                {
                    contents = sayContents[type];
                }
                else
                {
                    contents = new List<string>();
                    sayContents[type] = contents;
                }
                contents.Add(content);
            }
        }
        /**
         * 随即返回一条说的话
         */
        public string GetRandomContent()
        {
            List<string> contents = sayContents[shopType];
            int count = contents.Count;
            // The integer Random.Range excludes its upper bound, so index falls in 0..count-1;
            // this needs at least one line for the current store.
            int index = UnityEngine.Random.Range(0, count);
            return contents[index];
        }
        /**
         * 取得下次刷新的时间
         */
        public uint GetNextRefreshTime()
        {
            DateTime serverTime = TimeUtil.GetServerDateTime();
            // Refresh slots are 9:00, 12:00, 18:00 and 21:00 server time, each built as an offset
            // from today's 9:00.
            DateTime todayNineTime = new DateTime(serverTime.Year, serverTime.Month, serverTime.Day, 9, 0, 0);

            //判断当前时间属于哪个时间段下
            DateTime nextTime = todayNineTime;
            // Only the hour is checked: 14:30 takes the >= 12 branch and gives today 18:00, 08:59
            // falls through every branch and keeps today 9:00, and from 21:00 on the result rolls
            // to tomorrow 9:00.
            if (serverTime.Hour >= 21)
            {
                nextTime = nextTime.AddHours(24);//第二天的9点
            }
            else if (serverTime.Hour >= 18)
            {
                nextTime = nextTime.AddHours(12);//晚上的21点
            }
            else if (serverTime.Hour >= 12)
            {
                nextTime = nextTime.AddHours(9);//下午的18点
            }
            else if (serverTime.Hour >= 9)
            {
                nextTime = nextTime.AddHours(3);//中午的12点
            }
            // Converted to the same timestamp form that CheckAndGetStoreItems compares with
            // ServerTime.
            uint time = TimeUtil.ConvertDateTimeInt(nextTime);

            return time;
        }
        //获取下一次刷新时间字符串
        public string GetNexRefreshTimeStr()
        {
            // Uses the same hour boundaries as GetNextRefreshTime, so the label names the slot the
            // cache expires at; both must change together.
            DateTime serverTime = TimeUtil.GetServerDateTime();
            string time = LanguageManager.GetWord("StoreShopView.today9Hour");//9点
            if (serverTime.Hour >= 21)
            {
                time = LanguageManager.GetWord("StoreShopView.tomorrow9Hour");//21点
            }
            else if (serverTime.Hour >= 18)
            {
                time = LanguageManager.GetWord("StoreShopView.today21Hour");//18点
            }
            else if (serverTime.Hour >= 12)
            {
                time = LanguageManager.GetWord("StoreShopView.today18Hour");//12点
            }
            else if (serverTime.Hour >= 9)
            {
                time = LanguageManager.GetWord("StoreShopView.today12Hour");//9点
            }
            return time;
        }
    }
}
