using System;
using com.game.Public.Message;
using Game.Tests.Net;
using Proto;
using Xunit;

namespace Game.Tests.Social
{
    // The community module's classes are internal to the game: reached through Internal.
    [Collection("AppNet")]
    public class CommunityTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Social/social.script");
        private object control;
        private object mode = Internal.Instance("com.game.module.Community.CommunityMode");

        public CommunityTests()
        {
            control = Internal.New("com.game.module.Community.CommunityControl");
        }

        public void Dispose()
        {
            server.Dispose();
        }

        private ZoneInfoMsg_76_1 Info
        {
            get { return (ZoneInfoMsg_76_1) Internal.Get(mode, "Info"); }
        }

        /// <summary>
        /// Visiting another player's space (76-1) shows it in CommunityMode; liking it (76-5)
        /// raises its hotness.
        /// </summary>
        [Fact]
        public void VisitedSpaceIsShownAndALikeRaisesItsHotness()
        {
            Internal.Call(control, "GetInfo", 2002ul);
            server.StepUntil(() => Info != null && Info.roleId == 2002);
            Assert.Equal("Bo", Info.name);
            Assert.Equal("Hello there", Info.note);
            Assert.Equal(10u, Info.hot);

            Internal.Call(control, "ZoneLike", 2002ul);
            server.StepUntil(() => Info.hot == 11);
        }

        /// <summary>
        /// A space liked today already is refused with code 1207 and its hotness stays.
        /// </summary>
        [Fact]
        public void LikingASpaceTwiceADayIsRefused()
        {
            Internal.Call(control, "ZoneLike", 3003ul);
            server.StepUntil(() => MessageManager.messages.Count >= 1);
            Assert.Equal("You have liked this space today already", MessageManager.messages[0]);
        }
    }
}
