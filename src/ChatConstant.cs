/// <summary>
/// 聊天表情的常量
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class ChatConstant
{
    /// <summary>
    /// Each placeholder tag from here down to title is a word wrapped in '$' on both sides. Because
    /// they are const, their values are copied into calling code at compile time, so changing one
    /// means rebuilding that code too.
    /// </summary>
    public const string intTag = "$int$";
    public const string colorintTag = "$colorint$";
    public const string stringTag = "$string$";
    public const string roleTag = "$role$";
    /// <summary>
    /// This name has no Tag suffix, unlike the lines above, but its value keeps the same
    /// '$'-wrapped form. The same is true of skill, job and title.
    /// </summary>
    public const string role_none_color = "$role_none_color$";
    public const string goodsTag = "$goods$";
    public const string equipTag = "$equip$";
    public const string goodsListTag = "$goods_num$";
    public const string monsterTag = "$mon$";
    public const string polishTag = "$polish$";
    public const string colorTag = "$color$";
    public const string findPathTag = "$findPath$";
    public const string skill = "$skill$";
    public const string job = "$job$";

    public const string title = "$title$";

    #region 链接
    /// <summary>
    /// Link tags in this region are bare identifiers without '$' delimiters, so they never collide
    /// with the placeholders above.
    /// </summary>
    public const string LINK_TAG_ROLE = "roleName";
    public const string LINK_TAG_SILK_ROAD = "silk_roads";
    public const string LINK_TAG_GUILD_HIRING = "guild_hiring";
    public const string LINK_TAG_LOVE_VIEW = "love_view";
    public const string LINK_TAG_FINDPATH = "findPath";
    public const string LINK_TAG_ZONEMOMENT = "ZoneMoment";
    public const string LINK_TAG_PKINVITE = "pk_invite";
    public const string LINK_TAG_OPENVIEW = "openview";
    public const string LINK_TAG_EQUIPT = "showEquipt";
    public const string SHOW_SIMPLE_EQUIPT = "showSimpleEquipt";
    public const string LINK_TAG_ITEM = "SHOWITEM";
    public const string SURPRISE_TAG_HEFL = "surprise_chest";
    /// <summary>
    /// This value is the same as the constant's own name, unlike the lowercase or camelCase values
    /// around it.
    /// </summary>
    public const string LINK_TAG_RED_PACKET_REPLAY = "LINK_TAG_RED_PACKET_REPLAY";
    public const string MINING_REPLAY = "mining_replay";
    public const string MINING_HELP = "mining_help";
    public const string MINING_RETURN = "mining_return";
    public const string MINING_HELP_RETURN = "mining_help_return";
    public const string CHANGE_MAP = "change_map";
    public const string DARK_HELP = "dark_help";
    #endregion

    #region link参数
    public const string EUIPID = "equipId";
    public const string ITEMID = "itemId";
    #endregion
}
