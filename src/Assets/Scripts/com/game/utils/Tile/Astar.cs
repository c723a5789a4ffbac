/*
 * Runs A* searches on a Grid and also snaps points to nearby walkable nodes. FindPath snaps both
 * ends, then repeatedly pops the lowest-score entry from a binary heap, closes it, and opens or
 * relaxes the neighbours that getArounds gathers from fly links, jump links and the eight
 * surrounding tiles. Each opened tile gets an id that indexes parallel lists of coordinates,
 * father, cost, score and move state, while nodeList maps its row and column to open and closed
 * flags and that id. getPath follows fathers back from the end and can shorten the result with
 * pathCheck line tests. Every FindPath call clears the search state first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.utils.Tile
{
	public class Astar
	{


		/// <summary>
		/// Set by Init; every node lookup goes through it, so Init must run before FindPath or any
		/// lookup helper.
		/// </summary>
		public Grid grid;

		private Node endNode;

		private Node startNode;
		/// <summary>
		/// How many trailing same-row points CalcRealCutLen may drop from an optimised path; set on
		/// each FindPath call.
		/// </summary>
		private int cut;

		/// <summary>
		/// Binary min-heap of open ids ordered by scoreList, using 1-based positions: position k
		/// sits at openList[k-1] and its children at 2k and 2k+1.
		/// </summary>
		private List<int> openList;
		/// <summary>
		/// Number of heap entries; openNode and closeNode keep it equal to openList.Count.
		/// </summary>
		private int openCount;


		/// <summary>
		/// Last id issued by openNode; starting at -1 makes the start node id 0, which is also the
		/// father FindPath gives it.
		/// </summary>
		private int openId = -1;
		/// <summary>
		/// Row, then column, then a flag map keyed by NODE_OPEN, NODE_ID and NODE_CLOSE.
		/// </summary>
		private Dictionary<int, Dictionary<int, Dictionary<int, int>>> nodeList;

		/// <summary>
		/// xList, yList, fatherList, costList, scoreList and stateList are parallel lists indexed
		/// by open id, all appended together in openNode.
		/// </summary>
		private List<int> xList;
		private List<int> yList;
		private List<int> fatherList;
		private List<int> costList;
		private List<int> scoreList;
		private List<byte> stateList;
		private int NODE_OPEN = 0;
		private int NODE_ID = 1;
		private int NODE_CLOSE = 2;
		/// <summary>
		/// Integer step costs: 10 for straight and 14 for about ten times √2, so scores stay
		/// integral.
		/// </summary>
		private int COST_STRAIGHT = 10;
		private int COST_DIAGONAL = 14;

		public Astar()
		{
			this.nodeList = new Dictionary<int, Dictionary<int, Dictionary<int, int>>>();
			this.xList = new List<int>();
			this.yList = new List<int>();
			this.fatherList = new List<int>();
			this.costList = new List<int>();
			this.scoreList = new List<int>();
			this.stateList = new List<byte>();
			this.openList = new List<int>();
		}

		/// <summary>
		/// Clears any previous search and replaces the grid with one built from vo.
		/// </summary>
		public void Init(MapDataVo vo)
		{
			this.reset();
			this.grid = new Grid(vo);
		}


		/// <summary>
		/// Returns null when either end cannot be snapped or the heap empties before reaching the
		/// end. Otherwise each point carries its tile's move state in z: 0 for walk, 1 or 2 for
		/// jump, 3 for fly, as getArounds sets it.
		/// </summary>
		public List<Vector3> FindPath(Vector2 start, Vector2 end,int cut = 2,bool pathOptimize = true)
		{
			this.reset();
			// Snaps each end to the nearest node at most 3 tiles away along y.
			this.startNode = this.checkUpOrDownNode(start, 3);
			this.endNode = this.checkUpOrDownNode(end, 3);
			this.cut = cut;
			if (this.startNode==null || this.endNode == null)
			{
				return null;
			}
			this.openNode(this.startNode.y, this.startNode.x, 0, 0, 0);
			// The start point's z is set to 0 so it reads as plain walking.
			this.startNode.State = (byte)this.NODE_OPEN;

			int index;
			int column;
			int row;
			List<Node> arounds;
			int endX = this.endNode.x;
			int endY = this.endNode.y;
			int cost;
			int score;
			int nodeId;
			while (this.openCount > 0)
			{
				index = this.openList[0];
				column = this.xList[index];
				row = this.yList[index];
				// closeNode pops the heap root, so the root's tile is read first; closing it
				// before the end test also stops getArounds from offering it again.
				this.closeNode(row, column);
				if (column == endX && row == endY)
				{
					return this.getPath(startNode.x, startNode.y, index, pathOptimize);
				}

				arounds = this.getArounds(column, row);
				foreach (var around in arounds)
				{
					// Moves that share a row or column with the current tile cost 10, including
					// fly and jump links, and all others cost 14. From cost 30 at (2,3), a step to
					// (3,4) costs 44.
					cost = this.costList[index] + (around.x == column || around.y == row ? COST_STRAIGHT : COST_DIAGONAL);
					// Adds the Manhattan distance times 10: with the end at (6,4), (3,4) scores 44
					// + 30 = 74.
					score = cost + (Math.Abs(endX - around.x) + Math.Abs(endY - around.y)) * COST_STRAIGHT;
					// getArounds skips closed tiles, so only open or new tiles arrive here; an
					// open tile is updated only when the new cost is lower.
					if (this.isOpen(around.y, around.x))
					{
						nodeId = this.nodeList[around.y][around.x][NODE_ID];
						if (cost < this.costList[nodeId])
						{
							this.costList[nodeId] = cost;
							this.scoreList[nodeId] = score;
							this.fatherList[nodeId] = index;
							this.stateList[nodeId] = around.State;
							// The score only dropped, so the entry is sifted up from its current
							// heap position.
							this.aheadNode(this.getIndex(nodeId));
						}
						else
						{
							// The father stays, so the move type it came with replaces the one getArounds wrote.
							around.State = this.stateList[nodeId];
						}
					}
					else
					{
						this.openNode(around.y, around.x, score, cost, index);
					}
				}

			}
			return null;
		}
		/// <summary>
		/// Walking back from the last point, drops up to cut earlier points while each has the same
		/// y as the one after it and an x within 1. With six points ending (4,5),(5,5),(6,5) and
		/// cut 2, the result is 4, so the kept path ends at (4,5). When cut is 0 or the path has
		/// cut+1 points or fewer, every point is kept.
		/// </summary>
		private int CalcRealCutLen(List<Vector3> tempArr,int cut)
		{
			int length = tempArr.Count;
			if (cut>0 && length>cut+1)
			{
				Vector3 current = tempArr[length - 1];
				int deleteSpace = 0;
				for (int i=0;i<cut;i++)
				{
					Vector3 temp = tempArr[length - 2-i];
					if (Math.Abs(temp.x-current.x)>1 || temp.y != current.y)
					{
						break;
					}
					current = temp;
					deleteSpace++;
				}
				length -= deleteSpace;
			}
			return length;
		}
		/// <summary>
		/// Follows fatherList from currId back to the start tile, inserting at the front, so
		/// tempArr runs from start to end. The start's father is itself, so the loop stops on
		/// coordinates.
		/// </summary>
		private List<Vector3> getPath(int startX, int startY, int currId, bool pathOptimize)
		{
			List<Vector3> tempArr = new List<Vector3>();
			int tempX = xList[currId];
			int tempY = yList[currId];
			tempArr.Add((grid.getNode(tempX, tempY)).pt);
			while (tempX != startX || tempY != startY)
			{
				currId = this.fatherList[currId];
				tempX = this.xList[currId];
				tempY = this.yList[currId];
				tempArr.Insert(0, (grid.getNode(tempX, tempY)).pt);
			}

            if (pathOptimize)
			{
				List<Vector3> path = new List<Vector3>();
				path.Add(this.startNode.pt);
				int ptX = this.startNode.x;
				int ptY = this.startNode.y;
				int currX = 0;
				int currY = 0;
				// The tail is trimmed first, so an optimised path can stop up to cut tiles short
				// of the end, along its row.
				int length = CalcRealCutLen(tempArr, cut);
				bool isAddEndNode = false;

				//优化路径
				for (int i = length - 1; i > currX; i--)
				{
					// From the current anchor, keeps the farthest remaining point that pathCheck
					// can reach in a straight line. The point right after the anchor is always
					// accepted, so each pass advances. Setting i to length makes the next scan
					// start again from the last kept point.
					if (this.pathCheck(ptX, ptY, (int)tempArr[i].x, (int)tempArr[i].y) || i == currX + 1)
					{
						path.Add(tempArr[i]);
						if (i == length - 1)
						{
							isAddEndNode = true;
							break;
						}
						ptX = (int)tempArr[i].x;
						ptY = (int)tempArr[i].y;
						currX = i;
						i = length;
					}
				}
				// Reached when the loop never added the last kept point, as for a one-point path
				// where start equals end. The result is then the start point followed by the end
				// point.
				if (!isAddEndNode)
				{
					path.Add(this.endNode.pt);
				}
				return path;
			}
			else
			{
				return tempArr;
			}

		}

		/// <summary>
		/// Checks a straight move along one tile row. Different rows give false and the same tile
		/// gives true. Otherwise every tile after the first, up to and including the target, must
		/// pass MapParser's isCanMoveByTile; going from 2 to 5 checks x 3, 4 and 5.
		/// </summary>
		public bool checkCanGo(float x1, float y1, float x2, float y2)
		{
			int from = TileConstant.ToTile(x1);
			int from2 = TileConstant.ToTile(y1);
			int to = TileConstant.ToTile(x2);
			int to2 = TileConstant.ToTile(y2);
			//遍历一行之内的障碍
			if (from2 != to2)
			{
				return false;
			}
			int defX = to - from;
			if (defX == 0)
			{
				return true;
			}
			int autoX = defX / Mathf.Abs(defX);
			while (from != to)
			{
				from += autoX;
				if (!global::com.game.MapParser.Instance.isCanMoveByTile(from, from2))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Maps tiles to world units at 0.2 each plus 0.1 for the centre, then samples the line
		/// every 0.1 units (half a tile) until the distance passes its length. Any sample on a null
		/// tile gives false; equal endpoints give true at once.
		/// </summary>
		public bool pathCheck(float fx1, float fy1, float fx2, float fy2)
		{
            float len = 0.2f;//寻路精度
			float dx = len / 2f;
			float x1 = (fx1 * len + dx);
			float y1 = (fy1 * len + dx);
			float x2 = (fx2 * len + dx);
			float y2 = (fy2 * len + dx);
			float xSpace = (x2 - x1);
			float ySpace = (y2 - y1);
			float max = (float)Math.Sqrt((y2 - y1) * (y2 - y1) + (x2 - x1) * (x2 - x1));
			float yy = dx;
			float p = 0;
			for (; ; )
			{
				p += yy;
				if (p > max)
				{
					return true;
				}
				float rate = p / max;
				float dy = rate * ySpace + y1;
				float dx2 = rate * xSpace + x1;
				if (xSpace > 0 && dx2 > x2 || xSpace < 0 && dx2 < x2)
				{
					dx2 = x2;
				}
				if (ySpace > 0 && dy > y2 || ySpace < 0 && dy < y2)
				{
					dy = y2;
				}
				// Each sample is converted back to a tile index by dividing by the tile size.
				Node node = this.grid.getNode((int)(dx2 / len), (int)(dy / len));
				if (node == null)
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Linear search for an id's 1-based heap position.
		/// </summary>
		private int getIndex(int checkingId)
		{
			return this.openList.IndexOf(checkingId) + 1;
		}

		/// <summary>
		/// With value false the tile becomes blocked and getNode returns null for it, though its
		/// Node remains; out-of-range tiles are ignored.
		/// </summary>
		public void setTileWalkable(int x, int y, bool value)
		{
			this.grid.setApplicationCheck(x, y, !value);
		}

		/// <summary>
		/// True only for an in-range, unblocked tile that has a node.
		/// </summary>
		public bool getTileWalkable(int x, int y)
		{
			return (this.grid.getNode(x, y) != null);
		}
		/// <summary>
		/// FindPath passes (x, y), so here row holds x and column holds y, and getNode(new_row,
		/// new_column) means getNode(x, y). Each returned node gets its move state written on the
		/// shared grid Node: 3 for fly links, 1 or 2 for jump links, 0 for grid neighbours.
		/// </summary>
		private List<Node> getArounds(int row, int column)
		{
			List<Node> arounds = new List<Node>();
			int new_column;
			int new_row;
			Node node;
			bool isAddLeft;
			bool isAddRight;
			bool isAddUp;
			bool isAddDown;
			List<uint>  links = grid.GetNearFlyNode(row, column);
			if (links != null)
			{
				foreach (var link in links)
				{
					// Link keys pack x in the high 16 bits and y in the low 16, as Grid builds
					// them.
					int x = (int)(link >> 16);
					int y = (int)(link & 0xffff);
					node = this.grid.getNode(x, y);
					if (node != null && !this.isClosed(y, x))
					{
						arounds.Add(node);
						node.State = 3;
					}
				}
			}

			List<uint> links1 = grid.GetNearJumpNode(row, column);
			if (links1 != null)
			{
				foreach (var link in links1)
				{
					int x = (int)(link >> 16);
					int y = (int)(link & 0xffff);
					node = this.grid.getNode(x, y);
					if (node != null && !this.isClosed(y, x))
					{
						arounds.Add(node);
						// 2 when the jump lands at a larger y than the current tile, otherwise 1:
						// from y 5, a link to y 8 gives 2.
						node.State = (byte)(y>column?2:1);
					}
				}
			}


			new_column = column + 1;
			new_row = row;
			node = this.grid.getNode(new_row, new_column);
			// These flags record only whether the tile has a node, closed or not. A diagonal is
			// offered only when at least one of the two straight tiles beside it has one.
			isAddRight = node != null;
			if (isAddRight && !this.isClosed(new_column, new_row))
			{
				arounds.Add(node);
				node.State = 0;
			}
			new_column = column - 1;
			new_row = row;
			node = this.grid.getNode(new_row, new_column);
			isAddLeft = node != null;
			if (isAddLeft && !this.isClosed(new_column, new_row))
			{
				arounds.Add(node);
				node.State = 0;
			}
			new_column = column;
			new_row = row + 1;
			node = this.grid.getNode(new_row, new_column);
			isAddDown = node != null;
			if (isAddDown && !this.isClosed(new_column, new_row))
			{
				arounds.Add(node);
				node.State = 0;
			}
			new_column = column;
			new_row = row - 1;
			node = this.grid.getNode(new_row, new_column);
			isAddUp = node != null;
			if (isAddUp && !this.isClosed(new_column, new_row))
			{
				arounds.Add(node);
				node.State = 0;
			}
			new_column = column + 1; new_row = row + 1;
			if (isAddRight || isAddDown)
			{
				if (!this.isClosed(new_column, new_row))
				{
					node = this.grid.getNode(new_row, new_column);
					if (node != null)
					{
						arounds.Add(node);
						node.State = 0;
					}
				}
			}
			new_column = column - 1;
			if (isAddLeft || isAddDown)
			{
				if (!this.isClosed(new_column, new_row))
				{
					node = this.grid.getNode(new_row, new_column);
					if (node != null)
					{
						arounds.Add(node);
						node.State = 0;
					}
				}
			}
			new_row = row - 1;
			if (isAddLeft || isAddUp)
			{
				if (!this.isClosed(new_column, new_row))
				{
					node = this.grid.getNode(new_row, new_column);
					if (node != null)
					{
						arounds.Add(node);
						node.State = 0;
					}
				}
			}
			new_column = column + 1;
			if (isAddRight || isAddUp)
			{
				if (!this.isClosed(new_column, new_row))
				{
					node = this.grid.getNode(new_row, new_column);
					if (node != null)
					{
						arounds.Add(node);
						node.State = 0;
					}
				}
			}

			return arounds;
		}

		/// <summary>
		/// A tile with no nodeList entry has never been opened, so it counts as neither closed nor
		/// open.
		/// </summary>
		private bool isClosed(int row, int column)
		{
			if (!this.nodeList.ContainsKey(row))
			{
				return false;
			}
			if (!nodeList[row].ContainsKey(column))
			{
				return false;
			}
			return nodeList[row][column].ContainsKey(NODE_CLOSE) && nodeList[row][column][NODE_CLOSE] == 1;
		}

		private bool isOpen(int row, int column)
		{
			if (!this.nodeList.ContainsKey(row))
			{
				return false;
			}
			if (!nodeList[row].ContainsKey(column))
			{
				return false;
			}
			return nodeList[row][column].ContainsKey(NODE_OPEN) && nodeList[row][column][NODE_OPEN] == 1;
		}

		private void reset()
		{
			this.openId = -1;
			this.openCount = 0;
			this.xList.Clear();
			this.yList.Clear();
			this.nodeList.Clear();
			this.fatherList.Clear();
			this.costList.Clear();
			this.scoreList.Clear();
			this.stateList.Clear();
			openList.Clear();
		}

		/// <summary>
		/// Marks the tile closed and pops the root: the last entry moves to the root and backNode
		/// sifts it down. The tile must already be in nodeList.
		/// </summary>
		private void closeNode(int row, int column)
		{
			this.openCount--;
			this.nodeList[row][column][NODE_OPEN] = 0;
			this.nodeList[row][column][NODE_CLOSE] = 1;
			if (this.openCount <= 0)
			{
				this.openCount = 0;
				this.openList.Clear();
            }
            else
            {
                this.openList[0] = this.openList[(this.openList.Count - 1)];
                this.openList.RemoveAt(this.openList.Count - 1);
                this.backNode();
            }
		}

		/// <summary>
		/// Swaps the root entry with its smaller-scored child while that child scores strictly
		/// lower.
		/// </summary>
		private void backNode()
		{
			int father = 1;
			int child;
			while (true)
			{
				int parent = father;
				child = parent << 1;
				if (child <= this.openCount)
				{
					if (this.getScore(father) > this.getScore(child))
					{
						father = child;
					}
					child++;
					if (child <= this.openCount && this.getScore(father) > this.getScore(child))
					{
						father = child;
					}
				}
				if (parent == father)
				{
					break;
				}
				int temp = openList[(parent - 1)];
				openList[(parent - 1)] = openList[(father - 1)];
				openList[(father - 1)] = temp;
			}
		}

		/// <summary>
		/// Issues the next id, appends to every parallel list, marks the tile open and sifts it up
		/// from the new last position. The stored state is what getArounds just wrote on the grid
		/// Node.
		/// </summary>
		private void openNode(int row, int column, int score, int cost, int fatherNode)
		{
			this.openId++;
			this.openCount++;
			this.openList.Add(this.openId);
			this.xList.Add(column);
			this.yList.Add(row);
			if (!this.nodeList.ContainsKey(row))
			{
				this.nodeList.Add(row, new Dictionary<int, Dictionary<int, int>>());
			}
			this.nodeList[row][column] = new Dictionary<int, int>();
			this.nodeList[row][column][NODE_OPEN] = 1;
			this.nodeList[row][column][NODE_ID] = this.openId;
			this.fatherList.Add(fatherNode);
			this.stateList.Add(this.grid.getNode(column, row).State);
			this.scoreList.Add(score);
			this.costList.Add(cost);
			this.aheadNode(openCount);
		}

		/// <summary>
		/// Swaps while the entry scores strictly below its parent. With scores 20, 30, 40 at
		/// positions 1 to 3, a new 10 at position 4 swaps with 2, then with the root.
		/// </summary>
		private void aheadNode(int index)
		{
			int father;
			int temp;
			int score = this.getScore(index);
			while (index > 1)
			{
				father = (index >> 1);
				if (score < this.getScore(father))
				{
					temp = this.openList[(index - 1)];
					this.openList[(index - 1)] = this.openList[(father - 1)];
					this.openList[(father - 1)] = temp;
					index = father;
				}
				else
				{
					break;
				}
			}
		}

		private int getScore(int index)
		{
			return this.scoreList[this.openList[(index - 1)]];
		}

		/// <summary>
		/// Tries the square rings of radius 1, 2 and 3 and picks a random node from the first
		/// non-empty one; null if all three are empty.
		/// </summary>
		public Node getArround(int x, int y)
		{
			Vector2 pt = new Vector2(x, y);
			for (int i = 1; i <= 3; i++)
			{
				List<Node> nodeList = this.getOutLine(pt, i);
				if (nodeList.Count > 0)
				{
					int index = UnityEngine.Random.Range(0, nodeList.Count - 1);
					return nodeList[index];
				}
			}
			return null;

		}

		/// <summary>
		/// Tries the point's tile, then y-1, y+1, y-2, y+2 and so on, up to vertical tiles away;
		/// null if none has a node.
		/// </summary>
		public Node checkUpOrDownNode(Vector2 endPt, int vertical = int.MaxValue)
		{
			Node node = grid.getNode((int)endPt.x, (int)endPt.y);
			if (node != null)
			{
				return node;
			}
			for (int i = 1; i <= vertical; i++)
			{
				node = grid.getNode((int)endPt.x, (int)endPt.y - i);
				if (node != null)
				{
					return node;
				}
				node = grid.getNode((int)endPt.x, (int)endPt.y + i);
				if (node != null)
				{
					return node;
				}
			}
			return null;
		}
		/// <summary>
		/// 检测坐标点的垂直向或水平向最近的节点，
		/// </summary>
		/// <param name="endPt"></param>
		/// <param name="cycle"></param>
		/// <returns></returns>
		public Node checkNode(Vector2 endPt, int cycle = int.MaxValue)
		{
			Node node = grid.getNode((int)endPt.x, (int)endPt.y);
			if (node != null)
			{
				return node;
			}

			// Widens the ring one tile at a time and returns the first node getOutLine lists, the
			// one with the smallest x and then smallest y on that ring.
			for (int i = 1; i <= cycle; i++)
			{
				List<Node> nodeList = getOutLine(endPt, i);
				if (nodeList.Count > 0)
				{
					return nodeList[0];
				}
			}
			return null;
		}

		/// <summary>
		/// Scans x, then y, over the square of radius cycle and keeps only nodes on its border. For
		/// pt (5,5) and cycle 1 it checks 4 to 6 on both axes and keeps all but (5,5).
		/// </summary>
		private List<Node> getOutLine(Vector2 pt, int cycle = 1)
		{
			List<Node> nodeList = new List<Node>();
			for (int i = (int)(pt.x - cycle); i <= pt.x + cycle; ++i)
			{
				for (int j = (int)(pt.y - cycle); j <= pt.y + cycle; ++j)
				{
					Node node = grid.getNode(i, j);
					if (node != null)
					{
						int x1 = Math.Abs((int)(node.x - pt.x));
						int y1 = Math.Abs((int)(node.y - pt.y));
						if (x1 == cycle || y1 == cycle)
						{
							nodeList.Add(node);
						}
					}
				}
			}
			return nodeList;
		}
	}



}
