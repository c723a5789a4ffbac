namespace com.game.module.test
{
    /// <summary>
    /// Where a view belongs: the city, any scene, or a battle.
    /// </summary>
    public enum ViewType
    {
        CityView,
        NormalView,
        BattleView
    }
}
