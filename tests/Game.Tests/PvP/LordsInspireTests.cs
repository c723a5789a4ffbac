using System;
using Assets.Scripts.com.game.module.ChallengeTheLords;
using com.game.module.test;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.PvP
{
    // Inspiring (鼓舞) in the lords boss fight as the program joins it: the battle panel
    // (ChallengeLordsBattleView) asks for the event info (127_1) when it opens; its inspire button
    // opens InspireView, whose button sends the inspire (127_9) through ChallengeTheLordsControl;
    // ChallengeTheLordsModel keeps the count and the panel shows the damage bonus.
    [Collection("AppNet")]
    public class LordsInspireTests : IDisposable
    {
        private ServerSession session;
        // The lords Control, Model and battle panel are internal classes of the game.
        private object model;
        private IView panel;

        private void Start(string script)
        {
            session = new ServerSession("../PvP/" + script);
            Fresh("ChallengeTheLordsControl");
            model = Fresh("ChallengeTheLordsModel");
            panel = (IView) Fresh("ChallengeLordsBattleView");
            // A battle panel has no prefab of its own: the battle screen gives it its object.
            panel.GetType().GetProperty("gameObject").SetValue(panel, UnityEngine.Object.Instantiate(GameObject.CreatePlaceholder("ChallengeLordsBattleView")));
            ServerSession.Fresh<InspireView>();
            ServerSession.Fresh<ChallengeTheLordsView>();
        }

        private static object Fresh(string name)
        {
            return Internal.Fresh("Assets.Scripts.com.game.module.ChallengeTheLords." + name);
        }

        private uint ModelCount(string field)
        {
            return (uint) Internal.Get(model, field);
        }

        public void Dispose()
        {
            session.Dispose();
        }

        private void Inspire()
        {
            Button open = panel.gameObject.FindInChild<Button>("container/container/inspire_btn");
            UICamera.Click(open.gameObject);
            session.StepUntil(() => Singleton<InspireView>.Instance.IsOpened);
            Button inspire = Singleton<InspireView>.Instance.gameObject.FindInChild<Button>("btn_inspire");
            UICamera.Click(inspire.gameObject);
        }

        [Fact]
        public void InspireButtonRaisesTheCountShownOnTheBattlePanel()
        {
            Start("pvp.script");
            panel.OpenView();
            session.StepUntil(() => ModelCount("inspireMaxNum") == 5);
            UILabel bonus = panel.gameObject.FindInChild<UILabel>("container/container/inspire_btn/inspire_count");
            Assert.Equal("20%", bonus.text);

            Inspire();
            session.StepUntil(() => ModelCount("inspireNum") == 3);
            Assert.Equal("30%", bonus.text);
            Assert.Equal("鼓舞成功", session.LastMessage);
        }

        [Fact]
        public void RefusedInfoAndInspireShowTheirErrorCodesAndKeepTheCount()
        {
            Start("lords_closed.script");
            Singleton<ChallengeTheLordsView>.Instance.OpenView(ChallengeTheLordsView.SubType.PersonRank);
            session.StepUntil(() => Singleton<ChallengeTheLordsView>.Instance.IsOpened);
            session.StepUntil(() => session.LastMessage != null);
            Assert.Equal("The lords event is not open", session.LastMessage);
            Assert.False(Singleton<ChallengeTheLordsView>.Instance.IsOpened);
            Assert.Equal(0u, ModelCount("inspireMaxNum"));

            panel.OpenView();
            Inspire();
            session.StepUntil(() => session.LastMessage == "No inspire left");
            Assert.Equal(0u, ModelCount("inspireNum"));
        }
    }
}
