/*
 * Data entry for TeamMode's destination lists, where superMap links a sub-map entry to its
 * activity entry.
 */
using UnityEngine;

namespace com.game.module.Team
{
    class TeampMap
    {
        public uint Id;
        public uint mapId;
        public int lvl;
        public string mapName;
        public TeampMap superMap;
        public GameObject obj;
        public bool isOpen;
        public bool is_match=false;
        public bool is_inter = false;
        public uint diff = 0;
        public bool ishasSubType = false;

        /// <summary>
        /// Shallow copy: the copy shares the same obj and superMap references as the original.
        /// </summary>
        public TeampMap Clone ()
        {
            return new TeampMap
            {
                Id = Id,
                ishasSubType = ishasSubType,
                diff =diff,
                isOpen=isOpen,
                is_inter = is_inter,
                is_match = is_match,
                lvl = lvl,
                mapId = mapId,
                mapName = mapName,
                obj = obj,
                superMap = superMap,
            };
        }

    }
}
