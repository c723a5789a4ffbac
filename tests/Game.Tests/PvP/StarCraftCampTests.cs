using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.StarCraft;
using com.game;
using com.game.module.battle;
using com.game.module.main;
using com.game.module.SystemData;
using com.game.module.test;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.PvP
{
    /// <summary>
    /// The timed team arena's camp-change notice as the server pushes it (131_5): StarCraftControl
    /// hands it to StarCraftMode, and the open battle screen (StarCraftBattleView, opened as in
    /// StarCraftBattleTests) counts the seconds left to the change against the server clock,
    /// one a second, and hides the notice when they are up.
    /// </summary>
    [Collection("AppNet")]
    public class StarCraftCampTests : IDisposable
    {
        private ServerSession session = new ServerSession("../PvP/starcraft_camp.script");

        public StarCraftCampTests()
        {
            // As a time sync from the server would: 5 s before the change of starcraft_camp.script.
            ServerTime.Instance.SetServerTime(1800000000u);
            ServerSession.Fresh<StarCraftControl>();
            ServerSession.Fresh<StarCraftMode>();
            ServerSession.Fresh<BattleView>();
            ServerSession.Fresh<StarCraftBattleView>();
            MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainView>.Instance.IsOpened);
        }

        public void Dispose()
        {
            ServerTime.Instance.SetServerTime((uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            MapParser.Instance.IsStarCraftMap = false;
            MapParser.Instance.MapId = 0;
            session.Dispose();
            ServerSession.Fresh<BattleView>();
            ServerSession.Fresh<StarCraftBattleView>();
        }

        [Fact]
        public void CampChangeNoticeCountsDownToTheChange()
        {
            List<int> codes = session.Record(Singleton<StarCraftMode>.Instance);
            MapParser.Instance.MapId = 16001;
            MapParser.Instance.IsStarCraftMap = true;
            Singleton<BattleView>.Instance.OpenView();
            StarCraftBattleView battle = Singleton<StarCraftBattleView>.Instance;
            session.StepUntil(() => codes.Contains(StarCraftMode.UPDATE_CAMP));
            Assert.Equal(1800000005u, Singleton<StarCraftMode>.Instance.camp.changeCampTime);

            UILabel notice = battle.FindInChild<UILabel>("desc/desc");
            session.StepUntil(() => notice.text.StartsWith("4"));
            Assert.Equal("4秒后将切换阵营,请玩家做好准备", notice.text);
            Assert.True(battle.FindChild("desc").activeSelf);

            // The seconds run out: the notice goes.
            session.StepUntil(() => !battle.FindChild("desc").activeSelf);
            Assert.Equal("1秒后将切换阵营,请玩家做好准备", notice.text);
        }
    }
}
