namespace Assets.Scripts.com.game.module.Flower
{
    /// <summary>
    /// The kinds of flower that can be sent, the key of the flower config (SysFlower.unikey).
    /// </summary>
    public enum FlowerType
    {
        one = 1,
        two = 2,
        three = 3,
        four = 4
    }
}
