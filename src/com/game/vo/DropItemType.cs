namespace com.game.vo
{
    /// <summary>
    /// What a drop on the ground is: goods to pick up, or a skill ball used at once.
    /// </summary>
    public enum DropItemType
    {
        Goods = 1,
        Skill = 2,
    }
}
