/*
 * Animates a progress bar toward a target value in real time, and can run one full extra lap
 * before it settles. The bar is an NGUI UISlider found among the children, or a UISprite's
 * fillAmount when there is no slider. SetSlider records the start value and start time and derives
 * a rate and a total run time. Update then redraws the bar every frame, wrapping it at 1, fires
 * perCall when a lap completes and fires call once at the end. The optional label is hidden during
 * a lap and shown again when the bar settles.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.com.game.Public
{
    public class SliderMove : MonoBehaviour
    {
        private UISlider slider;

        //宠物进度条
        private UISprite spriteSlider;


	    /// <summary>
	    /// Fill units per second, negative when the bar runs down; one full lap takes duration
	    /// seconds.
	    /// </summary>
	    private float perValue;
	    private bool isRunning;
	    private float startTime;
	    private float curValue;
	    private float duration;
	    private float totalDuration;
	    private float toValue;
	    /// <summary>
	    /// Whole laps already reported, compared against the integer part of the animated value.
	    /// </summary>
	    private int curNum;
        /// <summary>
        /// Set on the frame a lap completes so the bar is drawn full for that frame before it
        /// wraps; the next frame clears it so a later lap can be detected.
        /// </summary>
        private Boolean full = false;

        private UILabel lab;

        System.Action call;
        System.Action perCall;

	    void Start ()
		{
		    InitSlider();
		}

        void PerCall()
        {
            if (perCall != null)
                perCall();
        }

	    void Update()
	    {
	        if (isRunning)
	        {
	            float dur = Time.realtimeSinceStartup - startTime;
	            float val = dur*perValue + curValue;

	            // Example: start 0.3 at 0.5 per second: at 1.4 s val is 1.0, so num 1 exceeds
	            // curNum 0, the bar is drawn at 1 and perCall fires; later frames draw val%1.
	            int num = (int) val;

                if (num > curNum && !full)
	            {
                    curNum = num;
                    UpdateSliderValue(1);
                    PerCall();
                    full = true;
                }
                else
                {
                    full = false;

	                // The end is decided by elapsed time alone, and the exact toValue is then
	                // drawn so a rounded val never leaves the bar short.
	                if (dur >= totalDuration)
	                {
	                    isRunning = false;
	                    UpdateSliderValue(toValue);
	                    if (lab)
	                        lab.gameObject.SetActive_EX(true);
                        Callback();
	                    return;
	                }

	                UpdateSliderValue(val%1);
                }
	        }
	    }

		void InitSlider()
		{
			if(slider == null)
				slider = NGUITools.FindInChild<UISlider>(gameObject, null);

            // The sprite is searched for only when no slider was found.
            if (slider == null)
                spriteSlider = NGUITools.FindInChild<UISprite>(gameObject, null); 
		}

	    void UpdateSliderValue(float value)
	    {
	        if (slider != null)
	        {
                slider.value = value;
	        }
	        else
	        {
                spriteSlider.fillAmount = value;
            }
	        
	    }

	    private float CurValue
        {
	        get
	        {
                if (slider != null)
                {
                    return slider.value;
                }
                else
                {
                    return   spriteSlider.fillAmount; 
                }
	        }
	    }

        void Callback()
	    {
            if (call != null)
                call();
	    }

        /// <summary>
        ///设置进度条
        /// value: 结束值   0-1  
        /// num:   从多少格（1-100）开始增加或减少 
        /// duration: 多长时间   0-没有变化时间
        /// lab:需要隐藏显示的lab
        /// </summary>
		public void SetSlider(float value, int num, float duration = 0, UILabel lab = null,
            System.Action call = null, System.Action perCall = null, float minTime = 0)
		{
			InitSlider();
            this.call = call;
            this.perCall = perCall;
            // A repeat request for the target already animating keeps the running animation,
            // though the callbacks above have already been replaced.
            if (isRunning && value == toValue)
                return;

            // num is used as a lap count of 0 or 1 only.
            if (num < 0)
                num = 0;
            if (num > 1)
                num = 1;

            this.lab = lab;

            if (value > 1)
                value = 1;

		    this.duration = duration;
            toValue = value;
            // Zero duration jumps straight to the value and fires call at once, without perCall.
            if (duration == 0)
            {
                isRunning = false;
                UpdateSliderValue(value);
                if (lab)
                    lab.gameObject.SetActive_EX(true);
                Callback();
                return;
            }
            else
            {
                isRunning = true;
                curNum = 0;
                if (lab && num > 0)
                    lab.gameObject.SetActive_EX(false);
                startTime = Time.realtimeSinceStartup;
                curValue = CurValue;
                float change = value - curValue;
                // r is the total travel in fill units: num whole laps plus the net change.
                // Example: 0.3 to 0.8 with num 1 and duration 2 gives r 1.5, totalDuration 3 s and
                // a rate of 0.5 per second.
                float r = num + change;
                totalDuration = duration*r;
                // A negative r makes totalDuration negative, so Update would snap to the target on
                // its first frame; minTime stretches the run and rescales duration so that |r|
                // units take minTime. Example: 0.8 to 0.3, num 0, minTime 1 gives r -0.5, duration
                // 2 and a rate of -0.5 per second.
                if (minTime > 0 && totalDuration < minTime)
                {
                    totalDuration = minTime;
                    duration = this.duration = minTime/Math.Abs(r);
                }
                
                if (r >= 0)
                {
                    
                    perValue = 1/duration;
                }
                else
                {
                    perValue = -1/duration;
                }
            }
		}

	}





}
