using System;
using com.game.module.Experience;
using com.game.module.map;
using com.game.module.test;
using com.game.module.Tips;
using Com.Game.Module.Copy;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Copy
{
    // The material copies as the program joins them: the material screen (opened on the mount
    // realm, 441, by the events screen's daily row of the same id) asks for every group's info, CopyControl hands the 8_3
    // reply to MaterialCopyModel, the screen shows the entries left on the floor chosen and its
    // button enters the floor's map. Answered by the server stand-in from copy.script.
    [Collection("AppNet")]
    public class MaterialCopyTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Copy/copy.script");
        private MapMode map;
        private MaterialCopyView view;

        public MaterialCopyTests()
        {
            ServerSession.Fresh<MapControl>();
            ServerSession.Fresh<CopyControl>();
            ServerSession.Fresh<MaterialCopyModel>();
            view = ServerSession.Fresh<MaterialCopyView>();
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

        private void OpenOnTheFirstFloor()
        {
            Game.Tests.Welfare.EventsScreenTests.JoinDailyRow(session, "441");
            session.StepUntil(() => view.m_curInfo != null);
            Assert.Equal(26101u, view.m_curMapId.map);
        }

        [Fact]
        public void MaterialScreenShowsTheEntriesLeftAndItsButtonEntersTheFloor()
        {
            OpenOnTheFirstFloor();
            Assert.Equal("2", view.FindInChild<UILabel>("enter_num/score_need").text);
            Button go = view.FindInChild<Button>("btn_go");
            Assert.Equal("挑战", go.label.text);

            UICamera.Click(go.gameObject);
            session.StepUntil(() => map.CurMapId == 26101);
        }

        [Fact]
        public void AFloorAboveThePlayersLevelIsNotEntered()
        {
            OpenOnTheFirstFloor();
            // The second floor's tab (the grid's second row) picks it.
            UICamera.Click(view.FindInChild<UIGrid>("lvlTog/grid").transform.GetChild(1).gameObject);
            Assert.Equal(26102u, view.m_curMapId.map);
            Button go = view.FindInChild<Button>("btn_go");
            UICamera.Click(go.gameObject);
            session.Step(5);
            Assert.Equal("等级不足", session.LastMessage);
            Assert.Equal(10000u, map.CurMapId);
        }
    }
}
