using System;
using com.game;
using com.game.manager;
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
    // The bag's compose tab (GoodsView's market toggle -> SynthesisView -> 5_27) against
    // synthesisview.script: recipe 2001 makes a large potion of two small ones.
    [Collection("AppNet")]
    public class SynthesisViewTests : IDisposable
    {
        private ServerSession test = new ServerSession("../Items/synthesisview.script");
        private object view;

        public SynthesisViewTests()
        {
            ServerSession.Listen<GoodsControl>();
            ServerSession.Fresh<GoodsMode>();
            Internal.Fresh("com.game.module.Synthesis.SynthesisControl");
            Internal.Fresh("com.game.module.Synthesis.SynthesisMode");
            view = Internal.Fresh("com.game.module.Synthesis.SynthesisView");
            ServerSession.Fresh<GoodsView>();
            ServerSession.Fresh<GoodsGuideToGetView>();
            ServerSession.Listen<RoleControl>();
            test.PushLevel(20);
            // The hero as the login leaves it: job and sex pick the role row of the bag's model.
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
        }

        public void Dispose()
        {
            test.Dispose();
            ServerSession.Fresh<GoodsMode>();
        }

        // Opens the bag on its compose tab; the material category's first recipe is chosen.
        private Transform OpenComposeTab()
        {
            GoodsView bag = Singleton<GoodsView>.Instance;
            bag.OpenView();
            test.StepUntil(() => bag.IsOpened);
            // The bag's tabs settle on the bag page first.
            test.Step(2);
            UICamera.Click(bag.FindChild("menu/tog_market"));
            test.StepUntil(() => (bool)Internal.Get(view, "IsOpened"));
            return ((GameObject)Internal.Get(view, "gameObject")).transform;
        }

        [Fact]
        public void ComposePressedMakesTheLargePotionOfTwoSmallOnes()
        {
            AppNet.gameNet.send(Module_5.write_5_1(1));
            test.StepUntil(() => Singleton<GoodsMode>.Instance.getGoodsCountInBag(100001) == 5);
            Transform compose = OpenComposeTab();
            UILabel need = compose.Find("synthesis/script/0").GetComponent<ItemContainer>().labelNumber;
            Assert.Contains("5/2", need.text);

            UICamera.Click(compose.Find("synthesis/btn_ok").gameObject);
            test.StepUntil(() => need.text.Contains("3/2"));

            Assert.Equal(1u, Singleton<GoodsMode>.Instance.getGoodsCountInBag(100002));
        }

        [Fact]
        public void TooFewMaterialsOpenTheGuideToGetThemAndNothingIsComposed()
        {
            Transform compose = OpenComposeTab();
            UICamera.Click(compose.Find("synthesis/btn_ok").gameObject);
            test.Step(10);

            Assert.True(Singleton<GoodsGuideToGetView>.Instance.IsOpened);
            Assert.Equal(0u, Singleton<GoodsMode>.Instance.getGoodsCountInBag(100002));
        }
    }
}
