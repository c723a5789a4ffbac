namespace com.game.consts
{
    /// <summary>
    /// Item type and subtype codes (SysItemVo.type / subtype) as the goods detail view sorts them:
    /// gift packs 1, materials 4, equipment 8 (the type GoodsConst.EquipType's subtypes belong
    /// to), functional items 18. A pack's cost check skips AddExp packs; a material shows its
    /// current/max line only for wing and mount materials.
    /// </summary>
    public class BagConst
    {
        public enum GoodsType
        {
            Packs = 1,
            Material = 4,
            EQUIP = 8,
            FUNCTION = 18,
        }

        public enum MaterialType
        {
            Wing = 12,
            Mount = 13,
        }

        /// <summary>
        /// Subtypes of EQUIP: a basic (slot) equipment, or bag equipment whose formula is
        /// [targetEquipId, needCount, cost].
        /// </summary>
        public enum EquipType
        {
            BasicEquip = 1,
            BagEquip = 10,
        }

        public enum FunctionItem
        {
            NORMAL = 1,
        }

        public enum PacksType
        {
            AddExp = 2,
        }

        public enum PreTendExchgFrameType
        {
            PRETENDEXCHGFRMAE = 1,
        }
    }
}
