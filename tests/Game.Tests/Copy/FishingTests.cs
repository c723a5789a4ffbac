using System;
using Assets.Scripts.com.game.module.Fishing;
using com.game;
using com.game.module.main;
using com.game.module.test;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Copy
{
    // The fishing panel is a part of the main view (its "fishing" object), closed until the player
    // fishes: the main view's hide toggle (MainRightView) hides the bottom icons and the fishing
    // panel's operations with them. No server answer is needed (collect.script).
    [Collection("AppNet")]
    public class FishingTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Copy/collect.script");

        public void Dispose()
        {
            Singleton<MainRightView>.Instance.btnHide.value = false;
            MapParser.Instance.MapId = 0;
            session.Dispose();
        }

        [Fact]
        public void TheMainViewsHideToggleHidesTheFishingOperations()
        {
            MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainRightView>.Instance.IsOpened);
            FishingView fishing = Singleton<FishingView>.Instance;
            Assert.False(fishing.IsOpened);

            UICamera.Click(Singleton<MainRightView>.Instance.btnHide.gameObject);
            Assert.True(Singleton<MainRightView>.Instance.btnHide.value);
            Assert.False(fishing.FindChild("operate").activeSelf);
        }
    }
}
