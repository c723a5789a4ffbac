/// <summary>
/// Monster book card quality (SysMonsterBookBase.quality), 1 (white) to 6 (red) as the quality
/// colours run; All is the last and sizes the bag view's toggle array.
/// </summary>
public enum BookQuanlity
{
    White = 1,
    Green = 2,
    Blue = 3,
    Violet = 4,
    Orange = 5,
    Red = 6,
    All = 7
}
