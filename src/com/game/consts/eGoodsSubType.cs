namespace com.game.consts
{
    /// <summary>
    /// Item subtype codes (SysItemVo.subtype) within eGoodsType.ItemType: 12 is a title item, whose
    /// other field holds the SysTitleVo id.
    /// </summary>
    public enum eGoodsSubType : byte
    {
        TitleItemType = 12,
    }
}
