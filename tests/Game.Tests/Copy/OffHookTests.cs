using System;
using com.game.module.map;
using com.game.module.test;
using Com.Game.Module.OffHook;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Copy
{
    // The offline hang-up reward as the program joins it: entering the scene asks for the hang-up
    // info (OffHookControl -> OffHookMode, as AppFacde.InitAfterIntoScene does); with goods
    // waiting after more than a minute hung up, the tip opens once the scene is entered, shows
    // them, and its claim button claims them. Answered by the server stand-in from copy.script.
    [Collection("AppNet")]
    public class OffHookTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Copy/copy.script");
        private MapMode map;

        public OffHookTests()
        {
            ServerSession.Fresh<MapControl>();
            ServerSession.Fresh<OffHookControl>();
            ServerSession.Fresh<OffHookMode>();
            ServerSession.Fresh<OffHookTip>();
            map = Singleton<MapMode>.Instance;
            map.Clear();
        }

        public void Dispose()
        {
            map.Clear();
            session.Dispose();
        }

        [Fact]
        public void WaitingGoodsOpenTheTipAfterEnteringAndItsButtonClaimsThem()
        {
            OffHookMode mode = Singleton<OffHookMode>.Instance;
            OffHookTip tip = Singleton<OffHookTip>.Instance;
            Singleton<OffHookControl>.Instance.RequsetOffHookInfo();
            session.StepUntil(() => mode.info != null);
            // Not before the scene is entered.
            session.Step(40);
            Assert.False(tip.IsOpened);

            map.changeScene(10000);
            session.StepUntil(() => map.CurMapId == 10000);
            map.ChangeSceneOver();
            session.StepUntil(() => tip.IsOpened);
            Assert.Equal("5级12% ==> 6级25.5%", tip.FindInChild<UILabel>("container/lvl").text);
            Assert.True(tip.FindChild("container/scroll/grid/0").activeSelf);

            Button get = tip.FindInChild<Button>("container/btn_get");
            get.onClick(get.gameObject);
            session.StepUntil(() => mode.info.goods.Count == 0);
            Assert.False(tip.IsOpened);
        }
    }
}
