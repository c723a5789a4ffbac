/*
 * Guild limits, member operation codes, pray and member-type codes, a maze NPC id and a fixed
 * animal position.
 */
namespace com.game.consts
{
    class GuildConst
    {
        public const int MAX_TRAINEE_NUM = 20;
        public const int MAX_VICE_PRESIDENT_NUM = 3;
        public const int MAX_HEALTH = 100;
        public const int PER_PAGE_NUM = 10;
        public const int MIN_AUTO_CHANGE_LEVEL = 48;
        /// <summary>
        /// The PRAY_TYPE values are readonly instance fields rather than const, so code can read
        /// them only through a GuildConst instance.
        /// </summary>
        public readonly byte PRAY_TYPE1 = 1;
        public readonly byte PRAY_TYPE2 = 2;
        public readonly byte PRAY_TYPE3 = 3;
        public const byte MEMBER_OPER_PROMOTION = 1;
        public const byte MEMBER_OPER_REDUCE = 2;
        public const int MAX_DEPOT_ITEM_NUM = 48;

        public const byte GUILD_MEMBER_TYPE_GIFT = 1;//帮派礼包
        public const byte GUILD_MEMBER_TYPE_TEAMCOPY = 2;//组队副本
        public const byte GUILD_MEMBER_TYPE_MARRY = 3;//夫妻副本

        //星城迷宫
        public const int STAR_MAZE_NPCID = 100134;

        //帮派动物位置
        public const float GUILD_ANIMAL_POS_X = 33.0f;
        public const float GUILD_ANIMAL_POS_Y = 29.0f;
    }
}
