using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Blood;
using Assets.Scripts.com.game.module.BloodRuin;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Equip;
using Com.Game.Module.Role;
using Com.Game.Module.Role.Equip;
using Game.Tests.Net;
using Game.Tests.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests.Role
{
    // Wearing and taking off blood equipment from the bag's tips (OtherEquipTipsView ->
    // BloodControl -> 5_6 / 5_7 with the blood store 23), and strengthening and awakening a worn
    // piece on the blood tab's strengthen page (BloodEquipIntensifyView -> 14_53 / 14_54); the
    // worn blood set arrives through RoleControl into BloodMode, the bag through GoodsControl and
    // the blood ruin's progress through BloodRuinControl, as at the start.
    [Collection("AppNet")]
    public class BloodEquipTests : IDisposable
    {
        private ServerSession client = new ServerSession("../Role/role.script");
        private GoodsMode goods = Singleton<GoodsMode>.Instance;
        private BloodMode blood = ServerSession.Fresh<BloodMode>();

        public BloodEquipTests()
        {
            ServerSession.Listen<RoleControl>();
            ServerSession.Listen<GoodsControl>();
            ServerSession.Listen<Equip1Control>();
            ServerSession.Listen<BloodControl>();
            ServerSession.Listen<BloodRuinControl>();
            MeVo.instance.job = 1;
            Singleton<GoodsControl>.Instance.RequestGoodsInfo(1);
            Singleton<GoodsControl>.Instance.RequestGoodsInfo(23);
            client.StepUntil(() => goods.GoodsDic.ContainsKey(811) && blood.IsEquiped(812) && BloodRuinMode.Instance.CurStar == 3);
        }

        public void Dispose()
        {
            client.Dispose();
            ServerSession.Fresh<GoodsMode>();
            ServerSession.Fresh<BloodMode>();
        }

        private OtherEquipTipsView OpenTips(PCustomDataType.PGoods piece)
        {
            OtherEquipTipsView view = Singleton<OtherEquipTipsView>.Instance;
            view.OpenView(piece, EquiptTipsState.BagShow);
            UITest.StepUntil(() => view.IsOpened);
            return view;
        }

        /// <summary>
        /// The use button of a blood jade's tips sends 5_6 for the blood store; the answer takes it
        /// out of the bag and BloodMode holds it in its slot, raising BLOOD_EQUIPT.
        /// </summary>
        [Fact]
        public void WearPressedInTheTipsPutsTheJadeInItsBloodSlot()
        {
            OtherEquipTipsView view = OpenTips(goods.GetPGoodsById(811));
            List<int> codes = client.Record(blood);

            UICamera.Click(view.FindChild("Grid/use"));
            client.StepUntil(() => blood.IsEquiped(811));

            Assert.Contains(BloodMode.BLOOD_EQUIPT, codes);
            Assert.Equal(811u, blood.getBloodEquipByPos(1).id);
            Assert.False(goods.GoodsDic.ContainsKey(811));
            Assert.False(view.IsOpened);
        }

        /// <summary>
        /// The tips of a worn jade offer taking it off (5_7); the answer empties the blood slot
        /// and puts the jade back into the bag.
        /// </summary>
        [Fact]
        public void TakeOffPressedInTheTipsPutsTheJadeBackInTheBag()
        {
            OtherEquipTipsView view = OpenTips(blood.getBloodEquipByPos(1));
            Assert.True(view.FindChild("Grid/unUse").activeSelf);

            UICamera.Click(view.FindChild("Grid/unUse"));
            client.StepUntil(() => goods.GoodsDic.ContainsKey(812));

            Assert.False(blood.IsEquiped(812));
            Assert.Null(blood.getBloodEquipByPos(1));
        }

        /// <summary>
        /// The bag opened on the blood tab's strengthen page (UIGuideConst 551) shows slot 1 once
        /// the tab is pressed. Its strengthen press spends a small potion (14_53) and the answer
        /// shows slot 1 at +1 with its awakening offered; the awaken press opens the awaken view,
        /// whose press spends the large potion (14_54), and the answer awakens slot 1 and closes
        /// the view at the cap.
        /// </summary>
        [Fact]
        public void StrengthenAndAwakenPressedOnTheStrengthenPageRaiseBloodSlotOne()
        {
            ServerSession.Fresh<GoodsView>();
            EquipList list = ServerSession.Fresh<EquipList>();
            UIGuideConst.openByUIGuideID(UIGuideConst.UI_BLOODEQUIP_Intensify);
            client.StepUntil(() => list.IsOpened);
            UICamera.Click(list.FindChild("Background/TypeTog/btn_Blood"));
            BloodEquipIntensifyView page = Singleton<BloodEquipIntensifyView>.Instance;
            client.StepUntil(() => page.IsOpened);
            UILabel level = page.FindInChild<UILabel>("go_root/lab_equipIntenLv");
            Assert.Equal("[129f31]+0", level.text);
            Assert.False(page.FindChild("go_root/go_can/go_evolve").activeSelf);

            UICamera.Click(page.FindChild("go_root/go_can/btn_Intensify"));
            client.StepUntil(() => blood.GetBloodEquipStrenLv(1) == 1);
            Assert.Equal("[129f31]+1", level.text);
            Assert.True(page.FindChild("go_root/go_can/go_evolve").activeSelf);

            UICamera.Click(page.FindChild("go_root/go_can/go_evolve/btn_evolve"));
            BloodEquipEvolveView evolve = Singleton<BloodEquipEvolveView>.Instance;
            client.StepUntil(() => evolve.IsOpened);
            UICamera.Click(evolve.FindChild("root/go_condition/btn_evolve"));
            client.StepUntil(() => blood.GetBloodEquipEvolveLv(1) == 1);
            Assert.False(evolve.IsOpened);
            Assert.Equal("[402d27]觉醒\nLv.1", page.FindInChild<UILabel>("go_root/go_can/go_evolve/lab_evolveLv").text);
        }
    }
}
