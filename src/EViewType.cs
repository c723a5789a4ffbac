/// <summary>
/// Panel ids of the new-server celebration screen and its sub-panels (the UI_NEWSERVER_* ids of
/// UIGuideConst). A SysFestival row's guide_id names its sub-panel by one of these.
/// </summary>
public enum EViewType : uint
{
    /// <summary>
    /// Not a panel: opening the celebration screen with it selects the first listed entry.
    /// </summary>
    Fangchenmi = 0,
    NewServerCelebrationView = 483,
    NewServerCelebrationView_PayAward = 486,
    NewServerCelebrationView_Wedding = 487,
    NewServerCelebrationView_Blood = 488,
    NewServerCelebrationView_Turntable = 489
}
