using System;
using Assets.Scripts.com.game.module.BloodRuin;
using com.game.module.main;
using com.game.module.map;
using com.game.module.test;
using com.game;
using Com.Game.Module.Role;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Copy
{
    // The blood ruin as the player reaches it: the main view's blood ruin button (function 508,
    // open at level 30) opens the ruin's screen on the progress the server pushed (8_74) to
    // BloodRuinControl and BloodRuinMode; the first stage's slot opens its entry, whose challenge
    // enters the stage's map; the fight's result (8_75) opens the result view, whose reward
    // button claims the star reward (8_76); with 3 stars the screen's sweep (8_15) uses an
    // attempt. Answered by the server stand-in from bloodruin.script.
    [Collection("AppNet")]
    public class BloodRuinTests : IDisposable
    {
        private ServerSession session;
        private BloodRuinMode mode;
        private MapMode map;

        public BloodRuinTests()
        {
            mode = ServerSession.Fresh<BloodRuinMode>();
            session = new ServerSession("../Copy/bloodruin.script");
            ServerSession.Fresh<BloodRuinControl>();
            ServerSession.Listen<RoleControl>();
            session.PushLevel(30);
            com.game.vo.MeVo.instance.job = 1;
            com.game.vo.MeVo.instance.sex = 1;
            ServerSession.Fresh<MapControl>();
            ServerSession.Fresh<BloodRuinView>();
            ServerSession.Fresh<BloodRuinEnterView>();
            ServerSession.Fresh<BloodRuinResultView>();
            ServerSession.Fresh<BloodRuinSweepView>();
            map = Singleton<MapMode>.Instance;
            map.Clear();
            map.changeScene(10000);
            session.StepUntil(() => map.CurMapId == 10000);
            map.ChangeSceneOver();
            session.StepUntil(() => mode.CurLayer == 30101);
            session.StepUntil(() => com.game.vo.MeVo.instance.Level == 30);
        }

        public void Dispose()
        {
            map.Clear();
            session.Dispose();
        }

        private static void Press(GameObject go)
        {
            UICamera.Click(go);
        }

        [Fact]
        public void AStageIsFoughtItsRewardClaimedAndTheRuinSwept()
        {
            MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainTopRightView>.Instance.IsOpened);
            Press(Singleton<MainTopRightView>.Instance.FindChild("container/content/horizontal/btn_xmyj"));
            BloodRuinView ruin = BloodRuinView.Instance;
            session.StepUntil(() => ruin.IsOpened);
            Assert.False(ruin.FindChild("lab_reamin/btn_sweep").activeSelf);

            Press(ruin.FindChild("entrys/0/btn"));
            session.StepUntil(() => BloodRuinEnterView.Instance.IsOpened);
            Press(BloodRuinEnterView.Instance.FindChild("panel/btn_challenge"));
            session.StepUntil(() => BloodRuinResultView.Instance.IsOpened);
            Assert.Equal(30101u, map.CurMapId);
            Press(BloodRuinResultView.Instance.FindChild("panel/reward/btn_reward"));
            session.StepUntil(() => session.LastMessage == "奖励已领取");

            // The ruin's screen again shows the sweep for the 3 stars.
            Press(Singleton<MainTopRightView>.Instance.FindChild("container/content/horizontal/btn_xmyj"));
            session.StepUntil(() => ruin.IsOpened);
            session.StepUntil(() => ruin.FindChild("lab_reamin/btn_sweep").activeSelf);
            Press(ruin.FindChild("lab_reamin/btn_sweep"));
            session.StepUntil(() => BloodRuinSweepView.Instance.IsOpened);
            Press(BloodRuinSweepView.Instance.FindChild("panel/btn_challenge"));
            session.StepUntil(() => mode.RemainTimes == 0);
        }
    }
}
