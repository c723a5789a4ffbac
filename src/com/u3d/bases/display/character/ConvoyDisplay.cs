using System.Collections;
using com.game.data;
using com.game.vo;
using com.u3d.bases.display.vo;
using UnityEngine;

namespace com.u3d.bases.display.character
{
	public class ConvoyDisplay : ActionDisplay
	{
		public ConvoyDisplay()
		{
		}

		/// <summary>
		/// This hides the inherited SetVo instead of overriding it; both call paths end in the
		/// inherited SetVo.
		/// </summary>
		public void SetVo(DisplayVo vo)
		{
			base.SetVo(vo);
		}

		public static ConvoyDisplay CreateConvoy(ConvoyTaskVo vo)
		{
			ConvoyDisplay display = new ConvoyDisplay();
			return display;
		}

		protected void AddScript(GameObject go)
		{

		}

		void DataUpdate(int code)
		{

		}
		private IEnumerator CreateShowHeadInfo()
		{
			yield return new WaitForSeconds(1);
		}

		internal void setEffectVisible(bool value = true)
		{
		}
		public override void Dispose()
		{
			base.Dispose();
		}
	}
}
