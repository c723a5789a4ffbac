using UnityEngine;

namespace Assets.Scripts.com.game.module.Flower
{
    /// <summary>
    /// A row of the personal flower history; rows are cloned from templateGo, the inactive "0"
    /// child of the history grid that FlowerView binds on Init.
    /// </summary>
    internal class FlowerLogItem
    {
        public static GameObject templateGo;
    }
}
