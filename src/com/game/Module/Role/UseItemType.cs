namespace Com.Game.Module.Role
{
    /// <summary>
    /// Item type and subtype (SysItemVo.type / subtype) of the item that raises the hang-up
    /// efficiency.
    /// </summary>
    public enum UseItemType
    {
        SYS_HANGUP_EFFICILABCY = 1,
        SYS_HANGUP_EFFICILABCY_SUBTYPE = 15
    }
}
