namespace Com.Game.Module.Copy
{
    /// <summary>
    /// These are const values, so callers compile them in and must be rebuilt when a value changes.
    /// </summary>
    public class CopyConstVo
    {
        /// <summary>
        /// 世界地图覆盖小点图标
        /// </summary>
        public const int WORLD_POINT_NAME_COVER_ICON = 0;

        /// <summary>
        /// 领取奖励需要的星星数
        /// </summary>
        public const int GET_REWARD_NEED_STAR_NUM = 3;

    }


}
