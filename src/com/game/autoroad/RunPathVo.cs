using com.game.module.map;
using com.game.module.test;
using com.u3d.bases.display;

namespace com.game.autoroad
{
    /// <summary>
    /// Where an auto-road goes: map MapId, tile (X, Y) on it ((0, 0): the target's own place, or
    /// the map's born point), and the target (ResourceType "n" an NPC, "m"/"fm" a monster to
    /// kill, ResourceId its id). Cut: stop this many tiles before the point. IsTask: the road
    /// belongs to a task.
    /// </summary>
    public class RunPathVo
    {
        public const string RESOURCE_TYPE_NPC = "n";

        public uint MapId;
        public float X;
        public float Y;
        public string ResourceId;
        public string ResourceType;
        public int Cut;
        public bool IsTask;

        public RunPathVo(uint mapId, float x, float y, string resourceId = "", string resourceType = "", int cut = 1, bool isTask = false)
        {
            MapId = mapId;
            X = x;
            Y = y;
            ResourceId = resourceId;
            ResourceType = resourceType;
            Cut = cut;
            IsTask = isTask;
        }

        /// <summary>
        /// The target's display on the map the player is on: an NPC by id; null for other
        /// targets, on another map, or before it is created.
        /// </summary>
        public BaseDisplay GetDisplay()
        {
            if (MapId != Singleton<MapMode>.Instance.CurMapId || string.IsNullOrEmpty(ResourceId))
            {
                return null;
            }
            if (ResourceType == RESOURCE_TYPE_NPC)
            {
                return AppMap.Instance.GetNpc(ResourceId);
            }
            return null;
        }
    }
}
