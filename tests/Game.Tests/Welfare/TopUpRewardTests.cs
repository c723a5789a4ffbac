using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.CActivity;
using com.game;
using com.game.module.main;
using com.game.module.test;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    // The top-up rewards view (opened by the main view's button, shown once the tiers pushed on
    // entering give the event's id): it asks for today's tiers (29_105) and the days-in-a-row rows
    // (29_107), opens on the tier to take, and its buttons take a tier (29_106) or a row (29_108). welfare.script has tier 30 and the 1- and 3-day rows
    // to take. LeiChongView is internal to the game, so it is reached by name.
    [Collection("AppNet")]
    public class TopUpRewardTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Welfare/welfare.script");
        private CActivityMode mode;
        private object view;
        private List<int> codes;

        public TopUpRewardTests()
        {
            mode = ServerSession.Fresh<CActivityMode>();
            ServerSession.Fresh<CActivityControl>();
            codes = session.Record(mode);
            view = Internal.Fresh("Assets.Scripts.com.game.module.CActivity.LeiChongView");
            // The main view's top-up button, shown once the tiers pushed on entering give the
            // event's id.
            session.StepUntil(() => mode.dailyPayId != 0);
            MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            Button button = null;
            session.StepUntil(() => (button = Singleton<MainTopRightView>.Instance.btnLeiChong) != null && button.gameObject.activeInHierarchy);
            UICamera.Click(button.gameObject);
            session.StepUntil(() => codes.Contains(CActivityMode.UPDATE_DALIYPAY) && codes.Contains(CActivityMode.UPDATE_TOTALPAY));
            session.Step(2);
        }

        public void Dispose()
        {
            session.Dispose();
            MapParser.Instance.MapId = 0;
        }

        private GameObject Child(string path)
        {
            return (GameObject) Internal.Call(view, "FindChild", path);
        }

        private Button Row(int i)
        {
            return Child("right/grid").transform.GetChild(i).Find("btn_get").GetComponent<Button>();
        }

        [Fact]
        public void TierAndRowToTakeAreTakenFromTheirButtons()
        {
            Assert.True(Child("menu/1").GetComponent<UIToggle>().value);
            Assert.Equal("今日充值进度(30/98)", Child("progress").GetComponent<UILabel>().text);

            Button tier = Child("btn_get").GetComponent<Button>();
            UICamera.Click(tier.gameObject);
            session.StepUntil(() => mode.dailyPayList[1].state == 2);
            Assert.True(Child("menu/2").GetComponent<UIToggle>().value);

            UICamera.Click(Row(0).gameObject);
            session.StepUntil(() => mode.totalPayList[0].state == 2);
            Assert.Equal("已领取", Row(0).label.text);
            Assert.Empty(session.Shown);
        }

        [Fact]
        public void RefusedRowShowsTheErrorAndStaysToTake()
        {
            UICamera.Click(Row(1).gameObject);
            session.StepUntil(() => session.Shown.Count > 0);

            Assert.Equal(new[] { "Not enough top-up days for this reward" }, session.Shown);
            Assert.Equal(1, mode.totalPayList[1].state);
            Assert.Equal("领取", Row(1).label.text);
        }
    }
}
