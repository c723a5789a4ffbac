using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Mining;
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
    /// The mining war's raid log as the program joins it: on a mining map BattleView opens
    /// MiningWarBattleView, whose short log opens MiningLogView on a click; the log view asks for
    /// the raid log (160_10) and shows a row an entry. MapControl opens BattleView on entering the
    /// map; the test opens it as that opener does (see BattlePanelTests).
    /// </summary>
    [Collection("AppNet")]
    public class MiningLogTests : IDisposable
    {
        private ServerSession session = new ServerSession("../PvP/pvp.script");
        private MiningWarMode model;

        public MiningLogTests()
        {
            ServerSession.Fresh<MiningWarControl>();
            model = ServerSession.Fresh<MiningWarMode>();
            ServerSession.Fresh<BattleView>();
            ServerSession.Fresh<MiningWarBattleView>();
            ServerSession.Fresh<MiningLogView>();
            MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainView>.Instance.IsOpened);
        }

        public void Dispose()
        {
            MapParser.Instance.IsMiningWarMap = false;
            MapParser.Instance.MapId = 0;
            session.Dispose();
            ServerSession.Fresh<BattleView>();
            ServerSession.Fresh<MiningWarBattleView>();
            ServerSession.Fresh<MiningLogView>();
        }

        [Fact]
        public void ShortLogOpensTheRaidLogWithARowAnEntry()
        {
            List<int> codes = session.Record(model);
            Singleton<MiningWarControl>.Instance.Sen_160_17();
            session.StepUntil(() => codes.Contains(MiningWarMode.UPDATE_INFO));
            MapParser.Instance.IsMiningWarMap = true;
            Singleton<BattleView>.Instance.OpenView();
            MiningWarBattleView battle = Singleton<MiningWarBattleView>.Instance;
            Assert.True(battle.IsOpened);

            UIWidgetContainer shortLog = battle.FindInChild<UIWidgetContainer>("panel/log/scrollview/log");
            UICamera.Click(shortLog.gameObject);
            MiningLogView log = Singleton<MiningLogView>.Instance;
            session.StepUntil(() => codes.Contains(MiningWarMode.UPDATE_PILLAGE_LOG) && log.IsOpened);

            UIGrid grid = log.FindInChild<UIGrid>("scrollview/grid");
            Assert.Equal(2, grid.transform.childCount);
            Assert.Equal("[e1513b]Ann[ffffff]掠夺了你的矿工", grid.transform.GetChild(0).gameObject.FindInChild<UILabel>("label").text);
            Assert.Equal("[e1513b]Bob[ffffff]帮你夺回了挖矿奖励", grid.transform.GetChild(1).gameObject.FindInChild<UILabel>("label").text);
        }
    }
}
