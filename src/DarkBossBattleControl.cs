using com.game.module.test;

/// <summary>
/// The dark boss battle's control. AppFacde creates it at launch. The battle's data comes from
/// the map (players), the buff list (3_2) and the reward pop-up (5_21) into DarkBossBattleModel;
/// the dark boss requests and replies (157_x) are DarkBossControl's.
/// </summary>
public class DarkBossBattleControl : BaseControl<DarkBossBattleControl>
{
}
