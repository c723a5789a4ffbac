namespace com.game.consts
{
    /// <summary>
    /// What an item slot shows (ItemManager.InitItem): plain goods, equipment, a wardrobe piece
    /// or a YuLing. EQUIP, ITEM and GOODS_UI are the other names callers use for the same kinds.
    /// </summary>
    public enum ItemType
    {
        BaseGoods = 0,
        Equip = 1,
        Wardrobe = 2,
        YuLing = 3,

        EQUIP = Equip,
        ITEM = BaseGoods,
        GOODS_UI = BaseGoods,
    }
}
