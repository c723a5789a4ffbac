using System;
using com.game;
using com.game.module.Bag;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using Com.Game.Module.Role.Equip;
using Game.Tests.Net;
using Proto;
using UnityEngine;
using Xunit;

namespace Game.Tests.Items
{
    // A bag piece whose slot is worn, pressed in the bag (GoodsView's cell -> ShowRightTips), opens
    // the comparison tips (EquiptTipsCompareView): the bag piece on the left, the worn one on the
    // right; against compare.script, the bag and the worn set arriving through GoodsControl and
    // RoleControl as at the start.
    [Collection("AppNet")]
    public class CompareTipsTests : IDisposable
    {
        private ServerSession test = new ServerSession("../Items/compare.script");
        private GoodsMode goods = ServerSession.Fresh<GoodsMode>();
        private RoleMode role = Singleton<RoleMode>.Instance;

        public CompareTipsTests()
        {
            ServerSession.Listen<RoleControl>();
            ServerSession.Listen<GoodsControl>();
            ServerSession.Fresh<GoodsView>();
            ServerSession.Fresh<EquipList>();
            ServerSession.Fresh<EquiptTipsView>();
            Internal.Fresh("EquiptTipsCompareView");
            MeVo.instance.job = 1;
            test.PushLevel(20);
            MeVo.instance.FightPoint = 1000;
            role.curSet = RoleMode.EQUIP_SET1;
            role.equipList.Clear();
            AppNet.gameNet.send(Module_5.write_5_1(1));
            AppNet.gameNet.send(Module_5.write_5_1(2));
            test.StepUntil(() => goods.GoodsDic.ContainsKey(802) && role.getEquipById(801) != null);
        }

        public void Dispose()
        {
            test.Dispose();
            ServerSession.Fresh<GoodsMode>();
            role.equipList.Clear();
        }

        [Fact]
        public void PressingABagPieceWhoseSlotIsWornOpensTheComparison()
        {
            GoodsView bag = Singleton<GoodsView>.Instance;
            bag.OpenView();
            BagItemView[] cells = null;
            test.StepUntil(() => (cells = Array.FindAll(bag.gameObject.GetComponentsInChildren<BagItemView>(true), c => c.pGoods != null)).Length > 0);
            // The worn sword is no bag cell.
            Assert.Equal(new uint[] { 802 }, Array.ConvertAll(cells, c => c.pGoods.id));

            UICamera.Click(cells[0].gameObject);
            object compare = Internal.Instance("EquiptTipsCompareView");
            test.StepUntil(() => (bool)Internal.Get(compare, "IsOpened"));
            EquiptTipsView left = (EquiptTipsView)Internal.Get(compare, "bagEquipTips");
            EquiptTipsView right = (EquiptTipsView)Internal.Get(compare, "roleEquipTips");
            // Each side's tips load and open under it.
            test.StepUntil(() => left.IsOpened && right.IsOpened);

            Assert.Equal("left", left.transform.parent.name);
            Assert.Contains("Ancient blade", ((UILabel)Internal.Get(left, "lab_name")).text);
            Assert.Equal("right", right.transform.parent.name);
            Assert.Contains("Iron sword", ((UILabel)Internal.Get(right, "lab_name")).text);
        }
    }
}
