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

    /// <summary>
    /// Caches the last idle-time info from the server. Getters return 0, null or empty until the
    /// first UpdateInfo.
    /// </summary>
    public class OffHookMode : BaseMode<OffHookMode>
    {
        private bool _showTips;
        public const int UPDATE_INFO = 1;
        public const int UPDATE_GOODS = 2;
        /// <summary>
        /// This is 72000, the cap that GetCanMaxUseCount subtracts remaining time from.
        /// </summary>
        public const uint MAX_TIME = 0x11940;

        public Proto.RoleOffHookInfoMsg_3_57 info { get; private set; }

        /// <summary>
        /// The getter returns the field set by CheckTips. The setter writes only to the base class,
        /// so assigning a value doesn't change what this getter returns.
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
        /// The smaller of the count of item 100242 owned and the count that still fits under the
        /// time cap.
        /// </summary>
        public uint GetMaxUseCount()
        {
            uint goodsCountInBag = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100242, -1);
            uint num2 = this.GetCanMaxUseCount();
            return Math.Min(goodsCountInBag, num2);
        }

        public uint GetCanMaxUseCount()
        {
            // The item's value field is the time one item adds. With value 3600 and remainTime
            // 10000: (72000-10000)/3600 = 17, rounded down.
            uint num = uint.Parse(BaseDataMgr.instance.GetDataById<SysItemVo>(100242).value);
            uint num2 = 0;
            if (this.info != null)
            {
                num2 = this.info.remainTime;
            }
            uint num3 = (0x11940 - num2) / num;
            return num3;
        }

        public uint GetMaxAddUseCount(uint id)
        {
            if (this.info == null)
            {
                return 0;
            }
            SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>(id);
            int num = int.Parse(dataById.value);
            uint key = id;
            // Item 101001 is stored under key 1 in expAdd, so lookups must translate it.
            if (id == 101001)
            {
                key = 1;
            }
            PKeyValue value2 = this.FindExpAddItem(key);
            uint num3 = (value2 != null) ? value2.val : 0;
            // With remainTime 7200, a running bonus of 3600 and an item value of 1800, this gives
            // (7200-3600)/1800 = 2.
            uint num4 = (this.info.remainTime > num3) ? (uint)((this.info.remainTime - num3) / num) : 0;
            return num4;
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
            PKeyValue value2 = this.FindExpAddItem(key);
            uint num2 = (value2 != null) ? value2.val : 0;
            return num2;
        }

        public uint[] GetAwardDisplay()
        {
            List<SysOffHookVo> dataListByType = BaseDataMgr.instance.GetDataListByType<SysOffHookVo>(false);
            // Scans from the last row down and takes the first row the player's level reaches, so
            // rows must be in ascending lvl order. job is 1-based. Returns null below the lowest
            // level.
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
            foreach (PCustomDataType.PKeyValue value2 in this.info.expAdd)
            {
                if (value2.key == id)
                {
                    return value2;
                }
            }
            return null;
        }

        public void UpdateHook(PCustomDataType.PKeyValue kv)
        {
            if (this.info != null)
            {
                // Key 0 replaces the remaining time. Any other key updates the matching bonus
                // entries in place, or is appended when absent.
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
                    bool flag = false;
                    foreach (PCustomDataType.PKeyValue value2 in this.info.expAdd)
                    {
                        if (value2.key == kv.key)
                        {
                            value2.val = kv.val;
                            flag = true;
                        }
                    }
                    if (!flag)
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
            // The popup is only shown after more than 60 of idle time with goods waiting.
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
                // The badge shows if either the time item or the bonus item condition holds.
                this._showTips = this.ChectTipsHOOKItme() || this.ChectTipsHOOKTime();
            }
        }

        public bool ChectTipsHOOKItme()
        {
            if (this.info != null)
            {
                // True when under 300 of time remains and item 100242 is in the bag.
                return ((this.info.remainTime < 300) && (Singleton<GoodsMode>.Instance.getGoodsCountInBag(100242, -1) != 0));
            }
            return false;
        }

        public bool ChectTipsHOOKTime()
        {
            if ((this.info != null) && (this.info.remainTime > 0))
            {
                uint num = 0;
                foreach (PCustomDataType.PKeyValue value2 in this.info.expAdd)
                {
                    num += value2.val;
                }
                // If the bonus timers together already cover the remaining time, no badge is shown
                // for bonus items.
                if (num >= this.info.remainTime)
                {
                    return false;
                }
                uint num2 = Singleton<GoodsMode>.Instance.getGoodsCountInBag(101002, -1) + Singleton<GoodsMode>.Instance.getGoodsCountInBag(101003, -1);
                return (num2 != 0);
            }
            return false;
        }

        private IEnumerator HookTip()
        {
            while (true)
            {
                if (!Singleton<MapMode>.Instance.IsFirstInToScene)
                {
                    // Waits until the first scene entry is over, then one more second, before
                    // opening the tip. Otherwise it retries every frame.
                    yield return new WaitForSeconds(1f);
                    Singleton<OffHookTip>.Instance.OpenView();
                    yield break;
                }
                yield return 0;
            }
        }

        public uint GetVipAdd()
        {
            SysVipDroitVo vo = BaseDataMgr.instance.GetGrowFreeTime(MeVo.instance.vip, 13);
            return uint.Parse(vo.value);
        }

        public void DeleteGoods()
        {
            if (this.info != null)
            {
                // Clears goods, then notifies UPDATE_GOODS (2) and refreshes the badge.
                this.info.goods.Clear();
                this.DataUpdate(2);
                this.CheckTips();
            }
        }

        public uint GetItemAdd(uint itemId)
        {
            SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>(itemId);
            return uint.Parse(dataById.other);
        }

        public uint GetHookRate()
        {
            if (this.info == null)
            {
                return 0;
            }
            // The VIP value is in 1/10000 units. With expBase 200 and VIP 15000, the rate is 300.
            // The float result is truncated.
            uint num = (uint)(this.info.expBase * (this.GetVipAdd() / ((float)10000f)));
            List<PCustomDataType.PKeyValue> expAdd = this.info.expAdd;
            if ((expAdd == null) || (expAdd.Count == 0))
            {
                return num;
            }
            uint num2 = num;
            uint num3 = 0;
            foreach (PCustomDataType.PKeyValue value2 in expAdd)
            {
                if (value2.val > 0)
                {
                    // The key 1 entry adds nothing to the rate sum.
                    if (value2.key == 1)
                    {
                        continue;
                    }
                    uint itemId = value2.key;
                    num3 += this.GetItemAdd(itemId);
                }
            }
            // Bonus values are also in 1/10000 units. A base of 200 with a 5000 bonus gives
            // 200*1.5 = 300.
            num2 = (uint)(num * (1f + (num3 / ((float)10000f))));
            return num2;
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
            uint num = 0;
            while (rate != null)
            {
                uint num2 = rate[1];
                if (num2 <= num)
                {
                    break;
                }
                str = str + ColorConst.Color4Text((rate[0] / 60) + "-" + (num2 / 60) + "分钟：") + ColorConst.Color1Text(rate[2] + "/min\n");
                num = num2;
                rate = this.GetHookRate(num2);
            }
            // If no segment was added, only the current rate is shown.
            if ((str == string.Empty) && (rate != null))
            {
                str = ColorConst.Color1Text(rate[2] + "/min");
            }
            return str;
        }

        public uint[] GetHookRate(uint time)
        {
            if (this.info == null)
            {
                return null;
            }
            uint num = (uint)(this.info.expBase * (this.GetVipAdd() / ((float)10000f)));
            List<PCustomDataType.PKeyValue> expAdd = this.info.expAdd;
            if ((expAdd == null) || (expAdd.Count == 0))
            {
                return new uint[] { time, this.info.remainTime, num };
            }
            uint num2 = 0;
            uint num3 = 0;
            uint num4 = 0;
            foreach (PCustomDataType.PKeyValue value2 in expAdd)
            {
                // Only bonuses still running after time count. The segment ends at the earliest of
                // their end values.
                if (value2.val > time)
                {
                    if (num4 == 0)
                    {
                        num4 = value2.val;
                    }
                    else if (value2.val < num4)
                    {
                        num4 = value2.val;
                    }
                    if (value2.key == 1)
                    {
                        continue;
                    }
                    uint itemId = value2.key;
                    num3 += this.GetItemAdd(itemId);
                }
            }
            // When no bonus outlasts time, the segment runs to remainTime.
            if (num4 == 0)
            {
                num4 = this.info.remainTime;
            }
            num2 = (uint)(num * (1f + (num3 / ((float)10000f))));
            return new uint[] { time, num4, num2 };
        }
    }
}
