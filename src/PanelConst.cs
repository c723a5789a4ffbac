/// <summary>
/// Panel (function) ids views return as panelID and open checks take. Plain ints so they compare
/// with an int id directly; the values are the UIGuideConst ids of the same functions.
/// </summary>
public class PanelConst
{
    public const int GuildJoinView = 7;                 // UI_GUIDE_GUILD: opens GuildJoinView without a guild
    public const int NUM117 = 117;                      // UI_GUIDE_WILDBOSS (WorldLeaderView)
    public const int NORMAL_EXTP = 136;                 // UI_DAILY_DUNGEON_EXP
    public const int NORMAL_GOLD = 137;                 // UI_DAILY_DUNGEON_GOLD
    public const int NUM_497_DARKBOSS = 497;            // UI_DARKBOSS
    public const int PetChangeLeader = 516;             // UI_PET_EMBATTLE, the panel that opens it
}
