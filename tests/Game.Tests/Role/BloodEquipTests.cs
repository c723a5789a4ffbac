using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Blood;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Equip;
using Com.Game.Module.Role;
using Game.Tests.Net;
using Game.Tests.UI;
using Xunit;

namespace Game.Tests.Role
{
    // Wearing and taking off blood equipment from the bag's tips (OtherEquipTipsView ->
    // BloodControl -> 5_6 / 5_7 with the blood store 23); the worn blood set arrives through
    // RoleControl into BloodMode, the bag through GoodsControl, as at the start.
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
            MeVo.instance.job = 1;
            Singleton<GoodsControl>.Instance.RequestGoodsInfo(1);
            Singleton<GoodsControl>.Instance.RequestGoodsInfo(23);
            client.StepUntil(() => goods.GoodsDic.ContainsKey(811) && blood.IsEquiped(812));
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
    }
}
