namespace com.game.manager
{
    /// <summary>
    /// The feature-unlock checks under the manager namespace, as the guide's jump table and the main screen's unlock table call them.
    /// They are the same checks and the same cached state as the global OpenLevelLimitManager.
    /// </summary>
    public static class OpenLevelLimitManager
    {
        /// <summary>
        /// True when feature id is open; when it is not and isShowTips, the reason is shown.
        /// </summary>
        public static bool CheckOpenState(int id, bool isShowTips = false)
        {
            return global::OpenLevelLimitManager.CheckOpenState(id, isShowTips);
        }

        /// <summary>
        /// The level feature id opens at, 0 for an unknown id.
        /// </summary>
        public static int GetOpenLevel(int id)
        {
            return global::OpenLevelLimitManager.GetOpenLevel(id);
        }

        /// <summary>
        /// True when the player has level and has done task (0 for none); when not and
        /// isShowTips, the reason is shown.
        /// </summary>
        public static bool CheckOpenStateByCondition(int level, uint task, bool isShowTips = false)
        {
            return global::OpenLevelLimitManager.CheckOpenStateByCondition(level, task, isShowTips);
        }
    }
}
