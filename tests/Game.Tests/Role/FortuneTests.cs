using System;
using System.Collections.Generic;
using com.game;
using Com.Game.Module.Activity;
using com.game.module.main;
using com.game.module.test;
using com.game.vo;
using com.game.Public.LevelUpEffect;
using Com.Game.Module.Role;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Role
{
    // The hero's money and level: the server pushes the money (3_4) and the level (3_10);
    // RoleControl puts them on MeVo and RoleMode raises UPDATE_FORTUNE and PLAYER_UPGRADE_INFO, so
    // the main screen's top left shows them; a level-up clears the closed features, so the top
    // right's buttons gated below the new level open (the blood ruin, 508, at level 15: config).
    // Answers come from fortune.script.
    [Collection("AppNet")]
    public class FortuneTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Role/fortune.script");
        private int level = MeVo.instance.Level;
        private MainTopLeftView topLeft;

        public FortuneTests()
        {
            ServerSession.Listen<RoleControl>();
            ActivityMode activity = ServerSession.Fresh<ActivityMode>();
            ServerSession.Fresh<ActivityControl>();
            RoleMode mode = Singleton<RoleMode>.Instance;
            List<int> codes = server.Record(mode);
            server.StepUntil(() => codes.Contains(mode.UPDATE_FORTUNE) && codes.Contains(mode.PLAYER_UPGRADE_INFO)
                && activity.Status != null && activity.LevelGiftList != null);
            // The main screen as the start opens it, its top right's buttons checked at level 10
            // (a new one: an earlier test's may wait on a re-check its session cut short).
            global::OpenLevelLimitManager.ClearDicData();
            ServerSession.Fresh<MainView>();
            topLeft = ServerSession.Fresh<MainTopLeftView>();
            ServerSession.Fresh<MainTopRightView>();
            MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            server.StepUntil(() => topLeft.IsOpened && !Singleton<MainTopRightView>.Instance.needCheckFunOpen);
        }

        public void Dispose()
        {
            server.Dispose();
            MapParser.Instance.MapId = 0;
            MeVo.instance.Level = level;
            MeVo.instance.gold = MeVo.instance.diamond = MeVo.instance.bindingDiamond = MeVo.instance.valuableGold = MeVo.instance.magicCrystal = 0;
            global::OpenLevelLimitManager.ClearDicData();
        }

        private string Shown(string path)
        {
            return topLeft.FindInChild<UILabel>(path).text;
        }

        [Fact]
        public void PushedMoneyShowsOnTheMainScreenAndAPushedChangeRefreshesIt()
        {
            Assert.Equal("5000", Shown("money/huangjin/value"));
            Assert.Equal("123万", Shown("money/gold/value"));
            Assert.Equal("100", Shown("money/lingshi/value"));
            Assert.Equal("20", Shown("money/lingshi_bd/value"));

            // 10 diamonds spent.
            server.PushMoney(5000, 90, 50);
            Assert.Equal("90", Shown("money/lingshi/value"));
        }

        [Fact]
        public void PushedLevelUpShowsTheNewLevelAndOpensTheButtonsGatedBelowIt()
        {
            GameObject ruin = Singleton<MainTopRightView>.Instance.btn_xmyj.gameObject;
            Assert.Equal("10", Shown("juese/level"));
            Assert.False(ruin.activeSelf);

            server.PushLevel(20);
            server.StepUntil(() => ruin.activeSelf);

            Assert.Equal("20", Shown("juese/level"));
            Assert.Equal(10, Singleton<RoleMode>.Instance.oldLevel);
            Assert.Equal(20, Singleton<RoleMode>.Instance.newLevel);
        }

        /// <summary>
        /// A pushed level-up plays the level-up effect, which closes after 2 s; an effect that
        /// loads in a slow frame leaves no fade running on the closed view.
        /// </summary>
        [Fact]
        public void LevelUpEffectLoadedLateLeavesNoFadeAfterItCloses()
        {
            LevelUpEffect effect = ServerSession.Fresh<LevelUpEffect>();
            server.PushLevel(20);
            Game.Tests.UI.UITest.StepUntil(() => effect.IsOpened);
            TweenAlpha fade = effect.gameObject.GetComponent<TweenAlpha>();
            PlayerLoop.Step(1f);
            server.StepUntil(() => !effect.IsOpened);
            PlayerLoop.Step(1f);
            Assert.False(fade.enabled);
        }
    }
}
