/*
 * Keeps the client-side copy of the player's bag and answers inventory queries for the rest of the
 * game. Server batches arrive through UpdateGoodsInfo (adds, count changes, removals by zero
 * count) and DeleteGoods (removals by id). Both go through AddGoods and RemoveGoods, which keep
 * AllDic (keyed by instance id) as the master store. Those two also keep CountDic totals per
 * goodsId, the per-category dictionaries and the dirty flags in NeedUpdatePosDic in step. Slot
 * dictionaries are rebuilt lazily by GetPGoodsByCategory only when their flag is set. After each
 * batch, category flags tell other modules to recheck their tips, and the inherited DataUpdate
 * notifications go out. UseGoods picks the server request, confirmation or guide for an item from
 * its SysItemVo type, subtype, id and direction.
 */
using Assets.Scripts;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Alchemy;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using Assets.Scripts.com.game.module.Blood;
using Assets.Scripts.com.game.module.Role;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.module.Tips;
using Assets.Scripts.com.game.module.WaBao;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.cardReward;
using com.game.module.Role.Equip;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.module.WorldLeader;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.OffHook;
using Com.Game.Module.Pet;
using PCustomDataType;
using Proto;
using System;
using System.Collections.Generic;
using Com.Game;
using UnityEngine;
using Com.Game.Module.Exchange;
using com.game.module.Synthesis;
using Com.Game.Module.Guild;
using Com.Game.Module.Copy;
using Com.Game.Module.Waiting;
using Com.Game.Module.SelectGift;
using Com.Game.Module.Role;
namespace Com.Game.Module.Role
{
    /// <summary>
    /// Used as a singleton through Singleton&lt;GoodsMode&gt;.Instance, which other methods here
    /// also use to call back into the same instance.
    /// </summary>
    public class GoodsMode : BaseMode<GoodsMode>
    {
        /// <summary>
        /// Notification code handed to the inherited DataUpdate; listeners tell events apart by
        /// these integers.
        /// </summary>
        public const int UPDATE_FASHION = 35;
        /// <summary>
        /// Raised by CheckCanUseGoods only when the computed can-use flag actually changes value,
        /// so repeated checks with the same result send nothing.
        /// </summary>
        public const int UPDATE_GOODS_CANUSE = 255;

        /// <summary>
        /// Selects which slot dictionary GetPGoodsByCategory returns and keys the NeedUpdatePosDic
        /// dirty flags. Item, Equip and All have their own branches; Debris and any other value,
        /// MaxFlag included, fall into the debris branch.
        /// </summary>
        public enum BagCategory
        {
            Item = 0,
            Debris,
            Equip,
            All,
            MaxFlag
        }

        /// <summary>
        /// Each value indexes a bool array sized MaxFlag that UpdateGoodsInfo and DeleteGoods fill
        /// through UpdateFlagsFunc and then pass to checkOtherModeUpdate.
        /// </summary>
        public enum UpdateCode : int
        {
            Update_Category_All = 0, //总物品
            Update_Category_Fabao, //法宝
            Update_Category_Materials, //材料
            Update_Category_Rune, //宝石
            Update_Category_Medicine, //药品
            Update_Category_Consumable, //消耗品
            Update_Category_Other, //其它
            Update_Category_Hunpo, //魂魄
            Update_Category_Debris,
            Update_Category_WingEquip,
            Update_Category_Book,
            MaxFlag
        }

        /// <summary>
        /// Compared with the result of VoUtils.GetGoodsType in the add, remove and flag paths. It
        /// is also cast to int and compared with SysItemVo.type in GetPGoodsByType. Equip is told
        /// apart by GoodsConst.IsEquip there rather than by config type.
        /// </summary>
        public enum GoodsType
        {
            GiftBag = 1,
            Recovery = 2,
            Gem = 3,
            Material = 4,
            Fabao = 5,
            Consumable = 6,
            Medicine = 7,
            PetEquip = 10,
            Tile = 11,
            WingEquip = 12,
            CardReward = 13,
            Other = 18,
            Debris = 20,
            Book = 22,
            Bingo = 23,
            Expire = 30,
            ActExchange = 50,
            Wardrobe = 52,
            Money = 99,
            Equip = 119,
            /// <summary>
            /// 红魂/结婚戒指/宠物魂
            /// </summary>
            BossHunPo = 2005,
            MaxFlag
        };

        public readonly uint GoodsId = 100000;
        public readonly uint RefineGoodsId = 113758;

        /// <summary>
        /// Repository codes. DeleteGoods acts only on GOODS_REPOS, CHIP_REPOS, EQUIP_BAG_REPOS,
        /// GEM_BAG_REPOS and GEM_BOOK_REPOS; a deletion naming any other code, EQUIP_REPOS
        /// included, is ignored after the version bump.
        /// </summary>
        public readonly byte GOODS_REPOS = 1; //物品仓库
        public readonly byte EQUIP_REPOS = 2; //装备仓库
        public readonly byte CHIP_REPOS = 4; //碎片仓库
        public readonly byte EQUIP_BAG_REPOS = 6; //装备栏
        public readonly byte GEM_BAG_REPOS = 5; //宝石栏
        public readonly byte GEM_BOOK_REPOS = 21; //宝石栏

        /// <summary>
        /// Notification codes sent through DataUpdate or DataUpdateWithParam. UPDATE_GOODS is sent
        /// once per batch, and also with an instance id for each removed stack.
        /// </summary>
        public readonly int UPDATE_GOODS = 1;
        public readonly int UPDATE_EQUIP = 2;
        public readonly int UPDATE_RUNE = 3;
        public readonly int UPDATE_GRID = 4;
        public readonly int UPDATE_PET_GOODS = 5;
        public readonly int UPDATE_MEDICINE = 7;
        public readonly int UPDATE_ADD_GOODS = 8;
        public readonly int UPDATA_COMBINE = 9;
        public readonly int UPDATE_QUICK_BUY = 12;
        public readonly int UPDATE_BossHunpo = 2005;
        public readonly int UPDATE_EQUIP_FIGHT = 33;
        public readonly int UPDATE_ELEMENT_CHANGE = 34;
        public readonly int UPDATE_BAG_COUNT = 111;

        /// <summary>
        /// Version counter exposed as goodsUpdate. It starts at 1 and is incremented at the start
        /// of every UpdateGoodsInfo and DeleteGoods call. A holder of an older value can therefore
        /// tell the bag has changed.
        /// </summary>
        private uint ver = 1;

        /// <summary>
        /// Set by UseGoods to the goodsId of the item whose combine request it just sent.
        /// </summary>
        public uint mergeGoodsId;
        public int currentGoodsUseCount;
        public uint currentGoodsGoodsid;

        /// <summary>
        /// Cached result of CheckCanUseGoods; Clear resets it to false.
        /// </summary>
        bool goodsCanUseTip;

        public bool GoodsCanUseTip
        {
            get { return goodsCanUseTip; }
        }

        public uint goodsUpdate
        {
            get { return ver; }
            private set { ver = value; }
        }

        /// <summary>
        /// Filled on first access from misc config record 1061. Each row holds an equipment id in
        /// column 0 followed by attribute values, one row per job.
        /// </summary>
        private uint[][] fristPayEquipAttrInfo;

        public uint[][] FristPayEquipAttrInfo
        {
            get
            {
                // The load repeats on later reads only if the loaded num array is itself null;
                // otherwise the first result is kept for the life of the instance.
                if (fristPayEquipAttrInfo == null)
                {
                    SysMiscClient misc = BaseDataMgr.instance.GetDataById<SysMiscClient>(1061);

                    fristPayEquipAttrInfo = misc.num;
                }

                return fristPayEquipAttrInfo;
            }
        }

        /// <summary>
        /// 获取首付装备对应属性的值
        /// </summary>
        /// <param name="job">职业</param>
        /// <param name="index">属性索引</param>
        /// <returns></returns>
        public uint GetFristPayEquipAttr(int job, int index)
        {
            // Job is 1-based and index is 0-based with column 0 skipped, because that column holds
            // the equipment id. For job 2 and index 0 this reads row 1, column 1.
            if (FristPayEquipAttrInfo != null)
            {
                return fristPayEquipAttrInfo[job - 1][index + 1];
            }

            return 0;
        }

        /// <summary>
        /// 是否首付装备
        /// </summary>
        /// <param name="equipId"></param>
        /// <returns></returns>
        public bool IsFristPayEquip(uint equipId)
        {
            if (FristPayEquipAttrInfo != null)
            {
                // True as soon as any row's first column equals equipId; a missing table gives
                // false.
                foreach (var item in FristPayEquipAttrInfo)
                {
                    if (item[0] == equipId)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Loaded by the field initializer, so the config data must already be available when the
        /// GoodsMode instance is constructed. Rows use the same layout as the first-pay table:
        /// equipment id in column 0, then attribute values.
        /// </summary>
        SysMiscClient goldEquip = BaseDataMgr.instance.GetDataById<SysMiscClient>(1056);
        /// <summary>
        /// 判断是否为假金装
        /// </summary>
        public bool IsFalseGoldEquip(PGoods _pGoodsInfo)
        {
            // Needs at least one entry in equip. Any polish attribute on the first entry rules the
            // item out; otherwise the item counts when its goodsId appears in column 0 of any row.
            if (_pGoodsInfo.equip[0].polishAttrs.Count != 0) return false;
            for (int i = 0; i < goldEquip.num.Length; i++)
            {
                if (goldEquip.num[i][0] == _pGoodsInfo.goodsId)
                    return true;
            }
            return false;
        }

        public uint GetGoldEquipAttr(int job, int index)
        {
            // Same indexing as GetFristPayEquipAttr: row job - 1, column index + 1.
            return goldEquip.num[job - 1][index + 1];
        }

        /// <summary>
        /// Builds a standalone PGoods that is not added to AllDic, with the fixed instance id 10000
        /// and the type taken from item config. A canAuction of 0 is already in the past, so the
        /// timestamp checks in this class treat it as unlocked.
        /// </summary>
        public PGoods GetPGoodsByGoodsId1(uint goodsid)
        {
            PGoods goods = new PGoods();
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsid);
            goods.id = 10000;
            goods.goodsId = goodsid;
            goods.type = (ushort)itemVo.type;
            goods.canAuction = 0;
            return goods;
        }

        /// <summary>
        /// Looks up by instance id (the AllDic key), not by bag slot; returns null when the id is
        /// unknown.
        /// </summary>
        public PGoods GetGoodsInPos(uint uid)
        {
            if (AllDic.ContainsKey(uid))
            {
                return AllDic[uid];
            }
            return null;
        }

        public uint GetGoodsIdInPos(uint uid)
        {
            PGoods goods = GetGoodsInPos(uid);
            // An unknown instance id maps to goodsId 0.
            return goods != null ? goods.goodsId : 0;
        }

        /// <summary>
        /// Master store of every stack in the bag, keyed by PGoods.id (instance id). Every other
        /// dictionary here holds the same PGoods objects, not copies.
        /// </summary>
        public Dictionary<uint, PGoods> AllDic = new Dictionary<uint, PGoods>();

        /// <summary>
        /// Total count per goodsId across all stacks, updated incrementally by AddGoods and
        /// RemoveGoods. An entry is not deleted when its total reaches 0.
        /// </summary>
        public Dictionary<uint, int> CountDic = new Dictionary<uint, int>();

        //所有物品字典
        public Dictionary<uint, PGoods> GoodsDic = new Dictionary<uint, PGoods>();

        //所有碎片Dic
        public Dictionary<uint, PGoods> DebrisDic = new Dictionary<uint, PGoods>();

        //所有物品(不包含装备和碎片)位置字典
        public Dictionary<int, PGoods> goodsPosDic = new Dictionary<int, PGoods>();

        //碎片位置字典
        public Dictionary<int, PGoods> debrisPosDic = new Dictionary<int, PGoods>();

        //装备位置字典
        public Dictionary<int, PGoods> equipPosDic = new Dictionary<int, PGoods>();

        //宝石位置字典
        public Dictionary<int, PGoods> gemPosDic = new Dictionary<int, PGoods>();

        //书籍位置字典
        public Dictionary<int, PGoods> bookPosDic = new Dictionary<int, PGoods>();

        //所有物品位置字典
        public Dictionary<int, PGoods> allPosDic = new Dictionary<int, PGoods>();

        //位置字典是否需要更新
        public Dictionary<BagCategory, bool> NeedUpdatePosDic = new Dictionary<BagCategory, bool>();

        //所有装备字典
        public Dictionary<uint, PGoods> EquipDic = new Dictionary<uint, PGoods>();

        //所有宝石字典
        public Dictionary<uint, PGoods> GemDic = new Dictionary<uint, PGoods>();

        //所有书籍字典
        public Dictionary<uint, PGoods> BookDic = new Dictionary<uint, PGoods>();

        /// <summary>
        /// 包裹容量
        /// </summary>
        public int capacity = 55;

        /// <summary>
        /// 垃圾装备数量
        /// </summary>
        public int rubbishNum = 0;

        /// <summary>
        /// Stays false until the first UpdateGoodsInfo call. Until then AddGoods and RemoveGoods do
        /// not adjust RubbishNum, and CheckRubbishEquip later recounts from scratch.
        /// </summary>
        public bool canCheckRubbishEquip = false;

        /// <summary>
        /// Starting and largest bag sizes; capacity starts at the same value as CapacityStart.
        /// </summary>
        public const int CapacityStart = 55;
        public const int CapacityMax = 100;

        public bool isShowCleanTip = true;
        public bool IsShowClearTip
        {
            get
            {
                // Needs both the local switch and the rubbish/VIP condition in CanShowCleanTip.
                return isShowCleanTip && CanShowCleanTip;
            }
        }

        public bool IsLE20PosInBag()
        {
            // Counts every stack in AllDic against capacity. With capacity 55 and 36 stacks, 19
            // slots are free and the result is true; with 35 stacks it is false.
            return this.capacity - this.AllDic.Count < 20;
        }

        public bool CanShowCleanTip
        {
            get
            {
                // At least 20 rubbish equipment stacks and a VIP level of 2 or more.
                return rubbishNum >= 20 && MeVo.instance.vip >= 2;
            }
        }

        public int RubbishNum
        {
            get
            {
                return rubbishNum;
            }
            set
            {
                rubbishNum = value;
            }
        }

        public List<PGoods> ShowMindUseItems = new List<PGoods>();

        bool _ShowMindUseItemOnLoad = false;

        /// <summary>
        /// 72000 seconds, that is 20 blocks of 3600, used by IsItemUpUseCount as the ceiling that
        /// the item's hours are filled up to.
        /// </summary>
        private uint AllTime = 72000; //欧皇秘宝

        public List<uint> equipIdList = new List<uint>();//装备Id队列
        public List<uint> equipHasSendIdList = new List<uint>();//已经发送的装备Id，若队列列为空却接收到6-5发过来的装备信息，则还是需要进行装备判断

        /// <summary>
        /// Main and secondary fight values per key, replaced as a whole by UpdateEquipFight from
        /// message 5-33 and read by GetUpdateEquipFight.
        /// </summary>
        public Dictionary<uint, ulong> m_EquipFight = new Dictionary<uint, ulong>();
        public Dictionary<uint, ulong> m_EquipFight2 = new Dictionary<uint, ulong>();//副属性战力

        public bool HavLoveGoods100800
        {
            get
            {
                // Checks the running total of goodsId 100250, not of 100800, and needs at least
                // one.
                return CountDic.ContainsKey(100250) && CountDic[100250] > 0;
            }
        }

        public bool HavLove_Strength_Stone
        {
            get
            {
                // True when CountDic holds at least 5 of goodsId 100252.
                return CountDic.ContainsKey(100252) && !(CountDic[100252] < 5);
            }
        }

    /// <summary>
    /// Cached answer for ShowTips. reCheckDebrisTips starts true and is set again by AddGoods and
    /// RemoveGoods for debris and boss hunpo, so the scan in ShowDebrisTips runs only after such a
    /// change.
    /// </summary>
    bool showDebrisTips = false;
        bool reCheckDebrisTips = true;
        override public bool ShowTips
        {
            get
            {
                return ShowDebrisTips();
            }
        }

        public override void Clear()
        {
            // Only the can-use flag is reset here; the bag dictionaries and counters are left as
            // they are.
            base.Clear();
            goodsCanUseTip = false;
        }

        public SysStrenthVo GetStrenCost(PEquipPos equipPos)
        {
            if (equipPos != null)
            {
                // Cost comes from the next level's row: an equipment slot at stren 9 reads
                // SysStrenthVo 10. The id is cast to ushort.
                SysStrenthVo nextStrenLv = BaseDataMgr.instance.GetDataById<SysStrenthVo>((ushort)(equipPos.stren + 1));
                return nextStrenLv;
            }
            return null;
        }

        //从背包取指定道具
        public int GetReposById(uint uid)
        {
            // Any stack held in AllDic is reported as GOODS_REPOS; unknown ids give 0.
            if (AllDic.ContainsKey(uid))
            {
                return GOODS_REPOS;
            }

            return 0;
        }

        /// <summary>
        /// 根据装备goodsid获取可镶嵌的宝石列表
        /// </summary>
        public List<PGoods> GetSmeltGemListByGoodsId(uint goodsId)
        {

            List<PGoods> lst = new List<PGoods>();
            // An equipment id with no SysEquipVo gives an empty list.
            SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsId);
            if (equipVo != null)
            {
                int[] gemType = equipVo.gem_type;
                // Copied into a list so the scan below can use Contains on the allowed gem
                // subtypes.
                List<int> IntList = new List<int>();
                foreach (int item in gemType)
                {
                    IntList.Add(item);
                }

                foreach (PGoods p in this.AllDic.Values)
                {
                    SysItemVo tempDataById = BaseDataMgr.instance.GetDataById<SysItemVo>(p.goodsId);
                    // Item type 3 matches GoodsType.Gem. The subtype must be one of the
                    // equipment's gem_type values.
                    if (tempDataById != null && tempDataById.type == 3 && IntList.Contains(tempDataById.subtype))
                    {
                        lst.Add(p);
                    }
                }
            }
            return lst;
        }

        /// <summary>
        /// 根据goodsid获取相同goodsId的vo
        /// </summary>
        public List<PGoods> GetSameGoodsIdListByGoodsId(uint goodsId)
        {
            List<PGoods> lst = new List<PGoods>();
            foreach (PGoods p in this.AllDic.Values)
            {
                if (p.goodsId == goodsId)
                {
                    lst.Add(p);
                }
            }
            return lst;
        }

        /// <summary>
        /// Sums the stacks by scanning AllDic. getGoodsCountInBag reads the same total from
        /// CountDic while the two are in step.
        /// </summary>
        public int GetGoodsNum(uint goodsId)
        {
            int num = 0;
            foreach (PGoods p in this.AllDic.Values)
            {
                if (p.goodsId == goodsId)
                {
                    num += p.count;
                }
            }
            return num;
        }

        /// <summary>
        /// 根据装备id获取可镶嵌的宝石列表
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public List<PGoods> GetSmeltGemListById(uint uid)
        {
            // Needs uid to be present in AllDic and to have equipment config, because both results
            // are used without a null check.
            SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(GetPGoodsById(uid).goodsId);
            return GetSmeltGemListByGoodsId((uint)equipVo.id);
        }

        public List<PGoods> GetEquipListInBag(bool checkAuction = false)
        {
            List<PGoods> list = new List<PGoods>();

            foreach (PGoods goods in this.EquipDic.Values)
            {
                // canAuction holds a timestamp; a stack passes once it is at or before ServerTime.
                // With canAuction 1000 and time 900 the difference is 100, so the stack is left
                // out when checkAuction is true. With checkAuction false every equipment stack
                // passes.
                if (((long)goods.canAuction - ServerTime.Instance.Timestamp <= 0) || !checkAuction)
                {
                    list.Add(goods);
                }
            }

            return list;
        }

        public List<PGoods> GetCanDestroySkillListInBag()
        {
            List<PGoods> list = new List<PGoods>();

            foreach (PGoods goods in this.AllDic.Values)
            {
                // Only stacks with a SysFurnaceItem entry whose canAuction time has passed.
                if (skillCanDestory(goods))
                {
                    list.Add(goods);
                }
            }
            // Ascending by item color, so lower colors come first. List.Sort does not keep the
            // order of equal colors.
            list.Sort((PGoods x, PGoods y) =>
            {
                SysItemVo lv = BaseDataMgr.instance.GetDataById<SysItemVo>(x.goodsId);
                SysItemVo rv = BaseDataMgr.instance.GetDataById<SysItemVo>(y.goodsId);
                return lv.color < rv.color ? -1 : (lv.color > rv.color ? 1 : 0);
            });
            return list;
        }

        public bool skillCanDestory(PGoods goods)
        {
            SysFurnaceItem _SysFurnaceItem = BaseDataMgr.instance.GetDataById<SysFurnaceItem>(goods.goodsId);
            if (_SysFurnaceItem != null)
            {
                if ((long)goods.canAuction - ServerTime.Instance.Timestamp <= 0)
                {
                    return true;
                }
            }
            return false;
        }

        private bool CheackSkillConsumeNum(SysSkillBaseVo skillvo, uint goodsid)
        {
            // Any skill with a next level gives false. Otherwise the result is true only when
            // goodsid is not the first element of any consume row.
            if (skillvo.next != 0) return false;
            bool IsUpGoods = true;
            for (int j = 0; j < skillvo.consume.Length; j++)
            {
                if (skillvo.consume[j][0] == goodsid)
                {
                    IsUpGoods = false;
                    break;
                }
            }
            if (IsUpGoods) return true;
            return false;
        }

        public List<PGoods> GetCanDestroyEquipListInBag_C4()
        {
            List<PGoods> list = new List<PGoods>();

            using (Dictionary<uint, PGoods>.ValueCollection.Enumerator enumerator = this.EquipDic.Values.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    PGoods equip = enumerator.Current;
                    SysEquipVo equipCfg = BaseDataMgr.instance.GetDataById<SysEquipVo>(equip.goodsId);
                    // Destroyable equipment below color 6 whose canAuction time has passed,
                    // excluding blood equipment. GetCanDestroyEquipListInBag_C5 takes the same
                    // filter with color 6 and above, so the two lists split the candidates by
                    // color.
                    if (equipCfg.destroy > 0 && equipCfg.color < 6 && ((long)equip.canAuction - ServerTime.Instance.Timestamp <= 0) && equipCfg.type != (int)GoodsConst.EquipType.BloodEquip)
                    {
                        list.Add(equip);
                    }
                }
            }

            // Ascending by equipment color.
            list.Sort((PGoods x, PGoods y) =>
            {
                SysEquipVo lv = BaseDataMgr.instance.GetDataById<SysEquipVo>(x.goodsId);
                SysEquipVo rv = BaseDataMgr.instance.GetDataById<SysEquipVo>(y.goodsId);
                return lv.color < rv.color ? -1 : (lv.color > rv.color ? 1 : 0);
            });
            return list;
        }
        public List<PGoods> GetCanDestroyEquipListInBag_C5()
        {
            List<PGoods> list = new List<PGoods>();

            using (Dictionary<uint, PGoods>.ValueCollection.Enumerator enumerator = this.EquipDic.Values.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    PGoods equip = enumerator.Current;
                    SysEquipVo equipCfg = BaseDataMgr.instance.GetDataById<SysEquipVo>(equip.goodsId);
                    // Same rules as the _C4 list, but only color 6 and above.
                    if (equipCfg.destroy > 0 && equipCfg.color >= 6 && ((long)equip.canAuction - ServerTime.Instance.Timestamp <= 0) && equipCfg.type != (int)GoodsConst.EquipType.BloodEquip)
                    {
                        list.Add(equip);
                    }
                }
            }

            list.Sort((PGoods x, PGoods y) =>
            {
                SysEquipVo lv = BaseDataMgr.instance.GetDataById<SysEquipVo>(x.goodsId);
                SysEquipVo rv = BaseDataMgr.instance.GetDataById<SysEquipVo>(y.goodsId);
                return lv.color < rv.color ? -1 : (lv.color > rv.color ? 1 : 0);
            });
            return list;
        }

        public List<PGoods> GetAllEquipsInBag()
        {
            List<PGoods> list = new List<PGoods>();
            foreach (PGoods goods in this.EquipDic.Values)
            {
                // Skips stacks with no equip record, then keeps only those whose canAuction time
                // has passed.
                if (goods.equip.Count > 0)
                {
                    if ((long)goods.canAuction - ServerTime.Instance.Timestamp <= 0)
                    {
                        list.Add(goods);
                    }
                }
            }
            return list;
        }
        //以下添加为了 翅膀界面，坐骑界面的装备
        public List<PGoods> GetAllWingEquips()
        {
            List<PGoods> list = new List<PGoods>();
            foreach (PGoods goods in this.EquipDic.Values)
            {
                // Filters on the server-sent PGoods.type, not on config; 7 here matches the wing
                // branch of UpdateGoodsInfo.
                if (goods.type == 7)
                {
                    list.Add(goods);
                }
            }
            return list;
        }
        public List<PGoods> GetAllMountEquips()
        {
            List<PGoods> list = new List<PGoods>();
            foreach (PGoods goods in this.EquipDic.Values)
            {
                // Type 8 here is the same value that UpdateGoodsInfo sends to
                // CheckBetterBloodEquip.
                if (goods.type == 8)
                {
                    list.Add(goods);
                }
            }
            return list;
        }

        public bool HasWingEquipInBag(byte pos)
        {
            if (Singleton<GoodsMode>.Instance.AllDic != null)
            {
                foreach (KeyValuePair<uint, PGoods> kvp in Singleton<GoodsMode>.Instance.AllDic)
                {
                    // Returns WingMode's verdict for the first type-7 stack in that slot in
                    // enumeration order; later stacks in the same slot are not examined. False
                    // when none match.
                    if (kvp.Value.type == 7 && kvp.Value.equip[0].pos == pos)
                    {
                        return Singleton<WingMode>.Instance.CheckEquipTips(kvp.Value);
                    }
                }
            }
            return false;
        }

        public List<PGoods> GetWingEquip(byte pos, byte grade)
        {
            List<PGoods> list = new List<PGoods>();
            if (Singleton<GoodsMode>.Instance.AllDic != null)
            {
                foreach (KeyValuePair<uint, PGoods> kvp in Singleton<GoodsMode>.Instance.AllDic)
                {
                    if (kvp.Value.type == 7)
                    {
                        SysEquipVo wingequipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(kvp.Value.goodsId);
                        // Same slot, and config level no higher than grade.
                        if (kvp.Value.equip[0].pos == pos && wingequipVo.lvl <= grade)
                        {
                            list.Add(kvp.Value);
                        }
                    }
                }
            }
            // Descending by the first equip record's fightPoint, strongest first.
            list.Sort((PGoods x, PGoods y) =>
            {
                return x.equip[0].fightPoint > y.equip[0].fightPoint ? -1 : (x.equip[0].fightPoint < y.equip[0].fightPoint ? 1 : 0);
            });
            return list;
        }

        //以上添加为翅膀界面
        public List<PGoods> GetPGoodsByType(GoodsType type)
        {
            List<PGoods> lst = new List<PGoods>();
            foreach (PGoods p in this.AllDic.Values)
            {
                // Equipment is matched only when asking for GoodsType.Equip. Every other stack is
                // compared by its SysItemVo.type, so that config must exist.
                if (GoodsConst.IsEquip(p.goodsId))
                {
                    if (type == GoodsType.Equip)
                    {
                        lst.Add(p);
                    }
                }
                else
                {
                    if (BaseDataMgr.instance.GetDataById<SysItemVo>(p.goodsId).type == (int)type)
                    {
                        lst.Add(p);
                    }
                }
            }
            return lst;
        }

        public uint GetFashionGoodsId(uint fashionId)
        {
            uint id = 0;
            foreach (PGoods p in this.AllDic.Values)
            {
                // 52 is GoodsType.Wardrobe. Each such item's config field other is parsed as the
                // fashion id, so it must be numeric because uint.Parse throws otherwise.
                if (p.type == 52)
                {
                    SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>(p.goodsId);
                    if (item != null)
                    {
                        uint itemFashionID = uint.Parse(item.other);
                        if (fashionId == itemFashionID)
                        {
                            // A bound stack (bind == 1) is returned at once. Otherwise the last
                            // matching unbound stack seen wins, and 0 means none matched.
                            if (p.bind == 1)
                            {
                                return p.id;
                            }
                            else
                            {
                                id = p.id;
                            }
                        }
                    }
                }
            }
            return id;
        }

        public bool FahionIsInBag(uint fashionId)
        {
            foreach (PGoods p in this.AllDic.Values)
            {
                if (p.type == 52)
                {
                    SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>(p.goodsId);
                    if (item != null)
                    {
                        uint itemFashionID = uint.Parse(item.other);
                        if (fashionId == itemFashionID)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }



        /// <summary>
        /// Position keys in the Item, Equip and Debris branches are display indices starting at 1,
        /// while the All branch keys by the server-sent pos. Each branch rebuilds only when its
        /// NeedUpdatePosDic flag is true, then clears the flag.
        /// </summary>
        public Dictionary<int, PGoods> GetPGoodsByCategory(BagCategory category)
        {
            //物品
            if (category == BagCategory.Item)
            {
                if (NeedUpdatePosDic.ContainsKey(category) && NeedUpdatePosDic[category])
                {
                    goodsPosDic.Clear();
                    List<PGoods> list = new List<PGoods>(GoodsDic.Values);
                    // Non-equipment stacks from GoodsDic, which as AddGoods fills it still
                    // includes debris and boss hunpo, numbered in dictionary enumeration order.
                    list = list.FindAll(o => { return !GoodsConst.IsEquip(o.goodsId); });
                    for (int i = 0; i < list.Count; ++i)
                    {
                        goodsPosDic.Add(i + 1, list[i]);
                    }
                    NeedUpdatePosDic[category] = false;
                }
                return goodsPosDic;
            }
            //装备
            else if (category == BagCategory.Equip)
            {
                if (NeedUpdatePosDic.ContainsKey(category) && NeedUpdatePosDic[category])
                {
                    equipPosDic.Clear();
                    List<PGoods> list = new List<PGoods>(GoodsDic.Values);
                    list = list.FindAll(o => { return GoodsConst.IsEquip(o.goodsId); });
                    // Equipment is numbered after sorting by descending fight point, so index 1 is
                    // the strongest.
                    list.Sort(SortCompare);
                    for (int i = 0; i < list.Count; ++i)
                    {
                        equipPosDic.Add(i + 1, list[i]);
                    }
                    NeedUpdatePosDic[category] = false;
                }
                return equipPosDic;
            }
            //全部
            else if (category == BagCategory.All)
            {
                if (NeedUpdatePosDic.ContainsKey(category) && NeedUpdatePosDic[category])
                {
                    allPosDic.Clear();
                    foreach (PGoods goods in GoodsDic.Values)
                    {
                        // When two stacks report the same pos, the first one kept stays and the
                        // duplicate is only logged.
                        if (allPosDic.ContainsKey(goods.pos))
                        {
                            Debug.LogError("GoodsDic中存在相同pos的道具 Goods1:" + goods.id + "Pos1:" + goods.pos
                                + " Goods2:" + allPosDic[goods.pos].id + "pos2:" + allPosDic[goods.pos].pos + "时间：" + ServerTime.Instance.Timestamp);
                        }
                        else
                        {
                            allPosDic.Add(goods.pos, goods);
                        }
                    }

                    NeedUpdatePosDic[category] = false;
                }
                return allPosDic;
            }
            //碎片
            else
            {
                if (NeedUpdatePosDic.ContainsKey(category) && NeedUpdatePosDic[category])
                {
                    List<PGoods> temp = new List<PGoods>(DebrisDic.Values);

                    // Composable debris is sorted toward the front, then larger counts first.
                    temp.Sort(CompareDebris);
                    debrisPosDic.Clear();
                    for (int i = 0; i < temp.Count; ++i)
                    {
                        PGoods gs = temp[i];
                        debrisPosDic.Add(i + 1, temp[i]);
                    }

                    NeedUpdatePosDic[category] = false;
                }
                return debrisPosDic;
            }
        }

        /// <summary>
        /// Descending fightPoint of the first equip record. Both stacks need at least one entry.
        /// </summary>
        public int SortCompare(PGoods l, PGoods r)
        {
            if (l.equip[0].fightPoint > r.equip[0].fightPoint)
            {
                return -1;
            }
            else if (l.equip[0].fightPoint < r.equip[0].fightPoint)
            {
                return 1;
            }
            return 0;
        }

        public PGoods GetPGoodsById(uint id)
        {
            if (this.AllDic.ContainsKey(id))
            {
                return this.AllDic[id];
            }
            return null;
        }

        public PGoods GetPGoodsByGoodsId(uint goodsId)
        {
            foreach (PGoods p in this.AllDic.Values)
            {
                if (p.goodsId == goodsId)
                {
                    return p;
                }
            }
            return null;
        }

        public uint GetIdByGoodsId(uint goodsId)
        {
            foreach (PGoods p in this.AllDic.Values)
            {
                if (p.goodsId == goodsId)
                {
                    return p.id;
                }
            }
            return 0;
        }


        public List<PGoods> GetPGoodsByTypeNew(GoodsType type)
        {
            List<PGoods> lst = new List<PGoods>();
            foreach (PGoods p in this.AllDic.Values)
            {
                if (VoUtils.GetGoodsType(p) == type)
                {
                    lst.Add(p);
                }
            }
            return lst;
        }

        public List<PGoods> GetPGoodsByTypeNew(GoodsType type, byte subType)
        {
            List<PGoods> lst = new List<PGoods>();
            foreach (PGoods p in this.AllDic.Values)
            {
                if (VoUtils.GetGoodsType(p) == type && VoUtils.GetGoodsSubType(p.goodsId) == subType)
                {
                    lst.Add(p);
                }
            }
            return lst;
        }

        /// <summary>
        /// 根据type pos获取装备列表
        /// </summary>
        /// <returns></returns>
        public List<PGoods> GetEquipListByTypePos(GoodsConst.EquipType t, byte pos)
        {
            List<PGoods> lst = new List<PGoods>();
            SysEquipVo vo;
            foreach (PGoods p in this.AllDic.Values)
            {
                if (p.equip.Count > 0)
                {
                    vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(p.goodsId);
                    if (vo != null)
                    {
                        if (vo.type == (int)t && vo.pos == pos)
                        {
                            lst.Add(p);
                        }
                    }
                }
            }
            return lst;
        }

        public List<PGoods> GetEquipListByTypePos(GoodsConst.EquipType t, byte pos, byte color)
        {
            List<PGoods> lst = new List<PGoods>();
            SysEquipVo vo;
            foreach (PGoods p in this.AllDic.Values)
            {
                if (p.equip.Count > 0)
                {
                    vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(p.goodsId);
                    if (vo != null)
                    {
                        if (vo.type == (int)t && vo.pos == pos && vo.color == color && vo.job == MeVo.instance.job)
                        {
                            lst.Add(p);
                        }
                    }
                }
            }
            return lst;
        }

        public int CompareDebris(PGoods left, PGoods right)
        {
            // A composable right-hand stack is placed first, then a composable left-hand one.
            // Otherwise larger counts come first: left 3 and right 7 gives 4, so the 7-stack
            // leads.
            bool rc = CheckDebirsComposite(right.goodsId);
            if (rc)
            {
                return 1;
            }
            bool lc = CheckDebirsComposite(left.goodsId);
            if (lc)
            {
                return -1;
            }
            return right.count - left.count;
        }

        public int CompareEquip(PGoods left, PGoods right)
        {
            SysEquipVo le = BaseDataMgr.instance.getEquipVo(left.goodsId);
            SysEquipVo re = BaseDataMgr.instance.getEquipVo(right.goodsId);

            // Higher color first, then higher goodsId, then higher instance id, which is why the
            // last two comparisons are negated.
            int r = re.color.CompareTo(le.color);
            if (r != 0) return r;

            r = left.goodsId.CompareTo(right.goodsId);
            if (r != 0) return -r;

            r = left.id.CompareTo(right.id);
            return -r;
        }

        /// <summary>
        /// Undoes AddGoods for one instance id. It takes the stack's count out of CountDic, marks
        /// the All view dirty and removes the stack from its category dictionary. Nothing happens
        /// for an id not in AllDic.
        /// </summary>
        private void RemoveGoods(uint id)
        {
            if (AllDic.ContainsKey(id))
            {
                PGoods goods = AllDic[id];

                // The type is read before the stack leaves AllDic so the right category branch can
                // run.
                GoodsType type = VoUtils.GetGoodsType(goods);

                AllDic.Remove(id);
                if (CountDic.ContainsKey(goods.goodsId))
                {
                    // A total smaller than this stack means the counts drifted apart. It is logged
                    // and clamped to 0 so the value never goes negative.
                    if (CountDic[goods.goodsId] >= goods.count)
                    {
                        CountDic[goods.goodsId] -= goods.count;
                    }
                    else
                    {
                        Debug.LogError("物品数量不同步 可能存在擅自修改PGoods数量的代码 id：" + goods.id + " goodsID: " + goods.goodsId);
                        CountDic[goods.goodsId] = 0;
                    }
                }
                NeedUpdatePosDic[BagCategory.All] = true;
                switch (type)
                {
                    case GoodsType.Debris:
                    case GoodsType.BossHunPo:
                        if (GoodsDic.ContainsKey(id))
                        {
                            GoodsDic.Remove(id);
                        }
                        if (goodsPosDic.ContainsKey(goods.pos))
                        {
                            goodsPosDic.Remove(goods.pos);
                        }
                        DebrisDic.Remove(id);
                        NeedUpdatePosDic[BagCategory.Debris] = true;
                        reCheckDebrisTips = true;
                        break;
                    case GoodsType.Equip:
                        if (GoodsDic.ContainsKey(id))
                        {
                            GoodsDic.Remove(id);
                        }
                        EquipDic.Remove(id);
                        if (goodsPosDic.ContainsKey(goods.pos))
                        {
                            goodsPosDic.Remove(goods.pos);
                        }
                        NeedUpdatePosDic[BagCategory.Equip] = true;
                        // Rubbish tracking runs only after the first batch has enabled it, which
                        // keeps this decrement in step with the full recount in CheckRubbishEquip.
                        if (canCheckRubbishEquip && VoUtils.IsRubbishEquip(goods))
                        {
                            RubbishNum--;
                        }
                        break;
                    case GoodsType.Book:
                        BookDic.Remove(id);
                        bookPosDic.Remove(goods.pos);
                        break;
                    default:
                        GoodsDic.Remove(id);
                        goodsPosDic.Remove(goods.pos);
                        NeedUpdatePosDic[BagCategory.Item] = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Registers a stack in AllDic, CountDic and its category dictionary and sets the matching
        /// dirty flags. In UpdateGoodsInfo it is always preceded by RemoveGoods for an existing id,
        /// so counts move by the full new value.
        /// </summary>
        private void AddGoods(PGoods goods)
        {
            GoodsType type = VoUtils.GetGoodsType(goods);

            if (AllDic.ContainsKey(goods.id))
            {
                // When the instance is already held, only the change is added: an old count of 3
                // and a new one of 5 add 2.
                int dg = goods.count - AllDic[goods.id].count;
                CountDic[goods.goodsId] += dg;
            }
            else
            { //bugly上出现CountDic[goods.goodsId]为null
                // Creates the entry first so the += below cannot hit a missing key.
                if (!CountDic.ContainsKey(goods.goodsId))
                {
                    CountDic[goods.goodsId] = 0;
                }

                CountDic[goods.goodsId] += goods.count;
            }
            AllDic[goods.id] = goods;
            NeedUpdatePosDic[BagCategory.All] = true;
            switch (type)
            {
                case GoodsType.Debris:
                case GoodsType.BossHunPo:
                    DebrisDic[goods.id] = goods;
                    GoodsDic[goods.id] = goods;
                    NeedUpdatePosDic[BagCategory.Debris] = true;
                    reCheckDebrisTips = true;
                    break;
                case GoodsType.Equip:
                    GoodsDic[goods.id] = goods;
                    EquipDic[goods.id] = goods;
                    NeedUpdatePosDic[BagCategory.Equip] = true;
                    // Counted only once tracking is on, mirroring the decrement in RemoveGoods.
                    if (canCheckRubbishEquip && VoUtils.IsRubbishEquip(goods))
                    {
                        RubbishNum++;
                    }
                    break;
                case GoodsType.Book:
                    BookDic[goods.id] = goods;
                    break;
                default:
                    GoodsDic[goods.id] = goods;
                    NeedUpdatePosDic[BagCategory.Item] = true;
                    break;
            }
        }

        public void CheckRubbishEquip()
        {
            // Full recount of rubbish equipment across EquipDic, replacing whatever the
            // incremental updates had accumulated.
            uint num = 0;
            foreach (KeyValuePair<uint, PGoods> item in Singleton<GoodsMode>.Instance.EquipDic)
            {
                if (VoUtils.IsRubbishEquip(item.Value))
                {
                    num++;
                }
            }
            RubbishNum = (int)num;
        }

        /// <summary>
        /// Applies one server batch of stack states. Each entry either replaces the stack with the
        /// same instance id, removes it when its count is 0, or adds it as new. Afterwards the
        /// other modules and listeners are told once for the whole batch.
        /// </summary>
        public void UpdateGoodsInfo(List<PGoods> goodsInfo)
        {
            // The first batch turns on incremental rubbish counting and schedules a full recount
            // two seconds later through vp_Timer.
            if (canCheckRubbishEquip == false)
            {
                canCheckRubbishEquip = true;
                vp_Timer.In(2, () =>
                {
                    CheckRubbishEquip();
                });
            }

            goodsUpdate++;
            // One slot per UpdateCode, set by UpdateFlagsFunc while the batch is walked and read
            // once by checkOtherModeUpdate at the end.
            bool[] updateFlags = new bool[(int)UpdateCode.MaxFlag];

            bool dbType = false;
            bool HasCost = false;
            bool HasWorldLeaderCost = false;
            bool HasCopyCost = false;
            List<PKeyValue> aa = new List<PKeyValue>();
            Singleton<GoodsView>.Instance.UpdateBagUseInfo();
            foreach (PGoods goods in goodsInfo)
            {
                SysItemVo goodsVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goods.goodsId);
                bool find = false;
                // These flags only ever go from false to true, so each ends up true if any entry
                // in the batch matched.
                if (!dbType && goodsVo != null)
                {
                    dbType = (goodsVo.type == 18 && goodsVo.subtype == 1);
                }
                if (!HasCost)
                {
                    HasCost = (goods.goodsId == Singleton<DarkBossModel>.Instance.GetCostGoodId());
                }
                if (!HasWorldLeaderCost)
                {
                    HasWorldLeaderCost = (goods.goodsId == Singleton<WorldLeaderMode>.Instance.GetGoodsId());
                }
                if (!HasCopyCost)
                {
                    HasCopyCost = goods.goodsId == 100069;
                }

                if (AllDic.ContainsKey(goods.id))
                {
                    PGoods tempGoods = AllDic[goods.id];

                    // An existing stack is removed first, so AddGoods starts from a clean state
                    // and CountDic drops by the old count before it rises by the new one.
                    RemoveGoods(goods.id);
                    if (goods.count != 0)
                    {
                        AddGoods(goods);
                        // On an increase, the replaced object's count is overwritten with the
                        // gain, so 3 going to 5 leaves it at 2. The auto-use popup gets the new
                        // object.
                        if (tempGoods.count < goods.count)
                        {
                            tempGoods.count = (ushort)(goods.count - tempGoods.count);
                            ShowMindUseItem(goodsVo, goods);
                        }
                    }
                    else
                    {
                        // A count of 0 means the stack was used up. It stays removed and listeners
                        // get its instance id.
                        DataUpdateWithParam(UPDATE_GOODS, goods.id);
                    }
                    find = true;
                    Trace(LanguageManager.GetWord("GoodsMode_200") + goods.id + " pos:" + goods.pos);
                }

                // An unknown id with a count of 0 adds nothing but still reaches UpdateFlagsFunc
                // below.
                if (!find && goods.count > 0)
                {
                    AddGoods(goods);
                    Trace(LanguageManager.GetWord("GoodsMode_300") + goods.id + " pos:" + goods.pos);
                    if (GoodsConst.IsEquip(goods.goodsId))
                    {
                        // Equipment config type 1 is compared with what is worn. It also triggers
                        // a fight-value request for all bag equipment and a better-equip check one
                        // second later. Types 7 and 8 go to the wing and blood checks.
                        if (VoUtils.GetEquiptVo(goods).type == 1)
                        {
                            GoodsConst.CompareOnBodyEquipt(goods);

                            GetEquipFight();

                            vp_Timer.In(1, () =>
                            {
                                Singleton<EquipPutOnMode>.Instance.CheckBetterEquip(goods);
                            });
                        }
                        else if (VoUtils.GetEquiptVo(goods).type == 7)
                        {
                            Singleton<EquipPutOnMode>.Instance.CheckBetterWingEquip(goods);
                        }
                        else if (VoUtils.GetEquiptVo(goods).type == 8)
                        {
                            Singleton<EquipPutOnMode>.Instance.CheckBetterBloodEquip(goods);
                        }
                    }
                    else if (GoodsConst.IsMonsterBook(goods.goodsId))
                    {
                        SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(goods.goodsId);
                        // Monster books of subtype 2 skip the better-book check.
                        if (vo.subtype != 2)
                            Singleton<MonsterBookPutOnMode>.Instance.CheckIsBetterBook(goods);
                    }
                    ShowMindUseItem(goodsVo, goods);
                }
                UpdateFlagsFunc(VoUtils.GetGoodsType(goods), updateFlags, goods);
            }
            // Runs after the loop so the level-card lists read the already updated AllDic.
            UpdateLevelCards(goodsInfo);

            Singleton<ExchangeMode>.Instance.UpdateActivityHHHd();
            Singleton<BloodMode>.Instance.UpdateTalentTips(dbType);
            Singleton<BloodMode>.Instance.CanUpdateTalentSkill(-1);
            Singleton<DarkBossModel>.Instance.UpdateCostItemNum(HasCost);
            Singleton<WorldLeaderMode>.Instance.UpdateCostItemNum(HasWorldLeaderCost);
            Singleton<CopyMode>.Instance.UpdateCostItemNum(HasCopyCost);

            // The module refreshes and the UPDATE_GOODS broadcast follow the whole batch, so
            // listeners see the final bag rather than a partly applied one.
            checkOtherModeUpdate(updateFlags);

            DataUpdate(UPDATE_GOODS);

            CheckCanUseGoods();

            Singleton<SkillMode>.Instance.ChangeCheckState();
        }

        /// <summary>
        /// Computes the can-use tip from the first stack in AllDic whose config is marked mind_use
        /// and whose level is within the player's. The scan stops at that stack, and with no such
        /// stack the flag is false.
        /// </summary>
        public void CheckCanUseGoods()
        {
            var flag = false;
            if (AllDic != null)
            {
                foreach (var item in AllDic)
                {
                    var vo = BaseDataMgr.instance.GetDataById<SysItemVo>(item.Value.goodsId);
                    if (vo != null)
                    {
                        if (vo.mind_use && vo.lvl <= MeVo.instance.Level)
                        {

                            // A need_goods string of at least 3 characters is parsed into
                            // integers: the first is the required goodsId and the second the
                            // required count, checked with getGoodsCountInBag.
                            if (vo.need_goods.Length >= 3)
                            {
                                var need = StringUtils.GetStringToInt(vo.need_goods);
                                var needId = (uint)need[0];
                                var needNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(needId);
                                if (needNum >= need[1])
                                {
                                    flag = true;
                                }
                                else
                                {
                                    flag = false;
                                }
                            }
                            else
                            {
                                //有直指引的物品只有在打开礼包中才可点击
                                if (vo.type == 6 && vo.subtype == 19)
                                {
                                    flag = OpenLevelLimitManager.CheckOpenState(510, false);
                                }
                                else
                                {
                                    flag = true;
                                }
                            }
                            break;
                        }
                    }
                }
            }
            if (flag != goodsCanUseTip)
            {
                goodsCanUseTip = flag;
                DataUpdate(UPDATE_GOODS_CANUSE);
            }
        }

        /**
            自动弹出物品框
        */
        private void ShowMindUseItem(SysItemVo goodsVo, PGoods goods)
        {
            // Equipment never gets the auto-use popup.
            if (GoodsConst.IsEquip(goods.goodsId))
                return;

            // Type 18, subtype 36 items are suppressed while the current map is a copy map.
            if (goodsVo.type == 18 && goodsVo.subtype == 36 && MapParser.Instance.IsAllCopyType)
            {
                return;
            }

            // Shown when the item is marked mind_use and level-allowed, or when its canAuction
            // time is still in the future.
            if ((goodsVo.mind_use && goodsVo.lvl <= MeVo.instance.Level) || ((long)goods.canAuction - ServerTime.Instance.Timestamp > 0))
            {
                if (goods.goodsId == 301001)
                {
                    // Goods 301001 pops up only when PetMode says there is enough of it to upgrade
                    // 301002.
                    if (Singleton<PetMode>.Instance.Is301001EnoughToUpdate301002() == false)
                    {
                        return;
                    }
                };

                // Goods 100300 needs _changJobLevel of at least 1.
                if (goodsVo.id == 100300 && MeVo.instance._changJobLevel < 1)
                {
                    return;
                };

                // With the view already open the stack is queued on its list instead of reopening
                // it.
                if (Singleton<GoodsMindUseView>.Instance.IsOpened)
                {
                    Singleton<GoodsMindUseView>.Instance.pgoods.Add(goods);
                }
                else
                {
                    Singleton<GoodsMindUseView>.Instance.OpenView(goods);
                }
                GetShowMindUseItemOnLoad(goods);
            }
        }

        private void GetShowMindUseItemOnLoad(PGoods p)
        {
        }

        public void ShowMindUseItemOnLoad()
        {
        }

        /// <summary>
        /// Decides how one bag stack is used and sends the matching request through GoodsControl.
        /// Most exits call OnCloseClick so the caller can close its view. Checks run in order:
        /// still owned, level, pet skill gate, gift-bag subtypes, special ids, combining, then the
        /// can_use and direction handling.
        /// </summary>
        public void UseGoods(PGoods p, int currentUseCount, bool CanMerge, uint combimeGoodId, Button btn, Action OnCloseClick)
        {
            Singleton<GoodsView>.Instance.currentGoods = p;
            // Checks the live count, so a stack used up elsewhere since the view opened is
            // reported instead of being sent to the server.
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(p.goodsId) <= 0)
            {
                MessageManager.Show("物品已被使用", MessageManager.ShowType.NORMAL);
                OnCloseClick();
                return;
            }
            SysItemVo goodsVo = BaseDataMgr.instance.GetDataById<SysItemVo>(p.goodsId);
            if (goodsVo.lvl > MeVo.instance.Level)
            {
                MessageManager.ShowError(string.Format(LanguageManager.GetWord("GoodsDetailView_500"), goodsVo.lvl));
                OnCloseClick();
                return;
            }

            // Goods 301001 with a pet magic skill at level 0 and no 301002 in the bag opens a tips
            // view instead of being used.
            if (goodsVo.id == 301001 && Singleton<PetMode>.Instance.MagicSkillInfo.level == 0 && Singleton<GoodsMode>.Instance.getGoodsCountInBag(301002) == 0)
            {
                Singleton<PetMagicSkillTipsView>.Instance.OpenView();
                OnCloseClick();
                return;
            };

            if (goodsVo.type == (int)GoodsType.GiftBag)
            {
                if (goodsVo.subtype == 2)
                {
                    // The value field is parsed as [cost goodsId, cost count] for the confirmation
                    // text. The use request and OnCloseClick run only when the player confirms.
                    int[] arr = StringUtils.GetArrayStringToInt(goodsVo.value);
                    ConfirmMgr.Instance.ShowOkCancelAlert2(string.Format("你确定花费{0}X{1}打开{2}吗", GoodsConst.GetItemName((uint)arr[0], true), arr[1], GoodsConst.GetItemColorName(goodsVo.name, goodsVo.color)), "OK_CANCEL", () =>
                    {
                        Singleton<GoodsControl>.Instance.UseGoods(p.id, string.Empty);
                        OnCloseClick();
                    });

                    return;
                }
                else if (goodsVo.subtype == 13)
                {
                    // Subtype 13 closes every view, opens the card reward view, requests its data
                    // for this instance and records the instance id on CardRewardMode.
                    ViewManager.CloseAllView();
                    Singleton<CardRewardView>.Instance.OpenView();
                    Singleton<CardRewardControl>.Instance.Request147_1(p.id);
                    Singleton<CardRewardMode>.Instance.goodsId = p.id;
                    OnCloseClick();
                    return;
                }
                else if (goodsVo.subtype == 9)
                {
                    // Subtype 9 asks the select-gift view to fetch the choices. Gift bags of any
                    // other subtype continue to the checks below.
                    Singleton<SelectGiftView>.Instance.RequestGiftContent((uint)goodsVo.id, p.id, goodsVo.name);
                    OnCloseClick();
                    return;
                }
            }
            else
            {
                if (goodsVo.id == 901001)
                {
                    Singleton<GoodsControl>.Instance.UseDrawGift(p.id);
                    OnCloseClick();
                    return;
                }
                else if (goodsVo.id == 100021 && Singleton<DiggerModle>.Instance.listDiggerPosCountsId(100021))
                {
                    Singleton<DiggerModle>.Instance.AutoWabao(100021);
                    OnCloseClick();
                    return;
                }
                else if (goodsVo.id == 100022 && Singleton<DiggerModle>.Instance.listDiggerPosCountsId(100022))
                {
                    Singleton<DiggerModle>.Instance.AutoWabao(100022);
                    OnCloseClick();
                    return;
                }

                if (goodsVo.id == 100021)
                {
                    Singleton<DiggerModle>.Instance.isFirstRequest_low = true;
                }
                else if (goodsVo.id == 100022)
                {
                    Singleton<DiggerModle>.Instance.isFirstRequest_high = true;
                }
            }

            // A combine target takes over unless the item is type 18 (Other) with subtype 1. It
            // requests combining currentUseCount items, keeping the bound state, and remembers the
            // source goodsId.
            if (combimeGoodId > 0 && (goodsVo.type != (int)GoodsType.Other || goodsVo.subtype != 1))
            {
                Singleton<GoodsControl>.Instance.combineGoods(combimeGoodId, (uint)currentUseCount, p.bind == 1);
                Singleton<GoodsMode>.Instance.mergeGoodsId = p.goodsId;
                OnCloseClick();
                return;
            }

            if (goodsVo.can_use)
            {
                // Direction 0 means the item is used in place rather than opening a guide.
                if (goodsVo.direction == 0)
                {
                    if (currentUseCount > 1)
                    {
                        // Several at once go through UseGoodsMany, with the count first passed
                        // through IsItemUpUseCount and then cast to ushort. A count of 0 or below
                        // sends nothing.
                        Singleton<GoodsControl>.Instance.UseGoodsMany(p.id, (ushort)IsItemUpUseCount(goodsVo, currentUseCount));
                        Singleton<WaitingView>.Instance.DelayOpenView(btn);
                    }
                    else if (currentUseCount == 1)
                    {
                        // Goods 100136 works only on maps with is_blood set and outside its eat
                        // cooldown. It is used only when Hp is below CurHp, and the cooldown
                        // starts with the request.
                        if (p.goodsId == 100136)
                        {
                            SysMapVo map = BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId);
                            if (map.is_blood == 0)
                            {
                                MessageManager.Show(LanguageManager.GetWord("GoodsMindUseView_100"), MessageManager.ShowType.NORMAL);
                                OnCloseClick();
                                return;
                            }
                            if (!Singleton<SkillMode>.Instance.IsUseEatCDByGoodsID(p.goodsId))
                            {
                                if (MeVo.instance.Hp < MeVo.instance.CurHp)
                                {
                                    Singleton<GoodsControl>.Instance.UseGoods(p.id, string.Empty);
                                    Singleton<WaitingView>.Instance.DelayOpenView(btn);
                                    Singleton<SkillMode>.Instance.SetUseEatCDByGoodsID(p.goodsId);
                                }
                            }

                            OnCloseClick();
                            return;
                        }
                        else if (GoodsConst.IsAutoEatGoodsId(p.goodsId))
                        {

                            // Auto-eat items get the same map check but go through
                            // SkillMode.UseRecoverItem instead of a direct request.
                            SysMapVo map = BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId);
                            if (map.is_blood == 0)
                            {
                                MessageManager.Show(LanguageManager.GetWord("GoodsMindUseView_200"), MessageManager.ShowType.NORMAL);
                                OnCloseClick();
                                return;
                            }

                            if (!Singleton<SkillMode>.Instance.IsUseEatCDByGoodsID(p.goodsId))
                            {
                                Singleton<SkillMode>.Instance.UseRecoverItem(p.goodsId);
                            }

                            OnCloseClick();
                            return;
                        }
                        else if (goodsVo.need_goods.Length >= 2)
                        {
                            int[] arr = StringUtils.GetStringToInt(goodsVo.need_goods);
                            // When the cost's first element is 900001, the goodsId that
                            // getGoodsCountInBag maps to diamond, and the player can afford it, a
                            // confirmation asks first. Otherwise the code falls through and uses
                            // the item directly.
                            if (arr != null && arr.Length >= 2 && arr[0] == 900001 && MeVo.instance.diamond >= arr[1])
                            {
                                ConfirmMgr.Instance.ShowCommonAlert(string.Format("是否花费{0}贝利开启{1}", arr[1], goodsVo.name), "OK_CANCEL",
                                    () =>
                                    {
                                        Singleton<GoodsControl>.Instance.UseGoods(p.id, string.Empty);
                                        Singleton<WaitingView>.Instance.DelayOpenView(btn);
                                    });
                                OnCloseClick();
                                return;
                            }
                        }
                        Singleton<GoodsControl>.Instance.UseGoods(p.id, string.Empty);
                        Singleton<WaitingView>.Instance.DelayOpenView(btn);
                    }
                }
                else
                {

                    // A nonzero direction is an open-state id. The guide opens only when that
                    // state is open, with the check allowed to report it.
                    if (OpenLevelLimitManager.CheckOpenState(goodsVo.direction, true))
                    {
                        //加强副本中 不能直接指引
                        if (MapParser.Instance.IsAllCopyType)
                        {
                            // In a copy map, a guide whose limit row has a start_npc is refused;
                            // this branch returns without calling OnCloseClick.
                            SysGuideLimitVo limitVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)goodsVo.direction);
                            if (limitVo != null && limitVo.start_npc > 0)
                            {
                                MessageManager.Show("副本中，不能使用", MessageManager.ShowType.NORMAL);
                                return;
                            }
                        }

						ViewManager.CloseAllView();

                        // Guide 516 gets true as its second argument for goods 301001 and 301002
                        // and false for any other goods.
                        if (goodsVo.direction == 516)
                        {
                            if (goodsVo.id == 301001 || goodsVo.id == 301002)
                            {
                                UIGuideConst.openByUIGuideID(goodsVo.direction, true);
                            }
                            else
                            {
                                UIGuideConst.openByUIGuideID(goodsVo.direction, false);
                            }
                        }
                        else
                        {
                            // The world-leader and dark-boss cost items are also used once before
                            // their guide opens.
                            if (p.goodsId == Singleton<WorldLeaderMode>.Instance.GetGoodsId() ||
                                p.goodsId == Singleton<DarkBossModel>.Instance.GetCostGoodId())
                            {
                                Singleton<GoodsControl>.Instance.UseGoods(p.id, string.Empty);
                            }

                            UIGuideConst.openByUIGuideID(goodsVo.direction, p.goodsId);
                        }
                    }

                    // Goods 100069 with a direction is always used, whether or not the guide's
                    // open state passed.
                    if (p.goodsId == 100069)
                    {
                        Singleton<GoodsControl>.Instance.UseGoods(p.id, string.Empty);
                        Singleton<WaitingView>.Instance.DelayOpenView(btn);
                    }
                }
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("GoodsDetailView_700"), MessageManager.ShowType.NORMAL);
            }
            OnCloseClick();
        }

        /// <summary>
        /// Changes the count only for goods 100242. The count becomes the whole hours still needed
        /// to reach AllTime, minus one when that would exactly fill it. It is then capped at the
        /// bag count, with a floor of 1.
        /// </summary>
        private int IsItemUpUseCount(SysItemVo sysItemVo, int count)
        {
            if (sysItemVo.id == 100242)//欧皇秘宝
            {
                var offHookInfo = Singleton<OffHookMode>.Instance.info;
                uint timeNow = 0;
                if (offHookInfo != null)
                {
                    timeNow = offHookInfo.remainTime;
                }
                // With remainTime 7200, (72000 - 7200) / 3600 is 18 and 18 * 3600 + 7200 reaches
                // 72000, so 17. With remainTime 5000 the result is 18 and 69800 stays below, so it
                // remains 18.
                count = (int)(AllTime - timeNow) / 3600;
                if (count * 3600 + timeNow >= AllTime)
                {
                    count--;
                }
                uint costCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100242);
                count = (costCount >= count ? count : (int)costCount);
                if (count <= 0)
                {
                    count = 1;
                }
            }
            return count;
        }

        /// <summary>
        /// 更新转生卡数量
        /// </summary>
        private void UpdateLevelCards(List<PGoods> list)
        {
            // Runs only when the batch touched one of the four level cards; the bag-wide lists
            // below are then read from AllDic.
            List<PGoods> findCardslist = list.FindAll(o => { return o.goodsId == 100039 || o.goodsId == 100040 || o.goodsId == 100041 || o.goodsId == 100042; });
            if (findCardslist.Count <= 0) return;
            List<PGoods> cardOnelist = Singleton<GoodsMode>.Instance.GetSameGoodsIdListByGoodsId(100039);
            List<PGoods> cardTwolist = Singleton<GoodsMode>.Instance.GetSameGoodsIdListByGoodsId(100040);
            List<PGoods> cardThreelist = Singleton<GoodsMode>.Instance.GetSameGoodsIdListByGoodsId(100041);
            List<PGoods> cardFourlist = Singleton<GoodsMode>.Instance.GetSameGoodsIdListByGoodsId(100042);
            List<PGoods> cardlist = new List<PGoods>();
            // Level 149 and up offers all four cards, highest first. Above 130 it offers three,
            // above 100 two and above 60 only the first. At 60 or below none are queued.
            if (MeVo.instance.Level >= 149)
            {
                if (cardFourlist.Count > 0)
                {
                    cardlist.AddRange(cardFourlist);
                }
                if (cardThreelist.Count > 0)
                {
                    cardlist.AddRange(cardThreelist);
                }
                if (cardTwolist.Count > 0)
                {
                    cardlist.AddRange(cardTwolist);
                }
                if (cardOnelist.Count > 0)
                {
                    cardlist.AddRange(cardOnelist);
                }
            }
            else if (MeVo.instance.Level > 130)
            {
                if (cardThreelist.Count > 0)
                {
                    cardlist.AddRange(cardThreelist);
                }
                if (cardTwolist.Count > 0)
                {
                    cardlist.AddRange(cardTwolist);
                }
                if (cardOnelist.Count > 0)
                {
                    cardlist.AddRange(cardOnelist);
                }
            }
            else if (MeVo.instance.Level > 100)
            {
                if (cardTwolist.Count > 0)
                {
                    cardlist.AddRange(cardTwolist);
                }
                if (cardOnelist.Count > 0)
                {
                    cardlist.AddRange(cardOnelist);
                }
            }
            else if (MeVo.instance.Level > 60)
            {
                if (cardOnelist.Count > 0)
                {
                    cardlist.AddRange(cardOnelist);
                }
            }

            for (int i = 0; i < cardlist.Count; i++)
            {
                // Stacks already queued, matched by instance id, are not added twice.
                if (Singleton<GoodsMindUseView>.Instance.pgoods.Find(o => { return o.id == cardlist[i].id; }) == null)
                {
                    Singleton<GoodsMindUseView>.Instance.pgoods.Add(cardlist[i]);
                }
            }
            // Opens whenever the queue holds anything, including stacks queued before this batch.
            if (Singleton<GoodsMindUseView>.Instance.pgoods.Count > 0)
            {
                Singleton<GoodsMindUseView>.Instance.OpenListView();
            }
        }

        private void UpdateFlagsFunc(GoodsType type, bool[] updateFlags, PGoods goods)
        {
            // GiftBag, Recovery and Consumable share the consumable slot, and Equip marks the
            // Other slot. Types without a case set nothing.
            switch (type)
            {
                case GoodsType.Consumable:
                    updateFlags[(int)UpdateCode.Update_Category_Consumable] = true;
                    break;
                case GoodsType.GiftBag:
                    updateFlags[(int)UpdateCode.Update_Category_Consumable] = true;
                    break;
                case GoodsType.Material:
                    updateFlags[(int)UpdateCode.Update_Category_Materials] = true;
                    break;
                case GoodsType.Recovery:
                    updateFlags[(int)UpdateCode.Update_Category_Consumable] = true;
                    break;
                case GoodsType.Gem:
                    updateFlags[(int)UpdateCode.Update_Category_Rune] = true;
                    break;
                case GoodsType.Other:
                    updateFlags[(int)UpdateCode.Update_Category_Other] = true;
                    break;
                case GoodsType.BossHunPo:
                    updateFlags[(int)UpdateCode.Update_Category_Hunpo] = true;
                    break;
                case GoodsType.Debris:
                    updateFlags[(int)UpdateCode.Update_Category_Debris] = true;
                    break;
                case GoodsType.Medicine:
                    updateFlags[(int)UpdateCode.Update_Category_Medicine] = true;
                    break;
                case GoodsType.Equip:
                    updateFlags[(int)UpdateCode.Update_Category_Other] = true;
                    break;
                case GoodsType.Book:
                    updateFlags[(int)UpdateCode.Update_Category_Book] = true;
                    break;
                case GoodsType.WingEquip:
                    updateFlags[(int)UpdateCode.Update_Category_WingEquip] = true;
                    break;
            }
        }

        public void DeleteGoods(List<uint> ids, byte repos)
        {
            // Incremented before the repository check, so even an ignored deletion changes the
            // version.
            goodsUpdate++;
            if (repos != GOODS_REPOS && repos != CHIP_REPOS &&
                repos != EQUIP_BAG_REPOS && repos != GEM_BAG_REPOS
                && repos != GEM_BOOK_REPOS)
            {
                return;
            }

            bool[] updateFlags = new bool[(int)UpdateCode.MaxFlag];

            bool HasCost = false;
            bool HasWorldLeaderCost = false;
            bool HasCopyCost = false;

            PGoods tmpGoods;
            uint goodsIds = 0;
            if (ids.Count > 0)
            {
                bool hasChange = false;
                foreach (uint id in ids)
                {
                    // Ids not in AllDic are skipped silently. Each removed stack is notified on
                    // its own with its instance id.
                    if (AllDic.ContainsKey(id))
                    {
                        tmpGoods = AllDic[id];
                        if (!HasCost)
                        {
                            HasCost = (tmpGoods.goodsId == Singleton<DarkBossModel>.Instance.GetCostGoodId());
                        }
                        if (!HasWorldLeaderCost)
                        {
                            HasWorldLeaderCost = (tmpGoods.goodsId == Singleton<WorldLeaderMode>.Instance.GetGoodsId());
                        }
                        if (!HasCopyCost)
                        {
                            HasCopyCost = tmpGoods.goodsId == 100069;
                        }
                        Trace(LanguageManager.GetWord("GoodsMode_400") + id + " pos:" + tmpGoods.pos);

                        GoodsType type = VoUtils.GetGoodsType(tmpGoods);

                        RemoveGoods(tmpGoods.id);
                        goodsIds = tmpGoods.id;
                        UpdateFlagsFunc(type, updateFlags, tmpGoods);

                        DataUpdateWithParam(UPDATE_GOODS, tmpGoods.id);

                        hasChange = true;
                    }
                }

                // The batch notification and the module refresh happen only if at least one stack
                // was removed. The three cost-item updates below run for any non-empty id list.
                if (hasChange)
                {
                    DataUpdate(UPDATE_GOODS);
                    checkOtherModeUpdate(updateFlags);
                    CheckCanUseGoods();
                }
                Singleton<DarkBossModel>.Instance.UpdateCostItemNum(HasCost);
                Singleton<WorldLeaderMode>.Instance.UpdateCostItemNum(HasWorldLeaderCost);
                Singleton<CopyMode>.Instance.UpdateCostItemNum(HasCopyCost);
            }
        }

        private void checkOtherModeUpdate(bool[] updateFlags)
        {
            // The Fabao flag flags pet tips for a recheck and sends UPDATE_PET_GOODS.
            if (updateFlags[(int)UpdateCode.Update_Category_Fabao])
            {
                Singleton<PetMode>.Instance.NeedReCheckTips = true;
                DataUpdate(UPDATE_PET_GOODS);
            }

            if (updateFlags[(int)UpdateCode.Update_Category_Rune])
            {
                DataUpdate(UPDATE_RUNE);
            }
            if (updateFlags[(int)UpdateCode.Update_Category_Materials])
            {
                // Materials refresh the forge count and flag alchemy tips for a recheck.
                Singleton<ForgeMode>.Instance.CalulateHHHD();
                Singleton<AlchemyMode>.Instance._needCheckAlchemyTips = true;
                DataUpdate(UPDATE_GRID);
            }
            // Other, which also covers equipment, flags wing, mount, pet and synthesis for a
            // recheck and runs the off-hook and alchemy checks at once.
            if (updateFlags[(int)UpdateCode.Update_Category_Other])
            {
                Singleton<WingMode>.Instance.NeedReCheckTips = true;
                Singleton<MountMode>.Instance.NeedReCheckTips = true;
                Singleton<PetMode>.Instance.NeedReCheckTips = true;
                Singleton<OffHookMode>.Instance.CheckTips();
                Singleton<AlchemyMode>.Instance.ChangeCheckState();
                Singleton<SynthesisMode>.Instance.NeedCheckEquipTipe = true;
            }
            if (updateFlags[(int)UpdateCode.Update_Category_Debris])
            {
                Singleton<WingMode>.Instance.NeedReCheckTips = true;
            }
        }

        public bool IsEnough(uint goodsId, int num)
        {
            uint c = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId);
            // Compares the unsigned bag count with num, so a negative num is always satisfied.
            return c >= num;
        }

        public uint getGoodsCountInBag(uint goodsId, int bind = -1)
        {
            // Currency goodsIds are answered from player or module fields instead of the bag;
            // 900006 always gives 0.
            switch (goodsId)
            {
                case 900001:
                    return MeVo.instance.diamond;
                case 900002:
                    return MeVo.instance.bindingDiamond;
                case 900003:
                    return MeVo.instance.gold;
                case 900004:
                    return MeVo.instance.magicCrystal;
                case 900005:
                    return MeVo.instance.arenaCoin;
                case 900006:
                    return 0;
                case 900007:
                    return MeVo.instance.justice;
                case 900009:
                    return MeVo.instance.medal;
                case 900013:
                    return Singleton<GuildMode>.Instance.Devotion;
                case 900045: //血印
                    return Singleton<BloodMode>.Instance.bloodClipNum;
            }

            // With no bind filter the CountDic total is used. A bind filter, or a goodsId with no
            // CountDic entry, falls back to scanning AllDic for stacks whose bind equals the
            // argument exactly.
            if (bind < 0 && CountDic.ContainsKey(goodsId))
            {
                return (uint)CountDic[goodsId];
            }
            else
            {
                uint count = 0;
                foreach (PGoods p in this.AllDic.Values)
                {
                    if (p.goodsId == goodsId && p.bind == bind)
                    {
                        count += p.count;
                    }
                }
                return count;
            }
        }

        private bool ShowDebrisTips()
        {
            // Rescans only after a debris change. The answer is true when any debris stack can be
            // combined right now.
            if (reCheckDebrisTips)
            {
                reCheckDebrisTips = false;
                showDebrisTips = false;
                foreach (PGoods p in DebrisDic.Values)
                {
                    if (ShowCombinTips(p.goodsId))
                    {
                        showDebrisTips = true;
                        break;
                    }
                }
            }
            return showDebrisTips;
        }

        /// <summary>
        /// 主界面碎片合成提示
        /// </summary>
        public bool ShowCombinTips(uint goodsId)
        {
            SysItemVo goods = BaseDataMgr.instance.getGoodsVo(goodsId);
            if (GoodsConst.isClosetDebris(goodsId))
            {
                Dictionary<uint, uint> _compositeTable = BaseDataMgr.instance.getCompositeRelations();
                if (_compositeTable.ContainsKey(goodsId))
                {
                    SysItemVo tempData = BaseDataMgr.instance.GetDataById<SysItemVo>(_compositeTable[goodsId]);
                }
            }
            // The result comes entirely from CheckDebirsComposite for this goodsId.
            return Singleton<GoodsMode>.Instance.CheckDebirsComposite(goodsId);
        }

        /// <summary>
        /// 检测碎片可合成？
        /// </summary>
        public bool CheckDebirsComposite(uint goodsId)
        {
            SysItemVo goods = BaseDataMgr.instance.getGoodsVo(goodsId);
            if (null == goods) return false;
            // Only type 20 (debris) items whose cost field equals CanAlchemy.CAN are considered.
            if (goods.type != 20 || goods.cost != (int)GoodsConst.CanAlchemy.CAN) return false;

            int[] formula;
            // Subtype 1 reads its own formula, where the second element is the number needed. With
            // formula [x, 30], 30 or more in the bag gives true.
            if (goods.subtype == 1)
            {
                uint c = getGoodsCountInBag(goodsId);
                formula = StringUtils.GetArrayStringToInt(goods.formula);
                if (formula != null && formula.Length > 1 && c >= formula[1])
                {
                    return true;
                }
                return false;
            }
            else
            {
                // Other subtypes look up the item they combine into through the composite relation
                // table. The needed count comes from the target's formula and is compared with the
                // count of the debris itself.
                Dictionary<uint, uint> relations = BaseDataMgr.instance.getCompositeRelations();
                if (null == relations || 0 == relations.Count) return false;

                uint tempGoodsId = relations.ContainsKey((uint)goods.id) ? relations[(uint)goods.id] : 0;
                if (0 == tempGoodsId) return false;

                SysItemVo tempGoods = BaseDataMgr.instance.getGoodsVo(tempGoodsId);
                if (null == tempGoods) return false;

                formula = StringUtils.GetArrayStringToInt(tempGoods.formula);

                int needValue = formula[1];
                uint value = getGoodsCountInBag(goodsId);

                if (value >= needValue)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The message content is not read; only the notification is sent.
        /// </summary>
        public void UpdateQuickBuyInfo(GoodsBuyQuicklyMsg_5_12 msg)
        {
            DataUpdate(UPDATE_QUICK_BUY);
        }

        public void UpdateEquipFight(GoodsCalcFightMsg_5_33 msg)
        {
            // Both maps are replaced, not merged, so keys absent from this reply are forgotten.
            m_EquipFight.Clear();
            m_EquipFight2.Clear();
            for (int i = 0; i < msg.list.Count; i++)
            {
                m_EquipFight[msg.list[i].key] = msg.list[i].val;
            }
            for (int j = 0; j < msg.secondList.Count; j++)
            {
                m_EquipFight2[msg.secondList[j].key] = msg.secondList[j].val;
            }
            DataUpdate(UPDATE_EQUIP_FIGHT);
        }

        /// <summary>
        /// Returns [main, secondary] from the cache, with the secondary 0 when absent. On a cache
        /// miss it requests a value and returns two zeros. The real value then arrives later
        /// through UpdateEquipFight and UPDATE_EQUIP_FIGHT.
        /// </summary>
        public ulong[] GetUpdateEquipFight(uint goodsID)
        {
            List<uint> lst = new List<uint>();
            lst.Add(goodsID);
            if (m_EquipFight.ContainsKey(goodsID))
            {
                ulong fightPoint = m_EquipFight[goodsID];
                if (!m_EquipFight2.ContainsKey(goodsID))
                {
                    return new ulong[2] { m_EquipFight[goodsID], 0 };
                }
                return new ulong[2] { m_EquipFight[goodsID], m_EquipFight2[goodsID] };
            }
            else
            {
                Singleton<GoodsControl>.Instance.Sen_5_33(1, lst);
            }
            return new ulong[2];
        }

        public void GetEquipFight()
        {
            // Sends the instance ids of every equipment stack in GoodsDic in one request.
            List<PGoods> list = new List<PGoods>(GoodsDic.Values);
            list = list.FindAll(o => { return GoodsConst.IsEquip(o.goodsId); });
            List<uint> temp = new List<uint>();
            for (int i = 0; i < list.Count; i++)
            {
                temp.Add(list[i].id);
            }
            Singleton<GoodsControl>.Instance.Sen_5_33(1, temp);
        }

        public void ClearUpdateEquipFight()
        {
            // Clears only the main fight map; the secondary map is kept until the next
            // UpdateEquipFight.
            if (m_EquipFight != null)
            {
                m_EquipFight.Clear();
            }
        }

        public void UseDrawGift(GoodsUseDrawGiftMsg_5_31 msg)
        {
            MessageManager.Show(LanguageManager.GetWord("GoodsMode_600"), MessageManager.ShowType.NORMAL);
            // The card list is stored before the view opens so it is there when the view builds.
            Singleton<DrawGiftVo>.Instance.cardList = msg.list;
            Singleton<DrawGiftView>.Instance.OpenView();
        }

        private void Trace(string str)
        {

        }

        public void UpdateEquip()
        {
            DataUpdate(UPDATE_EQUIP);
        }
        /// <summary>
        /// 属性转换通知更新
        /// </summary>

        public void UpdataChangeElement(PGoods goods)
        {
            // Listeners get the changed stack itself as the parameter.
            DataUpdateWithParam(UPDATE_ELEMENT_CHANGE, goods);
        }

        /// <summary>
        /// 这个物品是否需要显示图片
        /// </summary>
        /// <param name="vo"></param>
        /// <returns></returns>
        public bool IsShowImage(SysItemVo vo)
        {
            // Images are shown for title items, type 52/1, type 1/3 and type 9/2. Type 5/1 needs
            // other to be anything but "0", and type 20/3 is accepted except for ids 204006 and
            // 370100.
            if (vo.type == (byte)eGoodsType.ItemType && vo.subtype == (byte)eGoodsSubType.TitleItemType)
            {
                return true;
            }
            else if (vo.type == 52 && vo.subtype == 1)
            {
                return true;
            }
            else if (vo.type == 1 && vo.subtype == 3)
            {
                return true;
            }
            else if (vo.type == 9 && vo.subtype == 2)
            {
                return true;
            }
            else if (vo.type == 5 && vo.subtype == 1)
            {
                return vo.other != "0";
            }
            else if (vo.type == 20 && vo.subtype == 3)
            {
                return vo.id != 204006 && vo.id != 370100;
            }
            return false;
        }
    }
}
