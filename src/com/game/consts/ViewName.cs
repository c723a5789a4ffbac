namespace com.game.consts
{
    /// <summary>
    /// Panel (function) ids of the new-server views, the ids UIGuideConst opens them by
    /// (UI_NEWSERVER_GIFT, UI_NEWSERVER_WEDDING, UI_NEWSERVER_TURNTABLE).
    /// </summary>
    public enum ViewName
    {
        CelebrationForWedding = 487,
        TurntableViewEnum = 489,
        NewServerLimitGiftView = 501
    }
}
