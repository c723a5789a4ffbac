namespace com.game.consts
{
    /// <summary>
    /// Item type codes (SysItemVo.type): 18 is the functional items, the type title items belong
    /// to (see GoodsMode.IsShowImage).
    /// </summary>
    public enum eGoodsType : byte
    {
        ItemType = 18,
    }
}
