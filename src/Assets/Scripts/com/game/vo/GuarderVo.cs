/*
 * Display data for a guarder. The constructor sets display type 407. SetGuarderId looks up the
 * SysGuarder record for the id and fills in the model id and two size ratios.
 */
using com.game.data;
using com.game.manager;
using com.u3d.bases.display.vo;
using System;
using UnityEngine;

namespace Assets.Scripts.com.game.vo
{
	public class GuarderVo : DisplayVo
	{
		public GuarderVo()
		{
			base.Type = 407;
		}

		public void SetGuarderId(uint id)
		{
			this.guarderId = id;
			SysGuarder dataById = BaseDataMgr.instance.GetDataById<SysGuarder>(id);
			base.ModelID = dataById.resource.ToString();
			uint[] size = dataById.size;
			if (size != null && size.Length > 0)
			{
				this.uiRadio = size[0];
				if (size.Length > 1)
				{
					// size[1] is scaled by 0.01, so 150 gives a scene ratio of 1.5. With only one
					// size entry the scene ratio stays at 1, and with none both ratios keep their
					// defaults.
					this.sceneRadio = size[1] * 0.01f;
				}
			}
		}

		public uint GuarderId
		{
			get
			{
				return this.guarderId;
			}
		}

		public float UIRadio
		{
			get
			{
				return this.uiRadio;
			}
		}

		public float SceneRadio
		{
			get
			{
				return this.sceneRadio;
			}
		}

		private uint guarderId;

		public bool IsMeGuarder = false;

		private float uiRadio = 100f;

		private float sceneRadio = 1f;
	}
}
