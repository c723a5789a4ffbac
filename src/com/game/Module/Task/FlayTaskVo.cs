/*
 * Pairs a task with a map id and the values tx and ty, all set together by its constructor.
 */
namespace com.game.module.Task
{
    public struct FlayTaskVo
    {
        public TaskVo task;
        public uint mapId;
        public uint tx;
        public uint ty;

        public FlayTaskVo(TaskVo vo, uint mapId, uint tx, uint ty)
        {
            task = vo;
            this.mapId = mapId;
            this.tx = tx;
            this.ty = ty;
        }

        /// <summary>
        /// Drops only the task; mapId, tx and ty keep their values, and calling it on a copy of
        /// this struct leaves the original unchanged.
        /// </summary>
        public void Clear()
        {
            task = null;
        }
    }
}
