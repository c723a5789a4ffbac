namespace com.game
{
    /// <summary>
    /// Display kinds, the values of DisplayVo.Type that AppMap files displays by. The ones the
    /// creating code sets: role 100, NPC 200, server NPC 201, monster 400, boss 404, pet 402,
    /// follower 405, guarder 407, map point 500, trap 501, soul 600, monument 800, guild
    /// temperance 900, drop 1100, balloon 1200.
    /// </summary>
    public enum EnumDisplayType
    {
        ROLE = 100,
        NPC = 200,
        SERVER_NPC = 201,
        LOCAL_NPC = 202,
        MONSTER = 400,
        PET = 402,
        BOSS = 404,
        FOLLOW = 405,
        FOLLOW_VIP = 406,
        GUARDER = 407,
        GEMMA = 408,
        MAP_POINT = 500,
        TRAP = 501,
        COPYPOINT = 502,
        MAP_FUNCTION = 503,
        GUILDTrap = 504,
        SOUL = 600,
        PAOTAITIMING = 698,
        PAOTAIFIRING = 699,
        EFFECT = 700,
        Monument = 800,
        GuildTemperance = 900,
        DROP = 1100,
        BALLOONDISPLAY = 1200,
        CHARIOT = 1300,
    }

    /// <summary>
    /// Scene displays of other kinds: the convoy (escort task) is 703.
    /// </summary>
    public enum SceneDisplayTypeEnum
    {
        CONVOY = 703,
    }
}
