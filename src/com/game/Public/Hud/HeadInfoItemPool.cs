using System.Collections.Generic;
using UnityEngine;

namespace com.game.Public.Hud
{
    /// <summary>
    /// The floating texts not in use; GetInfoItem hands one out (a new one when none is free) and
    /// an item whose time is up comes back through Recycle.
    /// </summary>
    public class HeadInfoItemPool
    {
        public static HeadInfoItemPool Instance = new HeadInfoItemPool();

        private readonly Stack<HeadInfoItem> free = new Stack<HeadInfoItem>();

        public HeadInfoItem GetInfoItem()
        {
            while (free.Count > 0)
            {
                HeadInfoItem item = free.Pop();
                if (item != null)
                {
                    return item;
                }
            }
            GameObject go = new GameObject("HeadInfoItem");
            return go.AddComponent<HeadInfoItem>();
        }

        public void Recycle(HeadInfoItem item)
        {
            if (!free.Contains(item))
            {
                free.Push(item);
            }
        }
    }
}
