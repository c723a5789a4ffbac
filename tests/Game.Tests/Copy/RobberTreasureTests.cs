using System;
using System.Collections.Generic;
using System.IO;
using com.game.module.main;
using com.game.module.map;
using com.game.module.test;
using Com.Game.Module.Role;
using Game.Tests.Net;
using PCustomDataType;
using Proto;
using UnityEngine;
using Xunit;

namespace Game.Tests.Copy
{
    // The treasure robber from the events screen's daily row (411), whose join shows the
    // invitation, taken on a wild map to the robber's map (21001), and its HP-rate rewards as the
    // program joins them: in the map the server tells the rewards waiting (139_3) to
    // RobberTreasureBattleControl, RobberTreasureBattleMode keeps them and the main screen shows
    // the robber's gift; pressing it claims the first (139_4) and the gift goes; a refused claim
    // shows its error. Answered by the server stand-in from robber.script (the rewards' push
    // given as a received frame).
    [Collection("AppNet")]
    public class RobberTreasureTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Copy/robber.script");
        private RobberTreasureBattleMode mode;
        private GameObject gift;
        private GameObject invitation;

        public RobberTreasureTests()
        {
            mode = ServerSession.Fresh<RobberTreasureBattleMode>();
            ServerSession.Fresh<RobberTreasureBattleControl>();
            ServerSession.Fresh<MapControl>();
            // The row's join asks for the robber's opening level.
            ServerSession.Listen<RoleControl>();
            session.PushLevel(30);
            MapMode map = Singleton<MapMode>.Instance;
            map.Clear();
            map.ChangeSceneOver();
            map.changeScene(10001);
            session.StepUntil(() => map.CurMapId == 10001);
            map.ChangeSceneOver();
            // The main screen on the wild map, as the scene's loading opens it.
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainBottomView>.Instance.IsOpened);
            Game.Tests.Welfare.EventsScreenTests.JoinDailyRow(session, "411");
            // The events screen, which hides the main screen, is closed to see the invitation.
            Button close = Singleton<ExperienceView>.Instance.FindInChild<Button>("btn_close");
            UICamera.Click(close.gameObject);
            invitation = Singleton<MainBottomView>.Instance.FindChild("robberTreasure");
            Assert.True(invitation.activeSelf);
            Button go = invitation.FindInChild<Button>("yaoqinghan/btn_Go");
            UICamera.Click(go.gameObject);
            session.StepUntil(() => map.CurMapId == 21001);
            // The main screen again on the robber's map, as the scene's loading opens it; in the map
            // the server tells the rewards waiting (139_3: i16 count + (u32 key u32 val)): reward 5.
            map.ChangeSceneOver();
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainView>.Instance.IsOpened);
            MemoryStream rewards = new MemoryStream();
            proto_util.writeUByte(rewards, 139);
            proto_util.writeUByte(rewards, 3);
            proto_util.writeShort(rewards, 1);
            proto_util.writeUInt(rewards, 5);
            proto_util.writeUInt(rewards, 1);
            session.Push(rewards);
            gift = Singleton<MainView>.Instance.FindChild("RobberTreasureGift");
        }

        public void Dispose()
        {
            Singleton<MapMode>.Instance.Clear();
            session.Dispose();
            com.game.MapParser.Instance.MapId = 0;
        }

        [Fact]
        public void DailyRowsInvitationTakesThePlayerToTheRobbersMapWhoseGiftClaimsTheRewardAndGoes()
        {
            Assert.False(invitation.activeSelf);
            Assert.True(gift.activeSelf);
            UICamera.Click(gift);
            session.StepUntil(() => mode.giftId.Count == 0);
            Assert.False(gift.activeSelf);
        }

        [Fact]
        public void ARefusedClaimShowsItsErrorAndKeepsTheGift()
        {
            mode.giftId = new List<PKeyValue> { new PKeyValue { key = 6, val = 1 } };
            UICamera.Click(gift);
            session.StepUntil(() => session.LastMessage == "This reward has been taken already");
            Assert.Single(mode.giftId);
            Assert.True(gift.activeSelf);
        }
    }
}
