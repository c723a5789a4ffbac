using System;
using com.game;
using com.game.manager;
using com.game.module.test;
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Role;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Items
{
    // The workshop hub's tabs driven through their views (refine) against refineview.script: the
    // slot records arrive through RoleMode's request as at the start.
    [Collection("AppNet")]
    public class RefineViewTests : IDisposable
    {
        private ServerSession test = new ServerSession("../Items/refineview.script");
        private object view;

        public RefineViewTests()
        {
            ServerSession.Listen<RoleControl>();
            Singleton<RoleMode>.Instance.equipPos.Clear();
            Singleton<RoleMode>.Instance.SGetEquipPosList();
            test.StepUntil(() => Singleton<RoleMode>.Instance.equipPos.Count == 10);
            Internal.Fresh("Assets.Scripts.com.game.module.Alchemy.Refine.RefineControl");
            Internal.Fresh("Assets.Scripts.com.game.module.Alchemy.Refine.RefineMode");
            test.PushLevel(20);
            // A new hub and refine tab (the tab keeps its slot ring and its busy flag otherwise).
            Internal.Fresh("Assets.Scripts.com.game.module.Alchemy.AlchemyView");
            Internal.Fresh("Assets.Scripts.com.game.module.Alchemy.Refine.RefineView");
            ServerSession.Fresh<GoodsGuideToGetView>();
        }

        public void Dispose()
        {
            test.Dispose();
            Singleton<RoleMode>.Instance.equipPos.Clear();
        }

        // Opens the hub on the refine tab as the guide opens it; the prefab's ring has its ten
        // slot cells (cell i is slot i).
        private Transform OpenRefineTab()
        {
            object hub = Internal.Instance("Assets.Scripts.com.game.module.Alchemy.AlchemyView");
            GameObject prefab = null;
            AssetManager.Instance.LoadAsset<GameObject>((string)Internal.Get(hub, "url"), p => prefab = p);
            test.StepUntil(() => prefab != null);
            for (int i = 1; i <= 10; i++)
            {
                prefab.transform.Find("zhuling/left/equips/" + i);
            }
            Type tab = Internal.Type("Assets.Scripts.com.game.module.Alchemy.AlchemyType");
            Internal.Call(hub, "InitOpenView", Enum.Parse(tab, "Refine"));
            view = Internal.Instance("Assets.Scripts.com.game.module.Alchemy.Refine.RefineView");
            test.StepUntil(() => (bool)Internal.Get(view, "IsOpened"));
            return ((GameObject)Internal.Get(view, "gameObject")).transform;
        }

        [Fact]
        public void RefinePressedRaisesTheWeaponSlotAndMovesOnToTheLowestSlot()
        {
            test.PushMoney(1000, 0, 50);
            Transform refine = OpenRefineTab();
            Assert.Equal("武器", refine.Find("right/equip_info/title/name").GetComponent<UILabel>().text);
            Assert.Equal("0星", refine.Find("right/equip_info/title/level").GetComponent<UILabel>().text);
            Assert.Equal("50/10", refine.Find("right/cost/obj1/item/num").GetComponent<UILabel>().text);

            UICamera.Click(refine.Find("right/btns/btn_jinglian").gameObject);
            test.StepUntil(() => refine.Find("left/equips/1/lvl").GetComponent<UILabel>().text == "+1");

            Assert.Equal("头盔", refine.Find("right/equip_info/title/name").GetComponent<UILabel>().text);
        }

        [Fact]
        public void AutoRefineGoesOnToTheNextSlotUntilTheServerRefuses()
        {
            test.PushMoney(1000, 0, 50);
            Transform refine = OpenRefineTab();

            Button auto = refine.Find("right/btns/btn_zidong_jinglian").GetComponent<Button>();
            UICamera.Click(auto.gameObject);
            Assert.Equal("取消", auto.label.text);
            test.StepUntil(() => test.LastMessage == "This equipment cannot be refined further");

            Assert.Equal("+1", refine.Find("left/equips/1/lvl").GetComponent<UILabel>().text);
            Assert.Equal("头盔", refine.Find("right/equip_info/title/name").GetComponent<UILabel>().text);
            Assert.False((bool)Internal.Get(view, "m_isAuto"));
        }

        [Fact]
        public void TooFewCrystalsOpenTheGuideToGetThemAndNothingIsRefined()
        {
            test.PushMoney(1000, 0, 5);
            Transform refine = OpenRefineTab();

            UICamera.Click(refine.Find("right/btns/btn_jinglian").gameObject);
            test.Step(10);

            Assert.True(Singleton<GoodsGuideToGetView>.Instance.IsOpened);
            Assert.Equal("+0", refine.Find("left/equips/1/lvl").GetComponent<UILabel>().text);
        }
    }
}
