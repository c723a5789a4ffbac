using System;
using System.Collections.Generic;
using com.game.module.test;
using Com.Game.Module.KingWar;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Guild
{
    // The king war's challenge tab after a won challenge (KingWarOneSimpleView): the claim button
    // takes the rank's reward once confirmed (155_14); KingWarControl hands the reply to
    // KingWarMode, which clears the won state, and the panel asks for the task bingo (155_4)
    // again. Answers come from kingaward.script.
    [Collection("AppNet")]
    public class KingAwardTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Guild/kingaward.script");
        private KingWarMode mode;
        private KingWarView view;
        private List<int> codes;

        public KingAwardTests()
        {
            mode = ServerSession.Fresh<KingWarMode>();
            ServerSession.Fresh<KingWarControl>();
            view = ServerSession.Fresh<KingWarView>();
            codes = session.Record(mode);
            view.OpenViewByType(KingWarView.KingWarEnum.war);
            session.StepUntil(() => view.IsOpened && mode.RoleSurfaceInfoList.Count == 1 && codes.Contains(4));
            PlayerLoop.Step();
        }

        public void Dispose()
        {
            session.Dispose();
        }

        [Fact]
        public void WonChallengeShowsTheClaimAndTheClaimedRewardAsksForNewTasks()
        {
            Assert.True(mode.isResult);
            Assert.True(view.FindChild("KingWarView/PhaseOne/war/getAward").activeSelf);
            Assert.False(view.FindChild("KingWarView/PhaseOne/war/challenge").activeSelf);

            codes.Clear();
            UICamera.Click(view.FindChild("KingWarView/PhaseOne/war/getAward/btn_get"));
            session.PressConfirmOk();
            session.StepUntil(() => codes.Contains(KingWarMode.UPDATE_GETAWARD) && codes.IndexOf(4) > codes.IndexOf(KingWarMode.UPDATE_GETAWARD));

            Assert.Equal(0, (int)mode.awardPos);
        }
    }
}
