using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Role;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Companions
{
    // The mount view (MountView). Its advance page (MountAdvanceView, internal: reached through
    // Internal) needs the mount info (68_1) before it opens and shows the rank, the exp bar and
    // the name of the mount in use; the use button advances with the selected goods (68_2); the
    // talent and growth pills are used from the bag (5_4) and the server raises the talent (68_3)
    // or the growth (68_4). Answers come from mountview.script.
    [Collection("AppNet")]
    public class MountViewTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Companions/mountview.script");
        private MountMode mode;
        private MountControl control;
        private MountView view;
        private List<int> codes;

        public MountViewTests()
        {
            mode = ServerSession.Fresh<MountMode>();
            control = ServerSession.Fresh<MountControl>();
            view = ServerSession.Fresh<MountView>();
            Internal.Fresh("MountAdvanceView");
            ServerSession.Fresh<MountApperanceView>();
            ServerSession.Fresh<GoodsMode>();
            ServerSession.Fresh<GoodsControl>();
            ServerSession.Fresh<GoodsGuideToGetView>();
            codes = server.Record(mode);
            Singleton<GoodsControl>.Instance.RequestGoodsInfo(1);
            server.StepUntil(() => Singleton<GoodsMode>.Instance.getGoodsCountInBag(100401) == 2);
            control.request1();
            server.StepUntil(() => codes.Contains(mode.UPDATE_CODE_1));
            codes.Clear();
            // The prefab's advance page: its attribute grid has one row (every stat here is hp) and
            // the grids of the growth stats and of the skills their template cells.
            GameObject prefab = null;
            AssetManager.Instance.LoadAsset<GameObject>(view.url, p => prefab = p);
            server.StepUntil(() => prefab != null);
            prefab.transform.Find("advanced/new/attr/advance/attr/0");
            prefab.transform.Find("advanced/new/attr/grow/attr/grid/0");
            prefab.transform.Find("advanced/skill/0");
            view.OpenView(0, 1);
            // The view asks for the mount info again as it opens.
            server.StepUntil(() => codes.Contains(mode.UPDATE_CODE_1));
            // The view hides its advance page after opening and counts on the tab reporting its
            // state once more as it starts; the toggle stand-in reports a change only, so the tab
            // is pressed off and on again.
            Press("toggles/ckb_wing");
            Press("toggles/ckb_wing");
        }

        public void Dispose()
        {
            server.Dispose();
        }

        private string Text(string path)
        {
            return view.gameObject.transform.Find(path).gameObject.GetComponent<UILabel>().text;
        }

        private void Press(string path)
        {
            UICamera.Click(view.gameObject.transform.Find(path).gameObject);
        }

        [Fact]
        public void AdvancePressedRaisesTheExpAndOpensTheBreakthrough()
        {
            Assert.Equal("Third rank", Text("advanced/new/attr/advance/zhi/lvl"));
            Assert.Equal("10/400", Text("advanced/new/attr/advance/zhi/txt"));
            Assert.Equal("Swift", Text("advanced/left/name/jieshu"));
            Assert.Equal("Windrunner", Text("advanced/left/name/name"));

            Press("advanced/new/attr/advance/jinjie/btn_use");
            server.StepUntil(() => codes.Contains(mode.UPDATE_CODE_2));
            Assert.Equal("40/400", Text("advanced/new/attr/advance/zhi/txt"));
            Assert.Equal(1u, mode.m_CurMountInfo.breakThrough);
            Assert.True(view.gameObject.transform.Find("advanced/new/attr/advance/break").gameObject.activeSelf);
        }

        [Fact]
        public void OneKeyAdvanceWithNoneOfTheSelectedGoodsOpensTheGuideAndSendsNothing()
        {
            // The second goods slot (oat sacks, none in the bag).
            Press("advanced/new/attr/advance/jinjie/1");
            Press("advanced/new/attr/advance/jinjie/btn_oneKey");
            server.StepUntil(() => Singleton<GoodsGuideToGetView>.Instance.IsOpened);
            server.Step(10);

            Assert.DoesNotContain(mode.UPDATE_CODE_2, codes);
            Assert.Equal(10, mode.m_CurMountInfo.exp);
        }

        [Fact]
        public void TalentPillPressedUsesItAndTheTalentRises()
        {
            uint talent = 0;
            mode.dataUpdated += (sender, code) => { if (code == mode.UPDATE_CODE_3) talent = mode.m_CurMountInfo.talent; };
            Press("advanced/item/aptitude/background");
            server.StepUntil(() => codes.Contains(mode.UPDATE_CODE_3));
            Assert.Equal(1u, talent);
            // A raise asks for the mount info again.
            server.StepUntil(() => codes.FindAll(c => c == mode.UPDATE_CODE_1).Count == 2);
        }

        [Fact]
        public void TrainPressedOnTheGrowthPageUsesTheGrowthPillAndTheGrowthRises()
        {
            uint grow = 0;
            mode.dataUpdated += (sender, code) => { if (code == mode.UPDATE_CODE_4) grow = mode.m_CurMountInfo.grow; };
            Press("advanced/func/ckb_skill");
            Press("advanced/new/attr/grow/grow/btn_use");
            server.StepUntil(() => codes.Contains(mode.UPDATE_CODE_4));
            Assert.Equal(1u, grow);
        }
    }
}
