/*
 * Shows the player's experience as a slider fill and a "current/full" label, reading MeVo again at
 * most once per second from Update.
 */
namespace com.game.module.main
{
	using com.game.module.test;
	using com.game.vo;
	using System.Runtime.CompilerServices;
	using UnityEngine;

	public class MainExp : BaseView<MainExp>
	{
		private UISlider slExp;
		private UILabel labExp;
		private float nextShowTipsTime;

		protected override void Init()
		{
			this.slExp = base.gameObject.GetComponent<UISlider>();
			this.labExp = base.FindInChild<UILabel>("Label");
		}

		public override void Update()
		{
			if (Time.time > this.nextShowTipsTime)
			{
				// Refresh is throttled to once per second; e.g. exp 30 of 120 gives a fill of 0.25
				// and the label "30/120".
				this.nextShowTipsTime = Time.time + 1f;
				float num = MeVo.instance.exp / ((float) MeVo.instance.expFull);
				if (this.slExp.value != num)
				{
					this.slExp.value = num;
				}
				this.labExp.text = MeVo.instance.exp + "/" + MeVo.instance.expFull;
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.NoneLayer;
			}
		}
	}
}
