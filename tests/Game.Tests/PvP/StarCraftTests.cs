using System;
using Assets.Scripts.com.game.module.StarCraft;
using com.game.module.map;
using com.game.module.test;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.PvP
{
    /// <summary>
    /// The timed team arena as the program joins it: the events screen's row 404 opens StarCraftView,
    /// which asks StarCraftControl for the arena info (131_1) when it opens, StarCraftMode keeps it
    /// and the view shows the running arena; its go button enters the arena's map (16001).
    /// </summary>
    [Collection("AppNet")]
    public class StarCraftTests : IDisposable
    {
        private ServerSession session = new ServerSession("../PvP/pvp.script");

        public StarCraftTests()
        {
            ServerSession.Fresh<MapControl>();
            ServerSession.Fresh<StarCraftControl>();
            ServerSession.Fresh<StarCraftMode>();
            ServerSession.Fresh<StarCraftView>();
            Singleton<MapMode>.Instance.Clear();
        }

        public void Dispose()
        {
            Singleton<MapMode>.Instance.Clear();
            session.Dispose();
        }

        [Fact]
        public void TheEventsRowOpensTheRunningArenaAndItsGoButtonEntersTheArenaMap()
        {
            Game.Tests.Welfare.EventsScreenTests.JoinDailyRow(session, "404");
            session.StepUntil(() => Singleton<StarCraftMode>.Instance.info != null && Singleton<StarCraftView>.Instance.IsOpened);
            session.Step(1);
            GameObject lobby = Singleton<StarCraftView>.Instance.gameObject;
            Assert.StartsWith("[96612d]进行中：", lobby.FindInChild<UILabel>("now").text);
            Assert.Equal("虚位以待", lobby.FindInChild<UILabel>("left/nameTop").text);

            Button go = lobby.FindInChild<Button>("btn_go");
            UICamera.Click(go.gameObject);
            session.StepUntil(() => Singleton<MapMode>.Instance.CurMapId == 16001);
        }
    }
}
