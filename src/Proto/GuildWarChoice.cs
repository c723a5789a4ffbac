namespace Proto
{
    /// <summary>
    /// GuildWarStateMsg_55_1.canJoin: Alright = the guild may join.
    /// </summary>
    public enum GuildWarChoice
    {
        Alright = 1
    }
}
