namespace Assets.Scripts.com.game.module.Trump
{
    /// <summary>
    /// Model types of a shown reward (SysVipGiftVo.model_type): 5 a pet, 6 a guarding beast, as the
    /// chapter view creates their displays.
    /// </summary>
    public enum GoodsType
    {
        PET = 5,
        GuardingBeast = 6,
    }
}
