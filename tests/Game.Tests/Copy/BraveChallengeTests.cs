using System;
using System.Collections.Generic;
using com.game.module.test;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Copy
{
    // The brave challenge as the program joins it: its screen, opened by the events screen's
    // daily row 562, asks for the stages through BraveChallengeControl and BraveChallengeModel
    // keeps them in stage order; a stage card's button claims a won stage's reward (169_4) or
    // challenges it (169_2, refused here).
    // Answered by the server stand-in from copy.script.
    [Collection("AppNet")]
    public class BraveChallengeTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Copy/copy.script");
        private BraveChallengeModel mode;

        public BraveChallengeTests()
        {
            ServerSession.Fresh<BraveChallengeControl>();
            mode = ServerSession.Fresh<BraveChallengeModel>();
            List<int> codes = session.Record(mode);
            ServerSession.Fresh<BraveChallengeView>();
            Game.Tests.Welfare.EventsScreenTests.JoinDailyRow(session, "562");
            session.StepUntil(() => codes.Contains(BraveChallengeModel.UPDATE_INFO_INIT));
        }

        public void Dispose()
        {
            session.Dispose();
        }

        [Fact]
        public void StagesAreKeptInOrderAndAWonStagesRewardIsClaimed()
        {
            Assert.Equal(2, mode.GetMaxStageNum());
            // Sent stage 2 first; kept in stage order.
            Assert.Equal(1, mode.GetChallengeInfoByIndex(0).stage);
            Assert.Equal("Bo", mode.GetChallengeInfoByStage(1).name);
            Assert.Equal(1u, mode.GetChallengeInfoByStage(1).rewardState);

            // The won stage's card (built over frames; its button is joined as the card starts).
            Button go = null;
            session.StepUntil(() =>
            {
                Transform card = Singleton<BraveChallengeView>.Instance.FindChild("list/sv_/grid_/1").transform;
                go = card.GetComponent(Internal.Type("Card")) == null ? null : card.Find("btn_go").GetComponent<Button>();
                return go != null && go.onClick != null;
            });
            UICamera.Click(go.gameObject);
            session.StepUntil(() => mode.GetChallengeInfoByStage(1).rewardState == 2);
            Assert.Equal(0u, mode.GetChallengeInfoByStage(2).rewardState);
        }

        [Fact]
        public void ARefusedChallengeShowsItsError()
        {
            Singleton<BraveChallengeControl>.Instance.Request_169_2(2);
            session.StepUntil(() => session.LastMessage == "No brave challenge attempts left");
        }
    }
}
