/*
 * Holds the latest off-hook info from the server and derives use counts, experience rates and the
 * reminder flag from it. UpdateInfo replaces the whole record, and UpdateHook patches one entry:
 * key 0 sets the remaining time, and any other key sets one bonus entry in expAdd. Both raise
 * UPDATE_INFO and recompute the tip flag, while DeleteGoods raises UPDATE_GOODS. Info starts null,
 * so until the first UpdateInfo call UpdateHook does nothing and the time and rate queries return
 * 0, null or an empty string. Rates are base experience scaled by multipliers in parts per 10000,
 * taken from the VIP table and from item records.
 */
namespace Com.Game.Module.OffHook
{
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.map;
    using com.game.module.test;
    using com.game.vo;
    using Com.Game.Module.Role;
    using PCustomDataType;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class OffHookMode : BaseMode<OffHookMode>
    {
        private bool _showTips;
        public const int UPDATE_INFO = 1;
        public const int UPDATE_GOODS = 2;
        /// <summary>
        /// Cap on remaining time, 72000, used by GetCanMaxUseCount.
        /// </summary>
        public const uint MAX_TIME = 0x11940;

        public Proto.RoleOffHookInfoMsg_3_57 info { get; private set; }

        /// <summary>
        /// The getter returns the flag computed by CheckTips; the setter passes the value to the
        /// base class and leaves that flag unchanged.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                return _showTips;
            }
            set
            {
                base.ShowTips = value;
            }
        }

        /// <summary>
        /// How many of item 100242 can be used now: the smaller of the count in the bag and the
        /// count that fits under MAX_TIME.
        /// </summary>
        public uint GetMaxUseCount()
        {
            uint goodsCountInBag = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100242, -1);
            uint canUseCount = this.GetCanMaxUseCount();
            return Math.Min(goodsCountInBag, canUseCount);
        }

        public uint GetCanMaxUseCount()
        {
            uint itemTime = uint.Parse(BaseDataMgr.instance.GetDataById<SysItemVo>(100242).value);
            uint remainTime = 0;
            if (this.info != null)
            {
                remainTime = this.info.remainTime;
            }
            // Whole items that fit in the room left below the cap: remainTime 36000 with an item
            // value of 7200 gives (72000 - 36000) / 7200 = 5. With no info yet, the whole cap
            // counts as free.
            uint canUseCount = (0x11940 - remainTime) / itemTime;
            return canUseCount;
        }

        public uint GetMaxAddUseCount(uint id)
        {
            if (this.info == null)
            {
                return 0;
            }
            SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>(id);
            int itemTime = int.Parse(dataById.value);
            uint key = id;
            // Item 101001 is stored under key 1 in expAdd; other items use their own id as the
            // key.
            if (id == 101001)
            {
                key = 1;
            }
            PKeyValue bonus = this.FindExpAddItem(key);
            uint bonusTime = (bonus != null) ? bonus.val : 0;
            // Counts items whose time fits in the base time this bonus does not yet cover:
            // remainTime 3600, bonus 1200 and item value 600 give 4; a bonus at or above
            // remainTime gives 0.
            uint useCount = (this.info.remainTime > bonusTime) ? (uint)((this.info.remainTime - bonusTime) / itemTime) : 0;
            return useCount;
        }

        public uint GetItemAddRemainTime(uint id)
        {
            if (this.info == null)
            {
                return 0;
            }
            uint key = id;
            if (id == 101001)
            {
                key = 1;
            }
            PKeyValue bonus = this.FindExpAddItem(key);
            uint bonusTime = (bonus != null) ? bonus.val : 0;
            return bonusTime;
        }

        /// <summary>
        /// Scans the level table from its last entry and returns the display row of the first entry
        /// whose lvl the player has reached, indexed by job starting at 1; null when no entry
        /// qualifies.
        /// </summary>
        public uint[] GetAwardDisplay()
        {
            List<SysOffHookVo> dataListByType = BaseDataMgr.instance.GetDataListByType<SysOffHookVo>(false);
            int index = dataListByType.Count - 1;
            while (index >= 0)
            {
                if (MeVo.instance.Level >= dataListByType[index].lvl)
                {
                    return dataListByType[index].display[MeVo.instance.job - 1];
                }
                index--;
            }
            return null;
        }

        private PCustomDataType.PKeyValue FindExpAddItem(uint id)
        {
            if ((this.info == null) || (this.info.expAdd == null))
            {
                return null;
            }
            // Linear search returning the first entry with the key.
            foreach (PCustomDataType.PKeyValue bonus in this.info.expAdd)
            {
                if (bonus.key == id)
                {
                    return bonus;
                }
            }
            return null;
        }

        public void UpdateHook(PCustomDataType.PKeyValue kv)
        {
            if (this.info != null)
            {
                // Key 0 carries the base remaining time; any other key upserts that bonus,
                // updating every entry with the key or appending the pair when none matches.
                if (kv.key == 0)
                {
                    this.info.remainTime = kv.val;
                }
                else
                {
                    if (this.info.expAdd == null)
                    {
                        this.info.expAdd = new List<PCustomDataType.PKeyValue>();
                    }
                    bool found = false;
                    foreach (PCustomDataType.PKeyValue bonus in this.info.expAdd)
                    {
                        if (bonus.key == kv.key)
                        {
                            bonus.val = kv.val;
                            found = true;
                        }
                    }
                    if (!found)
                    {
                        this.info.expAdd.Add(kv);
                    }
                }
                this.DataUpdate(1);
                this.CheckTips();
            }
        }

        public void UpdateInfo(Proto.RoleOffHookInfoMsg_3_57 msg)
        {
            this.info = msg;
            this.DataUpdate(1);
            // The reward tip opens only when hookTime is above 60 and goods are waiting, and
            // HookTip delays it until the scene is ready.
            if ((this.info.hookTime > 60) && (this.info.goods.Count > 0))
            {
                CoroutineManager.StartCoroutine(this.HookTip(), true);
            }
            this.CheckTips();
        }

        public void CheckTips()
        {
            if (this.info != null)
            {
                // The tip shows when base time is low and a refill item is in the bag, or when
                // base time outlasts the bonuses and a bonus item is in the bag.
                this._showTips = this.ChectTipsHOOKItme() || this.ChectTipsHOOKTime();
            }
        }

        public bool ChectTipsHOOKItme()
        {
            if (this.info != null)
            {
                // True when under 300 of base time remains and the bag holds item 100242.
                return ((this.info.remainTime < 300) && (Singleton<GoodsMode>.Instance.getGoodsCountInBag(100242, -1) != 0));
            }
            return false;
        }

        public bool ChectTipsHOOKTime()
        {
            if ((this.info != null) && (this.info.remainTime > 0))
            {
                uint bonusTimeTotal = 0;
                foreach (PCustomDataType.PKeyValue bonus in this.info.expAdd)
                {
                    bonusTimeTotal += bonus.val;
                }
                // Bonus times are summed; once together they reach remainTime there is nothing
                // left for another bonus item to cover, so no tip. Otherwise the tip shows if the
                // bag holds item 101002 or 101003.
                if (bonusTimeTotal >= this.info.remainTime)
                {
                    return false;
                }
                uint bonusItemCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(101002, -1) + Singleton<GoodsMode>.Instance.getGoodsCountInBag(101003, -1);
                return (bonusItemCount != 0);
            }
            return false;
        }

        /// <summary>
        /// Checks every frame while the first scene entry is still under way, then opens the
        /// OffHookTip view once, one second later, and ends.
        /// </summary>
        private IEnumerator HookTip()
        {
            while (true)
            {
                if (!Singleton<MapMode>.Instance.IsFirstInToScene)
                {
                    yield return new WaitForSeconds(1f);
                    Singleton<OffHookTip>.Instance.OpenView();
                    yield break;
                }
                yield return 0;
            }
        }

        public uint GetVipAdd()
        {
            // VIP multiplier in parts per 10000, from the VIP table entry for the player's VIP
            // level with 13 as the second argument; 10000 leaves expBase unchanged.
            SysVipDroitVo vo = BaseDataMgr.instance.GetGrowFreeTime(MeVo.instance.vip, 13);
            return uint.Parse(vo.value);
        }

        public void DeleteGoods()
        {
            if (this.info != null)
            {
                this.info.goods.Clear();
                this.DataUpdate(2);
                this.CheckTips();
            }
        }

        public uint GetItemAdd(uint itemId)
        {
            SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>(itemId);
            // The item's other field holds its rate bonus in parts per 10000, which the rate
            // methods add up.
            return uint.Parse(dataById.other);
        }

        public uint GetHookRate()
        {
            if (this.info == null)
            {
                return 0;
            }
            // The base rate is expBase scaled by the VIP multiplier: expBase 100 with a multiplier
            // of 12000 gives 120.
            uint baseRate = (uint)(this.info.expBase * (this.GetVipAdd() / ((float)10000f)));
            List<PCustomDataType.PKeyValue> expAdd = this.info.expAdd;
            if ((expAdd == null) || (expAdd.Count == 0))
            {
                return baseRate;
            }
            uint rate = baseRate;
            uint addRate = 0;
            foreach (PCustomDataType.PKeyValue bonus in expAdd)
            {
                if (bonus.val > 0)
                {
                    // Entries under key 1 count toward time only, never toward the rate.
                    if (bonus.key == 1)
                    {
                        continue;
                    }
                    uint itemId = bonus.key;
                    addRate += this.GetItemAdd(itemId);
                }
            }
            // Bonuses add up: two items of 2500 each give addRate 5000, so a base of 120 becomes
            // 180.
            rate = (uint)(baseRate * (1f + (addRate / ((float)10000f))));
            return rate;
        }

        public string GetHookRateDesc()
        {
            string str = string.Empty;
            if (this.info == null)
            {
                return str;
            }
            // Walks time segments [start, end, rate], each starting where the last ended, and
            // stops when an end does not move past the last one. Bonuses ending at 600 and 1800
            // with remainTime 3600 give 0-10, 10-30 and 30-60 minutes.
            uint[] rate = this.GetHookRate(0);
            uint lastEnd = 0;
            while (rate != null)
            {
                uint end = rate[1];
                if (end <= lastEnd)
                {
                    break;
                }
                str = str + ColorConst.Color4Text((rate[0] / 60) + "-" + (end / 60) + "分钟：") + ColorConst.Color1Text(rate[2] + "/min\n");
                lastEnd = end;
                rate = this.GetHookRate(end);
            }
            // When the first segment already ends at 0, for example with no bonuses and remainTime
            // 0, only the bare rate is shown.
            if ((str == string.Empty) && (rate != null))
            {
                str = ColorConst.Color1Text(rate[2] + "/min");
            }
            return str;
        }

        /// <summary>
        /// Describes the segment starting at time. Its end is the smallest bonus end after time, or
        /// remainTime when none lies ahead. Its rate counts only bonuses still running after time.
        /// With bonuses ending at 600 (2500) and 1800 (5000), time 0 gives end 600 and +7500, and
        /// time 600 gives end 1800 and +5000.
        /// </summary>
        public uint[] GetHookRate(uint time)
        {
            if (this.info == null)
            {
                return null;
            }
            uint baseRate = (uint)(this.info.expBase * (this.GetVipAdd() / ((float)10000f)));
            List<PCustomDataType.PKeyValue> expAdd = this.info.expAdd;
            if ((expAdd == null) || (expAdd.Count == 0))
            {
                // Without bonuses the single segment runs from time to remainTime at the base
                // rate.
                return new uint[] { time, this.info.remainTime, baseRate };
            }
            uint rate = 0;
            uint addRate = 0;
            uint end = 0;
            foreach (PCustomDataType.PKeyValue bonus in expAdd)
            {
                if (bonus.val > time)
                {
                    if (end == 0)
                    {
                        end = bonus.val;
                    }
                    else if (bonus.val < end)
                    {
                        end = bonus.val;
                    }
                    if (bonus.key == 1)
                    {
                        continue;
                    }
                    uint itemId = bonus.key;
                    addRate += this.GetItemAdd(itemId);
                }
            }
            if (end == 0)
            {
                end = this.info.remainTime;
            }
            rate = (uint)(baseRate * (1f + (addRate / ((float)10000f))));
            return new uint[] { time, end, rate };
        }
    }
}
