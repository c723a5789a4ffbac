/*
 * Tests combining the worn sword from the workshop's combine tab against a scripted session. The
 * constructor hooks the role and goods controls and resets the goods mode. It builds fresh
 * synthesis control, mode and tips, the guide view, the workshop hub and the combine view, several
 * of them only by reflection. It then sets level 20, job 1 and equip set 1, clears worn equipment
 * and sends 5_1 with 2 until equipment 761 is worn. One test loads the bag with 5_1 with 1 and
 * expects the combine to go through; the other keeps the bag empty and expects the guide to open.
 */
using System;
using com.game;
using com.game.module.test;
using com.game.vo;
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Role;
using Game.Tests.Net;
using Proto;
using UnityEngine;
using Xunit;

namespace Game.Tests.Items
{
    // The workshop hub's combine tab (EquipSynthesisView, by the head's function menu ->
    // SynthesisControl 14_47) against equipsynthesis.script: the worn 2-star red sword and
    // recipe 2101.
    [Collection("AppNet")]
    public class EquipSynthesisViewTests : IDisposable
    {
        private ServerSession test = new ServerSession("../Items/equipsynthesis.script");
        private object view;
        /// <summary>
        /// The hero's job from before the test; the constructor sets it to 1 and Dispose restores
        /// it.
        /// </summary>
        private byte job = MeVo.instance.job;

        public EquipSynthesisViewTests()
        {
            ServerSession.Listen<RoleControl>();
            ServerSession.Listen<GoodsControl>();
            ServerSession.Fresh<GoodsMode>();
            // Types reached through Internal by their full names are rebuilt here, so no state
            // from an earlier test's combine remains.
            Internal.Fresh("com.game.module.Synthesis.SynthesisControl");
            Internal.Fresh("com.game.module.Synthesis.SynthesisMode");
            ServerSession.Fresh<com.game.module.Synthesis.SynthesisTips>();
            ServerSession.Fresh<GoodsGuideToGetView>();
            Internal.Fresh("Assets.Scripts.com.game.module.Alchemy.AlchemyView");
            // Kept as an object; its IsOpened and gameObject are read through Internal.
            view = Internal.Fresh("Assets.Scripts.com.game.module.Alchemy.Strengthen.EquipSynthesisView");
            test.PushLevel(20);
            // The job is set before the equipment arrives and before the tab opens, so both see
            // job 1.
            MeVo.instance.job = 1;
            Singleton<RoleMode>.Instance.curSet = RoleMode.EQUIP_SET1;
            Singleton<RoleMode>.Instance.equipList.Clear();
            AppNet.gameNet.send(Module_5.write_5_1(2));
            test.StepUntil(() => Singleton<RoleMode>.Instance.getEquipById(761) != null);
        }

        public void Dispose()
        {
            test.Dispose();
            MeVo.instance.job = job;
            Singleton<RoleMode>.Instance.equipList.Clear();
            ServerSession.Fresh<GoodsMode>();
        }

        // Opens the workshop by the head's function menu, then its combine tab; the weapon slot is
        // chosen.
        private Transform OpenCombineTab()
        {
            object hub = Internal.Instance("Assets.Scripts.com.game.module.Alchemy.AlchemyView");
            Game.Tests.UI.UITest.OpenMainViewInTheCity(test);
            Game.Tests.UI.UITest.PressFunctionMenu("btn_qianghua");
            test.StepUntil(() => (bool)Internal.Get(hub, "IsOpened"));
            UICamera.Click(((GameObject)Internal.Get(hub, "gameObject")).transform.Find("function/chb_menu_synthesis").gameObject);
            test.StepUntil(() => (bool)Internal.Get(view, "IsOpened"));
            // The combine view's root transform; the tests find its labels and OK button by
            // relative path.
            return ((GameObject)Internal.Get(view, "gameObject")).transform;
        }

        [Fact]
        public void CombinePressedRaisesTheWornSwordToThreeStars()
        {
            AppNet.gameNet.send(Module_5.write_5_1(1));
            test.StepUntil(() => Singleton<GoodsMode>.Instance.getGoodsCountInBag(100001) == 5);
            Transform combine = OpenCombineTab();
            UILabel now = combine.Find("nowIcon/name").GetComponent<UILabel>();
            // Before combining, the current label shows the two-star name and the target label
            // shows the three-star one.
            Assert.Equal("[db0606]2星装备", now.text);
            Assert.Equal("[db0606]3星装备", combine.Find("icon/name").GetComponent<UILabel>().text);

            UICamera.Click(combine.Find("synthesis/btn_ok").gameObject);
            // The SynthesisTips view opening marks the reply; after it, the current label has
            // moved to three stars.
            test.StepUntil(() => Singleton<com.game.module.Synthesis.SynthesisTips>.Instance.IsOpened);

            Assert.Equal("[db0606]3星装备", now.text);
        }

        [Fact]
        public void TooFewMaterialsOpenTheGuideToGetThemAndNothingIsCombined()
        {
            Transform combine = OpenCombineTab();
            UICamera.Click(combine.Find("synthesis/btn_ok").gameObject);
            // Ten steps pass without waiting on a reply. The sword keeps goods id 101004101, so
            // nothing was combined.
            test.Step(10);

            Assert.True(Singleton<GoodsGuideToGetView>.Instance.IsOpened);
            Assert.False(Singleton<com.game.module.Synthesis.SynthesisTips>.Instance.IsOpened);
            Assert.Equal(101004101u, Singleton<RoleMode>.Instance.getEquipById(761).goodsId);
        }
    }
}
