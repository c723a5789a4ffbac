/// <summary>
/// The type column of SysFestival: which screen lists the festival entry (type 1 is the New
/// Year screen's, which NewYearActivityView checks by number).
/// </summary>
public enum EActivityTpye : uint
{
    /// <summary>
    /// Listed by NewServerCelebrationView.
    /// </summary>
    TimeLimint = 2
}
