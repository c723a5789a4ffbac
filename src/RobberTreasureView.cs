/*
 * Invitation popup for the robber treasure event. When registered it shows the start time from
 * ChatMode, and its two buttons either travel to map 21001 or just close it.
 */
using Com.Game.Module.Chat;
using com.game;
using com.game.module.map;
using com.game.module.test;
using com.game.utils;
using UnityEngine;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]

public class RobberTreasureView : SimpleView
{
    private UILabel m_time;

    protected override void Init()
    {
        base.Init();
        FindInChild<Button>("yaoqinghan/btn_Go").onClick += (GameObject o) => 
        {
            OnGoButtonClick(true);
        }
        ;
        FindInChild<Button>("yaoqinghan/btn_DontGo").onClick += (GameObject o) =>
        {
            OnGoButtonClick(false);
        }
        ;
        m_time = FindInChild<UILabel>("yaoqinghan/time");
    }

    /// <summary>
    /// Travel is allowed only where MapParser.Is4_1 holds; elsewhere an error is shown. The popup
    /// hides in every case.
    /// </summary>
    private void OnGoButtonClick(bool state)
    {
        if (state)
        {
            if (MapParser.Instance.Is4_1)
            {
                Singleton<MapMode>.Instance.changeScene(21001);
            }
            else
            {
                com.game.Public.Message.MessageManager.ShowError("只有在主城和野外才能跳转哦~");
            }
        }
        Hide();

    }

    protected override void OnRegiest()
    {   
        m_time.text = TimeUtil.GetTimeHhmm(Singleton<ChatMode>.Instance.RobberStartTime);
        base.OnRegiest();
    }

    protected override void OnRemove()
    {
        base.OnRemove();
    }

    public void InitOpenView()
    {
        Show();
    }
}
