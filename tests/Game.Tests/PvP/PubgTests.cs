using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.pubg;
using com.game;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.PvP
{
    // Joining a battle-royale round as the program joins it: the event lobby (PUBGView) asks
    // PUBGControl for the event info (130_1) when it opens, PUBGMode keeps it and the lobby shows
    // the round and the player's score; its go button enters the round's map (config SysPubgVo),
    // where the lobby has closed and the round's screen (PUBGBattleView) is open.
    [Collection("AppNet")]
    public class PubgTests : IDisposable
    {
        private ServerSession session;
        private List<int> codes;

        private void Start(string script)
        {
            session = new ServerSession("../PvP/" + script);
            ServerSession.Fresh<MapControl>();
            ServerSession.Fresh<PUBGControl>();
            ServerSession.Fresh<PUBGMode>();
            ServerSession.Fresh<PUBGView>();
            Singleton<MapMode>.Instance.Clear();
            codes = session.Record(Singleton<MapMode>.Instance);
        }

        public void Dispose()
        {
            Singleton<MapMode>.Instance.Clear();
            MapParser.Instance.MapId = 0;
            session.Dispose();
            AppMap.Instance.me = null;
        }

        private GameObject OpenLobby()
        {
            Singleton<PUBGView>.Instance.OpenView();
            session.StepUntil(() => Singleton<PUBGMode>.Instance.info != null && Singleton<PUBGView>.Instance.IsOpened);
            PlayerLoop.Step();
            return Singleton<PUBGView>.Instance.gameObject;
        }

        private static void PressGo(GameObject lobby)
        {
            Button go = lobby.FindInChild<Button>("btn_go");
            UICamera.Click(go.gameObject);
        }

        [Fact]
        public void LobbyShowsTheRunningRoundAndItsGoButtonEntersTheRoundsMap()
        {
            Start("pvp.script");
            GameObject lobby = OpenLobby();
            Assert.Equal("[925d3c]进行中：[129f31]第二战", lobby.FindInChild<UILabel>("now").text);
            Assert.Equal("虚位以待", lobby.FindInChild<UILabel>("left/nameTop").text);

            // The role the start chose (job 1, sex 1), whose display the round's scene makes.
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
            PressGo(lobby);
            session.StepUntil(() => codes.Contains(MapMode.UPDATE_CHANGE_SCENE_OVER));
            Assert.Equal(31301u, MapParser.Instance.MapId);
            Assert.True(MapParser.Instance.IsPUBGMap);
            Assert.True(Singleton<PUBGBattleView>.Instance.IsOpened);
            Assert.False(Singleton<PUBGView>.Instance.IsOpened);
        }

        [Fact]
        public void GoBetweenRoundsSaysTheEventIsNotOpen()
        {
            Start("lords_closed.script");
            GameObject lobby = OpenLobby();
            PressGo(lobby);
            Assert.Equal("活动未开启", session.LastMessage);
        }
    }
}
