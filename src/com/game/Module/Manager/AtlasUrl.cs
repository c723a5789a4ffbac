/*
 * Holds string constants naming UI resources: relative asset bundle paths for gem slot glow
 * effects, shared atlases, and icon atlases for chat, tabs, monster heads, titles and skills. Each
 * path ends in ".assetbundle"; for the icon atlases a second constant holds the bare name matching
 * the bundle's file name, e.g. ChatAtlasURL pairs with ChatAtlas. Being const, the values are
 * compiled into each caller, so changing one means rebuilding the code that uses it.
 */
namespace Com.Game.Module.Manager
{
    /// <summary>
    /// 图集AssetBoundle
    /// </summary>
    public class AtlasUrl
    {
        /// <summary>
        /// 道具背包宝石格子蓝紫光特效
        /// <summary>
        public const string frame_item_B_eff = "UI/ItemColor/frame_item_B_eff.assetbundle";

        /// <summary>
        /// 道具背包宝石格子粉紫光特效
        /// <summary>
        public const string frame_item_P_eff = "UI/ItemColor/frame_item_P_eff.assetbundle";

        /// <summary>
        /// 道具背包宝石格子橙紫光特效
        /// <summary>
        public const string frame_item_O_eff = "UI/ItemColor/frame_item_O_eff.assetbundle";

        /// <summary>
        /// 道具背包宝石格子红紫光特效
        /// <summary>
        public const string frame_item_R_eff = "UI/ItemColor/frame_item_R_eff.assetbundle";

        /// <summary>
        /// 道具背包宝石格子黄紫光特效
        /// <summary>
        public const string frame_item_Y_eff = "UI/ItemColor/frame_item_Y_eff.assetbundle";

        /// <summary>
        /// 道具背包宝石格子蓝闪光特效
        /// <summary>
        public const string frame_item_BL_eff = "UI/ItemColor/frame_item_BL_eff.assetbundle";

        /// <summary>
        /// 道具背包宝石格子橙紫闪光特效
        /// <summary>
        public const string frame_item_OL_eff = "UI/ItemColor/frame_item_OL_eff.assetbundle";

        /// <summary>
        /// 道具背包宝石格子粉紫闪光特效
        /// <summary>
        public const string frame_item_PL_eff = "UI/ItemColor/frame_item_PL_eff.assetbundle";

        /// <summary>
        /// 主界面通用图集
        /// <summary>
        public const string CommonURL = "UI/Common/common.assetbundle";

        /// <summary>
        /// 背包进阶图集
        /// <summary>
        public const string Common1URL = "UI/Common/common1.assetbundle";

        /// <summary>
        /// 背包进阶图集
        /// <summary>
        public const string Common2URL = "UI/Common/common2.assetbundle";


        #region 表情图集

        /// <summary>
        /// 聊天表情图集
        /// <summary>
        public const string ChatAtlasURL = "UI/Icon/ChatIcon/ChatAtlas.assetbundle";

        /// <summary>
        /// Matches the bundle's file name without folder or extension.
        /// </summary>
        public const string ChatAtlas = "ChatAtlas";

        #endregion

        #region 页签图集

        /// <summary>
        /// 通用图集
        /// <summary>
        public const string CommonIconURL = "UI/Icon/CommonIcon/CommonIcon.assetbundle";

        /// <summary>
        /// Same pairing as the chat atlas: the base name of CommonIcon.assetbundle.
        /// </summary>
        public const string CommonIcon = "CommonIcon";

        /// <summary>
        /// CommonIcon1 through CommonIcon3 share the same folder and pattern, differing only by the
        /// numeric suffix in both path and name.
        /// </summary>
        public const string CommonIcon1URL = "UI/Icon/CommonIcon/CommonIcon1.assetbundle";

        public const string CommonIcon1 = "CommonIcon1";

        public const string CommonIcon2URL = "UI/Icon/CommonIcon/CommonIcon2.assetbundle";

        public const string CommonIcon2 = "CommonIcon2";

        public const string CommonIcon3URL = "UI/Icon/CommonIcon/CommonIcon3.assetbundle";

        public const string CommonIcon3 = "CommonIcon3";

        #endregion

        #region 怪物头像图集

        /// <summary>
        /// 怪物头像图集
        /// <summary>
        public const string MonsterHeadIconURL = "UI/Icon/MonsterHeadIcon/MonsterHeadAtlas.assetbundle";

        /// <summary>
        /// Named MonsterHeadIcon, but the value is MonsterHeadAtlas, the bundle's file name rather
        /// than its folder name.
        /// </summary>
        public const string MonsterHeadIcon = "MonsterHeadAtlas";

        #endregion

        #region 称号图集

        /// <summary>
        /// 称号图集
        /// <summary>
        public const string TitleIconURL = "UI/Icon/TitleIcon/TitleIcon.assetbundle";

        /// <summary>
        /// Base name of TitleIcon.assetbundle, paired with TitleIconURL.
        /// </summary>
        public const string TitleIcon = "TitleIcon";
        #endregion

        #region 技能图集

        /// <summary>
        /// 技能图集
        /// <summary>
        public const string SkillIconURL = "UI/Icon/SkillIcon/SkillIcon.assetbundle";

        /// <summary>
        /// Base name of SkillIcon.assetbundle, paired with SkillIconURL above.
        /// </summary>
        public const string SkillIcon = "SkillIcon";
        #endregion
    }
}
