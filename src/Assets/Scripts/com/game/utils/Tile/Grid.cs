/*
 * Holds one map's walkable tile nodes, a run-time blocking overlay, and the jump and fly link
 * tables, and answers lookups for Astar. The constructor creates a Node only for tiles whose flag
 * byte passes the walkable test. getNode returns null for tiles that are out of bounds, blocked
 * through setApplicationCheck, or without a node, so null means the tile cannot be entered. Link
 * tables are keyed by (x << 16) + y.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Assets.Scripts.com.game.utils.Tile
{
	public class Grid
	{


		public static double STRAIGHT_COST = 1;

		public static double DIAG_COST = Math.Sqrt(2);


		private Node startNode;

		private Node endNode;

        public int tileRow;

        public int tileCol;


		private int type;

		protected Node[,] nodes;
		//存放游戏创建的边界地图 
		protected bool[,] applicationCheck;


		private Dictionary<uint, List<uint>> jumpTiles;
		private Dictionary<uint, Dictionary<uint,MapJumpVo>> flyNodes;
		public Grid(MapDataVo vo)
		{
			this.jumpTiles = vo.jumpTiles;
            tileRow = vo.tileRow;
            tileCol = vo.tileCol;
            flyNodes = vo.jumpNodes;
            nodes = new Node[tileCol, tileRow];
			applicationCheck = new bool[tileCol, tileRow];
			byte tileFlag = 0;
            for (int i = 0; i < vo.tileCol; i++)
            {
                for (int j = 0; j < vo.tileRow; j++)
				{
					tileFlag = vo.tiles[i, j];
					// Needs bit 0x01 set and bit 0x10 clear: 0x01 gives a node, while 0x11 or 0x00
					// give none.
					if ((tileFlag & 0x01)==0x01 && (tileFlag & 0x10)==0)
						nodes[i, j] = new Node(i, j);
				}
			}
		}


		public void ChangeGridNode(int x, int y, Node node)
		{
			nodes[x, y] = node;
		}

		public void setApplicationCheck(int x, int y, bool value)
		{
            if (x >= 0 && x < tileCol && y >= 0 && y < tileRow)
			{
				applicationCheck[x, y] = value;
			}
		}

		public Node getNode(int x, int y)
		{
            if (x >= 0 && x < tileCol && y >= 0 && y < tileRow)
			{
				if (applicationCheck[x, y])
				{
					return null;
				}
				return this.nodes[x, y];
			}
			return null;
		}

		public List<uint> GetNearJumpNode(int x, int y)
		{
			if (jumpTiles == null)
				return null;
			uint key = (uint)((x << 16) + y);
			if (jumpTiles.ContainsKey(key))
			{
				return jumpTiles[key];
			}
			return null;
		}
		/// <summary>
		/// Returns a new list of the inner dictionary's keys, the last-point keys of the jump
		/// routes starting at this tile.
		/// </summary>
		public List<uint> GetNearFlyNode(int x, int y)
		{
			if (flyNodes == null)
				return null;
			uint key = (uint)((x << 16) + y);
			if (flyNodes.ContainsKey(key))
			{
				var links = flyNodes[key];
				List<uint> list = new List<uint>();
				list.AddRange(links.Keys);
				return list;
			}
			return null;
		}
		public List<uint> GetFlyNode(int x, int y)
		{
			return null;
		}
	}
}
