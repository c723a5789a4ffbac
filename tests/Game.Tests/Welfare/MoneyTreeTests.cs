using System;
using com.game.module.test;
using Com.Game.Module.Activity;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    // The money tree page of the activity view: opening it asks for the tree (158_1, 0) and its
    // buttons shake once or ten times (158_1, 1 or 10). welfare.script gives 10 shakes a day,
    // none shaken; config.txt has the first ten shakes' costs.
    [Collection("AppNet")]
    public class MoneyTreeTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Welfare/welfare.script");
        private MoneyTreeMode mode;
        private MoneyTreeView page;

        public MoneyTreeTests()
        {
            mode = ServerSession.Fresh<MoneyTreeMode>();
            ServerSession.Fresh<MoneyTreeControl>();
            ServerSession.Fresh<ActivityView>();
            page = ServerSession.Fresh<MoneyTreeView>();
            Singleton<ActivityView>.Instance.OpenView(ActivityView.ActivityType.Tree);
            session.StepUntil(() => page.IsOpened && mode.info.maxTimes == 10);
        }

        public void Dispose()
        {
            session.Dispose();
        }

        [Fact]
        public void TreeShownOnItsPageAndOneShakeCountsAndShowsTheGold()
        {
            Assert.Equal("[25a750]10/10", page.FindInChild<UILabel>("times/times").text);
            Assert.Equal("500", page.FindInChild<UILabel>("viewport/canGet/label").text);
            // Ten shakes: the first is free, nine at 20, at 80 per cent.
            Assert.Equal("144", page.FindInChild<UILabel>("viewport/moreCost/label").text);

            UICamera.Click(page.FindChild("viewport/btn_one"));
            session.StepUntil(() => mode.info.shookTimes == 1);

            Assert.Equal("[25a750]9/10", page.FindInChild<UILabel>("times/times").text);
            Assert.Equal(500u, mode.info.result[0].key);
            // Nine shakes left: too few for the ten-shake.
            Assert.False(page.FindInChild<Button>("viewport/btn_more").isEnabled);
            Assert.Empty(session.Shown);
        }

        [Fact]
        public void RefusedShakesShowTheErrorAndKeepTheTree()
        {
            UICamera.Click(page.FindChild("viewport/btn_more"));
            session.StepUntil(() => session.Shown.Count > 0);

            Assert.Equal(new[] { "Not enough diamonds to shake the tree" }, session.Shown);
            Assert.Equal(0u, mode.info.shookTimes);
            Assert.Equal("[25a750]10/10", page.FindInChild<UILabel>("times/times").text);
        }
    }
}
