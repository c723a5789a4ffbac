/*
 * Tests the tower screen from entering the main city through to challenging and ranking, with new
 * mode, control, rank view, screen and map control instances and replies from mysterious.script.
 * The constructor changes scene to 10000 and waits until both the map id and the pushed floor
 * (99101) have arrived. It then finishes the scene change and opens the screen through row 514 of
 * the events screen's daily list. The screen shows what the mode holds, and its challenge changes
 * the map, which MapMode records. Dispose closes the screen and clears the map.
 */
using System;
using com.game.module.map;
using com.game.module.test;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Copy
{
    // The mysterious-place tower as the program joins it: the server pushes the floor cleared
    // (8_77) to MysteriousPlacesControl, MysteriousPlacesMode keeps it; the tower screen (opened
    // by the events screen's daily row 514) shows the next floor, its prize and the title to come, and its
    // challenge button enters that floor's map; its rank button opens the ranking, which asks for
    // it (8_78) and lists it. Answered by the server stand-in from mysterious.script.
    [Collection("AppNet")]
    public class MysteriousPlacesTests : IDisposable
    {
        private ServerSession session;
        private MysteriousPlacesMode mode;
        private MysteriousPlacesView view;
        private MapMode map;

        public MysteriousPlacesTests()
        {
            mode = ServerSession.Fresh<MysteriousPlacesMode>();
            session = new ServerSession("../Copy/mysterious.script");
            ServerSession.Fresh<MysteriousPlacesControl>();
            ServerSession.Fresh<MysteriousPlacesRankView>();
            view = ServerSession.Fresh<MysteriousPlacesView>();
            ServerSession.Fresh<MapControl>();
            map = Singleton<MapMode>.Instance;
            map.Clear();
            map.changeScene(10000);
            // The floor pushed on entry is 99101, so the screen offers the floor after it.
            session.StepUntil(() => map.CurMapId == 10000 && mode.layer == 99101);
            map.ChangeSceneOver();
            Game.Tests.Welfare.EventsScreenTests.JoinDailyRow(session, "514");
            session.StepUntil(() => view.IsOpened);
        }

        public void Dispose()
        {
            view.CloseView();
            map.Clear();
            session.Dispose();
        }

        [Fact]
        public void TowerShowsTheNextFloorAndItsChallengeEntersThatFloor()
        {
            // The floor label shows the next floor, and the can-challenge panel is shown while the
            // end panel is hidden.
            Assert.Equal("第2关", view.FindInChild<UILabel>("go_towerRoot/go_can/lab_curFloor").text);
            Assert.True(view.FindChild("go_towerRoot/go_can").activeSelf);
            Assert.False(view.FindChild("go_towerRoot/go_max").activeSelf);
            Assert.Equal("[925d3c]通过第[129f31]3[-]关解锁新头衔(1/3)", view.FindInChild<UILabel>("go_towerRoot/go_can/go_next/lab_nextCondition").text);
            GameObject prize = view.FindChild("go_towerRoot/go_can/go_award/list/grid_award").transform.GetChild(0).gameObject;
            // The first prize cell's count label reads 2.
            Assert.Equal("2", prize.GetComponent<ItemContainer>().labelNumber.text);

            Button challenge = view.FindInChild<Button>("go_towerRoot/go_can/btn_challenge");
            UICamera.Click(challenge.gameObject);
            // The challenge moves the map to 99102, the floor after the cleared one.
            session.StepUntil(() => map.CurMapId == 99102);
        }

        [Fact]
        public void RankButtonListsTheFloorsClearedRanking()
        {
            Button rank = view.FindInChild<Button>("go_towerRoot/go_can/btn_rank");
            UICamera.Click(rank.gameObject);
            // The wait lasts until the ranking reply fills the mode's list with its single row.
            session.StepUntil(() => mode.rankList != null && mode.rankList.Count == 1);
            Transform row = view.FindInChild<UIGrid>("temp_RankView/go_rank/list/sv_rank/grid_rank").transform.GetChild(0);
            Assert.Equal("[62432b]第3层", row.gameObject.FindInChild<UILabel>("lab_floor").text);
            Assert.Equal("[62432b]1002", row.gameObject.FindInChild<UILabel>("lab_roleName").text);
            Assert.Equal("icon_LVone", row.gameObject.FindInChild<UISprite>("sp_rank").spriteName);
        }

        [Fact]
        public void AtTheTopFloorTheScreenShowsTheEndAndChallengesNothing()
        {
            // Feeding 99103 into the mode as the cleared floor switches the screen to its end
            // panel.
            mode.UpdateMsg_8_77(99103);
            Assert.False(view.FindChild("go_towerRoot/go_can").activeSelf);
            Assert.True(view.FindChild("go_towerRoot/go_max").activeSelf);
            Button challenge = view.FindInChild<Button>("go_towerRoot/go_can/btn_challenge");
            UICamera.Click(challenge.gameObject);
            // The hidden challenge button is clicked anyway, and after five steps the map is still
            // 10000.
            session.Step(5);
            Assert.Equal(10000u, map.CurMapId);
        }
    }
}
