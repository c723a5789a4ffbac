using System;
using com.game.module.test;
using Com.Game.Module.Activity;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    // Spend-and-get-back gifts: the gifts the server sends on connecting (29_56) each get a tab
    // in the activity view, named after the gift; on its tab each row shows what spending gives
    // back, and a row's button takes the rewards waiting (29_57), the row then updated by 29_58.
    [Collection("AppNet")]
    public class GiftReturnTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Welfare/giftreturn.script");
        private ActivityMode mode;
        private GameObject grid;

        public GiftReturnTests()
        {
            mode = ServerSession.Fresh<ActivityMode>();
            ServerSession.Fresh<ActivityControl>();
            ServerSession.Fresh<ActivityView>();
            Internal.Fresh("com.game.module.Activity.GiftReturnView");
            session.StepUntil(() => mode.ListGiftReturn != null);
            ActivityView view = Singleton<ActivityView>.Instance;
            view.OpenView(ActivityView.ActivityType.LEVEL);
            session.StepUntil(() => view.IsOpened);
            // The level tab, chosen a frame after opening (vp_Timer), is left for the gift's.
            session.Step(2);
            UICamera.Click(view.FindChild("left/grid/giftReturn_6001"));
            grid = view.FindChild("right_giftReturn/grid");
        }

        public void Dispose()
        {
            session.Dispose();
        }

        private Button Take(int row)
        {
            return grid.transform.GetChild(row).gameObject.FindInChild<Button>("btn_get");
        }

        [Fact]
        public void RowsRewardsAreTakenAndTheRowHasNoneLeft()
        {
            Assert.Equal("Spend back", Singleton<ActivityView>.Instance.FindInChild<UILabel>("left/grid/giftReturn_6001/name").text);
            Assert.Equal(3, grid.transform.childCount);
            Assert.True(Take(0).isEnabled);
            Assert.False(Take(1).isEnabled);

            UICamera.Click(Take(0).gameObject);
            session.StepUntil(() => mode.ListGiftReturn[0].list[0].rewardNum == 0);

            Assert.False(Take(0).isEnabled);
            Assert.Empty(session.Shown);
        }

        [Fact]
        public void RefusedRowShowsTheErrorAndStillOffersItsReward()
        {
            UICamera.Click(Take(2).gameObject);
            session.StepUntil(() => session.Shown.Count > 0);

            Assert.Equal(new[] { "These spending rewards cannot be taken" }, session.Shown);
            Assert.Equal(1u, mode.ListGiftReturn[0].list[2].rewardNum);
            Assert.True(Take(2).isEnabled);
        }
    }
}
