/*
 * Opens the arena by guide id against the pvp.script session, then walks the main page, the
 * ranking page and the reward page, checking their labels. The constructor calls Fresh for every
 * arena singleton before recording the mode's update codes, so the handlers and views belong to
 * this session. The test waits on those codes rather than on frame counts, because each page fills
 * only once its reply has been handled. Dispose ends the session and calls Fresh on the control
 * and the mode again.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Arena;
using com.game.module.test;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.PvP
{
    /// <summary>
    /// The arena from its guide id (18, as the experience list's row opens it): ArenaView asks for
    /// my arena info (15_6) and shows it on its main page; the page's buttons open the score
    /// ranking (15_7, then the last season's 15_8 by its switch) and the rewards, which ArenaView
    /// hosts as its pages.
    /// </summary>
    [Collection("AppNet")]
    public class ArenaTests : IDisposable
    {
        private ServerSession session = new ServerSession("../PvP/pvp.script");
        private ArenaMode mode;
        private List<int> codes;

        public ArenaTests()
        {
            ServerSession.Fresh<ArenaControl>();
            mode = ServerSession.Fresh<ArenaMode>();
            ServerSession.Fresh<ArenaView>();
            ServerSession.Fresh<ArenaMainView>();
            ServerSession.Fresh<ArenaDanRankView>();
            ServerSession.Fresh<ArenaRewardView>();
            // Recording starts after Fresh<ArenaMode>, so it listens to the same mode instance the
            // test reads.
            codes = session.Record(mode);
        }

        public void Dispose()
        {
            session.Dispose();
            ServerSession.Fresh(typeof(ArenaControl));
            ServerSession.Fresh(typeof(ArenaMode));
        }

        private static void Press(GameObject view, string path)
        {
            // Clicking through UICamera lets the button's own listener send the request, as a real
            // press would.
            Button button = view.FindInChild<Button>(path);
            UICamera.Click(button.gameObject);
        }

        [Fact]
        public void ArenaShowsMyInfoAndItsRankingAndRewardPages()
        {
            Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(18);
            // Both conditions are needed, since the view opening and the handling of the info
            // reply can happen on different steps.
            session.StepUntil(() => Singleton<ArenaView>.Instance.IsOpened && codes.Contains(mode.UPDATE_ArenaInfo));
            GameObject main = Singleton<ArenaMainView>.Instance.gameObject;
            Assert.Equal("3", main.FindInChild<UILabel>("rank").text);
            Assert.Equal("Silver", main.FindInChild<UILabel>("dan").text);

            Press(main, "btn_rank");
            session.StepUntil(() => codes.Contains(mode.UPDATE_HeroesScoreRank));
            GameObject rank = Singleton<ArenaDanRankView>.Instance.gameObject;
            Assert.True(Singleton<ArenaDanRankView>.Instance.IsOpened);
            Assert.Equal(3, mode.HeroesScoreRankList.Count);
            Assert.Equal("Ann", mode.HeroesScoreRankList[0].name);
            // Position 3 here matches the rank 3 shown on the main page.
            Assert.Equal("3", rank.FindInChild<UILabel>("mePos").text);

            // Pressing this button makes the mode raise UPDATE_HeroesScoreRankLast. The list then
            // holds 2 entries instead of 3, and mePos changes from 3 to 2.
            Press(rank, "btn_Chagne");
            session.StepUntil(() => codes.Contains(mode.UPDATE_HeroesScoreRankLast));
            Assert.Equal(2, mode.HeroesScoreRankList.Count);
            Assert.Equal("2", rank.FindInChild<UILabel>("mePos").text);

            // The reward button is pressed on the main page's object while the ranking page is
            // showing.
            Press(main, "btn_reward");
            session.StepUntil(() => Singleton<ArenaRewardView>.Instance.IsOpened);
            Assert.Equal("Bronze", Singleton<ArenaRewardView>.Instance.gameObject.FindInChild<UILabel>("EveryDayReward/pos").text);
        }
    }
}
