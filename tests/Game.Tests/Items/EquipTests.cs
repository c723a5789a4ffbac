using System;
using System.Collections.Generic;
using com.game;
using com.game.module.test;
using com.game.vo;
using com.game.module.Role.Equip;
using com.game.module.Bag;
using Com.Game.Module.Equip;
using Com.Game.Module.Role;
using Game.Tests.Net;
using Game.Tests.UI;
using Proto;
using UnityEngine;
using Xunit;

namespace Game.Tests.Items
{
    // Wearing and taking off equipment from the equipment tips view (EquiptTipsView ->
    // Equip1Control -> 5_6 / 5_7) against equip.script; the bag and the worn set arrive through
    // GoodsControl and RoleControl as at the start.
    [Collection("AppNet")]
    public class EquipTests : IDisposable
    {
        private ServerSession test = new ServerSession("../Items/equip.script");
        private GoodsMode goods = Singleton<GoodsMode>.Instance;
        private RoleMode role = Singleton<RoleMode>.Instance;

        public EquipTests()
        {
            // The controls' handlers on this test's Main (the role's first: a bag listener left
            // by another test may throw in GoodsControl's handler of the same frame).
            ServerSession.Listen<RoleControl>();
            ServerSession.Listen<GoodsControl>();
            ServerSession.Listen<Equip1Control>();
            MeVo.instance.job = 1;
            test.PushLevel(20);
            MeVo.instance.FightPoint = 1000;
            role.curSet = RoleMode.EQUIP_SET1;
            role.equipList.Clear();
            // No better-equipment offer left over from another test's bag.
            ServerSession.Fresh<EquipPutOnMode>();
            ServerSession.Fresh<EquipPutOnView>();
            AppNet.gameNet.send(Module_5.write_5_1(1));
            AppNet.gameNet.send(Module_5.write_5_1(2));
            // A frame is stepped only as a reply waits: the bag's better-piece check runs a second
            // of frames after the bag came, on the fight points asked for then (5_33).
            NetTestHelpers.WaitFor(() =>
            {
                if (test.Main.GetDataPackNum() > 0)
                {
                    PlayerLoop.Step();
                }
                return goods.GoodsDic.ContainsKey(803) && role.getEquipById(802) != null && goods.m_EquipFight.ContainsKey(801);
            });
        }

        public void Dispose()
        {
            test.Dispose();
            // The next tests find a bag without these stacks.
            ServerSession.Fresh<GoodsMode>();
        }

        private EquiptTipsView OpenTips(uint id)
        {
            EquiptTipsView view = Singleton<EquiptTipsView>.Instance;
            // A worn piece is the role's, not the bag's.
            view.OpenViewByVo(goods.GetPGoodsById(id) ?? role.getEquipById(id), EquiptTipsState.BagShow);
            UITest.StepUntil(() => view.IsOpened);
            Assert.True(view.IsOpened);
            return view;
        }

        [Fact]
        public void WearPressedInTheTipsMovesTheSwordFromTheBagIntoTheWeaponSlot()
        {
            EquiptTipsView view = OpenTips(801);
            Assert.True(view.btn_equip.gameObject.activeSelf);
            Assert.False(view.btn_unDress.gameObject.activeSelf);

            UICamera.Click(view.btn_equip.gameObject);
            test.StepUntil(() => role.getEquipById(801) != null);

            Assert.Equal(101000101u, role.getEquipByPos(1, RoleMode.EQUIP_SET1).goodsId);
            // Worn, it is no longer the bag's.
            Assert.Null(goods.GetPGoodsById(801));
            Assert.False(view.IsOpened);
        }

        [Fact]
        public void TakeOffPressedInTheTipsPutsTheArmourBackInTheBag()
        {
            EquiptTipsView view = OpenTips(802);
            Assert.True(view.btn_unDress.gameObject.activeSelf);

            UICamera.Click(view.btn_unDress.gameObject);
            test.StepUntil(() => goods.GetPGoodsById(802) != null);

            Assert.Equal(3, goods.GetPGoodsById(802).pos);
            Assert.Null(role.getEquipById(802));
            Assert.Contains(LanguageManager.GetWord("ClosetControl_100"), test.Shown);
        }

        [Fact]
        public void AppraisePressedInTheTipsAsksToConfirmAndBindsTheBlade()
        {
            EquiptTipsView view = OpenTips(804);
            Assert.Equal("鉴定", view.btn_equip.FindInChild<UILabel>("label").text);
            List<int> codes = test.Record(Singleton<Equip1Mode>.Instance);

            UICamera.Click(view.btn_equip.gameObject);
            test.PressConfirmOk();
            test.StepUntil(() => goods.GetPGoodsById(804).bind == 1);

            Assert.Equal(new List<int> { Singleton<Equip1Mode>.Instance.UPDATE_EQUIP_APPRAISE }, codes);
            Assert.Null(role.getEquipById(804));
        }

        [Fact]
        public void TheBagMarksTheBoundSwordAndNotTheUnboundBlade()
        {
            GoodsView bag = ServerSession.Fresh<GoodsView>();
            bag.OpenView();
            BagItemView sword = null, blade = null;
            test.StepUntil(() => (sword = Array.Find(bag.gameObject.GetComponentsInChildren<BagItemView>(true), c => c.pGoods != null && c.pGoods.id == 801)) != null
                && (blade = Array.Find(bag.gameObject.GetComponentsInChildren<BagItemView>(true), c => c.pGoods != null && c.pGoods.id == 804)) != null);
            Assert.True(sword.item.spriteBind.gameObject.activeSelf);
            Assert.False(blade.item.spriteBind.gameObject.activeSelf);
        }

        [Fact]
        public void SalvageTakesThePieceFromTheBagAndTheRecycleValueArrives()
        {
            Equip1Mode mode = Singleton<Equip1Mode>.Instance;
            List<int> codes = test.Record(mode);
            Singleton<Equip1Control>.Instance.EquipDestroy(new List<PCustomDataType.PKeyValue> { new PCustomDataType.PKeyValue { key = 803, val = 1 } });
            test.StepUntil(() => !goods.GoodsDic.ContainsKey(803));
            Assert.Equal(mode.UPDATE_EQUIP_DESTORY, codes[0]);

            Singleton<Equip1Control>.Instance.Request_14_59();
            test.StepUntil(() => codes.Contains(mode.UPDATE_EQUIP_COLLECT));
            Assert.Equal(250u, mode.equipCollectV);
        }

        [Fact]
        public void TheBetterPiecesInTheBagAreOfferedAndWornFromTheOffer()
        {
            // A second after the bag arrives, its pieces that beat the worn set are offered, the
            // strongest first; the helmet (level 90) is not.
            EquipPutOnView offer = Singleton<EquipPutOnView>.Instance;
            test.StepUntil(() => offer.IsOpened && offer.gameObject != null && Singleton<EquipPutOnMode>.Instance.tipsEquipList.Count == 2);
            Assert.Equal(801u, offer.curGoods.id);

            UICamera.Click(offer.FindChild("btn_puton"));
            test.StepUntil(() => role.getEquipById(801) != null);

            Assert.Equal(804u, offer.curGoods.id);
            UICamera.Click(offer.FindChild("btn_close"));
            Assert.False(offer.IsOpened);
        }

        [Fact]
        public void RefusedWearShowsTheErrorAndLeavesTheHelmetInTheBag()
        {
            List<int> codes = test.Record(Singleton<Equip1Mode>.Instance);
            Singleton<Equip1Control>.Instance.requestTakeOnEquip(goods.GetPGoodsById(803), goods.GOODS_REPOS, role.curSet);
            test.StepUntil(() => codes.Count > 0);

            Assert.Equal("Your level is too low for this equipment", test.LastMessage);
            Assert.Equal(new List<int> { Singleton<Equip1Mode>.Instance.UPDATE_EQUIP_SUCC }, codes);
            Assert.True(goods.GoodsDic.ContainsKey(803));
        }

        // The bag view opened on its recycle tab (as the rubbish tip opens it), normal page.
        private EquipDestory_NormalView OpenSalvage()
        {
            GoodsView bag = ServerSession.Fresh<GoodsView>();
            // No rubbish tip on a main view to close (the main view is not open here).
            goods.isShowCleanTip = false;
            bag.OpenViewWithParam(GoodsView.BagSubPageType.Destroy, 520);
            EquipDestory_NormalView view = Singleton<EquipDestory_NormalView>.Instance;
            test.StepUntil(() => view.IsOpened);
            return view;
        }

        // The names of the salvage list's cells (a cell is named by the stack it shows).
        private static List<string> Cells(EquipDestory_NormalView view)
        {
            List<string> names = new List<string>();
            foreach (Transform cell in view.FindChild("list/sv_/grid_").transform)
            {
                names.Add(cell.name);
            }
            return names;
        }

        [Fact]
        public void SalvagePressedOnTheRecycleTabTakesTheChosenHelmetFromTheList()
        {
            EquipDestory_NormalView view = OpenSalvage();
            Transform helmet = view.FindChild("list/sv_/grid_/803").transform;
            UICamera.Click(helmet.gameObject);
            Assert.True(helmet.Find("go_flag").gameObject.activeSelf);

            UICamera.Click(view.FindChild("go_collectInfo/btn_collect"));
            test.StepUntil(() => !Cells(view).Contains("803"));

            Assert.False(goods.GoodsDic.ContainsKey(803));
            Assert.Contains("801", Cells(view));
        }

        [Fact]
        public void SalvageWithNothingChosenSaysSoAndSendsNothing()
        {
            EquipDestory_NormalView view = OpenSalvage();
            UICamera.Click(view.FindChild("go_collectInfo/btn_collect"));
            test.Step(10);

            Assert.Equal(new[] { LanguageManager.GetWord("EquipDestroyView_300") }, test.Shown);
            Assert.True(goods.GoodsDic.ContainsKey(803));
        }
    }
}
