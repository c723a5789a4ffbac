/*
 * Both views are driven only through clicks on their widgets, read back through FindChild and
 * FindInChild by path. The house and its buy tab are made before the main view opens. The open
 * helper waits on the house and then the focus tab (menu/3) before anything is read. The grade
 * helper first checks that the grade list is hidden, then shows it and picks a row. The grade(0)
 * and grade(1) calls split what was saved from what is only ticked on screen.
 */
using System;
using System.Linq;
using Assets.Scripts.com.game.module.Auction;
using com.game.module.main;
using com.game.module.test;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Trade
{
    // The auction house's focus tab, answered by default.script as on a player's start: its grade and
    // job lists start hidden till their buttons show them, the second of its three job rows takes
    // job 2 (only it stays ticked), its kind tabs and wing grade rows switch each other off, the wings
    // of grade one ticked are saved (71_32) and show again when the house, closed by its close button,
    // is opened again.
    [Collection("AppNet")]
    public class AuctionFocusOnTests : IDisposable
    {
        private ServerSession session = new ServerSession("../../../stubs/GameServer/default.script");

        public AuctionFocusOnTests()
        {
            ServerSession.Fresh<AuctionMode>();
            ServerSession.Fresh<AuctionControl>();
        }

        public void Dispose()
        {
            session.Dispose();
        }

        [Fact]
        public void WingsOfGradeOneFollowedShowWhenTheHouseIsOpenedAgain()
        {
            object house = Internal.Fresh("Assets.Scripts.com.game.module.Auction.AuctionView");
            // A fresh buy tab is needed too, since the auction button opens the house on its buy
            // tab before menu/3 is pressed.
            Internal.Fresh("Assets.Scripts.com.game.module.Auction.SubAuctionView");
            SubFocusOnView focus = ServerSession.Fresh<SubFocusOnView>();
            Game.Tests.UI.UITest.OpenMainViewInTheCity(session);
            Func<string, bool> on = path => focus.FindInChild<UIToggle>(path).value;
            // The first assert also makes each later call check that the previous pick hid the
            // grade list again.
            Action<int> grade = row =>
            {
                // the grade list is shown only by its button
                Assert.False(focus.FindChild("2/GradeScreeningTips").activeSelf);
                UICamera.Click(focus.FindChild("2/gradeScreening"));
                UICamera.Click(focus.FindChild("2/GradeScreeningTips/items").transform.GetChild(row).gameObject);
            };
            // Called twice: once at the start and once after the close button, so the reopened tab
            // is set up by the same steps.
            Action open = () =>
            {
                UICamera.Click(Singleton<MainTopRightView>.Instance.btnAuction.gameObject);
                session.StepUntil(() => (bool)Internal.Get(house, "IsOpened"));
                UICamera.Click((GameObject)Internal.Call(house, "FindChild", "menu/3"));
                session.StepUntil(() => focus.IsOpened);
            };

            open();
            Assert.True(on("itemKindView/1"));
            Assert.False(focus.FindChild("1/GradeScreeningTips").activeSelf || focus.FindChild("1/JobScreeningTips").activeSelf);
            UICamera.Click(focus.FindChild("1/JobScreening"));
            Transform jobs = focus.FindChild("1/JobScreeningTips/items").transform;
            // Cast<Transform> walks the children in sibling order, so the names and ticks below
            // are read by row position.
            Assert.Equal(new[] { "0", "1", "2" }, jobs.Cast<Transform>().Select(t => t.name));
            UICamera.Click(jobs.GetChild(1).gameObject);
            Assert.Equal(new[] { false, true, false }, jobs.Cast<Transform>().Select(t => t.GetComponent<UIToggle>().value));
            Assert.Equal("妖狐", focus.FindInChild<Button>("1/JobScreening").label.text);
            UICamera.Click(focus.FindChild("itemKindView/2"));
            Assert.Equal(new[] { false, true }, new[] { on("itemKindView/1"), on("itemKindView/2") });
            grade(1);
            Assert.Equal(new[] { false, true }, new[] { on("2/GradeScreeningTips/items/0"), on("2/GradeScreeningTips/items/1") });
            // The grid's children are the wing toggles; clicking the first two ticks them before
            // btn_ok saves.
            Transform pieces = focus.FindChild("2/selectTypr/Grid").transform;
            UICamera.Click(pieces.GetChild(0).gameObject);
            UICamera.Click(pieces.GetChild(1).gameObject);
            UICamera.Click(focus.FindChild("btn_ok"));
            session.StepUntil(() => session.Shown.Count > 0);
            Assert.Equal(new[] { "保存成功" }, session.Shown);
            // Switching to grade 0 unticks all four rows. Only the reopen followed by grade(1)
            // brings back the saved pair, so a tick kept only on screen would not pass.
            grade(0);
            Assert.Equal("全部", focus.FindInChild<Button>("2/gradeScreening").label.text);
            Assert.Equal(new[] { true, false }, new[] { on("2/GradeScreeningTips/items/0"), on("2/GradeScreeningTips/items/1") });
            // Reads only the first four children, so the grid needs at least four.
            Func<bool[]> ticks = () => Enumerable.Range(0, 4).Select(i => pieces.GetChild(i).GetComponent<UIToggle>().value).ToArray();
            Assert.Equal(new[] { false, false, false, false }, ticks());

            UICamera.Click((GameObject)Internal.Call(house, "FindChild", "btn_close"));
            Assert.False((bool)Internal.Get(house, "IsOpened"));
            open();
            grade(1);
            Assert.Equal(new[] { true, true, false, false }, ticks());
        }
    }
}
