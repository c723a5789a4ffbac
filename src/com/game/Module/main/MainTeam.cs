/*
 * Shows the player's team panel: one row per member, the team's exp bonus, and the follow buttons,
 * plus a popup for acting on a single member. Init looks the widgets up once and keeps the rows
 * already under the members grid as a reusable pool. On open, and on each team event from TeamMode
 * or TeamCopyMode, UpdateMyTeam switches between the no-team view and the grid. It also works out
 * whether the local player leads, and then has UpdateTeamList fill the pool. Clicking a row can
 * store that member in CurPTeamMember and open the popup, whose buttons all act on that stored
 * member and then hide the popup.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Chat;
using Com.Game.Module.Guild;
using Com.Game.Module.Role;
using Com.Game.Module.Friend;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.TeamCopy;
using com.game.module.Team;
using com.game.vo;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.main {
    /// <summary>
    /// 队伍界面
    /// </summary>
    class MainTeam : BaseView<MainTeam> {

        /// <summary>
        /// Grid that holds the member rows; it is hidden whenever there is no team.
        /// </summary>
        private UIGrid table;

        /// <summary>
        /// Row pool, filled from the grid's children in Init. Entry 0 is the template cloned when a
        /// team has more members than rows, so the grid must start with at least one child.
        /// </summary>
        private List<GameObject> teamListObj = new List<GameObject>();

        /// <summary>
        /// Shown in place of the grid when there is no team; its find and create buttons both open
        /// TeamSelectView.
        /// </summary>
        private GameObject none;

        private UILabel labExp;
        private GameObject expTips;

        private Button btn_cf;//确认/召集
        private Button btn_rmcf;//取消确认

        /// <summary>
        /// Caption of the follow button; UpdateMyTeam sets it from one of two language keys
        /// depending on meIsLeader.
        /// </summary>
        private UILabel labCf;
        private UILabel labRmCf;

        /// <summary>
        /// Member popup; a row click opens it, and its mask or any of its action buttons hides it.
        /// </summary>
        private GameObject TeamMembersManagementView;

        public override ViewLayer layerType {
            get {
                return ViewLayer.NoneLayer;
            }
        }
        UILabel MembersName;
        UILabel MembersID;
        UILabel MembersGuild;

        /// <summary>
        /// Member the popup was last filled with. Every popup action reads its id, so it only holds
        /// a value once a row click has opened the popup.
        /// </summary>
        PTeamMember CurPTeamMember;

        HeadSpriteIcon photo;

        UIGrid BtnGrid;

        Button btn_Roll;
        Button btn_SiLiao;
        Button btn_Cheack;
        Button btn_AddFriend;
        Button btn_Change;
        Button btn_Exit;
        Button btn_requestChange;

        /// <summary>
        /// True when the local player is the position-1 member of the current team; UpdateMyTeam
        /// sets it and OnCf uses it to choose between calling followers and following.
        /// </summary>
        bool meIsLeader;

        protected override void Init() {
            TeamMembersManagementView = FindChild("TeamMembersManagementView");
            MembersName = NGUITools.FindInChild<UILabel>(TeamMembersManagementView, "name");
            MembersID = NGUITools.FindInChild<UILabel>(TeamMembersManagementView, "ID");
            MembersGuild = NGUITools.FindInChild<UILabel>(TeamMembersManagementView, "guild");
            // HeadSpriteIcon and UITexture are added only if missing, so the portrait object ends
            // up with both components either way.
            photo = NGUITools.AddMissingComponent<HeadSpriteIcon>(NGUITools.FindChild(TeamMembersManagementView, "item"));
            NGUITools.AddMissingComponent<UITexture>(photo.gameObject);
            
            // The seven action buttons sit under the popup's grid and are bound to the handlers
            // below; UpdateBtnState decides which of them show.
            BtnGrid = NGUITools.FindInChild<UIGrid>(TeamMembersManagementView, "grid");
            btn_Roll = NGUITools.FindInChild<Button>(TeamMembersManagementView, "grid/btn_Roll");
            btn_Roll.onClick = OnRoll;
            btn_Change = NGUITools.FindInChild<Button>(TeamMembersManagementView, "grid/btn_Change");
            btn_Change.onClick = OnChange;
            btn_SiLiao = NGUITools.FindInChild<Button>(TeamMembersManagementView, "grid/btn_SiLiao");
            btn_SiLiao.onClick = OnSiLiao;
            btn_Cheack = NGUITools.FindInChild<Button>(TeamMembersManagementView, "grid/btn_Cheack");
            btn_Cheack.onClick = OnCheack;
            btn_AddFriend = NGUITools.FindInChild<Button>(TeamMembersManagementView, "grid/btn_AddFriend");
            btn_AddFriend.onClick = OnAddFriend;
            btn_Exit = NGUITools.FindInChild<Button>(TeamMembersManagementView, "grid/btn_Exit");
            btn_Exit.onClick = OnExit;
            btn_requestChange = NGUITools.FindInChild<Button>(TeamMembersManagementView, "grid/btn_requestChange");
            btn_requestChange.onClick = OnrequestChange;
            // Clicking the popup's mask closes it without acting on the member.
            NGUITools.FindInChild<Button>(TeamMembersManagementView, "mask").onClick = (go) =>
            {
               
                TeamMembersManagementView.SetActive(false);
            };

            table = this.FindInChild<UIGrid>("members");
            none = FindChild("none");

            labExp = this.FindInChild<UILabel>("expAdd");
            expTips = FindChild("expTips");

            btn_cf = this.FindInChild<Button>("btn_cf");
            btn_cf.onClick = OnCf;
            btn_rmcf = this.FindInChild<Button>("btn_rmcf");
            btn_rmcf.onClick = OnRmcf;

            labCf = this.FindInChild<UILabel>("btn_cf/label");
            labRmCf = this.FindInChild<UILabel>("btn_rmcf/label");

            this.FindInChild<UIWidgetContainer>("none/find").onClick = (o) => {
                Singleton<TeamSelectView>.Instance.OpenView();
            };

            this.FindInChild<UIWidgetContainer>("none/create").onClick = (o) => {
                Singleton<TeamSelectView>.Instance.OpenView();
            };

            // Enumerating a Transform yields its direct children, so each row already under the
            // grid becomes a pool slot, in hierarchy order.
            foreach (var group in table.transform)
            {
                teamListObj.Add(((Transform)group).gameObject);
            }
        }
        /// <summary>
        /// Fills the popup for one member and keeps that member in CurPTeamMember for the action
        /// handlers.
        /// </summary>
        void UpdateTeamMembersManagementView(PTeamMember ts)
        {
            CurPTeamMember = ts;
            MembersName.text = ts.name;
            MembersID.text = ts.id.ToString();
            // An empty guild name shows 暂无; otherwise the label shows the second entry of the
            // array GetGuildNameIcon returns.
            MembersGuild.text = ts.guildName != string.Empty ? Singleton<GuildMode>.Instance.GetGuildNameIcon(ts.guildName)[1] : "暂无";
    
            photo.SetInfo(ts.id, ts.job, ts.turnLvl, ts.customIcon, true, false, ts.sex, true);

            // Buttons are toggled first, then the grid is repositioned so the layout follows the
            // new set of visible buttons.
            UpdateBtnState(ts);
            BtnGrid.Reposition();
        }
        /// <summary>
        /// Chooses the visible popup buttons from whether the local player leads and which member
        /// is shown. Viewing yourself shows only Exit. A leader viewing a member with id at or
        /// above 1000000000 gets everything except Exit and request-leadership; below that id, only
        /// kick. A non-leader viewing the leader (pos 1) gets chat, view, add-friend and
        /// request-leadership. For other members, ids at or above 1000000000 give chat, view and
        /// add-friend, and lower ids give nothing. Example: a leader clicking id 1000000005 sees
        /// kick, chat, view, add-friend and transfer.
        /// </summary>
        void UpdateBtnState(PTeamMember ts)
        {
            if (Singleton<TeamMode>.Instance.IsLeader())
            {
                if (ts.id == MeVo.instance.Id)
                {
                    btn_Roll.SetActive(false);
                    btn_SiLiao.SetActive(false);
                    btn_Cheack.SetActive(false);
                    btn_AddFriend.SetActive(false);
                    btn_Change.SetActive(false);
                    btn_Exit.SetActive(true);
                    btn_requestChange.SetActive(false);
                }
                else
                {
                    if (ts.id >= 1000000000)
                    {
                        btn_Roll.SetActive(true);
                        btn_SiLiao.SetActive(true);
                        btn_Cheack.SetActive(true);
                        btn_AddFriend.SetActive(true);
                        btn_Change.SetActive(true);
                        btn_Exit.SetActive(false);
                        btn_requestChange.SetActive(false);
                    }
                    else
                    {
                        btn_Roll.SetActive(true);
                        btn_SiLiao.SetActive(false);
                        btn_Cheack.SetActive(false);
                        btn_AddFriend.SetActive(false);
                        btn_Change.SetActive(false);
                        btn_Exit.SetActive(false);
                        btn_requestChange.SetActive(false);
                    }
                }
                
            }
            else
            {
                if (ts.id == MeVo.instance.Id)
                {
                    btn_Roll.SetActive(false);
                    btn_SiLiao.SetActive(false);
                    btn_Cheack.SetActive(false);
                    btn_AddFriend.SetActive(false);
                    btn_Change.SetActive(false);
                    btn_Exit.SetActive(true);
                    btn_requestChange.SetActive(false);
                }
                else
                {
                    if (ts.pos == 1)
                    {
                        btn_Roll.SetActive(false);
                        btn_SiLiao.SetActive(true);
                        btn_Cheack.SetActive(true);
                        btn_AddFriend.SetActive(true);
                        btn_Change.SetActive(false);
                        btn_Exit.SetActive(false);
                        btn_requestChange.SetActive(true);
                    }
                    else
                    {
                        if (ts.id >= 1000000000)
                        {
                            btn_Roll.SetActive(false);
                            btn_SiLiao.SetActive(true);
                            btn_Cheack.SetActive(true);
                            btn_AddFriend.SetActive(true);
                            btn_Change.SetActive(false);
                            btn_Exit.SetActive(false);
                            btn_requestChange.SetActive(false);
                        }
                        else
                        {
                            btn_Roll.SetActive(false);
                            btn_SiLiao.SetActive(false);
                            btn_Cheack.SetActive(false);
                            btn_AddFriend.SetActive(false);
                            btn_Change.SetActive(false);
                            btn_Exit.SetActive(false);
                            btn_requestChange.SetActive(false);
                        }
                    }
                }
            }
        }
        //_________________队员管理的一系列方法

        //T除
        void OnRoll(GameObject go) {
            // Sends the kick request for the stored member and hides the popup; the rows are not
            // touched here.
            Singleton<TeamControl>.Instance.KickOther(CurPTeamMember.id);
            TeamMembersManagementView.SetActive(false);
        }
        //私聊
        void OnSiLiao(GameObject go)
        {
            Singleton<ChatMode>.Instance.requestChatRoleInfo(CurPTeamMember.id, 1);
            TeamMembersManagementView.SetActive(false);
        }
        //查看
        void OnCheack(GameObject go) {
            Singleton<OtherInfoView>.Instance.OpenView(CurPTeamMember.id);
            TeamMembersManagementView.SetActive(false);
        }
        //加好友
        void OnAddFriend(GameObject go) {
            Singleton<FriendControl>.Instance.SendFriendAskInfo(CurPTeamMember.id);
            TeamMembersManagementView.SetActive(false);
        }
        //转让队长
        void OnChange(GameObject go) {
            Singleton<TeamControl>.Instance.TeamTransferLeader(CurPTeamMember.id);
            TeamMembersManagementView.SetActive(false);
        }
        //退出队伍
        void OnExit(GameObject go) {
            Singleton<TeamControl>.Instance.QuitTeam();
            // After the quit request is sent, TeamMode's isExit flag is set.
            Singleton<TeamMode>.Instance.isExit = true;
            TeamMembersManagementView.SetActive(false);
        }
        //请求队长
        void OnrequestChange(GameObject go) {
            Singleton<TeamControl>.Instance.RequestTeamTransferLeader();
            TeamMembersManagementView.SetActive(false);
        }

        //取消跟随
        void OnRmcf(GameObject go) {
            Singleton<TeamControl>.Instance.ExitFollow();
        }


        /// <summary>
        /// 召集成员UIBtn
        /// </summary>
        void OnCf(GameObject go) {
            // The same button calls the team to follow when the local player leads, and otherwise
            // follows the leader; UpdateMyTeam gives it the matching caption.
            if (meIsLeader) {
                Singleton<TeamControl>.Instance.CallFollow();
            } else {
                Singleton<TeamControl>.Instance.FollowLeader();
            }
        }


        /// <summary>
        /// Fills the panel from TeamMode's stored team and exp rate on open, instead of waiting for
        /// the next event.
        /// </summary>
        protected override void HandleAfterOpenView() {
            UpdateMyTeam(Singleton<TeamMode>.Instance.MyTeamInfo);
            UpdateExp(Singleton<TeamMode>.Instance.ExpAddRate);
        }

        /// <summary>
        /// CancelUpdateHandler removes exactly these two subscriptions, so any source added here
        /// needs a matching removal there.
        /// </summary>
        public override void RegisterUpdateHandler() {
            Singleton<TeamMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<TeamCopyMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler() {
            Singleton<TeamMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<TeamCopyMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        /// <summary>
        /// From TeamMode, code 4 carries a PTeam and code 6 a boxed uint exp rate. From
        /// TeamCopyMode, only code 4 is handled. Other codes and senders are ignored. The casts
        /// rely on those payload types: a null PTeam passes through to the no-team branch, but a
        /// non-uint payload for code 6 throws InvalidCastException.
        /// </summary>
        void DataUpdatedWithParam(object sender, int code, object param) {
            if (sender == Singleton<TeamMode>.Instance)
            {
                switch (code) {
                    case 4:
                        PTeam teams = (PTeam)param;
                        UpdateMyTeam(teams);
                        break;
                    case 6:
                        UpdateExp((uint)param);
                        break;
                }
            }
            else if (sender == Singleton<TeamCopyMode>.Instance){
                if (code == 4) {
                    PTeam teams = (PTeam)param;
                    UpdateMyTeam(teams);
                }
            }
           
            
        }



        /// <summary>
        /// Example: a rate of 15 shows as "15%".
        /// </summary>
        void UpdateExp(uint exp) {
            labExp.text = exp + "%";
           
        }
        /// <summary>
        /// Leader's map and instance, copied from the leader on every UpdateTeamList call.
        /// </summary>
        uint leaderMapId = 0;
        uint leaderInstance = 0;
        /// <summary>
        /// A null team shows the no-team view, hides the grid and both follow buttons, and stops
        /// there. Otherwise it recomputes leadership, refills the rows and sets the button
        /// captions.
        /// </summary>
        void UpdateMyTeam(PTeam info) {
            if (info == null) {
                none.SetActive(true);
                table.SetActive(false);
            } else {
                none.SetActive(false);
                table.SetActive(true);
            }

            btn_cf.SetActive(info != null);//确认跟随
            btn_rmcf.SetActive(info != null && !meIsLeader);//取消跟随

            if (info == null)
            {
                return;
            }
            // Leadership needs both conditions on the same member: position 1 and the local
            // player's id.
            meIsLeader = info.list.Find(m => m.pos == 1 && m.id == MeVo.instance.Id) != null;
            // Set again now that meIsLeader reflects this team, because the earlier call used the
            // flag left from the previous update.
            btn_rmcf.SetActive(!meIsLeader);//取消跟随
           

            UpdateTeamList(info.list, meIsLeader);

            labCf.text = meIsLeader ? LanguageManager.GetWord("MainTeam_100") : LanguageManager.GetWord("MainTeam_200");
            labRmCf.text = LanguageManager.GetWord("MainTeam_600");
        }
        SysMapVo mapVo;
        /// <summary>
        /// Walks up to the larger of the member count and the pool size. For example, 3 members and
        /// 5 rows fill rows 0 to 2 and switch rows 3 and 4 to their desc state with a no-op click.
        /// With 6 members and 5 rows, row 0 is cloned for the sixth member and added to the pool,
        /// so later updates reuse it.
        /// </summary>
        void UpdateTeamList(List<PTeamMember> list, bool meIsLeader) {
           
            // Expects a member at position 1, since the leader's fields are read without a null
            // check.
            PTeamMember leader = list.Find(o => o.pos == 1);
            leaderInstance = leader.instance;
            leaderMapId = leader.mapId;
            //一起更新
            for (int i = 0; i < list.Count || i < teamListObj.Count; ++i) {
                if (i < list.Count) {
                    PTeamMember info = list[i];
                    GameObject item = null;
                    if (i < teamListObj.Count) {
                        item = teamListObj[i];
                    } else {
                        // The clone becomes a child of the grid, so the Reposition at the end lays
                        // it out with the others.
                        item = NGUITools.AddChild(table.gameObject, teamListObj[0]);
                        teamListObj.Add(item);
                    }

                    //显示成员信息
                    NGUITools.FindChild(item, "info").SetActive(true);
                    NGUITools.FindChild(item, "desc").SetActive(false);
                    //名称
                    NGUITools.FindInChild<UILabel>(item, "info/name").text = info.name;

                    //等级
                    NGUITools.FindInChild<UILabel>(item, "info/lvl").text = info.lvl + "级";

                    //职业图标
                    UISprite icon = NGUITools.FindInChild<UISprite>(item, "info/icon");
                    // Only jobs 1 to 3 set a sprite; any other job leaves the sprite the reused
                    // row already had.
                    switch (info.job) {
                        case 1:
                            icon.spriteName = "create_zhanshi_1";
                            break;
                        case 2:
                            icon.spriteName = "create_fashi_1";
                            break;
                        case 3:
                            icon.spriteName = "create_sheshou_1";
                            break;
                    }

                    //状态图标
                    UISprite stateIcon = NGUITools.FindInChild<UISprite>(item, "info/stateIcon");
                    mapVo = BaseDataMgr.instance.GetDataById<SysMapVo>(info.mapId);

                   

                    // The leader badge takes precedence over the follow mark (sn 1). Each sprite
                    // gets its own size, and any other member has its state sprite cleared.
                    if (info.pos == 1) {
                        stateIcon.spriteName = "duizhang";
                        stateIcon.SetDimensions(44, 26);
                    } else if (info.sn == 1) {
                        stateIcon.spriteName = "gensui";
                        stateIcon.SetDimensions(22, 24);
                    } else {
                        stateIcon.spriteName = string.Empty;
                    }

                    // info is declared inside the loop, so each closure captures its own member,
                    // and the handler is replaced on every update. A click does nothing when the
                    // member's id is below 1000000000 and TeamMode says the local player is not
                    // leader.
                    NGUITools.FindInChild<Button>(teamListObj[i], "bg").onClick = (o) => {
                        if (info.id < 1000000000 && !Singleton<TeamMode>.Instance.IsLeader())
                        {
                            return;
                        }
                        else
                        {
                            TeamMembersManagementView.SetActive(true);

                            UpdateTeamMembersManagementView(info);
                        }
                    };
                } else {
                    NGUITools.FindChild(teamListObj[i], "info").SetActive(false);
                    NGUITools.FindChild(teamListObj[i], "desc").SetActive(true);
                    // Empty rows get a no-op handler, which replaces a handler from an earlier
                    // update that would otherwise open the popup for a member no longer shown.
                    NGUITools.FindInChild<Button>(teamListObj[i], "bg").onClick = (o) => { };
                }
            }
            // Repositioned last, so rows cloned during this pass are laid out too.
            table.Reposition();
        }

    }
}
