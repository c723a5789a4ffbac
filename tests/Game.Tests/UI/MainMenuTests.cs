using System;
using System.IO;
using Assets.Scripts.com.game.module.RedPacket;
using com.game;
using com.game.module.main;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using Com.Game.Module.Role.Equip;
using Com.Game.Module.TeamCopy;
using Game.Tests.Net;
using Proto;
using UnityEngine;
using Xunit;

namespace Game.Tests.UI
{
    // The main view's two function menus: the head's (MainTopGongNengView) and the function
    // button's (MainFunctionView), opened and pressed from the main screen.
    [Collection("AppNet")]
    public class MainMenuTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Map/frame.script");
        private byte job = MeVo.instance.job;
        private byte sex = MeVo.instance.sex;

        public MainMenuTests()
        {
            Internal.Fresh("com.game.module.main.MainFunctionView");
            ServerSession.Fresh<EquipList>();
            // The hero as the login leaves it: job and sex pick the role row of the worn
            // equipment's model.
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
            UITest.OpenMainViewInTheCity(session);
        }

        public void Dispose()
        {
            MapParser.Instance.MapId = 0;
            session.Dispose();
            MeVo.instance.job = job;
            MeVo.instance.sex = sex;
        }

        /// <summary>
        /// The head opens the function menu (the top right's mask shown); its bag entry opens the
        /// bag beside the worn equipment, which shows the hero's fight points below its slots, and
        /// leaves the menu open; the next press elsewhere (the bag's close) closes it.
        /// </summary>
        [Fact]
        public void HeadOpensTheFunctionMenuWhoseBagEntryOpensTheBag()
        {
            MainTopGongNengView menu = Singleton<MainTopGongNengView>.Instance;
            GameObject head = Singleton<MainTopLeftView>.Instance.FindChild("btn_head");
            Assert.False(menu.FindChild("grid/btn_beibao").activeInHierarchy);
            UICamera.Click(head);
            Assert.True(menu.IsOpened);
            Assert.True(Singleton<MainTopRightView>.Instance.mask.gameObject.activeSelf);

            UICamera.Click(menu.FindChild("grid/btn_beibao"));
            session.StepUntil(() => Singleton<GoodsView>.Instance.IsOpened && Singleton<EquipList>.Instance.IsOpened);
            Assert.Equal(MeVo.instance.fightPoint.ToString(), Singleton<EquipList>.Instance.FindInChild<UILabel>("Background/role/model/zhanli").text);
            Assert.True(menu.IsOpened);
            UICamera.Click(Singleton<GoodsView>.Instance.FindChild("btn_close"));
            Assert.False(Singleton<GoodsView>.Instance.IsOpened);
            Assert.False(menu.IsOpened);
            Assert.False(Singleton<MainTopRightView>.Instance.mask.gameObject.activeSelf);
        }

        /// <summary>
        /// The head pressed again closes the function menu and hides the top right's mask with it.
        /// </summary>
        [Fact]
        public void HeadPressedAgainClosesTheFunctionMenuAndItsMask()
        {
            MainTopGongNengView menu = Singleton<MainTopGongNengView>.Instance;
            GameObject head = Singleton<MainTopLeftView>.Instance.FindChild("btn_head");
            UICamera.Click(head);
            Assert.True(menu.IsOpened);
            UICamera.Click(head);
            Assert.False(menu.IsOpened);
            Assert.False(Singleton<MainTopRightView>.Instance.mask.gameObject.activeSelf);
        }

        /// <summary>
        /// The team dungeon's start (pushed, 49-13) brings its top-right button out, which closes
        /// the head's open function menu: its mask goes too, and the next press leaves it closed.
        /// </summary>
        [Fact]
        public void ActivityButtonClosingTheFunctionMenuReleasesItsMask()
        {
            ServerSession.Fresh<TeamCopyControl>();
            MainTopGongNengView menu = Singleton<MainTopGongNengView>.Instance;
            UICamera.Click(Singleton<MainTopLeftView>.Instance.FindChild("btn_head"));
            Assert.True(menu.IsOpened);
            MemoryStream start = new MemoryStream();
            proto_util.writeUByte(start, 49);
            proto_util.writeUByte(start, 13);
            proto_util.writeUByte(start, 1);
            session.Push(start);
            Assert.False(menu.IsOpened);
            Assert.False(Singleton<MainTopRightView>.Instance.mask.gameObject.activeSelf);

            UICamera.Click(Singleton<MainTopRightView>.Instance.FindChild("container"));
            Assert.False(menu.IsOpened);
        }

        /// <summary>
        /// The menu's role entry opens the role window on the equipment, which shows the hero's
        /// fight points below its slots; its attributes tab shows the attributes panel (which,
        /// hidden till then, does not take the closing equipment in), whose vigour and head buttons
        /// open the vigour and portrait panels, each closed by its close button; its equipment tab
        /// hides it again, and its close button closes it.
        /// </summary>
        [Fact]
        public void RoleEntryOpensTheRoleWindowWhoseTabsSwitchItsPanels()
        {
            RoleView role = Singleton<RoleView>.Instance;
            RolePropView prop = Singleton<RolePropView>.Instance;
            UITest.PressFunctionMenu("btn_renwu");
            session.StepUntil(() => Singleton<EquipList>.Instance.IsOpened);
            Assert.Equal(MeVo.instance.fightPoint.ToString(), Singleton<EquipList>.Instance.FindInChild<UILabel>("Background/role/model/zhanli").text);
            Assert.False(prop.IsOpened);

            UIToggle propTab = role.FindInChild<UIToggle>("menu/tog_prop");
            UICamera.Click(propTab.gameObject);
            Assert.True(prop.IsOpened);
            GetVigorView vigour = Singleton<GetVigorView>.Instance;
            UICamera.Click(prop.FindChild("right/baseAttr/barAttr/grid/vigour/btn"));
            session.StepUntil(() => vigour.IsOpened);
            UICamera.Click(vigour.FindChild("btn_close"));
            Assert.False(vigour.IsOpened);
            RoleHeadSelectView head = Singleton<RoleHeadSelectView>.Instance;
            UICamera.Click(prop.FindChild("left/btn_headIcon"));
            session.StepUntil(() => head.IsOpened);
            UICamera.Click(head.FindChild("btn_close"));
            Assert.False(head.IsOpened);
            UICamera.Click(role.FindChild("menu/tog_equip"));
            Assert.False(prop.IsOpened);
            Assert.False(propTab.value);
            UICamera.Click(role.FindChild("btn_close"));
            Assert.False(role.IsOpened);
        }

        /// <summary>
        /// The function button opens its menu; its red packet entry opens the red packets and the
        /// tap closes the menu.
        /// </summary>
        [Fact]
        public void FunctionButtonsRedPacketEntryOpensTheRedPackets()
        {
            GameObject function = (GameObject)Internal.Get(Internal.Instance("com.game.module.main.MainFunctionView"), "gameObject");
            GameObject entry = function.FindChild("nodes/grid/btn_hongbao");
            Assert.False(entry.activeInHierarchy);
            UICamera.Click(function);
            Assert.True(entry.activeInHierarchy);

            UICamera.Press(entry, true);
            UICamera.Click(entry);
            session.StepUntil(() => Singleton<RedPacketView>.Instance.IsOpened);
            Assert.False(entry.activeInHierarchy);
        }

        /// <summary>
        /// The function button's title entry opens the titles on their ranking tab, its title
        /// shown; the time-limited tab pressed shows its own.
        /// </summary>
        [Fact]
        public void FunctionButtonsTitleEntryOpensTheTitleTabs()
        {
            GameObject function = (GameObject)Internal.Get(Internal.Instance("com.game.module.main.MainFunctionView"), "gameObject");
            UICamera.Click(function);
            GameObject entry = function.FindChild("nodes/grid/btn_title");
            UICamera.Press(entry, true);
            UICamera.Click(entry);
            object titles = Internal.Instance("com.game.Module.Title.SubTitleView");
            session.StepUntil(() => (bool)Internal.Get(titles, "IsOpened"));
            session.Step(1);

            GameObject view = (GameObject)Internal.Get(titles, "gameObject");
            Assert.Equal("Arena champion", view.FindChild("left/name").GetComponent<UILabel>().text);
            UICamera.Click(view.FindChild("menu/ckb_xs"));
            Assert.Equal("Dungeon hero", view.FindChild("left/name").GetComponent<UILabel>().text);
            Assert.False(view.FindChild("menu/ckb_ph").GetComponent<UIToggle>().value);
        }
    }
}
