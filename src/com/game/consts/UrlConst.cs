/*
 * Holds slash-separated relative path constants for a UI root prefab and several effect assets,
 * compiled into callers as literals.
 */
namespace com.game.consts
{
    public class UrlConst
    {
        public const string UI_ROOT = "zh_CN/prefab/ui/UIRoot";
        public const string EFFECT_HIT = "effect/hit/hit";
        public const string EFFECT_LEVELUP = "effect/other/levelup/levelup";
        public const string EFFECT_ADDHP = "effect/other/addhp/addhp";
        public const string EFFECT_ADDMP = "effect/other/addmp/addmp";
    }
}
