using System;
using System.Collections.Generic;
using com.game.module.test;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.PvP
{
    /// <summary>
    /// Gold mining as the program joins it: GoldMinerView asks GoldMinerControl for the player's
    /// miner (151_1) when it opens, GoldMinerModel keeps it and the view offers the hire panel;
    /// its start button sends the dig (151_2) and the reply starts the dig.
    /// </summary>
    [Collection("AppNet")]
    public class GoldMinerTests : IDisposable
    {
        private ServerSession session;
        private GoldMinerModel model;
        private List<int> codes;

        private GameObject Open(string script)
        {
            session = new ServerSession("../PvP/" + script);
            ServerSession.Fresh<GoldMinerControl>();
            model = ServerSession.Fresh<GoldMinerModel>();
            ServerSession.Fresh<GoldMinerView>();
            codes = session.Record(model);
            Singleton<GoldMinerView>.Instance.OpenView();
            session.StepUntil(() => codes.Contains(GoldMinerModel.UpdateMyMinerInfo));
            return Singleton<GoldMinerView>.Instance.gameObject;
        }

        public void Dispose()
        {
            session.Dispose();
            ServerSession.Fresh(typeof(GoldMinerControl));
            ServerSession.Fresh(typeof(GoldMinerModel));
            ServerSession.Fresh(typeof(GoldMinerView));
        }

        private static void PressStart(GameObject view)
        {
            Button start = view.FindInChild<Button>("employ/btn_start");
            start.onClick(start.gameObject);
        }

        [Fact]
        public void OpeningOffersTheHirePanelAndStartDigs()
        {
            GameObject view = Open("pvp.script");
            Assert.Equal(3u, model.MinerSum);
            Assert.Equal((byte)4, model.MyMinersQuality);
            Assert.True(view.FindChild("virgin").activeSelf);
            Assert.True(view.FindChild("employ").activeSelf);

            PressStart(view);
            session.StepUntil(() => codes.Contains(GoldMinerModel.StartMinerInfo));
            Assert.Equal(2u, model.MinerSum);
            Assert.Equal(2000000000, model.MyRemainTime);
            Assert.True(view.FindChild("doing").activeSelf);
            Assert.False(view.FindChild("virgin").activeSelf);
            Assert.False(view.FindChild("employ").activeSelf);
        }

        [Fact]
        public void RefusedDigShowsTheErrorAndKeepsTheDigsLeft()
        {
            GameObject view = Open("goldminer_refused.script");
            PressStart(view);
            session.StepUntil(() => session.Shown.Contains("No gold mine is free now"));
            Assert.Equal(1u, model.MinerSum);
            Assert.True(view.FindChild("virgin").activeSelf);
        }
    }
}
