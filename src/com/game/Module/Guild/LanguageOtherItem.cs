namespace Com.Game.Module.Guild
{
    /// <summary>
    /// Item ids of currencies that have no goods row of their own in the views, used as their
    /// CommonIcon sprite names. A currency's item id is 900000 + its money type (guild devotion is
    /// money type 13, as MoneyView.ShowDevotion shows).
    /// </summary>
    public enum LanguageOtherItem
    {
        GUILD_DEVOTION = 900013
    }
}
