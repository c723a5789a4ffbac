using System;
using System.Collections.Generic;
using com.game.module.Achievement;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.Public.Message;
using Game.Tests.Net;
using PCustomDataType;
using UnityEngine;
using Xunit;

namespace Game.Tests.Role
{
    // Achievements (module 37) through AchievementControl, AchievementMode and the overview tab of
    // AchievementView (internal classes: reached through Internal), answered by the server
    // stand-in from role.script.
    [Collection("AppNet")]
    public class AchievementTests : IDisposable
    {
        private ServerSession client = new ServerSession("../Role/role.script");
        private object control;
        private object mode;

        public AchievementTests()
        {
            control = Internal.Fresh("com.game.module.Achievement.AchievementControl");
            mode = Internal.Fresh("com.game.module.Achievement.AchievementMode");
        }

        public void Dispose()
        {
            client.Dispose();
        }

        private List<PAchieve> Achievements()
        {
            Proto.AchieveAchieveMsg_37_1 info = (Proto.AchieveAchieveMsg_37_1)Internal.Get(mode, "Info");
            return info == null ? null : info.list;
        }

        /// <summary>
        /// The achievement view on its overview tab, with the info (37_1, which the server pushes
        /// on entering the world) in, opened by the head's function menu.
        /// </summary>
        private IView OpenOverview()
        {
            Internal.Call(control, "GetInfo");
            client.StepUntil(() => Achievements() != null);

            ServerSession.Fresh<AchievementView>();
            Game.Tests.UI.UITest.OpenMainViewInTheCity(client);
            Game.Tests.UI.UITest.PressFunctionMenu("btn_chengjiu");
            IView overview = (IView)Internal.Instance("com.game.module.Achievement.AchievementOverview");
            client.StepUntil(() => overview.IsOpened);
            return overview;
        }

        /// <summary>
        /// With the achievement info in (37_1), the overview tab opens on the type that has one
        /// to claim and marks it, and lists the history it asks for (37_13) as recent
        /// achievements; its claim-all button sends the claimable ids (37_4) and the answer moves
        /// them to the claimed list, and the type's mark goes.
        /// </summary>
        [Fact]
        public void ClaimAllPressedInTheOverviewMovesTheAchievementToClaimed()
        {
            IView overview = OpenOverview();
            GameObject mark = overview.gameObject.FindChild("itemKindView/1/tips");
            Assert.True(mark.activeSelf);
            GameObject recent = overview.gameObject.FindChild("rightView2/ScrollView/grid/0");
            client.StepUntil(() => recent.activeSelf);
            Assert.Equal("Reach level 10.", recent.FindInChild<UILabel>("desc").text);

            UICamera.Click(overview.gameObject.FindChild("btnAllGet"));
            client.StepUntil(() => Achievements()[0].doneList.Count > 0);

            Assert.Equal(new List<uint> { 3701 }, Achievements()[0].doneList);
            Assert.Empty(Achievements()[0].doList);
            Assert.False(mark.activeSelf);
        }

        /// <summary>
        /// The reached row's own claim button sends its id (37_2) and the granted answer moves it to
        /// the claimed list, hiding the button.
        /// </summary>
        [Fact]
        public void ClaimPressedOnTheReachedRowMovesItToClaimed()
        {
            IView overview = OpenOverview();
            GameObject claim = overview.gameObject.FindChild("rightView1/ScrollView/grid/0/btnGet");
            Assert.True(claim.activeSelf);

            UICamera.Click(claim);
            client.StepUntil(() => Achievements()[0].doneList.Count > 0);

            Assert.Equal(new List<uint> { 3701 }, Achievements()[0].doneList);
            Assert.False(claim.activeSelf);
        }

        /// <summary>
        /// The overview's type rows are shown: 'Overview' shows the totals and 'Growth' lists its
        /// achievements. The window's two tabs switch each other off, and the window closed on its
        /// title tab opens again on the overview.
        /// </summary>
        [Fact]
        public void TypeRowsListTheirAchievementsAndTheTabsSwitchEachOtherOff()
        {
            IView overview = OpenOverview();
            GameObject row = overview.gameObject.FindChild("rightView1/ScrollView/grid/0");
            UICamera.Click(overview.gameObject.FindChild("itemKindView/0"));
            Assert.True(overview.gameObject.FindChild("rightView2").activeSelf && !row.activeInHierarchy);
            UICamera.Click(overview.gameObject.FindChild("itemKindView/1"));
            Assert.True(row.activeInHierarchy);
            Assert.Equal("Reach level 10.", row.FindInChild<UILabel>("desc").text);

            AchievementView window = Singleton<AchievementView>.Instance;
            UIToggle title = window.FindChild("menu/tog_title").GetComponent<UIToggle>();
            UICamera.Click(title.gameObject);
            Assert.False(window.FindChild("menu/tog_view").GetComponent<UIToggle>().value || overview.IsOpened);
            UICamera.Click(window.FindChild("btn_close"));
            Game.Tests.UI.UITest.PressFunctionMenu("btn_chengjiu");
            client.StepUntil(() => overview.IsOpened);
            Assert.False(window.FindChild("menu/tog_title").GetComponent<UIToggle>().value);
        }

        /// <summary>
        /// A refused claim (37_2) shows the error code's text and leaves the achievement as it was.
        /// </summary>
        [Fact]
        public void RefusedClaimShowsTheErrorText()
        {
            Internal.Call(control, "GetInfo");
            client.StepUntil(() => Achievements() != null);

            // No press reaches this claim: the overview shows a row's claim button only while its
            // achievement can be claimed (AchievementOverview.InitSysAchievementVo,
            // btnGet.SetActive(isDo)) and its claim-all sends only those; the send is made directly.
            Internal.Call(control, "GetReward", 3702u);
            client.StepUntil(() => client.Shown.Contains("Achievement: not reached yet"));
            Assert.Equal(new List<uint> { 3701 }, Achievements()[0].doList);
            Assert.Empty(Achievements()[0].doneList);
        }
    }

    // The achievement progress the server pushes (achieve.script) through AchievementControl,
    // AchievementMode and the pop-up AchievementMessageView.
    [Collection("AppNet")]
    public class AchievementProgressTests : IDisposable
    {
        private ServerSession client = new ServerSession("../Role/achieve.script");
        private int level = com.game.vo.MeVo.instance.Level;

        public void Dispose()
        {
            com.game.vo.MeVo.instance.Level = level;
            client.Dispose();
        }

        /// <summary>
        /// A progress push (37_3) that reaches a new achievement makes it claimable and pops up
        /// one message, for it: the one that could be claimed already pops up nothing.
        /// </summary>
        [Fact]
        public void ReachedAchievementPopsUpItsMessage()
        {
            // Pop-ups come from the level the achievements open at: the level is pushed first.
            ServerSession.Listen<RoleControl>();
            object mode = Internal.Fresh("com.game.module.Achievement.AchievementMode");
            Internal.Fresh("com.game.module.Achievement.AchievementControl");
            List<AchievementMessageView> popups = (List<AchievementMessageView>)Internal.Get(mode, "messageList");
            // The pop-up leaves the queue as it opens.
            AchievementMessageView popup = null;
            client.StepUntil(() =>
            {
                popup = popup ?? (popups.Count > 0 ? popups[0] : null);
                return popup != null && popup.IsOpened;
            });

            Proto.AchieveAchieveMsg_37_1 info = (Proto.AchieveAchieveMsg_37_1)Internal.Get(mode, "Info");
            Assert.Equal(new List<uint> { 3701, 3702 }, info.list[0].doList);
            Assert.Equal(20u, info.list[0].n);
            Assert.Empty(popups);
            Assert.Equal("Going further", popup.FindChild("container/name").GetComponent<UILabel>().text);
        }
    }
}
