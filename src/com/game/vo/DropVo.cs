/*
 * Display data for a dropped item. Construction sets display type 1100, and the radius defaults to
 * 0.2.
 */
using System;
using UnityEngine;

namespace com.game.vo
{
	public class DropVo : com.u3d.bases.display.vo.DisplayVo
	{
		public DropVo()
		{
			this.Init();
		}
		
		private void Init()
		{
			base.Type = 1100;
		}

		public DropItemType dropItemType;

		public float radius = 0.2f;
	}
}
