namespace Com.Game.Module.Home
{
    /// <summary>
    /// The pose a panel's role model is shown in (RoleDisplay.CreateRole's showType; callers also
    /// pass 2 directly for a weapon show).
    /// </summary>
    public enum RoleShowType
    {
        HomeShow = 1,
        MountShow = 3
    }
}
