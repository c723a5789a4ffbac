/*
 * Counts down one step per second from currTime, showing the number followed by a localized word,
 * and invokes callBack when the count reaches zero or when the back button is clicked. Awake wires
 * the button and shows the starting value; the owner assigns callBack afterwards, and it is
 * null-checked before every call.
 */
using System;
using UnityEngine;

/// <summary>
/// 战斗结算倒计时自动回城
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class BattleResultAutoGoCity : MonoBehaviour
{
    private UILabel lab_countdown;

    private Button btn_back;

    private float lastUpdateTime;

    public Action callBack;

    public int currTime = 10;

    void Awake()
    {
        lab_countdown = NGUITools.FindInChild<UILabel>(gameObject, "countdown");
        btn_back = NGUITools.FindInChild<Button>(gameObject, "btn_back");
        btn_back.onClick = OnBackClick;
        UpdateTimeLab();
    }

    void OnBackClick(GameObject go)
    {
        if (callBack != null)
        {
            callBack();
        }
    }

    void UpdateTimeLab()
    {
        lab_countdown.text = currTime + LanguageManager.GetWord("BattleResultAutoGoCity_100");
    }

    void Update()
    {
        // lastUpdateTime starts at 0, so the first frame after more than a second of play time
        // already ticks. For example, currTime 10 becomes 9 on the first frame.
        if (Time.time - lastUpdateTime >= 1f)
        {
            lastUpdateTime = Time.time;
            currTime--;
            if (currTime <= 0 && callBack != null)
            {
                callBack();
            }
            UpdateTimeLab();
        }
    }
}
