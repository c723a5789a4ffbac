using System;
using System.Collections.Generic;
using com.game.module.test;
using Com.Game.Module.Skill;
using Game.Tests.Net;
using PCustomDataType;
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
        }

        public void Dispose()
        {
            test.Dispose();
        }

        private static List<PKeyValue> One(uint id)
        {
            PKeyValue item = new PKeyValue();
            item.key = id;
            item.val = 1;
            return new List<PKeyValue> { item };
        }

        [Fact]
        public void SmeltingAnItemAddsItsValueAndSaysHowMuch()
        {
            Assert.Equal(30u, model.exp);
            Singleton<SkillDestoryControl>.Instance.Sen_164_2(One(501));
            test.StepUntil(() => codes.Contains(model.UPDATE_FURNACE));

            Assert.Equal(new List<int> { model.UPDATE_INFO, model.UPDATE_FURNACE }, codes);
            Assert.Equal(80u, model.exp);
            Assert.Equal("熔炼成功,获得50熔炼值", test.LastMessage);
            Assert.False(model.IsFurnace);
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
