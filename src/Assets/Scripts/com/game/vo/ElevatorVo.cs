/*
 * Holds an elevator's start and end positions and its movement speed.
 */
using com.u3d.bases.display.vo;
using UnityEngine;

namespace Assets.Scripts.com.game.vo
{
	public class ElevatorVo : DisplayVo
	{
		public Vector3 startPos;

		public Vector3 endPos;

		public float speed;
	}
}
