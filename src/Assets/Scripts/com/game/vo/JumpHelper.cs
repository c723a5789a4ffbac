/*
 * Moves a display along a jump parabola with a constant gravity of -25; UpdatePos advances it each
 * frame. One SetParams overload aims at a target point by solving for the flight time, and falls
 * back to SetTwiceParams when the point is above the reachable apex. The other overload starts a
 * free jump from given speeds. AddJump and JumpMore restart the arc in mid-air for a second jump.
 * State is held in the start point, the speeds, the elapsed time t and a target point whose z
 * holds the arrival time.
 */
using Assets.Scripts.com.game.utils;
using com.game;
using com.game.module.map;
using com.game.module.test;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using System;
using UnityEngine;

namespace Assets.Scripts.com.game.vo
{
	public class JumpHelper
	{
		public const int UP = 1, DOWN = 2, COMPLETE = 3;
		public JumpHelper(ActionDisplay display)
		{
			this.display = display;
		}

		public bool IsDoubleJump { get; set; }

		public bool IsReayState()
		{
			return this.t <= 0f;
		}

		public float GetTime()
		{
			return this.t;
		}

		/// <summary>
		/// Setting NONE (0) re-enables normal attacks; other states leave canNormalAttack as it is.
		/// </summary>
		public int ActState
		{
			get
			{
				return this.state;
			}
			set
			{
				this.state = value;
				if (this.state == 0)
				{
					this.canNormalAttack = true;
				}
			}
		}

		public bool CanCombJump { get; set; }

		public float GetVX()
		{
			return this.vx;
		}

		public void StopJump()
		{
			this.ActState = 0;
		}

		/// <summary>
		/// Handles a target above the apex. It takes the apex height, solves vy·t - 12.5t² =
		/// point.y - apex.y for a descent time, and spreads one horizontal speed over rise plus
		/// descent. It then queues a second jump through AddJump. With no real or positive root it
		/// snaps to the point and ends the jump.
		/// </summary>
		public void SetTwiceParams(Vector3 point, float vy)
		{
			Vector2 apex = default(Vector2);
			// Rise time is vy/25: vy 10 gives 0.4 s and an apex 10·0.4 - 12.5·0.16 = 2 above the
			// start.
			float riseTime = Math.Abs(vy / -25f);
			apex.y = this.display.Position.y + vy * riseTime + -25f * riseTime * riseTime / 2f;
			float dy = point.y - apex.y;
			float coefA = -12.5f;
			float coefB = vy;
			float coefC = -dy;
			float discriminant = coefB * coefB - 4f * coefA * coefC;
			if (discriminant < 0f)
			{
				this.display.SetPos(point.x, point.y);
				this.ActState = 0;
				return;
			}
			float fallTime = -(coefB + (float)Math.Sqrt((double)discriminant)) / (2f * coefA);
			if (fallTime <= 0f)
			{
				this.display.SetPos(point.x, point.y);
				this.ActState = 0;
				return;
			}
			point.z = riseTime + fallTime;
			float dx = point.x - this.display.Position.x;
			float vx = dx / (riseTime + fallTime);
			this.SetParams(this.display.Position, vy, vx, false);
			this.AddJump();
			this.point = point;
		}

		/// <summary>
		/// Solves start.y + vy·t - 12.5t² = point.y. With vy 10 the apex is 2 high, so a point 3
		/// higher gives a discriminant of 100 - 150 &lt; 0, and the two-stage path is used.
		/// </summary>
		public void SetParams(Vector3 point, float vy, bool isDoubleJump = false)
		{
			Vector3 position = this.display.Position;
			float dy = point.y - position.y;
			float coefA = -12.5f;
			float coefB = vy;
			float coefC = -dy;
			float discriminant = coefB * coefB - 4f * coefA * coefC;
			if (discriminant < 0f)
			{
				this.ActState = 0;
				this.SetTwiceParams(point, vy);
				return;
			}
			// A chained move may arrive while still rising. The earlier root (vy - √D)/25 is used
			// when the horizontal speed it needs is within MoveSpeed.
			if (isDoubleJump)
			{
				float risingTime = -(coefB - (float)Math.Sqrt((double)discriminant)) / (2f * coefA);
				if (risingTime > 0f)
				{
					float risingVx = (point.x - position.x) / risingTime;
					if (Math.Abs(risingVx) <= this.display.MoveSpeed)
					{
						point.z = risingTime;
						this.SetParams(position, vy, risingVx, isDoubleJump);
						this.point = point;
						return;
					}
				}
			}
			// Otherwise the later root is the arrival time: vy 10 to a level target gives
			// (10+10)/25 = 0.8 s.
			point.z = -(coefB + (float)Math.Sqrt((double)discriminant)) / (2f * coefA);
			if (point.z <= 0f)
			{
				this.display.SetPos(point.x, point.y);
				this.ActState = 0;
				return;
			}
			float dx = point.x - position.x;
			float vx = dx / point.z;
			this.SetParams(position, vy, vx, isDoubleJump);
			this.point = point;
		}

		/// <summary>
		/// Adds a jump while combo jumping is allowed and fewer than two have been added. After 0.1
		/// s of flight the jump happens at once; before that, UpdatePos spends the extra jumpCount
		/// when the arc turns downward.
		/// </summary>
		public void AddJump()
		{
			if (this.CanAddJump())
			{
				this.jumpCount++;
				this.jumpAddTime++;
				if (this.t > 0.1f)
				{
					Vector3 position = this.display.Position;
					this.JumpMore(position.x, position.y);
				}
			}
		}

		private bool CanAddJump()
		{
			return this.CanCombJump && this.jumpAddTime < 2;
		}

		/// <summary>
		/// Resets all jump fields for a free jump. t starts at -0.08 when rising and -0.05
		/// otherwise, so movement waits that long, and during the wait ChangeVx/ChangeVy may still
		/// adjust speeds.
		/// </summary>
		public void SetParams(Vector3 start, float vy, float vx = 0f, bool isDoubleJump = false)
		{
			this.isJumpMore = false;
			this.stopOffesetX = 0f;
			this.point = JumpHelper.defaultPoint;
			this.ActState = 1;
			this.CanCombJump = true;
			this.jumpCount = 1;
			this.jumpAddTime = 1;
			this.start = start;
			this.vy = vy;
			this.vx = vx;
			this.canUpdateYSpeed = true;
			this.t = ((vy <= 0f) ? -0.05f : -0.08f);
			this.needSynJump = (this.display is MeDisplay && MapParser.Instance.NeedSyn);
			this.IsDoubleJump = isDoubleJump;
		}

		/// <summary>
		/// Only free jumps in the take-off delay accept speed changes, since a targeted jump's vx
		/// comes from its arrival time.
		/// </summary>
		public void ChangeVx(float vx)
		{
			if (this.IsReayState() && this.point == JumpHelper.defaultPoint)
			{
				this.vx = vx;
			}
		}

		public void ChangeVy(float vy)
		{
			if (this.CanUpdateYSpeed && this.IsReayState() && this.point == JumpHelper.defaultPoint)
			{
				this.vy = vy;
			}
		}

		public bool CanUpdateYSpeed
		{
			get
			{
				return this.canUpdateYSpeed;
			}
			set
			{
				this.canUpdateYSpeed = value;
			}
		}

		public void UpdateJumpMoreData(float speed)
		{
			this.ActState = 1;
			this.vy = speed;
		}

		/// <summary>
		/// Restarts the arc from (curX, curY) with JumpSpeed and t = 0, and uses up one queued
		/// jump. A negative initial vy resets jumpAddTime so AddJump can allow another.
		/// </summary>
		private void JumpMore(float curX, float curY)
		{
			this.isJumpMore = true;
			this.jumpCount--;
			this.start.x = curX;
			this.start.y = curY;
			this.t = 0f;
			if (this.vy < 0f)
			{
				this.jumpAddTime = 1;
			}
			this.vy = this.display.JumpSpeed;
			this.ActState = 4;
			this.CanUpdateYSpeed = false;
			this.needSynJump = (this.display is MeDisplay && MapParser.Instance.NeedSyn);
			this.stopOffesetX = 0f;
			this.display.OnJumpMore();
		}

		/// <summary>
		/// Advances t by 1.1 × deltaTime and places the display at start + (vx·t, vy·t - 12.5t²).
		/// The steps run in this order: arrival, sync, stop tiles, falling below zero, then queued
		/// jumps and landing once it moves downward.
		/// </summary>
		public void UpdatePos(float deltaTime)
		{
			Vector3 position = this.display.Position;
			this.t += deltaTime * 1.1f;
			if (this.t < 0f)
			{
				return;
			}
			// At the apex, t is set to the apex time vy/25 and the state becomes FALLING.
			if (this.ActState != 2 && this.vy > 0f && this.CurVy <= 0f)
			{
				this.t = -this.vy / -25f;
				this.ActState = 2;
			}
			// A targeted jump ends when t reaches point.z. A double jump then chains to NextMove;
			// any other jump becomes FALL_DOWN.
			if (this.point.z > 0f && this.t >= this.point.z)
			{
				this.display.SetPos(this.point.x, this.point.y);
				if (this.IsDoubleJump)
				{
					this.display.NextMove();
				}
				else
				{
					this.ActState = 3;
				}
				return;
			}
			// Reports a free jump once, with values scaled by 100 and truncated, so vx 3.256 is
			// sent as 325.
			if (this.needSynJump && this.point == JumpHelper.defaultPoint)
			{
				this.needSynJump = false;
				if (this.isJumpMore)
				{
					this.isJumpMore = false;
					Singleton<MapControl>.Instance.SendJumpPath((int)(this.vx * 100f), (int)(this.vy * 100f), (int)(position.x * 100f), (int)(position.y * 100f), 2);
				}
				else
				{
					Singleton<MapControl>.Instance.SendJumpPath((int)(this.vx * 100f), (int)(this.vy * 100f), (int)(position.x * 100f), (int)(position.y * 100f), 2);
				}
			}
			float dy = this.vy * this.t + -25f * this.t * this.t / 2f;
			float newX = this.start.x + this.vx * this.t;
			float newY = this.start.y + dy;
			int stopTileX;
			int stopTileY;
			// On a stop area, x moves back one tile toward where the display came from. The offset
			// is kept, so later frames of this arc stay shifted by it.
			if (VectorUtils.CheckStopArea(position.x, position.y, newX, newY, out stopTileX, out stopTileY))
			{
				if (position.x > newX)
				{
					stopTileX++;
				}
				else
				{
					stopTileX--;
				}
				float stopX = global::Assets.Scripts.com.game.utils.Tile.TileConstant.ToPiexls(stopTileX);
				this.stopOffesetX = stopX - newX;
				newX = stopX;
			}
			else
			{
				newX += this.stopOffesetX;
			}
			// Going below zero ends the jump: the display lands on a found ground tile, or else
			// its coordinates are clamped to zero.
			if (newX < 0f || newY < 0f)
			{
				this.ActState = 3;
				int groundTileX;
				int groundTileY;
				if (VectorUtils.CheckGround(position.x, position.y, newX, newY, out groundTileX, out groundTileY))
				{
					this.ActState = 3;
					this.display.SetPos(global::Assets.Scripts.com.game.utils.Tile.TileConstant.ToPiexls(groundTileX), global::Assets.Scripts.com.game.utils.Tile.TileConstant.ToPiexls(groundTileY));
				}
				else
				{
					this.display.SetPos((newX >= 0f) ? newX : 0f, (newY >= 0f) ? newY : 0f);
				}
				return;
			}
			this.display.SetPos(newX, newY);
			if (this.CurVy <= 0f)
			{
				// An early-queued jump fires here. The old position is restored, a new arc starts
				// at the computed point, and the same deltaTime is applied; jumpCount has just
				// dropped, so the recursion runs once.
				if (this.jumpCount > 1)
				{
					this.display.SetPos(position.x, position.y);
					this.JumpMore(newX, newY);
					this.UpdatePos(deltaTime);
					return;
				}
				this.ActState = 2;
				// A jump that started level or downward skips the landing check while still in its
				// start tile.
				if (this.vy <= 0f && MapParser.Instance.IsSameTile(this.start.x, this.start.y, position.x, position.y))
				{
					return;
				}
				int groundTileX;
				int groundTileY;
				if (VectorUtils.CheckGround(position.x, position.y, newX, newY, out groundTileX, out groundTileY))
				{
					this.ActState = 3;
					this.display.SetPos(global::Assets.Scripts.com.game.utils.Tile.TileConstant.ToPiexls(groundTileX), global::Assets.Scripts.com.game.utils.Tile.TileConstant.ToPiexls(groundTileY));
				}
			}
		}

		/// <summary>
		/// Vertical speed is vy - 25t, and 0 during the take-off delay, so the apex check cannot
		/// fire early.
		/// </summary>
		public float CurVy
		{
			get
			{
				if (this.t >= 0f)
				{
					return this.vy + -25f * this.t;
				}
				return 0f;
			}
		}

		public void Sprint()
		{
			this.t = 0f;
			this.ActState = 0;
		}

		public const int NONE = 0;

		public const int JUMP = 1;

		public const int FALLING = 2;

		public const int FALL_DOWN = 3;

		public const int JUMP_MORE = 4;

		public const int MAX_JUMP_COUNT = 2;

		public bool canNormalAttack = true;

		public const float JUMP_UP_SKILLING = 0.08f;

		public const float JUMP_DOWN_SKILLING = 0.05f;

		public const float JUMP_COMB = 0.1f;

		public const float a = -25f;

		private float vy;

		private float vx;

		private float t;

		private Vector3 start;

		private bool isJumping;

		private bool isFall;

		private bool isFallDown;

		/// <summary>
		/// Target of an aimed jump, with z holding the arrival time; it equals defaultPoint for a
		/// free jump.
		/// </summary>
		private Vector3 point;

		private static Vector3 defaultPoint = new Vector3(-1f, -1f, -1f);

		private int state;

		/// <summary>
		/// Jumps still to perform; a value above 1 means a second jump is queued.
		/// </summary>
		private int jumpCount = 1;

		private bool canUpdateYSpeed;

		private int jumpAddTime = 1;

		private bool needSynJump;

		private bool isJumpMore;

		private ActionDisplay display;

		/// <summary>
		/// X correction from the last stop-area hit, added to the later positions of the same arc.
		/// </summary>
		private float stopOffesetX;
	}
}
