using System.Collections.Generic;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using Assets.Scripts.com.game.module.Blood;
using com.game.consts;
using com.game.data;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;

namespace com.game.module.Role.Equip
{
    /// <summary>
    /// 更好装备提示: equipment that enters the bag and beats what is worn is queued here and
    /// offered in EquipPutOnView. tipsEquipList beats the first equipment set, tipsEquipListSet the
    /// second. Equipment that is up for auction (canAuction != 0) is not offered.
    /// </summary>
    public class EquipPutOnMode : BaseMode<EquipPutOnMode>
    {
        public const int UPDATE_BETTER_EQUIP = 1;

        public List<PGoods> tipsEquipList = new List<PGoods>();
        public List<PGoods> tipsEquipListSet = new List<PGoods>();

        /// <summary>
        /// The first queued piece (first set before second), or null.
        /// </summary>
        public PGoods GetFirstTipsEquip()
        {
            if (tipsEquipList.Count > 0) return tipsEquipList[0];
            if (tipsEquipListSet.Count > 0) return tipsEquipListSet[0];
            return null;
        }

        /// <summary>
        /// Drops a piece from both queues (worn, sold or refused).
        /// </summary>
        public void RemoveTipsEquip(PGoods goods)
        {
            tipsEquipList.Remove(goods);
            tipsEquipListSet.Remove(goods);
            DataUpdate(UPDATE_BETTER_EQUIP);
        }

        /// <summary>
        /// Ordinary equipment: compared with both worn sets by GoodsConst.CompareOnBodyEquipt.
        /// </summary>
        public void CheckBetterEquip(PGoods goods)
        {
            if (goods == null || goods.canAuction != 0)
            {
                return;
            }
            switch (GoodsConst.CompareOnBodyEquipt(goods))
            {
                case EquipCompare.BetterThanFirst:
                    AddTips(tipsEquipList, goods);
                    break;
                case EquipCompare.BetterThanSecond:
                    AddTips(tipsEquipListSet, goods);
                    break;
            }
        }

        /// <summary>
        /// Wing equipment: better when no wing piece is worn in its place or the worn one has a
        /// lower fight point.
        /// </summary>
        public void CheckBetterWingEquip(PGoods goods)
        {
            if (CanWear(goods) && IsBetterThan(goods, Singleton<WingMode>.Instance.GetWearEquip(VoUtils.GetEquiptVo(goods).pos)))
            {
                AddTips(tipsEquipList, goods);
            }
        }

        /// <summary>
        /// Bloodline equipment: as for wings, against BloodMode's worn pieces, and only for an
        /// opened place.
        /// </summary>
        public void CheckBetterBloodEquip(PGoods goods)
        {
            if (!CanWear(goods))
            {
                return;
            }
            int pos = VoUtils.GetEquiptVo(goods).pos;
            if (!Singleton<BloodMode>.Instance.IsEquipPosOpened((byte)pos))
            {
                return;
            }
            PGoods worn = Singleton<BloodMode>.Instance.equipList.Find(g => VoUtils.GetEquiptVo(g) != null && VoUtils.GetEquiptVo(g).pos == pos);
            if (IsBetterThan(goods, worn))
            {
                AddTips(tipsEquipList, goods);
            }
        }

        private bool CanWear(PGoods goods)
        {
            if (goods == null || goods.canAuction != 0)
            {
                return false;
            }
            SysEquipVo vo = VoUtils.GetEquiptVo(goods);
            return vo != null && vo.lvl <= MeVo.instance.Level && (vo.job == 0 || vo.job == MeVo.instance.job);
        }

        private bool IsBetterThan(PGoods goods, PGoods worn)
        {
            return worn == null || GoodsConst.CalcEquipFightPoint(goods, null) > GoodsConst.CalcEquipFightPoint(worn, null);
        }

        private void AddTips(List<PGoods> list, PGoods goods)
        {
            if (list.Contains(goods))
            {
                return;
            }
            list.Add(goods);
            DataUpdate(UPDATE_BETTER_EQUIP);
            if (EquipPutOnView.Instance.IsOpened)
            {
                EquipPutOnView.Instance.ShowBetterEquip();
            }
            else
            {
                EquipPutOnView.Instance.OpenView();
            }
        }
    }
}
