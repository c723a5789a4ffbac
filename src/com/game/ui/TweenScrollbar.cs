/*
 * Tweens the scroll value of a UIScrollBar on the same object linearly from from to to. Begin
 * starts or reuses the tween, picks the start value from the current value and the style, and
 * snaps straight to the end when duration is zero or less.
 */
using System;
using UnityEngine;

namespace com.game.ui
{
	[AddComponentMenu("NGUI/Tween/Slider")]
	public class TweenScrollbar : UITweener
	{
		public float from;
		public float to;
        public float scrollValue { get { UIScrollBar progressBar = this.gameObject.GetComponent<UIScrollBar>(); if (null == progressBar) { UnityEngine.Object.Destroy(this); } return progressBar.scrollValue; } }

		protected override void OnUpdate (float factor, bool isFinished)
		{
			// Example: from 0.2, to 0.8, factor 0.5 gives 0.5.
			this.gameObject.GetComponent<UIScrollBar>().scrollValue = this.from * (1f - factor) + (this.to * factor);
		}

		public static TweenScrollbar Begin (GameObject go, float duration, float value, Style style = Style.Once)
		{
			TweenScrollbar component = UITweener.Begin<TweenScrollbar> (go, duration);
			float num = component.scrollValue;
			switch (style)
			{
			case Style.Once:
				break;
			case Style.PingPong:
				if (value < num)
				{
					num=0;
				}
				break;
			case Style.Loop:
				if (value > num)
				{
					num=1;
				}
				break;
			}
			component.from = num;
			component.to = value;
			if (duration <= 0f)
			{
				component.Sample (1f, true);
				component.enabled = false;
			}
			return component;
		}
	}
}
