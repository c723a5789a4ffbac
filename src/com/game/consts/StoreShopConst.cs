/*
 * Defines the shop types and currency types, then maps them to icon names and localized currency
 * names. getMoneyIconByStoreType pairs each shop with a currency and hands that currency to
 * getMoneyIconByMoneyType, so a shop's icon is always its currency's icon. Any type that has no
 * branch gets string.Empty back, so callers must expect an empty string.
 */
namespace com.game.consts
{
    public class StoreShopConst
    {
        /// <summary>
        /// The enum is stored as a byte and its values are set explicitly. The numbers 6 and 7 are
        /// unused, and a byte cast to any unlisted value falls through to the empty result.
        /// </summary>
        public enum StoreType : byte
        {
            SHOPTYPE_GERNAL     = 1,//万能装备店铺购买
            SHOPTYPE_ARENA      = 2,//竞技场商店
            SHOPTYPE_YUANZHENG  = 3,//远征商店
            SHOPTYPE_WANGXIANTAI= 4,//王仙台商店
            SHOPTYPE_GUILD      = 5,//公会商店
            SHOPTYPE_LIVENESS   = 8,//活跃商店
            SHOPTYPE_NPCSHOP    = 9,//NPC商店
            SHOPTYPE_CTD        = 10,//CTD商店
            Gift                = 11,//mall gift page (GitRechargeView)
            OrdinaryShop        = 12,//mall gift page opened from the main screen
            STORE_TYPE_SERVER   = 13,//mall hot-sell page opened from the top function bar
            /// <summary>
            /// These aliases equal their targets, so a switch that lists both JJC and
            /// SHOPTYPE_ARENA as separate cases will not compile.
            /// </summary>
            JJC = SHOPTYPE_ARENA, MJ = SHOPTYPE_WANGXIANTAI, JZ = SHOPTYPE_GUILD, HY = SHOPTYPE_LIVENESS, CTD = SHOPTYPE_CTD,//the names UIGuideConst uses for its UI_SHOP_* ids
        }
        /// <summary>
        /// 金钱类型
        /// </summary>
        public enum MoneyType
        {
            /// <summary>
            /// The values are implicit, from Hot = 0 to Diam_CAMP = 12. Inserting a member in the
            /// middle changes the number of every member after it. Hot has no branch in either
            /// lookup, so it gets string.Empty.
            /// </summary>
            Hot,
            Diamond,
            Gold,
            ARENA,//竞技场积分
            EXPEDITION,//金箭令
            SPIRIT,//王仙台
            Contribution,//公会贡献值
            DragonCard,//cq玉卡
            Liveness,//活跃值
            CTD,//cq圣战积分
            Diam_Bind,
            Diam_Bind_First,
            Diam_CAMP,
        }

        public const int ITEMNUMBER_6 = 6;

        /// <summary>
        /// The value is 20.
        /// </summary>
        public const int ITEMNUMBER_12 = 20;

        //商品状态
        public const int GOODSTATE_CAN_BUY = 0;    //可购买
        public const int GOODSTATE_CANNOT_BUY = 1;   //不可购买

        /// <summary>
        /// The NPC id is a string while the map id is a uint, so each must be compared using its
        /// own type.
        /// </summary>
        public const string NPC_SHOP_NPC_ID = "100006";   //NPC商店里晴依雪的ID

        public const uint NPC_SHOP_MAP_ID = 10000;        //NPC商店所在场景ID

        /// <summary>
        /// The if-else chain returns either a sprite-style name or a numeric-looking string.
        /// Diam_Bind and Diam_Bind_First share the same icon. For example, CTD passes nine earlier
        /// tests and returns "900037".
        /// </summary>
        public static string getMoneyIconByMoneyType(MoneyType moneyType)
        {
            if (moneyType == MoneyType.Gold)
            {
                return "icon_yb_1";
            }
            else if (moneyType == MoneyType.Diamond)
            {
                return "icon_ls_1";
            }
            else if (moneyType == MoneyType.ARENA)
            {
                return "900005";
            }
            else if(moneyType == MoneyType.EXPEDITION)//远征商店
            {
                return "900019";
            }
            else if (moneyType == MoneyType.SPIRIT)
            {
                return "900020";
            }
            else if (moneyType == MoneyType.Contribution)
            {
                return "900010";
            }
            else if (moneyType == MoneyType.DragonCard)
            {
                return "900011";
            }
            else if (moneyType == MoneyType.Liveness)
            {
                return "900015";
            }
            else if (moneyType == MoneyType.CTD)
            {
                return "900037";
            }
            else if (moneyType == MoneyType.Diam_Bind)
            {
                return "icon_bz_1";
            }
            else if (moneyType == MoneyType.Diam_Bind_First)
            {
                return "icon_bz_1";
            }
            else if (moneyType == MoneyType.Diam_CAMP)
            {
                return "meishiquan";
            }   
            return string.Empty;
        }

        /// <summary>
        /// Only Gold, Diamond and the two bind types get a name, and the two bind types share the
        /// key VoUtils_300. The text is fetched at call time, and every other currency, ARENA for
        /// example, returns an empty string.
        /// </summary>
        public static string getMoneyNameByMoneyType(MoneyType moneyType)
        {
            if (moneyType == MoneyType.Gold)
            {
                return LanguageManager.GetWord("VoUtils_200");
            }
            else if (moneyType == MoneyType.Diamond)
            {
                return LanguageManager.GetWord("VoUtils_100");
            }
            else if (moneyType == MoneyType.Diam_Bind)
            {
                return LanguageManager.GetWord("VoUtils_300");
            }
            else if (moneyType == MoneyType.Diam_Bind_First)
            {
                return LanguageManager.GetWord("VoUtils_300");
            }
            return string.Empty;
        }

        /// <summary>
        /// GERNAL maps to Gold and NPCSHOP maps to Diamond. Gift, OrdinaryShop and
        /// STORE_TYPE_SERVER have no branch and return an empty string. An alias takes its target's
        /// branch, so JJC gives the ARENA icon "900005".
        /// </summary>
        public static string getMoneyIconByStoreType(StoreType shopType)
        {
            string iconName = string.Empty;
            if (shopType == StoreType.SHOPTYPE_GERNAL)
            {
                iconName = StoreShopConst.getMoneyIconByMoneyType(MoneyType.Gold);
            }
            else if (shopType == StoreType.SHOPTYPE_ARENA)
            {
                iconName = StoreShopConst.getMoneyIconByMoneyType(MoneyType.ARENA);
            }
            else if (shopType == StoreType.SHOPTYPE_YUANZHENG)
            {
                iconName = StoreShopConst.getMoneyIconByMoneyType(MoneyType.EXPEDITION);
            }
            else if (shopType == StoreType.SHOPTYPE_WANGXIANTAI)
            {
                iconName = StoreShopConst.getMoneyIconByMoneyType(MoneyType.SPIRIT);
            }
            else if (shopType == StoreType.SHOPTYPE_GUILD)
            {
                iconName = StoreShopConst.getMoneyIconByMoneyType(MoneyType.Contribution);
            }
            else if (shopType == StoreType.SHOPTYPE_LIVENESS)
            {
                iconName = StoreShopConst.getMoneyIconByMoneyType(MoneyType.Liveness);
            }
            else if (shopType == StoreType.SHOPTYPE_NPCSHOP)
            {
                iconName = StoreShopConst.getMoneyIconByMoneyType(MoneyType.Diamond);
            }
            else if (shopType == StoreType.SHOPTYPE_CTD)
            {
                iconName = StoreShopConst.getMoneyIconByMoneyType(MoneyType.CTD);
            }
            return iconName;
        }
        
        
    }
}
