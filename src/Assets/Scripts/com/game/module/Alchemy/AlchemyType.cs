namespace Assets.Scripts.com.game.module.Alchemy
{
    /// <summary>
    /// The tabs of the alchemy view. The value indexes AlchemyView's toggles, whose loop starts at
    /// 1, so Synthesis is the last one.
    /// </summary>
    public enum AlchemyType
    {
        Strengthen = 1,
        Refine,
        Decompose,
        Forge,
        Polish,
        AttachMagic,
        Synthesis
    }
}
