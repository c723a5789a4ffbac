/*
 * Names Unity sorting layers as strings. Each string must match the name of a layer set up in the
 * project exactly, including case, to refer to it.
 */
using UnityEngine;

namespace com.game.consts
{
    public class SortingLayerType
    {
        public const string BACKGROUND_LAYER = "Background";

        public const string ROAD_BACKGROUND_LAYER = "RoadBackground";

        public const string ROAD_GROUND = "Roadground";

        public const string ROAD_FOR_ROUND_LAYER = "RoadgroundUp";

        public const string FOREGROUND = "Foreground";

        public const string Default = "Default";

       
    }
}
