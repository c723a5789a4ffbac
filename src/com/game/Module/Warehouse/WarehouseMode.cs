/*
 * Holds client state for two warehouses: goods keyed by id, unlocked slot counts, the page being
 * shown and a move flag. Server data arrives through UpdateGoodsInfo, UpdateWarehoseCount and
 * DeleteGoods. These mark the affected page's position index as stale and raise UPDATE_GOODS or
 * UPDATE_BAG_COUNT for the views. GoodsPosDic rebuilds the slot-position index for curPage lazily,
 * on its next read.
 */
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Bag;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.utils;
using PCustomDataType;
using Proto;
using System.IO;
using UnityEngine;

namespace com.game.module.Warehouse
{
    internal class WarehouseMode : BaseMode<WarehouseMode>
    {
        public const int UPDATE_GOODS = 100;
        public const int UPDATE_BAG_COUNT = 101;

        /// <summary>
        /// Each warehouse starts with 20 unlocked slots. ReqUnLockBag ignores slots at or below 20.
        /// </summary>
        public const int CapacityStart = 20;
        public const int CapacityMax = 80;
        public int capacity = CapacityStart;//仓库1
        public int capacity1 = CapacityStart;//仓库2
        public byte curPage = BagModel.WAREHOUSE_POS_1;
        public bool canMove = true;


        /// <summary>
        /// 查找的话，把数组换成键值对
        /// </summary>
        public Dictionary<uint, PGoods> AllGoods = new Dictionary<uint, PGoods>();
        public Dictionary<uint, PGoods> AllGoods1 = new Dictionary<uint, PGoods>();

        /// <summary>
        /// Dirty flags for the two position indexes. They start true, so the first read builds each
        /// index.
        /// </summary>
        bool isUpdate1 = true;
        bool isUpdate = true;
        Dictionary<int, PGoods> goodsPosDic = new Dictionary<int, PGoods>();
        Dictionary<int, PGoods> goodsPosDic1 = new Dictionary<int, PGoods>();
        /// <summary>
        /// Index of curPage's goods by slot. If two goods report the same pos, the one enumerated
        /// last wins.
        /// </summary>
        public Dictionary<int, PGoods> GoodsPosDic
        {
            get
            {
                if (curPage == BagModel.WAREHOUSE_POS_1)
                {
                    if (isUpdate)
                    {
                        isUpdate = false;
                        goodsPosDic.Clear();
                        foreach (var item in AllGoods.Values)
                        {
                            goodsPosDic[item.pos] = item;
                        }
                    }
                    return goodsPosDic;
                }
                else
                {
                    if (isUpdate1)
                    {
                        isUpdate1 = false;
                        goodsPosDic1.Clear();
                        foreach (var item in AllGoods1.Values)
                        {
                            goodsPosDic1[item.pos] = item;
                        }
                    }
                    return goodsPosDic1;
                }
            }
        }

        public void UpdateGoodsInfo(GoodsInfoMsg_5_1 goodsInfo)
        {
            if (goodsInfo.repos == BagModel.WAREHOUSE_POS_1)
            {
                isUpdate = true;
                // Each entry replaces its old copy, and a count of 0 removes the item. Repos
                // values other than the two pages change nothing but still raise UPDATE_GOODS.
                foreach (var item in goodsInfo.goodsInfo)
                {
                    AllGoods.Remove(item.id);
                    if (item.count > 0)
                    {
                        AllGoods[item.id] = item;
                    }
                }
            }
            else if (goodsInfo.repos == BagModel.WAREHOUSE_POS_2)
            {
                isUpdate1 = true;
                foreach (var item in goodsInfo.goodsInfo)
                {
                    AllGoods1.Remove(item.id);
                    if (item.count > 0)
                    {
                        AllGoods1[item.id] = item;
                    }
                }
            }
            DataUpdate(UPDATE_GOODS);
        }

        public void UpdateWarehoseCount(byte repos, byte count)
        {
            if (repos == BagModel.WAREHOUSE_POS_1)
            {
                capacity = count;
            }
            else if (repos == BagModel.WAREHOUSE_POS_2)
            {
                capacity1 = count;
            }
            DataUpdate(UPDATE_BAG_COUNT);
        }

        public void ReqUnLockBag(int pos)
        {
            // Capacity comes from the page being shown, and clicking slot pos unlocks every slot
            // up to it. E.g. capacity 25 and pos 28 ask to unlock 3 slots, and the request is sent
            // only after the player confirms.
            int oldCount = Singleton<WarehouseMode>.Instance.curPage == BagModel.WAREHOUSE_POS_1 ? capacity : capacity1;
            if (pos <= CapacityStart)
            {
                return;
            }
            int len = pos - oldCount;
            SysItemVo itemTmp = BaseDataMgr.instance.GetDataById<SysItemVo>(ItemCode.BAGOPENITEM);
            string msg = string.Format(LanguageManager.GetWord("WarehouseMode_100"), ColorConst.GreenText(len.ToString()), itemTmp.name, ColorConst.GreenText(len.ToString()));

            ConfirmMgr.Instance.ShowOkCancelAlert(msg, "OK_CANCEL", () =>
            {
                // len is cast to byte, and curPage is read when the player confirms, not when the
                // alert opens.
                MemoryStream stream = Module_5.write_5_16(curPage, (byte)len);
                AppNet.gameNet.send(stream);
            });

        }

        /// <summary>
        /// Any pos other than page 1 removes the goods from page 2.
        /// </summary>
        public void DeleteGoods(int pos, List<uint> ids)
        {
            if (pos == BagModel.WAREHOUSE_POS_1)
            {
                isUpdate = true;
                foreach (var item in ids)
                {
                    AllGoods.Remove(item);
                }
            }
            else
            {
                isUpdate1 = true;
                foreach (var item in ids)
                {
                    AllGoods1.Remove(item);
                }
            }
            DataUpdate(UPDATE_GOODS);
        }
    }


}
