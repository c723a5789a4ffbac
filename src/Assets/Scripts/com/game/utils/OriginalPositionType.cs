namespace Assets.Scripts.com.game.utils
{
    /// <summary>
    /// Which point of a collision rectangle sits at the object's position.
    /// </summary>
    public enum OriginalPositionType
    {
        Left_Bottom,
        Left_Center,
        Center_Bottom,
        Center
    }
}
