using System;
using System.Collections.Generic;
using com.game.module.BabelTower;
using com.game.module.map;
using com.game.module.test;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Copy
{
    // The Babel tower as the program joins it: entering the scene asks for the tower's info
    // (BabelTowerControl.Request_128_1 from AppFacde.InitAfterIntoScene) and BabelTowerMode keeps
    // it for the tower's battle panel and the map timer. The tower screen (BabelTowerView) is
    // missing, so nothing in the client sends the transfer (128_2); its refusal is tested through
    // the control. Answered by the server stand-in from copy.script.
    [Collection("AppNet")]
    public class BabelTowerTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Copy/copy.script");
        private BabelTowerMode mode;
        private int endTimestamp = MapMode.EndTimestamp;

        public BabelTowerTests()
        {
            ServerSession.Fresh<BabelTowerControl>();
            mode = ServerSession.Fresh<BabelTowerMode>();
        }

        public void Dispose()
        {
            MapMode.EndTimestamp = endTimestamp;
            session.Dispose();
        }

        [Fact]
        public void InfoAtEntryKeepsTheLayersRanksAndEndTime()
        {
            List<int> codes = session.Record(mode);
            Singleton<BabelTowerControl>.Instance.Request_128_1();
            session.StepUntil(() => codes.Contains(BabelTowerMode.UPDATE_1));

            Assert.Equal(0u, mode.info.killBoss);
            Assert.Equal(new List<ushort> { 1 }, mode.info.rewardedLayers);
            Assert.Equal(2, mode.info.ranks.Count);
            Assert.Equal("Bo", mode.info.ranks[1].val);
            Assert.Equal(1765590000, MapMode.EndTimestamp);
        }

        [Fact]
        public void ARefusedTransferShowsItsError()
        {
            Singleton<BabelTowerControl>.Instance.Request_128_2(1);
            session.StepUntil(() => session.LastMessage == "The Babel tower is not open now");
        }
    }
}
