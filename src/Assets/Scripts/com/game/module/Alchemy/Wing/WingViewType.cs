namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
    /// <summary>
    /// The page the wing view opens on.
    /// </summary>
    public enum WingViewType
    {
        Wing,
        Equip,
        Appearance
    }
}
