using System;
using com.game.module.test;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    // The new-server celebration's wheel and recharge rewards (nsa_more.script: the server sends
    // both on connecting), each opened from its entry in the celebration view's list.
    [Collection("AppNet")]
    public class CelebrationWheelTests : IDisposable
    {
        private CelebrationPage page = new CelebrationPage("../Welfare/nsa_more.script");

        public CelebrationWheelTests()
        {
            Transform grid = page.view.FindChild("list/sv_/grid_").transform;
            page.session.StepUntil(() => grid.childCount == 3);
        }

        public void Dispose()
        {
            page.Dispose();
        }

        private T Open<T>(string entry) where T : BaseView<T>, new()
        {
            // An activity's entry is listed once its reply (on connecting) has come.
            page.session.StepUntil(() => !page.mode.IsOutTime(uint.Parse(entry)));
            GameObject go = page.view.FindChild("list/sv_/grid_/" + entry);
            UICamera.Click(go);
            page.session.StepUntil(() => Singleton<T>.Instance.IsOpened);
            return Singleton<T>.Instance;
        }

        // The wheel asks for its state on opening (29_137) and shows the luck; one spin (29_138)
        // raises it, ten are refused and leave it.
        [Fact]
        public void OneSpinRaisesTheLuckAndRefusedSpinsLeaveIt()
        {
            NewServerCelebration_TurntableView wheel = Open<NewServerCelebration_TurntableView>("489");
            UILabel luck = wheel.FindInChild<UILabel>("go_info/lab_value");
            page.session.StepUntil(() => luck.text == "zl_1zl_0");

            Button one = wheel.FindInChild<Button>("go_info/btn_buyOne");
            UICamera.Click(one.gameObject);
            page.session.StepUntil(() => page.mode.GetTurntableLucky() == 20);
            Assert.Equal("zl_2zl_0", luck.text);
            Assert.Equal(0.1f, wheel.FindInChild<UISprite>("go_info/sp_slider").fillAmount, 3);
            Assert.Empty(page.session.Shown);

            Button ten = wheel.FindInChild<Button>("go_info/btn_buyMore");
            UICamera.Click(ten.gameObject);
            page.session.StepUntil(() => page.session.Shown.Count > 0);
            Assert.Equal(new[] { "Not enough diamonds to spin the wheel" }, page.session.Shown);
            Assert.Equal(20, page.mode.GetTurntableLucky());
        }

        // A reached recharge row is taken from its button (29_16): it shows as taken and the
        // entry's marker goes out; the row not reached cannot be pressed.
        [Fact]
        public void ReachedRechargeRowIsTakenFromItsButton()
        {
            NewServerCelebration_PayAwardView rewards = Open<NewServerCelebration_PayAwardView>("486");
            Assert.True(page.mode.ShowTip(486));
            Button take = rewards.FindChild("list/sv_/grid_/1").transform.Find("state/btn_get").GetComponent<Button>();
            Assert.True(take.isEnabled);
            Assert.False(rewards.FindChild("list/sv_/grid_/2").transform.Find("state/btn_get").GetComponent<Button>().isEnabled);

            UICamera.Click(take.gameObject);
            page.session.StepUntil(() => page.mode.GetPayGiftInfo().data.Find(x => x.index == 1).state == 2);

            Assert.False(page.mode.ShowTip(486));
            Assert.True(rewards.FindChild("list/sv_/grid_/1").transform.Find("state/go_received").gameObject.activeSelf);
            Assert.Empty(page.session.Shown);
        }
    }
}
