using System;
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
    /// <summary>
    /// The end of a battle-royale final as the program joins it: in the round (the player's
    /// display made as the scene load makes it) the server pushes the battle info (130_2) and the
    /// round's result (130_4); PUBGMode opens PUBGOverView with the rank band's rewards (config
    /// SysPubgRankReward, SysDrop), and its exit button takes the player back to the main city
    /// (4_1).
    /// </summary>
    [Collection("AppNet")]
    public class PubgResultTests : IDisposable
    {
        private ServerSession session = new ServerSession("../PvP/pubg_result.script");

        public PubgResultTests()
        {
            ServerSession.Fresh<MapControl>();
            ServerSession.Fresh<PUBGControl>();
            ServerSession.Fresh<PUBGMode>();
            ServerSession.Fresh<PUBGOverView>();
            Singleton<MapMode>.Instance.Clear();
            AppMap.Instance.me = null;
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
            Singleton<MapControl>.Instance.CreateMe(() => { });
        }

        public void Dispose()
        {
            Singleton<MapMode>.Instance.Clear();
            session.Dispose();
            AppMap.Instance.me = null;
            ServerSession.Fresh<PUBGOverView>();
        }

        [Fact]
        public void FinalResultShowsTheRankRewardsAndExitGoesBackToTheMainCity()
        {
            Singleton<PUBGControl>.Instance.request1();
            PUBGOverView over = Singleton<PUBGOverView>.Instance;
            session.StepUntil(() => over.IsOpened);
            Assert.Equal("您本场比赛排名达到第2名，这是您的奖励", over.FindInChild<UILabel>("rankReward/tips").text);
            Assert.True(over.FindChild("rankReward").activeSelf);
            Assert.False(over.FindChild("scoreReward").activeSelf);

            Button exit = over.FindInChild<Button>("button_exit");
            UICamera.Click(exit.gameObject);
            Assert.False(over.IsOpened);
            session.StepUntil(() => Singleton<MapMode>.Instance.CurMapId == 10000);
        }
    }
}
