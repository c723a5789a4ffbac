using System;
using System.Collections.Generic;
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
    // The workshop hub's forge tab (NewForgeView, by the head's function menu) against
    // forgeview.script: suit 1's weapon and helmet rows, the slot records arriving through
    // RoleMode's request as at the start.
    [Collection("AppNet")]
    public class ForgeViewTests : IDisposable
    {
        private ServerSession test = new ServerSession("../Items/forgeview.script");
        private NewForgeView view;

        public ForgeViewTests()
        {
            ServerSession.Listen<GoodsControl>();
            ServerSession.Fresh<GoodsMode>();
            List<int> forge = test.Record(ServerSession.Fresh<ForgeMode>());
            ServerSession.Listen<ForgeControl>();
            Singleton<RoleMode>.Instance.SGetEquipPosList();
            test.StepUntil(() => forge.Count > 0);
            ServerSession.Listen<RoleControl>();
            test.PushLevel(20);
            Internal.Fresh("Assets.Scripts.com.game.module.Alchemy.AlchemyView");
            view = ServerSession.Fresh<NewForgeView>();
            ServerSession.Fresh<GoodsGuideToGetView>();
        }

        public void Dispose()
        {
            test.Dispose();
            ServerSession.Fresh<GoodsMode>();
            ServerSession.Fresh<ForgeMode>();
        }

        // The workshop by the head's function menu, then its forge tab.
        private Transform OpenForgeTab()
        {
            object hub = Internal.Instance("Assets.Scripts.com.game.module.Alchemy.AlchemyView");
            Game.Tests.UI.UITest.OpenMainViewInTheCity(test);
            Game.Tests.UI.UITest.PressFunctionMenu("btn_qianghua");
            test.StepUntil(() => (bool)Internal.Get(hub, "IsOpened"));
            UICamera.Click(((GameObject)Internal.Get(hub, "gameObject")).transform.Find("function/chb_menu_gaizao").gameObject);
            test.StepUntil(() => view.IsOpened);
            // The weapon slot is chosen a frame after the tab opens.
            test.Step(2);
            return view.transform;
        }

        [Fact]
        public void ForgePressedForgesTheWeaponAndMovesOnToTheHelmetWhoseForgeTheServerRefuses()
        {
            AppNet.gameNet.send(Module_5.write_5_1(1));
            test.StepUntil(() => Singleton<GoodsMode>.Instance.getGoodsCountInBag(100001) == 5);
            Transform forge = OpenForgeTab();
            UILabel title = forge.Find("go_info/title/lab_title").GetComponent<UILabel>();
            Assert.Equal("1阶【Brave】武器", title.text);

            Button press = view.FindInChild<Button>("btn_forge");
            UICamera.Click(press.gameObject);
            test.StepUntil(() => title.text == "1阶【Brave】头盔");

            Assert.NotNull(forge.Find("go_Pos/1011"));

            // The bag still shows 5 potions, so the client sends the helmet's forge; the server's
            // refusal is shown and the tab stays on the helmet.
            UICamera.Click(press.gameObject);
            test.StepUntil(() => test.Shown.Contains("Not enough materials to forge"));
            Assert.Equal("1阶【Brave】头盔", title.text);
        }

        [Fact]
        public void TooFewMaterialsOpenTheGuideToGetThemAndNothingIsForged()
        {
            Transform forge = OpenForgeTab();
            Button press = view.FindInChild<Button>("btn_forge");
            UICamera.Click(press.gameObject);
            test.Step(10);

            Assert.True(Singleton<GoodsGuideToGetView>.Instance.IsOpened);
            Assert.NotNull(forge.Find("go_Pos/1001"));
        }
    }
}
