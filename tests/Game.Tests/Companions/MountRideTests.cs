using System;
using System.Collections.Generic;
using com.game;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Story;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Companions
{
    // Riding the mount in use (68_9), as a story's horse step asks for it
    // (Resources/Xml/Story/mount_ride.xml, played by StoryControl): the player's display shows
    // its mount once the server takes it. Answers come from mountview.script.
    [Collection("AppNet")]
    public class MountRideTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Companions/mountview.script");
        private MountMode mode;

        public MountRideTests()
        {
            mode = ServerSession.Fresh<MountMode>();
            ServerSession.Fresh<MountControl>();
            ServerSession.Fresh<StoryControl>();
            ServerSession.Fresh<StoryMode>();
            ServerSession.Fresh<StoryView>();
            ServerSession.Fresh<BlackSlideStoryView>();
            // The mount info (mount 6801 in use) and the player's display on the main city's
            // map, as entering a scene makes them.
            Singleton<MountControl>.Instance.request1();
            server.StepUntil(() => mode.m_CurMountInfo != null && mode.m_CurMountInfo.inUse == 6801);
            MapParser.Instance.MapId = 10000;
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
            ServerSession.Fresh<MapControl>().CreateMe(() => { });
        }

        public void Dispose()
        {
            MapMode.InStory = false;
            AppMap.Instance.me = null;
            MapParser.Instance.MapId = 0;
            server.Dispose();
        }

        [Fact]
        public void StoryHorseStepRidesTheMountInUse()
        {
            AppMap.Instance.me.IsShowMount = false;
            List<int> codes = server.Record(mode);
            bool ended = false;
            Singleton<StoryControl>.Instance.PlayStory("mount_ride", () => ended = true);
            // The server's answer shows the mount and refreshes the mount's look.
            server.StepUntil(() => ended && codes.Contains(mode.UPDATE_CODE_9));
            Assert.True(AppMap.Instance.me.IsShowMount);
        }
    }
}
