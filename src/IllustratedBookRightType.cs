/// <summary>
/// Tabs of IllustratedBookRightView, in the order of its toggle array (detail, resonance, star up).
/// </summary>
public enum IllustratedBookRightType
{
    Detail = 0,
    Resonance = 1,
    StarUp = 2
}
