/*
 * Drives the mount requests through a new MountControl against the shared MountMode singleton,
 * with replies from companions.script. The constructor clears the current mount info, starts
 * recording the mode's update codes, sends request1 and steps the session until UPDATE_CODE_1
 * arrives, so every test begins with the mount info loaded. Each test then sends one request and
 * steps until that request's update code shows up before it reads the mode.
 */
using System;
using System.Collections.Generic;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Companions
{
    // Mounts (module 68) through MountControl and MountMode, answered by the server stand-in from
    // companions.script.
    [Collection("AppNet")]
    public class MountTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Companions/companions.script");
        private MountControl control;
        private MountMode mode = Singleton<MountMode>.Instance;
        private List<int> codes;

        public MountTests()
        {
            control = new MountControl();
            // The singleton keeps its state between tests, so the info is cleared first; the later
            // asserts can then only pass on info from this test's reply.
            mode.m_CurMountInfo = null;
            codes = server.Record(mode);
            control.request1();
            server.StepUntil(() => codes.Contains(mode.UPDATE_CODE_1));
        }

        public void Dispose()
        {
            server.Dispose();
        }

        [Fact]
        public void MountInfoThenAdvanceAndRideSetExpAndTheMountInUse()
        {
            Assert.Equal(3, mode.m_CurMountInfo.level);
            Assert.Equal(6801u, mode.m_CurMountInfo.mountList[0].mountId);
            Assert.Equal(new List<uint> { 6801 }, MeVo.instance.mountSkillList);

            control.request2(6801, 0);
            server.StepUntil(() => codes.Contains(mode.UPDATE_CODE_2));
            Assert.Equal(40, mode.m_CurMountInfo.exp);

            control.request5(6801);
            server.StepUntil(() => codes.Contains(mode.UPDATE_CODE_5));
            Assert.Equal(6801u, mode.m_CurMountInfo.inUse);
        }

        [Fact]
        public void RidingAMountNotUnlockedIsRefusedWithItsError()
        {
            // The message count is taken before the request so the wait can spot the new error;
            // the refused ride leaves inUse at 0 and raises no UPDATE_CODE_5.
            int shown = MessageManager.messages.Count;
            control.request5(6802);
            server.StepUntil(() => MessageManager.messages.Count > shown);
            Assert.Equal("This mount is not unlocked", MessageManager.messages[MessageManager.messages.Count - 1]);
            Assert.Equal(0u, mode.m_CurMountInfo.inUse);
            Assert.DoesNotContain(mode.UPDATE_CODE_5, codes);
        }
    }
}
