namespace com.game.module.Alchemy.SimpleBag
{
    /// <summary>
    /// Which tabs the simple bag shows: the bag alone, bag and worn gear (also for gems), bag,
    /// worn gear and the constellation tab, or bag, worn gear and the dragon tab.
    /// </summary>
    public enum SimpleBagState
    {
        BAG,
        BAG_BODY,
        BAG_BODY_GEM,
        BAG_STAR_BODY,
        BAG_BODY_DRAGON
    }
}
