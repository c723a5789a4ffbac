using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Role;
using PCustomDataType;
using Proto;

namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
    /// <summary>
    /// 翅膀: the wing state the server sends (51_1: grade, star, advance exp, talent, grow and the
    /// worn wing pieces), the wings activated for the wardrobe (51_13), and the checks behind the
    /// wing view's red dots. Replies raise UPDATE_CODE_x: 1 info, 2 advance, 3 talent, 4 grow,
    /// 9 appearance, 10 piece worn / removed, 12 worn pieces changed, 13 wing activated,
    /// 14 piece forged.
    /// </summary>
    public class WingMode : BaseMode<WingMode>
    {
        public readonly int UPDATE_CODE_1 = 1;
        public readonly int UPDATE_CODE_2 = 2;
        public readonly int UPDATE_CODE_3 = 3;
        public readonly int UPDATE_CODE_4 = 4;
        public readonly int UPDATE_CODE_8 = 8;
        public readonly int UPDATE_CODE_9 = 9;
        public readonly int UPDATE_CODE_10 = 10;
        public readonly int UPDATE_CODE_12 = 12;
        public readonly int UPDATE_CODE_13 = 13;
        public readonly int UPDATE_CODE_14 = 14;

        /// <summary>
        /// 成长丹 (its attr is the per-point grow bonus, its other the grow cap table)
        /// </summary>
        public const uint GROW_ITEM = 100303;

        public WingInfoMsg_51_1 winginfo = new WingInfoMsg_51_1();
        public WingAdvanceMsg_51_2 jinjiemsg;

        /// <summary>
        /// 已激活的翅膀 (wing ids)
        /// </summary>
        public List<uint> wingList = new List<uint>();

        private bool isShowTips;

        public bool NeedReCheckTips { get; set; }

        /// <summary>
        /// The grow row of the current grade and star (null before 51_1).
        /// </summary>
        public static SysWingGrowVo CurSysGrow
        {
            get
            {
                WingInfoMsg_51_1 info = Singleton<WingMode>.Instance.winginfo;
                return GetGrowVo(info.grade, info.star);
            }
        }

        private static SysWingGrowVo GetGrowVo(int grade, int star)
        {
            return BaseDataMgr.instance.GetDataListByType<SysWingGrowVo>().Find(o => o.level == grade && o.star == star);
        }

        /// <summary>
        /// No row follows the current one (neither the next star nor star 0 of the next grade).
        /// </summary>
        public bool IsMax
        {
            get { return GetGrowVo(winginfo.grade, winginfo.star + 1) == null && GetGrowVo(winginfo.grade + 1, 0) == null; }
        }

        /// <summary>
        /// Wings whose grade the player has reached (SysWingVo.level at or below the grade).
        /// </summary>
        public List<uint> WingAdvancedIdList
        {
            get
            {
                List<uint> list = new List<uint>();
                foreach (SysWingVo vo in BaseDataMgr.instance.GetDataListByType<SysWingVo>())
                {
                    if (vo.level <= winginfo.grade)
                    {
                        list.Add(vo.id);
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// Recomputed only when NeedReCheckTips is set.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                if (NeedReCheckTips)
                {
                    isShowTips = checkAdvancedRedTips() || checkUseItem() || checkEquipRedTips() || CheckAptitudeTips() || CheckGrowupTips() || CheckApperanceTips();
                    NeedReCheckTips = false;
                }
                return isShowTips;
            }
            set { isShowTips = value; }
        }

        public void UpdateWinginfoMsg(WingInfoMsg_51_1 msg)
        {
            winginfo = msg;
            NeedReCheckTips = true;
            DataUpdate(UPDATE_CODE_1);
        }

        public void UpdateJinjieMsg(WingAdvanceMsg_51_2 msg)
        {
            jinjiemsg = msg;
            winginfo.exp = msg.exp;
            winginfo.grade = (byte)msg.grade;
            winginfo.star = (byte)msg.star;
            NeedReCheckTips = true;
            DataUpdate(UPDATE_CODE_2);
        }

        public void UpdateZiZhiMsg(WingTalentUpMsg_51_3 msg)
        {
            winginfo.talent++;
            NeedReCheckTips = true;
            DataUpdate(UPDATE_CODE_3);
        }

        public void UpdateGrowUpMsg(WingGrowUpMsg_51_4 msg)
        {
            winginfo.grow++;
            NeedReCheckTips = true;
            DataUpdate(UPDATE_CODE_4);
        }

        public void UpdateImage()
        {
            DataUpdate(UPDATE_CODE_9);
        }

        /// <summary>
        /// A wing activated (51_13).
        /// </summary>
        public void UpdateWingList(PWingInfo info)
        {
            if (!wingList.Contains(info.wingId))
            {
                wingList.Add(info.wingId);
            }
            NeedReCheckTips = true;
            DataUpdate(UPDATE_CODE_13);
        }

        /// <summary>
        /// The worn pieces the server pushes (5_1, wing repository): each replaces the piece of
        /// the same uid or is added.
        /// </summary>
        public void UpdataWingEquip(List<PGoods> goodsInfo)
        {
            foreach (PGoods goods in goodsInfo)
            {
                int index = winginfo.wingEquips.FindIndex(o => o.id == goods.id);
                if (index >= 0)
                {
                    winginfo.wingEquips[index] = goods;
                }
                else
                {
                    winginfo.wingEquips.Add(goods);
                }
            }
            NeedReCheckTips = true;
            DataUpdate(UPDATE_CODE_12);
        }

        /// <summary>
        /// A piece was put on (51_10); the piece itself arrives with 5_1.
        /// </summary>
        public void UpdataWingEquip2(WingPutonEquipMsg_51_10 msg)
        {
            NeedReCheckTips = true;
            DataUpdate(UPDATE_CODE_10);
        }

        /// <summary>
        /// A piece was taken off (51_11).
        /// </summary>
        public void DelectEquip(uint id)
        {
            winginfo.wingEquips.RemoveAll(o => o.id == id);
            NeedReCheckTips = true;
            DataUpdate(UPDATE_CODE_10);
        }

        /// <summary>
        /// Pieces deleted from the wing repository (5_2).
        /// </summary>
        public void RemoveEquipInfo(List<uint> ids)
        {
            winginfo.wingEquips.RemoveAll(o => ids.Contains(o.id));
            NeedReCheckTips = true;
            DataUpdate(UPDATE_CODE_12);
        }

        public bool IsEquiped(uint id)
        {
            return winginfo.wingEquips.Exists(o => o.id == id);
        }

        /// <summary>
        /// The worn piece at pos (SysEquipVo.pos), or null.
        /// </summary>
        public PGoods GetWearEquip(int pos)
        {
            return winginfo.wingEquips.Find(o => VoUtils.GetEquiptVo(o) != null && VoUtils.GetEquiptVo(o).pos == pos);
        }

        /// <summary>
        /// A bag piece is worth wearing when nothing is worn at its place or the worn piece is
        /// of a lower quality.
        /// </summary>
        public bool CheckEquipTips(PGoods goods)
        {
            SysEquipVo vo = VoUtils.GetEquiptVo(goods);
            if (vo == null || vo.lvl > MeVo.instance.Level)
            {
                return false;
            }
            PGoods worn = GetWearEquip(vo.pos);
            return worn == null || VoUtils.GetEquiptVo(worn).color < vo.color;
        }

        /// <summary>
        /// Any wing piece (type 7) in the bag worth wearing.
        /// </summary>
        public bool checkEquipRedTips()
        {
            foreach (PGoods goods in Singleton<GoodsMode>.Instance.EquipDic.Values)
            {
                SysEquipVo vo = VoUtils.GetEquiptVo(goods);
                if (vo != null && vo.type == (int)GoodsConst.EquipType.WingEquip && CheckEquipTips(goods))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The bag holds the advance stones CurSysGrow.goods ([item, count]) asks for.
        /// </summary>
        public bool checkAdvancedRedTips()
        {
            SysWingGrowVo vo = CurSysGrow;
            if (vo == null || IsMax || vo.goods == null || vo.goods.Length < 2)
            {
                return false;
            }
            return Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)vo.goods[0]) >= vo.goods[1];
        }

        /// <summary>
        /// Talent or grow items can be used.
        /// </summary>
        public bool checkUseItem()
        {
            return CheckAptitudeTips() || CheckGrowupTips();
        }

        /// <summary>
        /// aptitude_max is [talent item, talent cap]: below the cap with the item in the bag.
        /// </summary>
        public bool CheckAptitudeTips()
        {
            SysWingGrowVo vo = CurSysGrow;
            return vo != null && vo.aptitude_max != null && vo.aptitude_max.Length >= 2 && winginfo.talent < vo.aptitude_max[1]
                && Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)vo.aptitude_max[0]) > 0;
        }

        /// <summary>
        /// Below the grow cap with the grow item in the bag.
        /// </summary>
        public bool CheckGrowupTips()
        {
            return CurSysGrow != null && winginfo.grow < GetMaxCZ() && Singleton<GoodsMode>.Instance.getGoodsCountInBag(GROW_ITEM) > 0;
        }

        /// <summary>
        /// A wing not yet activated whose grade is reached and whose activation item
        /// (goods = [item, count]) is in the bag.
        /// </summary>
        public bool CheckApperanceTips()
        {
            foreach (SysWingVo vo in BaseDataMgr.instance.GetDataListByType<SysWingVo>())
            {
                if (!wingList.Contains(vo.id) && vo.level <= winginfo.grade && vo.goods != null && vo.goods.Length > 1
                    && Singleton<GoodsMode>.Instance.getGoodsCountInBag(vo.goods[0]) >= vo.goods[1])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The grow item's other rows are [activated wing count, grow cap]: the cap of the last
        /// row whose count is reached (0 with no wing).
        /// </summary>
        public int GetMaxCZ()
        {
            SysItemVo item = BaseDataMgr.instance.getGoodsVo(GROW_ITEM);
            if (item == null || wingList.Count == 0)
            {
                return 0;
            }
            int maxCZ = 0;
            foreach (int[] row in StringUtils.GetArrayStringToInt2(item.other))
            {
                if (row[0] <= wingList.Count)
                {
                    maxCZ = row[1];
                }
            }
            return maxCZ;
        }

        /// <summary>
        /// The attributes of a grade and star as [property, value] pairs; null when there is no
        /// such row.
        /// </summary>
        public List<PKeyValue> GetWingGrowAttrs(byte grade, byte star)
        {
            SysWingGrowVo vo = GetGrowVo(grade, star);
            return vo == null ? null : ToKeyValues(vo.attribute);
        }

        /// <summary>
        /// The collection attributes of one wing.
        /// </summary>
        public List<PKeyValue> GetWingAttrs(uint wingId)
        {
            SysWingVo vo = BaseDataMgr.instance.GetDataById<SysWingVo>(wingId);
            return vo == null ? new List<PKeyValue>() : ToKeyValues(vo.attribute);
        }

        private static List<PKeyValue> ToKeyValues(uint[][] attribute)
        {
            List<PKeyValue> list = new List<PKeyValue>();
            if (attribute == null) return list;
            foreach (uint[] row in attribute)
            {
                PKeyValue kv = new PKeyValue();
                kv.key = row[0];
                kv.val = row[1];
                list.Add(kv);
            }
            return list;
        }

        /// <summary>
        /// Every wing attribute added up: the grade/star row, the activated wings, talent times
        /// the talent item's attr and grow times the grow item's attr.
        /// </summary>
        public static Dictionary<PropertyConst, int> AllAttr()
        {
            WingMode mode = Singleton<WingMode>.Instance;
            Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
            SysWingGrowVo grow = CurSysGrow;
            if (grow == null)
            {
                return dic;
            }
            Add(dic, grow.attribute, 1);
            foreach (uint id in mode.wingList)
            {
                SysWingVo wing = BaseDataMgr.instance.GetDataById<SysWingVo>(id);
                if (wing != null) Add(dic, wing.attribute, 1);
            }
            SysItemVo talentItem = grow.aptitude_max != null && grow.aptitude_max.Length > 0 ? BaseDataMgr.instance.getGoodsVo((uint)grow.aptitude_max[0]) : null;
            if (talentItem != null) Add(dic, StringUtils.GetArrayStringToInt2(talentItem.attr), mode.winginfo.talent);
            SysItemVo growItem = BaseDataMgr.instance.getGoodsVo(GROW_ITEM);
            if (growItem != null) Add(dic, StringUtils.GetArrayStringToInt2(growItem.attr), mode.winginfo.grow);
            return dic;
        }

        private static void Add(Dictionary<PropertyConst, int> dic, uint[][] rows, uint times)
        {
            if (rows == null) return;
            foreach (uint[] row in rows)
            {
                GoodsConst.AddProperyDic(dic, (PropertyConst)row[0], (int)(row[1] * times));
            }
        }

        private static void Add(Dictionary<PropertyConst, int> dic, int[][] rows, uint times)
        {
            if (rows == null) return;
            foreach (int[] row in rows)
            {
                GoodsConst.AddProperyDic(dic, (PropertyConst)row[0], (int)(row[1] * times));
            }
        }

        /// <summary>
        /// Per property: what the talent item (aptitude_max[0]) and the grow item give now
        /// (talent and grow times their per-use attr), with both items' per-use bonus.
        /// </summary>
        public Dictionary<int, ItemSAttr> GetItemSAttr()
        {
            Dictionary<int, ItemSAttr> dict = new Dictionary<int, ItemSAttr>();
            SysWingGrowVo grow = CurSysGrow;
            if (grow == null || grow.aptitude_max == null || grow.aptitude_max.Length == 0)
            {
                return dict;
            }
            uint talentId = (uint)grow.aptitude_max[0];
            SysItemVo talentItem = BaseDataMgr.instance.getGoodsVo(talentId);
            SysItemVo growItem = BaseDataMgr.instance.getGoodsVo(GROW_ITEM);
            int[][] talents = talentItem != null ? StringUtils.GetArrayStringToInt2(talentItem.attr) : new int[0][];
            int[][] grows = growItem != null ? StringUtils.GetArrayStringToInt2(growItem.attr) : new int[0][];
            AddItemSAttr(dict, talents, grows, talentId, winginfo.talent, true);
            AddItemSAttr(dict, grows, talents, talentId, winginfo.grow, false);
            return dict;
        }

        private void AddItemSAttr(Dictionary<int, ItemSAttr> dict, int[][] rows, int[][] others, uint talentId, uint times, bool isTalent)
        {
            foreach (int[] row in rows)
            {
                ItemSAttr attr;
                if (!dict.TryGetValue(row[0], out attr))
                {
                    attr = new ItemSAttr();
                    attr.pkv = new List<PKeyValue>();
                    attr.pkv.Add(KeyValue(talentId, isTalent ? row[1] : PerUse(others, row[0])));
                    attr.pkv.Add(KeyValue(GROW_ITEM, isTalent ? PerUse(others, row[0]) : row[1]));
                    dict.Add(row[0], attr);
                }
                attr.value += (uint)(times * row[1]);
            }
        }

        private static int PerUse(int[][] rows, int property)
        {
            foreach (int[] row in rows)
            {
                if (row[0] == property) return row[1];
            }
            return 0;
        }

        private static PKeyValue KeyValue(uint key, int val)
        {
            PKeyValue kv = new PKeyValue();
            kv.key = key;
            kv.val = (uint)val;
            return kv;
        }

        public uint GetZhanli()
        {
            return GoodsConst.CalcFightPoint(AllAttr(), VoUtils.getAttType(MeVo.instance.job), MeVo.instance.Level);
        }

        /// <summary>
        /// Whether a worn wing shows its awaken effect: a wing is worn and it is awakened
        /// (awakenLevel, the role's WingStar, above 0).
        /// </summary>
        public static bool getWingAwakenEffectId(uint wingId, byte awakenLevel)
        {
            return wingId != 0 && awakenLevel > 0;
        }
    }
}
