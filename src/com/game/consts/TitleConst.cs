/*
 * Holds two title ids as uint and one title type as int, so each has to be compared using its own
 * integer type.
 */
using com.game.vo;
using com.game.data;
using com.game.manager;

namespace com.game.consts
{
    public class TitleConst
    {
        public const uint MARRY_TITLE = 30005;//情侣专属称号
        public const uint KING_TITLE = 30065;//王者称号
        public const int TYPE_LUANDOU = 6; //乱斗标题
    }
}
