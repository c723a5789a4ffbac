namespace com.game.module.main
{
    /// <summary>
    /// Kind of a queued announcement: a system notice, or a rumour (player news); each has its
    /// own queue in NoticeMode, notices shown first.
    /// </summary>
    public enum NoticeType
    {
        Notice,
        Rumor
    }
}
