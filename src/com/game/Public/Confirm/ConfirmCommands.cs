/*
 * Names the string keys that identify kinds of confirmation dialog; for example, the panel router
 * passes OK_CANCEL to ShowOkCancelAlert. Each value is const, so it is copied into callers at
 * compile time, and changing a value means every caller must be rebuilt. Renaming a field leaves
 * its string unchanged, and the string is what any comparison sees.
 */
namespace com.game.Public.Confirm
{
	public class ConfirmCommands
	{
		public const string OK_CANCEL = "OK_CANCEL"; //需要确认是否要执行一个操作
		public const string OK = "OK"; //需要玩家知道此操作，并且确认知道
		public const string SELECT_ONE = "SELECT_ONE"; //多选一，一般选择物品等
		public const string DEAD = "DEAD"; //不能确认，只能执行有结论性操作
		public const string BUY_VIGOUR = "BUY_VIGOUR";
		public const string BUY_TRUMP_SKILLPOINT = "BUY_TRUMP_SKILLPOINT"; // 购买灵兽技能点
		public const string DAMIN_SD = "DAMIN_SD";
		public const string RESET_COPY_COUNT = "RESET_COPY_COUNT"; // 重置关卡挑战次数
		public const string STROE_REFRESH = "STROE_REFRESH";
		public const string CONNECT_SERVER_ERROR = "CONNECT_SERVER_ERROR"; // 服务器连接错误
		public const string WantedTaskRefresh = "WantedTaskRefresh"; // 刷新缉凶任务
		public const string Polish = "Polish"; // 洗炼
		public const string Flower_send_by_diam = "Flower_send_by_diam";
		public const string Power_Up = "Power_Up"; //请示强化
		public const string Equip_Destory = "Equip_Destory"; //装备销毁
		public const string Mark_Recycle = "Mark_Recycle"; //印记回收
		public const string RedPacket = "RedPacket"; // 红包
		public const string BuyMountEvolutionGoods = "BuyMountEvolutionGoods";
		/// <summary>
		/// The value is lower camel case and differs in case from the field name. C# string
		/// equality is case-sensitive, so code that matches on it must use guardActive.
		/// </summary>
		public const string GUARD_ACTIVE = "guardActive";
		public const string Fireworks = "Fireworks"; //燃放烟花
		public const string Sprinkle = "Sprinkle"; //中三元解锁
		public const string ClosetStrenBuy = "ClosetStrenBuy"; //全身强化时的购买提醒
		public const string BuyDoubleReward = "BuyDoubleReward";
		public const string Refine_equip = "Refine_equip";
		public const string Polish_up = "Polish_up";
		public const string Polish_Item = "Polish_Item";
		public const string stren_Item = "stren_Item";
		public const string stren_upgrade_Item = "stren_upgrade_Item";
		public const string ActExchange_Item = "ActExchange_Item";
		public const string Identify_Item = "Identify_Item";
		public const string DIGGER_BOX = "DIGGER_BOX";
		public const string MARK_TEN = "MARK_TEN";
		public const string TaskQuickFinishUseItem = "TaskQuickFinishUseItem";
		public const string TaskQuickFinishUseDiam = "TaskQuickFinishUseDiam";
		/// <summary>
		/// As with GUARD_ACTIVE, the value is mainQuickFinish and not the upper-case field name.
		/// </summary>
		public const string MAIN_QUICK_FINISH = "mainQuickFinish";
		public const string RESOURCE_FIGHT = "RESOURCE_FIGHT";
		public const string FIELD_BOSS = "FIELD_BOSS";
		public const string Revive_item = "Revive_item";

		/// <summary>
		/// The field name and the value differ, so code that receives this key sees VipBossTips.
		/// </summary>
		public const string PersonalBossTips = "VipBossTips";

		public const string BOSS_HOME_GO = "BOSS_HOME_GO";
		public const string DelGuildDepotItem = "DelGuildDepotItem";
		public const string DelGuildMember = "DelGuildMember";
		public const string GuildFeed = "GuildFeed";
		public const string SoulEat = "SoulEat";
		public const string SoulCombine = "SoulCombine";
		public const string SoulOneKeyEat = "SoulOneKeyEat";
		public const string SoulCatch = "SoulCatch";
		public const string WingAdvanced = "WingAdvanced";
		public const string MountAdvanced = "MountAdvanced";
		/// <summary>
		/// The value is RingAdvanced, so the key string follows the pattern of the other Advanced
		/// keys even though the field name does not.
		/// </summary>
		public const string RingAdvancde = "RingAdvanced";
		public const string GuardAdvanced = "GuardAdvanced";
		public const string ShenBingAdvanced = "ShenBingAdvanced";
		/// <summary>
		/// The value is shortened to CONVOY_ITEM, so it does not match the field name.
		/// </summary>
		public const string CONVOY_REFRESH_ITEM = "CONVOY_ITEM";
		public const string ADVENTURE_DAMIN_SD = "ADVENTURE_DAMIN_SD";
		public const string SHENSHOU_QIFU = "SHENSHOU_QIFU";
		public const string WING_AWAKEN = "WING_AWAKEN";
		public const string GEM_CUTTING = "GEM_CUTTING";
		public const string BuyFightAwakeSkillGoods = "BuyFightAwakeSkillGoods";

		public const string DIVINATION_FLASH = "DIVINATION_FLASH";
		public const string DIVINATION_RESET = "DIVINATION_RESET";
		public const string GUILD_GUILDSLAY_BUYROUNDTIMES = "GUILD_GUILDSLAY_BUYROUNDTIMES";
		public const string USE_FLY_SHOE = "USE_FLY_SHOE";
		public const string BUY_FLY_SHOE = "BUY_FLY_SHOE";
		public const string POLISH_12 = "POLISH_12";

		/// <summary>
		/// Polish_Item and POLISH_ITEM differ only in case, so under ordinal comparison they are
		/// two separate keys.
		/// </summary>
		public const string POLISH_ITEM = "POLISH_ITEM";

		public const string POLISH_LOCK_ITEM = "POLISH_LOCK_ITEM";
		public const string TASK_STAR_UPDATE = "TASK_STAR_UPDATE";
		public const string BRAVEDUEL_AUTO = "BRAVEDUEL_AUTO";
		public const string CONVOY_CONVOY = "CONVOY_CONVOY";
		public const string TRUMP_EVOLVE = "TRUMP_EVOLVE";
		public const string TRUMP_RELECT = "TRUMP_RELECT";
		public const string TRUMP_ADVANCED = "TRUMP_ADVANCED";
		public const string DANCER_ADVANCED = "DANCER_ADVANCED";
		public const string SPELLBOOK_ADVANCED = "SPELLBOOK_ADVANCED";
		public const string CLIMB_REWARD = "CLIMB_REWARD";
		public const string FIVER_REFINE_ITEM = "FIVER_REFINE_ITEM";
		//坐骑进阶 
		public const string MOUNT_EVOLVE = "MOUNT_EVOLVE";
		public const string GODTREE_WATER = "GODTREE_WATER";
        
		public const string BUY_DOUBLE_MOUNT = "BUY_DOUBLE_MOUNT";
		public const string EXIT_COPY = "EXIT_COPY";   //退出多人副本

		//更改队伍目标

		public const string CHANGE_TEAM_TARGET = "CHANGE_TEAM_TARGET";
		//宝石离体
		public const string GEM_REFINE_BACK = "GEMREFINEBACK";
		/// <summary>
		/// Like GEM_REFINE_BACK above it, this value drops the underscores of its field name, here
		/// GEMREFINESTART.
		/// </summary>
		public const string GEM_REFINE_START = "GEMREFINESTART";
		//找回奖励
		public const string REWARD_FIND_BACK = "REWARDFINDBACK";
		//使用龙珠重复创建队伍
		public const string DRAGONBALLTEAM = "DRAGONBALLTEAM";
		//花费贵重金
		public const string COSTVALUABLEGOLD = "COSTVALUABLEGOLD";
		//篝火骰子协议
		public const string CAMPFIREDICE = "CAMPFIREDICE";

		//世界boss头像提示下阵
		public const string WORLDBOSSTIPS = "WORLDBOSSTIPS";
		//拍卖关注
		public const string AUCTIONFOCUS = "AUCTIONFOCUS";
		//挂机提示
		public const string HANGUPTIPS = "HANGUPTIPS";
		//打开祖克的门
		public const string ZORK_DOOR = "ZORK_DOOR";
		//使用突破经验丹
		public const string USE_EXPITEM = "USE_EXPITEM";
	}
}
