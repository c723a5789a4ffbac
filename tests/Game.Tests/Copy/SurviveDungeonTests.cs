using System;
using com.game.module.map;
using com.game.module.test;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Copy
{
    // The survival dungeon as the program joins it: its screen (opened by the events screen's daily row 220) asks for
    // the player's best time and entries (8_56) and the ranking (8_57) through
    // SurviveDungeonControl, shows them once the ranking is in, and its enter button takes a free
    // entry to the dungeon's map. Answered by the server stand-in from copy.script.
    [Collection("AppNet")]
    public class SurviveDungeonTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Copy/copy.script");
        private MapMode map;

        public SurviveDungeonTests()
        {
            ServerSession.Fresh<MapControl>();
            Internal.Fresh("com.game.module.SurviveDungeon.SurviveDungeonControl");
            Internal.Fresh("com.game.module.SurviveDungeon.SurviveDungeonMode");
            Internal.Fresh("com.game.module.SurviveDungeon.SurviveDungeonEnterView");
            map = Singleton<MapMode>.Instance;
            map.Clear();
            map.changeScene(10000);
            session.StepUntil(() => map.CurMapId == 10000);
            map.ChangeSceneOver();
        }

        public void Dispose()
        {
            map.Clear();
            session.Dispose();
        }

        [Fact]
        public void ScreenShowsTheBestTimeEntriesAndRankingAndEntersTheDungeon()
        {
            Game.Tests.Welfare.EventsScreenTests.JoinDailyRow(session, "220");
            GameObject screen = null;
            session.StepUntil(() =>
            {
                screen = (GameObject)Internal.Get(Internal.Instance("com.game.module.SurviveDungeon.SurviveDungeonEnterView"), "gameObject");
                return screen != null && screen.activeSelf;
            });

            Assert.Equal("95s", screen.FindInChild<UILabel>("bestTime").text);
            Assert.Equal("1", screen.FindInChild<UILabel>("timesLeft").text);
            Assert.Equal("Survive as long as you can.", screen.FindInChild<UILabel>("tips").text);
            GameObject second = screen.FindInChild<UIGrid>("scrollView/grids").transform.GetChild(1).gameObject;
            Assert.Equal("Ann", second.FindInChild<UILabel>("name").text);
            Assert.Equal("250s", second.FindInChild<UILabel>("time").text);

            Button enter = screen.FindInChild<Button>("btnEnter");
            UICamera.Click(enter.gameObject);
            session.StepUntil(() => map.CurMapId == 97102);
        }
    }
}
