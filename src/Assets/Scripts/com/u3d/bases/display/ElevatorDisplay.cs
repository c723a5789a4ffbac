/*
 * Checks whether an ActionDisplay touches this display. It only tests while the ActionDisplay's
 * CurJumpY is negative, and then only whether its position lies inside this display's 2D box.
 */
using com.u3d.bases.display;
using Assets.Scripts.com.game;
using UnityEngine;

namespace Assets.Scripts.com.u3d.bases.display
{
	/// <summary>
	////梯子Display
	/// </summary>
	public class ElevatorDisplay : BaseDisplay
	{
		public override void Update(float deltaTime)
		{
			base.Update(deltaTime);
		}
		/// <summary>
		/// 碰撞检测
		/// </summary>
		public bool CheckCollison(ActionDisplay display)
		{
			if(display.CurJumpY <0)
			{
				Rectangle rect = GetDisplay2DBox();
				return rect.IsIntersect(display.Position);
			}
			return false;
		}
	}
}
