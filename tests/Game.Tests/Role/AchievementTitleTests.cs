using System;
using com.game.module.Achievement;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Role
{
    // The held titles (module 73) in the achievement window's title tab (AchievementTitleView, an
    // internal class: reached through Internal), answered by default.script.
    [Collection("AppNet")]
    public class AchievementTitleTests : IDisposable
    {
        private ServerSession session = new ServerSession("../../../stubs/GameServer/default.script");

        public AchievementTitleTests()
        {
            ServerSession.Fresh<AchievementView>();
            Internal.Fresh("com.game.module.Achievement.AchievementTitleView");
            ServerSession.Listen<RoleControl>();
            Game.Tests.UI.UITest.OpenMainViewInTheCity(session);
        }

        public void Dispose()
        {
            MeVo.instance.titleList.Clear();
            session.Dispose();
        }

        /// <summary>
        /// The title tab shows a category toggle for each title type and opens on the first, its
        /// first row named and chosen; the ranking one lists the arena champion as held, its wear
        /// button wears it (73_2) and turns into take-off, which takes it off (73_3); the
        /// time-limited one shows the dungeon hero's time left (1 day 2 h from 73_1), not expired.
        /// </summary>
        [Fact]
        public void TitleTabListsHeldTitlesByCategory()
        {
            Game.Tests.UI.UITest.PressFunctionMenu("btn_chengjiu");
            AchievementView window = Singleton<AchievementView>.Instance;
            session.StepUntil(() => window.IsOpened);
            session.Step(2); // the window's first frames pass before a player presses the tab
            UICamera.Click(window.FindChild("menu/tog_title"));
            IView titles = (IView)Internal.Instance("com.game.module.Achievement.AchievementTitleView");
            session.StepUntil(() => titles.IsOpened && Singleton<RoleMode>.Instance.HaveTitle(30001));
            GameObject view = titles.gameObject;
            Assert.Equal(5, view.FindChild("left/grid").transform.childCount);
            GameObject row = view.FindChild("right/subType/grid/0");
            Assert.Equal("King", row.FindInChild<UILabel>("title/lab").text);
            Assert.True(row.GetComponent<UIToggle>().value);

            UICamera.Click(view.FindChild("left/grid/3"));
            Assert.Equal("Arena champion", row.FindInChild<UILabel>("title/lab").text);
            Assert.Equal(Vector3.zero, row.FindChild("title/mask").transform.localScale);
            Button ok = view.FindChild("right/right/btn_ok").GetComponent<Button>();
            UICamera.Click(ok.gameObject);
            session.StepUntil(() => Singleton<RoleMode>.Instance.IsCurTitle(30001));
            Assert.Equal("卸下", ok.label.text);
            UICamera.Click(ok.gameObject);
            session.StepUntil(() => MeVo.instance.titleList.Count == 0);
            Assert.Equal("穿戴", ok.label.text);

            UICamera.Click(view.FindChild("left/grid/4"));
            Assert.Equal("Dungeon hero", row.FindInChild<UILabel>("title/lab").text);
            UILabel time = view.FindChild("right/right/time/label").GetComponent<UILabel>();
            session.StepUntil(() => time.text.StartsWith("剩余1天"));
        }
    }
}
