using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.TaierPass;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    // The season pass: the pass the server sends on connecting (29_120; nothing in the client asks
    // for it) reaches TaierPassMode with the level rows of config.txt, and a level's reward is
    // taken as the pass view's reward row takes it (29_123 with the pass, level and type).
    // taierpass.script has pass 7 at level 1, premium not bought.
    [Collection("AppNet")]
    public class TaierPassTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Welfare/taierpass.script");
        private TaierPassMode mode;
        private TaierPassControl control;

        public TaierPassTests()
        {
            mode = ServerSession.Fresh<TaierPassMode>();
            control = ServerSession.Fresh<TaierPassControl>();
            session.StepUntil(() => mode.actId == 7);
        }

        public void Dispose()
        {
            session.Dispose();
        }

        [Fact]
        public void PassSentOnConnectingHasALevelRewardToTakeAndTakingItMarksIt()
        {
            Assert.Equal(1u, mode.CurTaierPassLvl);
            Assert.Equal(2, mode.SysGiftPassportLevelList.Count);
            Assert.True(mode.CanGetPassportLevelReward);

            control.send_29_123(mode.actId, 1, 1);
            session.StepUntil(() => mode.SysGiftPassportLevelList[1].GetCommon);

            Assert.False(mode.CanGetPassportLevelReward);
            Assert.Empty(session.Shown);
        }

        [Fact]
        public void RefusedPremiumRewardShowsTheErrorAndStaysNotTaken()
        {
            control.send_29_123(mode.actId, 1, 2);
            session.StepUntil(() => session.Shown.Count > 0);

            Assert.Equal(new[] { "The premium pass is not bought" }, session.Shown);
            Assert.False(mode.SysGiftPassportLevelList[1].GetSpecial);
        }

        [Fact]
        public void PassExpBoughtFromTheRewardTabWithoutDiamondsIsRefused()
        {
            // As the main view's pass button opens it; the player presses the reward tab.
            TaierPassView view = ServerSession.Fresh<TaierPassView>();
            ServerSession.Fresh<TaierPassRewardView>();
            view.OpenView();
            session.StepUntil(() => view.IsOpened);
            UICamera.Click(view.FindChild("left/grid/tog_reward"));
            session.StepUntil(() => TaierPassRewardView.Instance.IsOpened);
            UICamera.Click(TaierPassRewardView.Instance.FindChild("lvlInfo/btn_buyLvl"));
            GameObject row = TaierPassRewardView.Instance.FindChild("BuyExpView/grid/0");
            Assert.Equal("exp+100", row.FindInChild<UILabel>("val").text);

            UICamera.Click(row.FindChild("btn_buy"));
            session.StepUntil(() => session.Shown.Count > 0);

            Assert.Equal(new[] { "Not enough diamonds for this offer" }, session.Shown);
            Assert.Equal(50u, mode.CurTaierPassExp);
        }
    }
}
