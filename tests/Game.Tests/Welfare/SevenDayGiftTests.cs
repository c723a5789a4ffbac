/*
 * Drives the seven-day goals control and mode, which are not public, entirely by reflection
 * against the scripted sevenday session. The constructor looks both types up by name, makes new
 * instances and waits for the goals info that the server pushes on connecting. Claims call the
 * control's methods by name, and the results are read back from the mode's Info message.
 */
using System;
using System.Collections.Generic;
using com.game.manager;
using com.game.Public.Message;
using Game.Tests.Net;
using Proto;
using Xunit;

namespace Game.Tests.Welfare
{
    // Seven-day goals: the goals info the server sends on connecting (29_63) and the answers to a
    // day-reward claim (29_66) and a goal-reward claim (29_64) reach GiftSevenDayControl's
    // handlers, which hand them to GiftSevenDayMode. Both classes are internal to the game, so
    // they are reached by name.
    [Collection("AppNet")]
    public class SevenDayGiftTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Welfare/sevenday.script");
        /// <summary>
        /// Both types are looked up in the game assembly, which is reached through MessageManager;
        /// Assembly.GetType returns null for a name it does not find.
        /// </summary>
        private Type controlType = typeof(MessageManager).Assembly.GetType("com.game.module.GiftSevenDay.GiftSevenDayControl");
        private Type modeType = typeof(MessageManager).Assembly.GetType("com.game.module.GiftSevenDay.GiftSevenDayMode");
        private object control;
        private object mode;

        public SevenDayGiftTests()
        {
            ServerSession.Fresh(modeType);
            ServerSession.Fresh(controlType);
            control = Instance(controlType);
            mode = Instance(modeType);
            // Info is set by the 29_63 push, so no request is sent before this wait.
            session.StepUntil(() => Info != null);
        }

        public void Dispose()
        {
            session.Dispose();
        }

        private static object Instance(Type type)
        {
            return Internal.Instance(type.FullName);
        }

        private GiftSevenDayAchieveMsg_29_63 Info
        {
            // Reads the mode's Info by name, cast to the proto message type.
            get { return (GiftSevenDayAchieveMsg_29_63) Internal.Get(mode, "Info"); }
        }

        private void ClaimDay(byte day)
        {
            // Day 1 is the entry at dailyReward[0].
            Internal.Call(control, "GetDailyReward", day);
        }

        [Fact]
        public void InfoSentOnConnectingReachesTheModeAndAClaimedDayIsMarkedClaimed()
        {
            Assert.Equal(2, Info.openDays);
            // Before the claim, day 1 has state 1; after the claim it must reach 2.
            Assert.Equal(1u, Info.dailyReward[0].state);

            ClaimDay(1);
            session.StepUntil(() => Info.dailyReward[0].state == 2);
            Assert.Empty(session.Shown);
        }

        [Fact]
        public void RefusedClaimShowsTheErrorAndLeavesTheDayAsItWas()
        {
            ClaimDay(2);
            session.StepUntil(() => session.Shown.Count > 0);

            Assert.Equal(new[] { "This day's reward is not reached yet" }, session.Shown);
            // The refused day 2 keeps state 0.
            Assert.Equal(0u, Info.dailyReward[1].state);
        }

        [Fact]
        public void DoneGoalTakenMovesItToTheDoneGoals()
        {
            // The goal id is passed as a ushort.
            Internal.Call(control, "GetReward", (ushort) 5001);
            session.StepUntil(() => Info.list[0].doneList.Count == 1);

            // Taking goal 5001 moves it from doList to doneList, and 5002 is left to take.
            Assert.Equal(new List<uint> { 5002 }, Info.list[0].doList);
            Assert.Equal(new List<uint> { 5001 }, Info.list[0].doneList);
            Assert.Empty(session.Shown);
        }

        [Fact]
        public void RefusedGoalRewardShowsTheErrorAndTheGoalStaysToTake()
        {
            Internal.Call(control, "GetReward", (ushort) 5002);
            session.StepUntil(() => session.Shown.Count > 0);

            Assert.Equal(new[] { "This goal's reward is already taken" }, session.Shown);
            // After the refusal both goals remain in doList.
            Assert.Equal(new List<uint> { 5001, 5002 }, Info.list[0].doList);
        }
    }
}
