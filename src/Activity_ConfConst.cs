/// <summary>
/// Activity ids (the function-open id space, see UIGuideConst) the limited-activity code picks out.
/// </summary>
public class Activity_ConfConst
{
    /// <summary>
    /// 家族 Boss: UIGuideConst.UI_GUIDE_GUILD_BOSS.
    /// </summary>
    public const int GUILD_BOSS = 64;
}
