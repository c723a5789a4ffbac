using System;
using System.Collections.Generic;
using com.game.module.Experience;
using com.game.module.main;
using com.game.module.map;
using com.game.module.test;
using com.game.module.Tips;
using Com.Game.Module.Role;
using Game.Tests.Net;
using PCustomDataType;
using UnityEngine;
using Xunit;

namespace Game.Tests.Copy
{
    // The treasure robber's HP-rate rewards as the program joins them: the server tells the
    // rewards waiting (139_3, here on entering the map) to RobberTreasureBattleControl, RobberTreasureBattleMode keeps them
    // and the main screen shows the robber's gift; pressing it claims the first (139_4) and the
    // gift goes; a refused claim shows its error. The player reaches the robber's map from the
    // events screen's daily row (411), whose join shows the invitation, taken on a wild map.
    // Answered by the server stand-in from
    // robber.script.
    [Collection("AppNet")]
    public class RobberTreasureTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Copy/robber.script");
        private RobberTreasureBattleMode mode;
        private GameObject gift;

        public RobberTreasureTests()
        {
            mode = ServerSession.Fresh<RobberTreasureBattleMode>();
            ServerSession.Fresh<RobberTreasureBattleControl>();
            ServerSession.Fresh<MapControl>();
            MapMode map = Singleton<MapMode>.Instance;
            map.Clear();
            com.game.MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainView>.Instance.IsOpened);
            map.changeScene(10000);
            session.StepUntil(() => map.CurMapId == 10000 && mode.giftId.Count == 1);
            gift = Singleton<MainView>.Instance.FindChild("RobberTreasureGift");
        }

        public void Dispose()
        {
            Singleton<MapMode>.Instance.Clear();
            session.Dispose();
            com.game.MapParser.Instance.MapId = 0;
        }

        [Fact]
        public void GiftOnTheMainScreenClaimsTheRewardAndGoes()
        {
            Assert.True(gift.activeSelf);
            gift.GetComponent<UIWidgetContainer>().onClick(gift);
            session.StepUntil(() => mode.giftId.Count == 0);
            Assert.False(gift.activeSelf);
        }

        [Fact]
        public void ARefusedClaimShowsItsErrorAndKeepsTheGift()
        {
            mode.giftId = new List<PKeyValue> { new PKeyValue { key = 6, val = 1 } };
            gift.GetComponent<UIWidgetContainer>().onClick(gift);
            session.StepUntil(() => session.LastMessage == "This reward has been taken already");
            Assert.Single(mode.giftId);
            Assert.True(gift.activeSelf);
        }

        [Fact]
        public void DailyRowsInvitationOnAWildMapTakesThePlayerToTheRobbersMap()
        {
            // The row's join asks for the robber's opening level.
            ServerSession.Listen<RoleControl>();
            session.PushLevel(30);
            MapMode map = Singleton<MapMode>.Instance;
            map.ChangeSceneOver();
            map.changeScene(10001);
            session.StepUntil(() => map.CurMapId == 10001);
            map.ChangeSceneOver();
            // The main screen again on the new map, as the scene's loading opens it.
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainBottomView>.Instance.IsOpened);
            ExperienceMode experience = ServerSession.Fresh<ExperienceMode>();
            // As on entering the world.
            Internal.Call(Internal.Fresh("com.game.module.Experience.ExperienceControl"), "RewardFindInfoMsgs");
            session.StepUntil(() => experience.GetFindBackList() != null);
            Game.Tests.Welfare.EventsScreenTests.JoinDailyRow(session, "411");
            GameObject invitation = Singleton<MainBottomView>.Instance.FindChild("robberTreasure");
            Assert.True(invitation.activeSelf);
            Button go = invitation.FindInChild<Button>("yaoqinghan/btn_Go");
            go.onClick(go.gameObject);
            session.StepUntil(() => map.CurMapId == 21001);
            Assert.False(invitation.activeSelf);
        }
    }
}
