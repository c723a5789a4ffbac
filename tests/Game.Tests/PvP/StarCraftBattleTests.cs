using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.StarCraft;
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
    /// The timed team arena's battle screen as the program joins it: on the arena's map
    /// BattleView opens StarCraftBattleView, which asks for the arena info (131_1); the ranks
    /// (131_2) and the player's score (131_3) that come with it show the player's rank, score and
    /// score tier (config SysStarCraftGoalReward). MapControl opens BattleView on entering the map;
    /// the test opens it as that opener does (see BattlePanelTests).
    /// </summary>
    [Collection("AppNet")]
    public class StarCraftBattleTests : IDisposable
    {
        private ServerSession session = new ServerSession("../PvP/starcraft_battle.script");

        public StarCraftBattleTests()
        {
            ServerSession.Fresh<StarCraftControl>();
            ServerSession.Fresh<StarCraftMode>();
            ServerSession.Fresh<BattleView>();
            ServerSession.Fresh<StarCraftBattleView>();
            MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainView>.Instance.IsOpened);
        }

        public void Dispose()
        {
            MapParser.Instance.IsStarCraftMap = false;
            MapParser.Instance.MapId = 0;
            session.Dispose();
            ServerSession.Fresh<BattleView>();
            ServerSession.Fresh<StarCraftBattleView>();
        }

        [Fact]
        public void ArenaScreenShowsTheRankScoreAndTier()
        {
            List<int> codes = session.Record(Singleton<StarCraftMode>.Instance);
            MapParser.Instance.MapId = 16001;
            MapParser.Instance.IsStarCraftMap = true;
            Singleton<BattleView>.Instance.OpenView();
            StarCraftBattleView battle = Singleton<StarCraftBattleView>.Instance;
            Assert.True(battle.IsOpened);

            session.StepUntil(() => codes.Contains(StarCraftMode.UPDATE_SCORE));
            Assert.Equal("我的排名:[FFE400]2", battle.FindInChild<UILabel>("panel/rank/my_rank&score/my_rank").text);
            Assert.Equal("我的积分:[129F31]150", battle.FindInChild<UILabel>("panel/reward/score").text);
            Assert.Equal("Bronze fighter", battle.FindInChild<UILabel>("panel/reward/now").text);
            Assert.Equal("150/300", battle.FindInChild<UILabel>("panel/reward/slider/value").text);
            Assert.Equal("Silver fighter", battle.FindInChild<UILabel>("panel/reward/next").text);
        }
    }
}
