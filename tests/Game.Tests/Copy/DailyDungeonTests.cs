using System;
using com.game.module.Experience;
using com.game.module.map;
using com.game.module.test;
using com.game.module.Tips;
using Com.Game.Module.Role;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Copy
{
    // The daily exp dungeon as the player reaches it: the events screen's daily row of the exp
    // trial (136) opens its tips, whose join opens the copy hub (CopyMainView) on its exp tab and
    // DailyDungeonEnterView, which asks for the dungeon's progress (8_51) by its first
    // map's subtype; DailyDungeonControl hands the reply to DailyDungeonMode and the panel shows the
    // runs left, the stars per difficulty and the sweep of a three-star one; its fight button
    // enters the difficulty's map, and a difficulty above the player's level stays locked.
    // Answered by the server stand-in from daily.script.
    [Collection("AppNet")]
    public class DailyDungeonTests : IDisposable
    {
        private const string Panel = "Assets.Scripts.com.game.module.DungeonEnter.DailyDungeonEnterView";
        private ServerSession session = new ServerSession("../Copy/daily.script");
        private MapMode map;
        private CopyMainView hub;
        private GameObject panel;

        public DailyDungeonTests()
        {
            ServerSession.Fresh<MapControl>();
            Internal.Fresh("Assets.Scripts.com.game.module.DungeonEnter.DailyDungeonControl");
            Internal.Fresh("Assets.Scripts.com.game.module.DungeonEnter.DailyDungeonMode");
            Internal.Fresh(Panel);
            hub = ServerSession.Fresh<CopyMainView>();
            map = Singleton<MapMode>.Instance;
            map.Clear();
            map.changeScene(10000);
            session.StepUntil(() => map.CurMapId == 10000);
            map.ChangeSceneOver();

            Game.Tests.Welfare.EventsScreenTests.JoinDailyRow(session, "136");
            session.StepUntil(() => (bool)Internal.Get(Internal.Instance(Panel), "IsOpened"));
            panel = (GameObject)Internal.Get(Internal.Instance(Panel), "gameObject");
            session.StepUntil(() => panel.FindInChild<UILabel>("times").text == "剩余次数:4");
        }

        public void Dispose()
        {
            hub.CloseView();
            map.Clear();
            session.Dispose();
        }

        [Fact]
        public void ExpTabShowsTheRunsLeftAndStarsAndItsFightEntersTheNormalMap()
        {
            Assert.Equal("star07", panel.FindInChild<UISprite>("starNormal/2").spriteName);
            Assert.Equal("star07", panel.FindInChild<UISprite>("starElite/0").spriteName);
            Assert.Equal("star03", panel.FindInChild<UISprite>("starElite/1").spriteName);
            // Three stars open the normal one's sweep; the elite one has none.
            Assert.True(panel.FindChild("btnEntrustNormal").activeSelf);
            Assert.False(panel.FindChild("btnEntrustElite").activeSelf);
            Assert.Equal("普通", panel.FindInChild<UILabel>("bgs/normal/Label").text);

            // Leaving the city for a copy is confirmed first (the city's map type shows the quit
            // warning).
            Button fight = panel.FindInChild<Button>("btnFightNormal");
            UICamera.Click(fight.gameObject);
            session.PressConfirmOk();
            session.StepUntil(() => map.CurMapId == 99201);
        }

        [Fact]
        public void ADifficultyAboveThePlayersLevelIsLockedAndNotEntered()
        {
            Assert.False(panel.FindChild("btnFightHard").activeSelf);
            Assert.Equal("99级开启", panel.FindInChild<UILabel>("lvlHard").text);
            Assert.Equal("fb_kunnan2", panel.FindInChild<UISprite>("spHard").spriteName);
        }
    }
}
