using System;
using com.game.module.test;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Copy
{
    // Meditation as the program joins it: the meditation screen asks for what was gathered
    // (MeditationControl -> MeditationMode), shows it, its stop/start button starts meditating and
    // its claim buttons claim the reward (the gold one after a confirm). Nothing in the client
    // opens the screen, so the test opens it. Answered by the server stand-in from copy.script.
    [Collection("AppNet")]
    public class MeditationTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Copy/copy.script");
        private object view;
        private object mode;
        private GameObject screen;

        public MeditationTests()
        {
            Internal.Fresh("com.game.module.Meditation.MeditationControl");
            mode = Internal.Fresh("com.game.module.Meditation.MeditationMode");
            view = Internal.Fresh("com.game.module.Meditation.MeditationView");
            Internal.Call(view, "OpenView");
            session.StepUntil(() => Internal.Get(mode, "MeditationInfo") != null && (bool)Internal.Get(view, "IsOpened"));
            screen = (GameObject)Internal.Get(view, "gameObject");
        }

        public void Dispose()
        {
            session.Dispose();
        }

        private Button Press(string path)
        {
            Button button = screen.FindInChild<Button>(path);
            UICamera.Click(button.gameObject);
            return button;
        }

        [Fact]
        public void ScreenShowsWhatWasGatheredAndItsButtonStartsMeditating()
        {
            Assert.Equal("500", screen.FindInChild<UILabel>("big/exp").text);
            Assert.Equal("20", screen.FindInChild<UILabel>("big/item").text);
            Assert.Equal(0.5f / 6f, screen.FindInChild<UISlider>("big/slider").value, 4);
            // The gold claim costs one a started ten minutes: 6 for the hour.
            Assert.Equal("6", screen.FindInChild<Button>("big/btnGold").label.text);

            Button stop = Press("big/btnStop");
            session.StepUntil(() => (bool)Internal.Get(mode, "IsOnMeditation"));
            Assert.Equal("停止打坐", stop.label.text);
        }

        [Fact]
        public void FreeClaimGivesTheRewardAndARefusedGoldClaimShowsItsError()
        {
            Press("big/btnFree");
            session.StepUntil(() => session.LastMessage == "获得经验500，灵气20");

            Press("big/btnGold");
            session.PressConfirmOk();
            session.StepUntil(() => session.LastMessage == "Not enough diamonds to claim the meditation reward");
        }
    }
}
