namespace Com.Game.Module.Closet
{
    /// <summary>
    /// State of one wardrobe piece: not owned, in the bag (can be activated), activated, worn.
    /// </summary>
    public enum WardrobeState
    {
        none,
        canActive,
        actived,
        worn
    }
}
