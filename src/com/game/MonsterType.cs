namespace com.game
{
    /// <summary>
    /// Monster kinds of the monster table (SysMonsterVo.type) the fight code tells apart.
    /// </summary>
    public class MonsterType
    {
        public const int TYPE_NORMAL = 1;
        /// <summary>
        /// Gathered, not fought.
        /// </summary>
        public const int TYPE_COLLECTION = 5;
        /// <summary>
        /// Gathered for a task.
        /// </summary>
        public const int TYPE_COLLECTION_TASK = 6;
        /// <summary>
        /// A trap that looks like a monster; it has no hit reaction.
        /// </summary>
        public const int Trap = 7;
    }
}
