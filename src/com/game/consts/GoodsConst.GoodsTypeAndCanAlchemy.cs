namespace com.game.consts
{
    /// <summary>
    /// The item type codes that show a time limit (decals, i.e. transformation looks, type 52 like
    /// the wardrobe pieces) or that exchange a pretend frame, and the alchemy flag held in
    /// SysItemVo.cost (0 = cannot be compounded, CAN = can).
    /// </summary>
    public partial class GoodsConst
    {
        public enum GoodsType
        {
            DECAL = 52,
            PRETEND_EXCHG_FRAME = 53,
        }

        public enum CanAlchemy
        {
            CAN = 1,
        }
    }
}
