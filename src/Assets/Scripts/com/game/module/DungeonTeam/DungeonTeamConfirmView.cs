using System.Collections.Generic;
using PCustomDataType;
using Proto;
using com.game.module.test;
using UnityEngine;

namespace Assets.Scripts.com.game.module.DungeonTeam
{
    /// <summary>
    /// Asks each member of the team to confirm entering a team dungeon. The server's 49_5 confirm
    /// message (through TeamConfirmModel) opens it with every member and whether they have
    /// confirmed yet, and closes it; a leader whose other members are robots opens it with only
    /// the dungeon's map id. OK sends the confirm (1), refuse sends 0; either closes the view.
    /// </summary>
    public class DungeonTeamConfirmView : BaseView<DungeonTeamConfirmView>
    {
        public override string url
        {
            get { return "UI/DungeonTeam/DungeonTeamConfirmView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        private uint mapId;
        private List<PTeamMember> members = new List<PTeamMember>();
        private UIGrid grid;
        private Button btn_ok;
        private Button btn_refuse;

        protected override void Init()
        {
            grid = FindInChild<UIGrid>("members");
            btn_ok = FindInChild<Button>("btn_ok");
            btn_refuse = FindInChild<Button>("btn_refuse");
            btn_ok.onClick = go => Answer(1);
            btn_refuse.onClick = go => Answer(0);
        }

        /// <summary>
        /// Opens for map mapId with no member list (a team of robots).
        /// </summary>
        public void OpenView(uint mapId)
        {
            this.mapId = mapId;
            members = new List<PTeamMember>();
            base.OpenView();
        }

        /// <summary>
        /// Opens for the server's check (TeamConfirmModel's message, which may arrive before the
        /// view has loaded and listens): its map and members are taken as the view opens.
        /// </summary>
        public override void OpenView()
        {
            mapId = 0;
            members = new List<PTeamMember>();
            base.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<TeamConfirmModel>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TeamConfirmModel>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        protected override void HandleAfterOpenView()
        {
            TeamDungeonEnterConfirmMsg_49_5 msg = Singleton<TeamConfirmModel>.Instance.msg;
            if (members.Count == 0 && msg != null && (mapId == 0 || msg.mapId == mapId) && msg.members.Count > 0)
            {
                mapId = msg.mapId;
                members = msg.members;
            }
            ShowMembers();
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == TeamConfirmModel.OPEN_CONFIRMVIEW)
            {
                TeamDungeonEnterConfirmMsg_49_5 msg = (TeamDungeonEnterConfirmMsg_49_5)param;
                mapId = msg.mapId;
                members = msg.members;
                ShowMembers();
            }
            else if (code == TeamConfirmModel.CLOSE_CONFIRMVIEW)
            {
                CloseView();
            }
        }

        /// <summary>
        /// One row a member: name, and "ok" shown once the member has confirmed.
        /// </summary>
        private void ShowMembers()
        {
            List<GameObject> rows = grid.GetGameObjList(members.Count);
            for (int i = 0; i < rows.Count; i++)
            {
                NGUITools.FindInChild<UILabel>(rows[i], "name").text = members[i].name;
                NGUITools.FindChild(rows[i], "ok").SetActive(members[i].confirmStatus != 0);
            }
            grid.Reposition();
        }

        private void Answer(byte confirm)
        {
            Singleton<TeamConfirmControl>.Instance.SendConfirmMsg(mapId, confirm);
            CloseView();
        }
    }
}
