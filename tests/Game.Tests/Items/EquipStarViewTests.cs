using System;
using com.game;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using Game.Tests.Net;
using Proto;
using UnityEngine;
using Xunit;

namespace Game.Tests.Items
{
    // The bag's star panel (GoodsView's star button -> EquipStarView -> EquipStarGetTipsView ->
    // 14_51) against equipstar.script: the worn sword has 5 stars.
    [Collection("AppNet")]
    public class EquipStarViewTests : IDisposable
    {
        private ServerSession test = new ServerSession("../Items/equipstar.script");
        private EquipStarGetTipsView tips;

        public EquipStarViewTests()
        {
            ServerSession.Listen<RoleControl>();
            ServerSession.Listen<EquipStarControl>();
            ServerSession.Fresh<EquipStarMode>();
            ServerSession.Fresh<GoodsView>();
            tips = ServerSession.Fresh<EquipStarGetTipsView>();
            Singleton<RoleMode>.Instance.equipList.Clear();
            Singleton<RoleMode>.Instance.equipList2.Clear();
            // The hero as the login leaves it: job and sex pick the role row of the bag's model.
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
            AppNet.gameNet.send(Module_5.write_5_1(2));
            test.StepUntil(() => Singleton<RoleMode>.Instance.getEquipById(751) != null);
        }

        public void Dispose()
        {
            test.Dispose();
            Singleton<RoleMode>.Instance.equipList.Clear();
        }

        // Opens the bag, presses its star button and the panel's threshold cell i (0 based); the
        // tips' prefab has its attribute row.
        private Button OpenThreshold(int i)
        {
            GameObject prefab = null;
            AssetManager.Instance.LoadAsset<GameObject>(tips.url, p => prefab = p);
            test.StepUntil(() => prefab != null);
            prefab.transform.Find("sc_/view/attr/0");

            GoodsView bag = Singleton<GoodsView>.Instance;
            bag.OpenView();
            test.StepUntil(() => bag.IsOpened);
            UICamera.Click(bag.FindChild("bag/btn_star"));
            EquipStarView panel = EquipStarView.Instance;
            test.StepUntil(() => panel.IsOpened);
            Assert.Equal("5", panel.FindInChild<UILabel>("lab_star").text);

            GameObject cell = panel.FindInChild<UIGrid>("grid").transform.GetChild(i).gameObject;
            UICamera.Click(cell);
            test.StepUntil(() => tips.IsOpened);
            return tips.FindInChild<Button>("sc_/view/btn_queding");
        }

        [Fact]
        public void ClaimPressedInTheStarTipsActivatesTheReachedThreshold()
        {
            Button claim = OpenThreshold(0);
            Assert.True(claim.isEnabled);

            // The tips slide in first (a press meanwhile is ignored).
            test.Step(30);
            UICamera.Click(claim.gameObject);
            test.StepUntil(() => Singleton<EquipStarMode>.Instance.GetStar == 1);

            Assert.False(tips.IsOpened);
        }

        [Fact]
        public void AThresholdNotYetReachedCannotBeClaimed()
        {
            Button claim = OpenThreshold(1);

            Assert.False(claim.isEnabled);
            Assert.Contains("50星", tips.FindInChild<UILabel>("sc_/view/star").text);
        }
    }
}
