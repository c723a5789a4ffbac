/*
 * MoveVo holds one move target and decides when a mover has reached it, using the move kinds
 * listed in MoveConst. SetParam records which side of the target the start point lies on for each
 * axis, and stops tracking an axis whose start and target differ by less than 0.02.
 */
using PCustomDataType;
using UnityEngine;
using Assets.Scripts.com.game.utils;
namespace Assets.Scripts.com.u3d.bases.display
{
	public class MoveConst
	{
		public const byte RUN = 0;

		public const byte JUMP_DOWN = 1;

		public const byte JUMP_UP = 2;

		public const byte FLY = 3;

		public const byte DOUBLE_JUMP = 100;
	}

	public class MoveVo
	{
		public float x;

		public float y;

		public float lastX;

		public float lastY;

		private int signX;
		private int signY;

		public byte moveType;

		private bool ingnoreX;
		private bool ingnoreY;
		public void SetParam(float x, float y, float lastX, float lastY, byte moveType)
		{
			this.x = x;
			this.y = y;
			this.moveType = moveType;
			SetLastPos(lastX, lastY);

			ingnoreX = ingnoreY = false;
			// If both axes are ignored, IsReached returns true at once.
			if (System.Math.Abs(lastX - x) < 0.02f)
			{
				ingnoreX = true;
			}
			if (System.Math.Abs(lastY - y) < 0.02f)
			{
				ingnoreY = true;
			}
		}

		private void SetLastPos(float x, float y)
		{
			lastX = x;
			lastY = y;
			signX = GetSign(lastX, this.x);
			signY = GetSign(lastY, this.y);
		}

		private int GetSign(float a, float b)
		{
			// Equal values give -1, the same as a smaller a.
			return a - b > 0 ? 1 : -1;
		}

		public bool IsReached(Vector3 pos)
		{
			if (ingnoreX && ingnoreY)
			{
				return true;
			}
			// Crossing to the other side of the target counts as arrival. Example: start x 0 and
			// target 5 give signX -1; then pos.x 5.1 gives 1, so the overshoot is reported as
			// reached.
			if (!ingnoreX && GetSign(pos.x, x) != signX)
			{
				return true;
			}
			if (!ingnoreY && GetSign(pos.y, y) != signY)
			{
				return true;
			}
			return VectorUtils.Distance(pos.x, pos.y, x, y) <= 0.01f;
		}
	}
}
