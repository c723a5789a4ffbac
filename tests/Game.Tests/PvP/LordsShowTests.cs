using System;
using com.game;
using com.game.module.main;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.SystemSetting;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.PvP
{
    /// <summary>
    /// The lords challenge's preview as the program joins it: the main screen's challenge button
    /// opens ChallengeShowView, which asks for the lords info (127_1); with the event not running
    /// it shows the next opening time (config SysCrontabActivity 108), and its button opens the
    /// rank screen on its personal rank page (ChallengeSoloRankView).
    /// </summary>
    [Collection("AppNet")]
    public class LordsShowTests : IDisposable
    {
        private ServerSession session = new ServerSession("../PvP/pvp.script");

        public LordsShowTests()
        {
            Internal.Fresh("Assets.Scripts.com.game.module.ChallengeTheLords.ChallengeTheLordsControl");
            Internal.Fresh("Assets.Scripts.com.game.module.ChallengeTheLords.ChallengeTheLordsModel");
            ServerSession.Fresh<ChallengeShowView>();
            ServerSession.Fresh<ChallengeTheLordsView>();
            ServerSession.Fresh<ChallengeSoloRankView>();
            // The role the start chose (job 1, sex 1), whose model the preview shows.
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
            MapParser.Instance.MapId = 10000;
            // The player's display the start makes on entering the scene, and a display limit of
            // 0 (no settings read), below the players' count, so PopSort sorts them.
            AppMap.Instance.me = null;
            Singleton<MapControl>.Instance.CreateMe(() => { });
            ServerSession.Fresh<SystemSettingMode>();
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainTopRightView>.Instance.IsOpened);
        }

        public void Dispose()
        {
            MapParser.Instance.MapId = 0;
            session.Dispose();
            AppMap.Instance.me = null;
            ServerSession.Fresh<ChallengeShowView>();
            ServerSession.Fresh<ChallengeTheLordsView>();
        }

        [Fact]
        public void ChallengeButtonShowsTheNextOpeningAndOpensTheRanks()
        {
            Button challenge = Singleton<MainTopRightView>.Instance.FindInChild<Button>("container/content/horizontal/btn_challenge");
            UICamera.Click(challenge.gameObject);
            ChallengeShowView show = Singleton<ChallengeShowView>.Instance;
            session.StepUntil(() => show.IsOpened);
            session.StepUntil(() => show.FindInChild<UILabel>("time").text == "下次开启时间：每天  20:05");
            // The map sorts its players, the preview's model among them (AppMap.Render, every 2 s).
            AppMap.Instance.PopSort();

            Button open = show.FindInChild<Button>("btn");
            UICamera.Click(open.gameObject);
            Assert.False(show.IsOpened);
            // The rank screen opens on its personal rank page, which shows the ranks the screen
            // asks for.
            ChallengeSoloRankView page = Singleton<ChallengeSoloRankView>.Instance;
            session.StepUntil(() => page.IsOpened && page.FindChild("list/sv_/grid_").transform.childCount == 2);
            Assert.True(Singleton<ChallengeTheLordsView>.Instance.IsOpened);
            Assert.Equal("[ffe3a1]Ann", page.FindInChild<UILabel>("list/sv_/grid_/0/name").text);
            Assert.Equal("icon_LVone", page.FindInChild<UISprite>("list/sv_/grid_/0/sp_rank").spriteName);
            Assert.Equal("[ffe3a1]Bob", page.FindInChild<UILabel>("list/sv_/grid_/1/name").text);
            Assert.Equal("900", page.FindInChild<UILabel>("list/sv_/grid_/1/score").text);
        }
    }
}
