using System;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.VoidInvasion;
using com.game.module.Experience;
using com.game.module.map;
using com.game.module.test;
using com.game.module.Tips;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Copy
{
    // The void invasion's target list as the player reaches it: the events screen's daily row of the
    // boss list (465, its guide id) opens its tips, whose join opens the list; it lists every target
    // of the config with its power, red when the player's falls short, and a target's go button
    // enters its map, or is refused where the player's power falls short. Answered by the server stand-in from invasion.script.
    [Collection("AppNet")]
    public class VoidInvasionTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Copy/invasion.script");
        private MapMode map;

        public VoidInvasionTests()
        {
            ServerSession.Fresh<MapControl>();
            ServerSession.Fresh<VanityInvasionView>();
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
        public void TargetListShowsThePowersNeededAndItsGoEntersTheTargetsMap()
        {
            ExperienceMode mode = ServerSession.Fresh<ExperienceMode>();
            // As on entering the world.
            Internal.Call(Internal.Fresh("com.game.module.Experience.ExperienceControl"), "RewardFindInfoMsgs");
            session.StepUntil(() => mode.GetFindBackList() != null);
            Game.Tests.Welfare.EventsScreenTests.JoinDailyRow(session, UIGuideConst.UI_VoidInvasionBossList.ToString());
            VanityInvasionView view = Singleton<VanityInvasionView>.Instance;
            session.StepUntil(() => view.IsOpened);
            GameObject scout = view.FindChild("items/Grid/0");
            Assert.Equal("Void scout", scout.FindInChild<UILabel>("name").text);
            Assert.Equal("[00cc2d]0[-]", scout.FindInChild<UILabel>("power").text);
            GameObject overlord = view.FindChild("items/Grid/1");
            Assert.Equal("Void overlord", overlord.FindInChild<UILabel>("name").text);
            Assert.Equal("[DB0606]999999999[-]", overlord.FindInChild<UILabel>("power").text);

            Button go = scout.FindInChild<Button>("btn_go");
            UICamera.Click(go.gameObject);
            session.StepUntil(() => map.CurMapId == 99301);
            Assert.False(view.IsOpened);
        }

        [Fact]
        public void TheOverlordsGoIsRefusedToAPlayerShortOfItsPower()
        {
            Game.Tests.Welfare.EventsScreenTests.JoinDailyRow(session, UIGuideConst.UI_VoidInvasionBossList.ToString());
            VanityInvasionView view = Singleton<VanityInvasionView>.Instance;
            session.StepUntil(() => view.IsOpened);

            UICamera.Click(view.FindChild("items/Grid/1/btn_go"));
            session.StepUntil(() => session.LastMessage == "Your power is too low to enter this map");
            Assert.Equal(10000u, map.CurMapId);
            Assert.False(map.IsChangingScene);
        }
    }
}
