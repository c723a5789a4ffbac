namespace com.game
{
    /// <summary>
    /// The bits of a map tile (MapParser): walkable ground, half transparent, safe zone, stop,
    /// stairs and fall.
    /// </summary>
    public enum MapTile : byte
    {
        Walk = 1,
        Half = 2,
        Safe = 8,
        Stop = 16,
        Stair = 32,
        Fall = 128
    }
}
