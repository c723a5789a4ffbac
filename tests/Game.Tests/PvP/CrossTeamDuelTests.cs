using System;
using com.game;
using com.game.module.main;
using com.game.module.test;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.PvP
{
    /// <summary>
    /// The cross-server team duel as the server pushes it (the client sends no request of module
    /// 93): its open state (93_3) shows the main view's duel button, whose press opens the duel's
    /// screen; CrossTeamDuelControl hands the battle result (93_8) to CrossTeamDuelResultView, which
    /// shows the won banner and a row for each winner and loser.
    /// </summary>
    [Collection("AppNet")]
    public class CrossTeamDuelTests : IDisposable
    {
        private const string Module = "com.game.module.CrossTeamDuel.";

        private ServerSession session = new ServerSession("../PvP/crossteam.script");

        public void Dispose()
        {
            session.Dispose();
        }

        [Fact]
        public void PushedOpenStateShowsTheDuelButtonWhosePressOpensTheDuelScreen()
        {
            IView screen = (IView) Internal.Fresh(Module + "CrossTeamDuelView");
            Internal.Fresh(Module + "CrossTeamDuelMode");
            Internal.New(Module + "CrossTeamDuelControl");
            MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainTopRightView>.Instance.IsOpened);
            Button duel = Singleton<MainTopRightView>.Instance.FindInChild<Button>("container/content/horizontal/btn_ctd");
            session.StepUntil(() => duel.gameObject.activeSelf);

            UICamera.Click(duel.gameObject);
            session.StepUntil(() => screen.IsOpened);
        }

        [Fact]
        public void PushedResultOpensTheResultViewWithBothTeams()
        {
            Internal.Fresh(Module + "CrossTeamDuelResultView");
            Internal.New(Module + "CrossTeamDuelControl");
            IView view = (IView) Internal.Instance(Module + "CrossTeamDuelResultView");
            session.StepUntil(() => view.IsOpened);

            GameObject result = view.gameObject;
            Assert.True(result.FindChild("bg/sl").activeSelf);
            Assert.False(result.FindChild("bg/sb").activeSelf);
            Assert.Equal("Hero", result.FindInChild<UILabel>("winner0/name").text);
            Assert.Equal("25", result.FindInChild<UILabel>("winner0/num").text);
            Assert.Equal("Rival", result.FindInChild<UILabel>("loser0/name").text);
            Assert.False(result.FindChild("winner1").activeSelf);
        }
    }
}
