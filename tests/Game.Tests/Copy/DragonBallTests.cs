using System;
using com.game.module.test;
using Com.Game.Module.TeamCopy;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Copy
{
    // The dragon-ball snatch as the program joins it: its screen (UI guide 409) asks for the
    // entries left (DragonBallControl -> DragonBallModel) and shows them with the team size and
    // reward, and its match button matches into the activity's team map through TeamCopyMode,
    // which opens the matching view. Answered by the server stand-in from copy.script.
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
            match.onClick(match.gameObject);
            session.StepUntil(() => Singleton<TeamCopyMode>.Instance.isMatching && Singleton<TeamCopyMatchView>.Instance.IsOpened);
            Assert.Equal(17001u, Singleton<TeamCopyMode>.Instance.mapId);
        }
    }
}
