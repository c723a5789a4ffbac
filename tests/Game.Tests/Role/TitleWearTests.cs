using System;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Role
{
    // The held titles (module 73) in the title window (SubTitleView, an internal class: reached
    // through Internal) that the function button's title entry opens, answered by default.script.
    [Collection("AppNet")]
    public class TitleWearTests : IDisposable
    {
        private ServerSession session = new ServerSession("../../../stubs/GameServer/default.script");

        public TitleWearTests()
        {
            Internal.Fresh("com.game.module.main.MainFunctionView");
            Internal.Fresh("com.game.Module.Title.SubTitleView");
            ServerSession.Listen<RoleControl>();
            Game.Tests.UI.UITest.OpenMainViewInTheCity(session);
        }

        public void Dispose()
        {
            MeVo.instance.titleList.Clear();
            session.Dispose();
        }

        /// <summary>
        /// The title window asks for the held titles (73_1: the arena champion and the timed
        /// dungeon hero): the champion, shown first, can be worn; its wear button wears it (73_2)
        /// on the hero and turns into take-off, which takes it off again (73_3); the dungeon hero's
        /// tab shows its time left.
        /// </summary>
        [Fact]
        public void HeldTitleIsWornAndTakenOff()
        {
            GameObject function = (GameObject)Internal.Get(Internal.Instance("com.game.module.main.MainFunctionView"), "gameObject");
            UICamera.Click(function);
            GameObject entry = function.FindChild("nodes/grid/btn_title");
            UICamera.Press(entry, true);
            UICamera.Click(entry);
            object titles = Internal.Instance("com.game.Module.Title.SubTitleView");
            session.StepUntil(() => (bool)Internal.Get(titles, "IsOpened"));
            GameObject view = (GameObject)Internal.Get(titles, "gameObject");
            Button ok = view.FindChild("left/btn_ok").GetComponent<Button>();
            session.StepUntil(() => ok.isEnabled);
            Assert.Equal("Arena champion", view.FindChild("left/name").GetComponent<UILabel>().text);
            Assert.Equal("佩戴", ok.label.text);

            UICamera.Click(ok.gameObject);
            session.StepUntil(() => Singleton<RoleMode>.Instance.IsCurTitle(30001));
            Assert.Equal("卸下", ok.label.text);

            UICamera.Click(ok.gameObject);
            session.StepUntil(() => MeVo.instance.titleList.Count == 0);
            Assert.Equal("佩戴", ok.label.text);

            UICamera.Click(view.FindChild("menu/ckb_xs"));
            UILabel time = view.FindChild("left/time").GetComponent<UILabel>();
            session.StepUntil(() => time.text == "[00cc2d]剩余时间：[-]1天02:00:00");
            Assert.True(ok.isEnabled);
        }
    }
}
