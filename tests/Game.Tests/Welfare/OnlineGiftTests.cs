using System;
using System.Collections.Generic;
using Com.Game.Module.Activity;
using Com.Game.Module.Waiting;
using com.game.module.test;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    // Online gifts: the activity view, opened as the main view's login-reward button opens it,
    // asks for the gifts reached and taken (29_5) and waits for them before it draws its online
    // rows; a row takes its gift (29_6 with the row's number). welfare.script has gift 1 reached
    // and gift 2 not; config.txt has the two online gifts.
    [Collection("AppNet")]
    public class OnlineGiftTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Welfare/welfare.script");
        private ActivityMode mode;
        private ActivityView view;
        private Transform rows;

        public OnlineGiftTests()
        {
            mode = ServerSession.Fresh<ActivityMode>();
            ServerSession.Fresh<ActivityControl>();
            view = ServerSession.Fresh<ActivityView>();
            view.OpenView();
            rows = null;
            session.StepUntil(() => view.IsOpened && (rows = view.FindChild("right_zx/root/grid").transform).childCount == 2);
        }

        public void Dispose()
        {
            session.Dispose();
        }

        private Button Take(int row)
        {
            return rows.GetChild(row).Find("btn_get").GetComponent<Button>();
        }

        [Fact]
        public void OpenedViewDrawsTheOnlineRowsAndTakesTheReachedGift()
        {
            Assert.False(Singleton<WaitingView>.Instance.IsOpened);
            Assert.True(mode.ShowOnlineGiftTips);

            UICamera.Click(Take(0).gameObject);
            session.StepUntil(() => mode.OnlineGiftList.Contains(1));

            Assert.False(mode.ShowOnlineGiftTips);
            Assert.Empty(session.Shown);
        }

        [Fact]
        public void GiftNotYetReachedIsRefused()
        {
            UICamera.Click(Take(1).gameObject);
            session.StepUntil(() => session.Shown.Count > 0);

            Assert.Equal(new[] { "This online gift is not reached yet" }, session.Shown);
            Assert.Empty(mode.OnlineGiftList);
            Assert.True(mode.ShowOnlineGiftTips);
        }
    }
}
