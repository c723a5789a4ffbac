/*
 * Caches the server's offer lists by category, keeps each list ordered, and notifies listeners
 * through DataUpdate codes. UpdateExchangeInfo replaces a category's list, and UpdateExchangeCount
 * lowers one offer's remaining count after an exchange. Separately, it checks config, bag contents
 * and level to decide whether any equipment exchange (config types 4 or 5) for the player's job
 * can be made, and stores the answer in EquipExchangeHHHDState. It recalculates and raises
 * UPDATE_EXCHANGE_EQUIP on every goods, money or level change.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using PCustomDataType;
using Proto;

namespace Assets.Scripts.com.game.module.MagicCrystalExchange
{
    public class MagicExchangeMode : BaseMode<MagicExchangeMode>
    {
        public const int UPDATE_EXCHANGE_INFO = 1;
        public const int UPDATE_EXCHANGE_ITEM = 2;
        public const int UPDATE_EXCHANGE_EQUIP = 3;

        /// <summary>
        /// Key is the category type, value is the list from the server; ExchangeView empties it
        /// through ClearCache when it closes.
        /// </summary>
        private Dictionary<uint, List<PDailyExchange>> dic = new Dictionary<uint, List<PDailyExchange>>();

        public List<SysExchangeCrystalTypeVo> GetExchangeTypes()
        {
            List<SysExchangeCrystalTypeVo> list = BaseDataMgr.instance.GetDataListByType<SysExchangeCrystalTypeVo>();

            return list;
        }

        public void UpdateExchangeInfo(DailyExchangeInfoMsg_17_1 msg)
        {
            if (dic.ContainsKey(msg.type))
            {
                dic.Remove(msg.type);
            }
            // The stored list is the same object that is sorted next, so the cached list ends up
            // sorted.
            dic.Add(msg.type, msg.list);
            SortList(msg.list);
            DataUpdate(MagicExchangeMode.UPDATE_EXCHANGE_INFO);
        }

        private void SortList(List<PDailyExchange> list)
        {
            list.Sort(SortFun);
        }

        /// <summary>
        /// An offer counts as sold out when it is limited (type not 0) and its count is 0. Sold-out
        /// offers go last; otherwise order is by ascending id. For example, a limited offer with id
        /// 2 and count 0 sorts after an unlimited offer with id 5.
        /// </summary>
        private int SortFun(PDailyExchange a, PDailyExchange b)
        {
            bool soldA = a.type != 0 && a.count == 0;
            bool soldB = b.type != 0 && b.count == 0;
            if (soldA == soldB)
            {
                if (a.id == b.id)
                    return 0;
                return (a.id < b.id) ? -1 : 1;
            }
            else
            {
                return (soldA) ? 1 : -1;
            }
        }

        /// <summary>
        /// Config entries of type 4 or 5 only recalculate the equipment state and raise
        /// UPDATE_EXCHANGE_EQUIP; the cache is left alone. Otherwise the first cached offer with
        /// the same id, searched across all categories, is handled, and the method returns.
        /// </summary>
        public void UpdateExchangeCount(DailyExchangeDoMsg_17_2 msg)
        {
            SysExchangeCrystalVo crystalVo = BaseDataMgr.instance.GetDataById<SysExchangeCrystalVo>(msg.id);
            if (crystalVo != null)
            {
                if (crystalVo.type == 4 || crystalVo.type == 5)
                {
                    CalculateEquipExchangeHHHD();
                    DataUpdate(MagicExchangeMode.UPDATE_EXCHANGE_EQUIP);
                    return;
                }
            }

            foreach (List<PDailyExchange> value in dic.Values)
            {
                foreach (PDailyExchange item in value)
                {
                    if (item.id == msg.id)
                    {
                        // Unlimited offers (type 0) keep their count, and no event is raised.
                        // Limited ones drop by msg.num with a floor of 0: count 3 with num 1
                        // becomes 2, and count 1 becomes 0. Only reaching 0 re-sorts, which moves
                        // the offer to the end.
                        if (item.type != 0)
                        {
                            int count = item.count;
                            count -= msg.num;
                            if (count <= 0)
                            {
                                item.count = 0;
                                SortList(value);
                            }
                            else
                            {
                                item.count = (ushort)count;
                            }
                            DataUpdateWithParam(MagicExchangeMode.UPDATE_EXCHANGE_ITEM, item);
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Null means the category was never fetched or was cleared; ExchangeView treats it as the
        /// signal to send request1.
        /// </summary>
        public List<PDailyExchange> GetExchangeInfo(uint type)
        {
            if (dic.ContainsKey(type))
            {
                return dic[type];
            }
            return null;
        }

        public void ClearCache()
        {
            dic.Clear();
        }

        /// <summary>
        /// True when at least one type 4 or 5 config entry for the player's job passes the level
        /// and bag check.
        /// </summary>
        public bool EquipExchangeHHHDState { get; set; }

        public override void Clear()
        {
            base.Clear();
            // Reset here after base.Clear.
            EquipExchangeHHHDState = false;
        }

        /// <summary>
        /// Stops at the first affordable entry. If the query returns null or nothing passes, the
        /// state is false.
        /// </summary>
        public void CalculateEquipExchangeHHHD()
        {
            List<SysExchangeCrystalVo> equipList = BaseDataMgr.instance.GetItems<SysExchangeCrystalVo>(x =>
            {
                return x.job == MeVo.instance.job && (x.type == 4 || x.type == 5);
            });

            if (equipList != null)
            {
                foreach (SysExchangeCrystalVo vo in equipList)
                {
                    if (EqiupCanExchange(vo.type, vo.job, vo.part))
                    {
                        EquipExchangeHHHDState = true;
                        return;
                    }
                }
            }
            EquipExchangeHHHDState = false;
        }

        public void OnDataReadyOK()
        {
            // Recalculates without raising an event.
            CalculateEquipExchangeHHHD();
        }

        public void OnGoodsUpdate()
        {
            CheckEquipExchange();
        }

        public void OnMoneyUpdate()
        {
            CheckEquipExchange();
        }

        public void OnLevelUpdate()
        {
            CheckEquipExchange();
        }

        private void CheckEquipExchange()
        {
            CalculateEquipExchangeHHHD();
            // The event is raised after every recalculation, whether or not the state changed.
            DataUpdate(MagicExchangeMode.UPDATE_EXCHANGE_EQUIP);
        }

        /// <summary>
        /// 获取符魂装备兑换对应职业列表
        /// </summary>
        public List<uint> GetEquipChangeJobList()
        {
            // Only the player's own job is ever added, so the result is empty or holds one job. It
            // is null only when the config query returns null.
            List<SysExchangeCrystalVo> equipList = BaseDataMgr.instance.GetItems<SysExchangeCrystalVo>(x =>
            {
                return x.type == 4 || x.type == 5;
            });

            if (equipList != null)
            {
                List<uint> ret = new List<uint>();
                foreach (SysExchangeCrystalVo vo in equipList)
                {
                    if (ret.Contains(vo.job))
                    {
                        continue;
                    }
                    if (vo.job == MeVo.instance.job)
                    {
                        ret.Add(vo.job);
                    }
                }
                ret.Sort();
                return ret;
            }
            return null;
        }

        /// <summary>
        /// 装备是否符合兑换条件
        /// </summary>
        public bool EqiupCanExchange(uint type, uint job, uint pos)
        {
            // Uses the first config row matching type, job and part. The exchange is possible when
            // the player's level is at least lvl_limit and the bag holds at least formula[1] of
            // goods formula[0]; for example, with formula [g, 10], holding 12 of g is enough.
            SysExchangeCrystalVo vo = BaseDataMgr.instance.GetItem<SysExchangeCrystalVo>(x =>
            {
                return x.type == type && x.job == job && x.part == pos;
            });

            if (vo != null)
            {
                return MeVo.instance.Level >= vo.lvl_limit && Singleton<GoodsMode>.Instance.getGoodsCountInBag(vo.formula[0]) >= vo.formula[1];
            }
            return false;
        }

        /// <summary>
        /// 制定职业装备是否符合兑换条件
        /// </summary>
        public bool EqiupCanExchange(uint job)
        {
            // True if any type 4 or 5 entry for the given job passes the same check as the
            // three-argument overload.
            List<SysExchangeCrystalVo> list = BaseDataMgr.instance.GetItems<SysExchangeCrystalVo>(x =>
            {
                return x.job == job && (x.type == 4 || x.type == 5);
            });

            if (list != null)
            {
                foreach (SysExchangeCrystalVo vo in list)
                {
                    if (EqiupCanExchange(vo.type, vo.job, vo.part))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 制定装备类型及职业装备是否符合兑换条件
        /// </summary>
        public bool EqiupCanExchange(uint type, uint job)
        {
            // Same as the job-only overload, but limited to one given type.
            List<SysExchangeCrystalVo> list = BaseDataMgr.instance.GetItems<SysExchangeCrystalVo>(x =>
            {
                return x.job == job && x.type == type;
            });

            if (list != null)
            {
                foreach (SysExchangeCrystalVo vo in list)
                {
                    if (EqiupCanExchange(vo.type, vo.job, vo.part))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }

}
