/*
 * A walkable tile at (x, y). pt holds (x, y, State), with State a byte kept in pt.z, so each path
 * point Astar returns carries its move state; the setter writes only on change.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.utils.Tile
{
	public class Node
	{
		public int x;
		public int y;

        public List<Node> links = new List<Node>();
        public Node parent;
        public Vector3 pt;
		public float f;
		public float g;
		public float h;
		public bool walkable = true;
		public int version = 1;

		public byte State
		{
			get { return (byte)pt.z; }
			set { if(pt.z != value) { pt.z = value; } }
		}
        public bool initLink = false;
        public Node( int x, int y)
        {
            this.x = x;
            this.y = y;
            pt = new Vector3(x, y, 0);
        }
	}
}
