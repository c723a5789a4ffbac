using System;
using System.Collections;
using System.IO;
using com.game;
using com.game.module.main;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net;
using Game.Tests.Net;
using PCustomDataType;
using Proto;
using UnityEngine;
using Xunit;

namespace Game.Tests.Social
{
    // The team module's classes are internal to the game: reached through Internal.
    [Collection("AppNet")]
    public class TeamTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Social/social.script");
        private object control;
        private object mode = Internal.Fresh("com.game.module.Team.TeamMode");

        public TeamTests()
        {
            MeVo.instance.Id = 1001;
            // The views keep their rows from an earlier test's (destroyed) objects otherwise.
            foreach (string view in new[] { "TeamInfoView", "TeamSelectView", "TeamAppliedListView", "TeamBeInviteView" })
            {
                Internal.Fresh("com.game.module.Team." + view);
            }
            // Singleton<TeamControl> (the views call it) with its handlers on this session's Main.
            control = typeof(ServerSession).GetMethod("Listen").MakeGenericMethod(Internal.Type("com.game.module.Team.TeamControl")).Invoke(null, null);
        }

        public void Dispose()
        {
            server.Dispose();
            MapParser.Instance.MapId = 0;
        }

        private PTeam MyTeam
        {
            get { return (PTeam) Internal.Get(mode, "MyTeamInfo"); }
        }

        /// <summary>
        /// The main view's team tab, pressed with no team, opens the team list; its create button
        /// makes a team on the map I am on, the main city or the wild Field 1 (50-1, the list's
        /// leading "all" destination): the team info (50-2) becomes my team on that map, the main
        /// view's team panel shows me in its first row and the team info view opens, its target
        /// the map. Cy, taken on from its applicants list (50-9, 50-7), joins the team there, its
        /// target still the map. Its quit button (50-3) takes the team away again.
        /// </summary>
        [Theory]
        [InlineData(10000u, "Main city")]
        [InlineData(10001u, "Field 1")]
        public void TeamCreatedFromTheMainViewsTeamTabAndLeftFromItsView(uint mapId, string mapName)
        {
            MapParser.Instance.MapId = mapId;
            // The main view made by an earlier test is gone: its team panel starts afresh with the
            // new one, as at the start.
            Internal.Fresh("com.game.module.main.MainTeam");
            Singleton<MainView>.Instance.OpenView();
            server.StepUntil(() => Singleton<MainView>.Instance.IsOpened);
            GameObject tab = Singleton<MainLeftView>.Instance.FindChild("task/panel/btnTeam");
            if (!tab.GetComponent<UIToggle>().value)
            {
                UICamera.Click(tab);
            }
            // The tab acts on a press while it is on.
            UICamera.Press(tab, true);
            UICamera.Press(tab, false);
            object select = Internal.Instance("com.game.module.Team.TeamSelectView");
            Game.Tests.UI.UITest.StepUntil(() => (bool) Internal.Get(select, "IsOpened"));

            UICamera.Click((GameObject) Internal.Call(select, "FindChild", "btn_create"));
            server.StepUntil(() => MyTeam != null);
            Assert.Equal(77u, MyTeam.teamId);
            Assert.Equal(mapId, MyTeam.mapId);
            object info = Internal.Instance("com.game.module.Team.TeamInfoView");
            Game.Tests.UI.UITest.StepUntil(() => (bool) Internal.Get(info, "IsOpened"));
            Assert.Equal(mapName, ((GameObject) Internal.Call(info, "FindChild", "btn_target/label")).GetComponent<UILabel>().text);
            object panel = Internal.Instance("com.game.module.main.MainTeam");
            Assert.Equal("Hero", ((GameObject) Internal.Call(panel, "FindChild", "members/0/info/name")).GetComponent<UILabel>().text);

            Press(info, "left/btn_list");
            server.StepUntil(() => Internal.Get(mode, "ApplyList") != null);
            GameObject row = (GameObject) Internal.Call(Internal.Instance("com.game.module.Team.TeamAppliedListView"), "FindChild", "teamlist/grid/0");
            UICamera.Click(row.FindInChild<Button>("btn_agree").gameObject);
            server.StepUntil(() => MyTeam.list.Count == 2);
            Assert.Equal(mapName, ((GameObject) Internal.Call(info, "FindChild", "btn_target/label")).GetComponent<UILabel>().text);

            // Closed, and opened again by the team tab, which stays on: its rows and map list are
            // the new object's.
            Press(info, "btn_close");
            UICamera.Press(tab, true);
            UICamera.Press(tab, false);
            Game.Tests.UI.UITest.StepUntil(() => (bool) Internal.Get(info, "IsOpened"));
            Assert.Equal("Cy", ((GameObject) Internal.Call(info, "FindChild", "teamlist/grid/" + MyTeam.list[1].id + "/name")).GetComponent<UILabel>().text);
            Assert.Equal("当前地图", ((GameObject) Internal.Call(info, "FindChild", "superMapList/superMapList/grid/0/name")).GetComponent<UILabel>().text);

            Press(info, "btn_quit");
            server.StepUntil(() => MyTeam == null);
        }

        /// <summary>
        /// Creating a team while in one is refused with code 1203: no team info follows.
        /// </summary>
        [Fact]
        public void CreatingATeamWhileInOneIsRefused()
        {
            Internal.Set(mode, "isCreateTram", false);
            PressCreate(10003u);
            server.StepUntil(() => MessageManager.messages.Count >= 1);
            Assert.Equal("You are already in a team", MessageManager.messages[0]);
            Assert.False((bool) Internal.Get(mode, "isCreateTram"));
            Assert.Null(MyTeam);
        }

        private static void Press(object view, string path)
        {
            UICamera.Click((GameObject) Internal.Call(view, "FindChild", path));
        }

        /// <summary>
        /// The team view closed by its button, then the main view's team panel, opened anew in the
        /// main city by the team tab, as at the start.
        /// </summary>
        private object OpenMainTeamPanel(object info)
        {
            Press(info, "btn_close");
            Internal.Fresh("com.game.module.main.MainTeam");
            Game.Tests.UI.UITest.OpenMainViewInTheCity(server);
            GameObject tab = Singleton<MainLeftView>.Instance.FindChild("task/panel/btnTeam");
            if (!tab.GetComponent<UIToggle>().value)
            {
                UICamera.Click(tab);
            }
            object panel = Internal.Instance("com.game.module.main.MainTeam");
            Game.Tests.UI.UITest.StepUntil(() => (bool) Internal.Get(panel, "IsOpened"));
            return panel;
        }

        /// <summary>
        /// The team list's create button pressed on map mapId: it makes the team on the map I am on.
        /// </summary>
        private void PressCreate(uint mapId)
        {
            MapParser.Instance.MapId = mapId;
            object select = Internal.Instance("com.game.module.Team.TeamSelectView");
            Internal.Call(select, "OpenView", false, 0u);
            Game.Tests.UI.UITest.StepUntil(() => (bool) Internal.Get(select, "IsOpened"));
            Press(select, "btn_create");
        }

        /// <summary>Makes a team from the team list's create button and waits for its info view.</summary>
        private object CreateTeamAndOpenItsView(uint mapId)
        {
            PressCreate(mapId);
            server.StepUntil(() => MyTeam != null);
            object info = Internal.Instance("com.game.module.Team.TeamInfoView");
            Game.Tests.UI.UITest.StepUntil(() => (bool) Internal.Get(info, "IsOpened"));
            Assert.True((bool) Internal.Get(info, "IsOpened"));
            return info;
        }

        /// <summary>
        /// The leader opens the applicants list from the team view (50-9 asked), sees Cy and takes
        /// him on (50-7): Cy leaves the list and the new team info has him in it.
        /// </summary>
        [Fact]
        public void LeaderTakesAnApplicantOnFromTheApplicantsList()
        {
            object info = CreateTeamAndOpenItsView(10000u);
            Press(info, "left/btn_list");
            object applied = Internal.Instance("com.game.module.Team.TeamAppliedListView");
            server.StepUntil(() => Internal.Get(mode, "ApplyList") != null);
            GameObject row = ((GameObject) Internal.Call(applied, "FindChild", "teamlist/grid/0"));
            Assert.True(row.activeSelf);
            Assert.Equal("Cy", row.FindInChild<UILabel>("name").text);

            UICamera.Click(row.FindInChild<Button>("btn_agree").gameObject);
            server.StepUntil(() => MyTeam.list.Count == 2);
            Assert.Empty((IList) Internal.Get(mode, "ApplyList"));
            Assert.False(row.activeSelf);
            Assert.Equal("Cy", MyTeam.list[1].name);
            // The team view shows him in the second slot with his own model alone.
            Transform slot = ((GameObject) Internal.Call(info, "FindChild", "teamlist/grid")).transform.GetChild(1);
            Assert.Equal("Cy", slot.gameObject.FindInChild<UILabel>("name").text);
            Assert.Equal(1, slot.Find("item").childCount);
        }

        /// <summary>
        /// A free slot of my team's view opens the invite list on my friends who may join (50-13):
        /// Bo's row invites him (50-4), and the server answers that he is in a team already (1216).
        /// </summary>
        [Fact]
        public void FriendInvitedFromTheTeamViewIsInATeamAlready()
        {
            Com.Game.Module.Friend.FriendControl friends = ServerSession.Listen<Com.Game.Module.Friend.FriendControl>();
            friends.SendRequestForFriendInfo();
            server.StepUntil(() => Singleton<Com.Game.Module.Friend.FriendMode>.Instance.friendsList.Count == 1);
            object invite = Internal.Fresh("com.game.module.Team.TeamInviteView");
            object info = CreateTeamAndOpenItsView(10000u);

            Press(info, "addList/0");
            GameObject row = null;
            server.StepUntil(() => (bool) Internal.Get(invite, "IsOpened") && (row = (GameObject) Internal.Call(invite, "FindChild", "teamlist/grid/0")).activeSelf && row.FindInChild<UILabel>("name").text == "Bo");
            UICamera.Click(row.FindInChild<Button>("btn_inv").gameObject);
            Assert.Contains("组队邀请已发出", server.Shown);
            server.StepUntil(() => server.Shown.Contains("That player is in a team already"));
            Singleton<Com.Game.Module.Friend.FriendMode>.Instance.Clear();
        }

        /// <summary>
        /// The leader's clear button in the applicants list (50-8) empties it and hides Cy's row.
        /// </summary>
        [Fact]
        public void LeaderClearsTheApplicantsList()
        {
            object info = CreateTeamAndOpenItsView(10000u);
            Press(info, "left/btn_list");
            object applied = Internal.Instance("com.game.module.Team.TeamAppliedListView");
            server.StepUntil(() => Internal.Get(mode, "ApplyList") != null);
            GameObject row = ((GameObject) Internal.Call(applied, "FindChild", "teamlist/grid/0"));
            Assert.True(row.activeSelf);

            Press(applied, "btn_clear");
            server.StepUntil(() => ((IList) Internal.Get(mode, "ApplyList")).Count == 0);
            Assert.False(row.activeSelf);
        }

        /// <summary>
        /// The leader opens the menu on Di's slot in the team view: kicking him (50-10) leaves me
        /// alone in the team.
        /// </summary>
        [Fact]
        public void LeaderKicksAMemberFromTheMemberMenu()
        {
            object info = CreateTeamAndOpenItsView(10002u);
            GameObject slot = ((GameObject) Internal.Call(info, "FindChild", "teamlist/grid/1000000004"));
            UICamera.Click(slot);
            Assert.True(((GameObject) Internal.Call(info, "FindChild", "social/Grid/btn_quit")).activeSelf);

            Press(info, "social/Grid/btn_quit");
            server.StepUntil(() => MyTeam.list.Count == 1);
            Assert.Equal(1001ul, MyTeam.list[0].id);
            Assert.True((bool) Internal.Call(mode, "IsLeader"));
        }

        /// <summary>
        /// The private chat of Di's menu asks for his info (10-10), whose answer opens the friend
        /// view on the chat with him.
        /// </summary>
        [Fact]
        public void PrivateChatFromAMembersMenuOpensTheFriendViewOnHisChat()
        {
            ServerSession.Listen<Com.Game.Module.Chat.ChatControl>();
            ServerSession.Listen<Com.Game.Module.Friend.FriendControl>();
            object friends = Internal.Fresh("Com.Game.Module.Friend.FriendView");
            object info = CreateTeamAndOpenItsView(10002u);
            GameObject slot = ((GameObject) Internal.Call(info, "FindChild", "teamlist/grid/1000000004"));
            UICamera.Click(slot);

            Press(info, "social/Grid/btn_siliao");
            server.StepUntil(() => (bool) Internal.Get(friends, "IsOpened"));
            Assert.Equal(1000000004ul, Singleton<Com.Game.Module.Chat.PrivateChatMode>.Instance.PrivChatOpenViewRoleId);
        }

        /// <summary>
        /// Handing the lead to Di from his menu (50-32): the server names the new leader and the
        /// new team info has Di leading, so I am no longer the leader.
        /// </summary>
        [Fact]
        public void LeaderHandsTheLeadToAMember()
        {
            object info = CreateTeamAndOpenItsView(10002u);
            GameObject slot = ((GameObject) Internal.Call(info, "FindChild", "teamlist/grid/1000000004"));
            UICamera.Click(slot);
            Assert.True(((GameObject) Internal.Call(info, "FindChild", "social/Grid/btn_change")).activeSelf);

            Press(info, "social/Grid/btn_change");
            server.StepUntil(() => !(bool) Internal.Call(mode, "IsLeader"));
            Assert.Contains("已转移队长给Di", server.Shown);
            Assert.Equal(1000000004ul, MyTeam.list.Find(m => m.pos == 1).id);
        }

        /// <summary>
        /// Di asks me, the leader, for the lead (pushed, 50-33): the prompt names him, and agreeing
        /// (50-34) hands him the lead.
        /// </summary>
        [Fact]
        public void LeaderAgreesToAMembersRequestToLead()
        {
            CreateTeamAndOpenItsView(10002u);
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 50);
            proto_util.writeUByte(ms, 33);
            proto_util.writeUShort(ms, 0);             // code
            proto_util.writeUInt(ms, 0);               // isSelf: another member asks
            proto_util.writeString(ms, "Di");
            proto_util.writeUInt(ms, 1000000004);
            byte[] bytes = ms.ToArray();
            NetData frame = new NetData(bytes.Length);
            bytes.CopyTo(frame.GetBuffer(), 0);
            AppNet.main.PushData(frame);
            UILabel prompt = null;
            server.StepUntil(() => (prompt = Array.Find(UnityEngine.Object.FindObjectsOfType<UILabel>(), l => l.name == "label" && l.transform.parent.name == "tanchuang1" && l.gameObject.activeInHierarchy)) != null);
            Assert.Equal("Di申请成为队长，是否同意？", prompt.text);

            server.PressConfirmOk();
            server.StepUntil(() => !(bool) Internal.Call(mode, "IsLeader"));
            Assert.Contains("队长转移成功", server.Shown);
        }

        /// <summary>
        /// The leader calls the members to follow from the main view's team panel (50-24): the call
        /// is confirmed and the follow state (50-23) turns on.
        /// </summary>
        [Fact]
        public void LeaderCallsTheMembersToFollow()
        {
            MeVo.instance.TeamFollowState = false;
            object info = CreateTeamAndOpenItsView(10002u);
            // The team view shows a leader no call: the main view's team panel has it.
            Press(OpenMainTeamPanel(info), "btn_cf");
            server.StepUntil(() => MeVo.instance.TeamFollowState);
            Assert.Contains("已发出召唤", server.Shown);
            Assert.Contains("队员开始跟随你", server.Shown);
            MeVo.instance.TeamFollowState = false;
        }

        /// <summary>
        /// With the main view's team panel open, I hand the lead to Di from his menu (50-32): the
        /// panel now offers me, a member, the stop button.
        /// </summary>
        [Fact]
        public void TeamPanelOffersTheStopButtonOnceILeadNoMore()
        {
            object info = CreateTeamAndOpenItsView(10002u);
            GameObject stop = (GameObject) Internal.Call(OpenMainTeamPanel(info), "FindChild", "btn_rmcf");
            Assert.False(stop.activeSelf);
            Internal.Call(info, "OpenView");
            Game.Tests.UI.UITest.StepUntil(() => (bool) Internal.Get(info, "IsOpened"));
            UICamera.Click((GameObject) Internal.Call(info, "FindChild", "teamlist/grid/1000000004"));
            Press(info, "social/Grid/btn_change");
            server.StepUntil(() => !(bool) Internal.Call(mode, "IsLeader"));
            Assert.True(stop.activeSelf);
        }

        /// <summary>
        /// A member of Bo's team follows him from the team view (50-26): the follow state (50-23)
        /// turns on with the member's message; stopping from the main view's team panel (50-27)
        /// turns it off.
        /// </summary>
        [Fact]
        public void MemberFollowsTheLeaderFromTheTeamViewAndStops()
        {
            MeVo.instance.TeamFollowState = false;
            Internal.Call(control, "ApplyTeam", 90u);
            server.StepUntil(() => MyTeam != null);
            object info = Internal.Instance("com.game.module.Team.TeamInfoView");
            Internal.Call(info, "OpenView");
            Game.Tests.UI.UITest.StepUntil(() => (bool) Internal.Get(info, "IsOpened"));

            Press(info, "left/btn_cf");
            server.StepUntil(() => MeVo.instance.TeamFollowState);
            Assert.Contains("你开始跟随队长", server.Shown);
            // The team view has no stop: the main view's team panel has it.
            Press(OpenMainTeamPanel(info), "btn_rmcf");
            server.StepUntil(() => !MeVo.instance.TeamFollowState);
            Assert.Contains("你已取消跟随队长", server.Shown);
        }

        /// <summary>
        /// With no team, the team picker lists the teams (50-15): joining Bo's from its row
        /// (50-6) makes his team mine, and the picker gives way to the team's info view.
        /// </summary>
        [Fact]
        public void JoiningATeamFromTheTeamListMakesItMine()
        {
            object select = Internal.Instance("com.game.module.Team.TeamSelectView");
            Internal.Call(select, "OpenView", false, 0u);
            GameObject row = null;
            server.StepUntil(() => (row = (GameObject) Internal.Call(select, "FindChild", "teamlist/grid/0")).activeSelf);
            Assert.Equal("Bo", row.FindInChild<UILabel>("name").text);
            Assert.Equal("的队伍(1/4)", row.FindInChild<UILabel>("Num").text);

            UICamera.Click(row.FindInChild<Button>("btn_join").gameObject);
            server.StepUntil(() => MyTeam != null);
            Assert.Equal(90u, MyTeam.teamId);
            Game.Tests.UI.UITest.StepUntil(() => !(bool) Internal.Get(select, "IsOpened"));
            Assert.False((bool) Internal.Get(select, "IsOpened"));
            Assert.True((bool) Internal.Get(Internal.Instance("com.game.module.Team.TeamInfoView"), "IsOpened"));
        }

        /// <summary>
        /// The team list's wolf hunt destination (one map, the wolf den) lists that map's teams
        /// (50-15): Eve's. The refresh button asks for the same map's teams again.
        /// </summary>
        [Fact]
        public void TeamListRefreshKeepsTheDestinationsTeams()
        {
            object select = Internal.Instance("com.game.module.Team.TeamSelectView");
            Internal.Call(select, "OpenView", false, 0u);
            Game.Tests.UI.UITest.StepUntil(() => (bool) Internal.Get(select, "IsOpened"));
            Press(select, "targetlist/grid/281");
            UILabel leader = ((GameObject) Internal.Call(select, "FindChild", "teamlist/grid/0")).FindInChild<UILabel>("name");
            server.StepUntil(() => leader.text == "Eve");

            Internal.Set(select, "CurDate", null);
            Press(select, "btn_flash");
            server.StepUntil(() => Internal.Get(select, "CurDate") != null);
            Assert.Equal("Eve", leader.text);
        }

        /// <summary>
        /// The leader's auto-join tick in the team view starts as the team has it; unticking it
        /// (50-12) turns it off for the team.
        /// </summary>
        [Fact]
        public void UntickingAutoJoinInTheTeamViewTurnsItOff()
        {
            object info = CreateTeamAndOpenItsView(10000u);
            UIToggle auto = ((GameObject) Internal.Call(info, "FindChild", "auto")).GetComponent<UIToggle>();
            Assert.True(auto.value);

            UICamera.Click(auto.gameObject);
            server.StepUntil(() => !MyTeam.autoJoin);
        }

        /// <summary>
        /// The leader's target button opens the map picker (its sub-map list still closed) and
        /// closes it again; the wolf den (level 10) picked from
        /// it becomes the team's target from level 10 (50-11) and the button shows it. The dragon
        /// lair (level 40, above my level 12) is refused and nothing is sent.
        /// </summary>
        [Fact]
        public void LeaderPicksTheTeamsTargetFromTheMapPicker()
        {
            object info = CreateTeamAndOpenItsView(10000u);
            // The picker is closed as the view opens, as its prefab keeps it.
            GameObject grid = (GameObject) Internal.Call(info, "FindChild", "superMapList/superMapList/grid");
            Assert.False(grid.activeInHierarchy);
            Press(info, "btn_target");
            Assert.True(grid.activeInHierarchy);
            Assert.False(((GameObject) Internal.Call(info, "FindChild", "superMapList/mapList")).activeInHierarchy);
            Press(info, "btn_target");
            Assert.False(grid.activeInHierarchy);
            Press(info, "btn_target");
            Assert.True(grid.activeInHierarchy);
            Func<string, UIToggle> row = name =>
            {
                foreach (Transform child in grid.transform)
                {
                    if (child.gameObject.activeSelf && child.gameObject.FindInChild<UILabel>("name").text == name)
                        return child.GetComponent<UIToggle>();
                }
                return null;
            };

            UICamera.Click(row("Dragon raid").gameObject);
            Assert.Contains("队员等级不足，不能选择该目标", server.Shown);
            // The refused pick closes the picker on the map chosen before: opened again.
            Assert.False(grid.activeInHierarchy);
            Press(info, "btn_target");
            UICamera.Click(row("Wolf hunt").gameObject);
            Assert.False(grid.activeInHierarchy);
            server.StepUntil(() => MyTeam.mapId == 18101);
            Assert.Equal(10, MyTeam.minLvl);
            Assert.Equal(1050, MyTeam.maxLvl);
            Assert.Equal("Wolf den", ((GameObject) Internal.Call(info, "FindChild", "btn_target/label")).GetComponent<UILabel>().text);
        }

        /// <summary>
        /// The team set view opens on the map I am on, from level 1 to 1050; its lower bound raised
        /// to 5 and its upper one lowered to 1049, OK makes the team (50-1) with that range as its
        /// target (50-11).
        /// </summary>
        [Fact]
        public void TeamSetViewMakesTheTeamWithTheLevelRangeChosen()
        {
            MapParser.Instance.MapId = 10000u;
            object set = Internal.Fresh("com.game.module.Team.TeamSetView");
            Internal.Call(set, "OpenView");
            Game.Tests.UI.UITest.StepUntil(() => (bool) Internal.Get(set, "IsOpened"));
            for (int i = 0; i < 4; i++)
            {
                Press(set, "lvl_low/btn_increase");
            }
            Press(set, "lvl_hight/btn_decrease");
            Assert.Equal("5", ((GameObject) Internal.Call(set, "FindChild", "lvl_low/use_count/Label")).GetComponent<UILabel>().text);
            Press(set, "btn_ok");
            server.StepUntil(() => MyTeam != null && MyTeam.maxLvl == 1049);
            Assert.Equal(10000u, MyTeam.mapId);
            Assert.Equal(5, MyTeam.minLvl);
        }

        /// <summary>A 50-4 invite as the server pushes it: Bo asks me (1001) into team 88 or 89.</summary>
        private static NetData Invite(uint teamId)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 50);
            proto_util.writeUByte(ms, 4);
            proto_util.writeUInt(ms, 10000);   // mapId
            proto_util.writeString(ms, "Bo");
            proto_util.writeUInt(ms, 30);      // lvl
            proto_util.writeString(ms, string.Empty);
            proto_util.writeUByte(ms, 2);      // job
            proto_util.writeUInt(ms, 2002);    // roleId
            proto_util.writeUByte(ms, 1);      // sex
            proto_util.writeUByte(ms, 0);      // turnLvl
            proto_util.writeUInt(ms, teamId);
            proto_util.writeUShort(ms, 0);     // code
            proto_util.writeUInt(ms, 4);       // channel
            proto_util.writeULong(ms, 1001);   // invitedId
            proto_util.writeUInt(ms, 5000);    // fight
            proto_util.writeUInt(ms, 100);     // maxLvl
            proto_util.writeUInt(ms, 1);       // minLvl
            proto_util.writeUInt(ms, 1);       // teamMemberNum
            proto_util.writeUInt(ms, 0);       // bubble
            proto_util.writeUInt(ms, 0);       // vip
            byte[] bytes = ms.ToArray();
            NetData frame = new NetData(bytes.Length);
            bytes.CopyTo(frame.GetBuffer(), 0);
            return frame;
        }

        /// <summary>
        /// Bo's invite (pushed, 50-4) waits in the invites view; taking it (50-5) closes the view
        /// and makes Bo's team mine, Bo leading.
        /// </summary>
        [Fact]
        public void TakingAnInviteFromTheInvitesViewJoinsThatTeam()
        {
            AppNet.main.PushData(Invite(88));
            server.Step(1);
            Assert.Single((IList) Internal.Get(mode, "InviteList"));
            // Nothing in the game opens this view (its opener is not in the source): opened here.
            object invites = Internal.Instance("com.game.module.Team.TeamBeInviteView");
            Internal.Call(invites, "OpenView");
            Game.Tests.UI.UITest.StepUntil(() => (bool) Internal.Get(invites, "IsOpened"));
            GameObject row = ((GameObject) Internal.Call(invites, "FindChild", "teamlist/grid/0"));
            Assert.Equal("Bo", row.FindInChild<UILabel>("name").text);
            Assert.Equal("Main city", row.FindInChild<UILabel>("target").text);

            UICamera.Click(row.FindInChild<Button>("btn_agree").gameObject);
            Assert.False((bool) Internal.Get(invites, "IsOpened"));
            server.StepUntil(() => MyTeam != null);
            Assert.Equal(88u, MyTeam.teamId);
            Assert.Equal("Bo", MyTeam.list.Find(m => m.pos == 1).name);
            Assert.False((bool) Internal.Call(mode, "IsLeader"));
            Assert.Contains("你加入了Bo的队伍", server.Shown);
        }

        /// <summary>
        /// With auto-decline on (set as the settings view does, through its setter) Bo's invite
        /// (pushed, 50-4) is declined at once (50-22 naming team 88 and Bo) and not stored.
        /// </summary>
        [Fact]
        public void AnInviteIsDeclinedAtOnceWithAutoDeclineOn()
        {
            Com.Game.Module.SystemSetting.SystemSettingMode settings = Singleton<Com.Game.Module.SystemSetting.SystemSettingMode>.Instance;
            settings.sysAutoDecline = true;
            try
            {
                AppNet.main.PushData(Invite(88));
                server.StepUntil(() => server.Shown.Contains("2002拒绝了你的组队邀请"));
                Assert.Empty((IList) Internal.Get(mode, "InviteList"));
            }
            finally
            {
                settings.sysAutoDecline = false;
            }
        }

        /// <summary>
        /// A full team (1209) refuses both a taken invite and an application; no team follows.
        /// </summary>
        [Fact]
        public void AFullTeamRefusesAnInviteTakenAndAnApplication()
        {
            Internal.Call(control, "AgreeInvite", 89u, 10000u);
            server.StepUntil(() => server.Shown.Count >= 1);
            Internal.Call(control, "ApplyTeam", 89u);
            server.StepUntil(() => server.Shown.Count >= 2);
            Assert.Equal(new[] { "The team is full", "The team is full" }, server.Shown.ToArray());
            Assert.Null(MyTeam);
        }
    }
}
