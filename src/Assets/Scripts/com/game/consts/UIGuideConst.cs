/*
 * Maps numeric UI guide ids to the screens, scene changes and messages they lead to. The ids are
 * int constants on UIGuideConst, and the same numbers reappear as literal case labels in
 * openByUIGuideID2 and as keys for SysGuideLimitVo rows and OpenLevelLimitManager checks.
 * openByUIGuideID is the entry point. When the id's guide row names a start NPC, it closes all
 * views, walks the player to that NPC (changing scene first if the NPC is on another map) and
 * calls openByUIGuideID2 from the movement callback; otherwise it calls openByUIGuideID2 at once.
 * openByUIGuideID2 is a single switch that checks level, guild membership, bag contents or
 * activity time per case, then opens a singleton view or shows a message.
 */
using System;
using Assets.Scripts.com.game.manager;
using Assets.Scripts.com.game.module.Alchemy;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using Assets.Scripts.com.game.module.Auction;
using Assets.Scripts.com.game.module.BloodRuin;
using Assets.Scripts.com.game.module.BloodTask;
using Assets.Scripts.com.game.module.CActivity;
using Assets.Scripts.com.game.module.DevilsTower;
using Assets.Scripts.com.game.module.Flower;
using Assets.Scripts.com.game.module.GodnessLight;
using Assets.Scripts.com.game.module.MagicCrystalExchange;
using Assets.Scripts.com.game.module.pubg;
using Assets.Scripts.com.game.module.RecycleShop;
using Assets.Scripts.com.game.module.RedPacket;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.module.SilkRoad;
using Assets.Scripts.com.game.module.StarCraft;
using Assets.Scripts.com.game.module.VIP;
using Assets.Scripts.com.game.module.VoidInvasion;
using Assets.Scripts.com.game.module.WaBao;
using com.game.data;
using com.game.module.GiftSevenDay;
using com.game.module.Task;
using com.game.module.Team;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using UnityEngine;
using com.game.module.marry;
using com.game.module.Store;
using com.game.module.map;
using com.game.manager;
using com.game.consts;
using Com.Game.Module.SystemSetting;
using com.game.module.main;
using com.game.module.Mall;
using Com.Game.Module.Role;
using Com.Game.Module.BOSS;
using Com.Game.Module.Arena;
using Com.Game.Module.Chat;
using Com.Game.Module.Exchange;
using Com.Game.Module.Friend;
using Com.Game.Module.Guild;
using Com.Game.Module.HangUp;
using com.game.module.test;
using Com.Game.Module.Copy;
using com.game.module.Achievement;
using com.game.module.Experience;
using com.game.module.ChangeName;
using com.game.module.CrossTeamDuel;
using com.game.module.SurviveDungeon;
using com.game.module.IWantStrong;
using Com.Game.Module.Activity;
using Com.Game.Module.KingWar;
using com.game.module.PVPPK;
using com.game.module.TurnPlate;
using com.game.module.Community;
using com.game.module.Warehouse;
using com.game.module.Party;
using com.game.module.giftlottery;
using Com.Game.Module.GoodsLimitsShop;
using com.game.module.login;
using com.game.module.StarMaze;
using com.u3d.bases.display;


namespace Assets.Scripts.com.game.consts
{
	/// <summary>
	/// Exposes only constants, one static field and two static methods, so callers work through the
	/// class name rather than an instance. An id taken from these constants or from configuration
	/// goes either to openByUIGuideID, which may defer the open until NPC travel finishes, or
	/// straight to openByUIGuideID2 when no travel should happen.
	/// </summary>
	public class UIGuideConst
	{
		/// <summary>
		/// Each value is the number openByUIGuideID2 switches on, but its case labels are written
		/// as literals, so renumbering a constant here does not move its routing; the matching case
		/// label has to change as well. The values are declared out of numeric order and a few are
		/// shared between two names, so search by number, not by position in this list.
		/// </summary>
		public const int UI_GUIDE_GOODS = 1;

		public const int UI_GUIDE_EQUIP = 2;

		public const int UI_GUIDE_TRUMP_MAIN = 4;

		public const int UI_GUIDE_GUILD = 7;

		public const int UI_GUIDE_SETTING = 9;

		public const int UI_GUIDE_VIP = 10;

		public const int UI_GUIDE_NORMAL_COPY = 12;

		public const int UI_GUIDE_ELITE_COPY = 13;

		public const int UI_GUIDE_RANK = 14;

		public const int UI_GUIDE_LOGIN_AWARD = 15;

		public const int UI_GUIDE_SIGN = 16;

		public const int UI_GUIDE_MAIL = 17;

		public const int UI_GUIDE_ARENA = 18;

		public const int UI_GUIDE_GOLD_BOX = 21;

		/// <summary>
		/// Declared after 21 although its value is 30. Case 30 opens the copy screen on
		/// CopyType.Hard, beside 12 (Common) and 13 (Elite); all three pass 280, the value of
		/// UI_JUQINGFUBEN, as the navigation id rather than their own id.
		/// </summary>
		public const int UI_GUIDE_DIFFICULT_COPY = 30;

		public const int UI_GUIDE_WELFARE_MORE = 23;

		public const int UI_GUIDE_DAILY_WELFARE = 24;

		public const int UI_GUIDE_DIALY_ACTIVITY = 25;

		/// <summary>
		/// Case 26 reuses the main top-left view's vigour button handler with a null argument
		/// instead of opening a view of its own, so whatever that click does is what this guide id
		/// does.
		/// </summary>
		public const int UI_GUIDE_BUY_ENERGY = 26;

		public const int UI_GUIDE_CHONZHI = 41;

		public const int UI_GUIDE_SHANGCHENG_ITEM = 42;

		public const int UI_GUIDE_SHOUCHONG = 43;

		/// <summary>
		/// Its value belongs to the 430s though it is declared among the 40s; case 436 gates
		/// LeiChongView on CheckOpenState with this constant.
		/// </summary>
		public const int UI_GUIDE_LEICHONG = 436;

		public const int UI_GUIDE_TOUZIJIHUA = 44;

		public const int UI_GUIDE_SHANGCHENG_LIMIT = 46;

		public const int UI_GUIDE_GUARD_SHENGZONG = 47;

		public const int UI_GUIDE_QUIZ = 49;

		public const int UI_GUIDE_GEM = 52;

		public const int UI_GUIDE_WUXINGSHILIAN = 53;

		public const int UI_GUIDE_POLISH = 54;

		public const int UI_GUIDE_FUWEN_HECHENG = 55;

		public const int UI_GUIDE_GROW_TASK = 58;

		public const int UI_GUIDE_EXPERIENCE = 60;

		public const int UI_DUNGEONTEAM = 62;

		public const int UI_GUIDE_TianGong = 63;

		public const int UI_GUIDE_GUILD_BOSS = 64;

		public const int UI_GUIDE_WING = 65;

		public const int UI_GUIDE_TITLE = 66;

		public const int UI_GUIDE_COPY_DETAILS = 67;

		public const int UI_GUIDE_TRUMP_RENT = 70;

		public const int UI_GUIDE_GUILD_SKILL = 71;

		public const int UI_GUIDE_SHOP_CONVERSION = 72;

		public const int UI_GUIDE_RANK_WEEK = 73;

		public const int UI_GUIDE_BOSSRANDOM = 74;

		public const int UI_GUILD_WAR = 75;

		public const int UI_GUIDE_POWER_1 = 76;

		public const int UI_GUIDE_POWER_2 = 77;

		public const int UI_GUIDE_POWER_3 = 78;

		public const int UI_GUIDE_POWER_4 = 79;

		public const int UI_GUIDE_POWER_5 = 80;

		public const int UI_GUIDE_POWER_6 = 81;

		public const int UI_GUIDE_POWER_7 = 82;

		public const int UI_GUIDE_POWER_8 = 83;

		public const int UI_GUIDE_REDPACKET = 84;

		public const int UI_GUIDE_NPCSHOP = 85;

		public const int UI_GUIDE_CHAT_LABA = 86;

		public const int UI_GUIDE_STRONGHOLD = 87;

		public const int UI_GUIDE_CHANGENAME = 88;

		public const int UI_GUIDE_ACT_EXCHANGE = 97;

		public const int UI_FLOWERLOG = 98;

		public const int UI_GUIDE_TRUMP_MARK = 100;

		public const int UI_GUIDE_TRUMP_MARK_1 = 101;

		public const int UI_GUIDE_TRUMP_MARK_2 = 102;

		public const int UI_GUIDE_TRUMP_MARK_3 = 103;

		public const int UI_GUIDE_TRUMP_MARK_4 = 104;

		public const int UI_GUIDE_TRUMP_MARK_5 = 105;

		public const int UI_GUIDE_TRUMP_MARK_6 = 106;

		public const int UI_GUIDE_STRONGER = 107;

		public const int UI_GUIDE_MARRY_PROPOSE = 110;

		public const int UI_GUIDE_MARRY_ORDERROOM = 111;

		public const int UI_GUIDE_MARRY_SHOW_WEDDING = 112;

		public const int UI_GUIDE_INTIMATE = 113;

		public const int UI_GUIDE_MARRY_READY = 115;

		public const int UI_SPRINKLECANDY = 116;

		public const int UI_GUIDE_WILDBOSS = 117;

		public const int UI_GUIDE_RECYCLEGOODS = 118;

		public const int UI_GUIDE_REFINE = 124;

		public const int UI_GUIDE_MOUNT = 125;

		public const int UI_GUIDE_REBORN = 126;

		public const int UI_SHOW_MARRY_RING = 229;

		/// <summary>
		/// 998 and 1000 both route to RoleView: 998 opens the view itself and 1000 opens its
		/// world-level page through OpenRoleWorldLevelView.
		/// </summary>
		public const int UI_SHOW_PROPERTY = 998;

		public const int UI_SHOW_FIVEPRO = 999;

		public const int UI_SHOW_WORDLEVEL = 1000;

		/// <summary>
		/// Same value as UI_OPACTIVITY, so both names reach case 10000, which only shows a normal
		/// message; NeedLevelUpPanel.ShowPanel in case 318 is also passed this same literal.
		/// </summary>
		public const int UI_TaskTypeBase = 10000;

		public const int UI_PET_SKILL_LEARN = 128;

		/// <summary>
		/// Shares 225 with UI_GEM_CUTTING, so any check or lookup by 225 cannot tell these two
		/// names apart.
		/// </summary>
		public const int UI_PET_REBIRTH_LEARN = 225;

		public const int UI_MLACK_MARKET = 129;

		public const int UI_GUILD_GIFT_BOX = 130;

		public const int UI_GUILD_SALARY = 131;

		public const int UI_GUILD_DEPOT = 132;

		public const int UI_CLOSET_HUANHUA = 133;

		public const int UI_CLOSET_QIANGHUA = 134;

		public const int UI_CLOSET_FUMO = 135;

		public const int UI_DAILY_DUNGEON_EXP = 136;

		public const int UI_DAILY_DUNGEON_GOLD = 137;

		public const int UI_GUILD_ROBBER = 138;

		public const int UI_GUILD_QIFU = 139;

		public const int UI_FAST_BUY = 140;

		public const int UI_SILK_ROAD = 141;

		/// <summary>
		/// Case 155 opens ShopView, which is a different screen from the MallShopView that the
		/// credit-shop ids in the 200s open.
		/// </summary>
		public const int UI_SHOP = 155;

		/// <summary>
		/// The three star-maze ids differ in gating: 156 enters only when item 100296 is a key in
		/// the bag's count dictionary and otherwise opens the where-to-get view for that item, 158
		/// sends the enter request with no bag check, and 157 opens the exchange view.
		/// </summary>
		public const int UI_STAR_MAZE_CHALLENGE = 156;

		public const int UI_STAR_MAZE_EXCHANGE = 157;

		public const int UI_STAR_MAZE_CHALLENGE_MMO = 158;

		/// <summary>
		/// Cases 159 and 160 cast otherData to TaskVo and read TaskId from it, so callers must pass
		/// the task; FightNpc gets true as its third argument only for 160.
		/// </summary>
		public const int UI_TIAO_ZHAN_NPC = 159;

		public const int UI_TIAO_ZHAN_NPC_HELP = 160;

		public const int UI_GODNESS_LIGHT = 161;

		/// <summary>
		/// 162 opens SkillMainView with its own id as the argument, the same pattern 414 uses.
		/// </summary>
		public const int UI_GUIDE_SKILL_NORMAl = 162;

		public const int UI_GUIDE_SKILL_REFINE = 163;

		public const int UI_GUIDE_SKILL_PET = 164;

		public const int UI_TASKVIEW_TAKEN = 167;

		public const int UI_TASKVIEW_CAN_TAKE = 168;

		public const int UI_WINGGETVIEW_FASHION = 172;

		public const int UI_GUILD_ROBBER_TEAM = 173;

		public const int UI_WAREHOUSE = 175;

		public const int UI_SOUL_ITEM_OPEN = 207;

		public const int UI_CRYSTAL = 178;

		public const int UI_BOSS_BOOK = 185;

		public const int UI_PVPPK = 183;

		public const int UI_MTASK = 188;

		public const int UI_Fetter = 190;

		public const int UI_XYLP = 198;

		public const int UI_FRIEND = 200;

		/// <summary>
		/// 201, 202 and 72 all open MallShopView in Credit mode on StoreType.JJC; 205, 222, 203 and
		/// 204 open the same mode on HY, CTD, MJ and JZ. Only the store type differs between these
		/// cases.
		/// </summary>
		public const int UI_SHOP_JJC = 201;

		public const int UI_SHOP_RY = 202;

		public const int UI_SHOP_MJ = 203;

		public const int UI_SHOP_JZ = 204;

		public const int UI_SHOP_HY = 205;

		public const int UI_SHOP_CTD = 222;

		public const int UI_LOVE_COPY = 206;

		public const int UI_GUILD_ANIMAL = 215;

		public const int UI_GUIDE_MPAK = 216;

		public const int UI_CLOSET_INFUSE = 218;

		public const int UI_GUIDE_PET_EQUIP = 217;

		public const int UI_GUIDE_CROSS_TEAM_DUEL = 219;

		public const int UI_SURVIVE_COPY = 220;

		public const int UI_WING_AWAKEN = 223;

		public const int UI_GEM_CUTTING = 225;

		public const int UI_GUIDE_ACHIEVEMENT = 226;

		public const int UI_GUIDE_PARTY = 230;

		public const int UI_ShenBing = 231;

		public const int UI_TRUMP_LIST_VIEW = 235;

		public const int UI_EQUIPSETVIEW = 265;

		public const int UI_JUQINGFUBEN = 280;

		/// <summary>
		/// 281 and 282 both read daily activity row 281 for its first map entry: 281 drives team
		/// creation or re-targeting, while 282 opens the team selector with that map preselected.
		/// </summary>
		public const int UI_TEAMDUNGEON = 281;
		//组队btn
		public const int UI_TEAM = 282;

		public const int UI_GUILD_RED_PACKET = 283;
		//7日大礼
		public const int UI_GIFT_SEVENDAY = 286;
		//坐骑onScreen进阶单机
		public const int UI_GUIDE_MOUNT_ADVANCE = 287;

		/// <summary>
		/// Case 296 opens DungeonBossView with 0 as the id argument instead of this constant,
		/// unlike the other boss cases, which pass their own constant.
		/// </summary>
		public const int UI_GUIDE_RAND_EVEL = 296;
		//定制下载
		public const int UI_DOWNLOAD = 292;

		public const int UI_HOOK = 298;

		public const int UI_GUILD_FULIDUO = 302;

		public const int UI_GUILD_CHONGZHIHUODONG = 303;

		public const int UI_GUILD_EXCHANGE = 309;

		public const int UI_HUNDREDGIFT = 311;

		public const int UI_GUILD_RECHARGE = 312;

		public const int UI_GUILD_SEVENDAY = 313;

		public const int UI_GUILD_FINDBACK = 314;
		//去提升
		public const int UI_NEEDLEVELUP = 318;

		public const int UI_LEVELINGPLACE = 319;
		//阵营战
		public const int UI_CAMP_WAR = 320;

		public const int UI_OPEN_SERVER_ACTIVITY = 326;
		//巅峰石兑换
		public const int UI_DianFengConvert = 329;
		public const int UI_CampConvert = 330;
		//领主宝藏
		public const int UI_LordTreasure = 331;
		public const int UI_COMMUNITY = 332;
		//七彩扭蛋
		public const int UI_GIFTLOTTERY = 335;
		//切换属性
		public const int UI_CHANGE_ELEMENT = 337;
		public const int UI_CAMPBACKYARD = 339;
		public const int UI_COPYMAIN = 343;
		public const int UI_HOLIDAY_CELEBRATIONS = 344;
		public const int UI_MOUNT_EVOLVE = 345;
		public const int UI_MOUNT_TRAIN = 346;
		public const int UI_TRUMP_EVOLVE = 347;
		public const int UI_TRUMP_TRAIN = 348;
		public const int UI_GOODSLIMITSSHOP = 349;
		public const int UI_GUIDE_DAYS_GIFT_VIEW = 350;
		public const int UI_GUILD_CAMP_2048 = 351;
		public const int UI_GUIDE_GUILDSHOP = 353;
		public const int UI_LOVERTOPLIST = 359;
		public const int UI_BLOOD_BOSS = 364;
		//斗神神坛排名
		public const int UI_CHALLENGE_BOSS = 400;
		//拍卖(抢购)
		public const int UI_CHALLENGE_AUCTION_OLD = 182;
		public const int UI_CHALLENGE_AUCTION = 401;
		public const int UI_OTHER_AUCTION = 456;
		public const int UI_AUCTION = 457;

		/// <summary>
		/// Case 458 also calls OpenAuctionView, but with otherData unboxed as uint, so callers must
		/// pass a boxed uint; a boxed int or null throws at that cast instead.
		/// </summary>
		public const int UI_MALLPUY_ATTENTION = 458;
		//巴别塔
		public const int UI_BABEL_TOWER = 402;
		//夜战地宫
		public const int UI_PUBG = 403;
		//星际迷航
		public const int UI_STARCRAFT = 404;
		//虚空领主
		public const int UI_VOIDLORD = 405;
		//称号
		public const int UI_ROLETITLE = 406;
		//恶魔塔
		public const int UI_DEVILSTOWER = 407;
		//精炼
		public const int UI_Refine = 408;
		//七龙珠
		public const int UI_DragonBall = 409;
		//血饮狂刀
		public const int UI_BLOOD = 410;
		//摸宝
		public const int UI_RobberTreasure = 411;
		//宠物强化
		public const int UI_PET = 412;
		//虚空入侵 - 远征
		public const int UI_VOIDINVASION = 413;
		//子职业转换
		public const int UI_SUBJOB = 414;
		//宠物精炼
		public const int UI_PET_REFINE = 416;
		//宠物技能化灵
		public const int UI_PET_SKILL = 417;
		//篝火
		public const int UI_CAMPFIRE = 418;

		/// <summary>
		/// 420, 421 and 422 are gated on CheckOpenState(419) instead of their own ids, so the gift,
		/// monthly-card and growth-fund tabs pass or fail that gate together.
		/// </summary>
		public const int UI_CACTIVITY = 419;

		public const int UI_CACTIVITY_GIFT = 420;

		public const int UI_CACTIVITY_MONTHLYCRAD = 421;

		public const int UI_CACTIVITY_GROWTHFUND = 422;

		public const int UI_MOUNT_APPEARANCE = 425;

		public const int UI_ChangeSubJob = 426;

		public const int UI_Carnival = 427;

		public const int UI_RedPacket_World = 428;

		public const int UI_RedPacket_Family = 429;

		public const int UI_ChangeJobTask = 430;

		/// <summary>
		/// 431 can open a specific daily task when otherData parses to a positive int, while 432
		/// always opens the LimitTask sub view of the RCHD experience page.
		/// </summary>
		public const int UI_DAILY = 431;

		public const int UI_TIME_DAILY = 432;

		public const int UI_CREST = 434;

		public const int UI_FORGE = 435;

		public const int UI_YULING_DZ = 437;

		public const int UI_YULING_RL = 438;

        public const int UI_GET_PET = 440;

		public const int UI_Material_ZuoQi = 441;

		public const int UI_Material_YuLing = 442;

        /// <summary>
        /// 443 and 418 both change scene to 42000; 443 adds a guild check, and 423 further adds a
        /// level check and a time window before the same scene change.
        /// </summary>
        public const int UI_CAMP_FIRE = 443;

		public const int UI_CAMPPASS = 423;

        public const int UI_GUILD_TASK		= 445;

		public const int UI_MALL_OPEN = 446;
        public const int UI_MOUNT_ITEM = 447;

        public const int UI_WING_ITEM = 448;

		public const int UI_BINGGO = 449;

		public const int UI_CHAPTER = 450;

		public const int UI_BAG_DESTROY = 451;

		/// <summary>
		/// Value 424 is also the gate used by case 453, so the closet page that 453 opens depends
		/// on this constant's CheckOpenState, not on UI_FASHION_WEAPON.
		/// </summary>
		public const int UI_FASHION_EYE = 424;

		public const int UI_FASHION_BODY = 452;

		public const int UI_FASHION_WEAPON = 453;

		public const int UI_FASHION_FACE = 505;

		public const int UI_FASHION_BUBBLE = 507;

		public const int UI_GOLD_MINER = 454;

		public const int UI_HEADICON_CUSTOM = 455;

		public const int UI_MARRY_INFO = 165;

		public const int UI_MARRY_RING = 324;

		/// <summary>
		/// Same value as UI_GUIDE_MARRY_SHOW_WEDDING; both names reach case 112, which opens
		/// MarryWeddingsView.
		/// </summary>
		public const int UI_MARRY_ROOM = 112;

		public const int UI_MARRY_WISH = 460;

		public const int UI_MARRY_BOX = 461;

		public const int UI_MARRY_ROLE = 462;

		public const int UI_BLOON_TASK = 459;

		public const int UI_SPRITE_DEED = 463;

		public const int UI_ChangeJob = 464;

		public const int UI_VoidInvasionBossList = 465;

		public const int UI_EIGHTDAYLANDING = 466;

		public const int UI_VIPView = 467;

		/// <summary>
		/// Case 478 shares one handler with the other new-year ids listed beside it in the switch;
		/// each is checked by CheckOpenState and NewYearActivityMode.IsOutTime under its own id and
		/// then passed as uint to NewYearActivityView.
		/// </summary>
		public const int UI_NEWYEARACTIVITY = 478;

		public const int UI_NEWYEAR_LOGIN = 468;

		public const int UI_NEWYEAR_ROBBER_MSG = 469;

		public const int UI_NEWYEAR_TE_CARD = 470;

		public const int UI_NEWYEAR_MONSTER = 471;

		public const int UI_NEWYEAR_CONSUMEREWARD = 472;

		public const int UI_NEWYEAR_PAYREWARD = 473;

		public const int UI_NEWYEAR_BLACKMARKET = 474;

		public const int UI_NEWYEAR_TE_GIFT = 475;

		public const int UI_NEWYEAR_TE_LIGHTING = 476;
        
		public const int UI_BagView_Equip = 477;

		public const int UI_TAIERPASS = 479;

		public const int UI_KINGWAR = 480;

		public const int UI_NEWSERVER_ACTIVITY = 481;

        public const int UI_NEWSERVER_RANK = 482;

        public const int UI_NEWSERVER_CELEBRATION = 483;

        public const int UI_EXP_COPY = 484;

        public const int UI_NEWSERVER_BOSS = 485;

        public const int UI_NEWSERVER_Pay = 486;

        public const int UI_NEWSERVER_WEDDING = 487;

        public const int UI_NEWSERVER_BLOODAWAKE = 488;

        public const int UI_NEWSERVER_TURNTABLE = 489;

        public const int UI_NEWSERVER_GIFT = 501;

        public const int UI_RANK_LEVEL = 490;

        public const int UI_RANK_STREN = 491;

        public const int UI_RANK_WING = 492;

        public const int UI_RANK_MOUNT = 493;

        public const int UI_RANK_PET = 494;

        public const int UI_RANK_FIGHT = 502;

        public const int UI_RANK_DUENGON = 503;

        public const int UI_RANK_EQUIP = 495;

        public const int UI_DARKBOSS = 497;

        public const int UI_ZORK_DOOR = 498;

        public const int UI_EQUIPCOMBINE = 499;

        public const int UI_ATTACH_MAGIC = 500;

		public const int UI_GRATIA_GIFT = 506;

		public const int UI_BLOOD_RUIN = 508;

		public const int UI_MONEY_TREE = 509;

		public const int UI_MONSTER_ATLAS = 510;

		public const int UI_MINNING_WAR = 511;

		public const int UI_GUILD_BOSS =512;

		public const int UI_MINING_VIEW = 513;

		public const int UI_MYSTERIOUS_PLACES = 514;

		public const int UI_GUILD_TASK_SUBLIMIT = 515;

		public const int UI_PET_EMBATTLE = 516;

		public const int UI_VIPBOSS = 517;

		public const int UI_JUNMALL = 518;

		public const int UI_DAILYGIFT = 519;

		/// <summary>
		/// 520, 521 and 522 open the bag's Destroy page and pass their own id, so GoodsView
		/// receives which of the three was chosen.
		/// </summary>
		public const int UI_520 = 520;

		public const int UI_521 = 521;

		public const int UI_522 = 522;

		/// <summary>
		/// 444 and 523 drive digging with goods ids 100021 and 100022 respectively; each first
		/// tries AutoWabao, then reports a missing item, and otherwise uses one from the bag.
		/// </summary>
		public const int UI_444 = 444;

		public const int UI_523 = 523;

		public const int UI_524 = 524;

		public const int UI_MarryWish = 525;

		public const int UI_EQUIP_STAR = 526;

		public const int UI_MEDICINE = 527;

		public const int UI_DARK_BOSS_ASSIST = 528;

		public const int UI_MOVE_WAREHOUSE = 529;

		public const int UI_SECOND_EQUIP = 530;

		public const int UI_GuildBenefit=531;

		public const int UI_EXP_OPEN = 547;

		public const int UI_EXP_TASK = 532;

		public const int UI_GratiaGiftShop = 533;

		/// <summary>
		/// 535–544 together with 554, 555 and 565 open ChapterView.OpenTheView with the id itself,
		/// so ChapterView receives which VIP gift was chosen.
		/// </summary>
		public const int UI_GIFT_VIP1 = 535;

		public const int UI_GIFT_VIP2 = 536;

		public const int UI_GIFT_VIP3 = 537;

		public const int UI_GIFT_VIP4 = 538;

		public const int UI_GIFT_VIP5 = 539;

		public const int UI_GIFT_VIP6 = 540;

		public const int UI_GIFT_VIP7 = 541;

		public const int UI_GIFT_VIP8 = 542;

		public const int UI_GIFT_VIP9 = 543;

		public const int UI_GIFT_VIP10 = 544;

		public const int UI_BLOODEQUIP = 545;

		public const int UI_BLOODEQUIP_Intensify = 551;

		public const int UI_STRONGER = 546;

		public const int UI_549 = 549;

		public const int UI_SKILLDESTORY = 550;

		public const int UI_552 = 552;

		public const int UI_TeilTreasure=553;

		public const int UI_GIFT_VIP11 = 554;

		public const int UI_GIFT_VIP12 = 555;

        /// <summary>
        /// Rewritten to UI_GIFT_VIP12 before ChapterView is called, so this id opens the same gift
        /// page as 555.
        /// </summary>
        public const int UI_GIFT_VIP12_FREE = 565;

		public const int UI_556 = 556;

		public const int UI_557 = 557;

		public const int UI_558 = 558;

		public const int UI_559 = 559;

		public const int UI_HANGUPMAIN = 560;

		public const int UI_HANGUPTIPS = 561;

		public const int UI_562 = 562;

		public const int UI_GuildAssist = 563;

		public const int UI_NewServer = 566;

		public const int UI_PetAdvanced = 564;

		public const int UI_PetCombine = 567;

		public const int UI_PetCard = 568;

		public const int UI_PETMLBD = 570;
		//双翅进阶
		public const int UI_WING_SPRITE = 571;

		/// <summary>
		/// Case 1001 opens the bag's Synthesis page with this id as the parameter; it is separate
		/// from 499, which opens AlchemyType.Synthesis in AlchemyView.
		/// </summary>
		public const int UI_SYNTHESIS = 1001;

		public const int UI_OPACTIVITY = 10000;
		private static global::com.game.Public.Confirm.ClickCallback biz;

		/// <summary>
		/// Entry point for guide jumps. It reads the SysGuideLimitVo row for id; with no row, or a
		/// start_npc of 0, it forwards id and otherData unchanged to openByUIGuideID2. With a start
		/// NPC it closes all views, starts travel and returns before anything opens, the open
		/// running later from a movement callback, so callers must not assume the target is open
		/// when this returns.
		/// </summary>
		public static void openByUIGuideID(int id, object otherData = null)
		{
			// The int id is cast to uint for the lookup, so a negative id is looked up under a
			// large unsigned key, e.g. -1 becomes 4294967295.
			global::com.game.data.SysGuideLimitVo sysGuideLimitVo = global::com.game.manager.BaseDataMgr.instance.GetDataById<global::com.game.data.SysGuideLimitVo>((uint)id);
			// Checking null first keeps ids without a guide row off the NPC path; start_npc is
			// unsigned, so any non-zero NPC id selects travel.
			if (sysGuideLimitVo != null && sysGuideLimitVo.start_npc > 0u)
			{
				// A true result from CheckTeamFollowState(true) abandons the jump; because this
				// comes before CloseAllView, the views already open stay as they are.
				if (global::com.game.vo.MeVo.instance.CheckTeamFollowState(true))
				{
					return;
				}
				// The NPC row supplies both the map to travel to (mapid) and the npcId later used
				// to find the NPC's display object on that map.
				global::com.game.data.SysNpcVo sysNpcVo = global::com.game.manager.BaseDataMgr.instance.GetDataById<global::com.game.data.SysNpcVo>(sysGuideLimitVo.start_npc);
				// Closing every view here happens before travel on both the same-map and the
				// other-map paths.
				global::com.game.module.test.ViewManager.CloseAllView(false, null);
				// Chooses between changing scene and then walking, or walking at once when the
				// player is already on the NPC's map.
				if (global::com.game.vo.MeVo.instance.mapId != sysNpcVo.mapid)
				{
					// The walk is handed to changeScene as its completion delegate, so GetNpc and
					// MoveByPoint are not called until changeScene invokes it.
					global::com.game.module.test.Singleton<global::com.game.module.map.MapMode>.Instance.changeScene(sysNpcVo.mapid, true, 0f, 0f, 0u, new global::EventDelegate.Callback(delegate
					{
						// The NPC is found by its npcId converted to a string, and its transform
						// position is the walk target; the delegate given to MoveByPoint is what
						// finally opens the guide target.
						global::com.game.AppMap.Instance.me.MoveByPoint(global::com.game.AppMap.Instance.GetNpc(sysNpcVo.npcId.ToString()).transform.position, 4, delegate(global::com.u3d.bases.display.BaseDisplay o)
						{
							// Passes the row's ID and null, so otherData given to openByUIGuideID
							// is dropped on the NPC path. Unlike the same-map path, no second
							// CloseAllView runs before the open here.
							global::Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID2(sysGuideLimitVo.ID, null);
						});
					}), false, false, true);
					// Returns right after scheduling; nothing is open yet at this point.
					return;
				}
				// Same-map path: the player walks straight to the NPC with no scene change.
				global::com.game.AppMap.Instance.me.MoveByPoint(global::com.game.AppMap.Instance.GetNpc(sysNpcVo.npcId.ToString()).transform.position, 4, delegate(global::com.u3d.bases.display.BaseDisplay o)
				{
					// Views are closed a second time when the delegate runs, clearing whatever is
					// open at that moment before the target opens.
					global::com.game.module.test.ViewManager.CloseAllView(false, null);
					global::Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID2(sysGuideLimitVo.ID, null);
				});
				return;
			}
			else
			{
				// No start NPC: the caller's id and otherData pass through unchanged, so this is
				// the only path on which otherData reaches openByUIGuideID2.
				global::Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID2(id, otherData);
			}
		}

		/// <summary>
		/// Opens the target for id without any NPC travel. otherData carries a case-specific extra:
		/// a boxed uint for 424, 434, 452, 453, 458, 505 and 507, a boxed int for 467, a TaskVo for
		/// 159 and 160, something int-parsable for 431 and 571, a UInt32-convertible value for 67
		/// and 425, and it is passed through as-is for 117, 497 and 514; other cases ignore it.
		/// </summary>
		public static void openByUIGuideID2(int id, object otherData = null)
		{
			// Several ids can share one case; those shared cases mostly pass id on so the opened
			// view can tell which entry was used.
			switch (id)
			{
			case 553:
				global::com.game.module.test.Singleton<TeilTreasureView>.Instance.OpenView();
				break;
			// There is no else branch after this gate, so a failed CheckOpenState opens nothing
			// and this method shows no message of its own; many gated cases below follow the same
			// shape.
			case 562:
				if (global::com.game.manager.OpenLevelLimitManager.CheckOpenState(UI_562, true))
				{
					global::com.game.module.test.Singleton<BraveChallengeView>.Instance.OpenView();
				}
				break;
			// 545 and 551 open the same bag view with None as the sub page, 36 as the second
			// argument and their own constant as the third, each gated on that constant.
			case 545:
				if (global::com.game.manager.OpenLevelLimitManager.CheckOpenState(UI_BLOODEQUIP, true))
				{
					global::com.game.module.test.Singleton<Com.Game.Module.Role.GoodsView>.Instance.OpenViewWithParam(Com.Game.Module.Role.GoodsView.BagSubPageType.None, 36, UI_BLOODEQUIP);
				}
				break;
			case 551:
				if (global::com.game.manager.OpenLevelLimitManager.CheckOpenState(UI_BLOODEQUIP_Intensify, true))
				{
					global::com.game.module.test.Singleton<Com.Game.Module.Role.GoodsView>.Instance.OpenViewWithParam(Com.Game.Module.Role.GoodsView.BagSubPageType.None, 36, UI_BLOODEQUIP_Intensify);
				}
				break;
			// Opens GoldMinerView without a gate, whereas 454 opens the same view only after
			// CheckOpenState(UI_GOLD_MINER, false).
			case 549:
				global::com.game.module.test.Singleton<GoldMinerView>.Instance.OpenView();
				break;
			// guildId is unsigned, so > 0u is the same test as the != 0u used by other guild
			// cases; without a guild only a message is shown.
			case 531:
				if (global::com.game.vo.MeVo.instance.guildId > 0u)
				{
					global::com.game.module.test.Singleton<Com.Game.Module.Guild.GuildView>.Instance.OpenView(Com.Game.Module.Guild.GuildView.ToggleIndex.IndexBenefit);
				}
				else
				{
					global::com.game.Public.Message.MessageManager.Show("暂无家族", global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
				}
				break;
			// Opens the mall shop through InitOpenView with fixed arguments rather than the
			// OpenType/StoreType overload the other mall cases use.
			case 524:
				global::com.game.module.test.Singleton<global::com.game.module.Mall.MallShopView>.Instance.InitOpenView(4u, 99);
				break;
			case 202:
				global::com.game.module.test.Singleton<global::com.game.module.Mall.MallShopView>.Instance.OpenView(global::com.game.module.Mall.MallShopView.OpenType.Credit, global::com.game.consts.StoreShopConst.StoreType.JJC);
				break;
			case 525:
				global::com.game.module.test.Singleton<global::com.game.module.marry.MarryView>.Instance.OpenTheView(global::com.game.module.marry.MarryView.OpenType.wish);
				break;
			case 535:
			case 536:
			case 537:
			case 538:
			case 539:
			case 540:
			case 541:
			case 542:
			case 543:
			case 544:
			case 554:
			case 555:
			case 565:
				// Example: id 565 becomes 555 here, so ChapterView.OpenTheView(555) runs exactly
				// as it would for UI_GIFT_VIP12; every other id in this group is passed unchanged.
				if (id == UI_GIFT_VIP12_FREE)
				{
					id = UI_GIFT_VIP12;
				}
				global::com.game.module.test.Singleton<ChapterView>.Instance.OpenTheView(id);
				break;
			case 444:
				// Three-way choice for goods id 100021: if the digger model reports positions for
				// it, AutoWabao runs; else if the bag holds none, an error naming the item is
				// shown; else one is used from the bag.
				if (global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.WaBao.DiggerModle>.Instance.listDiggerPosCountsId(100021u))
				{
					global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.WaBao.DiggerModle>.Instance.AutoWabao(100021u);
				}
				else if (global::com.game.module.test.Singleton<global::Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(100021u, -1) <= 0u)
				{
					// The bag count is unsigned, so the <= 0u test that leads here is true only
					// for zero; the item row is read just to put its name into the error message.
					global::com.game.data.SysItemVo itemVo = global::com.game.manager.BaseDataMgr.instance.GetDataById<global::com.game.data.SysItemVo>(100021u);
					global::com.game.Public.Message.MessageManager.ShowError(string.Format("背包中没有【{0}】", itemVo.name));
				}
				else
				{
					// The flag is set before UseGoods, so it already holds when the use is issued;
					// GetIdByGoodsId converts the goods id into the id UseGoods takes.
					global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.WaBao.DiggerModle>.Instance.isFirstRequest_low = true;
					global::com.game.module.test.Singleton<global::Com.Game.Module.Role.GoodsControl>.Instance.UseGoods(global::com.game.module.test.Singleton<global::Com.Game.Module.Role.GoodsMode>.Instance.GetIdByGoodsId(100021u), string.Empty);
				}
				break;
			// Same three-way flow as 444, but for goods id 100022 and the isFirstRequest_high
			// flag.
			case 523:
				if (global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.WaBao.DiggerModle>.Instance.listDiggerPosCountsId(100022u))
				{
					global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.WaBao.DiggerModle>.Instance.AutoWabao(100022u);
				}
				else if (global::com.game.module.test.Singleton<global::Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(100022u, -1) <= 0u)
				{
					global::com.game.data.SysItemVo itemVo = global::com.game.manager.BaseDataMgr.instance.GetDataById<global::com.game.data.SysItemVo>(100022u);
					global::com.game.Public.Message.MessageManager.ShowError(string.Format("背包中没有【{0}】", itemVo.name));
				}
				else
				{
					global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.WaBao.DiggerModle>.Instance.isFirstRequest_high = true;
					global::com.game.module.test.Singleton<global::Com.Game.Module.Role.GoodsControl>.Instance.UseGoods(global::com.game.module.test.Singleton<global::Com.Game.Module.Role.GoodsMode>.Instance.GetIdByGoodsId(100022u), string.Empty);
				}
				break;
			case 520:
			case 521:
			case 522:
				global::com.game.module.test.Singleton<global::Com.Game.Module.Role.GoodsView>.Instance.OpenViewWithParam(Com.Game.Module.Role.GoodsView.BagSubPageType.Destroy, id, 0);
				break;
			// 550 opens the SkillDestroy page with both parameters 0, unlike the Destroy cases,
			// which pass their own id.
			case 550:
				global::com.game.module.test.Singleton<global::Com.Game.Module.Role.GoodsView>.Instance.OpenViewWithParam(Com.Game.Module.Role.GoodsView.BagSubPageType.SkillDestroy, 0, 0);
				break;
			case 10000:
				global::com.game.Public.Message.MessageManager.Show("请关注运营活动", global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
				break;
			case 558:
				global::com.game.module.test.Singleton<global::Com.Game.Module.Pet.PetView>.Instance.OpenView(Com.Game.Module.Pet.PetView.OpenType.Lotto, 0, false);
				break;
			case 519:
				global::com.game.module.test.Singleton<global::Com.Game.Module.Activity.ActivityView>.Instance.OpenView(global::Com.Game.Module.Activity.ActivityView.ActivityType.Gift);
				break;
			// Boss cases pass their own constant to DungeonBossView.OpenView so one view serves
			// VIP, void lord, blood, random, wild, dark, zork-door and guild bosses; otherData is
			// forwarded only for 117 and 497.
			case 517:
				global::com.game.module.test.Singleton<global::Com.Game.Module.BOSS.DungeonBossView>.Instance.OpenView(UI_VIPBOSS, null);
				break;
			case 518:
				global::com.game.module.test.Singleton<global::com.game.module.Mall.MallShopView>.Instance.OpenView(global::com.game.module.Mall.MallShopView.OpenType.Charge, global::com.game.consts.StoreShopConst.StoreType.JJC);
				break;
			case 509:
				global::com.game.module.test.Singleton<global::Com.Game.Module.Activity.ActivityView>.Instance.OpenView(global::Com.Game.Module.Activity.ActivityView.ActivityType.Tree);
				break;
			case 1001:
				global::com.game.module.test.Singleton<Com.Game.Module.Role.GoodsView>.Instance.OpenViewWithParam(Com.Game.Module.Role.GoodsView.BagSubPageType.Synthesis, id, 0);
				break;
			// 532 and 547 open ExpTaskView only when TaskModel holds a task of TaskType.Exp;
			// otherwise the message text comes from LanguageManager key UIGuideConst_500.
			case 532:
			case 547:
				if (global::com.game.module.test.Singleton<global::com.game.module.Task.TaskModel>.Instance.GetTaskVoByType(global::com.game.module.Task.TaskType.Exp) != null)
				{
					global::com.game.module.test.Singleton<ExpTaskView>.Instance.OpenView();
				}
				else
				{
					global::com.game.Public.Message.MessageManager.Show(global::LanguageManager.GetWord("UIGuideConst_500"), global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
				}
				break;
			// 528 and 563 both open GuildAssistView and both need a non-zero guildId.
			case 528:
			case 563:
				if (global::com.game.vo.MeVo.instance.guildId != 0u)
				{
					global::com.game.module.test.Singleton<global::Com.Game.Module.Guild.GuildAssistView>.Instance.OpenView();
				}
				else
				{
					global::com.game.Public.Message.MessageManager.Show("请先加入宗派", global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
				}
				break;
			case 462:
				global::com.game.module.test.Singleton<global::com.game.module.marry.MarryTalkView>.Instance.OpenView();
				break;
			// finishTime acts as a three-state switch here: 0 opens MiningWarView, 1 opens
			// HireMinersView, and any other value only shows a message.
			case 511:
				if (global::com.game.module.test.Singleton<MiningWarMode>.Instance.finishTime == 0u)
				{
					global::com.game.module.test.Singleton<MiningWarView>.Instance.OpenView();
				}
				else if (global::com.game.module.test.Singleton<MiningWarMode>.Instance.finishTime == 1u)
				{
					global::com.game.module.test.Singleton<HireMinersView>.Instance.OpenView();
				}
				else
				{
					global::com.game.Public.Message.MessageManager.Show("正在挖矿中", global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
				}
				break;
			case 513:
				global::com.game.module.test.Singleton<MiningEnterView>.Instance.OpenView();
				break;
			// Shows NeedLevelUpPanel with the literal 10000, the same number as UI_TaskTypeBase,
			// instead of opening a view.
			case 318:
				global::com.game.module.test.Singleton<global::com.game.module.Task.NeedLevelUpPanel>.Instance.ShowPanel(10000);
				break;
			case 1:
				global::com.game.module.test.Singleton<Com.Game.Module.Role.GoodsView>.Instance.OpenView();
				break;
			case 515:
				global::com.game.module.test.Singleton<GuildTaskSubmitView>.Instance.OpenView();
				break;
			// 570 and 516 both open the Embattle page of PetView; the only difference is the third
			// argument, true for 570 and false for 516.
			case 570:
				global::com.game.module.test.Singleton<global::Com.Game.Module.Pet.PetView>.Instance.OpenView(Com.Game.Module.Pet.PetView.OpenType.Embattle, 0, true);
				break;
			// The navigation id is set on the singleton before the open call, so it is already in
			// place when InitOpenView runs; 52, 126 and 124 use the same order with OpenView.
			case 2:
				global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.Alchemy.AlchemyView>.Instance.currentClickNavID = global::Assets.Scripts.com.game.module.Alchemy.AlchemyView.NAVIGATION_TYPE.NAV_ALCHEMY;
				global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.Alchemy.AlchemyView>.Instance.InitOpenView(global::Assets.Scripts.com.game.module.Alchemy.AlchemyType.Strengthen);
				break;
			case 52:
				global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.Alchemy.AlchemyView>.Instance.currentClickNavID = global::Assets.Scripts.com.game.module.Alchemy.AlchemyView.NAVIGATION_TYPE.NAV_Gem;
				global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.Alchemy.AlchemyView>.Instance.OpenView();
				break;
			case 484:
				global::com.game.module.test.Singleton<ExpCopyView>.Instance.OpenView();
				break;
			case 508:
				global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.BloodRuin.BloodRuinView>.Instance.OpenView();
				break;
			// Nothing happens at all when GameConfig.IS_BANSHU is true. Otherwise WaitingView
			// opens first; on a failed CheckOpenState(54) it is closed again before the message,
			// while on success this case does not close it.
			case 54:
				if (!global::com.game.GameConfig.IS_BANSHU)
				{
					global::com.game.module.test.Singleton<global::Com.Game.Module.Waiting.WaitingView>.Instance.OpenView(true, null);
					if (global::com.game.manager.OpenLevelLimitManager.CheckOpenState(54, true))
					{
						global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.Alchemy.AlchemyView>.Instance.InitOpenView(global::Assets.Scripts.com.game.module.Alchemy.AlchemyType.Polish);
					}
					else
					{
						global::com.game.module.test.Singleton<global::Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
						global::com.game.Public.Message.MessageManager.Show("功能未开启", global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
					}
				}
				break;
			// 465 is gated on its own constant, while 413 opens the same VanityInvasionView with
			// no gate.
			case 465:
				if (global::com.game.manager.OpenLevelLimitManager.CheckOpenState(UI_VoidInvasionBossList, true))
				{
					global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.VoidInvasion.VanityInvasionView>.Instance.OpenView();
				}
				break;
			case 200:
				global::com.game.module.test.Singleton<Com.Game.Module.Friend.FriendView>.Instance.OpenView();
				break;
			case 414:
				if (global::com.game.manager.OpenLevelLimitManager.CheckOpenState(UI_SUBJOB, true))
				{
					global::com.game.module.test.Singleton<global::SkillMainView>.Instance.OpenView(414);
				}
				break;
			case 516:
				global::com.game.module.test.Singleton<global::Com.Game.Module.Pet.PetView>.Instance.OpenView(Com.Game.Module.Pet.PetView.OpenType.Embattle, 0, false);
				break;
			case 126:
				global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.Alchemy.AlchemyView>.Instance.currentClickNavID = global::Assets.Scripts.com.game.module.Alchemy.AlchemyView.NAVIGATION_TYPE.NAV_REBORN;
				global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.Alchemy.AlchemyView>.Instance.OpenView();
				break;
			// A guild member gets the guild info tab; a player with guildId 0 gets GuildJoinView
			// instead of a message.
			case 7:
				if (global::com.game.vo.MeVo.instance.guildId > 0u)
				{
					global::com.game.module.test.Singleton<Com.Game.Module.Guild.GuildView>.Instance.OpenView(Com.Game.Module.Guild.GuildView.ToggleIndex.IndexInfo);
				}
				else
				{
					global::com.game.module.test.Singleton<Com.Game.Module.Guild.GuildJoinView>.Instance.OpenView();
				}
				break;
			case 162:
				global::com.game.module.test.Singleton<SkillMainView>.Instance.OpenView(162);
				break;
			case 477:
				global::com.game.module.test.Singleton<Com.Game.Module.Role.GoodsView>.Instance.OpenViewByBagCategory(global::Com.Game.Module.Role.GoodsMode.BagCategory.Equip);
				break;
			// The branch depends on a PlayerPrefs int keyed by "zz" followed by the player's Id
			// and _changJobLevel as strings, e.g. Id 1234 and level 2 give key "zz12342". A stored
			// 1 opens ChangeJobTaskView; any other value, including Unity's default 0 for a
			// missing key, opens ChangeJobView.
			case 430:
				if (global::com.game.manager.OpenLevelLimitManager.CheckOpenState(UI_ChangeJobTask, false))
				{
					if (UnityEngine.PlayerPrefs.GetInt("zz" + global::com.game.vo.MeVo.instance.Id.ToString() + global::com.game.vo.MeVo.instance._changJobLevel.ToString()) != 1)
					{
						global::com.game.module.test.Singleton<global::ChangeJobView>.Instance.OpenView();
					}
					else
					{
						global::com.game.module.test.Singleton<global::ChangeJobTaskView>.Instance.OpenView();
					}
				}
				break;
			case 454:
				if (global::com.game.manager.OpenLevelLimitManager.CheckOpenState(UI_GOLD_MINER, false))
				{
					global::com.game.module.test.Singleton<GoldMinerView>.Instance.OpenView();
				}
				break;
			case 412:
				global::com.game.module.test.Singleton<global::Com.Game.Module.Pet.PetView>.Instance.OpenView(Com.Game.Module.Pet.PetView.OpenType.Advance, 0, false);
				break;
			// 441 and 442 pass their own ids to different views (MaterialCopyView and
			// DungeonView); 62 also opens DungeonView with its own id but behind CheckOpenState.
			case 441:
				global::com.game.module.test.Singleton<global::Com.Game.Module.Copy.MaterialCopyView>.Instance.OpenView(441);
				break;
			case 442:
				global::com.game.module.test.Singleton<global::Com.Game.Module.Dungeon.DungeonView>.Instance.OpenView(442);
				break;
			case 164:
				break;
			case 163:
				break;
			case 9:
				global::com.game.module.test.Singleton<Com.Game.Module.SystemSetting.SystemSettingView>.Instance.OpenView();
				break;
			// Opens RoleView's pro view with fixed arguments 3 and 1 after the gate on UI_BLOOD.
			case 410:
				if (global::com.game.manager.OpenLevelLimitManager.CheckOpenState(UI_BLOOD, true))
				{
					global::com.game.module.test.Singleton<global::Com.Game.Module.Role.RoleView>.Instance.OpenProView(3, 1);
				}
				break;
			case 500:
				global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.Alchemy.AlchemyView>.Instance.InitOpenView(global::Assets.Scripts.com.game.module.Alchemy.AlchemyType.AttachMagic);
				break;
			case 499:
				global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.Alchemy.AlchemyView>.Instance.InitOpenView(global::Assets.Scripts.com.game.module.Alchemy.AlchemyType.Synthesis);
				break;
			// otherData must be null or a boxed uint: null opens the artifact view with 0, while
			// any other boxed type throws at the unboxing cast.
			case 434:
				if (global::com.game.manager.OpenLevelLimitManager.CheckOpenState(UI_CREST, true))
				{
					if (otherData != null)
					{
						global::com.game.module.test.Singleton<global::Com.Game.Module.Role.RoleView>.Instance.OpenArtifactView((uint)otherData);
					}
					else
					{
						global::com.game.module.test.Singleton<global::Com.Game.Module.Role.RoleView>.Instance.OpenArtifactView(0u);
					}
				}
				break;
			// Same call as 450; both ids open ChapterView with no argument.
			case 10:
				global::com.game.module.test.Singleton<ChapterView>.Instance.OpenView();
				break;
			case 12:
				global::com.game.module.test.Singleton<Com.Game.Module.Role.CopyMainView>.Instance.OpenNavView(280, global::Com.Game.Module.Copy.CopyType.Common);
				break;
			case 13:
				global::com.game.module.test.Singleton<Com.Game.Module.Role.CopyMainView>.Instance.OpenNavView(280, global::Com.Game.Module.Copy.CopyType.Elite);
				break;
			case 30:
				global::com.game.module.test.Singleton<Com.Game.Module.Role.CopyMainView>.Instance.OpenNavView(280, global::Com.Game.Module.Copy.CopyType.Hard);
				break;
			// Convert.ToUInt32 accepts any convertible value, such as a boxed int or a numeric
			// string, unlike a plain uint cast; a null otherData opens nothing.
			case 67:
				if (otherData != null)
				{
					global::com.game.module.test.Singleton<global::Com.Game.Module.Copy.CopyControl>.Instance.OpenCopyDetailsView(System.Convert.ToUInt32(otherData));
				}
				break;
			case 502:
				global::com.game.module.test.Singleton<global::RankView>.Instance.OpenView(global::RankView.RankType.FightV);
				break;
			case 14:
				global::com.game.module.test.Singleton<global::RankView>.Instance.OpenView();
				break;
			// There is no null check here: Convert.ToUInt32 returns 0 for a null object, so
			// MountView then receives 0 as its second argument.
			case 425:
				global::com.game.module.test.Singleton<global::MountView>.Instance.OpenView(2, System.Convert.ToUInt32(otherData));
				break;
			case 73:
				break;
			case 15:
				global::com.game.module.test.Singleton<global::Com.Game.Module.Activity.ActivityView>.Instance.OpenView();
				break;
			case 16:
				global::com.game.module.test.Singleton<global::Com.Game.Module.Activity.ActivityView>.Instance.OpenView(global::Com.Game.Module.Activity.ActivityView.ActivityType.Award);
				break;
			case 17:
				global::com.game.module.test.Singleton<global::com.game.module.Mail.MailView>.Instance.OpenView();
				break;
			case 18:
				global::com.game.module.test.Singleton<global::Com.Game.Module.Arena.ArenaView>.Instance.OpenArenaMainView();
				break;
			// Opens a CommonMode panel by the number 140, which is also the value of UI_FAST_BUY.
			case 21:
				global::com.game.module.test.Singleton<global::CommonMode>.Instance.OpenPanel(140, 0u, null, null);
				break;
			case 23:
				break;
			// Calls the main top-right activity button handler with null, so this id behaves as a
			// click on that button.
			case 25:
				global::com.game.module.test.Singleton<global::com.game.module.main.MainTopRightView>.Instance.ActivityOnClick(null);
				break;
			// Uses CheckOpenState with false and adds its own message when the check fails, unlike
			// the gated cases that have no else branch.
			case 426:
				if (global::com.game.manager.OpenLevelLimitManager.CheckOpenState(426, false))
				{
					global::com.game.module.test.Singleton<global::ChangeSubJobView>.Instance.OpenView();
				}
				else
				{
					global::com.game.Public.Message.MessageManager.Show("等级不足", global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
				}
				break;
			case 26:
				global::com.game.module.test.Singleton<global::com.game.module.main.MainTopLeftView>.Instance.AddVigourBtnClick(null);
				break;
			case 41:
				global::com.game.module.test.Singleton<global::com.game.module.Mall.MallMainView>.Instance.OpenView(global::com.game.module.Mall.MallMainView.OpenType.Pay);
				break;
			// 42 and 46 run the same call, Gift mode on StoreType.JJC.
			case 42:
				global::com.game.module.test.Singleton<global::com.game.module.Mall.MallShopView>.Instance.OpenView(global::com.game.module.Mall.MallShopView.OpenType.Gift, global::com.game.consts.StoreShopConst.StoreType.JJC);
				break;
			case 46:
				global::com.game.module.test.Singleton<global::com.game.module.Mall.MallShopView>.Instance.OpenView(global::com.game.module.Mall.MallShopView.OpenType.Gift, global::com.game.consts.StoreShopConst.StoreType.JJC);
				break;
			case 43:
				global::com.game.module.test.Singleton<global::FristPayGiftView>.Instance.OpenView();
				break;
			case 405:
				global::com.game.module.test.Singleton<global::Com.Game.Module.BOSS.DungeonBossView>.Instance.OpenView(UI_VOIDLORD, null);
				break;
			case 497:
				global::com.game.module.test.Singleton<Com.Game.Module.BOSS.DungeonBossView>.Instance.OpenView(UI_DARKBOSS, otherData);
				break;
			// 53 and the 136/137 cases pass their own id to OpenNavView on the Common type, unlike
			// 12, 13 and 30, which all pass 280.
			case 53:
				global::com.game.module.test.Singleton<Com.Game.Module.Role.CopyMainView>.Instance.OpenNavView(53, global::Com.Game.Module.Copy.CopyType.Common);
				break;
			case 60:
				global::com.game.module.test.Singleton<global::ExperienceView>.Instance.OpenView();
				break;
			case 65:
				if (global::com.game.manager.OpenLevelLimitManager.CheckOpenState(65, true))
				{
					global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.Alchemy.Wing.WingView>.Instance.OpenView(global::Assets.Scripts.com.game.module.Alchemy.Wing.WingViewType.Wing, 1);
				}
				break;
			// otherData must be non-null and its ToString must parse as an int, or int.Parse
			// throws; e.g. a boxed 3 or the string "3" opens the Appearance page with 3.
			case 571:
				if (global::com.game.manager.OpenLevelLimitManager.CheckOpenState(UI_WING_SPRITE, true))
				{
					global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.Alchemy.Wing.WingView>.Instance.OpenView(global::Assets.Scripts.com.game.module.Alchemy.Wing.WingViewType.Appearance, int.Parse(otherData.ToString()));
				}
				break;
			// 65 and 448 both open the Wing page of WingView, passing 1 and 2 respectively as the
			// second argument.
			case 448:
				if (global::com.game.manager.OpenLevelLimitManager.CheckOpenState(UI_WING_ITEM, true))
				{
					global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.Alchemy.Wing.WingView>.Instance.OpenView(global::Assets.Scripts.com.game.module.Alchemy.Wing.WingViewType.Wing, 2);
				}
				break;
			case 62:
				if (global::com.game.manager.OpenLevelLimitManager.CheckOpenState(62, true))
				{
					global::com.game.module.test.Singleton<global::Com.Game.Module.Dungeon.DungeonView>.Instance.OpenView(62);
				}
				break;
			case 63:
				break;
			// Opens ExchangeView with the fixed arguments 1u and 0u.
			case 309:
				global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.MagicCrystalExchange.ExchangeView>.Instance.OpenView(1u, 0u);
				break;
			case 364:
				global::com.game.module.test.Singleton<global::Com.Game.Module.BOSS.DungeonBossView>.Instance.OpenView(UI_BLOOD_BOSS, null);
				break;
			case 72:
				global::com.game.module.test.Singleton<global::com.game.module.Mall.MallShopView>.Instance.OpenView(global::com.game.module.Mall.MallShopView.OpenType.Credit, global::com.game.consts.StoreShopConst.StoreType.JJC);
				break;
			case 71:
				global::com.game.module.test.Singleton<global::Com.Game.Module.Guild.GuildSkillView>.Instance.OpenView();
				break;
			case 84:
				global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.RedPacket.RedPacketView>.Instance.OpenView();
				break;
			// Sends RequestCarnivalInfo(1) through CarnivalControl instead of opening a view
			// directly.
			case 427:
				global::com.game.module.test.Singleton<global::CarnivalControl>.Instance.RequestCarnivalInfo(1);
				break;
			// serverOpenedDay 8 or more opens the sprite deed inside GoodsView; day 7 or less
			// opens the standalone SpriteDeedView.
			case 463:
				if (global::com.game.module.test.Singleton<global::com.game.module.login.LoginMode>.Instance.serverOpenedDay > 7)
				{
					global::com.game.module.test.Singleton<Com.Game.Module.Role.GoodsView>.Instance.OpenSpriteDeed();
				}
				else
				{
					global::com.game.module.test.Singleton<SpriteDeedView>.Instance.OpenView();
				}
				break;
			case 74:
				global::com.game.module.test.Singleton<global::Com.Game.Module.BOSS.DungeonBossView>.Instance.OpenView(UI_GUIDE_BOSSRANDOM, null);
				break;
			case 86:
				global::com.game.module.test.Singleton<Com.Game.Module.Chat.ChatView>.Instance.OpenLabaChatView();
				break;
			case 450:
				global::com.game.module.test.Singleton<ChapterView>.Instance.OpenView();
				break;
			case 85:
				global::com.game.module.test.Singleton<global::com.game.module.Store.NPCShopView>.Instance.OpenView();
				break;
			case 88:
				global::com.game.module.test.Singleton<global::com.game.module.ChangeName.ChangeNameControl>.Instance.OpenChangeMeNameView();
				break;
			case 400:
				global::com.game.module.test.Singleton<global::ChallengeTheLordsView>.Instance.OpenView(global::ChallengeTheLordsView.SubType.PersonRank);
				break;
			case 97:
				global::com.game.module.test.Singleton<global::Com.Game.Module.Exchange.ActExchangeView>.Instance.OpenView();
				break;
			case 111:
				global::com.game.module.test.Singleton<global::com.game.module.marry.MarryOrderRoomView>.Instance.OpenView();
				break;
			case 445:
				global::com.game.module.test.Singleton<global::GuildTaskOverView>.Instance.OpenView();
				break;
			// Also reached through UI_MARRY_ROOM, which has the same value.
			case 112:
				global::com.game.module.test.Singleton<global::com.game.module.marry.MarryWeddingsView>.Instance.OpenView();
				break;
			case 110:
				break;
			case 118:
				global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.RecycleShop.RecycleShopView>.Instance.OpenView();
				break;
			case 124:
				global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.Alchemy.AlchemyView>.Instance.currentClickNavID = global::Assets.Scripts.com.game.module.Alchemy.AlchemyView.NAVIGATION_TYPE.NAV_REFINE;
				global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.Alchemy.AlchemyView>.Instance.OpenView();
				break;
			case 125:
				global::com.game.module.test.Singleton<global::MountView>.Instance.OpenView(1, 1u);
				break;
			// Changes scene to 42000 with no completion delegate and no checks; 443 and 423 reach
			// the same scene only after guild and further checks.
			case 418:
				global::com.game.module.test.Singleton<global::com.game.module.map.MapMode>.Instance.changeScene(42000u, true, 0f, 0f, 0u, null, false, false, true);
				break;
			case 443:
				if (global::com.game.vo.MeVo.instance.guildId == 0u)
				{
					global::com.game.Public.Message.MessageManager.Show("还没加入家族", global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
				}
				else
				{
					global::com.game.module.test.Singleton<global::com.game.module.map.MapMode>.Instance.changeScene(42000u, true, 0f, 0f, 0u, null, false, false, true);
				}
				break;
			// Three gates in order: a guild, a level of at least GetOpenLevel(UI_CAMPPASS), and
			// ExperienceMode.CheckTime; only after all three is the scene changed.
			case 423:
				if (global::com.game.vo.MeVo.instance.guildId == 0u)
				{
					global::com.game.Public.Message.MessageManager.Show("还没加入家族", global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
				}
				else
				{
					int openLevel = global::com.game.manager.OpenLevelLimitManager.GetOpenLevel(UI_CAMPPASS);
					if (global::com.game.vo.MeVo.instance.Level < openLevel)
					{
						global::com.game.Public.Message.MessageManager.Show("等级不足", global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
						// return leaves the method the same way break would, since nothing follows
						// the switch.
						return;
					}
					// The activity row is read before the time check but used only in the
					// out-of-time message, where its info text is concatenated in.
					global::com.game.data.SysDailyActivityVo campPassVo = global::com.game.manager.BaseDataMgr.instance.GetDataById<global::com.game.data.SysDailyActivityVo>(423u);
					if (global::com.game.module.Experience.ExperienceMode.CheckTime(UI_CAMPPASS))
					{
						global::com.game.module.test.Singleton<global::com.game.module.map.MapMode>.Instance.changeScene(42000u, true, 0f, 0f, 0u, null, false, false, true);
					}
					else
					{
						global::com.game.Public.Message.MessageManager.Show("非传功时间:" + campPassVo.info + "才可以传功", global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
					}
				}
				break;
			case 129:
				global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.BlackMarket.BlackMarketView>.Instance.Show();
				break;
			case 130:
				global::com.game.module.test.Singleton<Com.Game.Module.Guild.GuildGiftView>.Instance.OpenView();
				break;
			case 131:
				global::com.game.module.test.Singleton<Com.Game.Module.Guild.GuildView>.Instance.OpenView(Com.Game.Module.Guild.GuildView.ToggleIndex.IndexSalary);
				break;
			case 132:
				global::com.game.module.test.Singleton<Com.Game.Module.Guild.GuildDepotView>.Instance.OpenView();
				break;
			case 440:
				global::com.game.module.test.Singleton<global::PetGetView>.Instance.OpenView();
				break;
			case 107:
				global::com.game.module.test.Singleton<global::com.game.module.IWantStrong.IWantStrongView>.Instance.OpenView();
				break;
			case 139:
				global::com.game.module.test.Singleton<Com.Game.Module.Guild.GuildQifuView>.Instance.OpenView();
				break;
			// WaitingView is opened before the level test against the SysGuideLimitVo row's lvl;
			// on success GetInfo is requested for the player's Id and this case does not close it,
			// on failure it is closed before the message.
			case 141:
				global::com.game.module.test.Singleton<global::Com.Game.Module.Waiting.WaitingView>.Instance.OpenView(true, null);
				if (global::com.game.vo.MeVo.instance.Level >= global::com.game.manager.BaseDataMgr.instance.GetDataById<global::com.game.data.SysGuideLimitVo>(141u).lvl)
				{
					global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.SilkRoad.SilkRoadControl>.Instance.GetInfo(global::com.game.vo.MeVo.instance.Id, 1);
				}
				else
				{
					global::com.game.module.test.Singleton<global::Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
					global::com.game.Public.Message.MessageManager.Show("等级不足", global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
				}
				break;
			// Level is compared directly with the guide row's lvl rather than through
			// OpenLevelLimitManager; the failure branch also closes WaitingView, as 141 does.
			case 408:
				if (global::com.game.vo.MeVo.instance.Level >= global::com.game.manager.BaseDataMgr.instance.GetDataById<global::com.game.data.SysGuideLimitVo>(408u).lvl)
				{
					global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.Alchemy.AlchemyView>.Instance.InitOpenView(global::Assets.Scripts.com.game.module.Alchemy.AlchemyType.Refine);
				}
				else
				{
					global::com.game.module.test.Singleton<global::Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
					global::com.game.Public.Message.MessageManager.Show("等级不足", global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
				}
				break;
			case 155:
				global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.Shop.ShopView>.Instance.OpenView();
				break;
			// 136 and 137 share CopyMainView and differ only in the navigation id they pass, which
			// is their own id.
			case 136:
				global::com.game.module.test.Singleton<Com.Game.Module.Role.CopyMainView>.Instance.OpenNavView(136, global::Com.Game.Module.Copy.CopyType.Common);
				break;
			case 137:
				global::com.game.module.test.Singleton<Com.Game.Module.Role.CopyMainView>.Instance.OpenNavView(137, global::Com.Game.Module.Copy.CopyType.Common);
				break;
			// Sends the enter request without the bag check that 156 makes.
			case 158:
				global::com.game.module.test.Singleton<global::com.game.module.StarMaze.StarMazeControl>.Instance.ReqStarMazeEnter();
				break;
			// ContainsKey tests only that item 100296 appears in CountDic, not how many are held.
			case 156:
				if (global::com.game.module.test.Singleton<global::Com.Game.Module.Role.GoodsMode>.Instance.CountDic.ContainsKey(100296u))
				{
					global::com.game.module.test.Singleton<global::com.game.module.StarMaze.StarMazeControl>.Instance.ReqStarMazeEnter();
				}
				else
				{
					global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(100296u);
				}
				break;
			case 157:
				global::com.game.module.test.Singleton<global::com.game.module.StarMaze.StarExchangeView>.Instance.OpenView();
				break;
			case 159:
			case 160:
			{
				// A null otherData gives a null taskVo and reading TaskId then throws; an object
				// of another type throws at the cast.
				global::com.game.module.Task.TaskVo taskVo = (global::com.game.module.Task.TaskVo)otherData;
				// id == 160 is what separates the two ids that share this block.
				global::com.game.module.test.Singleton<global::com.game.module.map.MapMode>.Instance.FightNpc(global::com.game.vo.MeVo.instance.Id, taskVo.TaskId, id == 160);
				break;
			}
			case 161:
				global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.GodnessLight.GoddessLightView>.Instance.OpenView();
				break;
			// Opens ChangeJobView directly, skipping the PlayerPrefs test that case 430 makes.
			case 464:
				global::com.game.module.test.Singleton<global::ChangeJobView>.Instance.OpenView();
				break;
			case 167:
				global::com.game.module.test.Singleton<global::com.game.module.Task.TaskView>.Instance.OpenView(global::com.game.module.Task.TaskView.TaskTogView.taken);
				break;
			case 168:
				global::com.game.module.test.Singleton<global::com.game.module.Task.TaskView>.Instance.OpenView(global::com.game.module.Task.TaskView.TaskTogView.canTake);
				break;
			case 117:
				global::com.game.module.test.Singleton<Com.Game.Module.BOSS.DungeonBossView>.Instance.OpenView(UI_GUIDE_WILDBOSS, otherData);
				break;
			case 498:
				global::com.game.module.test.Singleton<Com.Game.Module.BOSS.DungeonBossView>.Instance.OpenView(UI_ZORK_DOOR, null);
				break;
			case 296:
				global::com.game.module.test.Singleton<global::Com.Game.Module.BOSS.DungeonBossView>.Instance.OpenView(0, null);
				break;
			// Changes scene to 15001 with no completion delegate and no checks.
			case 178:
				global::com.game.module.test.Singleton<global::com.game.module.map.MapMode>.Instance.changeScene(15001u, true, 0f, 0f, 0u, null, false, false, true);
				break;
			case 175:
				global::com.game.module.test.Singleton<global::com.game.module.Warehouse.WarehouseView>.Instance.OpenView();
				break;
			case 183:
				global::com.game.module.test.Singleton<global::com.game.module.PVPPK.PVPPKMode>.Instance.OpenView();
				break;
			case 198:
				global::com.game.module.test.Singleton<global::com.game.module.TurnPlate.GiftLuckyRouletteView>.Instance.OpenView();
				break;
			case 201:
				global::com.game.module.test.Singleton<global::com.game.module.Mall.MallShopView>.Instance.OpenView(global::com.game.module.Mall.MallShopView.OpenType.Credit, global::com.game.consts.StoreShopConst.StoreType.JJC);
				break;
			case 205:
				global::com.game.module.test.Singleton<global::com.game.module.Mall.MallShopView>.Instance.OpenView(global::com.game.module.Mall.MallShopView.OpenType.Credit, global::com.game.consts.StoreShopConst.StoreType.HY);
				break;
			case 222:
				global::com.game.module.test.Singleton<global::com.game.module.Mall.MallShopView>.Instance.OpenView(global::com.game.module.Mall.MallShopView.OpenType.Credit, global::com.game.consts.StoreShopConst.StoreType.CTD);
				break;
			case 203:
				global::com.game.module.test.Singleton<global::com.game.module.Mall.MallShopView>.Instance.OpenView(global::com.game.module.Mall.MallShopView.OpenType.Credit, global::com.game.consts.StoreShopConst.StoreType.MJ);
				break;
			case 204:
				global::com.game.module.test.Singleton<global::com.game.module.Mall.MallShopView>.Instance.OpenView(global::com.game.module.Mall.MallShopView.OpenType.Credit, global::com.game.consts.StoreShopConst.StoreType.JZ);
				break;
			case 313:
				global::com.game.module.test.Singleton<global::Com.Game.Module.Activity.LoginSevenDayView>.Instance.OpenView();
				break;
			case 216:
				global::com.game.module.test.Singleton<global::Com.Game.Module.MPAutomaticKill.MPAutomaticKillView>.Instance.OpenView();
				break;
			case 219:
				global::com.game.module.test.Singleton<global::com.game.module.CrossTeamDuel.CrossTeamDuelView>.Instance.OpenView();
				break;
			case 220:
				global::com.game.module.test.Singleton<global::com.game.module.SurviveDungeon.SurviveDungeonEnterView>.Instance.OpenView();
				break;
			case 226:
				global::com.game.module.test.Singleton<global::com.game.module.Achievement.AchievementView>.Instance.OpenView();
				break;
			case 230:
				global::com.game.module.test.Singleton<global::com.game.module.Party.PartyView>.Instance.OpenView();
				break;
			// CloseAllView runs before the guild check, so a player without a guild still has all
			// views closed and then sees the message.
			case 75:
				global::com.game.module.test.ViewManager.CloseAllView(false, null);
				if (global::com.game.vo.MeVo.instance.guildId == 0u)
				{
					global::com.game.Public.Message.MessageManager.Show("还没加入家族", global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
				}
				else
				{
					global::com.game.module.test.Singleton<Com.Game.Module.Guild.GuildView>.Instance.OpenView(Com.Game.Module.Guild.GuildView.ToggleIndex.War);
				}
				break;
			case 403:
				global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.pubg.PUBGView>.Instance.OpenView();
				break;
			case 413:
				global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.VoidInvasion.VanityInvasionView>.Instance.OpenView();
				break;
			// 437 and 438 pass their own id to YuLingView.InitOpenView, so one view serves both
			// entries.
			case 437:
				global::com.game.module.test.Singleton<global::YuLingView>.Instance.InitOpenView(437);
				break;
			case 438:
				global::com.game.module.test.Singleton<global::YuLingView>.Instance.InitOpenView(438);
				break;
			case 404:
				global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.StarCraft.StarCraftView>.Instance.OpenView();
				break;
			// Three outcomes: with no team, the team selector opens and a team is created for the
			// first map of daily activity 281; a leader goes on to the map test below; a member
			// who is not leader only gets the LanguageManager text UIGuideConst_400.
			case 281:
				if (global::com.game.module.test.Singleton<global::com.game.module.Team.TeamMode>.Instance.MyTeamInfo == null)
				{
					global::com.game.data.SysDailyActivityVo teamActivityVo = global::com.game.manager.BaseDataMgr.instance.GetDataById<global::com.game.data.SysDailyActivityVo>(281u);
					global::com.game.module.test.Singleton<global::com.game.module.Team.TeamSelectView>.Instance.OpenView(false, 0u);
					global::com.game.module.test.Singleton<global::com.game.module.Team.TeamControl>.Instance.CreateTeam(teamActivityVo.map[0], false);
				}
				else if (global::com.game.module.test.Singleton<global::com.game.module.Team.TeamMode>.Instance.IsLeader())
				{
					// A leader whose team is on a map other than 63000 gets an OK/cancel alert
					// first; a leader already on 63000 opens the selector at once.
					if (global::com.game.module.test.Singleton<global::com.game.module.Team.TeamMode>.Instance.MyTeamInfo.mapId != 63000u)
					{
						global::com.game.data.SysMapVo mapVo = global::com.game.manager.BaseDataMgr.instance.GetDataById<global::com.game.data.SysMapVo>(63000u);
						// Opening the selector is deferred to the delegate passed to
						// ShowOkCancelAlert rather than done here.
						global::com.game.Public.Confirm.ConfirmMgr.Instance.ShowOkCancelAlert(string.Format("是否将组队目标切换为小零食大作战?", mapVo.name), "OK_CANCEL", delegate
						{
							global::com.game.module.test.Singleton<global::com.game.module.Team.TeamSelectView>.Instance.OpenView(false, 0u);
						});
					}
					else
					{
						global::com.game.module.test.Singleton<global::com.game.module.Team.TeamSelectView>.Instance.OpenView(false, 0u);
					}
				}
				else
				{
					global::com.game.Public.Message.MessageManager.Show(global::LanguageManager.GetWord("UIGuideConst_400"), global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
				}
				break;
			// Opens the selector with true and the first map of activity 281, without the
			// team-state checks that 281 makes.
			case 282:
			{
				global::com.game.data.SysDailyActivityVo teamActivityVo = global::com.game.manager.BaseDataMgr.instance.GetDataById<global::com.game.data.SysDailyActivityVo>(281u);
				global::com.game.module.test.Singleton<global::com.game.module.Team.TeamSelectView>.Instance.OpenView(true, teamActivityVo.map[0]);
				break;
			}
			// 283 and 429 both open Family red packets but are gated on different constants.
			case 283:
				if (global::com.game.manager.OpenLevelLimitManager.CheckOpenState(UI_GUILD_RED_PACKET, true))
				{
					global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.RedPacket.RedPacketView>.Instance.OpenView(global::Assets.Scripts.com.game.module.RedPacket.RedPacketView.RedPacketType.Family);
				}
				break;
			case 286:
				global::com.game.module.test.Singleton<global::com.game.module.GiftSevenDay.GiftSevenDayView>.Instance.OpenView();
				break;
			case 998:
				global::com.game.module.test.Singleton<global::Com.Game.Module.Role.RoleView>.Instance.OpenView();
				break;
			// 287 and 125 both make the call MountView.OpenView(1, 1u); 447 differs only in
			// passing 2u.
			case 287:
				global::com.game.module.test.Singleton<global::MountView>.Instance.OpenView(1, 1u);
				break;
			case 447:
				global::com.game.module.test.Singleton<global::MountView>.Instance.OpenView(1, 2u);
				break;
			case 298:
				global::com.game.module.test.Singleton<global::Com.Game.Module.OffHook.OffHookQuickBuyView>.Instance.InitOpenView(100242u, 2);
				break;
			case 98:
				global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.Flower.FlowerLogView>.Instance.OpenView();
				break;
			case 501:
				global::com.game.module.test.Singleton<global::NewServerLimitGiftView>.Instance.OpenView();
				break;
			case 311:
				global::com.game.module.test.Singleton<global::Com.Game.Module.Activity.HundredGiftView>.Instance.OpenView();
				break;
			case 312:
				break;
			case 331:
				global::com.game.module.test.Singleton<global::Com.Game.Module.LordTreasure.LordTreasureView>.Instance.OpenView();
				break;
			case 332:
				global::com.game.module.test.Singleton<global::com.game.module.Community.CommunityView>.Instance.OpenView(global::com.game.vo.MeVo.instance.Id, false);
				break;
			case 335:
				global::com.game.module.test.Singleton<global::com.game.module.giftlottery.GiftLotteryView>.Instance.OpenView();
				break;
			case 349:
				global::com.game.module.test.Singleton<global::Com.Game.Module.GoodsLimitsShop.GoodsLimitsShopView>.Instance.OpenView();
				break;
			// 345 and 346 make the identical call MountView.OpenView(2, 1u).
			case 345:
				global::com.game.module.test.Singleton<global::MountView>.Instance.OpenView(2, 1u);
				break;
			case 346:
				global::com.game.module.test.Singleton<global::MountView>.Instance.OpenView(2, 1u);
				break;
			case 431:
			{
				// TryParse leaves dailyTaskId at 0 when parsing fails, so only a positive parsed
				// value selects a task; e.g. otherData 12 or "12" opens task 12, while null, "abc"
				// or -5 open the plain ExperienceView.
				int dailyTaskId = 0;
				if (otherData != null)
				{
					int.TryParse(otherData.ToString(), out dailyTaskId);
				}
				if (dailyTaskId > 0)
				{
					// All views are closed only on the specific-task path, before the DailyTask
					// sub view opens.
					global::com.game.module.test.ViewManager.CloseAllView(false, null);
					global::com.game.module.test.Singleton<global::ExperienceView>.Instance.OpenSubView(global::ExperienceView.SubViewType.DailyTask, dailyTaskId);
				}
				else
				{
					global::com.game.module.test.Singleton<global::ExperienceView>.Instance.OpenView();
				}
				break;
			}
			case 432:
				global::com.game.module.test.Singleton<global::ExperienceView>.Instance.OpenView(global::com.game.module.Experience.ExperienceViewType.RCHD, global::ExperienceView.SubViewType.LimitTask, null);
				break;
			case 402:
				global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.BabelTower.BabelTowerView>.Instance.OpenView();
				break;
			case 353:
				if (global::com.game.vo.MeVo.instance.guildId != 0u)
				{
					global::com.game.module.test.Singleton<Com.Game.Module.Guild.GuildView>.Instance.OpenView(Com.Game.Module.Guild.GuildView.ToggleIndex.IndexMall);
				}
				else
				{
					global::com.game.Public.Message.MessageManager.Show("未加入家族", global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
				}
				break;
			case 458:
				global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.Auction.AuctionView>.Instance.OpenAuctionView(id, (uint)otherData);
				break;
			// The id itself goes to OpenAuctionView, so one call serves all four auction entries.
			case 401:
			case 456:
			case 457:
			case 182:
				global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.Auction.AuctionView>.Instance.OpenAuctionView(id, 0u);
				break;
			// 406, 527 and 1000 each open a different RoleView page through its own method, with
			// no gate.
			case 406:
				global::com.game.module.test.Singleton<global::Com.Game.Module.Role.RoleView>.Instance.OpenRoleTitleView();
				break;
			case 527:
				global::com.game.module.test.Singleton<global::Com.Game.Module.Role.RoleView>.Instance.OpenMedicineView();
				break;
			case 1000:
				global::com.game.module.test.Singleton<global::Com.Game.Module.Role.RoleView>.Instance.OpenRoleWorldLevelView();
				break;
			// Passes its own id to DevilsTowerView.OpenView.
			case 407:
				global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.DevilsTower.DevilsTowerView>.Instance.OpenView(407);
				break;
			// On success the view is shown through MainBottomView's robberTreasureView member
			// rather than through a singleton of its own.
			case 411:
				if (global::com.game.vo.MeVo.instance.Level >= global::com.game.manager.BaseDataMgr.instance.GetDataById<global::com.game.data.SysGuideLimitVo>(411u).lvl)
				{
					global::com.game.module.test.Singleton<global::com.game.module.main.MainBottomView>.Instance.robberTreasureView.Show();
				}
				else
				{
					global::com.game.module.test.Singleton<global::Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
					global::com.game.Public.Message.MessageManager.Show("等级不足", global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
				}
				break;
			case 409:
				if (global::com.game.vo.MeVo.instance.Level >= global::com.game.manager.BaseDataMgr.instance.GetDataById<global::com.game.data.SysGuideLimitVo>(409u).lvl)
				{
					global::com.game.module.test.Singleton<global::DragonBallView>.Instance.OpenView();
				}
				else
				{
					global::com.game.module.test.Singleton<global::Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
					global::com.game.Public.Message.MessageManager.Show("等级不足", global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
				}
				break;
			// Gated on 419 rather than 420; 421 and 422 use the same gate.
			case 420:
				if (global::com.game.manager.OpenLevelLimitManager.CheckOpenState(419, true))
				{
					global::com.game.module.test.Singleton<global::Com.Game.Module.Activity.ActivityView>.Instance.OpenView(global::Com.Game.Module.Activity.ActivityView.ActivityType.Gift);
				}
				break;
			case 421:
				if (global::com.game.manager.OpenLevelLimitManager.CheckOpenState(419, true))
				{
					global::com.game.module.test.Singleton<global::Com.Game.Module.Activity.ActivityView>.Instance.OpenView(global::Com.Game.Module.Activity.ActivityView.ActivityType.MonthlyCard);
				}
				break;
			// Status.Count below 8 opens the eight-day page; 8 or more entries only shows a
			// message.
			case 466:
				if (global::com.game.manager.OpenLevelLimitManager.CheckOpenState(UI_EIGHTDAYLANDING, true))
				{
					if (global::com.game.module.test.Singleton<global::Com.Game.Module.Activity.ActivityMode>.Instance.Status.Count < 8)
					{
						global::com.game.module.test.Singleton<global::Com.Game.Module.Activity.ActivityView>.Instance.OpenView(global::Com.Game.Module.Activity.ActivityView.ActivityType.EightDay);
					}
					else
					{
						global::com.game.Public.Message.MessageManager.Show("活动已过期", global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
					}
				}
				break;
			case 422:
				if (global::com.game.manager.OpenLevelLimitManager.CheckOpenState(419, true))
				{
					global::com.game.module.test.Singleton<global::Com.Game.Module.Activity.ActivityView>.Instance.OpenView(global::Com.Game.Module.Activity.ActivityView.ActivityType.GrowthFund);
				}
				break;
			case 428:
				if (global::com.game.manager.OpenLevelLimitManager.CheckOpenState(UI_RedPacket_World, true))
				{
					global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.RedPacket.RedPacketView>.Instance.OpenView(global::Assets.Scripts.com.game.module.RedPacket.RedPacketView.RedPacketType.World);
				}
				break;
			case 429:
				if (global::com.game.manager.OpenLevelLimitManager.CheckOpenState(UI_RedPacket_Family, true))
				{
					global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.RedPacket.RedPacketView>.Instance.OpenView(global::Assets.Scripts.com.game.module.RedPacket.RedPacketView.RedPacketType.Family);
				}
				break;
			case 435:
				if (global::com.game.manager.OpenLevelLimitManager.CheckOpenState(UI_FORGE, true))
				{
					global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.Alchemy.AlchemyView>.Instance.InitOpenView(global::Assets.Scripts.com.game.module.Alchemy.AlchemyType.Forge);
				}
				break;
			// Closet cases unbox otherData as uint, so callers must pass a boxed uint; each case
			// passes its own fixed second argument to OpenClosetView.
			case 424:
				if (global::com.game.manager.OpenLevelLimitManager.CheckOpenState(UI_FASHION_EYE, true))
				{
					global::com.game.module.test.Singleton<global::Com.Game.Module.Role.RoleView>.Instance.OpenClosetView((uint)otherData, 5);
				}
				else
				{
					global::com.game.Public.Message.MessageManager.Show("功能未开启", global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
				}
				break;
			case 453:
				// Gated on UI_FASHION_EYE rather than UI_FASHION_WEAPON.
				if (global::com.game.manager.OpenLevelLimitManager.CheckOpenState(UI_FASHION_EYE, true))
				{
					global::com.game.module.test.Singleton<global::Com.Game.Module.Role.RoleView>.Instance.OpenClosetView((uint)otherData, 3);
				}
				else
				{
					global::com.game.Public.Message.MessageManager.Show("功能未开启", global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
				}
				break;
			case 452:
				if (global::com.game.manager.OpenLevelLimitManager.CheckOpenState(UI_FASHION_BODY, true))
				{
					global::com.game.module.test.Singleton<global::Com.Game.Module.Role.RoleView>.Instance.OpenClosetView((uint)otherData, 2);
				}
				else
				{
					global::com.game.Public.Message.MessageManager.Show("功能未开启", global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
				}
				break;
			case 505:
				if (global::com.game.manager.OpenLevelLimitManager.CheckOpenState(UI_FASHION_FACE, true))
				{
					global::com.game.module.test.Singleton<global::Com.Game.Module.Role.RoleView>.Instance.OpenClosetView((uint)otherData, 6);
				}
				else
				{
					global::com.game.Public.Message.MessageManager.Show("功能未开启", global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
				}
				break;
			case 507:
				if (global::com.game.manager.OpenLevelLimitManager.CheckOpenState(UI_FASHION_BUBBLE, true))
				{
					global::com.game.module.test.Singleton<global::Com.Game.Module.Role.RoleView>.Instance.OpenClosetView((uint)otherData, 7);
				}
				else
				{
					global::com.game.Public.Message.MessageManager.Show("功能未开启", global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
				}
				break;
			case 510:
				if (global::com.game.manager.OpenLevelLimitManager.CheckOpenState(UI_MONSTER_ATLAS, true))
				{
					global::com.game.module.test.Singleton<global::Com.Game.Module.MonsterAtlas.MonsterAtlasView>.Instance.OpenView();
				}
				else
				{
					global::com.game.Public.Message.MessageManager.Show("功能未开启", global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
				}
				break;
			case 436:
				if (global::com.game.manager.OpenLevelLimitManager.CheckOpenState(UI_GUIDE_LEICHONG, true))
				{
					global::com.game.module.test.Singleton<Assets.Scripts.com.game.module.CActivity.LeiChongView>.Instance.OpenView();
				}
				break;
			// 459, 512 and 467 compare Level with the guide row's lvl directly; 512 and 467 show a
			// different failure message from 459.
			case 459:
				if (global::com.game.vo.MeVo.instance.Level >= global::com.game.manager.BaseDataMgr.instance.GetDataById<global::com.game.data.SysGuideLimitVo>(459u).lvl)
				{
					global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.BloodTask.BloodTaskView>.Instance.OpenView();
				}
				else
				{
					global::com.game.Public.Message.MessageManager.Show("等级不足", global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
				}
				break;
			case 512:
				if (global::com.game.vo.MeVo.instance.Level >= global::com.game.manager.BaseDataMgr.instance.GetDataById<global::com.game.data.SysGuideLimitVo>(512u).lvl)
				{
					global::com.game.module.test.Singleton<global::Com.Game.Module.BOSS.DungeonBossView>.Instance.OpenView(UI_GUILD_BOSS, null);
				}
				else
				{
					global::com.game.Public.Message.MessageManager.Show("功能暂未开启", global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
				}
				break;
			// (int)otherData requires a boxed int; a boxed uint or null throws at the cast.
			case 467:
				if (global::com.game.vo.MeVo.instance.Level >= global::com.game.manager.BaseDataMgr.instance.GetDataById<global::com.game.data.SysGuideLimitVo>(467u).lvl)
				{
					global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.VIP.VIPInfoView>.Instance.OpenViewByVipLvl((int)otherData);
				}
				else
				{
					global::com.game.Public.Message.MessageManager.Show("功能暂未开启", global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
				}
				break;
			case 479:
				global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.TaierPass.TaierPassView>.Instance.OpenView();
				break;
			case 506:
				global::com.game.module.test.Singleton<global::Com.Game.Module.GratiaGiftShop.GratiaGiftShopView>.Instance.OpenView();
				break;
			// A failed CheckOpenState(id, false) gives one message and an IsOutTime result of true
			// gives another, so each listed id has its own open check and its own time window.
			case 468:
			case 469:
			case 471:
			case 472:
			case 473:
			case 474:
			case 475:
			case 476:
			case 478:
				if (global::com.game.manager.OpenLevelLimitManager.CheckOpenState(id, false))
				{
					if (!global::com.game.module.test.Singleton<global::Com.Game.Module.Activity.NewYearActivityMode>.Instance.IsOutTime((uint)id))
					{
						global::com.game.module.test.Singleton<global::NewYearActivityView>.Instance.OpenView((uint)id);
					}
					else
					{
						global::com.game.Public.Message.MessageManager.Show("活动未开启", global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
					}
				}
				else
				{
					global::com.game.Public.Message.MessageManager.Show("等级不足", global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
				}
				break;
			case 480:
				global::com.game.module.test.Singleton<global::Com.Game.Module.KingWar.KingWarView>.Instance.OpenViewByType(Com.Game.Module.KingWar.KingWarView.KingWarEnum.war);
				break;
			case 514:
				global::com.game.module.test.Singleton<MysteriousPlacesView>.Instance.OpenView(otherData);
				break;
			// Opens the same GratiaGiftShopView as 506.
			case 533:
				global::com.game.module.test.Singleton<Com.Game.Module.GratiaGiftShop.GratiaGiftShopView>.Instance.OpenView();
				break;
			case 546:
				if (global::com.game.manager.OpenLevelLimitManager.CheckOpenState(UI_STRONGER, true))
				{
					global::com.game.module.test.Singleton<global::ExperienceView>.Instance.OpenView(global::com.game.module.Experience.ExperienceViewType.STRONGER, global::ExperienceView.SubViewType.None, null);
				}
				break;
			case 561:
				if (global::com.game.manager.OpenLevelLimitManager.CheckOpenState(UI_HANGUPTIPS, true))
				{
					global::com.game.module.test.Singleton<global::Com.Game.Module.HangUp.HangUpTipsView>.Instance.OpenView();
				}
				break;
			case 560:
				if (global::com.game.manager.OpenLevelLimitManager.CheckOpenState(UI_HANGUPMAIN, true))
				{
					global::com.game.module.test.Singleton<global::Com.Game.Module.HangUp.HangUpMainView>.Instance.OpenView();
				}
				break;
			case 559:
				if (global::com.game.manager.OpenLevelLimitManager.CheckOpenState(UI_559, true))
				{
					global::com.game.module.test.Singleton<global::Com.Game.Module.SystemSetting.SystemSettingNewView>.Instance.OpenView();
				}
				break;
			// Unmatched ids are logged with the id appended to the message, and nothing opens.
			default:
				global::com.u3d.bases.debug.Log.error(string.Empty, "没有逻辑处理的跳转ID=>" + id);
				break;
			}
		}
	}
}
