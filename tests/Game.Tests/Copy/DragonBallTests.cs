using System;
using Assets.Scripts.com.game.module.DungeonTeam;
using com.game;
using com.game.module.test;
using Com.Game.Module.TeamCopy;
using com.game.vo;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Copy
{
    // The dragon-ball snatch as the program joins it: its screen (UI guide 409) asks for the
    // entries left (DragonBallControl -> DragonBallModel) and shows them with the team size and
    // reward, and its match button matches into the activity's team map through TeamCopyMode,
    // which opens the matching view; its enter starts a team's ready check (TeamConfirmControl,
    // TeamConfirmModel, DungeonTeamConfirmView). Answered by the server stand-in from copy.script.
    [Collection("AppNet")]
    public class DragonBallTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Copy/copy.script");

        public DragonBallTests()
        {
            ServerSession.Fresh<DragonBallControl>();
            ServerSession.Fresh<DragonBallModel>();
            ServerSession.Fresh<DragonBallView>();
            ServerSession.Fresh<TeamCopyControl>();
            ServerSession.Fresh<TeamCopyMode>();
            ServerSession.Fresh<TeamCopyMatchView>();
        }

        public void Dispose()
        {
            session.Dispose();
        }

        [Fact]
        public void ScreenShowsTheEntriesLeftAndItsMatchButtonMatchesIntoTheTeamMap()
        {
            Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(409);
            DragonBallView view = Singleton<DragonBallView>.Instance;
            UILabel entries = null;
            session.StepUntil(() => view.IsOpened && (entries = view.FindInChild<UILabel>("enter_num/num")).text == "2/3");
            Assert.Equal("3", view.FindInChild<UILabel>("obtain/sum").text);
            Assert.True(view.FindChild("obtain/1").activeSelf);
            Assert.False(view.FindChild("obtain/2").activeSelf);

            Button match = view.FindInChild<Button>("btns/mach_btn");
            UICamera.Click(match.gameObject);
            session.StepUntil(() => Singleton<TeamCopyMode>.Instance.isMatching && Singleton<TeamCopyMatchView>.Instance.IsOpened);
            Assert.Equal(17001u, Singleton<TeamCopyMode>.Instance.mapId);
        }

        /// <summary>
        /// On a wild map the leader of a team of three (Cy a robot, Di a player) presses the
        /// screen's enter: the ready check goes to the server (49_5) and its answer opens the
        /// check with the members, Di not ready yet.
        /// </summary>
        [Fact]
        public void EnterAsLeaderOfThreeOpensTheReadyCheckWithTheMembers()
        {
            object team = Internal.Fresh("com.game.module.Team.TeamControl");
            object mode = Internal.Fresh("com.game.module.Team.TeamMode");
            ServerSession.Listen<TeamConfirmControl>();
            ServerSession.Fresh<TeamConfirmModel>();
            DungeonTeamConfirmView check = ServerSession.Fresh<DungeonTeamConfirmView>();
            MeVo.instance.Id = 1001;
            MapParser.Instance.IsWildMap = true;
            try
            {
                Internal.Call(team, "CreateTeam", 17001u, false);
                session.StepUntil(() => (bool)Internal.Call(mode, "IsLeader"));
                Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(409);
                DragonBallView view = Singleton<DragonBallView>.Instance;
                session.StepUntil(() => view.IsOpened);

                UICamera.Click(view.FindChild("btns/enter_btn"));
                session.StepUntil(() => check.IsOpened && check.FindChild("members").transform.childCount == 3);
                Transform members = check.FindChild("members").transform;
                Assert.Equal("Di", members.GetChild(2).gameObject.FindInChild<UILabel>("name").text);
                Assert.True(members.GetChild(1).Find("ok").gameObject.activeSelf);
                Assert.False(members.GetChild(2).Find("ok").gameObject.activeSelf);
            }
            finally
            {
                MapParser.Instance.IsWildMap = false;
                check.CloseView();
            }
        }
    }
}
