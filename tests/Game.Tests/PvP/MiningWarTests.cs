using System;
using System.Collections.Generic;
using com.game;
using com.game.module.map;
using com.game.module.test;
using com.u3d.bases.display.character;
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

        private GameObject Open(string script, bool inCity = false)
        {
            session = new ServerSession("../PvP/" + script);
            if (inCity)
            {
                // The server puts the player in the main city (4_1), whose npc 100001 loads.
                Game.Tests.Trade.GoodsLimitsShopTests.EnterCity(session, 0, 0);
                session.StepUntil(() => AppMap.Instance.GetNpc("100001") != null);
            }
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
            Singleton<MapMode>.Instance.Clear();
            MapParser.Instance.MapId = 0;
            AppMap.Instance.me = null;
            session.Dispose();
            ServerSession.Fresh(typeof(MiningWarControl));
            ServerSession.Fresh(typeof(MiningWarMode));
            ServerSession.Fresh(typeof(MiningWarView));
        }

        private static void PressStart(GameObject view)
        {
            Button start = view.FindInChild<Button>("btn_start");
            UICamera.Click(start.gameObject);
        }

        // Digging from the main city, where the player stands: the dig hides the arrow over each
        // of the city's NPCs (their head items, made as the scene's NPCs load).
        [Fact]
        public void MineViewShowsTheDigsLeftAndStartDigs()
        {
            GameObject view = Open("pvp.script", true);
            Assert.Contains("今日剩余[DEBE7C]3/5", view.FindInChild<UILabel>("npcTips/times").text);
            Assert.Equal("Master miner", view.FindInChild<UILabel>("lvl").text);

            PressStart(view);
            session.StepUntil(() => !Singleton<MiningWarView>.Instance.IsOpened);
            Assert.Equal(2u, model.info.digRemainTimes);
            Assert.Contains("开始挖矿", session.Shown);
            NpcDisplay npc = AppMap.Instance.GetNpc("100001");
            Assert.Equal(Vector3.zero, npc.minerInfo.transform.localScale);
            Assert.Equal("领取奖励", npc.minerInfo.FindInChild<UILabel>("name").text);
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
            UICamera.Click(hire.gameObject);
            session.StepUntil(() => model.info.minerLevel == 3);
            session.Step(1);
            Assert.Equal("Expert miner", view.FindInChild<UILabel>("lvl").text);
            Assert.Equal("0/300", view.FindInChild<UILabel>("slider/value").text);
        }
    }
}
