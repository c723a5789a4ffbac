namespace com.game.consts
{
    public class NpcIdConst
    {
        /// <summary>
        /// Per its own comment this is a dialogue file id, unlike the npc ids below.
        /// </summary>
        public const int NpcWantedTask = 20000; //英雄帖 悬赏任务handing npc对话文件ID
        public const int Identify_Npc = 100124; //玄晶淬炼npcID

        public const int SILK_ROAD = 200003;    //丝绸之路 npcID
        public const int SHOP = 100115;         //商店 npcID
        public const int GOLD_TASK = 100113;    //黄金任务
        public const int EXP_TASK = 100105;     //修练任务
        public const int Week_TASK = 100120;    //周常任务
        public const int SWORD_KAEN = 100116;   //宝剑传说任务
        public const int MARRY = 100002;   //结婚传说任务
        public const int CONVOY = 103002; // 国运之旅
    }
}
