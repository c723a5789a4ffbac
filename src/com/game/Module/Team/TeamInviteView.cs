/*----------------------------------------------------------------
// 模块名：TeamInviteView
// 模块描述：---------邀请队伍界面
//----------------------------------------------------------------*/

using Assets.Scripts.com.game.consts;
using com.game.module.test;
using PCustomDataType;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace com.game.module.Team
{
    /// <summary>
    /// Invite window with three source tabs (friends, guild, nearby); the tab chosen when opening
    /// is switched on after the view opens, switching a tab on asks TeamControl for candidates, and
    /// the reply arrives through TeamMode as code 5 and fills the list.
    /// </summary>
    class TeamInviteView : BaseView<TeamInviteView>
    {
        public enum ToggleType
        {
            Friend,
            Guild,
            Near
        }

        private UIGrid teamListGrid;
        private GameObject teamListMode;
        /// <summary>
        /// Row objects kept and reused across refreshes; Init puts the prefab's template row in
        /// first, so the list starts with one entry that doubles as row 0.
        /// </summary>
        private List<GameObject> teamListObj = new List<GameObject>();

        private UIToggle tog_friend;
        private UIToggle tog_guild;
        private UIToggle tog_near;

        /// <summary>
        /// Tab to select once the view is open; OpenView sets it before base.OpenView so
        /// HandleAfterOpenView can read it.
        /// </summary>
        private ToggleType type;

        //视图资源路径
        public override string url
        {
            get { return "UI/team/TeamInviteView.assetbundle"; }
        }

        //视图层级
        public override ViewLayer layerType
        {
            get { return ViewLayer.HighLayer; }
        }

        public override bool isDestroy { get { return true; } }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate (GameObject o) { CloseView(); };
            teamListGrid = FindInChild<UIGrid>("teamlist/grid");
            // Every grid re-layout also resets the enclosing scroll view, so each refreshed list
            // starts from the scroll origin.
            teamListGrid.onReposition = this.FindInChild<UIScrollView>("teamlist").ResetPosition;
            teamListMode = FindChild("teamlist/grid/0");
            teamListObj.Add(teamListMode);
            tog_friend = FindInChild<UIToggle>("function/tog_friend");
            tog_friend.onStateChange = OnFunction;
            tog_guild = FindInChild<UIToggle>("function/tog_guild");
            tog_guild.onStateChange = OnFunction;
            tog_near = FindInChild<UIToggle>("function/tog_near");
            tog_near.onStateChange = OnFunction;
            // All tabs start off, so Init sends no request; the first one comes when
            // HandleAfterOpenView switches a tab on.
            tog_near.value = tog_guild.value = tog_friend.value = false;
        }
        /// <summary>
        /// Shared handler for all three tabs; UIToggle.current tells which one fired, and calls
        /// with state false are ignored, so only switching a tab on sends a request.
        /// </summary>
        private void OnFunction(bool state)
        {
            UIToggle tog = UIToggle.current;
            if (state)
            {//打开属性
                if (tog == tog_friend)
                {
                    Singleton<TeamControl>.Instance.GetAvailInviteFriend();
                }
                else if (tog == tog_guild)
                {
                    Singleton<TeamControl>.Instance.GetAvailInviteGuild();
                }
                else if (tog == tog_near)
                {
                    Singleton<TeamControl>.Instance.GetAvailInviteNear();
                }
            }
        }

        /// <summary>
        /// Defaults to the friend tab when no type is given.
        /// </summary>
        public void OpenView(ToggleType type= ToggleType.Friend)
        {
            this.type = type;
            base.OpenView();
        }
        protected override void HandleAfterOpenView()
        {
            switch (type)
            {
                case ToggleType.Friend:
                    // Setting the value fires onStateChange, which routes through OnFunction to
                    // the matching request.
                    tog_friend.value = true;
                    break;
                case ToggleType.Guild:
                    tog_guild.value = true;
                    break;
                case ToggleType.Near:
                    tog_near.value = true;
                    break;
            }
        }

        public override void RegisterUpdateHandler()
        {
            // Subscribe and unsubscribe must pair up, or a closed view keeps receiving list
            // updates.
            Singleton<TeamMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TeamMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            // Any other code is ignored; for code 5 the param must be a List<PTeamApply>, or the
            // cast below throws.
            if (code == 5)//队伍列表刷新
            {
                List<PTeamApply> list = (List<PTeamApply>)param;
                UpdateTeamList(list);
            }
        }

        private void UpdateTeamList(List<PTeamApply> list)
        {
            // Runs to the larger of the two counts: existing rows are refilled, missing rows are
            // cloned, and leftover rows are hidden. Example: with 3 rows and 5 items, rows 0-2 are
            // reused and 3-4 cloned; a later list of 2 hides rows 2-4. An empty list hides the
            // template row too.
            for (int i = 0; i < list.Count || i < teamListObj.Count; i++)
            {
                if (i < list.Count)
                {
                    PTeamApply item = list[i];
                    GameObject obj = null;
                    if (i < teamListObj.Count)
                    {
                        obj = teamListObj[i];
                    }
                    else
                    {
                        // New rows are copies of the template row, placed under the grid.
                        obj = NGUITools.AddChild(teamListGrid.gameObject, teamListMode);
                        teamListObj.Add(obj);
                    }
                    obj.SetActive(true);

                    NGUITools.FindInChild<UILabel>(obj, "name").text = item.name;
                    NGUITools.FindInChild<UILabel>(obj, "lvl").text = item.lvl + "级";
                    UISprite headSpr = NGUITools.FindInChild<UISprite>(obj, "item/head");
                    headSpr.SetHeadIcon(string.Empty, item.job,item.sex, item.turnLvl);
                    NGUITools.FindInChild<UILabel>(obj, "job").text = PlayerConst.getJobNameById((PlayerConst.PlayerJobConst)item.job);
                    // item is declared inside the loop body, so each button captures its own row's
                    // id; assigning onClick replaces the handler left on a reused row by the
                    // previous refresh.
                    NGUITools.FindInChild<Button>(obj, "btn_inv").onClick = delegate (GameObject o) { Singleton<TeamControl>.Instance.Invite(4, item.id); };
                }
                else
                {
                    // Surplus rows are only deactivated, so a later, longer list can reuse them.
                    teamListObj[i].SetActive(false);
                }
            }
            // Reposition also triggers onReposition, which resets the scroll view.
            teamListGrid.Reposition();
        }
    }
}
