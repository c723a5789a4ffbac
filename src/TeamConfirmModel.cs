/*
 * Keeps the latest enter-confirmation message and turns each incoming one into a view action. With
 * opType 0, it changes scene once every member has confirmed; otherwise it stores the message,
 * opens DungeonTeamConfirmView and raises OPEN_CONFIRMVIEW. Any other opType raises
 * CLOSE_CONFIRMVIEW with the opType as payload.
 */
using System.Collections.Generic;
using com.game.Public.Confirm;
using com.game.manager;
using com.game.data;
using PCustomDataType;
using com.game.module.test;
using Proto;
using com.game.Public.Message;
using com.game;
using Assets.Scripts.com.game.module.DungeonTeam;
using com.game.module.map;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class TeamConfirmModel : BaseMode<TeamConfirmModel>
{


    /// <summary>
    /// Event codes passed to DataUpdateWithParam for listeners of this model.
    /// </summary>
    public const int OPEN_CONFIRMVIEW = 3;
    public const int CLOSE_CONFIRMVIEW = 4;

    public TeamDungeonEnterConfirmMsg_49_5 msg = new TeamDungeonEnterConfirmMsg_49_5();

    public void UpdateConfirmView(TeamDungeonEnterConfirmMsg_49_5 msg)
    {
        if (msg.opType == 0)
        {
            if (CheckAllReady(msg.members))
            {
                // When all members are ready, the confirm view closes before the scene changes to
                // msg.mapId.
                Singleton<DungeonTeamConfirmView>.Instance.CloseView();
                Singleton<MapMode>.Instance.changeScene(msg.mapId);
            }
            else
            {
                this.msg = msg;
                Singleton<DungeonTeamConfirmView>.Instance.OpenView();
                DataUpdateWithParam(OPEN_CONFIRMVIEW, msg);
            }
        }
        else
        {
            DataUpdateWithParam(CLOSE_CONFIRMVIEW, msg.opType);
        }
    }

    public bool CheckAllReady(List<PTeamMember> members)
    {
        // True when no member has confirmStatus 0, so an empty member list counts as all ready.
        PTeamMember temp = members.Find((g) => g.confirmStatus == 0);
        return temp == null;
    }

}
