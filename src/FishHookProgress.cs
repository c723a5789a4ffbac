/*
 * Runs the 5 second hook phase each time its panel is activated. It resets the power meter, fills
 * the slider from FishingMode.FishPower, shows the whole seconds left, and calls
 * FishingView.PullRod once when time is up. Until then it feeds input into the power window every
 * frame, from a held button or, in auto mode, one simulated click every 0.2 s.
 */
using UnityEngine;
using com.game.module.test;
using com.game.vo;
using com.game.manager;
using Assets.Scripts.com.game.module.Fishing;

/// <summary>
/// 显示进度条
/// </summary>
public class FishHookProgress : MonoBehaviour
{
	public const int totalTime = 5;
	float startTime;
	
    UISlider slider;
    UILabel time;
    float autoClickTime;
    bool isEnable;
    void OnEnable()
    {
        time = NGUITools.FindInChild<UILabel>(gameObject, "second");
        slider = NGUITools.FindInChild<UISlider>(gameObject, "progress");
        slider.value = 0;
        Singleton<FishingView>.Instance.isPress = false;
        Singleton<FishingMode>.Instance.FishPower = 0;
        isEnable = true;
        startTime = Time.realtimeSinceStartup;
        UpdateTime(totalTime);
    }

    void Update()
    {
        if (!isEnable)
        {
            return;
        }
        float curTime = Time.realtimeSinceStartup;
        
        float result = Singleton<FishingMode>.Instance.FishPower * 1f / FishingMode.FishMaxPower;
        if (result > 1)
        {
            result = 1;
        }
        slider.value=result;


        // Despite its name this holds elapsed time. The label shows the ceiling of what is left:
        // 0.3 s elapsed shows 5, and 4.2 s shows 1.
        float remainTime = curTime - startTime;
        float countTime = Mathf.CeilToInt(totalTime - remainTime);
        if (countTime < 0)
        {
            countTime = 0;
        }

        UpdateTime((int)countTime);
        
        if (countTime == 0)
        {
            // Clearing isEnable stops the per-frame work so PullRod fires only once per
            // activation; OnEnable re-arms it.
            this.isEnable = false;
            Singleton<FishingView>.Instance.PullRod();
            
        }
        else
        {
            if (Singleton<FishingView>.Instance.IsAuto&&curTime - autoClickTime > 0.2f)
            {
                autoClickTime = curTime;
                Singleton<FishingMode>.Instance.OnAddPower();
            }
            if (Singleton<FishingView>.Instance.isPress)
            {
                Singleton<FishingMode>.Instance.OnAddPower();
            }
            // Increase runs before Decrease, and exactly one of them applies each frame, depending
            // on the power window.
            Singleton<FishingMode>.Instance.IncreaseFishPower();
            Singleton<FishingMode>.Instance.DecreaseFishPower();
        }
    }

    void UpdateTime(int t)
    {
        time.text = t + "秒";
    }		
}
