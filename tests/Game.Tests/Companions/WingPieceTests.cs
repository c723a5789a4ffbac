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
    // Wing pieces on the wing view's advance page (WingView, internal: reached through Internal):
    // an empty piece slot of a wing of grade 3 opens the picker of the bag's pieces for that
    // position, whose button puts the picked piece on (51_10); the worn piece's tips take it off
    // (51_11). Answers come from wingpieces.script.
    [Collection("AppNet")]
    public class WingPieceTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Companions/wingpieces.script");
        private WingMode mode;
        private object view;
        private List<int> codes;

        public WingPieceTests()
        {
            ServerSession.Listen<RoleControl>();
            mode = ServerSession.Fresh<WingMode>();
            Internal.Fresh("Assets.Scripts.com.game.module.Alchemy.Wing.WingControl");
            view = Internal.Fresh("Assets.Scripts.com.game.module.Alchemy.Wing.WingView");
            ServerSession.Fresh<GoodsMode>();
            ServerSession.Fresh<GoodsControl>();
            ServerSession.Fresh<GoodsGuideToGetView>();
            ServerSession.Fresh<OtherEquipTipsView>();
            codes = server.Record(mode);
            server.PushLevel(10);
            Singleton<GoodsControl>.Instance.RequestGoodsInfo(1);
            server.StepUntil(() => Singleton<GoodsMode>.Instance.GetAllWingEquips().Count == 2);
            Internal.Call(view, "OpenView", WingViewType.Wing, 1);
            server.StepUntil(() => codes.Contains(mode.UPDATE_CODE_1));
            // The first slot (position 1) is empty: its flag opens the picker.
            UICamera.Click(Find("advanced/left/equip/0/flag"));
            Assert.True(Find("advanced/go_bag").activeSelf);
        }

        public void Dispose()
        {
            server.Dispose();
        }

        private GameObject Find(string path)
        {
            return ((GameObject) Internal.Get(view, "gameObject")).transform.Find(path).gameObject;
        }

        // The picker's cells, strongest piece first.
        private List<ItemContainer> Picked
        {
            get
            {
                List<ItemContainer> cells = new List<ItemContainer>();
                foreach (Transform cell in Find("advanced/go_bag/list/sv_/grid_").transform)
                {
                    cells.Add(cell.GetComponent<ItemContainer>());
                }
                return cells;
            }
        }

        [Fact]
        public void PickedPieceIsPutOnTheWing()
        {
            Assert.Equal(new List<uint> { 901, 902 }, Picked.ConvertAll(c => c.GoodsInfo.id));
            UICamera.Click(Find("advanced/go_bag/btn_equip"));
            server.StepUntil(() => codes.Contains(mode.UPDATE_CODE_10));
            Assert.Equal(901u, Assert.Single(mode.winginfo.wingEquips).id);
            Assert.False(Find("advanced/go_bag").activeSelf);
            Assert.False(Find("advanced/left/equip/0/flag").activeSelf);
            Assert.Equal(new List<uint> { 902 }, Singleton<GoodsMode>.Instance.GetAllWingEquips().ConvertAll(g => g.id));

            // The worn piece's slot opens its tips, whose remove button takes it off (51_11).
            codes.Clear();
            UICamera.Click(Find("advanced/left/equip/0"));
            OtherEquipTipsView tips = Singleton<OtherEquipTipsView>.Instance;
            server.StepUntil(() => tips.IsOpened);
            Assert.True(tips.FindChild("Grid/unUse").activeSelf);
            UICamera.Click(tips.FindChild("Grid/unUse"));
            server.StepUntil(() => codes.Contains(mode.UPDATE_CODE_10));
            Assert.Empty(mode.winginfo.wingEquips);
            Assert.True(Find("advanced/left/equip/0/flag").activeSelf);
        }

        [Fact]
        public void RefusedPieceShowsItsMessageAndStaysInTheBag()
        {
            UICamera.Click(Picked[1].gameObject);
            UICamera.Click(Find("advanced/go_bag/btn_equip"));
            server.StepUntil(() => server.Shown.Contains("不满足穿戴条件"));
            Assert.Empty(mode.winginfo.wingEquips);
            Assert.Equal(2, Singleton<GoodsMode>.Instance.GetAllWingEquips().Count);
        }
    }
}
