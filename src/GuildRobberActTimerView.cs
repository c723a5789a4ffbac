/*
 * Shows the name and remaining time of activity 138 while the player is on the guild map and
 * GuildMode reports RobberIsOpen; otherwise go_root is hidden. CheckState runs when the view opens
 * and on each UPDATE_GUILD_ROBBER_ISPOEN event. Between those calls, Update refreshes the time
 * label about once a second while open is true.
 */
using UnityEngine;
using com.game.module.test;
using com.game.Public.Message;
using Proto;
using com.game.module.Experience;
using Com.Game.Module.Guild;
using XLua;
using com.game;


[Hotfix]
public class GuildRobberActTimerView : BaseView<GuildRobberActTimerView>
{
    GameObject go_root;
    UILabel lab_actName;
    UILabel lab_time;

    /// <summary>
    /// open marks the panel as showing, and timer holds the Time.time of the last label refresh.
    /// </summary>
    bool open = false;
    float timer;

    protected override void Init()
    {
        base.Init();
        go_root = FindChild("go_root");
        lab_actName = NGUITools.FindInChild<UILabel>(go_root, "lab_actName");
        lab_time = NGUITools.FindInChild<UILabel>(go_root, "lab_time");
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        CheckState();
    }

    protected override void HandleBeforeCloseView()
    {
        base.HandleBeforeCloseView();
        // Clearing open stops Update from refreshing the label while the view is closed.
        open = false;
    }

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        Singleton<GuildMode>.Instance.dataUpdated += DataUpdated;
    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
        Singleton<GuildMode>.Instance.dataUpdated -= DataUpdated;
    }

    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
        if (code == Singleton<GuildMode>.Instance.UPDATE_GUILD_ROBBER_ISPOEN)
        {
            CheckState();
        }
    }

    void CheckState()
    {
        //是否在帮会地图，并且准备开始
        if(MapParser.Instance.IsGuildMap && Singleton<GuildMode>.Instance.RobberIsOpen)
        {
            go_root.SetActive_EX(true);
            // timer is reset only on the change to open, so repeated CheckState calls while
            // already open do not push back the next tick.
            if(!open)
                timer = Time.time;
            open = true;
            lab_actName.text = Singleton<ExperienceMode>.Instance.GetActivityName(138);
            lab_time.text = Singleton<ExperienceMode>.Instance.GetActivityRemainTime(138, false);
        }
        else
        {
            go_root.SetActive_EX(false);
            open = false;
        }      
    }

    public override void Update()
    {
        base.Update();
        // Example: with timer at 10.0, the first frame after 11.0 refreshes the label and sets
        // timer to that frame's time. Ticks therefore drift with the frame timing rather than
        // landing on whole seconds.
        if (open && Time.time > timer + 1)
        {
            timer = Time.time;
            lab_time.text = Singleton<ExperienceMode>.Instance.GetActivityRemainTime(138, false);
        }
    }
}
