using System.Collections.Generic;
using Assets.Scripts.com.game.utils.Tile;
using UnityEngine;
using Xunit;

namespace Game.Tests.Map
{
    // The path-finder AutoRoad walks by (Astar.FindPath): each point carries its move type in z,
    // which ActionDisplay.MoveStep plays (0 walk, 1 or 2 jump, 3 fly).
    public class AstarTests
    {
        /// <summary>
        /// Tiles 5 x 3, walkable: (0,0), (2,0), (3,0) and (2,1) down to (2,2), (3,2), (4,2); the
        /// start (0,0) flies to (2,0) and to (3,0). (3,0) is nearer the end and is taken first,
        /// seeing (2,0) as a neighbour at no lower cost: the path still flies to (2,0).
        /// </summary>
        [Fact]
        public void AFlyTargetSeenAgainAsANeighbourKeepsItsFly()
        {
            MapDataVo vo = new MapDataVo();
            vo.tileCol = 5;
            vo.tileRow = 3;
            vo.tiles = new byte[5, 3];
            vo.tiles[0, 0] = vo.tiles[2, 0] = vo.tiles[3, 0] = vo.tiles[2, 1] = 1;
            vo.tiles[2, 2] = vo.tiles[3, 2] = vo.tiles[4, 2] = 1;
            vo.jumpNodes = new Dictionary<uint, Dictionary<uint, MapJumpVo>>();
            vo.jumpNodes[0] = new Dictionary<uint, MapJumpVo> { { 2u << 16, null }, { 3u << 16, null } };
            Astar astar = new Astar();
            astar.Init(vo);

            List<Vector3> path = astar.FindPath(new Vector2(0, 0), new Vector2(4, 2), 0, false);
            Assert.Equal(new Vector3(2, 0, 3), path[1]);
        }
    }
}
