/// <summary>
/// The tween a view plays when it opens. Global, because views in the global namespace use it
/// without a using.
/// </summary>
public enum ShowTweenType
{
    NONE,
    NORMAL,
    SCALE,
    ALPHA
}
