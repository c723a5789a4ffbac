using com.game.data;
using com.game.manager;
using com.game.module.Task;
using com.game.module.test;
using com.game.utils;
using com.game.vo;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// Whether a stage is open to the player: its pre-task, level and previous stages.
    /// </summary>
    public partial class CopyPointMode
    {
        public bool takePreTask(uint mapId)
        {
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(mapId);
            return mapVo == null || mapVo.pre_taskid == 0 || Singleton<TaskModel>.Instance.IsDoneTask((uint)mapVo.pre_taskid);
        }

        public bool lvEnough(uint mapId)
        {
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(mapId);
            return mapVo == null || MeVo.instance.Level >= mapVo.lvl;
        }

        /// <summary>
        /// Cleared, or its task, level and previous stages allow it.
        /// </summary>
        public bool IsOpendCopy(uint mapId)
        {
            if (GetStarNum(mapId) > 0)
            {
                return true;
            }
            if (!takePreTask(mapId) || !lvEnough(mapId))
            {
                return false;
            }
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(mapId);
            if (mapVo != null)
            {
                foreach (string pre in StringUtils.GetValueListFromString(mapVo.pre_mapid, ','))
                {
                    if (!string.IsNullOrEmpty(pre) && GetStarNum(uint.Parse(pre)) <= 0)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
