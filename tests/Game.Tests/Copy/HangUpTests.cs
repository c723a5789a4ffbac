using System;
using System.Collections.Generic;
using com.game.module.test;
using Com.Game.Module.HangUp;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Copy
{
    // Picking a hang-up spot as the program joins it: the events screen's daily row 561 opens the
    // hang-up tips, which ask for the player's hang-up info (HangUpControl.Sen_8_80); with liveness
    // their button opens the hang-up screen on the area the player's level reaches (config.txt
    // SysSodom), and the monster spot pressed asks how many players hang up on its map (Sen_8_82);
    // HangUpMode keeps both for the screen's labels. Answered by the server stand-in from
    // copy.script.
    [Collection("AppNet")]
    public class HangUpTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Copy/copy.script");

        public HangUpTests()
        {
            ServerSession.Fresh<HangUpControl>();
        }

        public void Dispose()
        {
            session.Dispose();
        }

        [Fact]
        public void InfoAndThePlayersOnASpotsMapAreKept()
        {
            HangUpMode mode = ServerSession.Fresh<HangUpMode>();
            List<int> codes = session.Record(mode);
            HangUpTipsView tips = ServerSession.Fresh<HangUpTipsView>();
            HangUpMainView screen = ServerSession.Fresh<HangUpMainView>();
            Game.Tests.Welfare.EventsScreenTests.JoinDailyRow(session, "561");
            session.StepUntil(() => tips.IsOpened && codes.Contains(mode.UPDATE_INFO));
            Assert.Equal("40", tips.FindInChild<UILabel>("lab_num").text);
            Button go = tips.FindInChild<Button>("btn_go");
            UICamera.Click(go.gameObject);
            session.StepUntil(() => screen.IsOpened);

            Button spot = screen.FindInChild<Button>("go_monster/0");
            Assert.Equal("Stone giant", spot.gameObject.FindInChild<UILabel>("lab_name").text);
            UICamera.Click(spot.gameObject);
            session.StepUntil(() => codes.Contains(mode.UPDATE_ROLECOUNT));

            Assert.Equal(40u, mode.liveness);
            Assert.Equal(7200u, mode.time);
            Assert.Equal(26101u, mode.lastMap);
            Assert.Equal(26101u, mode.mapId);
            Assert.Equal(7u, mode.num);
            screen.CloseView();
        }

        [Fact]
        public void TheScreenOpenedASecondTimeShowsItsSpotsAgain()
        {
            HangUpMode mode = ServerSession.Fresh<HangUpMode>();
            List<int> codes = session.Record(mode);
            HangUpTipsView tips = ServerSession.Fresh<HangUpTipsView>();
            HangUpMainView screen = ServerSession.Fresh<HangUpMainView>();
            for (int open = 0; open < 2; open++)
            {
                codes.Clear();
                Game.Tests.Welfare.EventsScreenTests.JoinDailyRow(session, "561");
                session.StepUntil(() => tips.IsOpened && codes.Contains(mode.UPDATE_INFO));
                UICamera.Click(tips.FindInChild<Button>("btn_go").gameObject);
                session.StepUntil(() => screen.IsOpened);
                Assert.Equal("Stone giant", screen.FindInChild<UILabel>("go_monster/0/lab_name").text);
                screen.CloseView();
            }
        }
    }
}
