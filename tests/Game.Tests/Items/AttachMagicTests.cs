/*
 * Exercises polishing a worn sword's stat from the workshop's enchant tab against a scripted
 * session. The constructor hooks the role, goods and polish controls and resets the bag. It sets
 * level 20 and equip set 1, clears worn equipment and sends 5_1 with 2, stepping until equipment
 * 711 appears. Each test opens the tab through the city's function menu and reads the first stat
 * label. The success test first loads the bag with 5_1 with 1 to get five of item 100001; the
 * other test leaves the bag empty.
 */
using System;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using com.game;
using com.game.module.test;
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Role;
using Game.Tests.Net;
using Proto;
using UnityEngine;
using Xunit;

namespace Game.Tests.Items
{
    // The workshop's enchant tab (AttachMagicView, by the head's function menu) polishing a stat
    // of the worn sword (PolishControl 14_11) against attachmagic.script.
    [Collection("AppNet")]
    public class AttachMagicTests : IDisposable
    {
        private ServerSession test = new ServerSession("../Items/attachmagic.script");
        private AttachMagicView view;

        public AttachMagicTests()
        {
            ServerSession.Listen<RoleControl>();
            ServerSession.Listen<GoodsControl>();
            ServerSession.Listen<PolishControl>();
            ServerSession.Fresh<GoodsMode>();
            ServerSession.Fresh<GoodsGuideToGetView>();
            test.PushLevel(20);
            Singleton<RoleMode>.Instance.curSet = RoleMode.EQUIP_SET1;
            // Cleared so that the wait below ends only when the scripted sword arrives, not on
            // equipment left over from another test.
            Singleton<RoleMode>.Instance.equipList.Clear();
            AppNet.gameNet.send(Module_5.write_5_1(2));
            test.StepUntil(() => Singleton<RoleMode>.Instance.getEquipById(711) != null);
        }

        public void Dispose()
        {
            test.Dispose();
            Singleton<RoleMode>.Instance.equipList.Clear();
            ServerSession.Fresh<GoodsMode>();
        }

        private UILabel OpenEnchantTab()
        {
            // The workshop (internal to the game) by the head's function menu, then its enchant tab.
            object hub = Internal.Instance("Assets.Scripts.com.game.module.Alchemy.AlchemyView");
            Game.Tests.UI.UITest.OpenMainViewInTheCity(test);
            Game.Tests.UI.UITest.PressFunctionMenu("btn_qianghua");
            test.StepUntil(() => (bool)Internal.Get(hub, "IsOpened"));
            // The enchant tab's button is a child of the hub's root object, found by path once the
            // hub is open.
            UICamera.Click(((GameObject)Internal.Get(hub, "gameObject")).transform.Find("function/chb_menu_attachMagic").gameObject);
            view = Singleton<AttachMagicView>.Instance;
            test.StepUntil(() => view.IsOpened);
            // The first stat row's label; both tests compare its text before and after polish is
            // pressed.
            return view.FindInChild<UILabel>("pos/0/label");
        }

        [Fact]
        public void PolishPressedOnTheEnchantTabShowsTheRerolledStat()
        {
            AppNet.gameNet.send(Module_5.write_5_1(1));
            // Five stones are loaded before the tab opens. The other test skips this step and gets
            // the guide instead of a polish.
            test.StepUntil(() => Singleton<GoodsMode>.Instance.getGoodsCountInBag(100001) == 5);
            UILabel stat = OpenEnchantTab();
            Assert.Contains(":40(MAX:100)", stat.text);

            Button polish = view.FindInChild<Button>("btn_polish");
            Assert.True(polish.gameObject.activeSelf);
            UICamera.Click(polish.gameObject);
            // The label is awaited until it reads 90, and then RoleMode's polishAttrs is checked
            // too, so both the view and the model must take the reply.
            test.StepUntil(() => stat.text.Contains(":90"));

            Assert.Equal(90u, Singleton<RoleMode>.Instance.getEquipById(711).equip[0].polishAttrs[0].attrVal);
        }

        [Fact]
        public void TooFewStonesOpenTheGuideToGetThemAndNothingIsPolished()
        {
            UILabel stat = OpenEnchantTab();
            Button polish = view.FindInChild<Button>("btn_polish");
            UICamera.Click(polish.gameObject);
            // No reply is awaited here; ten steps give any request time to be answered, and the
            // label still shows 40.
            test.Step(10);

            Assert.True(Singleton<GoodsGuideToGetView>.Instance.IsOpened);
            Assert.Contains(":40(MAX:100)", stat.text);
        }
    }
}
