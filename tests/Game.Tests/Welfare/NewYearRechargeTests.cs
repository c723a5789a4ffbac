using System;
using com.game.module.test;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    // The New-Year recharge rewards, opened from their entry (473) in the New-Year view on the
    // recharge activity the server sends on connecting (newyear.script, 29_14): one row a tier;
    // a reached tier is taken from its button (29_16) and then shows as taken.
    [Collection("AppNet")]
    public class NewYearRechargeTests : IDisposable
    {
        private NewYearPage page = new NewYearPage("../Welfare/newyear.script");

        public void Dispose()
        {
            page.Dispose();
        }

        [Fact]
        public void ReachedTierIsTakenFromItsRow()
        {
            // The recharge entry is listed once its rewards (29_14, on connecting) have come.
            page.session.StepUntil(() => !page.mode.IsOutTime(473));
            GameObject entry = page.view.FindChild("list/sv_/grid_/473");
            UICamera.Click(entry);
            NewYear_PayAwardView rewards = Singleton<NewYear_PayAwardView>.Instance;
            page.session.StepUntil(() => rewards.IsOpened);
            Transform rows = rewards.FindChild("list/sv_/grid_").transform;
            Assert.True(page.mode.ShowTip(473));
            Button take = rows.Find("1/state/btn_get").GetComponent<Button>();
            Assert.True(take.isEnabled);
            Assert.False(rows.Find("2/state/btn_get").GetComponent<Button>().isEnabled);

            UICamera.Click(take.gameObject);
            page.session.StepUntil(() => page.mode.GetPayGiftInfo().data.Find(x => x.index == 1).state == 2);

            Assert.False(page.mode.ShowTip(473));
            Assert.True(rows.Find("1/state/go_received").gameObject.activeSelf);
            Assert.Empty(page.session.Shown);
        }
    }
}
