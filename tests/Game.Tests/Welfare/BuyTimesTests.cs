using System;
using System.Collections.Generic;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Activity;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    // Buying an attempt: the confirm panel opened on a misc row (config.txt: 1044 the material
    // copy's, 1042 the arena's, [item spent, purchases a day, goods, price of the 1st, 2nd, 3rd])
    // prices the next purchase, and confirming sends the row's copy type (136_4); ActivityControl
    // reports a bought attempt to ActivityMode (code 255). The player has 100 diamonds.
    [Collection("AppNet")]
    public class BuyTimesTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Welfare/buytimes.script");
        private ConfirmView3 view;
        private List<int> codes;
        private uint diamond = MeVo.instance.diamond;

        public BuyTimesTests()
        {
            ServerSession.Listen<RoleControl>();
            session.PushMoney(0, 100);
            codes = session.Record(ServerSession.Fresh<ActivityMode>());
            ServerSession.Fresh<ActivityControl>();
            view = ServerSession.Fresh<ConfirmView3>();
        }

        public void Dispose()
        {
            MeVo.instance.diamond = diamond;
            session.Dispose();
        }

        private void Confirm()
        {
            UICamera.Click(view.FindChild("btns/btn_confirm"));
        }

        [Fact]
        public void ConfirmedPurchaseAtItsPriceIsReported()
        {
            // As the material copy's add button does, two attempts bought already.
            view.InitOpenView(2, 1044, 0, null, null, 441);
            session.StepUntil(() => view.IsOpened);
            Assert.Equal("[925d3c]是否消耗        [129F31]50[-]Small potion购买1次", view.FindInChild<UILabel>("go_goods/lab_desc").text);
            Assert.Equal("[925d3c](今日还可购买[129F31]1[-]次)", view.FindInChild<UILabel>("go_goods/lab_desc1").text);

            Confirm();
            session.StepUntil(() => codes.Contains(ActivityMode.UPDATE_TICKESTS_BUYSUCC));

            Assert.False(view.IsOpened);
            Assert.Empty(session.Shown);
        }

        [Fact]
        public void RefusedPurchaseShowsTheErrorAndReportsNothing()
        {
            // As the arena's add button does.
            view.InitOpenView(0, 1042, 10, null, null, 18);
            session.StepUntil(() => view.IsOpened);

            Confirm();
            session.StepUntil(() => session.Shown.Count > 0);

            Assert.Equal(new[] { "No purchases of this left today" }, session.Shown);
            Assert.DoesNotContain(ActivityMode.UPDATE_TICKESTS_BUYSUCC, codes);
        }
    }
}
