namespace com.u3d.bases.display
{
    /// <summary>
    /// A particle system's original start size and speed, kept so scaling starts from them.
    /// </summary>
    public struct PSScale
    {
        public float startSize;
        public float startSpeed;
    }
}
