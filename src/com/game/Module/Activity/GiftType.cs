namespace Com.Game.Module.Activity
{
    /// <summary>
    /// The type of a pay activity (PPayActivityInfo.type): a recharge total reward (the type
    /// MallControl keeps from 29_14) or a spending total reward.
    /// </summary>
    public enum GiftType
    {
        PAY = 1,
        CONSUME = 2,
    }
}
