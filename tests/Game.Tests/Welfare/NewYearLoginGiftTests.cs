using System;
using com.game;
using com.game.module.main;
using com.game.module.test;
using Com.Game.Module.Activity;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    /// <summary>
    /// The New-Year view (opened from the main view's button) on the login gifts, black market
    /// and recharge rewards the server sends on connecting (29_109, 29_114, 29_14): its list shows the login entry
    /// (config.txt: SysFestival 468), which opens first, one row a day, the gift to take first.
    /// </summary>
    internal sealed class NewYearPage : IDisposable
    {
        public ServerSession session;
        public NewYearActivityMode mode;
        public NewYearActivityView view;
        public Transform rows;

        public NewYearPage(string script)
        {
            session = new ServerSession(script);
            mode = ServerSession.Fresh<NewYearActivityMode>();
            ServerSession.Fresh<NewYearActivityControl>();
            session.StepUntil(() => mode.LoginInfo != null && mode.LoginInfo.Count == 3);
            NewYearLoginGift page = ServerSession.Fresh<NewYearLoginGift>();
            ServerSession.Fresh<NewYear_BlackMarketView>();
            ServerSession.Fresh<NewYear_PayAwardView>();
            // The recharge rows' buttons send through the new-server control.
            ServerSession.Fresh<NewServerActivityControl>();
            view = ServerSession.Fresh<NewYearActivityView>();
            MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainTopRightView>.Instance.IsOpened);
            UICamera.Click(Singleton<MainTopRightView>.Instance.btn_newYearAct.gameObject);
            session.StepUntil(() => view.IsOpened && page.IsOpened);
            rows = page.FindChild("sv_scrollview/grid_reward").transform;
        }

        public Button Take(int row)
        {
            return rows.GetChild(row).Find("get_btn").GetComponent<Button>();
        }

        public void Dispose()
        {
            session.Dispose();
            MapParser.Instance.MapId = 0;
        }
    }

    // Taking today's gift from its row (29_110, newyear.script).
    [Collection("AppNet")]
    public class NewYearLoginGiftTests : IDisposable
    {
        private NewYearPage page = new NewYearPage("../Welfare/newyear.script");

        public void Dispose()
        {
            page.Dispose();
        }

        [Fact]
        public void TodaysGiftIsTakenFromItsRow()
        {
            Assert.Equal("468", page.view.FindChild("list/sv_/grid_").transform.GetChild(0).name);
            // Day 2 (to take) first, then day 3 (not open), then day 1 (taken).
            Assert.True(page.Take(0).gameObject.activeSelf);
            Assert.False(page.Take(1).gameObject.activeSelf);
            Assert.True(page.rows.GetChild(2).Find("get").gameObject.activeSelf);
            Assert.True(page.mode.ShowTip(468));

            UICamera.Click(page.Take(0).gameObject);
            page.session.StepUntil(() => page.mode.LoginInfo.Find(g => g.id == 6802).state == 2);

            Assert.False(page.mode.ShowTip(468));
            // Now day 3 first, then the two taken days.
            Assert.True(page.rows.GetChild(1).Find("get").gameObject.activeSelf);
            Assert.True(page.rows.GetChild(2).Find("get").gameObject.activeSelf);
            Assert.Empty(page.session.Shown);
        }
    }

    // A refused gift (newyear_refused.script, code 2934): its error is shown and it stays to take.
    [Collection("AppNet")]
    public class NewYearLoginGiftRefusedTests : IDisposable
    {
        private NewYearPage page = new NewYearPage("../Welfare/newyear_refused.script");

        public void Dispose()
        {
            page.Dispose();
        }

        [Fact]
        public void RefusedGiftShowsTheErrorAndStaysToTake()
        {
            UICamera.Click(page.Take(0).gameObject);
            page.session.StepUntil(() => page.session.Shown.Count > 0);

            Assert.Equal(new[] { "This login gift is not ready yet" }, page.session.Shown);
            Assert.Equal(1u, page.mode.LoginInfo.Find(g => g.id == 6802).state);
            Assert.True(page.Take(0).gameObject.activeSelf);
        }
    }
}
