namespace com.game.module.VIP
{
    /// <summary>
    /// Where a chapter target's go button leads (SysChapterTargetVo.gotype[0]): Experience opens
    /// the experience entry gotype[1]; any other kind opens the get-way view of goods gotype[1].
    /// </summary>
    public enum GoGetType
    {
        Experience = 1,
    }
}
