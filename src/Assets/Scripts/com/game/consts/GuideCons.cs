namespace Assets.Scripts.com.game.consts
{
    /// <summary>
    /// 指引常量: ids of the guide / function-open id space that are not functions of their own.
    /// </summary>
    public class GuideCons
    {
        /// <summary>
        /// Task types sit at TASK_IDTYPE + type in the id space (the open level of task type 3 is
        /// kept under 10003, TaskModel.GetTaskTypeOpenLv).
        /// </summary>
        public const int TASK_IDTYPE = 10000;

        /// <summary>
        /// The UI guide that opens the tower view from inside the tower map (402 opens
        /// BabelTowerView in UIGuideConst).
        /// </summary>
        public const int OPEN_TRIALTOWER = 402;
    }
}
