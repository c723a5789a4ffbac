/*
 * Holds uint ids for priced actions, with Chinese notes naming what each one costs. Every value in
 * the list is distinct, and the list is not sorted by value. The two properties at the end are the
 * only code that reads data. Each one looks up a SysPriceVo row by an id written inline, 4507 or
 * 4508, and returns the first entry of its diam array. Because these are const fields, their
 * values are copied into calling code when it is compiled, so changing one only takes effect after
 * the callers are rebuilt.
 */
using UnityEngine;
using com.game.manager;
using com.u3d.bases.debug;
using com.game.data;

namespace com.game.consts
{
    public class PriceConst
    {
        /// <summary>
        /// The three alchemy ids follow one another, 301 to 303.
        /// </summary>
        public const uint TypeAlchemy1 = 301;

        public const uint TypeAlchemy2 = 302;

        public const uint TypeAlchemy3 = 303;

        public const uint TypeRelive = 1003;

        public const uint TypeWantedTaskRefresh = 1012;

        public const uint TypeAppointHighestShip = 2601;

        public const uint TypeBlast = 2602;

        public const uint TypeGuild = 3100;//创建公会

        /// <summary>
        /// Ids 3300 to 3307 come in pairs: the even id is a single draw and the odd id is ten
        /// draws. For example, 3304 is one draw and 3305 is ten.
        /// </summary>
        public const uint LuckDrawOneceByEquip = 3300;//装备寻宝消耗

        public const uint LuckDrawTenthByEquip = 3301;//装备寻宝消耗

        public const uint LuckDrawOneceByDiam = 3302;//钻石寻宝消耗

        public const uint LuckDrawTenthByDiam = 3303;//钻石寻宝消耗

        public const uint LuckDrawOnceByElf = 3304;//钻石寻宝消耗 尼兹头顶神装

        public const uint LuckDrawTenthByElf = 3305;//钻石寻宝消耗 尼兹头顶神装

        public const uint LuckDtawOnceByDown = 3306;//钻石寻宝消耗 尼兹头顶神装

        public const uint LuckDtawTenthByDown = 3307;//钻石寻宝消耗 尼兹头顶神装

        public const uint LuckDrawHunXiaPrice = 3700;//混沌侠寻宝消耗

        /// <summary>
        /// This id, 3415, is declared after 3700, so the order of the declarations says nothing
        /// about the values.
        /// </summary>
        public const uint RefreshKingShop = 3415;   //刷新至尊商店消耗价格

        public const uint TypeChangePetName = 4202;//宠物改名消耗

        public const uint Candy = 4509;             //秘术寻宝 消耗

        public const uint DiamFastFight = 1100;//玩家扫荡消耗的钻石ID

        public const uint ResetCopyCount = 1101;//玩家重置次数消耗的钻石

        public const uint polishCostGold = 3900;//玩家抛光消耗的钻石ID

        public const uint POWERSTAR = 4200;			//核星请求升级黑洞
        
        public const uint STAR_MAP = 4201;			//续费星图奇迹
        
        public const uint ZIFU_REFRESH_ATTACK_LIST = 4402; //刷新挑战列表消耗

        public const uint EQUIP_IDENTIFY          = 4603; //装备鉴定消耗

        public const uint EQUIP_IDENTIFY_MORE     = 4607; //装备更多鉴定消耗

        public const uint EQUIP_CHANGE_JOB        = 4608; //装备强制变更职业
        /// <summary>
        /// This id is 4777, far from the 4608 just above it; the neighbouring declarations are not
        /// neighbouring ids.
        /// </summary>
        public const uint EQUIP_CHANGE_ZHI        = 4777; //神装变更职业

        public const uint BlackMartketRefresh = 4604;  //黑市刷新消耗

        public const uint MarryRingStrengthRefresh = 4778;  //情侣对戒补全套属性的消耗

        public const uint EXP_DOUBLE_COST         = 4701; //开启双倍经验消耗
        /// <summary>
        /// 强化秘药
        /// </summary>
        public const uint STREN_DOUBLE_COST         = 4703;  //开启双倍强化消耗  
        /// <summary>
        /// 点金秘药
        /// </summary>
        public const uint GOLD_DOUBLE_COST          = 4702; //开启双倍金币消耗

        /// <summary>
        /// 任务抽奖
        /// </summary>
        public const uint TaskDraw          = 4801; //任务抽奖

        /// <summary>
        /// 宝箱挖宝
        /// </summary>
        public const uint DIGGER_BOX = 4900;

        /// <summary>
        /// The ordinary halo uses 4705 and the limited halo uses 4708, so the two do not follow one
        /// another.
        /// </summary>
        public const uint GODNESS_LIGHT = 4705; //女神光环激活消耗
        public const uint GODNESS_LIGHT_SPECIAL = 4708; //限定女神光环激活消耗

        public const uint PERSONAL_ZONE_GIFT      = 4706; //女神光环激活消耗

        public const uint ZIFU_BUY_NUM = 4707;          //购买符咒挑战刷新区域

        public const uint MPBottle = 4711; //法力药水
        public const uint PVP_DUEL_MOPUP = 4712; //购买免费扫荡次数
        public const uint RESET_PET_SKILL_POINT = 4713; //购买免费扫荡次数

        public const uint SOUL_CATCH             = 4714;   //战魂抓取

        public const uint ELF_CALL = 4730;//精灵召唤

        public const uint REDTOWER_EXP = 4750;//红尘
        public const uint REDTOWER_GOLD = 4751;//红尘金币

        public const uint RESOURCE_DOMAIN_QUICK_FINISH = 4760; //资源领域快速完成
        public const uint RESOURCE_DOMAIN_WORKER = 4761; //资源领域工作中增加时间
        public const uint RESOURCE_DOMAIN_REFRESH = 4762; //资源领域刷新

        public const uint OPEN_LOCK_BAG = 4770; //开启锁定背包耗费
        public const uint OPEN_LOCK_WAREHOUSE = 4771; //开启锁定仓库耗费

        /// <summary>
        /// This id, 4768, is lower than the two lock ids declared just above it.
        /// </summary>
        public const uint OPEN_LOCK_BAGCD = 4768; //开启锁定仓库CD耗费

        public const uint CLOSET_FUMO_DIAM = 4774; //魔剑竞技,关闭俘虏

        public const uint SURVIVE_DUNGEON_COST = 4775; //荒岛求生，挖宝消耗

		public const uint OPEN_LOCK_CONSTELLATION  = 4776; //情侣星座解锁

        public const uint TASK_STAR_UPDATE_PRICE_ID     = 4800;  //任务星级更新 对应 价格表ID

        public const uint TASK_GOLD_AND_EXP_UPDATE_PRICE_ID = 4901; //一键领取金币经验加倍消耗

        /// <summary>
        /// The three copy difficulties take consecutive ids, 4904 to 4906.
        /// </summary>
        public const uint COPY_NORMAL_ADD_TIMES     = 4904;    //简单副本购买次数
        public const uint COPY_SURPER_ADD_TIMES     = 4905;    //中等副本购买次数
        public const uint COPY_HARD_ADD_TIMES       = 4906;    //困难副本购买次数

        public const uint DANCER_CHANGE_NAME        = 4907;    //舞者之魂重命名

        /// <summary>
        /// The two adventure ids also follow one another, 4908 and 4909.
        /// </summary>
        public const uint ADVENTURE_ADD_LIFE        = 4908;    //冒险世界(奇幻MOMO秘境)购买复活次数
        public const uint ADVENTURE_RESET_LIFE      = 4909;    //冒险世界(奇幻MOMO秘境)重置生命值

        /// <summary>
        /// 强制分解魔器
        /// </summary>
        public static uint ForcePartedCost
        {
            // The lookup runs again on every read. Nothing is cached, so the value always reflects
            // whatever BaseDataMgr holds at that moment.
            get
            {
                // There is no null or length check. If the row is missing or its diam array is
                // empty, an exception is raised here instead of a zero being returned.
                uint[] forcePartedCosts = BaseDataMgr.instance.GetDataById<SysPriceVo>(4508u).diam;
                // Only the first entry is used, and any later entries in the array are ignored.
                uint forcePartedCost = forcePartedCosts[0];
                return forcePartedCost;
            }
        }

        /// <summary>
        /// 正常分解魔器
        /// </summary>
        public static uint NormalPartedCost
        {
            get
            {
                // This works the same way as ForcePartedCost; the only difference is the row id,
                // 4507 instead of 4508.
                uint[] normalPartedCosts = BaseDataMgr.instance.GetDataById<SysPriceVo>(4507u).diam;
                uint normalPartedCost = normalPartedCosts[0];
                return normalPartedCost;
            }
        }
    }
}
