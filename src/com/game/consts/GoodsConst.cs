/*
 * Item catalogue helpers for the game client. The class holds repository, slot, type and goods-id
 * constants. Quality grades are turned into icons, tip frames, colours and format strings, mostly
 * through GetColorIndex, which folds grades 1-10 into seven buckets. Goods ids are sorted into
 * kinds either by a numeric range (IsEquip) or by whether a BaseDataMgr config row exists.
 * Equipment attributes are gathered into PropertyConst dictionaries and weighted into a fight
 * point using SysFightPoint rows, which are loaded once into the shared fightPointList cache.
 * Stock checks read balances from MeVo and bag counts from GoodsMode, and some of them open views
 * or alerts.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Role;
using com.game.manager;
using System;
using Assets.Scripts.com.game.module.Shop;
using PCustomDataType;
using com.game.utils;
using com.game.consts;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.module.Alchemy.Refine;
using com.game.data;
using com.game.vo;
using com.game.module.test;
using com.game.Public.Message;
using com.game.Public.Confirm;

namespace com.game.consts
{
    public partial class GoodsConst
    {
        /// <summary>
        /// Repository codes. GetGoodsRepos returns the literals 1, 2 and 5, which equal REPOS_BAG,
        /// REPOS_EQUIP and REPOS_BAGGEM, so renumbering these constants would make them disagree
        /// with that method.
        /// </summary>
        public const int REPOS_BAG = 1;

        public const int REPOS_EQUIP = 2;

        public const int REPOS_EQUIP2 = 24;

        public const int REPos_BLOODEQUIP = 36;

        public const int REPOS_STORE = 3; //角色随身仓库

        public const int REPOS_STORE1 = 4; //帮派仓库

        public const int REPOS_BAGEQUIP = 6;   //背包装备

        public const int REPOS_BAGGEM = 5; //背包宝石

        public const int REPOS_LIGHT_WEAPON = 7; //幻武

        public const int REPOS_FASHION = 8; //时装

        public const int REPOS_MARRAYRING = 10; //婚戒
        public const int REPOS_PETEQUIP = 11; //宠物装备

        public const int REPOS_Wing = 12;//翅膀

        public const int REPOS_Mount = 13;//幻化坐骑

        public const int REPOS_GuardSprite = 14;//守护精灵
        public const int REPOS_ShenBing = 15;//神兵
        public const int REPOS_DragonSpirit = 16;//龙灵珠
        public const int REPOS_Dancer = 17;//舞者之灵
        /// <summary>
        /// Besides being a repository code, the value 18 is the item type that isClosetItem,
        /// IsNameColorChangeCard and IsDrug compare against; those items are then told apart by a
        /// subtype from OtherSubType.
        /// </summary>
        public const int REPOS_SPELLBOOK = 18; //技能书or衣柜

        /// <summary>
        /// GetGoodsRepos returns this value for goods found in GoodsMode.BookDic.
        /// </summary>
        public const int REPOS_MonsterBook = 21;//怪物图鉴

        public const int REPOS_YULING = 22;//御灵仓库

        public const int REPOS_BLOOD = 23;//血玉仓库

        /// <summary>
        /// 时装碎片子类型
        /// </summary>
        public const int SUBTYPE_EXPIRE_EXCHANGE = 2;

        /// <summary>
        /// These carry the same numbers as DebrisSubType.equipt and DebrisSubType.fashion, which
        /// isClosetDebris uses together with item type 20.
        /// </summary>
        public const int SubtypeDebirsEquipt = 1;
        public const int SubtypeDebirsFashion = 3;

        /// <summary>
        /// Item type codes. TYPE_PET shares the value 3 with PET_EQUIP and SMELT_GOODS, so a plain
        /// comparison against 3 cannot tell these apart.
        /// </summary>
        public const int TYPE_COMMON = 0;
        public const int TYPE_PET = 3;
        public const int TYPE_TRUMP = 5;
        public const int TYPE_TRUMP_TRUMP = 6;
        public const int ITEM_TYPE_POWER = 8;

        public const int SUBTYPE_COMMON = 0;

        /// <summary>
        /// 武器
        /// </summary>
        public const int POS_WEAPON = 1;
        /// <summary>
        /// 衣服
        /// </summary>
        public const int POS_CLOTHES = 2;
        /// <summary>
        /// 头盔
        /// </summary>
        public const int POS_HELMET = 3;
        /// <summary>
        /// 腰带
        /// </summary>
        public const int POS_BELT = 4;
        /// <summary>
        /// 鞋子
        /// </summary>
        public const int POS_SHOE = 5;
        /// <summary>
        /// 手镯
        /// </summary>
        public const int POS_GLOVE = 6;
        /// <summary>
        /// 护身宝
        /// </summary>
        public const int POS_HOLY = 7;
        /// <summary>
        /// 手指
        /// </summary>
        public const int POS_RING = 8;
        /// <summary>
        /// 佩饰
        /// </summary>
        public const int POS_PEARL = 9;
        /// <summary>
        /// 项链
        /// </summary>
        public const int POS_NECKLACE = 10;

        /// <summary>
        /// These slot values lie outside 1-10, so IsCommonEquip(byte) returns false for them.
        /// POS_DEED_SPRITE is also passed as the second argument to ShopMode.AutoBuyByID in
        /// GetAutoEatGoodsId.
        /// </summary>
        public const int POS_MARRY_RING = 99;
        public const int POS_DEED_SPRITE = 100;//功勋精灵
        public const int POS_GUARDER = 999;
        public const int ActivityGoodsId = 100049;

        public const int CommonEquipCount = 8;


        //装备分组类型
        public const int ROLE_EQUIP = 0;
        public const int PET_EQUIP = 3;

        //主角装备合成时使用-- 设置为指代装备
        public const int SMELT_GOODS = 3;

        //抽奖随机箱
        public const int RandomBoxGoodsId = 191200;

        //抽奖箱子
        public const int Goods_301001 = 301001;
        //抽奖物品
        public const int Goods_301002 = 301002;
        //抽奖钥匙
        public const int Lotto_Key = 100012;

        /// <summary>
        /// 成就点数
        /// </summary>
        public const uint ACHIEVE_POINT = 500001;

        /// <summary>
        /// 经验符
        /// </summary>
        public const uint ExpCopyItem = 100069;


        /// <summary>
        /// Three strengthening goods with consecutive ids, from the lowest tier to the highest.
        /// </summary>
        public const uint LOW_STREN_GOODS_ID = 100001;
        public const uint MIDDLE_STREN_GOODS_ID = 100002;
        public const uint HIGH_STREN_GOODS_ID = 100003;


        /// <summary>
        /// 体力货币
        /// </summary>
        public const uint VIGOUR_GOODS_ID = 100006;

        /// <summary>
        /// 至尊符.
        /// </summary>
        public const uint SUN_STONE = 100095;
        /// <summary>
        /// 经验货币
        /// </summary>
        public const uint EXP_GOODS_ID = 900000;

        /// <summary>
        /// 钻石货币
        /// </summary>
        public const uint DIAM_GOODS_ID = 900001;

        /// <summary>
        /// 会员钻石货币
        /// </summary>
        public const uint DIAM_GOODS_ID_VIP = 900043;

        /// <summary>
        /// 血玉货币
        /// </summary>
        public const uint BLOOD_ID = 900030;

        /// <summary>
        /// 非法人建设度，原靛蓝玉
        /// </summary>
        public const uint GUILD_CONTRIBUTE = 900044;

        /// <summary>
        /// 绑定钻石货币
        /// </summary>
        public const uint BIND_DIAM_GOODSID = 900002;

        /// <summary>
        /// 银币货币ID
        /// </summary>
        public const uint GOLD_GOODS_ID = 900003;

        /// <summary>
        /// 魔晶货币
        /// </summary>
        public const uint MAGIC_CRYSTAL = 900004;

        /// <summary>
        /// 技能点
        /// </summary>
        public const uint SKILL_POINT = 900005;

        /// <summary>
        /// 徽章
        /// </summary>
        public const uint MEDAL = 900009;

        /// <summary>
        /// 黑市币
        /// </summary>
        public const uint BLACK_COIN = 900022;

        /// <summary>
        /// 正义
        /// </summary>
        public const uint JUSTICE = 900007;

        /// <summary>
        /// 新银币
        /// </summary>
        public const uint NEW_GOLD_GOODS_ID = 900023;

        /// <summary>
        /// 守护精灵HP丰
        /// </summary>
        public const uint HP_SPRIT = 900031;

        /// <summary>
        /// 守护精灵凶残
        /// </summary>
        public const uint VIOLENT_SPRIT = 900033;

        /// <summary>
        /// 守护精灵暴汗
        /// </summary>
        public const uint CRITE_SPRIT = 900035;

        /// <summary>
        /// 黑市道具
        /// </summary>
        public const uint BLACK_REFRESH_ID = 100012;

        /// <summary>
        /// 生财卷
        /// </summary>
        public const uint SD_GOODS_ID = 100238;
        /// <summary>
        /// 副本时间恢复道具ID
        /// </summary>
        public const uint COPYRESET_ID = 100298;

        //=精炼的道具ID==========
        public const uint POLISH_ID = 100012;    //精炼道具
        /// <summary>
        /// Sits next to POLISH_ID, which carries the same value as BLACK_REFRESH_ID and Lotto_Key
        /// (100012), so an id check against any of those three matches the other two as well.
        /// </summary>
        public const uint POLISH_LOCK_ID = 100013;   //锁定道具
        public const uint POLISH_TP_ID = 100016;
        public const uint AttachMagic = 100210;
        //抽卡的召唤道具
        public const uint MARK_SUMMON_GOODS_ID = 100064;
        /// <summary>
        /// 精灵召唤道具
        /// </summary>
        public const uint MARK_TRUMP_SUMMON_GOODS_ID = 100065;
        /// <summary>
        /// 金色魔石--万能替代银币，体力值道具
        /// </summary>
        public const uint SPECIAL_GOLD_GOODS_ID = 900023;

        /// <summary>
        /// 精炼ID
        /// </summary>
        public const uint ID_REFINE = 100066;

        /// <summary>
        /// 鉴定ID
        /// </summary>
        public const uint ID_IDENTIFY = 100019;

        /// <summary>
        /// 再次鉴定
        /// </summary>
        public const uint ID_IDENTIFY_AGAIN = 100020;

        /// <summary>
        /// 经界丹
        /// </summary>
        public const uint JINGJIE_DAN_ID = 120000;
        /// <summary>
        /// 钱袋子
        /// </summary>
        public const uint QIAN_DAI_ZI = 400027;
        /**技能点*/
        public const uint SKILL_STUDY_POINT = 900024;//技能点
        /// <summary>
        /// Carries the same value as SKILL_POINT, so both names refer to one goods id.
        /// </summary>
        public const uint SKILL_PET_POINT = 900005;

        /// <summary>
        /// 帮贡货币
        /// </summary>
        public const uint GUILD_DEVOTE = 900013;

        /// <summary>
        /// 满血药ID
        /// </summary>
        public const uint FUHUO_GOODS_ID = 100055;

        /// <summary>
        /// 蓝瓶ID
        /// </summary>
        public const uint LAN_PING_ID = 100130;


        /// <summary>
        /// 精炼道具----------
        /// </summary>
        public const uint LEVEL_UP_GOODS = 100039;
        /// <summary>
        /// Consecutive ids that follow LEVEL_UP_GOODS.
        /// </summary>
        public const uint LEVEL_UP_GOODS1 = 100040;
        public const uint LEVEL_UP_GOODS2 = 100041;
        public const uint LEVEL_UP_GOODS3 = 100042;

        /// <summary>
        /// 历练
        /// </summary>
        public const uint FAME_GOODS_ID = 900033;

        /// <summary>
        /// Same value as WabaoItemId, so one goods id answers to both names.
        /// </summary>
        public const uint STARMAZE_GOODS_ID = 100021;
        /// <summary>
        /// 转元石道具
        /// </summary>
        public const uint CHANGE_ELEMENT_GOODSID = 100054;

        //转基才能用的材料
        public const uint Equip_ZhuanXi_Goods1 = 100080;
        public const uint Equip_ZhuanXi_Goods2 = 100081;

        /// <summary>
        /// 衣柜符
        /// </summary>
        public const uint CLOSET_FUMO_GOODS = 100086;


        //转职的道具
        public const uint Equip_ZhuanZhi_Goods1 = 100092;
        public const uint Equip_ZhuanZhi_Goods2 = 100093;
        public const uint Equip_ZhuanZhi_Goods3 = 100094;

        /// <summary>
        /// 战斗雨
        /// </summary>
        public const uint FIGHT_SPRIT_SKILL_GOODS_ID = 100575;

        /// <summary>
        /// 太阳药草
        /// </summary>
        public const uint SUN_MEDICINE = 100136;
        /// <summary>
        /// 怒气药剂
        /// </summary>
        public const uint ANGER_MEDICINE = 100135;

        /// <summary>
        /// 离线挂机时间
        /// </summary>
        public const uint ON_HOOK_TIME = 100242;

        /// <summary>
        /// VIP挂机
        /// </summary>
        public const uint HOOK_VIP = 101001;
        /// <summary>
        /// 双倍挂机时间
        /// </summary>
        public const uint HOOK_DOUBLE = 101002;
        /// <summary>
        /// 三倍挂机
        /// </summary>
        public const uint HOOK_THREE = 101003;

        /// <summary>
        /// 风行鞋
        /// </summary>
        public const uint FLYSHOE_ID = 100240;
        /// <summary>
        /// 金币藏宝图
        /// </summary>
        public const uint TREASURE_MAP_GOLD = 100064;
        /// <summary>
        /// 经验藏宝图
        /// </summary>
        public const uint TREASURE_MAP_EXP = 100063;

        /// <summary>
        /// 疏通活动特定物品
        /// </summary>
        public const uint PRISON_ITEM = 100062;

        /// <summary>
        /// 伙伴卡片count-1
        /// </summary>
        public const uint TRUMP_REPLACE = 100053;

        /// <summary>
        /// 坐骑/翅膀卡片
        /// </summary>
        public const uint MOUNT_REPLACE = 100243;

        /// <summary>
        /// 阵营变更卡
        /// </summary>
        public const uint CAMP_CHANGE = 100091;

        /// <summary>
        /// 烤花糖材料--开服活动
        /// </summary>
        public const uint CAMP_GOODS_SUGAR1 = 100087;

        /// <summary>
        /// 烤花糖材料--开服活动
        /// </summary>
        public const uint CAMP_GOODS_SUGAR2 = 100088;

        /// <summary>
        /// 烤盐饭材料--开服活动
        /// </summary>
        public const uint CAMP_GOODS_SALT1 = 100089;

        /// <summary>
        /// 烤盐饭材料--开服活动
        /// </summary>
        public const uint CAMP_GOODS_SALT2 = 100090;

        /// <summary>
        /// 采矿时间ID
        /// </summary>
        public const uint MINING_GOLD = 100024;

        /// <summary>
        /// 精灵道具
        /// </summary>
        public const uint ELF_GOODS_LVLUP1 = 100500;
        /// <summary>
        /// The second to fifth entries of this series are consecutive. ELF_GOODS_LVLUP5 has the
        /// same value as STAR_RESET.
        /// </summary>
        public const uint ELF_GOODS_LVLUP2 = 100504;
        public const uint ELF_GOODS_LVLUP3 = 100505;
        public const uint ELF_GOODS_LVLUP4 = 100506;
        public const uint ELF_GOODS_LVLUP5 = 100507;

        /// <summary>
        /// ELF_GOODS_LVLUP heads the series 100150 to 100156. ELF_Goods_STARUP6 equals GEM.
        /// </summary>
        public const uint ELF_GOODS_LVLUP = 100150;
        public const uint ELF_Goods_STARUP1 = 100151;
        public const uint ELF_Goods_STARUP2 = 100152;
        public const uint ELF_Goods_STARUP3 = 100153;
        public const uint ELF_Goods_STARUP4 = 100154;
        public const uint ELF_Goods_STARUP5 = 100155;
        public const uint ELF_Goods_STARUP6 = 100156;

        //星石
        public const uint Equip_Star_Stone = 100101;

        //自动吃物品
        public const uint Auto_AddHp_GoodId1 = 100129;
        /// <summary>
        /// Ids run downward as the number in the name rises. Auto_AddHp_Goods lists them in name
        /// order, and GetAutoEatGoodsId searches that array from the front.
        /// </summary>
        public const uint Auto_AddHp_GoodId2 = 100128;
        public const uint Auto_AddHp_GoodId3 = 100127;
        public const uint Auto_AddHp_GoodId4 = 100126;
        public const uint Auto_AddHp_GoodId5 = 100125;

        //翅膀
        public const uint Wing_JJ = 100300;//翅膀进阶
        public const uint Wing_CZ = 100303;//翅膀传承
        public const uint Wing_ZZ = 100302;//翅膀转职
        //坐骑
        public const uint Mount_CZ = 100404;//坐骑传承
        public const uint Mount_ZZ = 100403;//坐骑转职

        /// <summary>
        /// Same layout as the HP ids. Auto_AddMp_GoodId5 has the same value as LAN_PING_ID.
        /// </summary>
        public const uint Auto_AddMp_GoodId1 = 100134;
        public const uint Auto_AddMp_GoodId2 = 100133;
        public const uint Auto_AddMp_GoodId3 = 100132;
        public const uint Auto_AddMp_GoodId4 = 100131;
        public const uint Auto_AddMp_GoodId5 = 100130;


        //还童之泪
        public const uint PetExp1 = 160004;
        public const uint PetExp3 = 160005;
        public const uint PetExp2 = 160006;
        //改名卡
        public const uint PetChangeName = 160013;
        //洗髓
        public const uint PetHp = 160003;
        public const uint PetAtt = 160001;
        public const uint PetDef = 160002;

        /// <summary>
        /// 精灵共鸣--情蓝水晶
        /// </summary>
        public const uint LOVE_CRYSTAL = 100250;
        /// <summary>
        /// 精灵共鸣--情蓝强化石
        /// </summary>
        public const uint LOVE_STRENGTH_STONE = 100252;
        /// <summary>
        /// 精灵共鸣--情伴精华
        /// </summary>
        public const uint LOVE_ESSENCE = 100801;
        /// <summary>
        /// 宝石.
        /// </summary>
        public const uint GEM = 100156;
        /// <summary>
        /// CANDY and the firework ids are plain goods ids and are not read anywhere in this class.
        /// </summary>
        public const uint CANDY = 400041;
        //烟花
        public const uint FIREWORKS = 400042;
        public const uint FIREWORKS1 = 400193;
        public const uint FIREWORKS2 = 400194;
        public const uint TiaoZhanLing = 100244;
        public const uint StarMazeEnter = 100296;
        /// <summary>
        /// Same value as HOOK_VIP.
        /// </summary>
        public const uint CardReward = 101001;
        //个人boss扫荡卷
        public const uint PersonBossTicket = 100298;

        /// <summary>
        /// Same value as XIAO_LABA_ID.
        /// </summary>
        public const uint Laba = 100047;

        //星座重置符
        public const uint STAR_RESET = 100507;
        //星石
        public const uint STAR_STONE = 100297;

        //钱袋子商店ID
        public const uint QIAN_DAI_ZI_SHOP_ID = 201;


        /// <summary>
        /// A shop id, not a goods id; it is kept next to QIAN_DAI_ZI_SHOP_ID.
        /// </summary>
        public const uint QIAN_DAI_ZI_BANGZUAN_SHOP_ID = 1101;

        //钱袋子ID
        public const uint QIAN_DAI_ZIP_ID = 400027;

        //小喇叭ID
        public const uint XIAO_LABA_ID = 100047;

        /// <summary>
        /// 募魂图道具ID.
        /// </summary>
        public const uint StarMap = 100010;

        /// <summary>
        /// 挖宝道具ID
        /// </summary>
        public const uint WabaoItemId = 100021;

        /// <summary>
        /// 稀有挖宝道具ID
        /// </summary>
        public const uint WabaoRareId = 100022;

        /// <summary>
        /// 魔晶ID
        /// </summary>
        public const uint INGOT_ID = 900035;

        /// <summary>
        /// Medicine type codes run from 1 to 5. MEDICINE_TYPE_NUM equals the highest code, so a
        /// loop from 1 to MEDICINE_TYPE_NUM visits every type exactly once.
        /// </summary>
        public const byte MEDICINE_TYPE_HURT = 1;
        public const byte MEDICINE_TYPE_ATT_MAX = 2;
        public const byte MEDICINE_TYPE_HP = 3;
        public const byte MEDICINE_TYPE_DEF_P = 4;
        public const byte MEDICINE_TYPE_DEF_M = 5;
        public const byte MEDICINE_TYPE_NUM = 5;

        //敖丙圣殿副本的VIp特权
        public const byte ADAM_TEMPLE_VIP_DROIT = 4;
		
		//看广告得吃药上限
		public const uint GOODS_LUCK_MEDICINE = 5;
        /// <summary>
        /// 宠物道具
        /// </summary>
        public enum PowerGoodsType
        {
            /// <summary>
            /// Each debris member is its element member plus 10, for example gold 1 and gold_debris
            /// 11, so one can be derived from the other by adding or subtracting 10.
            /// </summary>
            gold = 1,
            wood = 2,
            water = 3,
            fire = 4,
            earth = 5,

            gold_debris = 11,
            wood_debris = 12,
            water_debris = 13,
            fire_debris = 14,
            earth_debris = 15,
        }

        /// <summary>
        /// 99
        /// </summary>
        public enum Goods99SubType
        {
            /// <summary>
            /// Subtype values for item type 99, as the summary notes.
            /// </summary>
            money = 2,
            exp = 3,
        }

        /// <summary>
        /// 20
        /// </summary>
        public enum DebrisSubType
        {
            /// <summary>
            /// fashion (3) is the subtype that isClosetDebris requires together with item type 20.
            /// </summary>
            equipt = 1,
            pet = 2,
            fashion = 3,
            other = 4,
        }

        public enum OtherSubType
        {
            /// <summary>
            /// closet and NameColorChange are read together with item type REPOS_SPELLBOOK by
            /// isClosetItem and IsNameColorChangeCard.
            /// </summary>
            petEvlove = 1,
            closet = 8,
            NameColorChange = 10,
            contract = 14,
            ElfTime = 27,
            ElfExp = 28,
        }

        /// <summary>
        /// 翅膀类型
        /// </summary>
        public enum WingSubType
        {
            /// <summary>
            /// Wing subtype values.
            /// </summary>
            Advanced = 1, //进阶
            Transformation = 2,//转职
        }

        /// <summary>
        /// 8
        /// </summary>
        public enum EquipType
        {
            /// <summary>
            /// 部位装备
            /// </summary>
            Common = 1,
            /// <summary>
            /// 时装
            /// </summary>
            Fashion = 2,
            /// <summary>
            /// 神武装备
            /// </summary>
            GodWeapon = 3,
            /// <summary>
            /// 翅膀
            /// </summary>
            Wing = 4,
            /// <summary>
            /// 婚戒
            /// </summary>
            Marry_Ring = 5,
            /// <summary>
            /// 护身符
            /// </summary>
            Amulet = 6,
            /// <summary>
            /// 翅膀装备
            /// </summary>
            WingEquip = 7,
            /// <summary>
            /// 血玉装备
            /// </summary>
            BloodEquip = 8

            , DeedSprite = 9 //功勋精灵
        }

        /// <summary>
        /// 18
        /// </summary>
        public enum TrumpGoodsSubType
        {
            /// <summary>
            /// Subtype values for item type 18, as the summary notes.
            /// </summary>
            exp = 1,
            debris = 2,
            skillBook = 3,
            pet = 6,
        }
        /// <summary>
        /// A static field rather than a const, so its value can be changed at run time.
        /// </summary>
        public static int MAX_STAGE = 10;
        #region 品阶tip

        /// <summary>
        /// 品阶图标
        /// </summary>
        readonly static string[] QUALITY_ICON = { "pinjie_hui", "pinjie_lv", "pinjie_lan", "pinjie_zi",
            "pinjie_jin" , "pinjie_hong", "pinjie_fen"};

        /// <summary>
        /// The grade goes through GetColorIndex, which only returns 0-6; QUALITY_ICON has seven
        /// entries, so every int input yields an icon. For example, grades 4 and 5 both give index
        /// 3.
        /// </summary>
        public static string GetQualityIcon(int color)
        {
            return QUALITY_ICON[GetColorIndex(color)];
        }

        /// <summary>
        /// 品阶颜色
        /// </summary>
        readonly static Color[] QUALITY_COLOR = { ColorConst.LOW_COLOR, ColorConst.GREEN_COLOR, ColorConst.BLUE_COLOR,
            ColorConst.PURPLE_COLOR, ColorConst.PURPLE_COLOR , ColorConst.ORANGE_COLOR, ColorConst.ORANGE_COLOR, ColorConst.RED_COLOR, ColorConst.PINK_COLOR};

        /// <summary>
        /// 装备tip头部
        /// </summary>
        readonly static string[] Tips_Floor = { "tips_bai", "tips_lv", "tips_lan", "tips_zi", "tips_cheng", "tips_hong", "tips_jin" };

        /// <summary>
        /// 装备tip头部
        /// </summary>
        readonly static string[] Tips_Box = { "tips_bk", "tips_ck", "tips_hk", "tips_jk", "tips_tsk" };

        /// <summary>
        /// Uses the same buckets as GetColorIndex. For example, grade 7 gives index 4. Grades
        /// outside 1-10 fall back to entry 0, the same frame as grade 1.
        /// </summary>
        public static string GetTipsFloor(int color)
        {
            switch (color)
            {
                case 1: return Tips_Floor[0];
                case 2: return Tips_Floor[1];
                case 3: return Tips_Floor[2];
                case 4: case 5: return Tips_Floor[3];
                case 6:case 7: return Tips_Floor[4];
                case 8: return Tips_Floor[5];
                case 9: case 10: return Tips_Floor[6];
                default: return Tips_Floor[0];
            }
        }

        /// <summary>
        /// Grades 1-5 and any unknown grade share box 0. Grades 9 and 10 pick between the last two
        /// boxes: with ShowMaxBox true they get entry 4, otherwise entry 3.
        /// </summary>
        public static string GetTipsBox(int color, bool ShowMaxBox = false)
        {
            switch (color)
            {
                case 1: case 2: case 3: case 4: case 5: return Tips_Box[0];
                case 6: case 7: return Tips_Box[1];
                case 8: return Tips_Box[2];
                case 9: case 10:
                    if (ShowMaxBox)
                        return Tips_Box[4];
                    else
                        return Tips_Box[3];
                default: return Tips_Box[0];
            }
        }

        /// <summary>
        /// Returns an effect id for grades 4-10 only, with the same pairings as the buckets: 4/5,
        /// 6/7, 8 alone, and 9/10. Grades 1-3 and anything outside 1-10 give 0.
        /// </summary>
        public static uint GetTipsEffectId(int color)
        {
            switch (color)
            {
                case 4: case 5: return 10476;
                case 6: case 7: return 10477;
                case 8: return 10478;
                case 9: case 10: return 10479;
                default: return 0;
            }
        }

        #endregion

        /// <summary>
        /// The cast can only produce values 1-7, because GetColorVal adds 1 to an index from 0 to
        /// 6.
        /// </summary>
        public static ItemColorType GetColorType(int color)
        {
            return (ItemColorType)GetColorVal(color);
        }
        /// <summary>
        /// 颜色枚举范围：1-7
        /// </summary>
        private static int GetColorVal(int color)
        {
            // Shifts the 0-based bucket index to the 1-based ItemColorType scale. For example,
            // grade 8 gives index 5 and value 6.
            return GetColorIndex(color) + 1;
        }
        private static int GetColorIndex(int color)
        {
            // Folds raw grades into seven buckets. 4 and 5 share a bucket, as do 6 and 7, and 9
            // and 10. Any other input, including 0 and negatives, lands in bucket 0, the same as
            // grade 1.
            switch (color)
            {
                case 1: return 0;
                case 2: return 1;
                case 3: return 2;
                case 4: case 5: return 3;
                case 6:case 7: return 4;
                case 8: return 5;
                case 9: case 10: return 6;
                default: return 0;
            }
        }

        /// <summary>
        /// GetColor reads QUALITY_HIGH_COLOR through GetColorIndex. GetNameColor reads
        /// QUALITY_COLOR by raw grade minus one, up to position 8. Those entries follow the raw
        /// grades and must stay in place.
        /// </summary>
        public static Color GetColor(int color)
        {
            return QUALITY_HIGH_COLOR[GetColorIndex(color)];
        }
        /// <summary>
        /// 判断颜色是否大于指定颜色
        /// </summary>
        /// <param name="color"></param>
        /// <param name="colorType"></param>
        /// <returns></returns>
        public static bool IsGT(int color, ItemColorType colorType)
        {
            // The comparison is made after bucketing. Grade 5 gives value 4, which equals PURPLE,
            // so IsGT(5, PURPLE) is false while IsGTE(5, PURPLE) is true.
            return GetColorVal(color) > (int)colorType;
        }
        /// <summary>
        /// 获取武器特效资源（有分阶）
        /// in string 格式：名字[10特效斩光][10特效斩光][20特效斩橙][20特效斩橙]
        /// Out URL: Effect/Weapon/10特效斩光.assetbundle
        /// </summary>
        /// <param name="skin_effect"></param>
        /// <param name="strenLv"></param>
        /// <returns></returns>
        public static string GetWeaponEffectUrl(uint weaponId, int strenLv)
        {
            // Returns null for ids outside the equipment range, for a missing config row, for an
            // empty skin_effect, or when no threshold is low enough.
            if (IsEquip(weaponId) == false) return null;
            var equip = BaseDataMgr.instance.getEquipVo(weaponId);
            if (equip != null && !string.IsNullOrEmpty(equip.skin_effect))
            {
                var arr = StringUtils.GetArrayStringToInt2(equip.skin_effect);
                // Scans from the last entry backwards and returns the first one whose threshold is
                // at or below strenLv. With [[10,a],[20,b]] and strenLv 15, entry 1 is skipped
                // because 20 > 15, and entry 0 matches. This picks the highest qualifying tier
                // only if the thresholds are stored in ascending order.
                for (int i = arr.Length - 1; i >= 0; i--)
                {
                    // Entry [0] is read before the length check, so every entry needs at least one
                    // element; entries with a single element are skipped.
                    if (arr[i][0] <= strenLv && arr[i].Length >= 2)
                    {
                        // The second element of the entry becomes the bundle name, for example
                        // "Effect/Weapon/" + 10 + ".assetbundle".
                        return "Effect/Weapon/" + arr[i][1] + ".assetbundle";
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// 判断颜色是否大于等于指定颜色
        /// </summary>
        /// <param name="color"></param>
        /// <param name="colorType"></param>
        /// <returns></returns>
        public static bool IsGTE(int color, ItemColorType colorType)
        {
            // Like IsGT, this compares bucketed values. Grades 9 and 10 both give 7, the highest
            // value GetColorVal can return.
            return GetColorVal(color) >= (int)colorType;
        }
        /// <summary>
        /// 判断颜色是否小于指定颜色
        /// </summary>
        /// <param name="color"></param>
        /// <param name="colorType"></param>
        /// <returns></returns>
        public static bool IsLT(int color, ItemColorType colorType)
        {
            // Grade 1 and any grade outside 1-10 give value 1, so IsLT(x, GREEN) is true for all
            // of them.
            return GetColorVal(color) < (int)colorType;
        }
        /// <summary>
        /// 判断颜色是否小于等于指定颜色
        /// </summary>
        /// <param name="color"></param>
        /// <param name="colorType"></param>
        /// <returns></returns>
        public static bool IsLTE(int color, ItemColorType colorType)
        {
            return GetColorVal(color) <= (int)colorType;
        }
        /// <summary>
        /// 判断颜色是否不等于于指定颜色
        /// </summary>
        /// <param name="color"></param>
        /// <param name="colorType"></param>
        /// <returns></returns>
        public static bool IsNEQ(int color, ItemColorType colorType)
        {
            return GetColorVal(color) != (int)colorType;
        }
        /// <summary>
        /// 判断颜色是否等于指定颜色
        /// </summary>
        /// <param name="color"></param>
        /// <param name="colorType"></param>
        /// <returns></returns>
        public static bool IsEQ(int color, ItemColorType colorType)
        {
            return GetColorVal(color) == (int)colorType;
        }

        /// <summary>
        /// The checks run in a fixed order: the numeric equipment range first, then the item table,
        /// then the SysEleSoul table. The first kind that matches supplies the icon, and 0 is
        /// returned when none matches.
        /// </summary>
        public static int GetIconByGoodsId(uint goodsid)
        {


            if (IsEquip(goodsid))
            {
                // IsEquip only tests the range, so an id inside the range that has no SysEquipVo
                // row would leave nothing to read .icon from.
                return BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsid).icon;
            }
            else if (IsBaseGoods(goodsid))
            {
                return BaseDataMgr.instance.GetDataById<SysItemVo>(goodsid).icon;
            }
            else if (IsYuLing(goodsid))
            {
                return (int)BaseDataMgr.instance.GetDataById<SysEleSoul>(goodsid).icon;
            }
            return 0;
        }

        /// <summary>
        /// 2阶颜色名
        /// </summary>
        readonly static string[] COLOR_TO_NAME_2 = { "白D :", "绿C :", "蓝B :", "紫A :", "橙S :", "橙SS :", "红SR :", "红SSR :", "粉Z :" };

        /// <summary>
        /// 获取2阶颜色名(颜色标识位白CAendz)
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public static string GetColorName2(int color)
        {
            // Indexes by raw grade minus one, without bucketing. The array has nine entries, so
            // grades 1-9 each get their own label.
            return COLOR_TO_NAME_2[color - 1];
        }

        /// <summary>
        /// 品阶颜色format（格式：[FFFFFF]{0}[-]）
        /// </summary>
        readonly static string[] QUALITY_COLOR_FORMAT = { "[FFFFFF]{0}[-]",  "[00cc2d]{0}[-]","[00aeee]{0}[-]",
            "[d248fa]{0}[-]","[ff7e00]{0}[-]", "[DB0606]{0}[-]","[fdf901]{0}[-]" };

        /// <summary>
        /// 获取品阶颜色format，格式：[FFFFFF]{0}[-]
        /// </summary>
        public static string GetQualityColorFormat(int color)
        {
            // Bucketed: grades 6 and 7 both get entry 4 of the seven formats.
            return QUALITY_COLOR_FORMAT[GetColorIndex(color)];
        }

        /// <summary>
        /// Uses the raw value directly as the index, with no minus one, and clamps at the top. 3
        /// gives entry 3, while 7 or more give the last entry, 6.
        /// </summary>
        public static string GetNormalColor(int color)
        {
            if (QUALITY_COLOR_FORMAT.Length > color)
            {
                return QUALITY_COLOR_FORMAT[color];
            }
            return QUALITY_COLOR_FORMAT[QUALITY_COLOR_FORMAT.Length - 1];
        }

        /// <summary>
        /// 品阶颜色（蓝色改为高亮蓝色）
        /// </summary>
        readonly static Color[] QUALITY_HIGH_COLOR = { ColorConst.LOW_COLOR, ColorConst.GREEN_COLOR, ColorConst.BLUE_COLOR, 
            ColorConst.PURPLE_COLOR, ColorConst.ORANGE_COLOR, ColorConst.RED_COLOR, ColorConst.PINK_COLOR };

        /// <summary>
        /// Reads the same array with the same index as GetColor, so the two return identical
        /// colours.
        /// </summary>
        public static Color GetQualityHighColor(int color)
        {
            return QUALITY_HIGH_COLOR[GetColorIndex(color)];
        }

        /// <summary>
        /// 品阶颜色format
        /// </summary>
        readonly static string[] QUALITY_HIGH_COLOR_FORMAT = { "[FFFFFF]{0}[-]",  "[00cc2d]{0}[-]","[00aeee]{0}[-]",
            "[d248fa]{0}[-]","[ff7e00]{0}[-]", "[DB0606]{0}[-]","[fdf901]{0}[-]"
        };

        /// <summary>
        /// Bucketed the same way as GetQualityColorFormat. Its array holds the same seven strings.
        /// </summary>
        public static string GetQualityHighColorFormat(int color)
        {
            return QUALITY_HIGH_COLOR_FORMAT[GetColorIndex(color)];
        }
        /// <summary>
        /// 颜色字符串数组
        /// </summary>
        readonly static string[] COLOR_TO_NAME = { "D", "C", "B",
            "A", "S", "SS", "SR", "SSR", "Z" };
        /// <summary>
        /// 获取颜色名(颜色标识位白CAendz)
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public static string GetColorName(int color)
        {
            // Raw grade minus one into nine short labels, so grade 6 gets entry 5.
            return COLOR_TO_NAME[color - 1];
        }

        public static string GetEquipPosName(int pos)
        {
            // The language key is built by appending the slot number, for example pos 3 gives
            // "Equip.Pos3". GetEquipNameByPos builds the same key.
            return LanguageManager.GetWord("Equip.Pos" + pos);
        }

        public static string GetPetEquipPosName(int pos)
        {
            // Same key scheme with the "PetEquip.Pos" prefix.
            return LanguageManager.GetWord("PetEquip.Pos" + pos);
        }

        public static string GetEquipNameByPos(int pos)
        {
            return LanguageManager.GetWord("Equip.Pos" + pos);
        }

        /// <summary>
        /// 获取物品类型
        /// </summary>
        /// <param name="goodsId"></param>
        /// <returns></returns>
        public static ItemType getItemType(uint goodsId)
        {
            // The item-table check runs before the equipment range check, so an id that has an
            // item row is reported as BaseGoods even if it falls inside the equipment range. An id
            // that matches nothing also ends up as BaseGoods.
            if (IsBaseGoods(goodsId))
            {
                return ItemType.BaseGoods;
            }
            else if (IsEquip(goodsId))
            {
                return ItemType.Equip;
            }
            else if (IsWardrobe(goodsId))
            {
                return ItemType.Wardrobe;
            }
            else if (IsYuLing(goodsId))
            {
                return ItemType.YuLing;
            }
            return ItemType.BaseGoods;
        }

        /// <summary>
        /// 获取物品图标
        /// </summary>
        /// <param name="goodsId"></param>
        /// <returns></returns>
        public static string GetIcon(uint goodsId)
        {
            // Ids outside the equipment range are looked up in the item table, so the id must have
            // a SysItemVo row there.
            string icon;
            if (IsEquip(goodsId))
            {
                SysEquipVo equipInfo = BaseDataMgr.instance.getEquipVo(goodsId);
                icon = equipInfo.icon.ToString();
            }
            else
            {
                SysItemVo goodsItem = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
                icon = goodsItem.icon.ToString();
            }
            return icon;
        }

        /// <summary>
        /// 是否是装备
        /// </summary>
        /// <param name="goodsId"></param>
        /// <returns></returns>
        public static bool IsEquip(uint goodsId)
        {
            // A pure range test with no table lookup. True exactly for ids from 100,000,001 to
            // 899,999,999; both bounds are exclusive.
            return goodsId > 1 * 1000 * 1000 * 100 && goodsId < 9 * 1000 * 1000 * 100;
        }

        /// <summary>
        /// 是否是可激活守护精灵（suntype =1）
        /// </summary>
        /// <param name="goodsId"></param>
        /// <returns></returns>
        public static bool IsGuard(uint goodsId)
        {
            // Looks up the item row and delegates; an id with no row gives false.
            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
            return IsGuard(vo);
        }

        public static bool IsGuard(SysItemVo vo)
        {
            if (vo == null)
                return false;
            // Only item type 25 with subtype 1 counts.
            return vo.type == 25 && vo.subtype == 1;
        }


        /// <summary>
        /// 获取16制颜色
        /// </summary>
        /// <param name="goodsId"></param>
        /// <returns></returns>
        public static string GetGoods16Color(uint goodsId)
        {
            // Both branches go through ConvertColorFormat, which indexes ColorStrings at color
            // minus one.
            if (IsEquip(goodsId))
            {
                SysEquipVo equipInfo = BaseDataMgr.instance.getEquipVo(goodsId);
                return ConvertColorFormat(equipInfo.color, true);
            }
            else
            {
                SysItemVo goodsItem = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
                return ConvertColorFormat(goodsItem.color, true);
            }
        }

        /// <summary>
        /// 通过自身职业和性别适配装备
        /// </summary>
        /// <param name="arr"></param>
        /// <returns></returns>
        public static uint[] GetItemArrBySelf(uint[] arr)
        {
            // Edits the array in place and returns the same array. An entry is only written when
            // the job or sex adaptation changed it.
            if (arr == null) return null;
            for (int i = 0; i < arr.Length; i++)
            {
                uint num = arr[i];
                uint equipid = ConvertEquipBySelf(num);
                if (num != equipid)
                    arr[i] = equipid;
            }
            return arr;
        }

        public static uint[][] GetItemArrBySelf(uint[][] arr)
        {
            if (arr == null) return null;
            for (int i = 0; i < arr.Length; i++)
            {
                // Only the first column of each row is treated as a goods id. Other columns, such
                // as counts, are left untouched.
                uint num = arr[i][0];
                uint equipid = ConvertEquipBySelf(num);
                if (num != equipid)
                    arr[i][0] = equipid;
            }
            return arr;
        }

        /// <summary>
        /// 通过自身职业和性别适配装备
        /// </summary>
        /// <param name="arr"></param>
        /// <returns></returns>
        public static List<uint> GetItemListBySelf(List<uint> list)
        {
            // Same in-place adaptation for a list, returning the list that was passed in.
            if (list == null) return null;
            for (int i = 0; i < list.Count; i++)
            {
                uint num = list[i];
                uint equipid = ConvertEquipBySelf(num);
                if (num != equipid)
                    list[i] = equipid;
            }
            return list;
        }

        /// <summary>
        /// Ids outside the equipment range come back unchanged. A job or sex of 0 on the config row
        /// means no adjustment of that kind. For equipment of job 1 and sex 1, a player of job 3
        /// and sex 2 gets id + (3-1)*100000 - 1 + 2, which is id + 200001. Both offsets are
        /// computed from the config row of the original id.
        /// </summary>
        public static uint ConvertEquipBySelf(uint id)
        {
            if (IsEquip(id) == false)
                return id;
            SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo(id);
            int job = AppMap.Instance.me.GetJob();
            if (equipVo.job != 0 && job != equipVo.job)
            {
                // Job variants of one piece sit 100000 ids apart.
                id = (uint)(id + (job - equipVo.job) * 100000);
            }
            int sex = AppMap.Instance.me.GetSex();
            if (equipVo.sex != 0 && sex != equipVo.sex)
            {
                // Sex variants sit next to each other, so the old sex value is subtracted and the
                // player's sex value is added.
                id = (uint)(id - equipVo.sex + sex);
            }
            return id;
        }

        public static bool IsMonsterBook(uint goodsId)
        {
            // True when a SysMonsterBookBase row exists for the id.
            return BaseDataMgr.instance.GetDataById<SysMonsterBookBase>(goodsId) != null;
        }

        /// <summary>
        /// 是否是普通装备（佩饰、戒指、项链）
        /// </summary>
        /// <param name="goodsId"></param>
        /// <returns></returns>
        public static bool IsCommonEquip(PEquip equip)
        {
            // A null equipment gives false; otherwise the result depends only on its slot.
            if (equip != null)
                return IsCommonEquip(equip.pos);
            return false;
        }

        public static bool IsCommonEquip(byte equipPos)
        {
            // Slots 1-10 are POS_WEAPON through POS_NECKLACE. Slot 0 and every higher slot,
            // including POS_MARRY_RING, return false.
            if (equipPos <= 10 && equipPos > 0)
            {
                return true;
            }
            return false;
        }

        public static bool IsWardrobe(uint goodsId)
        {
            // Needs an item row with type 52 and subtype 1.
            SysItemVo goodsItem = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
            if (goodsItem == null) return false;

            return goodsItem.type == 52 && goodsItem.subtype == 1;
        }

        public static SysWardrobe GetWardrobeByGoodsId(uint goodsId)
        {
            // Id 0 returns null without a message. An unknown item or a missing wardrobe row shows
            // a message and returns null.
            if (goodsId == 0) return null;
            SysItemVo goodsItem = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
            if (goodsItem == null)
            {
                MessageManager.Show("物品不存在");
                return null;
            }
            // The item's other field holds the wardrobe id. uint.Parse throws if that text is not
            // an unsigned number.
            SysWardrobe wardrobeItem = BaseDataMgr.instance.GetDataById<SysWardrobe>(uint.Parse(goodsItem.other));
            if (wardrobeItem == null)
            {
                MessageManager.Show("无该时装");
                return null;
            }
            return wardrobeItem;
        }

        /// <summary>
        /// 是否为其他物品
        /// </summary>
        /// <param name="goodsId"></param>
        /// <returns></returns>
        public static bool IsBaseGoods(uint goodsId)
        {
            // True whenever an item row exists, whatever its type.
            return BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId) != null;
        }

        /// <summary>
        /// 是否精灵（坐骑）
        /// </summary>
        /// <param name="goodsId"></param>
        /// <returns></returns>
        public static bool IsYuLing(uint goodsId)
        {
            // True when a SysEleSoul row exists.
            return BaseDataMgr.instance.GetDataById<SysEleSoul>(goodsId) != null;
        }

        /// <summary>
        /// 是否精灵（坐骑）
        /// </summary>
        /// <param name="goodsId"></param>
        /// <returns></returns>
        public static bool IsTrump(uint goodsId)
        {
            // True when a SysPetBase row exists.
            return BaseDataMgr.instance.GetDataById<SysPetBase>(goodsId) != null;
        }

        public static bool isFashion(uint equipId)
        {
            return false;
        }

        /// <summary>
        /// 判断是衣柜
        /// </summary>
        public static bool isClosetItem(uint goodsId)
        {
            // Needs type 18 and the closet subtype, 8. An id with no item row gives false.
            SysItemVo sysItemVo = BaseDataMgr.instance.getGoodsVo(goodsId);
            if (sysItemVo == null)
            {
                return false;
            }

            return sysItemVo.type == GoodsConst.REPOS_SPELLBOOK && sysItemVo.subtype == (int)OtherSubType.closet;
        }

        /// <summary>
        /// 判断是衣柜碎片
        /// </summary>
        public static bool isClosetDebris(uint goodsId)
        {
            SysItemVo sysItemVo = BaseDataMgr.instance.getGoodsVo(goodsId);
            if (sysItemVo == null) return false;

            // Type 20 together with the fashion debris subtype.
            return sysItemVo.type == 20 && sysItemVo.subtype == (int)DebrisSubType.fashion;
        }

        public static bool isShowPreview(uint goodsId)
        {
            SysItemVo itemVo = BaseDataMgr.instance.getGoodsVo(goodsId);
            if (itemVo == null) return false;

            // Any show value other than the exact string "0" counts as showing a preview.
            if (itemVo.show != "0")
            {
                return true;
            }
            return false;
        }

        public static bool IsNameColorChangeCard(uint goodsId)
        {
            SysItemVo itemVo = BaseDataMgr.instance.getGoodsVo(goodsId);
            if (itemVo == null) return false;

            // Type 18 together with subtype NameColorChange (10).
            return itemVo.type == REPOS_SPELLBOOK && itemVo.subtype == (int)OtherSubType.NameColorChange;
        }

        /// <summary>
        /// 根据装备ID，寻找装备详细信息
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public static SysEquipVo GetEquipVoById(uint Id)
        {
            // Matches the instance id (PGoods.id), not the goods id, and searches only
            // RoleMode.equipList. The config row returned is the one for the matched item's
            // goodsId.
            List<PGoods> equieList = Singleton<RoleMode>.Instance.equipList;

            foreach (PGoods vo in equieList)
            {
                if (vo.id == Id)
                {
                    return BaseDataMgr.instance.GetDataById<SysEquipVo>(vo.goodsId);
                }
            }
            return null;
        }
        /// <summary>
        /// 更具物品ID获取装备部分信息（名字，等级，战力）
        /// </summary>
        /// <param name="goodsId"></param>
        /// <returns></returns>
        public static PGoods GetEquipPGoodsInfoByGoodsId(uint goodsId)
        {
            // Delegates with refine level 0, refine experience 0 and no appraise entries.
            return BuildEquipPGoodsInfo(goodsId);
        }
        /// <summary>
        ///根据物品ID查询装备类型和星数
        /// </summary>
        /// <param name="goodsId"></param>
        /// <returns></returns>
        public static int[] GetGoodsOrEquipColorTypes(int goodsId)
        {
            // Returns {color, type, subtype}. The item table is checked first; an equipment row
            // fills subtype with 0; an id in neither table gives {1, 0, 0}.
            SysItemVo goodsInfo = BaseDataMgr.instance.getGoodsVo((uint)goodsId);
            int[] cmnGoodsInfo = null;
            if (goodsInfo == null)
            {
                SysEquipVo equipInfo = BaseDataMgr.instance.getEquipVo((uint)goodsId);
                if (equipInfo == null)
                {
                    cmnGoodsInfo = new int[]{1,0,0}; 
                }
                else
                    cmnGoodsInfo=  new int[]{ equipInfo.color, equipInfo.type, 0};
            }
            else
                cmnGoodsInfo= new int[]{goodsInfo.color, goodsInfo.type, goodsInfo.subtype};
            return cmnGoodsInfo;
        }

        /// <summary>
        /// 获取物品名字
        /// </summary>
        /// <param name="goodsId"></param>
        /// <returns></returns>
        public static string GetGoodsName(uint goodsId)
        {
            // Looks in the item table first, then the equipment table. If neither has the id, the
            // result is an empty string.
            SysItemVo goodsInfo = BaseDataMgr.instance.getGoodsVo(goodsId);
            if (goodsInfo == null)
            {
                SysEquipVo equipInfo = BaseDataMgr.instance.getEquipVo(goodsId);
                if (equipInfo == null)
                {
                    return string.Empty;
                }
                else
                    return equipInfo.name;
            }
            else
                return goodsInfo.name;
        }


        /// <summary>
        /// 获取物品名称和颜色
        /// </summary>
        /// <param name="goodsId">物品ID</param>
        /// <param name="name">物品名(OUT)</param>
        /// <param name="color">(OUT)</param>
        /// <returns></returns>
        public static bool GetNameColor(uint goodsId, out string name, out Color color)
        {
            // Same lookup order as GetGoodsName. When neither table has the id, the name is empty,
            // the colour is Color.gray and the method returns false.
            SysItemVo goodsInfo = BaseDataMgr.instance.getGoodsVo(goodsId);
            if (goodsInfo == null)
            {
                SysEquipVo equipInfo = BaseDataMgr.instance.getEquipVo(goodsId);
                if (equipInfo == null)
                {
                    name = string.Empty;
                    color = Color.gray;
                    return false;
                }
                else
                {
                    name = equipInfo.name;
                    color = QUALITY_COLOR[equipInfo.color - 1];
                    return true;
                }
            }
            else
            {
                name = goodsInfo.name;
                color = QUALITY_COLOR[goodsInfo.color - 1];
                return true;
            }
        }

        /// <summary>
        /// Uses v directly as the index into the seven icons; 7 or more gives an empty string.
        /// </summary>
        public static string GetGoodsIcon(int v)
        {
            if (v >= QUALITY_ICON.Length) return string.Empty;
            else return QUALITY_ICON[v];
        }


        /// <summary>
        /// 获取物品名称和颜色格式字符串
        /// </summary>
        /// <param name="goodsId">物品ID</param>
        /// <param name="name">物品名(OUT)</param>
        /// <param name="color">颜色数字位现在（1-3两位数字位格式字符串：3F7AC1）</param>
        /// <returns></returns>
        public static bool GetNameColor(uint goodsId, out string name, out string color)
        {
            // Item rows are checked first. A colour of 0 or below maps to index 0 instead of minus
            // one.
            SysItemVo goodsInfo = BaseDataMgr.instance.getGoodsVo(goodsId);
            if (goodsInfo != null)
            {
                name = goodsInfo.name;
                int index = goodsInfo.color - 1;
                color = ColorUtils.ColorStrings[index < 0 ? 0 : index];
                return true;
            }

            // Equipment rows index ColorStrings at color minus one, so a grade-1 equipment gets
            // the first entry.
            SysEquipVo equipInfo = BaseDataMgr.instance.getEquipVo(goodsId);
            if (equipInfo != null)
            {
                name = equipInfo.name;
                color = ColorUtils.ColorStrings[equipInfo.color - 1];
                return true;
            }

            // When neither table has the id, the colour is a fixed gray format string and the
            // method returns false.
            name = string.Empty;
            color = "[7c7c7c]";
            return false;
        }

        /// <summary>
        /// 通过物品的ID,获取物品的颜色
        /// </summary>
        /// <param name="goodsId">物品ID</param>
        /// <returns></returns>
        public static Color GetColorById(uint goodsId)
        {
            // Keeps only the colour from the Color overload of GetNameColor; an unknown id gives
            // gray.
            string name;
            Color color;
            if (GetNameColor(goodsId, out name, out color))
            {
                return color;
            }
            return Color.gray;
        }

        public static Color ConvertColor(int color, bool needHigh = false)
        {
            // Grades from 1 to ColorUtils.colors.Length map to colors[grade - 1]; every other
            // value gives GRAY_COLOR.
            if (color > 0 && color <= ColorUtils.colors.Length) return ColorUtils.colors[color - 1];
            else return ColorConst.GRAY_COLOR;
        }

        public static string ConvertColorFormat(int color, bool needHigh = false)
        {
            // Grade 1 maps to the first ColorStrings entry.
            return ColorUtils.ColorStrings[color - 1];
        }

        public static PGoods GetEquipPGoodsInfoById(uint id)
        {
            // Matches by instance id. The lists are searched in a fixed order: worn equipment,
            // equipment in the bag, equipList2, otherList, otherList2. The first hit wins, and
            // null is returned when no list holds the id.
            PGoods info = Singleton<RoleMode>.Instance.equipList.Find(g => { return g.id == id; });
            if (info == null)
            {
                info = Singleton<GoodsMode>.Instance.GetEquipListInBag(false).Find(g => { return g.id == id; });
            }
            if (info == null)
            {
                info = Singleton<RoleMode>.Instance.equipList2.Find(g => { return g.id == id; });
            }
            if (info == null)
            {
                info = Singleton<RoleMode>.Instance.otherList.Find(g => { return g.id == id; });
            }
            if (info == null)
            {
                info = Singleton<RoleMode>.Instance.otherList2.Find(g => { return g.id == id; });
            }

            return info;
        }

        public static PGoods BuildEquipPGoodsInfo(uint goodsId, byte transLvl=0, byte transExp=0, List<PEquipAppraise> appraiseAttr=null)
        {
            // Builds a detached PGoods with count 1 and a single PEquip entry, so callers that
            // read equip[0] find one. The instance id keeps its default value.
            PGoods equip = new PGoods();
            equip.goodsId = goodsId;
            equip.count = 1;
            var equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsId);
            PEquip pEquip = new PEquip();
            pEquip.transLvl = transLvl;
            pEquip.transExp = transExp;
            // With no list passed, appraiseAttr keeps whatever PEquip starts with.
            if (appraiseAttr != null) pEquip.appraiseAttr = appraiseAttr;
            equip.equip.Add(pEquip);
            return equip;
        }

        /// <summary>
        /// Entries with no PEquip record are skipped. The first entry in the chosen set whose slot
        /// matches is returned.
        /// </summary>
        public static PGoods GetEquipByPos(byte pos, byte set = 2)
        {
            List<PGoods> list = Singleton<RoleMode>.Instance.GetCurEquipSetList(set);
            foreach (var item in list)
            {
                if (item.equip.Count == 0) continue;
                if (item.pos == pos)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Uses the default set of GetCurEquipSetList and does not skip entries without PEquip
        /// records. Returns the config row of the matching item, or null.
        /// </summary>
        public static SysEquipVo GetEquipBuyPos(int pos)
        {
            List<PGoods> list = Singleton<RoleMode>.Instance.GetCurEquipSetList();
            PGoods tmp = list.Find(g => g.pos == pos);
            if (tmp != null)
            {
                return BaseDataMgr.instance.GetDataById<SysEquipVo>(tmp.goodsId);
            }
            return null;
        }

        /// <summary>
        /// When the cost exceeds the balance and the player holds the money-bag item, its detail
        /// view opens. If the player does not hold it, the get-it guide for GOLD_GOODS_ID opens and
        /// the callback runs. The callback only runs in that second case, and the method returns
        /// false in both.
        /// </summary>
        public static bool isGoldEnough(int gold, com.game.Public.Confirm.ClickCallback callback = null)
        {
            if (gold > com.game.vo.MeVo.instance.gold)
            {
                PGoods goodsInfo = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(GoodsConst.QIAN_DAI_ZIP_ID);
                if (goodsInfo != null)
                {
                    Singleton<GoodsDetailView>.Instance.OpenView(goodsInfo);
                }
                else
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(GoodsConst.GOLD_GOODS_ID);
                    if (callback != null)
                        callback();
                }
                return false;
            }
            return true;
        }
        /// <summary>
        /// The balance is read for the given money type, which defaults to bound-first. When it is
        /// short, a two-button alert appears. The confirm button opens UI guide 41 and then runs
        /// the callback; the other button does nothing. The method returns false at once, without
        /// waiting for the choice.
        /// </summary>
        public static bool isDiamEnough(int diam, com.game.Public.Confirm.ClickCallback callback = null, StoreShopConst.MoneyType type = StoreShopConst.MoneyType.Diam_Bind_First)
        {
            uint enoghNum = MeVo.instance.GetMoneyByType(type);
            if (diam > enoghNum)
            {
                ConfirmMgr.Instance.ShowSelectOneAlert(LanguageManager.GetWord("GoodsConst_800"), "SELECT_ONE", () =>
                {
                    UIGuideConst.openByUIGuideID(41);
                    if (callback != null)
                        callback();
                }, LanguageManager.GetWord("GoodsConst_900"), () =>
                {
                }, LanguageManager.GetWord("GoodsConst_1000"), 0);

                return false;
            }
            return true;
        }


        /// <summary>
        /// 是否装备可洗练的属性
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        public static bool isEquipPropertyTwo(PropertyConst property)
        {
            // Only the magic and physical max-attack properties count.
            return property == PropertyConst.att_m_max || property == PropertyConst.att_p_max;
        }


        /// <summary>
        /// 获取装备属性int
        /// </summary>
        /// <param name="equipVo"></param>
        /// <param name="py"></param>
        /// <returns></returns>
        public static uint GetEquipPropertyToInt(SysEquipVo equipVo, PropertyConst py)
        {
            // Scans every attribute row, so if a property appears more than once the last value
            // wins. A property with no row gives 0.
            uint num = 0;
            for (int k = 0; k < equipVo.attribute.Length; k++)
            {
                if (equipVo.attribute[k][0] == (int)py)
                {
                    num = equipVo.attribute[k][1];
                }
            }
            return num;
        }

        /// <summary>
        /// 获取装备强化的战斗力
        /// </summary>
        /// <returns></returns>
        public static uint GetEquipStrenFightPoint()
        {
            // Sums the fight point of each item in the current equipment set. The slot record is
            // found through equip[0].pos, and items whose slot has no record are left out of the
            // sum.
            uint fight = 0;

            List<PGoods> curEquipList = Singleton<RoleMode>.Instance.GetCurEquipSetList();
            foreach (var goodsInfo in curEquipList)
            {
                PEquipPos pEquipInfo = Singleton<RoleMode>.Instance.GetEquipPos(goodsInfo.equip[0].pos);
                if (pEquipInfo != null)
                {
                    fight += CalcEquipFightPoint(goodsInfo, pEquipInfo);
                }
            }
            return fight;
        }
        /// <summary>
        /// 用在装备详情显示护身符属性
        /// </summary>
        /// <param name="equip"></param>
        public static string GetAmuletPropertyDesc(SysEquipVo equip, string format)
        {
            return string.Empty;
        }
        /// <summary>
        /// 获取装备属性
        /// </summary>
        public static Dictionary<PropertyConst, int> GetEquipProperty(PGoods _pGoodsInfo)
        {
            // Duplicate property ids are added together: attributes [[1,10],[1,5]] give {1: 15}. A
            // missing equipment row gives an empty dictionary.
            Dictionary<PropertyConst, int> equipProperty = new Dictionary<PropertyConst, int>();

            SysEquipVo equipVo = com.game.manager.BaseDataMgr.instance.getEquipVo(_pGoodsInfo.goodsId);
            if (equipVo == null)
            {
            }
            else if (_pGoodsInfo == null)
            {
                return equipProperty;
            }
            else
            {
                for (int i = 0; i < equipVo.attribute.Length; i++)
                {
                    if (equipProperty.ContainsKey((PropertyConst)equipVo.attribute[i][0]))
                    {
                        equipProperty[(PropertyConst)equipVo.attribute[i][0]] += (int)equipVo.attribute[i][1];
                    }
                    else
                    {
                        equipProperty[(PropertyConst)equipVo.attribute[i][0]] = (int)equipVo.attribute[i][1];
                    }
                }
            }
            return equipProperty;
        }

        /// <summary>
        /// 根据物品和索引获取特殊属性1
        /// </summary>
        /// <param name="pGoodsInfo"></param>
        /// <param name="index">1,2,3</param>
        /// <returns></returns>
        public static Dictionary<PropertyConst, int> GetEquipPropertySpe1(uint goodsId, int index)
        {
            // index 1, 2 or 3 selects special1, special2 or special3. Any other index, a null
            // group or a missing equipment row gives an empty dictionary. Duplicate ids within a
            // group are added together.
            Dictionary<PropertyConst, int> equipProperty = new Dictionary<PropertyConst, int>();
            SysEquipVo equipVo = com.game.manager.BaseDataMgr.instance.getEquipVo(goodsId);
            if (equipVo == null)
            {
                return equipProperty;
            }
            uint[][] arr = null;
            switch (index)
            {
                case 1:
                    arr = equipVo.special1;
                    break;
                case 2:
                    arr = equipVo.special2;
                    break;
                case 3:
                    arr = equipVo.special3;
                    break;
            }
            if (arr != null)
            {
                for (int i = 0; i < arr.Length; i++)
                {
                    if (equipProperty.ContainsKey((PropertyConst)arr[i][0]))
                    {
                        equipProperty[(PropertyConst)arr[i][0]] += (int)arr[i][1];
                    }
                    else
                    {
                        equipProperty[(PropertyConst)arr[i][0]] = (int)arr[i][1];
                    }
                }
            }
            return equipProperty;
        }

        /// <summary>
        /// Base attributes are summed first, then each of the three special groups is merged in
        /// with AddProperyDic. With base {1:100} and special1 {1:20, 2:5}, the result is {1:120,
        /// 2:5}. A null row gives an empty dictionary.
        /// </summary>
        public static Dictionary<PropertyConst, int> GetSysEquipProperty(SysEquipVo _equipVo)
        {
            Dictionary<PropertyConst, int> equipProperty = new Dictionary<PropertyConst, int>();
            if (_equipVo == null)
            {
                return equipProperty;
            }

            for (int i = 0; i < _equipVo.attribute.Length; i++)
            {
                if (equipProperty.ContainsKey((PropertyConst)_equipVo.attribute[i][0]))
                {
                    equipProperty[(PropertyConst)_equipVo.attribute[i][0]] += (int)_equipVo.attribute[i][1];
                }
                else
                {
                    equipProperty[(PropertyConst)_equipVo.attribute[i][0]] = (int)_equipVo.attribute[i][1];
                }
            }
            //特殊属性加成
            var speAttrs = GetEquipPropertySpe1((uint)_equipVo.id, 1);
            // Each GetEquipPropertySpe1 call fetches the equipment row again by id, rather than
            // reusing _equipVo.
            AddProperyDic(equipProperty, speAttrs);
            var speAttrs2 = GetEquipPropertySpe1((uint)_equipVo.id, 2);
            AddProperyDic(equipProperty, speAttrs2);
            var speAttrs3 = GetEquipPropertySpe1((uint)_equipVo.id, 3);
            AddProperyDic(equipProperty, speAttrs3);

            return equipProperty;
        }

        /// <summary>
        /// 获取进阶属性
        /// </summary>
        public static Dictionary<PropertyConst, int> GetAdvanceEquipProperty(PGoods _pGoodsInfo)
        {
            // Every base value is scaled by 1 + star * 0.2 and truncated to int. Star 3 on 100
            // gives 160; star 1 on 33 gives 39.6, which becomes 39. Duplicate property ids are
            // summed after scaling.
            Dictionary<PropertyConst, int> equipProperty = new Dictionary<PropertyConst, int>();

            SysEquipVo equipVo = com.game.manager.BaseDataMgr.instance.getEquipVo(_pGoodsInfo.goodsId);
            if (equipVo == null)
            {
            }
            else if (_pGoodsInfo == null)
            {
                return equipProperty;
            }
            else
            {
                float rage = 1 + _pGoodsInfo.star * 0.2f;
                for (int i = 0; i < equipVo.attribute.Length; i++)
                {
                    if (equipProperty.ContainsKey((PropertyConst)equipVo.attribute[i][0]))
                    {
                        equipProperty[(PropertyConst)equipVo.attribute[i][0]] += (int)(equipVo.attribute[i][1] * rage);
                    }
                    else
                    {
                        equipProperty[(PropertyConst)equipVo.attribute[i][0]] = (int)(equipVo.attribute[i][1] * rage);
                    }
                }
            }
            return equipProperty;
        }

        /// <summary>
        /// Uses the same scaling as the PGoods overload but assigns instead of adding, so when a
        /// property id appears twice only the last scaled value remains. A missing row gives an
        /// empty dictionary.
        /// </summary>
        public static Dictionary<PropertyConst, int> GetAdvanceEquipProperty(uint goodsid, byte star)
        {
            Dictionary<PropertyConst, int> equipProperty = new Dictionary<PropertyConst, int>();

            SysEquipVo equipVo = com.game.manager.BaseDataMgr.instance.getEquipVo(goodsid);
            if (equipVo != null)
            {
                float rage = 1 + star * 0.2f;

                for (int i = 0; i < equipVo.attribute.Length; i++)
                {
                    equipProperty[(PropertyConst)equipVo.attribute[i][0]] = (int)(equipVo.attribute[i][1] * rage);
                }
            }
            return equipProperty;
        }


        /// <summary>
        /// 计算装备额外属性
        /// </summary>
        /// <param name="extraAttr"></param>
        /// <param name="_pGoodsInfo"></param>
        /// <returns></returns>
        private static int calcuEquipExtraAttr(uint[][] extraAttr, PGoods _pGoodsInfo)
        {
            if (extraAttr == null)
            {
                return 0;
            }
            foreach (uint[] attr in extraAttr)
            {
                if (attr[0] == 7)
                {
                    return (int)attr[2];
                }
            }
            return 0;
        }

        /// <summary>
        /// 判断物品是否过期
        /// </summary>
        /// <param name="goods"></param>
        /// <returns></returns>
        public static bool isExpire(PGoods goods)
        {
            // An expire value of 0 means the item has no expiry. Otherwise the item counts as
            // expired only when the server timestamp is strictly greater, so it is still valid at
            // the exact expiry second.
            if (goods.expire == 0)
            {
                return false;
            }
            return com.game.module.SystemData.ServerTime.Instance.Timestamp > goods.expire;
            
        }

        /// <summary>
        /// 坐骑战力
        /// </summary>
        /// <returns></returns>
        public static uint GetMountFight()
        {
            return 0;
        }

        /// <summary>
        /// 获取精炼战力
        /// </summary>
        /// <returns></returns>
        public static uint GetAllEquipPolishFightPoint()
        {
            var dic = new Dictionary<PropertyConst, int>();
            foreach (PEquipPos pEquipPos in Singleton<RoleMode>.Instance.equipPos)
            {
            }


            return CalcFightPoint(dic);
        }

        /// <summary>
        /// 幸运加的战斗力
        /// </summary>
        /// <param name="luck"></param>
        /// <returns></returns>
        public static uint CalcLuckFightPoint(int luck)
        {
            // Half of a tenth of the attack spread, multiplied by luck, then truncated. AttMax
            // 500, AttMin 300 and luck 4 give 200 / 10 * 4 / 2 = 40.
            uint point = (uint)((MeVo.instance.AttMax-MeVo.instance.AttMin)/10f*luck/2f);
            return point; ;
        }

        /// <summary>
        /// Merges addDic into srcDic in place. addDic itself is left unchanged.
        /// </summary>
        public static void AddProperyDic(Dictionary<PropertyConst, int> srcDic, Dictionary<PropertyConst, int> addDic)
        {
            foreach (var item in addDic.Keys)
            {
                AddProperyDic(srcDic, item, addDic[item]);
            }
        }

        /// <summary>
        /// Adds to an existing key, or inserts the key with the given value.
        /// </summary>
        public static void AddProperyDic(Dictionary<PropertyConst, int> srcDic, PropertyConst key, int value)
        {
            if (srcDic.ContainsKey(key))
            {
                srcDic[key] += value;
            }
            else
            {
                srcDic[key] = value;
            }
        }

        /// <summary>
        /// Reads only the first diam entry. Money type 2 gets one currency suffix and every other
        /// type gets the other.
        /// </summary>
        public static string GetCostType(SysPriceVo priceVo)
        {
            if (priceVo.money == 2)
                return priceVo.diam[0] + "银币";
            else
                return priceVo.diam[0] + "绑贝";
        }

        /// <summary>
        /// Totals one equipment item's fight point in order. First come its config attributes from
        /// GetEquipProperty, then RefineMode's additions for this goods id and slot, then every
        /// appraise entry. These are weighted by the equipment job's attack type, and the luck
        /// bonus of the slot record is added at the end.
        /// </summary>
        public static uint CalcEquipFightPoint(PGoods _pGoodsInfo, PEquipPos _pEquipPos, int lvl = 1)
        {
            Dictionary<PropertyConst, int> ownerProperty = new Dictionary<PropertyConst, int>();
            foreach (var item in MeVo.instance.AllAtts)
            {
                ownerProperty[item.Key] = (int)item.Value.Value;
            }

            SysEquipVo equipVo = VoUtils.GetEquiptVo(_pGoodsInfo);
            //计算精炼的基础属性
            ownerProperty = GoodsConst.GetEquipProperty(_pGoodsInfo);
            List<PropertyConst> transKey = new List<PropertyConst>();
            transKey.AddRange(ownerProperty.Keys);

            AddProperyDic(ownerProperty, Singleton<RefineMode>.Instance.GetAttrAddByPGoods(_pGoodsInfo.goodsId, _pEquipPos));

            //计算洗练的属性
            List<PEquipAppraise> attrs = _pGoodsInfo.equip[0].appraiseAttr;
            // Each appraise entry adds its value under its own property type, so an entry that
            // repeats a base property raises that property.
            foreach (PEquipAppraise attr in attrs)
            {
                AddProperyDic(ownerProperty, (PropertyConst)attr.type, (int)attr.val);
            }

            // A null slot record contributes no luck points.
            uint luckPoint = _pEquipPos == null ? 0 : CalcLuckFightPoint(_pEquipPos.luck);
            uint fight = CalcEquipFightPoint(ownerProperty, equipVo, lvl) + luckPoint;

            return fight;
        }

        /// <summary>
        /// Fight point from config only: base plus the three special groups, weighted with the
        /// player's job. An unknown id gives 0.
        /// </summary>
        public static uint CalcEquipFightPoint(uint goodsId)
        {
            var equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsId);
            if (equipVo == null) return 0;
            Dictionary<PropertyConst, int> attrDic = GetSysEquipProperty(equipVo);
            return CalcFightPoint(attrDic);
        }

        public static uint CalcEquipFightPoint(Dictionary<PropertyConst, int> attrDic, SysEquipVo _equipVo, int lvl = 1)
        {
            // The attack type comes from the equipment's job rather than the player's.
            return CalcFightPoint(attrDic, VoUtils.getAttType(_equipVo.job), lvl);
        }

        /// <summary>
        /// 战力公式中附加属性计算战力
        /// </summary>
        /// <param name="attrDic"></param>
        /// <param name="useMyWX">true-使用主角职业带来的水平,false-不使用主角倍率1水平</param>
        /// <returns></returns>
        public static uint CalcFightPoint(Dictionary<PropertyConst, int> attrDic, bool useMyWX = true)
        {
            // Uses the attack type of the player's job.
            AttType attType = VoUtils.getAttType(MeVo.instance.job);
            return CalcFightPoint(attrDic, attType, 1, useMyWX);
        }

        /// <summary>
        /// Same as CalcFightPoint, except that useMyWX defaults to false.
        /// </summary>
        public static uint CalcTrumpFightPoint(Dictionary<PropertyConst, int> attrDic, bool useMyWX = false)
        {
            AttType attType = VoUtils.getAttType(MeVo.instance.job);
            return CalcFightPoint(attrDic, attType, 1, useMyWX);
        }
        
        /// <summary>
        /// Lazily filled from BaseDataMgr on the first call of CalcFightPoint or
        /// CalcFightPointByArr, then shared by both for the rest of the session.
        /// </summary>
        static List<SysFightPoint> fightPointList;
        /// <summary>
        /// 战力公式中附加属性计算战力
        /// </summary>
        public static uint CalcFightPoint(Dictionary<PropertyConst, int> attrDic, AttType attType, int lvl, bool useMyWx = true)
        {
            // Walks every SysFightPoint row and adds the attribute value times the row's weight,
            // then rounds half away from zero. With attack 100 at weight 2.5 and HP 1000 at weight
            // 0.1, the result is 250 + 100 = 350. Attributes with no weight row add nothing, and
            // an empty dictionary returns 0 before the table is loaded.
            if (attrDic.Keys.Count <= 0) return 0;
            if (fightPointList == null)
            {
                fightPointList = BaseDataMgr.instance.GetDataListByType<SysFightPoint>();
            }

            int valINt = 0;
            float fightVal = 0;

            foreach (var sys in fightPointList)
            {
                // On a miss, TryGetValue sets valINt to 0. Without that reset, the previous row's
                // value would be counted again for an attribute the dictionary does not hold.
                attrDic.TryGetValue((PropertyConst)sys.id, out valINt);
                fightVal += valINt * sys.fight_point;
            }

            return (uint)Math.Round(fightVal, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// 通过arrt计算战力,arr-[[att,val],[att,val]]
        /// </summary>
        /// <param name="arr"></param>
        /// <returns></returns>
        public static uint CalcFightPointByArr(uint[][] arr)
        {
            // Each [id, value] pair is weighted by the row whose id matches. Pairs with no row are
            // skipped, and a repeated id is counted once per occurrence. A value of 50 at weight
            // 1.5 adds 75.
            if (arr == null || arr.Length == 0) return 0;
            if (fightPointList == null)
            {
                fightPointList = BaseDataMgr.instance.GetDataListByType<SysFightPoint>();
            }
            float fightVal = 0;
            for (int i = 0; i < arr.Length; i++)
            {
                var tmp = arr[i];
                SysFightPoint sys = fightPointList.Find(o => o.id == tmp[0]);
                if (sys != null)
                {
                    fightVal += tmp[1] * sys.fight_point;
                }
            }
            return (uint)Math.Round(fightVal, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// 按百分比加成属性
        /// </summary>
        /// <param name="vo"></param>
        /// <param name="type"></param>
        /// <param name="rateVal"></param>
        /// <returns></returns>
        public static int ConverAttrByRate(BaseRoleVo vo, PropertyConst type, int rateVal)
        {
            // rateVal is in ten-thousandths, and the scaled value is always rounded up. An
            // attribute of 1234 at rate 1500 gives 185.1, which becomes 186.
            double rate = rateVal / 10000f;

            double valNum = Math.Ceiling(vo.GetAttrValueById(type) * rate);

            return (int)valNum;
        }

        /// <summary>
        /// 获得当前强化副加成，因为强化加成有最大强化等级关系，普通属性读取，.attribute得不到加成
        /// </summary>
        /// <param name="equipVo"></param>
        /// <param name="equip"></param>
        /// <param name="pEquipPos"></param>
        /// <param name="useColor"></param>
        /// <returns></returns>
        public static uint getEquipAdditionProperty(SysEquipVo equipVo, PEquip equip, PEquipPos pEquipPos, bool useColor = true)
        {
            // A null equip gives 0. Otherwise the result comes only from pEquipPos: the
            // strengthening row for its stren level, read at the entry for its slot minus one.
            // Slot 3, for example, reads increment[2].
            if (equip == null)
            {
                return 0;
            }
            SysStrenthVo equipAddtionVo = BaseDataMgr.instance.GetDataById<SysStrenthVo>(pEquipPos.stren);
            return (uint)equipAddtionVo.increment[pEquipPos.pos - 1];
        }

        /// <summary>
        /// Jobs 1-3 each map to a fixed id; any other job gives 0.
        /// </summary>
        public static uint getJobGoodWeapon(int job)
        {
            if (job == 1)
            {
                return 20000;
            }
            else if (job == 2)
            {
                return 20001;
            }
            else if (job == 3)
            {
                return 20002;
            }
            return 0;
        }

        /// <summary>
        /// Unlike the weapon and fashion lookups, an unknown job gets a non-zero fallback id.
        /// </summary>
        public static uint getJobGoodWing(int job)
        {
            if (job == 1)
            {
                return 50011;
            }
            else if (job == 2)
            {
                return 50013;
            }
            else if (job == 3)
            {
                return 50012;
            }
            return 50009;
        }
        /// <summary>
        /// Jobs 1-3 each map to a fixed id; any other job gives 0.
        /// </summary>
        public static uint getJobGoodFashion(int job)
        {
            if (job == 1)
            {
                return 1001;
            }
            else if (job == 2)
            {
                return 1002;
            }
            else if (job == 3)
            {
                return 1003;
            }
            return 0;
        }

        /// <summary>
        /// 获取已精炼装备属性总和
        /// </summary>
        /// <param name="pEquipPos"></param>
        /// <returns></returns>
        public static Dictionary<PropertyConst, int> GetPolishAttrSum(PEquipPos pEquipPos)
        {
            Dictionary<PropertyConst, int> attrDic = new Dictionary<PropertyConst, int>();
            return attrDic;
        }




        /// <summary>
        /// 装备是否收锁限制（还是保留）
        /// </summary>
        /// <returns>符合：true--不是精华，不符合：false--为精华</returns>
        public static bool IsConfineEquipt(PGoods bagSrc)
        {
            // Misc row 1009 supplies num[0] as {grade threshold, colour threshold}. The method
            // returns false only for unbound equipment that meets both thresholds. With thresholds
            // {5, 6}, an unbound grade-5, colour-6 item gives false, and binding it makes the
            // result true.
            SysEquipVo tmpVO = BaseDataMgr.instance.GetDataById<SysEquipVo>(bagSrc.goodsId);
            SysMiscClient tmpMisc = BaseDataMgr.instance.GetDataById<SysMiscClient>(1009);
            if (tmpVO.grade >= tmpMisc.num[0][0] && tmpVO.color >= tmpMisc.num[0][1] && bagSrc.bind == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 装备比较
        /// - 背包装备高于已穿戴装备标识
        /// </summary>
        /// <param name="bagSrc"></param>
        /// <returns></returns>
        public static EquipCompare CompareOnBodyEquipt(PGoods bagSrc)
        {
            // Non-equipment, equipment above the player's level, and equipment for another job all
            // return None immediately. m_EquipFight and m_EquipFight2 hold a predicted total fight
            // point for each instance id when worn in the first or second set. Only a gain over
            // the current FightPoint counts.
            if (bagSrc != null && IsEquip(bagSrc.goodsId))
            {
                SysEquipVo bagEquipVo = VoUtils.GetEquiptVo(bagSrc);
                if (bagEquipVo.lvl > MeVo.instance.Level)
                {
                    return EquipCompare.None;
                }
                if (bagEquipVo.job != MeVo.instance.job)
                {
                    return EquipCompare.None;
                }

                long bagEquipFight = 0;
                long bodyOneEquipFight = 0;
                
                // A missing entry, or a value not above the current fight point, leaves the
                // first-set gain at 0.
                if(Singleton<GoodsMode>.Instance.m_EquipFight != null && Singleton<GoodsMode>.Instance.m_EquipFight.ContainsKey(bagSrc.id) && MeVo.instance.FightPoint < Singleton<GoodsMode>.Instance.m_EquipFight[bagSrc.id])
                {
                     bagEquipFight = (long)(Singleton<GoodsMode>.Instance.m_EquipFight[bagSrc.id] - MeVo.instance.FightPoint);
                }
                
                // 需要判断背包装备等级是否允许穿戴
                if (Singleton<RoleMode>.Instance.Equip2PosOpenLv(VoUtils.GetEquiptVo(bagSrc).pos) <= MeVo.instance.Level )
                {
                    // The second-set gain is only considered once that slot's opening level has
                    // been reached.
                    if (Singleton<GoodsMode>.Instance.m_EquipFight2 != null && Singleton<GoodsMode>.Instance.m_EquipFight2.ContainsKey(bagSrc.id) && MeVo.instance.FightPoint < Singleton<GoodsMode>.Instance.m_EquipFight2[bagSrc.id])
                    {
                        bodyOneEquipFight = (long)(Singleton<GoodsMode>.Instance.m_EquipFight2[bagSrc.id] - MeVo.instance.FightPoint);
                    }
                }

                // 仍上身装备更强
                if (bodyOneEquipFight > bagEquipFight)
                {
                    // The second set wins only when its gain is strictly larger.
                    return EquipCompare.BetterThanSecond;
                }
                // 比较另一套装备
                else if (bodyOneEquipFight <= bagEquipFight && bagEquipFight != 0)
                {
                    // Ties, including equal non-zero gains, go to the first set. A zero first-set
                    // gain with a zero second-set gain falls through.
                    return EquipCompare.BetterThanFirst;
                }
                else
                {
                    // With no gain in either set, the method records the id in
                    // GoodsMode.equipIdList as a side effect. It does so when no equipPosDic entry
                    // holds the item, or when the first such key divided by 25 equals
                    // GoodsView.pageIndex; a key of 30 gives 1. The method still returns None.
                    if (!Singleton<GoodsMode>.Instance.equipIdList.Contains(bagSrc.id))
                    {
                        List<KeyValuePair<int, PGoods>> eqPos = Singleton<GoodsMode>.Instance.equipPosDic.Where(i => i.Value.id == bagSrc.id).ToList();

                        if (eqPos.Count == 0 || (eqPos[0].Key / 25) == Singleton<GoodsView>.Instance.pageIndex)
                        {
                            Singleton<GoodsMode>.Instance.equipIdList.Add(bagSrc.id);
                        }
                    }
                }
            }
            return EquipCompare.None;
        }

        public static bool BindTipsShow(PGoods goodsVo)
        {
            // Uses the same misc row 1009 thresholds as IsConfineEquipt, but additionally needs
            // type 1. True for unbound type-1 equipment that meets both thresholds.
            SysMiscClient tmpMisc = BaseDataMgr.instance.GetDataById<SysMiscClient>(1009);
            SysEquipVo bagEquipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsVo.goodsId);
            uint GradeTmp = tmpMisc.num[0][0];
            uint ColorTmp = tmpMisc.num[0][1];
            return GradeTmp <= bagEquipVo.grade && ColorTmp <= bagEquipVo.color && goodsVo.bind == 0 && bagEquipVo.type == 1;
        }

        /// <summary>
        /// 背包装备-比更好装备
        /// </summary>
        /// <returns></returns>
        public static bool CompareOnBagEquip(PGoods bagSrc)
        {
            // True when some purple-bucket equipment in GoodsMode.EquipDic (grade 4 or 5) that
            // uses the same slot record has a strictly higher fight point than bagSrc, both
            // computed at the player's level. Because the comparison is strict, an entry for
            // bagSrc itself cannot make the result true. Null or non-equipment input gives false.
            bool isBetter = false;
            if (bagSrc != null && IsEquip(bagSrc.goodsId))
            {
                SysEquipVo bagEquipVo = VoUtils.GetEquiptVo(bagSrc);
                PEquipPos pEquipPos = Singleton<RoleMode>.Instance.GetEquipPos((byte)bagEquipVo.pos);
                var bagEquipFightPoint = CalcEquipFightPoint(bagSrc, pEquipPos, MeVo.instance.Level);

                foreach (var item in Singleton<GoodsMode>.Instance.EquipDic)
                {
                    if(IsEQ(VoUtils.GetEquiptVo(item.Value).color,ItemColorType.PURPLE))
                    { 
                        PEquipPos pEquip = Singleton<RoleMode>.Instance.GetEquipPos((byte)VoUtils.GetEquiptVo(item.Value).pos);
                        // The slot records returned by GetEquipPos for the two slots are compared
                        // with ==.
                        if (pEquipPos == pEquip)
                        {
                        var tmperEquipFightPoint = CalcEquipFightPoint(item.Value, pEquip, MeVo.instance.Level);
                        if (bagEquipFightPoint < tmperEquipFightPoint)
                        {
                            return true;
                        }
                        }
                    }
                }
            }
            return isBetter;
        }

        /// <summary>
        /// 赋值装备详细属性
        /// </summary>
        /// <param name="src"></param>
        public static void CopyEquipAttr(PGoods target, PGoods src)
        {
            // target must already have an equip[0], since only the fields of that entry are
            // assigned. appraiseAttr is a List, so after the copy both goods share the same list
            // object.
            target.id = src.id;
            target.bind = src.bind;
            target.goodsId = src.goodsId;
            target.praise = src.praise;
            target.canAuction = src.canAuction;

            target.equip[0].appraiseAttr = src.equip[0].appraiseAttr;      // 洗练属性
            target.equip[0].transLvl = src.equip[0].transLvl;              // 精炼等级
            target.equip[0].transExp = src.equip[0].transExp;              // 精炼经验
            target.equip[0].fightPoint = src.equip[0].fightPoint;          // 装备战力
            target.equip[0].fightPoint = src.equip[0].fightPoint;          // 装备战力

        }

        /// <summary>
        /// 通过强化等级获取装备名称
        /// </summary>
        /// <param name="goodsId"></param>
        /// <param name="transLvl"></param>
        /// <returns></returns>
        public static string GetEquiptNameByTransLv(uint goodsId, uint transLvl)
        {
            // A refine level above 0 is appended after a middle dot, followed by a language word.
            // Level 0 leaves the config name alone.
            string name;
            SysEquipVo equipVO = BaseDataMgr.instance.getEquipVo(goodsId);
            name = equipVO.name;
            if (transLvl > 0)
            {
                name = name + "·" + transLvl + LanguageManager.GetWord("GoodsConst_1300");
            }
            return name;
        }

        /// <summary>
        /// 是否是单人使用的婚戒
        /// </summary>
        /// <returns></returns>
        public static bool isSingleMarryRing(uint goodsId)
        {
            // A fixed set of three ring ids, built again on every call.
            List<uint> singleMarryRings = new List<uint>() { 60004, 60008, 60012, };
            return singleMarryRings.Contains(goodsId);
        }

        /// <summary>
        /// 获取物品位置
        /// </summary>
        public static byte GetGoodsRepos(PGoods goods)
        {

            // Searched in a fixed order: gem dictionary, book dictionary, all-goods dictionary,
            // then worn equipment. The first match by instance id decides the result, and 0 means
            // the item was found nowhere.
            foreach (PGoods pg in Singleton<GoodsMode>.Instance.GemDic.Values)
            {
                if (pg.id == goods.id)
                    return 5;
            }
            foreach (PGoods pb in Singleton<GoodsMode>.Instance.BookDic.Values)
            {
                if (pb.id == goods.id)
                    return GoodsConst.REPOS_MonsterBook;
            }
            foreach (PGoods pa in Singleton<GoodsMode>.Instance.AllDic.Values)
            {
                if (pa.id == goods.id)
                    return 1;
            }
            foreach (PGoods ph in Singleton<RoleMode>.Instance.equipList)
            {
                if (ph.id == goods.id)
                    return 2;
            }
            return 0;
        }

        /// <summary>
        /// One coloured line per appraise entry of equip[0], each ending in a newline. Percentage
        /// entries are formatted through VoUtils.GetAttr; the rest print the raw value.
        /// </summary>
        public static string getEquipAttrStr(PGoods goodsInfo)
        {
            string attrsStr = string.Empty;
            List<PEquipAppraise> attrs = goodsInfo.equip[0].appraiseAttr;
            foreach (PEquipAppraise attr in attrs)
            {
                string valStr = attr.isPerc ? VoUtils.GetAttr(attr.val) : attr.val.ToString();
                string attrStr = Assets.Scripts.com.game.consts.PlayerConst.getPropertyNameById((PropertyConst)attr.type) + "：" + valStr;
                attrsStr += utils.ColorUtils.GetEquipColor(attr.color, attrStr) + "\n";
            }
            return attrsStr;
        }

        /// <summary>
        /// 获取装备词条
        /// </summary>
        /// <param name="attrs"></param>
        /// <returns></returns>
        public static string getEquipAttrStr(List<PEquipAppraise> attrs)
        {
            // Same output as the PGoods overload, built from the given list.
            string attrsStr = string.Empty;
            foreach (PEquipAppraise attr in attrs)
            {
                string valStr = attr.isPerc ? VoUtils.GetAttr(attr.val) : attr.val.ToString();
                string attrStr = Assets.Scripts.com.game.consts.PlayerConst.getPropertyNameById((PropertyConst)attr.type) + "：" + valStr;
                attrsStr += utils.ColorUtils.GetEquipColor(attr.color, attrStr) + "\n";
            }
            return attrsStr;
        }
        /// <summary>
        /// 获取装备词条词缀
        /// </summary>
        /// <param name="attrs"></param>
        /// <returns></returns>
        public static string getEquipAttrName(List<PEquipAppraise> attrs)
        {
            // Only the property names, each followed by a colon, one line per entry.
            string attrsStr = string.Empty;
            foreach (PEquipAppraise attr in attrs)
            {
                string attrStr = Assets.Scripts.com.game.consts.PlayerConst.getPropertyNameById((PropertyConst)attr.type) + "：";
                attrsStr += utils.ColorUtils.GetEquipColor(attr.color, attrStr) + "\n";
            }
            return attrsStr;
        }

        /// <summary>
        /// 获取装备词条属性值
        /// </summary>
        /// <param name="attrs"></param>
        /// <returns></returns>
        public static string getEquipAttrValue(List<PEquipAppraise> attrs)
        {
            // Only the values, in the same order and line count as getEquipAttrName, so the two
            // outputs line up row by row.
            string attrsStr = string.Empty;
            foreach (PEquipAppraise attr in attrs)
            {
                string valStr = attr.isPerc ? VoUtils.GetAttr(attr.val) : attr.val.ToString();
                attrsStr += utils.ColorUtils.GetEquipColor(attr.color, valStr) + "\n";
            }
            return attrsStr;
        }

        /// <summary>
        /// Each row is {goods id, required count}. Null or empty input counts as enough. The check
        /// stops with false at the first shortfall, and currencies are counted through
        /// GetItemNumAndTypeById.
        /// </summary>
        public static bool IsEnough(int[][] items, bool showTip = false)
        {
            if (items == null || items.Length == 0) return true;
            foreach (var item in items)
            {
                int num = (int)GoodsConst.GetItemNumAndTypeById((uint)item[0])[0];
                if (num < item[1])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same check with unsigned rows.
        /// </summary>
        public static bool IsEnough(uint[][] items, bool showTip = false)
        {
            if (items == null || items.Length == 0) return true;
            foreach (var item in items)
            {
                uint num = GoodsConst.GetItemNumAndTypeById(item[0])[0];
                if (num < item[1])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 获取货币及物品(item-24)数量
        /// </summary>
        /// <param name="id"></param>
        /// <returns>[1-数量：（银币，绑币，钻石，绑钻，魔晶），2-类型：1代表货币类（银币，绑币，钻石，绑钻，魔晶)，2代表物品类【道具，装备】】</returns>
        public static uint[] GetItemNumAndTypeById(uint id)
        {
            // Returns {count, kind}. Silver, bound diamond, diamond and magic crystal read MeVo
            // balances with kind 1. Every other id counts bag stock with kind 2, so an id not in
            // the bag gives {0, 2}.
            uint num = 0;
            uint type = 1;
            if (id == GoodsConst.GOLD_GOODS_ID)
            {
                num = MeVo.instance.gold;
            }
            else if (id == GoodsConst.BIND_DIAM_GOODSID)
            {
                num = MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diam_Bind_First);
            }
            else if (id == GoodsConst.DIAM_GOODS_ID)
            {
                num = MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diamond);
            }
            else if (id == GoodsConst.MAGIC_CRYSTAL)//魔晶
            {
                num = com.game.vo.MeVo.instance.magicCrystal;
            }
            else
            {
                type = 2;
                num = Singleton<GoodsMode>.Instance.getGoodsCountInBag(id);
            }
            return new uint[] { num, type };
        }
        /// <summary>
        /// 获取物品VO
        /// </summary>
        /// <param name="id"></param>
        /// <param name="num"></param>
        /// <returns></returns>
        public static com.game.vo.ItemVo GetItemVO(uint id)
        {
            // Needs a SysItemVo row for the id, since the icon is read from it before the count is
            // filled in.
            com.game.vo.ItemVo vo = new com.game.vo.ItemVo();
            SysItemVo sys = BaseDataMgr.instance.GetDataById<SysItemVo>(id);
            vo.icon = sys.icon.ToString();
            uint[] res = GetItemNumAndTypeById(id);
            vo.num = res[0];
            vo.itemType = (byte)res[1];
            return vo;
        }

        /// <summary>
        /// Both arrays keep the name order Id1 to Id5, which decides which potion GetAutoEatGoodsId
        /// picks first.
        /// </summary>
        private static readonly uint[] Auto_AddHp_Goods = new uint[]{Auto_AddHp_GoodId1,
        Auto_AddHp_GoodId2,
        Auto_AddHp_GoodId3,
        Auto_AddHp_GoodId4,
        Auto_AddHp_GoodId5};
        private static readonly uint[] Auto_AddMp_Goods = new uint[]{Auto_AddMp_GoodId1,
        Auto_AddMp_GoodId2,
        Auto_AddMp_GoodId3,
        Auto_AddMp_GoodId4,
        Auto_AddMp_GoodId5};

        /// <summary>
        /// Returns the first id in array order that the bag holds. When none is held and auto-buy
        /// is enabled for that kind, it starts a purchase of the best usable potion, but it still
        /// returns 0.
        /// </summary>
        public static uint GetAutoEatGoodsId(bool isHp)
        {
            uint[] goods = isHp ? Auto_AddHp_Goods : Auto_AddMp_Goods;
            uint goodsId = 0;
            for (int i = 0; i < goods.Length; i++)
            {
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(goods[i]) > 0)
                {
                    goodsId = goods[i];
                    break;
                }
            }
            //查询不到有商店，则自动购买等级最高且可使用物品
            if (goodsId == 0)
            {
                // && binds tighter than ||, so the HP setting only matters when isHp is true, and
                // the MP setting only when it is false.
                if (Singleton<Com.Game.Module.SystemSetting.SystemSettingMode>.Instance.AutoBuyHp && isHp ||
                    Singleton<Com.Game.Module.SystemSetting.SystemSettingMode>.Instance.AutoBuyMp && !isHp)
                {
                    SysItemVo buyVo = null;
                    int neededLvl = 0;
                    // Picks the highest level value from other that is strictly below the player's
                    // level. Because the test is <=, a tie goes to the later entry. With levels
                    // 10, 20, 30 and a player at 25, the level-20 potion is chosen.
                    for (int i = 0; i < goods.Length; i++)
                    {
                        SysItemVo vo = com.game.manager.BaseDataMgr.instance.getGoodsVo(goods[i]);
                        // int.Parse throws if other is not a whole number.
                        int lvl = int.Parse(vo.other);
                        if (MeVo.instance.Level > lvl && neededLvl <= lvl)
                        {
                            neededLvl = lvl;
                            buyVo = vo;
                        }
                    }
                    if (buyVo != null)
                        Singleton<ShopMode>.Instance.AutoBuyByID((uint)buyVo.id, POS_DEED_SPRITE);
                }
            }
            return goodsId;
        }

        /// <summary>
        /// True if the id is in either potion array.
        /// </summary>
        public static bool IsAutoEatGoodsId(uint eatid)
        {
            return IsAutoEatHpGoodsId(eatid) || IsAutoEatMpGoodsId(eatid);
        }

        public static bool IsDrug(uint id)
        {
            SysItemVo sys = BaseDataMgr.instance.GetDataById<SysItemVo>(id);
            return sys.type == GoodsConst.REPOS_SPELLBOOK && sys.subtype == GoodsConst.REPOS_PETEQUIP;
        }

        /// <summary>
        /// 该道具是否可以使用，自动吃药道具需要判断
        /// </summary>
        /// <param name="goodsId"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        public static bool CheckUseAutoEatGoods(uint goodsId)
        {
            // Refuses a potion only when the stat it restores is already full, and shows a message
            // when it does. Every other id passes.
            if (GoodsConst.IsAutoEatHpGoodsId(goodsId))
            {
                if (MeVo.instance.CurHp == MeVo.instance.Hp)
                {
                    MessageManager.Show("当前人物血量已满");
                    return false;
                }
            }
            else if (GoodsConst.IsAutoEatMpGoodsId(goodsId))
            {
                if (MeVo.instance.CurMp == MeVo.instance.Mp)
                {
                    MessageManager.Show("当前人物魔法已满");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Linear membership test over the five HP ids.
        /// </summary>
        public static bool IsAutoEatHpGoodsId(uint eatid)
        {
            foreach (uint id in Auto_AddHp_Goods)
            {
                if (eatid == id) return true;
            }
            return false;
        }
        /// <summary>
        /// Linear membership test over the five MP ids.
        /// </summary>
        public static bool IsAutoEatMpGoodsId(uint eatid)
        {
            foreach (uint id in Auto_AddMp_Goods)
            {
                if (eatid == id) return true;
            }
            return false;
        }
        /// <summary>
        /// 获取颜色名字
        /// </summary>
        /// <param name="name"></param>
        /// <param name="color"></param>
        /// <returns></returns>
        public static string GetItemColorName(string name, int color)
        {
            // Wraps the name in the bucketed format for its grade. A grade-2 name becomes
            // "[00cc2d]" + name + "[-]".
            return string.Format(GetQualityColorFormat(color), name);
        }

        /// <summary>
        /// 获取商品描述
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetItemDesc(uint id)
        {
            // Ids inside the equipment range read the equipment description; all others need an
            // item row.
            string desc;
            if (IsEquip(id))
            {
                SysEquipVo item = BaseDataMgr.instance.getEquipVo(id);
                desc = item.desc;
            }
            else
            {
                SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>(id);
                desc = item.desc;
            }
            return desc;
        }

        /// <summary>
        /// Takes the name and grade from the same source that GetItemDesc uses. showColor wraps the
        /// name in its quality format.
        /// </summary>
        public static string GetItemName(uint id, bool showColor = false)
        {
            string name;
            int color;
            if (IsEquip(id))
            {
                SysEquipVo item = BaseDataMgr.instance.getEquipVo(id);
                name = item.name;
                color = item.color;
            }
            else
            {
                SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>(id);
                name = item.name;
                color = item.color;
            }
            if (showColor) return GetItemColorName(name, color);
            return name;
        }


        /// <summary>
        /// 通过物品Id,获取装备的属性
        /// </summary>
        /// <param name="_pGoodsInfo"></param>
        /// <param name="_pEquipPos"></param>
        /// <returns></returns>
        public static Dictionary<PropertyConst, int> GetEquipPropertyInt(PGoods _pGoodsInfo, PEquipPos _pEquipPos)
        {
            // Sums the base attribute rows in the same way as GetEquipProperty.
            Dictionary<PropertyConst, int> equipProperty = new Dictionary<PropertyConst, int>();

            SysEquipVo equipVo = com.game.manager.BaseDataMgr.instance.getEquipVo(_pGoodsInfo.goodsId);
            if (equipVo == null)
            {
            }
            else if (_pGoodsInfo == null)
            {
                return equipProperty;
            }
            else
            {
                for (int i = 0; i < equipVo.attribute.Length; i++)
                {
                    if (equipProperty.ContainsKey((PropertyConst)equipVo.attribute[i][0]))
                    {
                        equipProperty[(PropertyConst)equipVo.attribute[i][0]] += (int)equipVo.attribute[i][1];
                    }
                    else
                    {
                        equipProperty[(PropertyConst)equipVo.attribute[i][0]] = (int)equipVo.attribute[i][1];
                    }
                }
            }
            return equipProperty;
        }

        public static string GetEquipLinkName(uint goodsId, ulong roleId, uint equipId)
        {
            // Builds a clickable link whose url is "showEquipt#roleId#equipId"; role 7 with
            // equipment 3 gives "showEquipt#7#3". A star prefix is added only when the row has
            // star data, and a missing row gives an empty string.
            System.Text.StringBuilder sb = new System.Text.StringBuilder(50);
            SysEquipVo sys = BaseDataMgr.instance.getEquipVo(goodsId);
            if (sys != null)
            {
                if (sys.star != null && sys.star.Length > 0)
                {
                    sb.Append(sys.star[0] + "星");
                }
                sb.AppendFormat("装备[url={0}#{1}#{2}][u]{3}[/u][/url]", "showEquipt", roleId, equipId, com.game.utils.ColorUtils.GetEquipColor(sys.color, sys.name));
            }
            return sb.ToString();
        }

    }

    /// <summary>
    /// Values run from 1 to 9. GetColorType can only produce 1-7, so DARKRED and PINK are never
    /// returned by it.
    /// </summary>
    public enum ItemColorType
    {
        WHITE = 1,
        GREEN = 2,
        BLUE = 3,
        PURPLE = 4,
        ORANGE = 5,//原橙
        DARKORANGE = 6,
        RED = 7,
        DARKRED = 8,
        PINK = 9,
        /// <summary>
        /// These aliases reuse the values 5-9, so PURPLES == ORANGE, ORANGESS == DARKORANGE, REDS
        /// == RED, REDSS == DARKRED and GOLD == PINK, and comparisons treat each pair as equal.
        /// </summary>
        PURPLES = 5, ORANGESS = 6, REDS = 7, REDSS = 8, GOLD = 9,
    }


}
