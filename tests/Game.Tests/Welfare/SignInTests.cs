using System;
using System.Collections.Generic;
using com.game.manager;
using com.game.module.LoginAward;
using com.game.module.main;
using com.game.module.test;
using Com.Game.Module.Activity;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    /// <summary>
    /// The activity view opened on its sign-in page (LoginAwardView) by the main view's login
    /// reward button, as the player opens it; the page asks for the sign info (29_3) when it
    /// opens; the server stand-in answers from a script of this folder, where today is day 3 and
    /// day 1 is signed. codes holds LoginAwardMode's updates.
    /// </summary>
    internal sealed class SignInPage : IDisposable
    {
        public ServerSession session;
        public LoginAwardMode mode;
        public LoginAwardView view;
        public List<int> codes = new List<int>();

        public SignInPage(string script)
        {
            session = new ServerSession(script);
            mode = ServerSession.Fresh<LoginAwardMode>();
            ServerSession.Fresh<LoginAwardControl>();
            ServerSession.Fresh<ActivityView>();
            view = ServerSession.Fresh<LoginAwardView>();
            mode.dataUpdated += OnUpdate;

            // The main view's login reward button opens the activity view on its sign-in page,
            // which asks for the info.
            Game.Tests.UI.UITest.OpenMainViewInTheCity(session);
            UICamera.Click(Singleton<MainTopRightView>.Instance.FindChild("container/content/container/firstRow/btn_denglujiangli"));
            session.StepUntil(() => view.IsOpened);
            // The info is asked twice as the page opens (by ActivityView and by the page itself):
            // both answers are in before a test begins.
            session.StepUntil(() => codes.FindAll(c => c == mode.UPDATE_SIGN).Count == 2);
            session.Step(5);
        }

        private void OnUpdate(object sender, int code)
        {
            codes.Add(code);
        }

        public void Dispose()
        {
            mode.dataUpdated -= OnUpdate;
            session.Dispose();
        }
    }

    // The daily sign-in: pressing today's cell of the sign-in page signs it (29_4), as a missed
    // day's make-up button signs that day, and a good reply asks for the info again;
    // LoginAwardControl hands both replies to LoginAwardMode.
    [Collection("AppNet")]
    public class SignInTests : IDisposable
    {
        private SignInPage page = new SignInPage("../Welfare/welfare.script");

        public void Dispose()
        {
            page.Dispose();
        }

        [Fact]
        public void TodaysCellPressedSignsItAndTheInfoIsAskedAgain()
        {
            LoginAwardMode mode = page.mode;
            Assert.Equal(3, mode.SignDay);
            Assert.True(mode.IsSigned(1));
            Assert.False(mode.IsSigned(3));
            Assert.Equal("[925d3c]当前签到天数:[402d27]1天", page.view.FindInChild<UILabel>("lab_dayDesc").text);
            Assert.True(page.view.FindChild("content/grid/00/getTag").activeSelf);
            Assert.False(page.view.FindChild("content/grid/02/getTag").activeSelf);

            page.codes.Clear();
            UICamera.Click(page.view.FindChild("content/grid/02"));
            page.session.StepUntil(() => page.codes.Contains(mode.UPDATE_SIGN));

            Assert.Equal(new List<int> { mode.UPDATE_GETSIGNREAWARD, mode.UPDATE_SIGN }, page.codes);
            Assert.Empty(page.session.Shown);
        }

        [Fact]
        public void MissedDaysButtonMakesItUp()
        {
            Button resign = page.view.FindInChild<Button>("content/grid/01/btn_sign");
            Assert.Equal("补签", resign.label.text);

            page.codes.Clear();
            UICamera.Click(resign.gameObject);
            page.session.StepUntil(() => page.codes.Contains(page.mode.UPDATE_SIGN));

            Assert.Equal(new List<int> { page.mode.UPDATE_GETSIGNREAWARD, page.mode.UPDATE_SIGN }, page.codes);
            Assert.Empty(page.session.Shown);
        }
    }

    // A sign the server refuses (signrefused.script answers 29_4 with code 2901): its error is
    // shown and the info is not asked again.
    [Collection("AppNet")]
    public class SignInRefusedTests : IDisposable
    {
        private SignInPage page = new SignInPage("../Welfare/signrefused.script");

        public void Dispose()
        {
            page.Dispose();
        }

        [Fact]
        public void RefusedSignShowsTheErrorAndAsksNothingMore()
        {
            page.codes.Clear();
            UICamera.Click(page.view.FindChild("content/grid/02"));
            page.session.StepUntil(() => page.session.Shown.Count > 0);
            page.session.Step(5);

            Assert.Equal(new[] { "This day cannot be signed" }, page.session.Shown);
            Assert.Empty(page.codes);
            Assert.False(page.mode.IsSigned(3));
        }
    }
}

namespace Game.Tests.Welfare
{
    // The daily sign-in as default.script answers it: today's cell pressed twice before the
    // answers come, the first sign goes through and the info asked again lists day 3 signed; the
    // second is refused (2901) with its message.
    [Collection("AppNet")]
    public class SignInDefaultTests : IDisposable
    {
        private SignInPage page = new SignInPage("../../../stubs/GameServer/default.script");

        public void Dispose()
        {
            page.Dispose();
        }

        [Fact]
        public void TodaysCellSignedShowsSignedAndASecondSignIsRefused()
        {
            LoginAwardMode mode = page.mode;
            Assert.False(mode.IsSigned(3));
            UICamera.Click(page.view.FindChild("content/grid/02"));
            UICamera.Click(page.view.FindChild("content/grid/02"));
            page.session.StepUntil(() => mode.IsSigned(3) && page.session.Shown.Count > 0);

            Assert.True(mode.IsSigned(1));
            Assert.True(page.view.FindChild("content/grid/02/getTag").activeSelf);
            Assert.Equal("[925d3c]当前签到天数:[402d27]2天", page.view.FindInChild<UILabel>("lab_dayDesc").text);
            Assert.Equal(new[] { "This day cannot be signed" }, page.session.Shown);
        }
    }

    // Today on the sign grid's fourth line (signlate.script: day 25, 7 days a line): the page
    // scrolls the grid one line up as it opens, so today's line shows.
    [Collection("AppNet")]
    public class SignInLateDayTests : IDisposable
    {
        private SignInPage page = new SignInPage("../Welfare/signlate.script");

        public void Dispose()
        {
            page.Dispose();
        }

        [Fact]
        public void TodayOnTheFourthLineScrollsTheGridOneLineUp()
        {
            UIScrollView content = page.view.FindInChild<UIScrollView>("content");
            Assert.Equal(-page.view.FindInChild<UIGrid>("content/grid").cellHeight, content.panel.clipOffset.y);
        }
    }

    // The sign-in page's milestone bar (milestone.script: 2 days signed): pressing the reached
    // 2-day milestone claims it (29_4 option 2) and a good reply asks for the info again.
    [Collection("AppNet")]
    public class SignMilestoneTests : IDisposable
    {
        private SignInPage page = new SignInPage("../Welfare/milestone.script");

        public void Dispose()
        {
            page.Dispose();
        }

        [Fact]
        public void ReachedMilestonePressedIsClaimedAndTheInfoIsAskedAgain()
        {
            Transform milestone = page.view.FindChild("go_dayAward/grid_dayAward").transform.GetChild(1);
            Assert.Equal("2", milestone.name);
            Assert.True(page.mode.ShowTips);

            page.codes.Clear();
            UICamera.Click(milestone.gameObject);
            page.session.StepUntil(() => page.codes.Contains(page.mode.UPDATE_SIGN));

            Assert.Equal(new List<int> { page.mode.UPDATE_GETSIGNREAWARD, page.mode.UPDATE_SIGN }, page.codes);
            Assert.Empty(page.session.Shown);
        }
    }
}
