namespace com.game.consts
{
    /// <summary>
    /// Goods ids that modules name directly. BAGOPENITEM is the item a locked warehouse slot costs
    /// to open; with none in the bag, the warehouse opens the "how to get" view for it instead.
    /// </summary>
    public class ItemCode
    {
        public const uint BAGOPENITEM = 100005;
    }
}
