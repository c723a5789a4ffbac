namespace com.game.module.Bag
{
    /// <summary>
    /// The bag's store numbers as the warehouse pages use them: page 1 is the carried warehouse
    /// (GoodsPackage.REPOS_CHEST, 3) and page 2 the repository (GoodsPackage.REPOS_REPOSITORY, 9).
    /// They are compared with PGoods.repos and sent as the sort request's store.
    /// </summary>
    public class BagModel
    {
        public const byte WAREHOUSE_POS_1 = 3;
        public const byte WAREHOUSE_POS_2 = 9;
    }
}
