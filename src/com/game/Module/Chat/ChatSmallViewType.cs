namespace Com.Game.Module.Chat
{
    /// <summary>
    /// Where the small chat strip is shown: on the main view, or in the guild war (where red
    /// packet lines are left out).
    /// </summary>
    public enum ChatSmallViewType
    {
        mainView,
        guildWar
    }
}
