/*
 * Map transfer point display that holds its MapTransferVo. Create loads the looping effect named
 * by the SysTransPosVo row for its ID, parents it under the display and calls the pending
 * callback. If the display's transform is gone when the effect arrives, the effect is cleared
 * instead; Dispose also clears it before base disposal.
 */
using Assets.Scripts.com.game.utils.Tile;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.u3d.bases.consts;
using com.u3d.bases.display;
using UnityEngine;

namespace com.u3d.bases.display.effect
{
	/// <summary>
	/// 地图传送点
	/// </summary>
	public class MapPointDisplay : BaseDisplay
	{
		public string mapId;
		public uint jumpMapId;
		
		MapTransferVo transferVo;
		public MapPointDisplay(MapTransferVo transferVo)
		{
			this.transferVo = transferVo;
		}

		public MapTransferVo MapTransferVo
		{
			get
			{
				return transferVo;
			}
		}

		public override void Dispose()
		{
			ClearEffect();
			base.Dispose();
		}

		private void ClearEffect()
		{
			if (body)
			{
				EffectControler e = body.GetComponent<EffectControler>();
				if (e)
				{
					e.Clear(true);
				}
			}
		}
		
		public override void Create(OnFinish callback = null, bool fast = false)
		{
			base.Create(callback, fast);
			SysTransPosVo vo = BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)ID);
			EffectMgr.Instance.CreateMainEffect(vo.effect.ToString(), Vector3.zero, true, null, true, 0, 0, delegate(GameObject obj)
			{
				body = obj;
				if (transform)
				{
					EffectControler e = obj.GetComponent<EffectControler>();
					e.SetLoop(true);
					AttachToParent(obj.transform, transform);
					if (this.callback != null)
					{
						this.callback(this);
					}
				}
				else
				{
					ClearEffect();
				}
				// Dropped in both branches, so the callback runs at most once.
				this.callback = null;
			}, false, false, global::Priority.sceneEff);
		}

	}
}
