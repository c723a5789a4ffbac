using System;
using System.Collections.Generic;
using com.game.module.test;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.PvP
{
    /// <summary>
    /// Digging in the mining war as the program joins it: the mine info (160_1) comes with the
    /// answer to the assistance request the start sends (MiningWarControl.Sen_160_17); the mine
    /// view shows the digs left, and its start button sends the dig (160_3).
    /// </summary>
    [Collection("AppNet")]
    public class MiningWarTests : IDisposable
    {
        private ServerSession session;
        private MiningWarMode model;

        private GameObject Open(string script)
        {
            session = new ServerSession("../PvP/" + script);
            ServerSession.Fresh<MiningWarControl>();
            model = ServerSession.Fresh<MiningWarMode>();
            ServerSession.Fresh<MiningWarView>();
            List<int> codes = session.Record(model);
            Singleton<MiningWarControl>.Instance.Sen_160_17();
            session.StepUntil(() => codes.Contains(MiningWarMode.UPDATE_INFO));
            Singleton<MiningWarView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MiningWarView>.Instance.IsOpened);
            return Singleton<MiningWarView>.Instance.gameObject;
        }

        public void Dispose()
        {
            session.Dispose();
            ServerSession.Fresh(typeof(MiningWarControl));
            ServerSession.Fresh(typeof(MiningWarMode));
            ServerSession.Fresh(typeof(MiningWarView));
        }

        private static void PressStart(GameObject view)
        {
            Button start = view.FindInChild<Button>("btn_start");
            start.onClick(start.gameObject);
        }

        [Fact]
        public void MineViewShowsTheDigsLeftAndStartDigs()
        {
            GameObject view = Open("pvp.script");
            Assert.Contains("今日剩余[DEBE7C]3/5", view.FindInChild<UILabel>("npcTips/times").text);
            Assert.Equal("Master miner", view.FindInChild<UILabel>("lvl").text);

            PressStart(view);
            session.StepUntil(() => !Singleton<MiningWarView>.Instance.IsOpened);
            Assert.Equal(2u, model.info.digRemainTimes);
            Assert.Contains("开始挖矿", session.Shown);
        }

        [Fact]
        public void RefusedDigShowsTheErrorAndTheViewStays()
        {
            GameObject view = Open("miningwar_refused.script");
            PressStart(view);
            session.StepUntil(() => session.Shown.Contains("Every mine is taken"));
            Assert.Equal(3u, model.info.digRemainTimes);
            Assert.True(Singleton<MiningWarView>.Instance.IsOpened);
        }
    
        [Fact]
        public void HiringRaisesTheMinersLevelShownOnTheView()
        {
            GameObject view = Open("miningwar_hire.script");
            Assert.Equal("Skilled miner", view.FindInChild<UILabel>("lvl").text);
            Assert.Equal("50/200", view.FindInChild<UILabel>("slider/value").text);

            Button hire = view.FindInChild<Button>("btn_employ");
            hire.onClick(hire.gameObject);
            session.StepUntil(() => model.info.minerLevel == 3);
            session.Step(1);
            Assert.Equal("Expert miner", view.FindInChild<UILabel>("lvl").text);
            Assert.Equal("0/300", view.FindInChild<UILabel>("slider/value").text);
        }
    }
}
