using System;
using Assets.Scripts.com.game.consts;
using com.game.module.Experience;
using com.game.module.test;
using Com.Game.Module.Role;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Copy
{
    // The goddess light as the program joins it: the server pushes the player's blessing (75_2) to
    // GoddessLightControl, GoddessLightMode keeps it and the goddess light panel (opened by the
    // events screen's daily row of its guide id, 161) shows the exp earned and the additions; praying (75_3, started when the
    // player steps into the lit area) is refused with its error. Answered by the server stand-in
    // from goddess.script.
    [Collection("AppNet")]
    public class GoddessLightTests : IDisposable
    {
        private const string Space = "Assets.Scripts.com.game.module.GodnessLight.";
        private ServerSession session;
        private object mode;

        public GoddessLightTests()
        {
            mode = Internal.Fresh(Space + "GoddessLightMode");
            Internal.Fresh(Space + "GoddessLightView");
            session = new ServerSession("../Copy/goddess.script");
            Internal.Fresh(Space + "GoddessLightControl");
            session.StepUntil(() => (uint)Internal.Get(mode, "exp") == 1200);
        }

        public void Dispose()
        {
            Internal.Call(Internal.Instance(Space + "GoddessLightView"), "CloseView");
            session.Dispose();
        }

        [Fact]
        public void PanelShowsTheExpEarnedAndTheAdditions()
        {
            ExperienceMode experience = ServerSession.Fresh<ExperienceMode>();
            // As on entering the world.
            Internal.Call(Internal.Fresh("com.game.module.Experience.ExperienceControl"), "RewardFindInfoMsgs");
            session.StepUntil(() => experience.GetFindBackList() != null);
            Game.Tests.Welfare.EventsScreenTests.JoinDailyRow(session, UIGuideConst.UI_GODNESS_LIGHT.ToString());
            object view = Internal.Instance(Space + "GoddessLightView");
            session.StepUntil(() => (bool)Internal.Get(view, "IsOpened"));
            GameObject panel = (GameObject)Internal.Get(view, "gameObject");
            Assert.Equal("[9d7354]经验:[5b3818]1200", panel.FindInChild<UILabel>("exp").text);
            RoleMode role = Singleton<RoleMode>.Instance;
            Assert.Equal(role.GetWorldExpAdd(30u).ToString(), panel.FindInChild<UILabel>("addGodness").text);
            Assert.Equal(role.GetWorldExpAdd(40u).ToString(), panel.FindInChild<UILabel>("addCouple").text);
        }

        [Fact]
        public void ARefusedPrayerShowsItsError()
        {
            Internal.Call(Internal.Instance(Space + "GoddessLightControl"), "BeginPray");
            session.StepUntil(() => session.LastMessage == "The goddess light is not shining now");
        }
    }
}
