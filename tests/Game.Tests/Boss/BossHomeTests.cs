using System;
using System.Collections.Generic;
using Game.Tests.Net;
using PCustomDataType;
using Xunit;

namespace Game.Tests.Boss
{
    // The boss temple as the program joins it: BossHomeControl asks for the bosses' state (as its
    // screen and its battle panel do) and BossHomeMode keeps it; following a boss (the screen's
    // follow toggle) is confirmed and marks it followed. Nothing in the client opens the temple
    // screen (BossHomeView), so the tests go through the control. Answered by the server stand-in
    // from boss.script.
    [Collection("AppNet")]
    public class BossHomeTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Boss/boss.script");
        private object control;
        private object mode;

        public BossHomeTests()
        {
            control = Internal.Fresh("Com.Game.Module.BOSS.BossHomeControl");
            mode = Internal.Fresh("Com.Game.Module.BOSS.BossHomeMode");
        }

        public void Dispose()
        {
            session.Dispose();
        }

        [Fact]
        public void StateOfTheBossesIsKeptAndFollowingOneMarksIt()
        {
            Internal.Call(control, "RequestBossStates", 0u);
            session.StepUntil(() => Bosses().Count == 2);
            Dictionary<uint, uint> state = (Dictionary<uint, uint>)Internal.Get(mode, "bossStateDic");
            Assert.Equal(0u, state[3020001]);
            Assert.Equal(1765590000u, state[3020002]);

            Internal.Call(control, "Request_133_4", 3020002u, (byte)1);
            session.StepUntil(() => Bosses()[1].focus == 1);
            Assert.Equal("关注成功", session.LastMessage);
            Assert.Equal(0u, Bosses()[0].focus);
        }

        [Fact]
        public void DropLogAnsweredIsKept()
        {
            Internal.Call(control, "Request_133_2");
            session.StepUntil(() => ((List<PBossLog>)Internal.Get(mode, "dropLog")).Count > 0);
            List<PBossLog> log = (List<PBossLog>)Internal.Get(mode, "dropLog");
            Assert.Equal(100001u, Assert.Single(log).goodsId);
        }

        private List<PBossSimple> Bosses()
        {
            return (List<PBossSimple>)Internal.Get(mode, "bossInfo");
        }
    }
}
