/*
 * Integer codes for position types; the Hotfix attribute marks the class for XLua stateless
 * hotfixing.
 */
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class MapTransformConst
{
    public const int POS_TYPE_COPY = 1;
    public const int POS_TYPE_CITY = 2;
    public const int POS_TYPE_WILDBOSS = 3;
    public const int POS_STAR_MAZE = 4;
}
