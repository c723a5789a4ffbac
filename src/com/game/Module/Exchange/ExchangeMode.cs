/*
 * Holds the activity exchange list, the goods ids it consumes, PVP and tower points, and the
 * holiday celebration flags. Server data enters through SetActExchanges, UpdateDoActExchange and
 * SetPoint. Each of these changes state and then raises a DataUpdate code so listeners can
 * refresh. RequestActExchange and DoExchange only send requests. SetActExchanges runs
 * UpdateActivity, which runs UpdateActivityHHHd, and the second relies on the first having turned
 * countdowns into end times.
 */
using com.game.module.Role;
using com.game.module.SystemData;
using com.game.module.test;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Role;
using PCustomDataType;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
namespace Com.Game.Module.Exchange
{
    public class ExchangeMode : BaseMode<ExchangeMode>
    {
        public static readonly byte Type_TOWER = 2;
        /// <summary>
        /// Codes passed to DataUpdate so listeners can tell which part changed. Type_PVP and
        /// Type_TOWER are matched against the point message's type, and any other type raises no
        /// update.
        /// </summary>
        public static readonly int UPDATE_ACT_EXCHANGE = 5;
        public static readonly int UPDATE_DO_ACT_EXCHANGE = 6;
        public static readonly int UPDATE_PVP_POINT = 3;
        public static readonly int UPDATE_TOWER_POINT = 4;
        public static readonly byte Type_PVP = 1;
        public List<PExchange> ActExchanges = new List<PExchange>();
        public int DoActExchangeId;
        public HashSet<uint> ExchangeGoodsIds = new HashSet<uint>();
        private uint _timestamp;
        public bool isOpenHolidayCelebrations;
        public List<PExchange> pvpExchange = new List<PExchange>();
        public bool showHHHdHolidayCelebrations;
        public List<PExchange> towerExchange = new List<PExchange>();

        public uint PVPRefreshTime { get; private set; }

        public uint TowerRefreshTime { get; private set; }

        public uint PvpPoint { get; private set; }

        public uint TowerPoint { get; private set; }

        public void SetPoint(Proto.RolePointMsg_3_51 point)
        {
            if (point.type == Type_PVP)
            {
                this.PvpPoint = point.point;
                base.DataUpdate(UPDATE_PVP_POINT);
            }
            else if (point.type == Type_TOWER)
            {
                this.TowerPoint = Type_TOWER;
                this.TowerPoint = point.point;
                base.DataUpdate(UPDATE_TOWER_POINT);
            }
        }

        /// <summary>
        /// The received list is kept by reference. ExchangeGoodsIds is rebuilt from every cost
        /// entry, and the HashSet keeps a good shared by several exchanges only once.
        /// </summary>
        public void SetActExchanges(List<PExchange> list)
        {
            this.ActExchanges = list;
            this.ExchangeGoodsIds.Clear();
            for (int i = 0; i < this.ActExchanges.Count; i++)
            {
                for (int j = 0; j < this.ActExchanges[i].costList.Count; j++)
                {
                    this.ExchangeGoodsIds.Add(this.ActExchanges[i].costList[j].id);
                }
            }
            this.UpdateActivity();
            base.DataUpdate(UPDATE_ACT_EXCHANGE);
        }

        /// <summary>
        /// True only while the flag is set and the latest end time kept by UpdateActivity is still
        /// after the current server time. It turns false by itself once that time passes.
        /// </summary>
        public bool ShowHHHdHolidayCelebrations => (this.showHHHdHolidayCelebrations && (this._timestamp > ServerTime.Instance.Timestamp));

        /// <summary>
        /// Adds the server time in place to each non-zero countdown: countdown 3600 at time 1000000
        /// becomes 1003600. _timestamp keeps the largest result. Because entries change in place,
        /// this runs once per newly received list.
        /// </summary>
        public void UpdateActivity()
        {
            List<PExchange> activeExchange;
            this._timestamp = 0;
            this.isOpenHolidayCelebrations = false;
            activeExchange = Singleton<ExchangeMode>.Instance.ActExchanges.FindAll(o => o.countdown != 0);
            if (activeExchange.Count > 0)
            {
                this.isOpenHolidayCelebrations = true;
                foreach (PExchange exchange in activeExchange)
                {
                    exchange.countdown += (uint) ServerTime.Instance.Timestamp;
                    if (exchange.countdown > this._timestamp)
                    {
                        this._timestamp = exchange.countdown;
                    }
                }
            }
            this.UpdateActivityHHHd();
        }

        public void UpdateActivityHHHd()
        {
            List<PExchange> activeExchange;
            this.showHHHdHolidayCelebrations = false;
            // Running entries are those whose end time is after now. The number held of the first
            // running entry's first cost good is compared with each entry's first cost. For
            // example, 5 held, a cost of 3 and 2 exchanges left sets the flag.
            activeExchange = Singleton<ExchangeMode>.Instance.ActExchanges.FindAll(o => o.countdown > ServerTime.Instance.Timestamp);
            if (activeExchange.Count > 0)
            {
                PGoods pgoods;
                pgoods = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(activeExchange[0].costList[0].id);
                ushort num = (pgoods != null) ? pgoods.count : (ushort) 0;
                foreach (PExchange exchange in activeExchange)
                {
                    if ((exchange.count > 0) && num >= exchange.costList[0].count)
                    {
                        this.showHHHdHolidayCelebrations = true;
                    }
                }
            }
        }

        public void UpdateDoActExchange(ushort id, ushort num)
        {
            this.DoActExchangeId = id;
            for (int j = 0; j < this.ActExchanges.Count; j++)
            {
                if (this.ActExchanges[j].id == id)
                {
                    // Only the first entry with this id is announced, with num times its
                    // per-exchange amount: 3 exchanges of an entry giving 2 shows 6 items.
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(this.ActExchanges[j].goodsId, (uint) (this.ActExchanges[j].num * num), 0, false, false);
                    Singleton<CommonNewItemsAlertView>.Instance.addComplete(false, false, string.Empty);
                    break;
                }
            }
            // Every entry with this id has its remaining count cut by num, for example 5 minus 3
            // leaves 2.
            for (int i = 0; i < this.ActExchanges.Count; i++)
            {
                if (this.ActExchanges[i].id == id)
                {
                    PExchange exchange = this.ActExchanges[i];
                    exchange.count = (ushort) (exchange.count - num);
                }
            }
            base.DataUpdate(UPDATE_DO_ACT_EXCHANGE);
        }

        public void RequestActExchange()
        {
            MemoryStream stream = Proto.Module_16.write_16_1();
            com.game.AppNet.gameNet.send(stream);
        }

        public void DoExchange(ushort id, ushort num)
        {
            MemoryStream stream = Proto.Module_16.write_16_2(id, num);
            com.game.AppNet.gameNet.send(stream);
        }

        public enum LimitType
        {
            No,
            Day,
            Time
        }
    }
}
