using System;
using com.game.module.test;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    /// <summary>
    /// The new-server celebration view (opened from the main view's button) on the activities
    /// the server sends on connecting (29_131 the warriors' tiers, 29_129 the wedding reward):
    /// its list holds one entry a config row (SysFestival) and opens on the first, the tiers.
    /// </summary>
    internal sealed class CelebrationPage : IDisposable
    {
        public ServerSession session;
        public NewServerActivityMode mode;
        public NewServerCelebrationView view;

        public CelebrationPage(string script)
        {
            session = new ServerSession(script);
            mode = ServerSession.Fresh<NewServerActivityMode>();
            ServerSession.Fresh<NewServerActivityControl>();
            session.StepUntil(() => mode.GetBloodList() != null && mode.GetBloodList().Count > 0);
            ServerSession.Fresh<NewServerCelebration_BloodView>();
            ServerSession.Fresh<NewServerCelebration_WeddingView>();
            ServerSession.Fresh<NewServerCelebration_PayAwardView>();
            ServerSession.Fresh<NewServerCelebration_TurntableView>();
            view = ServerSession.Fresh<NewServerCelebrationView>();
            view.OpenView();
            session.StepUntil(() => view.IsOpened && Singleton<NewServerCelebration_BloodView>.Instance.IsOpened);
        }

        public GameObject Tier(int i)
        {
            return Singleton<NewServerCelebration_BloodView>.Instance.FindChild("go_list/sv_/grid_").transform.GetChild(i).gameObject;
        }

        public void Dispose()
        {
            session.Dispose();
        }
    }

    // Taking the warriors' tier 1 (29_132) and, from its list entry, the wedding reward (29_130).
    [Collection("AppNet")]
    public class NewServerActivityTests : IDisposable
    {
        private CelebrationPage page = new CelebrationPage("../Welfare/nsa.script");

        public void Dispose()
        {
            page.Dispose();
        }

        [Fact]
        public void WarriorsTierIsTakenFromItsRow()
        {
            Transform grid = page.view.FindChild("list/sv_/grid_").transform;
            // One entry an activity the server sent, filled as their replies come.
            page.session.StepUntil(() => grid.childCount == 2);
            Assert.Equal("488", grid.GetChild(0).name);
            Assert.Equal("487", grid.GetChild(1).name);
            Assert.True(page.mode.ShowTip(488));

            // Each tier is named by its SysActivity row.
            Assert.Equal("Be among the first five to reach level 30", page.Tier(0).transform.Find("lab_name").GetComponent<UILabel>().text);
            Button take = page.Tier(0).transform.Find("state/go_state_0/btn_get").GetComponent<Button>();
            Assert.True(take.isEnabled);
            UICamera.Click(take.gameObject);
            page.session.StepUntil(() => page.mode.GetBloodList().Find(x => x.id == 1).state == 2);

            Assert.False(page.mode.ShowTip(488));
            Assert.True(page.Tier(1).transform.Find("state/go_state_1").gameObject.activeSelf);
            Assert.Empty(page.session.Shown);
        }

        [Fact]
        public void WeddingRewardIsTakenFromItsPanel()
        {
            // The wedding's entry is made as its reply comes.
            Transform grid = page.view.FindChild("list/sv_/grid_").transform;
            page.session.StepUntil(() => grid.childCount == 2);
            GameObject entry = page.view.FindChild("list/sv_/grid_/487");
            UICamera.Click(entry);
            page.session.StepUntil(() => Singleton<NewServerCelebration_WeddingView>.Instance.IsOpened);
            Assert.False(Singleton<NewServerCelebration_BloodView>.Instance.IsOpened);
            Button take = Singleton<NewServerCelebration_WeddingView>.Instance.FindInChild<Button>("go_card/btn_gotoMarry");
            Assert.Equal("[fff6c7]领取奖励", take.label.text);

            UICamera.Click(take.gameObject);
            page.session.StepUntil(() => page.mode.GetMarryAwardState() == 2);

            Assert.False(take.isEnabled);
            Assert.Equal("[fff6c7]已领取", take.label.text);
            Assert.Empty(page.session.Shown);
        }
    }

    // A refused tier (nsa_refused.script, code 2918): its error is shown and the tier stays to
    // take.
    [Collection("AppNet")]
    public class NewServerActivityRefusedTests : IDisposable
    {
        private CelebrationPage page = new CelebrationPage("../Welfare/nsa_refused.script");

        public void Dispose()
        {
            page.Dispose();
        }

        [Fact]
        public void RefusedTierShowsTheErrorAndStaysToTake()
        {
            Button take = page.Tier(0).transform.Find("state/go_state_0/btn_get").GetComponent<Button>();
            UICamera.Click(take.gameObject);
            page.session.StepUntil(() => page.session.Shown.Count > 0);

            Assert.Equal(new[] { "This tier is not reached yet" }, page.session.Shown);
            Assert.Equal(1, page.mode.GetBloodList().Find(x => x.id == 1).state);
            Assert.True(take.isEnabled);
        }
    }
}
