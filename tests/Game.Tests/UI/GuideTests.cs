using System;
using com.game.module.Guide;
using com.game.module.main;
using com.game.module.test;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.UI
{
    /// <summary>
    /// The tutorial guide as a function's opening starts it (MainView's BeginScript of the
    /// trailer's guide): the script Resources/Xml/Guide/9001.xml points GuideView at a main
    /// screen button; pressing that button ends the script, which is then done for good.
    /// </summary>
    [Collection("AppNet")]
    public class GuideTests : IDisposable
    {
        private const int GuideId = 9001;

        private ServerSession session = new ServerSession("../PvP/pvp.script");

        public GuideTests()
        {
            // (no guide left running by an earlier test's function opening)
            GuideScriptManager.Instance.CacelGuideState();
            GuideScriptManager.Instance.SetGuideFlag(GuideId, false);
            ServerSession.Fresh<GuideView>();
            com.game.MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainView>.Instance.IsOpened);
        }

        public void Dispose()
        {
            GuideScriptManager.Instance.CacelGuideState();
            GuideScriptManager.Instance.SetGuideFlag(GuideId, false);
            com.game.MapParser.Instance.MapId = 0;
            session.Dispose();
        }

        [Fact]
        public void GuidePointsAtTheButtonAndEndsWhenItIsPressed()
        {
            GuideScriptManager.Instance.BeginScript(GuideId);
            session.StepUntil(() => Singleton<GuideView>.Instance.IsOpened);
            Button vip = Singleton<MainView>.Instance.FindInChild<Button>("topleft/juese/btn_vip");
            Assert.Same(vip.transform, Singleton<GuideView>.Instance.GetGuideItemTf());
            Assert.Equal("Press here for your VIP chapters", Singleton<GuideView>.Instance.FindInChild<UILabel>("tip/label").text);
            Assert.Equal(GuideId, GuideScriptManager.Instance.curGuideType);

            UICamera.Click(vip.gameObject);
            Assert.False(GuideScriptManager.Instance.IsInGuide);
            Assert.False(Singleton<GuideView>.Instance.IsOpened);
            Assert.True(GuideScriptManager.Instance.GetGuideFlag(GuideId));

            // A guide done once does not run again.
            GuideScriptManager.Instance.BeginScript(GuideId);
            session.Step(3);
            Assert.False(GuideScriptManager.Instance.IsInGuide);
        }
    }
}
