/*
 * Stores a task id together with a monster id and a world position, all set once by the
 * constructor. The fields stay public and can still be changed later.
 */
using UnityEngine;

namespace com.game.module.Task
{
	/// <summary>
	/// 任务令等牌子对应的任务数据
	/// </summary>
    public class TaskMonsterVo
    {
        public uint TaskId;

        public uint monsterId;

        public Vector3 monsterPos;

        public TaskMonsterVo(uint TaskId, uint monsterId, Vector3 monsterPos)
        {
            this.TaskId = TaskId;
            this.monsterId = monsterId;
            this.monsterPos = monsterPos;
        }
    }
}
