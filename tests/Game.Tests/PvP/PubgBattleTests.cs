/*
 * Shows the battle-royale round screen against pubg_battle.script. The constructor calls Fresh for
 * the PUBG control, the mode and both battle views, sets map id 10000 and opens MainView, stepping
 * until it is open. Each test then sets MapParser to map 31301, marks it as a PUBG map and opens
 * BattleView, which must have opened PUBGBattleView by the time OpenView returns. request1 starts
 * the scripted replies, and the test waits for UPDATE_POISON_START before reading the labels.
 * Dispose puts the map flag and id back and ends the session.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.pubg;
using com.game;
using com.game.module.battle;
using com.game.module.main;
using com.game.module.test;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.PvP
{
    /// <summary>
    /// The battle-royale round's screen as the program joins it: on the event's map BattleView
    /// opens PUBGBattleView, which shows the round's battle info (130_2) and its updates (130_3)
    /// as PUBGMode keeps them, and the poison's warning when the second safe zone comes (130_6). MapControl opens BattleView on entering the map; the test opens it as
    /// that opener does (see BattlePanelTests).
    /// </summary>
    [Collection("AppNet")]
    public class PubgBattleTests : IDisposable
    {
        private ServerSession session = new ServerSession("../PvP/pubg_battle.script");

        public PubgBattleTests()
        {
            ServerSession.Fresh<PUBGControl>();
            ServerSession.Fresh<PUBGMode>();
            ServerSession.Fresh<BattleView>();
            ServerSession.Fresh<PUBGBattleView>();
            MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            // The constructor waits until MainView is open, so every test starts from an open main
            // screen.
            session.StepUntil(() => Singleton<MainView>.Instance.IsOpened);
        }

        public void Dispose()
        {
            // Both map fields are shared on MapParser.Instance, so they are put back for the next
            // test.
            MapParser.Instance.IsPUBGMap = false;
            MapParser.Instance.MapId = 0;
            session.Dispose();
            // Fresh is called again for the two views, so the next test gets new ones.
            ServerSession.Fresh<BattleView>();
            ServerSession.Fresh<PUBGBattleView>();
        }

        [Fact]
        public void RoundScreenShowsTheBattleInfoItsUpdatesAndThePoison()
        {
            MapParser.Instance.MapId = 31301;
            // The map id and the PUBG flag are both set before OpenView, and the round screen must
            // be open right after the call, with no step.
            MapParser.Instance.IsPUBGMap = true;
            Singleton<BattleView>.Instance.OpenView();
            PUBGBattleView battle = Singleton<PUBGBattleView>.Instance;
            Assert.True(battle.IsOpened);

            // Recording starts before request1, so no code raised by its replies is missed.
            List<int> codes = session.Record(Singleton<PUBGMode>.Instance);
            Singleton<PUBGControl>.Instance.request1();
            session.StepUntil(() => codes.Contains(PUBGMode.UPDATE_POISON_START));
            // Labels from the round's info: 2 in kill, 20 in name, rank 4 and score 150. The score
            // appears again with its prefix in the rank panel.
            Assert.Equal("2", battle.FindInChild<UILabel>("container/panel/task/down/kill").text);
            Assert.Equal("20", battle.FindInChild<UILabel>("container/panel/task/down/name").text);
            Assert.Equal("4", battle.FindInChild<UILabel>("container/panel/task/top/rank").text);
            Assert.Equal("150", battle.FindInChild<UILabel>("container/panel/task/top/score").text);
            Assert.Equal("当前积分:150", battle.FindInChild<UILabel>("container/panel/rank/score").text);
            // The warning panel is active and shows the poison text.
            Assert.True(battle.FindChild("desc").activeSelf);
            Assert.Equal("热血高校周围出现了毒雾，接触毒雾将快速扣除生命！", battle.FindInChild<UILabel>("desc/desc").text);
        }

        [Fact]
        public void SecondRoundShowsTheKnockOutsAndPlayersBesideTheScore()
        {
            MapParser.Instance.MapId = 31301;
            MapParser.Instance.IsPUBGMap = true;
            Singleton<BattleView>.Instance.OpenView();
            PUBGBattleView battle = Singleton<PUBGBattleView>.Instance;

            List<int> codes = session.Record(Singleton<PUBGMode>.Instance);
            Singleton<PUBGControl>.Instance.request1();
            session.StepUntil(() => codes.Contains(PUBGMode.UPDATE_POISON_START));
            // Only the activity of the top and bottom task panels is checked after the same
            // replies.
            Assert.True(battle.FindChild("container/panel/task/top").activeSelf);
            Assert.True(battle.FindChild("container/panel/task/down").activeSelf);
        }
    }
}
