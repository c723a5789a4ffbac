namespace Assets.Scripts.com.game.vo
{
    /// <summary>
    /// The kind of a warning effect, the sixth number of its config (WarnEffectVo.GetEffectVo);
    /// 1 is the kind a config without that number gets.
    /// </summary>
    public enum WarnType
    {
        Default = 1
    }
}
