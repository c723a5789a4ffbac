using System;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.module.test;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.PvP
{
    /// <summary>
    /// A lords fight result (127_7) that reaches ChallengeTheLordsControl outside the boss scene
    /// is shown at once: its rewards go into the new-items popup, and the points follow in its
    /// tip 1.5 s later. (In the boss scene the result is only kept: ChallengeTheLordsModel's
    /// TryShow127_7Award, which would show it on leaving, has no caller in src.)
    /// </summary>
    [Collection("AppNet")]
    public class LordsResultTests : IDisposable
    {
        private ServerSession session = new ServerSession("../PvP/lords_result.script");

        public LordsResultTests()
        {
            Internal.Fresh("Assets.Scripts.com.game.module.ChallengeTheLords.ChallengeTheLordsModel");
            ServerSession.Fresh<CommonNewItemsAlertView>();
        }

        public void Dispose()
        {
            session.Dispose();
        }

        [Fact]
        public void FieldResultShowsItsRewardsAndPoints()
        {
            object control = Internal.Fresh("Assets.Scripts.com.game.module.ChallengeTheLords.ChallengeTheLordsControl");
            control.GetType().GetMethod("GetRankInfo").Invoke(control, new object[] { 1u });
            CommonNewItemsAlertView alert = Singleton<CommonNewItemsAlertView>.Instance;
            session.StepUntil(() => alert.IsOpened && alert.FindInChild<UILabel>("tips").text != string.Empty);
            Assert.Equal("获得120积分", alert.FindInChild<UILabel>("tips").text);
            Assert.True(alert.FindInChild<UIGrid>("panel/grid").transform.GetChild(0).gameObject.activeSelf);
        }
    }
}
