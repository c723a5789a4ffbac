namespace Assets.Scripts.com.game.module.VIP
{
    /// <summary>
    /// The state of one VIP level's gift, as VIPModel.GetVipRewardState gives it: not reached
    /// yet, free to take, on sale, or sold out.
    /// </summary>
    public enum VIPRewardState
    {
        cannotGet,
        canGet,
        canBuy,
        cannotBuy
    }
}
