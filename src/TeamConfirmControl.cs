/*
 * Runs the client side of the team-dungeon enter confirmation. SendConfirmMsg sends a map id with
 * a confirm flag and records in m_isConfirm whether it was an accept (1). Fun_49_5 reads the
 * server's reply. On a wild map it stores the target map on TeamCopyMode and hands the message to
 * TeamConfirmModel; elsewhere it replies 0 for TeamCopyMode.IntoMapId. IsTeamFull is the
 * leader-side trigger that starts confirmation once a four-member team is on a wild map.
 */
using System.IO;
using System.Collections.Generic;
using PCustomDataType;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using com.game.Public.Confirm;
using com.game.manager;
using com.game.data;
using Proto;
using com.game.Public.Message;
using com.game.utils;
using com.game.module.map;
using com.game.module.Experience;
using com.game.vo;
using com.game;
using com.game.module.Team;
using com.game.module.Task;
using Assets.Scripts.com.game.module.BloodTask;
using Assets.Scripts.com.game.module.DungeonTeam;
using Com.Game.Module.TeamCopy;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class TeamConfirmControl : BaseControl<TeamConfirmControl>
{
    public bool m_isConfirm;
    
    public TeamConfirmControl()
    {
    }

    public bool SystemSettingModel { get; private set; }

    protected override void NetListener()
    {
        base.NetListener();
        // Binds the confirm reply to Fun_49_5 alongside the base listeners.
        AppNet.main.addCMD(12549u, Fun_49_5);
    }

    private void Fun_49_5(INetData data)
    {
        TeamDungeonEnterConfirmMsg_49_5 msg = new TeamDungeonEnterConfirmMsg_49_5();
        msg.read(data.GetMemoryStream());
        // A nonzero code only shows the error; no state changes.
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
        }
        else
        {
            if (MapParser.Instance.IsWildMap)
            {
                Singleton<TeamCopyMode>.Instance.IntoMapId = msg.mapId;
                Singleton<TeamConfirmModel>.Instance.UpdateConfirmView(msg);
            }
            else
            {
                // Off a wild map the reply is 0 for the map last stored in IntoMapId, not for
                // msg.mapId.
                Singleton<TeamConfirmControl>.Instance.SendConfirmMsg(Singleton<TeamCopyMode>.Instance.IntoMapId, 0);
            }
        }
    }

    public void SendConfirmMsg(uint mapId, byte confirm)
    {
        MemoryStream stream = Module_49.write_49_5(mapId, confirm);
        AppNet.gameNet.send(stream);
        // m_isConfirm is true only for a confirm value of 1.
        m_isConfirm = confirm == 1;
    }

    public void IsTeamFull()
    {
        // Acts only when all three hold: the player is leader, the team has exactly 4 members, and
        // the current map is wild.
        if(Singleton<TeamMode>.Instance.IsLeader() && Singleton<TeamMode>.Instance.MyTeamInfo.list.Count == 4 && MapParser.Instance.IsWildMap)
        {
            SysMapVo vo = BaseDataMgr.instance.GetDataById<SysMapVo>(Singleton<TeamMode>.Instance.MyTeamInfo.mapId);

            // Team map 30100 leads to the task prompts instead of a dungeon confirmation.
            if(Singleton<TeamMode>.Instance.MyTeamInfo.mapId == 30100)
            {
                TeamTaskTips();
            }
            else
            {
                List<PTeamMember> robot = Singleton<TeamMode>.Instance.MyTeamInfo.list.FindAll((o) => o.id <= 1000000000ul);
                // The same rule as DungeonTeamView.OnEnter: exactly three members with id not
                // above 1000000000 open the local confirm view; any other team sends an accept.
                if (robot != null && robot.Count == 3)
                {
                    Singleton<DungeonTeamConfirmView>.Instance.OpenView(Singleton<TeamMode>.Instance.MyTeamInfo.mapId);
                }
                else
                {
                    SendConfirmMsg(Singleton<TeamMode>.Instance.MyTeamInfo.mapId, 1);
                }
            }
        }
    }

    private void TeamTaskTips()
    {
        // Only the leader gets a prompt. If TaskModel already holds a team task, OK calls follow
        // and starts BloodTaskMode.OnTeamTask; otherwise OK opens experience item 459.
        if (Singleton<TeamMode>.Instance.IsLeader())
        {
            if (Singleton<TaskModel>.Instance.TeamTask != null)
            {
                ConfirmMgr.Instance.ShowOkCancelAlert("你的队伍人数已满，是否前往参加血脉任务并发起组队跟随？", "OK_CANCEL", () =>
                {
                // Checked again inside the callback, because the team may be gone by the time OK
                // is pressed.
                if (Singleton<TeamMode>.Instance.MyTeamInfo != null)
                    {
                         //进血脉
                         Singleton<TeamControl>.Instance.CallFollow();
                        Singleton<BloodTaskMode>.Instance.OnTeamTask();
                    }
                });
            }
            else
            {
                ConfirmMgr.Instance.ShowOkCancelAlert("你的队伍人数已满，是否前往接受血脉任务？", "OK_CANCEL", () =>
                {
                    //进领取界面
                    Singleton<ExperienceMode>.Instance.OpenExperieItem(459);
                });
            }
        }
    }

}
