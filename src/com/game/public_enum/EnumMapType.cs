namespace com.game.public_enum
{
    /// <summary>
    /// Map kinds (SysMapVo.type); 1 is a main city (MapParser.IsCityMap).
    /// </summary>
    public enum EnumMapType
    {
        MAIN_CITY_MAP = 1
    }
}
