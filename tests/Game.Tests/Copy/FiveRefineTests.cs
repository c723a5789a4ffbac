using System;
using System.Collections.Generic;
using com.game.module.test;
using Com.Game.Module.FiveRefine;
using Com.Game.Module.Role;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Copy
{
    // The inscription trials (the copy hub's five-refine tab) as the program joins them: the tab
    // asks for the trials on opening (FiveRefineMode.RequestRefineInfo), FiveRefineControl hands
    // them to the mode and the tab's view shows a card a trial; a refused double reward claim (the
    // reward screen's double button) shows its error. Answered by the server stand-in from
    // copy.script.
    [Collection("AppNet")]
    public class FiveRefineTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Copy/copy.script");
        private FiveRefineMode mode;

        public FiveRefineTests()
        {
            ServerSession.Fresh<FiveRefineControl>();
            mode = ServerSession.Fresh<FiveRefineMode>();
        }

        public void Dispose()
        {
            session.Dispose();
        }

        [Fact]
        public void TrialsAreKeptByTheirMaps()
        {
            mode.RequestRefineInfo();
            session.StepUntil(() => mode.refineList != null);
            Assert.Equal(3, mode.GetRefineInfo(93001).grade);
            Assert.Equal(2, mode.GetRefineInfo(93002).wave);
            Assert.Equal(0, mode.GetRefineInfo(93003).wave);
        }

        /// <summary>
        /// The hub's five-refine tab opens the trials' view, whose cards show each trial's name
        /// and waves (the first one all cleared).
        /// </summary>
        [Fact]
        public void TheHubsTabShowsTheTrialsCards()
        {
            CopyMainView hub = ServerSession.Fresh<CopyMainView>();
            FiveRefineView view = ServerSession.Fresh<FiveRefineView>();
            hub.OpenView();
            session.StepUntil(() => hub.IsOpened);
            hub.ckb_FiveRefine.value = true;
            session.StepUntil(() => view.IsOpened && mode.refineList != null);
            Transform grid = view.FindChild("main/Items/Grid").transform;
            Transform first = null;
            session.StepUntil(() =>
            {
                foreach (Transform card in grid)
                {
                    if (card.gameObject.activeSelf && card.Find("lab_name").GetComponent<UILabel>().text == "[5B3818]Inscription trial 1[-]")
                        first = card;
                }
                return first != null;
            });
            Assert.Equal("已全部通关", first.Find("sldWave/wave").GetComponent<UILabel>().text);
            hub.CloseView();
        }

        [Fact]
        public void ARefusedDoubleRewardShowsItsError()
        {
            mode.GetReward(FiveRefineMode.REWARD_DOUBLE);
            session.StepUntil(() => session.LastMessage == "Not enough diamonds for the double trial reward");
        }
    }
}
