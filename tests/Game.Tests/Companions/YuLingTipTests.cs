/*
 * Tests decomposing a jade from its bag tip with new YuLingModel, GoodsControl, YuLingControl and
 * tip instances, with replies from jadeview.script. The constructor asks for bag 22 and waits
 * until the model's bag holds two stacks, keyed by stack id (601 and 602 are used below). OpenTip
 * opens the tip for jade 60001 in a given stack. The decompose button closes the tip at once, and
 * the reply then either removes the stack or shows an error, which server.Shown collects.
 */
using System;
using System.Collections.Generic;
using com.game.module.test;
using Com.Game.Module.Role;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Companions
{
    // Decomposing a spirit jade from its bag tip (YuLingItemTip): the jade bag asked for at the
    // start (5_1, repos 22) reaches YuLingModel, the tip's decompose button sends the stack
    // (148_7) and the server takes it out of the jade bag. Answers come from jadeview.script.
    [Collection("AppNet")]
    public class YuLingTipTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Companions/jadeview.script");
        private YuLingModel jades;
        private YuLingItemTip tip;

        public YuLingTipTests()
        {
            jades = ServerSession.Fresh<YuLingModel>();
            ServerSession.Fresh<GoodsControl>();
            ServerSession.Fresh<YuLingControl>();
            tip = ServerSession.Fresh<YuLingItemTip>();
            Singleton<GoodsControl>.Instance.RequestGoodsInfo(22);
            server.StepUntil(() => jades.m_bagGoods.Count == 2);
        }

        public void Dispose()
        {
            server.Dispose();
        }

        private void OpenTip(uint stack)
        {
            // The tip is opened for jade 60001 in the stack that is passed in.
            tip.InitOpenView(60001, stack);
            server.StepUntil(() => tip.IsOpened);
        }

        [Fact]
        public void DecomposePressedInTheTipTakesTheJadeOutOfTheBag()
        {
            OpenTip(601);
            Assert.Equal("Fire jade", tip.FindInChild<UILabel>("Sprite/name").text);
            Assert.Equal("Fire orb", tip.FindInChild<UILabel>("Sprite/hunling").text);
            Assert.Equal("通关混沌圣殿Devil's tower 1-1", tip.FindInChild<UILabel>("Sprite/level").text);

            UICamera.Click(tip.FindChild("btn_compose"));
            // The tip closes on the click itself, before any reply has been stepped.
            Assert.False(tip.IsOpened);
            server.StepUntil(() => jades.m_bagGoods.Count == 1);
            Assert.False(jades.m_bagGoods.ContainsKey(601));
            // A decompose that succeeds shows no message at all.
            Assert.Empty(server.Shown);
        }

        [Fact]
        public void RefusedDecomposeShowsItsErrorAndKeepsTheJade()
        {
            OpenTip(602);
            UICamera.Click(tip.FindChild("btn_compose"));
            // The decompose of stack 602 is refused: its error is the only message shown, and both
            // stacks stay in the bag.
            server.StepUntil(() => server.Shown.Count > 0);

            Assert.Equal(new List<string> { "This jade cannot be decomposed" }, server.Shown);
            Assert.Equal(2, jades.m_bagGoods.Count);
        }
    }
}
