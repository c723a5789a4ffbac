namespace Com.Game.Module.Role
{
    /// <summary>
    /// Whose skill use a display reports (synchronises) to the server; a follower reports as
    /// FOLLOW.
    /// </summary>
    public enum SkillSynType
    {
        FOLLOW
    }
}
