using System;
using System.Collections.Generic;
using com.game.module.marry;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Social
{
    [Collection("AppNet")]
    public class MarryTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Social/social.script");
        private MarryControl control;

        public MarryTests()
        {
            control = ServerSession.Listen<MarryControl>();
        }

        public void Dispose()
        {
            server.Dispose();
        }

        /// <summary>
        /// The marriage info asked for on entering the scene (152-1) is kept in MarryMode: the
        /// days married and the wedding ring with both oaths.
        /// </summary>
        [Fact]
        public void MarriageInfoAskedOnEnteringTheSceneIsKept()
        {
            MarryMode mode = Singleton<MarryMode>.Instance;
            control.Request_152_1();
            server.StepUntil(() => mode.info.days == 3);
            Assert.Equal((ushort) 2, mode.ringInfo.level);
            Assert.Equal("Always", mode.ringInfo.oathB);
            Assert.Equal("Forever", mode.ringInfo.oathA);
        }

        /// <summary>
        /// Proposing to a player already married (152-5) is refused with code 1206.
        /// </summary>
        [Fact]
        public void ProposingToAMarriedPlayerIsRefused()
        {
            control.Request_152_5(2002);
            server.StepUntil(() => MessageManager.messages.Count >= 1);
            Assert.Equal("That player is already married", MessageManager.messages[0]);
        }

        /// <summary>
        /// The booking list (opened from the wedding choice) asks for the time slots (152-2) and
        /// shows them; booking the free 09:30 slot, confirmed, (152-3) makes it my booked room
        /// (152-4). The slot booked by others is refused with code 1210.
        /// </summary>
        [Fact]
        public void BookingAFreeWeddingTimeMakesItMineAndABookedOneIsRefused()
        {
            MarryMode mode = ServerSession.Fresh<MarryMode>();
            ServerSession.Fresh<MarryOrderRoomView>();
            MeVo.instance.loveState = LoveState.Love;
            MarryOrderRoomView view = Singleton<MarryOrderRoomView>.Instance;
            view.OpenView(1);
            server.StepUntil(() => mode.roomInfo.list.Count == 2);
            Assert.Contains("09:30", view.FindInChild<UILabel>("timeList/grid/1/time").text);
            Assert.Contains("10:00", view.FindInChild<UILabel>("timeList/grid/2/time").text);
            Assert.True(view.FindChild("btn_go").activeSelf);

            view.FindInChild<Button>("btn_go").onClick(null);
            server.PressConfirmOk();
            server.StepUntil(() => mode.MyRoomId == 1);
            Assert.True(mode.IsOrder);
            Assert.False(view.IsOpened);

            control.Request_152_3(2, 1);
            server.StepUntil(() => server.Shown.Count >= 1);
            Assert.Equal("That wedding time is booked already", server.Shown[0]);
            MeVo.instance.loveState = LoveState.Single;
        }

        /// <summary>
        /// Feeding the wedding ring an item (152-27, as the ring view's use button does) fills its
        /// exp; a full ring breaks through at once (152-28) to the next level. An item not in the
        /// bag is refused with code 1212.
        /// </summary>
        [Fact]
        public void FedRingBreaksThroughToTheNextLevelAndAnItemNotHeldIsRefused()
        {
            MarryMode mode = ServerSession.Fresh<MarryMode>();
            control.Request_152_1();
            server.StepUntil(() => mode.ringInfo.level == 2);
            List<int> codes = server.Record(mode);

            control.Request_152_27(130001);
            server.StepUntil(() => mode.ringInfo.level == 3);
            Assert.Equal(0u, mode.ringInfo.exp);
            Assert.Equal(new[] { MarryMode.UPDATE_ADVANCE, MarryMode.UPDATE_ADVANCE }, codes.ToArray());

            control.Request_152_27(130002);
            server.StepUntil(() => server.Shown.Count >= 1);
            Assert.Equal("You have no such item to feed the ring", server.Shown[0]);
            Assert.Equal((ushort) 3, mode.ringInfo.level);
        }
    }
}
