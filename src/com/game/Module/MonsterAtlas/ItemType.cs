namespace Com.Game.Module.MonsterAtlas
{
    /// <summary>
    /// Monster atlas types (SysBossManual.type), one tab each; tab index i is type (i + 1) * 100.
    /// </summary>
    public enum ItemType
    {
        ItemType_MoShou = 100,
        ItemType_MoShou_Lang = 200,
        ItemType_MoShou_XieZi = 300,
        ItemType_MoShou_ZhiZhu = 400,
        ItemType_MoShou_Long = 500,
    }
}
