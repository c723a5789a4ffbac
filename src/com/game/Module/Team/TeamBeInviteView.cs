/*
 * Lists the team invitations the player has received, which are kept in TeamMode.InviteList,
 * showing the target map, inviter info and agree and refuse buttons on each row. Opening draws
 * InviteList directly, and TeamMode's dataUpdatedWithParam event with code 7 redraws using the
 * list it carries. Agreeing or refusing sends the answer through TeamControl, drops every invite
 * from that team from the drawn list and redraws, closing the view once none are left. Rows are
 * pooled as in the apply list: the prefab's template row serves as row 0, and extra rows are
 * cloned from it and later hidden.
 */
using Assets.Scripts.com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.main;
using com.game.module.test;
using Proto;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.Team
{
    class TeamBeInviteView : BaseView<TeamBeInviteView>
    {
        private UIGrid teamListGrid;
        
        private GameObject teamListMode;

        private List<GameObject> teamListObj = new List<GameObject>();

        public override string url
        {
            get { return "UI/team/TeamBeInviteView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            this.FindInChild<Button>("diban").onClick = (o) => { this.CloseView(); };
            teamListGrid = this.FindInChild<UIGrid>("teamlist/grid");
            teamListGrid.onReposition = this.FindInChild<UIScrollView>("teamlist").ResetPosition;
            teamListMode = this.FindChild("teamlist/grid/0");
            teamListMode.SetActive(false);
            this.teamListObj.Add(teamListMode);

            this.FindInChild<Button>("btn_clear").onClick = (o) => { 
                // Clearing empties TeamMode's shared InviteList itself and then redraws it, which
                // hides every row while leaving the view open.
                Singleton<TeamMode>.Instance.InviteList.Clear(); 
                UpdateTeamList(Singleton<TeamMode>.Instance.InviteList);
            };
        }

        protected override void HandleAfterOpenView()
        {
            UpdateTeamList(Singleton<TeamMode>.Instance.InviteList);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<TeamMode>.Instance.dataUpdatedWithParam += this.DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TeamMode>.Instance.dataUpdatedWithParam -= this.DataUpdatedWithParam;
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {

            if (code == 7)
            {
                List<TeamInviteMsg_50_4> teammates = (List<TeamInviteMsg_50_4>)param;
                this.UpdateTeamList(teammates);
            }

        }

        private void UpdateTeamList(List<TeamInviteMsg_50_4> list)
        {
            // The loop runs to the larger of pool size and invite count. It reuses or clones rows
            // for the invites and hides the rest.
            for (var i = 0; i < this.teamListObj.Count || i < list.Count; i++)
            {
                if (i < list.Count)
                {
                    var data = list[i];
                    GameObject item = null;
                    if (i < this.teamListObj.Count)
                    {
                        item = this.teamListObj[i];
                    }
                    else
                    {
                        item = teamListGrid.gameObject.AddChild(teamListMode);
                        this.teamListObj.Add(item);
                    }
                    item.SetActive(true);
                    // A mapId of 0 has no map config to look up, so the target shows the localized
                    // word TeamInfoView_100 instead of a map name.
                    if (data.mapId == 0)
                    {
                        item.FindInChild<UILabel>("target").text = LanguageManager.GetWord("TeamInfoView_100");
                    }
                    else
                    {
                        var sysMapVo = BaseDataMgr.instance.GetDataById<SysMapVo>(data.mapId);
                        item.FindInChild<UILabel>("target").text = sysMapVo.name;
                    }
                    
                    item.FindInChild<UILabel>("name").text = data.name;
                    item.FindInChild<UILabel>("lvl").text = "Lv." + data.lvl;
                    // AddMissingComponent keeps the HeadSpriteIcon already on a reused row instead
                    // of adding a second one.
                    var icon = item.FindChild("photo").AddMissingComponent<HeadSpriteIcon>();
                    icon.SetInfo(data.roleId,data.job,data.turnLvl,data.customIcon,true,false,data.sex,true);

                    item.FindInChild<UILabel>("job").text = PlayerConst.getJobNameById((PlayerConst.PlayerJobConst)data.job);

                    item.FindInChild<Button>("btn_agree").onClick = (o) => {

                        Singleton<TeamControl>.Instance.AgreeInvite(data.teamId, data.mapId); 
                        // Removal works on the list that was drawn, which after opening or
                        // clearing is TeamMode.InviteList itself. It removes every invite with the
                        // same teamId, so duplicate invites from one team vanish together.
                        list.RemoveAll(ti => ti.teamId == data.teamId);
                        // When invites remain the rows are redrawn; otherwise the view closes
                        // without a redraw.
                        if (list.Count > 0)
                        {
                            this.UpdateTeamList(list);
                        }
                        else
                        {
                            this.CloseView();
                        }

                    };
                    item.FindInChild<Button>("btn_refuse").onClick = (o) => {

                        // Refusing sends the team id and the row's roleId, whereas agreeing sends
                        // the team id and its target map.
                        Singleton<TeamControl>.Instance.TeamRejectInvite(data.teamId, data.roleId); 
                        list.RemoveAll(ti => ti.teamId == data.teamId);
                        if (list.Count > 0)
                        {
                            this.UpdateTeamList(list);
                        }
                        else
                        {
                            this.CloseView();
                        }
                    };
                }
                else
                {
                    this.teamListObj[i].SetActive(false);
                }
            }
            this.teamListGrid.Reposition();
        }
    }
}
