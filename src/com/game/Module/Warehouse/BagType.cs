namespace com.game.module.Warehouse
{
    /// <summary>
    /// The warehouse stores (repos) whose goods messages go to the warehouse; the same numbers as
    /// GoodsPackage.REPOS_REPOSITORY and REPOS_CHEST (the carried warehouse).
    /// </summary>
    public enum BagType
    {
        MOVEHOUSE = 3,
        RESPOSITORY = 9
    }
}
