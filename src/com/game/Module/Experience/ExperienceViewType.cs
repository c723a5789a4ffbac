namespace com.game.module.Experience
{
    /// <summary>
    /// The tab ExperienceView opens on: daily activities, quick sweep or the getting-stronger
    /// guide.
    /// </summary>
    public enum ExperienceViewType
    {
        RCHD,
        QUICKSWEEP,
        STRONGER
    }
}
