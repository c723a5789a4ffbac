/*
 * Display object that adds only a copy group id field, default 0, to BaseDisplay.
 */
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.u3d.bases.display;
using UnityEngine;

namespace com.u3d.bases.display.effect
{
	/// <summary>
	/// 副本传送阵
	/// </summary>
	public class CopyPointDisplay : BaseDisplay
	{
		public int copyGroupId = 0;
		
		public CopyPointDisplay()
		{
		}
	}
}
