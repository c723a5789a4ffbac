using System;
using com.game.module.test;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    // The cornucopia and the recharge gifts asked on entering the world (29_70, 29_74), and the
    // recharge gift view the main view's button opens: it asks for the gifts again and its rows'
    // buttons take a reward (29_75). The module's classes are internal to the game, so they are
    // reached by name. welfare.script has today's rows 6 and 30 waiting.
    [Collection("AppNet")]
    public class RechargeGiftTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Welfare/welfare.script");
        private object mode = Internal.Fresh("com.game.module.GitCornucopia.GitCornucopiaMode");
        private object control = Internal.Fresh("com.game.module.GitCornucopia.GitCornucopiaControl");
        private object view;
        private Transform today;

        public RechargeGiftTests()
        {
            // As on entering the world.
            Internal.Call(control, "Send_29_70");
            Internal.Call(control, "Send_29_74");
            session.StepUntil(() => Internal.Get(mode, "m_Info") != null && Internal.Get(mode, "m_RechargeInfo") != null);
            view = Internal.Fresh("com.game.module.GitCornucopia.GitRechargeView");
            Internal.Call(view, "OpenView");
            // The view asks for the gifts again and fills its rows from the answer.
            session.StepUntil(() => (bool) Internal.Get(view, "IsOpened") && Label("top/lab_value").text != "");
            today = ((GameObject) Internal.Call(view, "FindChild", "right/scrollview/grid")).transform;
        }

        public void Dispose()
        {
            session.Dispose();
        }

        private UILabel Label(string path)
        {
            return ((GameObject) Internal.Call(view, "FindChild", path)).GetComponent<UILabel>();
        }

        [Fact]
        public void InfoAtEntryOpensBothEventsAndATodayRowIsTaken()
        {
            Assert.True((bool) Internal.Get(mode, "IsOpen"));
            Assert.True((bool) Internal.Get(mode, "ShowGitCornucopiaHHHd"));
            Assert.True((bool) Internal.Get(mode, "IsRechargeOpen"));
            Assert.True((bool) Internal.Get(mode, "ShowGitRechargeHHHd"));
            Assert.Equal("6", Label("top/lab_value").text);
            Transform row = today.GetChild(0);
            Assert.Equal("领取", row.Find("btn_get").GetComponent<Button>().label.text);

            UICamera.Click(row.Find("btn_get").gameObject);
            session.StepUntil(() => row.Find("ico_lingqu").gameObject.activeSelf);

            Assert.False(row.Find("btn_get").gameObject.activeSelf);
            // Row 30 still waits.
            Assert.True((bool) Internal.Get(mode, "ShowGitRechargeHHHd"));
            Assert.Empty(session.Shown);
        }

        [Fact]
        public void RefusedRowShowsTheErrorAndStaysToTake()
        {
            Transform row = today.GetChild(1);
            UICamera.Click(row.Find("btn_get").gameObject);
            session.StepUntil(() => session.Shown.Count > 0);

            Assert.Equal(new[] { "This recharge reward is not reached yet" }, session.Shown);
            Assert.True(row.Find("btn_get").gameObject.activeSelf);
            Assert.False(row.Find("ico_lingqu").gameObject.activeSelf);
        }
    }
}
