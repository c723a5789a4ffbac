using System;
using Assets.Scripts.com.game.module.StarCraft;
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
    /// The end of a timed team arena as the program joins it: in the arena (the player's display
    /// made as the scene load makes it; StarCraftBattleView asks for the info, 131_1) the server
    /// pushes the ranks (131_2), the player's score (131_3) and the result (131_4); StarCraftMode
    /// opens StarCraftOverView with the tier reached (config SysStarCraftGoalReward), and its
    /// claim button sends the score reward claim (131_6).
    /// </summary>
    [Collection("AppNet")]
    public class StarCraftResultTests : IDisposable
    {
        private ServerSession session = new ServerSession("../PvP/starcraft_result.script");

        public StarCraftResultTests()
        {
            ServerSession.Fresh<MapControl>();
            ServerSession.Fresh<StarCraftControl>();
            ServerSession.Fresh<StarCraftMode>();
            ServerSession.Fresh<StarCraftOverView>();
            Singleton<MapMode>.Instance.Clear();
            AppMap.Instance.me = null;
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
            Singleton<MapControl>.Instance.CreateMe(() => { });
        }

        public void Dispose()
        {
            Singleton<MapMode>.Instance.Clear();
            AppMap.Instance.me = null;
            session.Dispose();
            ServerSession.Fresh<StarCraftOverView>();
        }

        [Fact]
        public void ResultShowsTheTierReachedAndTheClaimButtonTakesItsReward()
        {
            Singleton<StarCraftControl>.Instance.Request1();
            StarCraftOverView over = Singleton<StarCraftOverView>.Instance;
            session.StepUntil(() => over.IsOpened);
            Assert.Equal("450", over.FindInChild<UILabel>("my/score").text);
            Assert.Equal("Silver fighter", over.FindInChild<UILabel>("my/lvl").text);
            Assert.Equal("Large potion", over.FindInChild<UILabel>("name").text);
            Assert.Equal("icon_LVone", over.FindInChild<UISprite>("my/rank").spriteName);

            Button claim = over.FindInChild<Button>("btn_go");
            UICamera.Click(claim.gameObject);
            session.StepUntil(() => !claim.isEnabled);
            Assert.Equal("已领取", claim.label.text);
        }
    }
}
