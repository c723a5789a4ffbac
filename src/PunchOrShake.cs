/// <summary>
/// Shake settings for TweenShake: LocalType is the direction the shake starts towards.
/// </summary>
public class PunchOrShake
{
    public enum LocalType
    {
        Left
    }
}
