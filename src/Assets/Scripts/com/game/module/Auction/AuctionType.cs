namespace Assets.Scripts.com.game.module.Auction
{
    /// <summary>
    /// Auction goods type (the type column of the auction table). Each has its own panel in the
    /// focus view, in this order.
    /// </summary>
    public enum AuctionType : uint
    {
        Equip = 1,//装备
        Wing = 2,//翅膀
        Pet = 3,//宠物
        Mount = 4,//坐骑
        Mat = 5,//材料
    }

    /// <summary>
    /// Result codes the auction model raises through DataUpdate; each equals the UPDATE_* code
    /// of AuctionMode it stands for (39 is UPDATE_FOCUSON).
    /// </summary>
    public enum AuctionHouseResultCode
    {
        AuctionHouse_GetPAuctionHouseFocus_Success = 39,//关注列表更新
    }
}
