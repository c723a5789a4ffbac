namespace Assets.Scripts.com.game.module.Role.Equip
{
    /// <summary>
    /// The view that opened the simple equipment list; it decides which equipment values the list
    /// shows.
    /// </summary>
    public enum SimpleEquipParentType
    {
        Alchemy,
        Strength,
        Gem,
        Refine,
        Soul,
        Polish
    }
}
