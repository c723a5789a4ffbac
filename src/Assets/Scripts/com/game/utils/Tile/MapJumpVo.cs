/*
 * A jump route stored as flat (x, y, byte) triples. FirstKey and LastKey pack the first and last
 * points as (x << 16) + y, so nodes [3,7,0,9,2,1] give 196615 and 589826.
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts.com.game.utils.Tile
{
    public class MapJumpVo
    {
        public List<int> nodes = new List<int>();

        public UInt32 FirstKey
        {
            get
            {
                return (UInt32)(nodes[0] << 16) + (UInt32)nodes[1];
            }
        }
        public UInt32 LastKey
        {
            get
            {
                int count = nodes.Count;
                return (UInt32)(nodes[count - 3]<< 16) + (UInt32)nodes[count - 2];
            }
        }
    }
}
