using System;
using System.Collections.Generic;
using com.game.module.test;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Guild;
using Game.Tests.Net;
using PCustomDataType;
using Xunit;

namespace Game.Tests.Guild
{
    // The guild's lucky dice: the server pushes the dice info (31_47: rolls left, the lucky
    // number) and each roll (31_48); GuildControl hands them to GuildMode, which keeps the rolls
    // left and shows a lucky roll's gifts in the new items pop-up (CommonNewItemsAlertView).
    // Answers come from guilddice.script.
    [Collection("AppNet")]
    public class GuildDiceTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Guild/guilddice.script");
        private GuildMode mode;

        public GuildDiceTests()
        {
            mode = ServerSession.Fresh<GuildMode>();
            ServerSession.Fresh<GuildControl>();
            ServerSession.Fresh<CommonNewItemsAlertView>();
        }

        public void Dispose()
        {
            session.Dispose();
        }

        [Fact]
        public void PushedRollsCountDownAndOnlyTheLuckyOnesGiftIsShown()
        {
            List<int> codes = session.Record(mode);
            session.StepUntil(() => CommonNewItemsAlertView.Instance.IsOpened);

            Assert.Equal(3, codes.FindAll(c => c == mode.UPDATE_LUCK_DICE).Count);
            Assert.Equal(1u, mode.LuckDiceInfo.count);
            Assert.Equal(6u, mode.LuckDiceInfo.luckyNo);
            // The goods the pop-up shows: the lucky roll's 2 large potions only.
            List<PKvt> shown = (List<PKvt>)Internal.Get(CommonNewItemsAlertView.Instance, "needLoadItemDataList");
            Assert.Single(shown);
            Assert.Equal(100002u, shown[0].key);
            Assert.Equal(2u, shown[0].val);
        }
    }
}
