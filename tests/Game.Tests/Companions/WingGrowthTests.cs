using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.module.test;
using Com.Game.Module.Role;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Companions
{
    // The wing's growth pill (100303) pressed on the wing view's advance page (WingView, internal:
    // reached through Internal): the pills the growth cap leaves are used from the bag (5_4), the
    // server raises the growth once a pill (51_4). The cap comes from the pill's `other` rows by
    // the number of activated wings (WingMode.GetMaxCZ). Answers come from winggrowth.script.
    [Collection("AppNet")]
    public class WingGrowthTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Companions/winggrowth.script");
        private WingMode mode;
        private object view;
        private List<int> codes;

        public WingGrowthTests()
        {
            mode = ServerSession.Fresh<WingMode>();
            Internal.Fresh("Assets.Scripts.com.game.module.Alchemy.Wing.WingControl");
            view = Internal.Fresh("Assets.Scripts.com.game.module.Alchemy.Wing.WingView");
            ServerSession.Fresh<GoodsMode>();
            ServerSession.Fresh<GoodsControl>();
            codes = server.Record(mode);
            Singleton<GoodsControl>.Instance.RequestGoodsInfo(1);
            server.StepUntil(() => Singleton<GoodsMode>.Instance.getGoodsCountInBag(100303) == 3);
        }

        public void Dispose()
        {
            server.Dispose();
        }

        private GameObject Find(string path)
        {
            return ((GameObject) Internal.Get(view, "gameObject")).transform.Find(path).gameObject;
        }

        private void OpenView()
        {
            Internal.Call(view, "OpenView", WingViewType.Wing, 1);
            server.StepUntil(() => codes.Contains(mode.UPDATE_CODE_1));
        }

        [Fact]
        public void GrowthPillPressedUsesWhatTheCapLeavesAndTheGrowthRises()
        {
            // One wing activated (51_13): growth 3 of the cap 5.
            mode.wingList.Add(2001);
            OpenView();
            Assert.Equal(5, mode.GetMaxCZ());
            codes.Clear();

            UICamera.Click(Find("advanced/left/item/growup/background"));
            server.StepUntil(() => Singleton<GoodsMode>.Instance.getGoodsCountInBag(100303) == 1);
            Assert.Equal(new List<int> { mode.UPDATE_CODE_4, mode.UPDATE_CODE_4 }, codes.FindAll(c => c == mode.UPDATE_CODE_4));
            // Each raise asks for the wing info again.
            server.StepUntil(() => codes.FindAll(c => c == mode.UPDATE_CODE_1).Count == 2);
            Assert.Equal("1", Find("advanced/right/item/ItemTog/item2/background/count").GetComponent<UILabel>().text);
        }

        [Fact]
        public void GrowthPillWithNoWingActivatedOpensItsDetailsAndUsesNone()
        {
            GoodsDetailView detail = ServerSession.Fresh<GoodsDetailView>();
            OpenView();
            Assert.Equal(0, mode.GetMaxCZ());

            UICamera.Click(Find("advanced/left/item/growup/background"));
            server.StepUntil(() => detail.IsOpened);
            server.Step(10);
            Assert.Equal(3u, Singleton<GoodsMode>.Instance.getGoodsCountInBag(100303));
            Assert.DoesNotContain(mode.UPDATE_CODE_4, codes);
        }
    }
}
