namespace Assets.Plugins
{
    /// <summary>
    /// What a Facebook share announces (DifferentManager.FacebookShare): a level-up, or anything
    /// else, which is shared with the new-talisman text.
    /// </summary>
    public enum FacebookShareType
    {
        LEVEL_UP,
        TRUMP
    }
}
