/*
 * Raises the hero to level 19, opens the main view in map 10000 and checks that no tip shows, then
 * pushes level 20 and waits for the guild tip. The level, the map id and the open-level table are
 * shared state, so Dispose restores the level and clears the map id and the table.
 */
using System;
using com.game;
using com.game.module.main;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Role
{
    // The function recommendations: the level-up (3_10, RoleControl) that opens the guild (guide 7,
    // level 20 in config.txt) has the main view recommend joining one (FuncRecommendTipView).
    [Collection("AppNet")]
    public class FuncRecommendTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Role/role.script");
        private int level = MeVo.instance.Level;

        public void Dispose()
        {
            session.Dispose();
            MapParser.Instance.MapId = 0;
            MeVo.instance.Level = level;
            global::OpenLevelLimitManager.ClearDicData();
        }

        [Fact]
        public void LevelUpThatOpensTheGuildRecommendsJoiningOne()
        {
            // RoleControl's handlers must be registered before the level pushes, or the level
            // frames reach no handler.
            ServerSession.Listen<RoleControl>();
            session.PushLevel(19);
            global::OpenLevelLimitManager.ClearDicData();
            ServerSession.Fresh<FuncRecommendModel>();
            FuncRecommendTipView tip = ServerSession.Fresh<FuncRecommendTipView>();
            MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainView>.Instance.IsOpened);
            // At level 19 the main view opens without the tip, so the tip that appears below comes
            // from the step to level 20.
            Assert.False(tip.IsOpened);

            session.PushLevel(20);
            session.StepUntil(() => tip.IsOpened);
            Assert.Equal(LanguageManager.GetWord("FuncRecommendTipView_Guild_Title"), tip.FindInChild<UILabel>("root/go_title/lab_title").text);
            // Showing the tip leaves GuildOpenState unset.
            Assert.False(Singleton<FuncRecommendModel>.Instance.GuildOpenState);
        }
    }
}
