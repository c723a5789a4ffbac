using System;
using System.Collections.Generic;
using com.game;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using Com.Game.Module.Role.Equip;
using Com.Game.Module.Skill;
using Game.Tests.Net;
using PCustomDataType;
using Proto;
using UnityEngine;
using Xunit;

namespace Game.Tests.Items
{
    // The furnace (SkillDestoryControl / SkillDestoryModel) against furnace.script: its info is
    // asked for after entering the scene, as AppFacde.InitAfterIntoScene does.
    [Collection("AppNet")]
    public class FurnaceTests : IDisposable
    {
        private ServerSession test = new ServerSession("../Items/furnace.script");
        private SkillDestoryModel model = Singleton<SkillDestoryModel>.Instance;
        private List<int> codes;
        private byte job = MeVo.instance.job;
        private byte sex = MeVo.instance.sex;

        public FurnaceTests()
        {
            // The control's handlers on this test's Main.
            ServerSession.Listen<SkillDestoryControl>();
            model.level = 0;
            model.IsFurnace = false;
            codes = test.Record(model);
            Singleton<SkillDestoryControl>.Instance.Sen_164_1();
            test.StepUntil(() => codes.Contains(model.UPDATE_INFO));
            codes.Clear();
            // The hero as the login leaves it: job and sex pick the role row of the worn
            // equipment's model beside the bag, which plays the models' action data the start loads.
            ActionMgr.initActData(Resources.Load<TextAsset>("actiondata").bytes);
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
        }

        public void Dispose()
        {
            test.Dispose();
            ServerSession.Fresh<GoodsMode>();
            MeVo.instance.job = job;
            MeVo.instance.sex = sex;
        }

        private static List<PKeyValue> One(uint id)
        {
            PKeyValue item = new PKeyValue();
            item.key = id;
            item.val = 1;
            return new List<PKeyValue> { item };
        }

        /// <summary>
        /// The bag (the head's function menu) and its melting tab (GoodsView's melting toggle opens
        /// SkillDestoryView): auto-select puts the bag's large potion in, and the smelt button
        /// melts it (164_2); the furnace's new value comes first (164_1) and the gain is told. The
        /// bag tab then brings the bag back beside the worn equipment.
        /// </summary>
        [Fact]
        public void MeltingTabSmeltsWhatAutoSelectPutsIn()
        {
            ServerSession.Listen<GoodsControl>();
            ServerSession.Fresh<GoodsMode>();
            AppNet.gameNet.send(Module_5.write_5_1(1));
            test.StepUntil(() => Singleton<GoodsMode>.Instance.getGoodsCountInBag(100002) == 1);
            GoodsView bag = ServerSession.Fresh<GoodsView>();
            SkillDestoryView furnace = ServerSession.Fresh<SkillDestoryView>();
            ServerSession.Fresh<EquipList>();
            Game.Tests.UI.UITest.OpenMainViewInTheCity(test);
            Game.Tests.UI.UITest.PressFunctionMenu("btn_beibao");
            test.StepUntil(() => bag.IsOpened && EquipList.Instance.IsOpened);
            // The bag's tabs settle on the bag page, beside the worn equipment, first.
            test.Step(2);
            UICamera.Click(bag.FindChild("menu/tog_melting"));
            test.StepUntil(() => furnace.IsOpened);

            UICamera.Click(furnace.FindChild("left/btn_autoSelect"));
            UICamera.Click(furnace.FindChild("left/btn_up"));
            test.StepUntil(() => codes.Contains(model.UPDATE_FURNACE));

            Assert.Equal(80u, model.exp);
            Assert.Equal("熔炼成功,获得50熔炼值", test.LastMessage);

            UICamera.Click(bag.FindChild("menu/tog_bag"));
            test.StepUntil(() => EquipList.Instance.IsOpened);
            Assert.False(furnace.IsOpened);
        }

        [Fact]
        public void RefusedSmeltShowsTheErrorAndKeepsTheValue()
        {
            Singleton<SkillDestoryControl>.Instance.Sen_164_2(One(502));
            test.StepUntil(() => test.LastMessage != null);

            Assert.Equal("This item cannot be smelted", test.LastMessage);
            Assert.Equal(30u, model.exp);
            Assert.Empty(codes);
        }
    }
}
