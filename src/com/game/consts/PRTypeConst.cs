/*
 * Two separate numbering schemes: preheat types and resource types both start at 1, so equal
 * values in different groups mean different things.
 */
namespace com.game.consts
{
    public class PRTypeConst
    {
        //游戏预热类型
        public const int MT_SCENE = 1;
        public const int MT_TASK = 2;
        public const int MT_MODULE = 3;

        //游戏资源类型
        public const int ST_SKILL = 1; //技能	
        public const int ST_MODULE = 2; //图片
        public const int ST_MUL = 3; //图更
        public const int ST_ICON = 4; //小图
        public const int ST_SOUND = 5; //音乐
    }
}
