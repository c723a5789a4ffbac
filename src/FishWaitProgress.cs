/*
 * Shows a 20 second countdown while waiting for a bite. The slider drains from 1 to 0 and the
 * label shows whole seconds left, rounded up, restarting each time the panel is activated. It
 * changes no fishing state.
 */
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using Assets.Scripts.com.game.module.Fishing;
/// <summary>
/// 显示等待进度条
/// </summary>
public class FishWaitProgress : MonoBehaviour
{
	public const int totalTime = 20;
	float startTime;
	UISlider slider;
    UILabel time;
    void OnEnable()
    {
        time = NGUITools.FindInChild<UILabel>(gameObject, "time");
        slider = NGUITools.FindInChild<UISlider>(gameObject, null);
        startTime = Time.realtimeSinceStartup;
        UpdateTime(totalTime);
    }

    void Update()
    {
        float curTime = Time.realtimeSinceStartup;
        float remainTime = curTime - startTime;
        float countTime = totalTime - remainTime;
        if (countTime < 0)
        {
            countTime = 0;
        }
        float result = countTime * 1f / 20;
        slider.value = result;
        UpdateTime(Mathf.CeilToInt(countTime));
    }

    void UpdateTime(int t)
    {
        time.text = t+"秒";
    }
}
